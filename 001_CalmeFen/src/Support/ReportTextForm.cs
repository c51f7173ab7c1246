using System.Drawing;
using System.Windows.Forms;
using CalmeFen.MenuHandler;

namespace CalmeFen.Support
{
    /// <summary>
    /// Asks for the text of a device report; Send closes it with DialogResult.OK.
    /// </summary>
    public class ReportTextForm : Form
    {
        private readonly TextBox textBox_report = new TextBox { Name = "textBox_report", Multiline = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 34), Size = new Size(456, 150) };

        public string Report => textBox_report.Text.Trim();

        public ReportTextForm()
        {
            Name = "ReportTextForm";
            Text = "Report";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            BackColor = Color.FromArgb(33, 37, 43);
            ForeColor = Color.White;
            Font = new Font("Consolas", 10f);
            ClientSize = new Size(480, 236);
            Controls.Add(new Label { Text = "What is wrong with the device? (may be left empty)", Location = new Point(12, 10), AutoSize = true });
            Controls.Add(textBox_report);
            Button send = Menus.CreateMenu(new Point(348, 196), "Send", new Size(120, 30));
            send.DialogResult = DialogResult.OK;
            Controls.Add(send);
        }
    }
}
