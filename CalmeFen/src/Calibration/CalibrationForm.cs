using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CalmeFen.MenuHandler;
using LDSBuslib.Interface;
using LDSBuslib.Protocol;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// What the calibration dialogs share: the probe's live raw reading from the device (Read),
    /// the reference values the user enters, and the exits. An exit other than retry needs every
    /// field to hold a number and a live reading; closing without a choice abandons (cancel).
    /// </summary>
    public abstract class CalibrationForm : Form
    {
        /// <summary>
        /// Counts the dialogs opened, so a caller can tell whether a routine asked anything.
        /// </summary>
        public static int Opened;

        protected readonly LDSBusInterface bus;
        protected readonly byte id;
        /// <summary>
        /// The last live reading, or null when the device did not answer.
        /// </summary>
        protected ushort? Raw;

        private readonly Dictionary<string, TextBox> fields = new Dictionary<string, TextBox>();
        private readonly Label label_raw = new Label { Name = "label_raw", Location = new Point(12, 40), AutoSize = true };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
        private bool raised;
        private int nextY = 70;

        protected CalibrationForm(LDSBusInterface bus, byte id, string title, params CalibrationExitType[] exits)
        {
            this.bus = bus;
            this.id = id;
            Opened++;
            Menus.StyleDialog(this, GetType().Name, title);
            ClientSize = new Size(520, 300);
            Controls.Add(new Label { Text = title, Location = new Point(12, 12), AutoSize = true });
            Controls.Add(label_raw);
            Controls.Add(buttons);

            AddButton("Abandon", (s, e) => Close());
            foreach (CalibrationExitType exit in exits)
                AddButton(char.ToUpper(exit.ToString()[0]) + exit.ToString().Substring(1), (s, e) => Exit(exit));
            AddButton("Read", (s, e) => ReadRaw());
            Shown += (s, e) => ReadRaw();
            FormClosing += (s, e) =>
            {
                if (!raised)
                    Raise(CalibrationExitType.cancel);
            };
        }

        protected void AddButton(string label, EventHandler click)
        {
            Button button = Menus.CreateMenu(Point.Empty, label);
            button.Click += click;
            buttons.Controls.Add(button);
        }

        protected void AddField(string name, string label, double value)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, nextY + 3), AutoSize = true });
            TextBox box = new TextBox { Name = "textBox_" + name, Location = new Point(300, nextY), Width = 200, Text = value.ToString(CultureInfo.InvariantCulture) };
            fields[name] = box;
            Controls.Add(box);
            nextY += 32;
        }

        protected double Value(string name)
        {
            return double.Parse(fields[name].Text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        protected void SetValue(string name, double value)
        {
            fields[name].Text = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the probe's raw value: GETAIO channel 0 of the selected device.
        /// </summary>
        protected void ReadRaw()
        {
            Raw = null;
            try
            {
                Master.Select(bus, id);
                Raw = Master.ReadAnalog(bus, 0);
            }
            catch (IOException)
            {
            }
            label_raw.Text = "Live raw value : " + (Raw.HasValue ? Raw.ToString() : "not responding");
        }

        private void Exit(CalibrationExitType exit)
        {
            if (exit != CalibrationExitType.retry)
            {
                foreach (KeyValuePair<string, TextBox> field in fields)
                    if (!double.TryParse(field.Value.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                    {
                        MessageBox.PopupMessage.Show("Error", string.Format(Messages.LDSMessages.CALIBRATION_FIELD_NOT_A_NUMBER, field.Key), MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
                        return;
                    }
                ReadRaw();
                if (!Raw.HasValue)
                {
                    MessageBox.PopupMessage.Show("Error", Messages.LDSMessages.LDSBUS_DEVICE_NOT_RESPONDING, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
                    return;
                }
            }
            raised = true;
            Raise(exit);
            Close();
        }

        /// <summary>
        /// Raises the dialog's event with the exit and what it computed.
        /// </summary>
        protected abstract void Raise(CalibrationExitType exit);
    }
}
