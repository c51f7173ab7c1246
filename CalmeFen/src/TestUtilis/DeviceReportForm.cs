/*
 * Shows a device test report in a modal dark window with Log and Close buttons. The static Show
 * creates the form, shows it modally and disposes it. Log writes the current report text to a
 * timestamped text file in the working folder.
 */
using System.Drawing;
using System.Windows.Forms;
using CalmeFen.MenuHandler;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// The window every device test shows its report in; Log keeps the report in a text log
    /// (Logfile) in the working folder.
    /// </summary>
    public class DeviceReportForm : Form
    {
        /// <summary>
        /// Read-only and multiline, so the report can be scrolled and copied but not edited.
        /// </summary>
        private readonly TextBox textBox_report = new TextBox { Name = "textBox_report", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 12), Size = new Size(576, 380), BackColor = Color.FromArgb(24, 29, 40), ForeColor = Color.White };

        public string Report => textBox_report.Text;

        public DeviceReportForm(string title, string report)
        {
            Menus.StyleDialog(this, "DeviceReportForm", title);
            ClientSize = new Size(600, 444);
            SetReport(report);
            Controls.Add(textBox_report);
            Button log = Menus.CreateMenu(new Point(342, 402), "Log", new Size(120, 30));
            log.Click += (s, e) =>
            {
                // The path is relative, so the file lands in the working folder.
                string path = "report_" + Logfile.getDateTimeString() + ".txt";
                Logfile.CreatetxtLog(path);
                Logfile.UpdatetxtLog(path, Report);
            };
            Button close = Menus.CreateMenu(new Point(468, 402), "Close", new Size(120, 30));
            close.Click += (s, e) => Close();
            Controls.Add(log);
            Controls.Add(close);
        }

        protected void SetReport(string report)
        {
            // "\r\n" is first turned into "\n", so it is not doubled; then every "\n" becomes
            // Environment.NewLine, which a multiline TextBox needs to break lines.
            textBox_report.Text = report.Replace("\r\n", "\n").Replace("\n", System.Environment.NewLine);
        }

        /// <summary>
        /// Shows the report modally.
        /// </summary>
        public static void Show(string title, string report)
        {
            // The using block disposes the form once ShowDialog returns.
            using (DeviceReportForm form = new DeviceReportForm(title, report))
                form.ShowDialog();
        }
    }
}
