/*
 * Holds one memory image and a device id, and moves the image between the project file, the screen
 * and the device. Read fetches the image of the device in the id box and opens it, which also
 * resets the id from the image. Write sends the held image to the id in the box, and Save writes
 * it as an ldsuproj file. HasImage is set only by Open and guards both Write and Save.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CalmeFen.MenuHandler;
using LDSBuslib.EEPROM;
using LDSBuslib.Protocol;

namespace CalmeFen.LDSUProject
{
    /// <summary>
    /// The LDSU project's view: one device's memory image, its identity and I2C parts. LDSU reads
    /// the image from the device with the project's id or writes it there; Firmware Update opens
    /// the firmware window for that device.
    /// </summary>
    public class LDSUProjectView : ProjectView
    {
        public static readonly string[] LDSUMenu = { "Read", "Write" };

        public EEPROMStruct Image;
        public bool HasImage;

        /// <summary>
        /// Ids run from 1 to 247. Setting DeviceID outside that range throws, because
        /// NumericUpDown.Value rejects values beyond Minimum and Maximum.
        /// </summary>
        private readonly NumericUpDown numericUpDown_id = new NumericUpDown { Name = "numericUpDown_id", Minimum = 1, Maximum = 247, Location = new Point(120, 6), Width = 80 };
        private readonly DeviceView device = new DeviceView();

        public LDSUProjectView()
        {
            Name = "LDSUProjectView";
            Panel top = new Panel { Dock = DockStyle.Top, Height = 36 };
            top.Controls.Add(new Label { Text = "Device ID", Location = new Point(8, 9), AutoSize = true });
            top.Controls.Add(numericUpDown_id);
            Controls.Add(device);
            Controls.Add(top);
        }

        public byte DeviceID
        {
            get => (byte)numericUpDown_id.Value;
            set => numericUpDown_id.Value = value;
        }

        public override string[] MenuBar => Menus.ProgrammerMenu;

        public override string[] MenuOptions(string menu)
        {
            return menu == "LDSU" ? LDSUMenu : menu == "Commands" ? CommandMenu : null;
        }

        public override bool RunOption(string option)
        {
            // Every option acts on the id currently in the box.
            ProgrammerEventArgs e = new ProgrammerEventArgs { SelectedDevice = DeviceID, MouseClick = true };
            switch (option)
            {
                case "Read":
                    Read(e);
                    return true;
                case "Write":
                    Write(e);
                    return true;
                // Handled here, so it never reaches RaiseCommand. If the bus cannot be opened
                // nothing happens, and the window is disposed once it closes.
                case "Firmware Update":
                    if (OpenBus())
                        using (FirmwareUpdateForm firmware = new FirmwareUpdateForm(Bus, e.SelectedDevice))
                        {
                            firmware.FirmwareUpdateStatusEventHandler += Firmware_FirmwareUpdateStatusEventHandler;
                            firmware.ShowDialog(FindForm());
                        }
                    return true;
            }
            // Unknown entries return false, for MainApp to handle.
            if (!CommandMenu.Contains(option))
                return false;
            RaiseCommand(option, e.SelectedDevice);
            return true;
        }

        public void Open(EEPROMStruct image)
        {
            Image = image;
            HasImage = true;
            // The image's own device id replaces the box value, so that id must be between 1 and
            // 247.
            DeviceID = new Extractor(image).GetDID();
            device.ShowDevice(image, false);
        }

        /// <summary>
        /// The id is ignored; the single held image is returned.
        /// </summary>
        public override EEPROMStruct DeviceImage(byte id) => Image;

        public override byte[] SelectedDevices() => new[] { DeviceID };

        /// <summary>
        /// Ignores id and reopens, so DeviceID follows the new image.
        /// </summary>
        public override void UpdateDevice(byte id, EEPROMStruct image) => Open(image);

        public override void Save(string path)
        {
            // Without an image, no file is created.
            if (!HasImage)
            {
                Popup(Messages.LDSMessages.LDSU_NO_IMAGE);
                return;
            }
            using (XmlWriter writer = ProjectFile.Create(path))
                ProjectFile.WriteLDSU(writer, Image);
        }

        private void Read(ProgrammerEventArgs e)
        {
            if (!OpenBus())
                return;
            try
            {
                // On success the box takes the id stored in the read image. A failed read leaves
                // the held image as it was.
                Open(Master.ReadEEPROM(Bus, e.SelectedDevice));
            }
            catch (IOException ex)
            {
                Popup(ex.Message);
            }
        }

        private void Write(ProgrammerEventArgs e)
        {
            if (!HasImage)
            {
                Popup(Messages.LDSMessages.LDSU_NO_IMAGE);
                return;
            }
            if (!OpenBus())
                return;
            try
            {
                // Writes to the id in the box, which may differ from the id stored in the image.
                Master.WriteEEPROM(Bus, e.SelectedDevice, Image);
                MessageBox.PopupMessage.Show("Information", Messages.LDSMessages.LDSU_WRITE_DONE, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Confirmation);
            }
            catch (IOException ex)
            {
                Popup(ex.Message);
            }
        }

        private void Firmware_FirmwareUpdateStatusEventHandler(object sender, FirmwareUpdateStatusEventArgs e)
        {
            // A close status, from the window's Close button, shows no message.
            if (e.firmware_status == fwstatus.pass)
                MessageBox.PopupMessage.Show("Information", Messages.LDSMessages.FIRMWARE_UPDATE_PASS, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Confirmation);
            else if (e.firmware_status == fwstatus.fail)
                Popup(Messages.LDSMessages.FIRMWARE_UPDATE_FAIL);
        }
    }
}
