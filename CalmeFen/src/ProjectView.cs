using System;
using System.Drawing;
using System.Windows.Forms;
using CalmeFen.LDSUCommand;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;

namespace CalmeFen
{
    /// <summary>
    /// What the main window needs of an open project's view: its menu bar and menus, its bus
    /// and port, its file, and the per-device commands it raises through CommandEventHandler.
    /// </summary>
    public abstract class ProjectView : UserControl, CommandHandler
    {
        /// <summary>
        /// The per-device commands, each joined by the job that runs it.
        /// </summary>
        public static readonly string[] CommandMenu = { "Test", "Calibrate", "Application", "Bridge adapter calibration", "Update register", "Report" };

        public event EventHandler<CommandEventArgs> CommandEventHandler;

        public readonly LDSBusInterface Bus = new LDSBusInterface();
        public string Port;
        /// <summary>
        /// The file the project was opened from or last saved to; null for a new project.
        /// </summary>
        public string FilePath;

        protected ProjectView()
        {
            ForeColor = Color.White;
            Font = new Font("Consolas", 10f);
        }

        public abstract string[] MenuBar { get; }

        /// <summary>
        /// The options of one of the view's menus, or null when it has none of that name.
        /// </summary>
        public abstract string[] MenuOptions(string menu);

        /// <summary>
        /// Runs an entry of the view's menus; false when the entry is not one of them.
        /// </summary>
        public abstract bool RunOption(string option);

        /// <summary>
        /// Writes the project's file.
        /// </summary>
        public abstract void Save(string path);

        /// <summary>
        /// The memory image the project holds for the device.
        /// </summary>
        public abstract EEPROMStruct DeviceImage(byte id);

        /// <summary>
        /// The devices picked for a command.
        /// </summary>
        public abstract byte[] SelectedDevices();

        /// <summary>
        /// Keeps the image a command wrote to the device and shows it.
        /// </summary>
        public abstract void UpdateDevice(byte id, EEPROMStruct image);

        protected void RaiseCommand(string command, byte device)
        {
            CommandEventHandler?.Invoke(this, new CommandEventArgs { Command = command, SelectedDevice = device });
        }

        /// <summary>
        /// Opens the port unless it is open; a port that cannot be opened says so.
        /// </summary>
        public bool OpenBus()
        {
            if (Bus.IsOpen)
                return true;
            if (string.IsNullOrEmpty(Port) || !Bus.Open(Port))
            {
                Popup(Messages.LDSMessages.LDSBUS_PORT_OPEN_FAIL);
                return false;
            }
            Bus.Run();
            return true;
        }

        protected static void Popup(string message)
        {
            MessageBox.PopupMessage.Show("Error", message, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Bus.Exit();
            base.Dispose(disposing);
        }
    }
}
