/*
 * Shows one device as a panel. ShowDevice reads an EEPROM image through an Extractor and writes
 * its identity, type, online state and calibration summary into a top label. It then hands the
 * image to I2CDevices to fill the scrolling panel below.
 */
using System;
using System.Windows.Forms;
using LDSBuslib.EEPROM;
using LDSBuslib.LDSObjectList;
using LDSBuslib.Misc;

namespace CalmeFen
{
    /// <summary>
    /// A device's identity (product name, nickname, id, type, UUID) and its I2C parts in tiles.
    /// </summary>
    public class DeviceView : Panel
    {
        private readonly Label label_identity = new Label { Name = "label_identity", Dock = DockStyle.Top, Height = 170, Padding = new Padding(8) };
        private readonly Panel panel_i2c = new Panel { Name = "panel_i2c", Dock = DockStyle.Fill, AutoScroll = true };

        public DeviceView()
        {
            Dock = DockStyle.Fill;
            // The label is added last, so docking lays it out first and it takes the top 170
            // pixels. panel_i2c then fills the rest.
            Controls.Add(panel_i2c);
            Controls.Add(label_identity);
        }

        public void ShowDevice(EEPROMStruct image, bool offline)
        {
            Extractor extractor = new Extractor(image);
            ushort type = extractor.GetObjectType();
            // Both names are cut at the first NUL, so a padded name field shows only its text.
            label_identity.Text =
                "Product name : " + Converter.GetDFName(extractor.GetProductName()).Split('\0')[0] + Environment.NewLine +
                "Nickname     : " + Converter.GetDFName(extractor.GetName()).Split('\0')[0] + Environment.NewLine +
                "ID           : " + extractor.GetDID() + Environment.NewLine +
                "Type         : 0x" + type.ToString("X4") + " " + Enum.GetName(typeof(ObjectList), type) + Environment.NewLine +
                "UUID         : " + Converter.GetDFUUID(extractor.GetUUID()) + Environment.NewLine +
                "State        : " + (offline ? "offline" : "online") + Environment.NewLine +
                "Calibration  : " + Calibration.CalibrationRecord.Describe(image.Calibration);
            I2CDevices.Show(FindForm(), panel_i2c, image);
        }
    }
}
