/*
 * Lets the user edit a channel application's settings as text and turns the text back into that
 * application's record. The constructor converts the current record to bytes, lays out one label
 * and box per Setting from top to bottom, and fills each box from those bytes; a derived
 * constructor may then add check boxes below. OnLoad sizes the dialog from where the layout ended
 * and adds Ok and Cancel. Ok validates every box into a copy of the bytes and replaces record only
 * when all pass, and each subclass's property converts record back into its struct.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CalmeFen.MenuHandler;
using LDSBuslib.Misc;

namespace CalmeFen.ApplicationType
{
    /// <summary>
    /// The settings dialog of one channel application: one field per setting of its record
    /// (an array setting takes its values separated by commas). Ok writes them into the record's
    /// bytes; an empty value, one that is not a number or one out of its range is refused and the
    /// dialog stays open.
    /// </summary>
    public abstract class ApplicationSettingsForm : Form
    {
        /// <summary>
        /// A setting: its label, its byte offset in the record, how many values, signed or not,
        /// and the range of each value. Values are 16 bits unless size is 1.
        /// </summary>
        protected struct Setting
        {
            /// <summary>
            /// Label is shown beside the field and is also named in the refusal message.
            /// </summary>
            public string Label;
            /// <summary>
            /// Size is the bytes per value, 1 or 2; value k sits at Offset + k * Size, so an array
            /// of Count values fills Count * Size bytes in a row.
            /// </summary>
            public int Offset, Count, Size;
            public bool Signed;
            /// <summary>
            /// Min and Max bound every value of the setting, both inclusive.
            /// </summary>
            public int Min, Max;
        }

        /// <summary>
        /// U8 is one byte; U16 can take a count for an array of 16-bit values; S16 always makes a
        /// single signed value.
        /// </summary>
        protected static Setting U8(string label, int offset, int min, int max) => new Setting { Label = label, Offset = offset, Count = 1, Size = 1, Min = min, Max = max };
        protected static Setting U16(string label, int offset, int min, int max, int count = 1) => new Setting { Label = label, Offset = offset, Count = count, Size = 2, Min = min, Max = max };
        protected static Setting S16(string label, int offset, int min, int max) => new Setting { Label = label, Offset = offset, Count = 1, Size = 2, Signed = true, Min = min, Max = max };

        /// <summary>
        /// Holds the record as bytes from construction on; only a successful Ok replaces it, so
        /// after Cancel the subclass properties return the record passed in.
        /// </summary>
        protected byte[] record;
        private readonly Setting[] settings;
        private readonly List<TextBox> boxes = new List<TextBox>();
        /// <summary>
        /// The y of the next row; each row adds 32, and OnLoad uses the final value for the dialog
        /// height and the button row.
        /// </summary>
        private int nextY = 12;

        protected ApplicationSettingsForm(string title, object current, params Setting[] settings)
        {
            record = Converter.ObjectToByteArray(current);
            this.settings = settings;
            Menus.StyleDialog(this, GetType().Name, title);
            for (int i = 0; i < settings.Length; i++)
            {
                Setting s = settings[i];
                Controls.Add(new Label { Text = s.Label, Location = new Point(12, nextY + 3), AutoSize = true });
                // The box shows every value of the setting joined by commas, so a three-value
                // array of 1, 2 and 3 reads "1,2,3".
                TextBox box = new TextBox { Name = "textBox_setting" + i, Location = new Point(260, nextY), Width = s.Count > 1 ? 560 : 160, Text = string.Join(",", Enumerable.Range(0, s.Count).Select(k => Read(s, k))) };
                boxes.Add(box);
                Controls.Add(box);
                nextY += 32;
            }
        }

        /// <summary>
        /// A check box below the settings.
        /// </summary>
        protected CheckBox AddCheckBox(string name, string label)
        {
            // Must be called from a subclass constructor, before OnLoad, so that the dialog height
            // includes the box.
            CheckBox box = new CheckBox { Name = name, Text = label, Location = new Point(12, nextY), AutoSize = true };
            Controls.Add(box);
            nextY += 32;
            return box;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Water Level, for instance, has seven rows: nextY ends at 12 + 7 * 32 = 236, which
            // gives a 440 by 286 dialog with Ok at x 188 and Cancel at x 314, both at y 244.
            ClientSize = new Size(settings.Any(s => s.Count > 1) ? 840 : 440, nextY + 50);
            Button ok = Menus.CreateMenu(new Point(ClientSize.Width - 252, nextY + 8), "Ok", new Size(120, 30));
            ok.Click += (s, a) => Ok();
            Button cancel = Menus.CreateMenu(new Point(ClientSize.Width - 126, nextY + 8), "Cancel", new Size(120, 30));
            // Cancel closes the dialog through its DialogResult alone and leaves record as it was.
            cancel.DialogResult = DialogResult.Cancel;
            Controls.Add(ok);
            Controls.Add(cancel);
            base.OnLoad(e);
        }

        private int Read(Setting s, int k)
        {
            int at = s.Offset + k * s.Size;
            if (s.Size == 1)
                return record[at];
            // A signed setting is read as a two's-complement 16-bit value, so the stored form of
            // -5000 reads back as negative.
            return s.Signed ? BitConverter.ToInt16(record, at) : BitConverter.ToUInt16(record, at);
        }

        private void Ok()
        {
            // Ok works on a copy, so a setting refused part-way through leaves record untouched:
            // all or nothing.
            byte[] edited = (byte[])record.Clone();
            for (int i = 0; i < settings.Length; i++)
            {
                Setting s = settings[i];
                // Empty text splits into one empty part, which then fails the parse below; a
                // trailing comma adds an extra part and fails the count check.
                string[] parts = boxes[i].Text.Split(',');
                if (parts.Length != s.Count)
                {
                    Refuse(s);
                    return;
                }
                for (int k = 0; k < s.Count; k++)
                {
                    // Each setting is checked against its own range only; nothing compares one
                    // setting with another, such as a minimum against a maximum.
                    if (!int.TryParse(parts[k].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) || value < s.Min || value > s.Max)
                    {
                        Refuse(s);
                        return;
                    }
                    int at = s.Offset + k * s.Size;
                    // The low byte goes first: 1000 (0x03E8) writes 0xE8 then 0x03, and -5000
                    // writes 0x78 then 0xEC, because the shift keeps the sign.
                    edited[at] = (byte)value;
                    if (s.Size == 2)
                        edited[at + 1] = (byte)(value >> 8);
                }
            }
            record = edited;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        private static void Refuse(Setting s)
        {
            // The message is formatted with the label, the range and the count of values expected.
            MessageBox.PopupMessage.Show("Error", string.Format(Messages.LDSMessages.APPLICATION_SETTING_INVALID, s.Label, s.Min, s.Max, s.Count),
                MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
        }
    }

    public class WaterLevelSensorForm : ApplicationSettingsForm
    {
        /// <summary>
        /// These settings fill bytes 5 through 17 of the record.
        /// </summary>
        public WaterLevelSensorForm(Water_Level current) : base("Water Level", current,
            U8("Maximum VDD (100 mV)", 5, 1, 50), U16("Minimum depth ADC", 6, 0, 65535), U16("Maximum depth ADC", 8, 0, 65535),
            U16("Minimum depth (mV)", 10, 0, 10000), U16("Maximum depth (mV)", 12, 0, 10000), U16("Maximum depth (mm)", 14, 1, 65535), S16("Offset (mV)", 16, -5000, 5000))
        { }

        public Water_Level m_water_level => Converter.ByteArrayToStruct<Water_Level>(record);
    }

    public class WindWaneSensorForm : ApplicationSettingsForm
    {
        /// <summary>
        /// The sixteen direction values take bytes 6 to 37.
        /// </summary>
        public WindWaneSensorForm(Wind_Vane current) : base("Wind Vane", current, U8("Step (10 or 100)", 5, 10, 100), U16("ADC of the 16 directions", 6, 0, 4095, 16)) { }

        public Wind_Vane m_wind_wane => Converter.ByteArrayToStruct<Wind_Vane>(record);
    }

    public class WindSpeedHWForm : ApplicationSettingsForm
    {
        private readonly CheckBox checkBox_temperature;

        public WindSpeedHWForm(Wind_Speed_HW current) : base("Hot Wire Wind Speed", current,
            U16("Zero wind (mV)", 6, 0, 5000), U16("Minimum (km/h)", 8, 0, 500), U16("Maximum (km/h)", 10, 1, 500), U16("ADC at 0 °C", 12, 0, 65535))
        {
            // The check box is not one of the record settings; its state is only read back through
            // tempsettingstatus, and Ok does not write it into the record.
            checkBox_temperature = AddCheckBox("checkBox_temperature", "Temperature on the other analog input");
            // Any nonzero temp shows as checked.
            checkBox_temperature.Checked = current.temp != 0;
        }

        public Wind_Speed_HW m_wind_speed_hw => Converter.ByteArrayToStruct<Wind_Speed_HW>(record);

        /// <summary>
        /// True when the sensor's temperature comes in on the other analog input.
        /// </summary>
        public bool tempsettingstatus => checkBox_temperature.Checked;
    }

    public class WindSpeedCupSensorForm : ApplicationSettingsForm
    {
        public WindSpeedCupSensorForm(Wind_Speed_Cup current) : base("Wind Speed Cup Anemometer", current, U16("Rate (ms)", 6, 1, 65535), U16("Exposure (ms)", 8, 1, 65535)) { }

        public Wind_Speed_Cup m_wind_speed_cup => Converter.ByteArrayToStruct<Wind_Speed_Cup>(record);
    }

    public class RainBucketSensorForm : ApplicationSettingsForm
    {
        public RainBucketSensorForm(Rain_Gauge current) : base("Rain Gauge", current, U16("Rate (ms)", 6, 1, 65535), U16("Exposure (ms)", 8, 1, 65535)) { }

        public Rain_Gauge m_rain_bucket => Converter.ByteArrayToStruct<Rain_Gauge>(record);
    }

    public class Dimmer0VTO10VSensorForm : ApplicationSettingsForm
    {
        /// <summary>
        /// The 21 values cover 0 to 100 % in steps of 5 and take bytes 6 to 47.
        /// </summary>
        public Dimmer0VTO10VSensorForm(Dimmer_0to10V current) : base("0-10V Dimmer", current, U16("PWM at 0, 5, ..., 100 %", 6, 0, 65535, 21)) { }

        public Dimmer_0to10V m_dimmer_0to10v => Converter.ByteArrayToStruct<Dimmer_0to10V>(record);
    }

    public class Dimmer1VTO10VSensorForm : ApplicationSettingsForm
    {
        public Dimmer1VTO10VSensorForm(Dimmer_1to10V current) : base("1-10V Dimmer", current, U16("PWM of the 22 steps", 6, 0, 65535, 22)) { }

        public Dimmer_1to10V m_dimmer_1to10v => Converter.ByteArrayToStruct<Dimmer_1to10V>(record);
    }

    public class TunableWhiteSensorForm : ApplicationSettingsForm
    {
        public TunableWhiteSensorForm(Tunable_White current) : base("Tunable White", current,
            U16("Minimum colour temperature (K)", 6, 2700, 6500), U16("Maximum colour temperature (K)", 8, 2700, 6500), U16("PWM of the 22 steps", 10, 0, 65535, 22))
        { }

        public Tunable_White m_tunable_white => Converter.ByteArrayToStruct<Tunable_White>(record);
    }

    public class TunableWhiteDimmerSensorForm : ApplicationSettingsForm
    {
        /// <summary>
        /// The second array starts right after the first: 22 values from byte 10 end at byte 53, so
        /// the dimmable values run from byte 54 to byte 97.
        /// </summary>
        public TunableWhiteDimmerSensorForm(Tunable_White_Dimmer current) : base("Tunable White + Dimmer", current,
            U16("Minimum colour temperature (K)", 6, 2700, 6500), U16("Maximum colour temperature (K)", 8, 2700, 6500),
            U16("Tunable PWM of the 22 steps", 10, 0, 65535, 22), U16("Dimmable PWM of the 22 steps", 54, 0, 65535, 22))
        { }

        public Tunable_White_Dimmer m_tunable_white_dimmer => Converter.ByteArrayToStruct<Tunable_White_Dimmer>(record);
    }
}
