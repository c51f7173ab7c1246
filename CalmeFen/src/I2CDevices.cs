/*
 * Turns the I2C device list stored in an EEPROM image into a row of read-only info tiles on a
 * panel. Show gets the list as JSON from an Extractor, deserializes it, and replaces the panel's
 * tiles. Create_Device styles each tile and fills in its text. Any exception during this shows one
 * error popup instead.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LDSBuslib.Slaves;
using Microsoft.Win32;
using LDSBuslib.EEPROM;
using System.Drawing;

namespace CalmeFen
{
    public static class I2CDevices
    {
        /// <summary>
        /// Default tile width and the gap between tiles. Y stays fixed, so all tiles sit in one
        /// row.
        /// </summary>
        static int I2C_DEV_INFO_WIDTH = 320;
        static int I2C_DEV_INFO_HEIGHT = 180;
        static int I2C_DEV_INFO_Y = 5;
        static int I2C_DEV_INFO_X = 5;

        /// <summary>
        /// Styles the caller's button and returns it. The six-line text sets its final size,
        /// because GrowAndShrink auto-sizing overrides the Size set here.
        /// </summary>
        private static Button Create_Device(Button button, Point location, I2CDeviceInfo dev)
        {
            button.FlatAppearance.BorderColor = Color.Gray;
            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = new Font("Consolas", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            button.BackColor = Color.FromArgb(47, 58, 81);
            button.ForeColor = Color.White;
            button.Location = location;
            button.Size = new Size(I2C_DEV_INFO_WIDTH, I2C_DEV_INFO_HEIGHT);
            button.AutoSize = true;
            button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            button.Margin = new Padding(2);
            // The name uses the address in decimal, while the text below shows it as two hex
            // digits.
            button.Name = "button_" + dev.Address;
            button.TabIndex = 0;
            button.TextAlign = ContentAlignment.MiddleLeft;
            button.UseVisualStyleBackColor = true;
            button.Visible = true;

            button.Text = "Manufacturer : " + dev.ManufacturerName + Environment.NewLine;
            button.Text += "PartNumber : " + dev.PartNumber + Environment.NewLine;
            button.Text += "Address : 0x" + dev.Address.ToString("X2") + Environment.NewLine;
            button.Text += "Capability : " + dev.Capability + Environment.NewLine;
            button.Text += "Report Rate : " + dev.ReportRate.ToString() + " ms" + Environment.NewLine;
            button.Text += "Class ID : 0x" + dev.Class.ToString("X4");

            return button;
        }

        public static void Show(Form form, Panel panel, EEPROMStruct e)
        {

            Extractor extractor = new Extractor(e);
            try
            {
                // A null Devices list or malformed JSON throws and lands in the catch below.
                I2CDeviceList ldsuI2CDeviceList = Newtonsoft.Json.JsonConvert.DeserializeObject<I2CDeviceList>(extractor.GetI2CDeviceInfo());

                int location_x = I2C_DEV_INFO_X;
                int location_y = I2C_DEV_INFO_Y;
                // Cleared only after the JSON parses, so a failed read leaves the previous tiles
                // in place. The old tiles are disposed, which also takes them off the panel.
                foreach (Control tile in panel.Controls.Cast<Control>().ToArray())
                    tile.Dispose();
                panel.Controls.Clear();

                for (int i = 0; i < ldsuI2CDeviceList.Devices.Count; i++)
                {
                    Button button = new Button();
                    button.Width = I2C_DEV_INFO_WIDTH;
                    panel.Controls.Add(Create_Device(button, new Point(location_x, location_y), ldsuI2CDeviceList.Devices[i]));
                    form.Update();

                    // The width is read back after the tile is added and the form updated. So the
                    // next tile starts one gap past this tile's right edge. For example, a
                    // 320-wide tile at x=5 puts the next tile at 330.
                    button = (Button)panel.Controls[i];
                    location_x += button.Width + I2C_DEV_INFO_X;
                }
            }
            catch(Exception)
            {
                MessageBox.PopupMessage.Show("Error", Messages.LDSMessages.LDSU_LOAD_I2C_DEVICE_INFO_FAIL, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
            }
        }
    }
}
