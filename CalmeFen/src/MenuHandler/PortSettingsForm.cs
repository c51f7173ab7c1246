/*
 * Lets the user pick the bus port and power option; only Save passes the port on, through
 * PortSelected. The power choice is read afterwards from PowerOption.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using LDSBuslib.Interface;

namespace CalmeFen.MenuHandler
{
    /// <summary>
    /// Settings: the bus adapter's port (a listed port name or a typed device path) and how the
    /// bus is powered. Save raises PortSelected with the port.
    /// </summary>
    public class PortSettingsForm : Form
    {
        public event EventHandler<ToolEventArgs> PortSelected;

        /// <summary>
        /// Left in the default DropDown style, so any text, such as a device path, can be typed
        /// besides the listed names.
        /// </summary>
        private readonly ComboBox comboBox_port = new ComboBox { Name = "comboBox_port", Location = new Point(120, 16), Width = 260 };
        private readonly ComboBox comboBox_power = new ComboBox { Name = "comboBox_power", Location = new Point(120, 56), Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };

        /// <summary>
        /// The index equals the enum value only while PowerOptions_e is numbered 0, 1, 2… in order,
        /// since the list is filled from Enum.GetNames, which sorts by value.
        /// </summary>
        public PowerOptions_e PowerOption => (PowerOptions_e)comboBox_power.SelectedIndex;

        public PortSettingsForm(string port, PowerOptions_e power)
        {
            Menus.StyleDialog(this, "PortSettingsForm", "Settings");
            ClientSize = new Size(400, 140);

            // Ports are listed once, at construction; a port plugged in later shows only when the
            // form is built again.
            comboBox_port.Items.AddRange(SerialPort.GetPortNames());
            comboBox_port.Text = port;
            comboBox_power.Items.AddRange(Enum.GetNames(typeof(PowerOptions_e)));
            comboBox_power.SelectedIndex = (int)power;
            Controls.Add(new Label { Text = "Port", Location = new Point(12, 19), AutoSize = true });
            Controls.Add(new Label { Text = "Power", Location = new Point(12, 59), AutoSize = true });
            Controls.Add(comboBox_port);
            Controls.Add(comboBox_power);

            Button save = Menus.CreateMenu(new Point(260, 98), "Save", new Size(120, 30));
            save.Click += (s, e) =>
            {
                // Trimmed but unchecked: an empty box sends an empty port, and closing the window
                // any other way sends nothing.
                PortSelected?.Invoke(this, new ToolEventArgs { SelectedPort = comboBox_port.Text.Trim() });
                Close();
            };
            Controls.Add(save);
            AcceptButton = save;
        }
    }
}
