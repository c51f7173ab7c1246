/*
 * Runs a test window for one touch panel on the bus. The constructor reads the device's identity
 * from its EEPROM struct, reads the panel's termination, voltage and polling registers, loads the
 * 34 settings bytes into fields and controls, and then shows the window modally. A 1 s timer polls
 * the live registers and passes them to the UI thread. A 100 ms timer writes the EEPROM struct to
 * the device whenever eepromupdateflag is set. Save and the UUID part of the template update
 * change m_eepromstruct and raise that flag; the test, LED, button and colour handlers write panel
 * registers directly, each after SelectPanel has addressed the device.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// The CTP40 touch panel window. Its settings live in the panel's configuration page
    /// (Config, bytes SETTINGS.. below, kept in BackupConfig too); its live state and outputs are
    /// registers of the panel's own register space (I2C address 0):
    /// 0xB0+i button i state (written by On/Off), 0xB5+i gestures of button i, 0xBA..0xBC short,
    /// long and multi tap counts, 0xBD+i UDS status of button i, 0xC2 proximity,
    /// 0xC8 buzzer, 0xC9 FCC test mode, 0xD0+c colour and 0xD8+c brightness of LED channel c,
    /// 0xE0 termination, 0xE1 supply voltage (mV, 2 bytes), 0xE3 polling interval (ms, 2 bytes),
    /// 0xE8+3s custom colour s (red, green, blue), 0x70+2i on and 0x71+2i off colour of button i,
    /// 0x40 the UDS metadata (8 bytes, written with a template).
    /// </summary>
    public partial class CTP40
    {
        /// <summary>
        /// PANEL is the panel's own register space. LED_DRIVER_ADDRESS is used only by the LED
        /// driver test.
        /// </summary>
        private const byte PANEL = 0x00, LED_DRIVER_ADDRESS = 0x3C;
        /// <summary>
        /// Config bytes of the settings, in the order of the fields: BUZZER_EN, BUTTON_OPTION,
        /// BUTTON_COLOUR_ON, BUTTON_COLOUR_OFF, BUTTON_BRIGHTNESS_LEVEL, TOUCH_GESTURES, the three
        /// tap durations (10 ms steps), IDLE_DURATION (s), PROXIMITY_ENABLE, DIMMER_MODE_ENABLE,
        /// BITFIELDS, BUTTON_MAX_BRIGHTNESS_LEVEL, BUTTON_DIM_BRIGHTNESS_LEVEL, NIGHT_MODE_ENABLE,
        /// LED colours 0-6, LED brightness 0-6, PROXIMITY_EN, CAPSENSE_POWER_EN, LED_DRIVER_EN and
        /// the standby time (s).
        /// </summary>
        private const int SETTINGS = 1, SETTINGS_COUNT = 34;

        public CTP40(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : this()
        {
            // The interface and devID set here are what every bus helper below uses to reach this
            // one device.
            _ldsbusInterface = ldsinterface;
            m_eepromstruct = eStruct;
            Extractor extractor = new Extractor(eStruct);
            devID = extractor.GetDID();
            objType = extractor.GetObjectType();
            textBox_UUID.Text = Converter.GetDFUUID(extractor.GetUUID());
            // The name is cut at its first NUL, so padding bytes after it are not shown.
            textBox_productName.Text = Converter.GetDFName(extractor.GetProductName()).Split('\0')[0];
            textBox_DevID.Text = devID.ToString();
            // The object type is shown as four hex digits, so 0x1A2 appears as "Type 0x01A2".
            label2.Text = "Type 0x" + objType.ToString("X4");
            // ReadIdentity reads the bus and the stored configuration; LoadSettings then fills the
            // settings fields and controls from m_eepromstruct.
            ReadIdentity();
            LoadSettings();

            // Both Elapsed handlers run off the UI thread, which is why PollStatus uses
            // BeginInvoke and Log marshals itself.
            timer.Interval = 1000;
            timer.Elapsed += (s, e) => PollStatus();
            EEPROMtimer.Interval = 100;
            EEPROMtimer.Elapsed += (s, e) => WriteSettings();
            // The timers start only once the window is shown and stop as it closes, so no poll or
            // write is started before the controls exist or after the form begins closing.
            Shown += (s, e) => { timer.Start(); EEPROMtimer.Start(); };
            FormClosing += (s, e) => { timer.Stop(); EEPROMtimer.Stop(); };
            // ShowDialog is modal, so the constructor does not return until the window is closed.
            ShowDialog();
        }

        private void ReadIdentity()
        {
            // When the device does not answer the select, the bus is not read at all and the
            // register fields keep their designer text.
            bool answered = SelectPanel();
            // Five registers from 0xE0: termination, then the voltage in mV as two bytes, then the
            // polling interval in ms as two bytes, both low byte first.
            byte[] info = answered ? Read(0xE0, 5) : null;
            label_ldsuStatus.Text = "Status : " + (answered ? "online" : "not responding");
            // A differing backup only changes this label; nothing is repaired here.
            label_eeprom.Text = "Memory : " + (m_eepromstruct.Config.Equals(m_eepromstruct.BackupConfig) ? "OK" : "backup differs");
            if (info == null)
                return;
            textBox_termination.Text = info[0] != 0 ? "On" : "Off";
            // The voltage is little-endian millivolts: info[1] = 0xD8 and info[2] = 0x0E give
            // 0x0ED8 = 3800 mV, shown as "3.80 V".
            label_Voltage.Text = "Voltage : " + ((info[1] | info[2] << 8) / 1000.0).ToString("0.00", CultureInfo.InvariantCulture) + " V";
            textBox_pollingInterval.Text = (info[3] | info[4] << 8).ToString();
        }

        #region settings
        private byte[] Settings()
        {
            // The order here must match the indices in LoadSettings and stay SETTINGS_COUNT (34)
            // long, because button_save_Click copies the array over Config bytes 1 to 34. The last
            // byte comes straight from the standby control, not from a field.
            return new[]
            {
                BUZZER_EN, BUTTON_OPTION, BUTTON_COLOUR_ON, BUTTON_COLOUR_OFF, BUTTON_BRIGHTNESS_LEVEL, TOUCH_GESTURES,
                TOUCH_SHORT_TAP_DURATION, TOUCH_LONG_TAP_DURATION, TOUCH_MULTI_TAP_DURATION, IDLE_DURATION, PROXIMITY_ENABLE,
                DIMMER_MODE_ENABLE, BITFIELDS, BUTTON_MAX_BRIGHTNESS_LEVEL, BUTTON_DIM_BRIGHTNESS_LEVEL, NIGHT_MODE_ENABLE,
                LED_COLOR_CHANNEL0, LED_COLOR_CHANNEL1, LED_COLOR_CHANNEL2, LED_COLOR_CHANNEL3, LED_COLOR_CHANNEL4, LED_COLOR_CHANNEL5, LED_COLOR_CHANNEL6,
                LED_BRIGHTNESS_CHANNEL0, LED_BRIGHTNESS_CHANNEL1, LED_BRIGHTNESS_CHANNEL2, LED_BRIGHTNESS_CHANNEL3, LED_BRIGHTNESS_CHANNEL4, LED_BRIGHTNESS_CHANNEL5, LED_BRIGHTNESS_CHANNEL6,
                PROXIMITY_EN, CAPSENSE_POWER_EN, LED_DRIVER_EN, (byte)numericUpDown_standby.Value
            };
        }

        /// <summary>
        /// The settings of the panel's configuration page, into the fields and the controls.
        /// </summary>
        private void LoadSettings()
        {
            // The struct is serialised and bytes 1 to 34 are taken, so s[i] is Config byte
            // SETTINGS + i.
            byte[] s = Converter.ObjectToByteArray(m_eepromstruct).Skip(SETTINGS).Take(SETTINGS_COUNT).ToArray();
            BUZZER_EN = s[0]; BUTTON_OPTION = s[1]; BUTTON_COLOUR_ON = s[2]; BUTTON_COLOUR_OFF = s[3]; BUTTON_BRIGHTNESS_LEVEL = s[4];
            TOUCH_GESTURES = s[5]; TOUCH_SHORT_TAP_DURATION = s[6]; TOUCH_LONG_TAP_DURATION = s[7]; TOUCH_MULTI_TAP_DURATION = s[8];
            IDLE_DURATION = s[9]; PROXIMITY_ENABLE = s[10]; DIMMER_MODE_ENABLE = s[11]; BITFIELDS = s[12];
            BUTTON_MAX_BRIGHTNESS_LEVEL = s[13]; BUTTON_DIM_BRIGHTNESS_LEVEL = s[14]; NIGHT_MODE_ENABLE = s[15];
            LED_COLOR_CHANNEL0 = s[16]; LED_COLOR_CHANNEL1 = s[17]; LED_COLOR_CHANNEL2 = s[18]; LED_COLOR_CHANNEL3 = s[19];
            LED_COLOR_CHANNEL4 = s[20]; LED_COLOR_CHANNEL5 = s[21]; LED_COLOR_CHANNEL6 = s[22];
            LED_BRIGHTNESS_CHANNEL0 = s[23]; LED_BRIGHTNESS_CHANNEL1 = s[24]; LED_BRIGHTNESS_CHANNEL2 = s[25]; LED_BRIGHTNESS_CHANNEL3 = s[26];
            LED_BRIGHTNESS_CHANNEL4 = s[27]; LED_BRIGHTNESS_CHANNEL5 = s[28]; LED_BRIGHTNESS_CHANNEL6 = s[29];
            PROXIMITY_EN = s[30]; CAPSENSE_POWER_EN = s[31]; LED_DRIVER_EN = s[32];
            // Tap durations are stored in 10 ms steps, so a stored 25 becomes 250 ms. The idle
            // duration is in seconds, so 30 becomes 30000 ms.
            TOUCH_SHORT_TAP_DURATION_MS = (ushort)(TOUCH_SHORT_TAP_DURATION * 10);
            TOUCH_LONG_TAP_DURATION_MS = (ushort)(TOUCH_LONG_TAP_DURATION * 10);
            TOUCH_MULTI_TAP_DURATION_MS = (ushort)(TOUCH_MULTI_TAP_DURATION * 10);
            IDLE_DURATION_MS = IDLE_DURATION * 1000u;

            // Any nonzero enable byte selects index 1, so a stored 2 shows as the second entry
            // instead of an index out of range.
            comboBox_buzzerenable.SelectedIndex = Math.Min((int)BUZZER_EN, 1);
            // Colour indices beyond the list are clamped to its last entry for display; the field
            // keeps the stored value.
            comboBox_buttoncoloron.SelectedIndex = Math.Min(BUTTON_COLOUR_ON, comboBox_buttoncoloron.Items.Count - 1);
            comboBox_buttoncoloroff.SelectedIndex = Math.Min(BUTTON_COLOUR_OFF, comboBox_buttoncoloroff.Items.Count - 1);
            comboBox_touchgestures.SelectedIndex = Math.Min((int)TOUCH_GESTURES, 1);
            comboBox_dimmermode.SelectedIndex = Math.Min((int)DIMMER_MODE_ENABLE, 1);
            textBox_touchdurationshort.Text = TOUCH_SHORT_TAP_DURATION_MS.ToString();
            textBox_touchdurationlong.Text = TOUCH_LONG_TAP_DURATION_MS.ToString();
            textBox_touchdurationmultitap.Text = TOUCH_MULTI_TAP_DURATION_MS.ToString();
            // Brightness levels above 100 are shown as 100.
            numericUpDown_buttonbrightness.Value = Math.Min((int)BUTTON_MAX_BRIGHTNESS_LEVEL, 100);
            numericUpDown_dimbrightness.Value = Math.Min((int)BUTTON_DIM_BRIGHTNESS_LEVEL, 100);
            numericUpDown_idleduration.Value = IDLE_DURATION;
            // s[33] is the standby time in seconds, the last settings byte.
            numericUpDown_standby.Value = s[33];
            checkBox_standbymode.Checked = NIGHT_MODE_ENABLE != 0;
            label_buttonoption.Text = "Button option : " + BUTTON_OPTION;
            ComboBox[] leds = { comboBox_led1, comboBox_led2, comboBox_led3, comboBox_led4, comboBox_led5, comboBox_led6, comboBox_led7 };
            TextBox[] brightness = { textBox_led1, textBox_led2, textBox_led3, textBox_led4, textBox_led5, textBox_led6, textBox_led7 };
            for (int c = 0; c < 7; c++)
            {
                // s[16 + c] is the colour and s[23 + c] the brightness of LED channel c, matching
                // the field order in Settings.
                leds[c].SelectedIndex = Math.Min(s[16 + c], leds[c].Items.Count - 1);
                brightness[c].Text = Math.Min((int)s[23 + c], 100).ToString();
            }
        }

        /// <summary>
        /// Save: the settings from the controls into the fields and the configuration page; the
        /// EEPROM timer writes them to the panel. A duration that is not a number from 10 to 2550
        /// ms is refused.
        /// </summary>
        private void button_save_Click(object sender, EventArgs e)
        {
            // Each duration must parse as 10 to 2550 ms, so that ms / 10 below fits a byte.
            ushort? shortTap = Duration(textBox_touchdurationshort), longTap = Duration(textBox_touchdurationlong), multiTap = Duration(textBox_touchdurationmultitap);
            if (shortTap == null || longTap == null || multiTap == null)
            {
                Refuse(Messages.LDSMessages.CTP40_DURATION_INVALID);
                return;
            }
            BUZZER_EN = (byte)comboBox_buzzerenable.SelectedIndex;
            BUTTON_COLOUR_ON = (byte)comboBox_buttoncoloron.SelectedIndex;
            BUTTON_COLOUR_OFF = (byte)comboBox_buttoncoloroff.SelectedIndex;
            TOUCH_GESTURES = (byte)comboBox_touchgestures.SelectedIndex;
            DIMMER_MODE_ENABLE = (byte)comboBox_dimmermode.SelectedIndex;
            TOUCH_SHORT_TAP_DURATION_MS = shortTap.Value;
            TOUCH_LONG_TAP_DURATION_MS = longTap.Value;
            TOUCH_MULTI_TAP_DURATION_MS = multiTap.Value;
            // The division truncates, so 255 ms is stored as 25 steps, which reloads as 250 ms.
            TOUCH_SHORT_TAP_DURATION = (byte)(shortTap / 10);
            TOUCH_LONG_TAP_DURATION = (byte)(longTap / 10);
            TOUCH_MULTI_TAP_DURATION = (byte)(multiTap / 10);
            BUTTON_MAX_BRIGHTNESS_LEVEL = (byte)numericUpDown_buttonbrightness.Value;
            BUTTON_DIM_BRIGHTNESS_LEVEL = (byte)numericUpDown_dimbrightness.Value;
            IDLE_DURATION = (byte)numericUpDown_idleduration.Value;
            IDLE_DURATION_MS = IDLE_DURATION * 1000u;
            NIGHT_MODE_ENABLE = (byte)(checkBox_standbymode.Checked ? 1 : 0);

            // The settings are copied into a serialised image of the struct, which is then turned
            // back into the struct, so fields outside bytes 1 to 34 are kept.
            byte[] image = Converter.ObjectToByteArray(m_eepromstruct);
            Settings().CopyTo(image, SETTINGS);
            // The first 48 bytes of the image, which include the settings, are copied to offset
            // 896, so the backup copy matches what is compared in ReadIdentity.
            Array.Copy(image, 0, image, 896, 48);
            m_eepromstruct = Converter.ByteArrayToStruct<EEPROMStruct>(image);
            // Nothing is written to the bus here; the EEPROM timer sees the flag within about 100
            // ms and writes the struct.
            eepromupdateflag = true;
        }

        private static ushort? Duration(TextBox box)
        {
            return ushort.TryParse(box.Text, out ushort ms) && ms >= 10 && ms <= 2550 ? ms : null;
        }

        /// <summary>
        /// The EEPROM timer: writes saved settings to the panel once.
        /// </summary>
        private void WriteSettings()
        {
            // Runs every 100 ms on the timer thread and does nothing until a save or UUID update
            // has raised the flag.
            if (!eepromupdateflag)
                return;
            string result;
            try
            {
                Master.WriteEEPROM(_ldsbusInterface, devID, m_eepromstruct);
                result = "Settings saved to the panel.";
            }
            catch (IOException ex)
            {
                result = ex.Message;
            }
            // The flag is cleared after success and after an IOException alike, so a failed write
            // is not tried again until the next save.
            eepromupdateflag = false;
            Log(result);
        }
        #endregion

        #region test, log and back
        private void button_test_Click(object sender, EventArgs e)
        {
            Log("Test of device " + devID + " (" + textBox_productName.Text + ")");
            if (!SelectPanel())
            {
                Log("Device not responding");
                return;
            }
            if (checkBox_buzzer.Checked)
                Log("Buzzer : " + Result(WriteReadBack(PANEL, 0xC8, 1) && WriteReadBack(PANEL, 0xC8, 0)));
            if (checkBox_press.Checked)
            {
                // Five button states from 0xB0, one byte each, in the order of the labels below.
                byte[] states = Read(0xB0, 5);
                Label[] cs = { label_button_CS1_CS4, label_button_CS2, label_button_CS3_CS5, label_button_CS6, label_button_CS7 };
                for (int i = 0; states != null && i < cs.Length; i++)
                    cs[i].Text = cs[i].Text.Split(':')[0] + ": " + (states[i] != 0 ? "pressed" : "released");
                Log("Button press : " + Result(states != null));
            }
            if (checkBox_rgb.Checked)
                Log("RGB LEDs : " + Result(Enumerable.Range(0, 7).All(c => WriteReadBack(PANEL, (byte)(0xD0 + c), 1))));
            if (checkBox_leddriver.Checked)
                Log("LED driver : " + Result(WriteReadBack(LED_DRIVER_ADDRESS, 0x00, 0x01)));
            if (fcc_checkBox.Checked)
                Log("FCC mode : " + Result(WriteReadBack(PANEL, 0xC9, 1) && WriteReadBack(PANEL, 0xC9, 0)));
        }

        private static string Result(bool pass) => pass ? "PASS" : "FAIL";

        private void button_log_Click(object sender, EventArgs e)
        {
            // The path is relative, so the log goes into the working folder, named from devID and
            // a timestamp.
            string path = "CTP40_" + devID + "_" + Logfile.getDateTimeString() + ".txt";
            Logfile.CreatetxtLog(path);
            Logfile.UpdatetxtLog(path, richTextBox_logger.Text);
        }

        private void button_back_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Adds a line to the logger, from any thread.
        /// </summary>
        private void Log(string line)
        {
            if (InvokeRequired)
            {
                // Re-enters Log on the UI thread without waiting, so callers on timer threads are
                // not blocked.
                BeginInvoke((MethodInvoker)(() => Log(line)));
                return;
            }
            richTextBox_logger.AppendText(line + Environment.NewLine);
        }
        #endregion

        #region LEDs, buttons and colours
        /// <summary>
        /// LED channels 1-7 (fields CHANNEL0-6): each channel's colour and brightness (0-100) to
        /// the panel.
        /// </summary>
        private void button_update_single_Click(object sender, EventArgs e)
        {
            ComboBox[] leds = { comboBox_led1, comboBox_led2, comboBox_led3, comboBox_led4, comboBox_led5, comboBox_led6, comboBox_led7 };
            TextBox[] boxes = { textBox_led1, textBox_led2, textBox_led3, textBox_led4, textBox_led5, textBox_led6, textBox_led7 };
            // byte.TryParse rejects negatives and values above 255, and the check below narrows
            // the range to 0 to 100.
            byte[] brightness = new byte[7];
            for (int c = 0; c < 7; c++)
                if (!byte.TryParse(boxes[c].Text, out brightness[c]) || brightness[c] > 100)
                {
                    Refuse(Messages.LDSMessages.CTP40_BRIGHTNESS_INVALID);
                    return;
                }
            // Math.Max maps "no selection" (-1) to colour 0.
            byte[] colours = leds.Select(l => (byte)Math.Max(0, l.SelectedIndex)).ToArray();
            // The fields are set before any bus write, so a later Save puts these values into the
            // configuration page even if the writes below fail.
            LED_COLOR_CHANNEL0 = colours[0]; LED_COLOR_CHANNEL1 = colours[1]; LED_COLOR_CHANNEL2 = colours[2]; LED_COLOR_CHANNEL3 = colours[3];
            LED_COLOR_CHANNEL4 = colours[4]; LED_COLOR_CHANNEL5 = colours[5]; LED_COLOR_CHANNEL6 = colours[6];
            LED_BRIGHTNESS_CHANNEL0 = brightness[0]; LED_BRIGHTNESS_CHANNEL1 = brightness[1]; LED_BRIGHTNESS_CHANNEL2 = brightness[2]; LED_BRIGHTNESS_CHANNEL3 = brightness[3];
            LED_BRIGHTNESS_CHANNEL4 = brightness[4]; LED_BRIGHTNESS_CHANNEL5 = brightness[5]; LED_BRIGHTNESS_CHANNEL6 = brightness[6];
            bool written = SelectPanel();
            // Channel c gets its colour at 0xD0 + c, then its brightness at 0xD8 + c. The loop
            // stops at the first failure, leaving later channels unwritten.
            for (int c = 0; written && c < 7; c++)
                written = WriteReadBack(PANEL, (byte)(0xD0 + c), colours[c]) && WriteReadBack(PANEL, (byte)(0xD8 + c), brightness[c]);
            Log("LED channels : " + Result(written));
        }

        /// <summary>
        /// Button i On/Off: switches the button's state on the panel.
        /// </summary>
        private void button_switch_Click(object sender, EventArgs e)
        {
            string name = ((Control)sender).Name;
            // The button index comes from the seventh character of the sender's name. If that
            // character is '3', button is 2, register 0xB2 is written, and the log says "Button
            // 3".
            int button = name[6] - '1';
            // The state written is 1 only for a name ending in "_on"; any other name writes 0.
            bool on = name.EndsWith("_on");
            if (SelectPanel())
                Log("Button " + (button + 1) + (on ? " on : " : " off : ") + Result(WriteReadBack(PANEL, (byte)(0xB0 + button), (byte)(on ? 1 : 0))));
        }

        private void button_colorpicker_Click(object sender, EventArgs e)
        {
            using (ColorDialog pick = new ColorDialog())
                if (pick.ShowDialog(this) == DialogResult.OK)
                {
                    // The picked colour only fills the three text boxes; nothing is sent until the
                    // custom colour update.
                    textBox_red_saturation.Text = pick.Color.R.ToString();
                    textBox_green_saturation.Text = pick.Color.G.ToString();
                    textBox_blue_saturation.Text = pick.Color.B.ToString();
                }
        }

        /// <summary>
        /// The custom colour slot's red, green and blue (0-255), and each button's on and off
        /// colours, to the panel.
        /// </summary>
        private void button_update_custom_color_Click(object sender, EventArgs e)
        {
            byte[] rgb = new byte[3];
            TextBox[] boxes = { textBox_red_saturation, textBox_green_saturation, textBox_blue_saturation };
            // Each component must parse as a byte (0 to 255), otherwise the whole update is
            // refused before anything is written.
            for (int i = 0; i < 3; i++)
                if (!byte.TryParse(boxes[i].Text, out rgb[i]))
                {
                    Refuse(Messages.LDSMessages.CTP40_COLOUR_INVALID);
                    return;
                }
            // Each custom slot takes three registers from 0xE8, so slot 2 green is 0xE8 + 6 + 1 =
            // 0xEF. No selection counts as slot 0.
            int slot = Math.Max(0, comboBox_custom_color.SelectedIndex);
            ComboBox[] on = { comboBox_1_on_color, comboBox_2_on_color, comboBox_3_on_color, comboBox_4_on_color, comboBox_5_on_color };
            ComboBox[] off = { comboBox_1_off_color, comboBox_2_off_color, comboBox_3_off_color, comboBox_4_off_color, comboBox_5_off_color };
            bool written = SelectPanel();
            for (int i = 0; written && i < 3; i++)
                written = WriteReadBack(PANEL, (byte)(0xE8 + 3 * slot + i), rgb[i]);
            // Button b's on colour is at 0x70 + 2b and its off colour at 0x71 + 2b, so the third
            // button uses 0x74 and 0x75.
            for (int b = 0; written && b < 5; b++)
                written = WriteReadBack(PANEL, (byte)(0x70 + 2 * b), (byte)Math.Max(0, on[b].SelectedIndex)) && WriteReadBack(PANEL, (byte)(0x71 + 2 * b), (byte)Math.Max(0, off[b].SelectedIndex));
            Log("Colours : " + Result(written));
        }
        #endregion

        #region sensor template and UUID
        private void button_select_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog pick = new OpenFileDialog { Filter = "Sensor template|*.json;*.sns|All files|*.*" })
                if (pick.ShowDialog(this) == DialogResult.OK)
                    textBox_snsfile.Text = pick.FileName;
        }

        /// <summary>
        /// Writes the template's UDS metadata to the panel and, when one is typed (32 hex digits),
        /// the new UUID to its descriptor and the descriptor's backup.
        /// </summary>
        private void button_update_Click(object sender, EventArgs e)
        {
            string uuid = textBox_uuid_update.Text.Trim();
            // An empty box means the UUID is left as it is. Anything else must be exactly 32 hex
            // digits in either case.
            if (uuid.Length > 0 && (uuid.Length != 32 || !uuid.All(Uri.IsHexDigit)))
            {
                Refuse(Messages.LDSMessages.CTP40_UUID_INVALID);
                return;
            }
            try
            {
                // Only the listed load failures are reported as an invalid template; other
                // exceptions are not caught here.
                _sensorObject = LDSUSNS.SensorTemplate.Load(textBox_snsfile.Text);
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                Refuse(Messages.LDSMessages.CTP40_TEMPLATE_INVALID);
                return;
            }
            m_metadata = _sensorObject.MetaData(Metadata_Length);
            if (!SelectPanel())
                return;
            // The metadata goes to the registers starting at 0x40, serialised from m_metadata.
            bool written = Master.WriteRegisters(_ldsbusInterface, PANEL, 0x40, Converter.ObjectToByteArray(m_metadata));
            // The UUID is changed only after the metadata write succeeded.
            if (written && uuid.Length > 0)
            {
                byte[] image = Converter.ObjectToByteArray(m_eepromstruct);
                for (int i = 0; i < 16; i++)
                    image[112 + i] = image[944 + 16 + i] = byte.Parse(uuid.Substring(2 * i, 2), NumberStyles.HexNumber);
                m_eepromstruct = Converter.ByteArrayToStruct<EEPROMStruct>(image);
                eepromupdateflag = true;
                // The shown UUID is updated at once, though the device only gets it when the
                // EEPROM timer writes the struct.
                textBox_UUID.Text = uuid.ToUpperInvariant();
            }
            Log("Template " + Path.GetFileName(textBox_snsfile.Text) + " : " + Result(written));
        }
        #endregion

        #region live status
        /// <summary>
        /// The timer: the buttons' state, gestures, tap counts, UDS status and proximity, shown
        /// through Invoke.
        /// </summary>
        private void PollStatus()
        {
            byte[] status, colours = null;
            try
            {
                // Nineteen registers from 0xB0 cover the button states up to the proximity
                // register at 0xC2. The ten registers from 0x70 hold the on and off colour of each
                // button.
                status = SelectPanel() ? Read(0xB0, 19) : null;
                if (status != null)
                    colours = Read(0x70, 10);
            }
            catch (ObjectDisposedException)
            {
                // The timer can still fire while the window is being disposed; that tick is
                // dropped.
                return;
            }
            // BeginInvoke needs a live window, so a disposed form or a failed read skips the
            // update.
            if (status == null || IsDisposed)
                return;
            BeginInvoke((MethodInvoker)(() => ShowStatus(status, colours)));
        }

        /// <summary>
        /// status[i] is register 0xB0 + i, colours[i] register 0x70 + i.
        /// </summary>
        private void ShowStatus(byte[] status, byte[] colours)
        {
            Label[] on = { label_button1_coloron, label_button2_coloron, label_button3_coloron, label_button4_coloron, label_button5_coloron };
            Label[] off = { label_button1_coloroff, label_button2_coloroff, label_button3_coloroff, label_button4_coloroff, label_button5_coloroff };
            Label[] onBrightness = { label_button1_On_brightness, label_button2_On_brightness, label_button3_On_brightness, label_button4_On_brightness, label_button5_On_brightness };
            Label[] offBrightness = { label_button1_Off_brightness, label_button2_Off_brightness, label_button3_Off_brightness, label_button4_Off_brightness, label_button5_Off_brightness };
            // A failed colour read leaves the colour and brightness labels as they were. The
            // brightness labels show the loaded or saved levels, not values read from the panel.
            for (int b = 0; colours != null && b < 5; b++)
            {
                on[b].Text = Colour(colours[2 * b]);
                off[b].Text = Colour(colours[2 * b + 1]);
                onBrightness[b].Text = BUTTON_MAX_BRIGHTNESS_LEVEL + " %";
                offBrightness[b].Text = BUTTON_DIM_BRIGHTNESS_LEVEL + " %";
            }
            Label[] state = { label_button1_state, label_button2_state, label_button3_state, label_button4_state, label_button5_state };
            Label[] gestures = { label_button1_gestures, label_button2_gestures, label_button3_gestures, label_button4_gestures, label_button5_gestures };
            Label[] uds = { label_uds_b1_status, label_uds_b2_status, label_uds_b3_status, label_uds_b4_status, label_uds_b5_status };
            for (int b = 0; b < 5; b++)
            {
                state[b].Text = status[b] != 0 ? "on" : "off";
                // status[5 + b] is register 0xB5 + b, the gestures of button b, shown as two hex
                // digits.
                gestures[b].Text = "0x" + status[5 + b].ToString("X2");
                if (checkBox_UDS.Checked)
                    uds[b].Text = "Button " + (b + 1) + " : 0x" + status[13 + b].ToString("X2");
            }
            // status[10] to status[12] are the tap count registers 0xBA to 0xBC.
            label_shorttapcount.Text = "short tap count : " + status[10];
            label_longtapcount.Text = "long tap count : " + status[11];
            label_multipletapcount.Text = "multiple tap count : " + status[12];
            label_shorttapduration.Text = "short tap duration : " + TOUCH_SHORT_TAP_DURATION_MS + " ms";
            label_longtapduration.Text = "long tap duration : " + TOUCH_LONG_TAP_DURATION_MS + " ms";
            label_multipletapduration.Text = "multiple tap duration : " + TOUCH_MULTI_TAP_DURATION_MS + " ms";
            if (checkBox_UDS.Checked)
                label_uds_proximity.Text = "Proximity : " + (status[18] != 0 ? "near" : "clear");
        }

        /// <summary>
        /// Colour names come from button 1's on colour list. An index past its end is shown in hex,
        /// so 0x1F becomes "0x1F".
        /// </summary>
        private string Colour(byte index) => index < comboBox_1_on_color.Items.Count ? comboBox_1_on_color.Items[index].ToString() : "0x" + index.ToString("X2");
        #endregion

        #region bus
        /// <summary>
        /// Addresses this device on the bus before register access. Only an IOException is turned
        /// into false.
        /// </summary>
        private bool SelectPanel()
        {
            try
            {
                Master.Select(_ldsbusInterface, devID);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private byte[] Read(byte register, byte n) => Master.ReadRegisters(_ldsbusInterface, PANEL, register, n);

        /// <summary>
        /// Unlike Read, this takes an address, so the LED driver at 0x3C can be reached as well as
        /// the panel.
        /// </summary>
        private bool WriteReadBack(byte address, byte register, byte value) => Master.WriteReadBack(_ldsbusInterface, address, register, value);

        private static void Refuse(string message)
        {
            // Shows a modal error box with one Ok button.
            MessageBox.PopupMessage.Show("Error", message, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
        }
        #endregion
    }
}
