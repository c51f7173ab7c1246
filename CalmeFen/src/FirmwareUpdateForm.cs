/*
 * Lets the user pick a firmware file for one device, uploads it over the bus given at
 * construction, and reports the result to its owner through FirmwareUpdateStatusEventHandler.
 * Update reads the whole file, sizes the progress bar to it, runs the upload with a callback that
 * moves the bar, then calls Finish, which raises the event and closes the window. The Close button
 * also goes through Finish, with close. Closing from the title bar raises no event.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalmeFen.MenuHandler;
using LDSBuslib.FWUpgrade;
using LDSBuslib.Interface;

namespace CalmeFen
{
    public enum fwstatus { close, pass, fail }

    public class FirmwareUpdateStatusEventArgs : EventArgs
    {
        public fwstatus firmware_status;
    }

    /// <summary>
    /// The firmware window: sends a chosen firmware file to one device, showing progress, and
    /// raises FirmwareUpdateStatusEventHandler with pass or fail, or close when closed without
    /// an update.
    /// </summary>
    public class FirmwareUpdateForm : Form
    {
        public event EventHandler<FirmwareUpdateStatusEventArgs> FirmwareUpdateStatusEventHandler;

        private readonly LDSBusInterface bus;
        private readonly byte devID;
        private readonly TextBox textBox_file = new TextBox { Name = "textBox_file", Location = new Point(12, 40), Width = 330 };
        private readonly ProgressBar progressBar = new ProgressBar { Name = "progressBar", Location = new Point(12, 76), Size = new Size(456, 20) };

        /// <summary>
        /// The folder the file picker starts in.
        /// </summary>
        public string FirmwareFolder;

        public FirmwareUpdateForm(LDSBusInterface bus, byte devID)
        {
            this.bus = bus;
            this.devID = devID;
            Menus.StyleDialog(this, "FirmwareUpdateForm", "Firmware Update");
            ClientSize = new Size(480, 150);
            Controls.Add(new Label { Text = "Firmware file for device " + devID, Location = new Point(12, 12), AutoSize = true });
            Controls.Add(textBox_file);
            Controls.Add(progressBar);

            Button browse = Menus.CreateMenu(new Point(348, 36), "Browse", new Size(120, 30));
            browse.Click += (s, e) =>
            {
                // The picker starts in FirmwareFolder when it is set. Cancelling leaves the path
                // box as it was.
                using (OpenFileDialog pick = new OpenFileDialog { InitialDirectory = FirmwareFolder ?? "" })
                    if (pick.ShowDialog(this) == DialogResult.OK)
                        textBox_file.Text = pick.FileName;
            };
            Button update = Menus.CreateMenu(new Point(222, 110), "Update", new Size(120, 30));
            update.Click += (s, e) => UpdateFirmware();
            Button close = Menus.CreateMenu(new Point(348, 110), "Close", new Size(120, 30));
            close.Click += (s, e) => Finish(fwstatus.close);
            Controls.AddRange(new Control[] { browse, update, close });
        }

        /// <summary>
        /// Runs synchronously on the UI thread. A file that cannot be read shows its error and
        /// leaves the window open, so the user can pick again.
        /// </summary>
        private void UpdateFirmware()
        {
            byte[] firmware;
            try
            {
                firmware = File.ReadAllBytes(textBox_file.Text);
            }
            catch (Exception ex)
            {
                MessageBox.PopupMessage.Show("Error", ex.Message, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
                return;
            }
            // The bar counts bytes, and the callback's sent count goes into Value, which
            // ProgressBar accepts only between 0 and Maximum. For example, a 20000-byte file that
            // has sent 5000 shows the bar a quarter full.
            progressBar.Maximum = Math.Max(firmware.Length, 1);
            Cursor = Cursors.WaitCursor;
            FirmwareUpgradeStatus status = FirmwareUpgrade.Upload(bus, devID, firmware, sent =>
            {
                progressBar.Value = sent;
                // Update repaints the bar at once, since the message loop does not run while
                // Upload blocks the UI thread.
                progressBar.Update();
            });
            Cursor = Cursors.Default;
            // Any status other than success counts as fail.
            Finish(status == FirmwareUpgradeStatus.success ? fwstatus.pass : fwstatus.fail);
        }

        private void Finish(fwstatus status)
        {
            FirmwareUpdateStatusEventHandler?.Invoke(this, new FirmwareUpdateStatusEventArgs { firmware_status = status });
            Close();
        }
    }
}
