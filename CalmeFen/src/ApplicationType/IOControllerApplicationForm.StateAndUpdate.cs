using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalmeFen.MessageBox;
using CalmeFen.Messages;
using LDSBuslib.Interface;

namespace CalmeFen.ApplicationType
{
    /// <summary>
    /// The form's state, its construction from the controller's current application image, the
    /// byte budget, the DOUT handlers and Update.
    /// </summary>
    public partial class IOControllerApplicationForm
    {
        /// <summary>
        /// Record size and application id of each application, by its name in the combos.
        /// </summary>
        private static readonly Dictionary<string, (int size, ushort appid)> Applications = new Dictionary<string, (int, ushort)>
        {
            ["Generic AIN"] = (5, APP_GEN_AIN), ["Water Level"] = (18, APP_WATER_LEVEL), ["Wind Vane"] = (38, APP_WIND_VANE),
            ["Hot Wire Wind Speed"] = (14, APP_WIND_SPEED_HW), ["Air Temperature"] = (5, APP_WIND_SPEED_TEMP),
            ["Generic AOUT"] = (5, APP_GEN_AOUT), ["0-10V Dimmer"] = (48, APP_DIMMER_0TO10V), ["1-10V Dimmer"] = (50, APP_DIMMER_1TO10V),
            ["Tunable White"] = (54, APP_TUNABLE_WHITE), ["Tunable White + Dimmer"] = (98, APP_TUNABLE_WHITE_DIMMER),
            ["Generic DIN"] = (5, APP_GEN_DIN), ["Wind Speed Cup Anemometer"] = (10, APP_WIND_SPEED_CUP), ["Rain Gauge"] = (10, APP_RAIN_GAUGE),
            ["Switch"] = (5, APP_SWITCH), ["Generic DOUT"] = (5, APP_GEN_DOUT), ["Generic DOUT LOOP"] = (5, APP_GEN_DOUT_LOOP),
            ["Generic DOUT TIMER"] = (5, APP_GEN_DOUT_TIMER),
        };

        private static readonly string[] Channels = { "AIN1", "AIN2", "AOUT1", "AOUT2", "DIN1", "DIN2", "DOUT1", "DOUT2" };

        private Generic m_generic_ain0, m_generic_ain1, m_generic_aout0, m_generic_aout1, m_generic_din0, m_generic_switch0;
        private Generic m_generic_dout0, m_generic_dout1, m_generic_dout_loop0, m_generic_dout_loop1, m_generic_dout_timer0, m_generic_dout_timer1;
        private Water_Level m_water_level_chan0, m_water_level_chan1;
        private Wind_Vane m_wind_vane_chan0, m_wind_vane_chan1;
        private Wind_Speed_HW m_wind_speed_hw_chan0, m_wind_speed_hw_chan1;
        private Wind_Speed_Temp m_wind_speed_temp_chan0, m_wind_speed_temp_chan1;
        private Dimmer_0to10V m_dimmer_0to10v_chan0, m_dimmer_0to10v_chan1;
        private Dimmer_1to10V m_dimmer_1to10v_chan0, m_dimmer_1to10v_chan1;
        private Tunable_White m_tunable_white_chan0, m_tunable_white_chan1;
        private Tunable_White_Dimmer m_tunable_white_dimmer_chan0, m_tunable_white_dimmer_chan1;

        /// <summary>
        /// The application image built by Update (128 bytes).
        /// </summary>
        private byte[] m_applicationdata;
        private List<UInt16> m_sensor_applicationid_array;
        private ApplicationType.IOControllerApplicationFirmwareUpdateInfo m_applicationfirmwareitems;
        private readonly string iocontroller_application_folder = Path.Combine(Directory.GetCurrentDirectory(), "iocontroller") + Path.DirectorySeparatorChar;
        /// <summary>
        /// 128 bytes less the terminator and the checksum.
        /// </summary>
        private readonly int total_bytes = 124;
        private readonly string[] analog_input = { "None", "Generic AIN", "Water Level", "Wind Vane", "Hot Wire Wind Speed", "Air Temperature" };
        private readonly string[] analog_output = { "None", "Generic AOUT", "0-10V Dimmer", "1-10V Dimmer", "Tunable White", "Tunable White + Dimmer" };
        private readonly string[] digital_input = { "None", "Generic DIN", "Wind Speed Cup Anemometer", "Rain Gauge", "Switch" };
        private readonly string[] digital_output = { "None", "Generic DOUT", "Generic DOUT LOOP", "Generic DOUT TIMER" };
        private FirmwareUpdateForm firmwareUpdate;
        private eventstatus _fwupdatestatus;
        private readonly LDSBusInterface bus;
        private readonly byte devID;

        /// <summary>
        /// The form for the controller devID on the bus, showing the choices of its current
        /// application image (an erased image has none).
        /// </summary>
        public IOControllerApplicationForm(byte[] applicationdata, LDSBusInterface bus, byte devID)
        {
            this.bus = bus;
            this.devID = devID;
            m_sensor_array = new Dictionary<string, string>();
            m_sensor_status = new Dictionary<string, bool>();
            InitializeComponent();
            initialize_app();
            Init_data();
            _programmaticChange = true;
            foreach (ComboBox combo in Combos())
                combo.SelectedIndex = combo.FindStringExact("None");
            _programmaticChange = false;
            byte[] rest = applicationdata;
            while (rest != null && rest.Length >= 2)
                rest = ProcessIOBoardApplicationData(rest);
            label_bytes.Text = $"Number of Bytes Left: {CheckNumofBytesLeft()}";
        }

        /// <summary>
        /// The application image Update built.
        /// </summary>
        public byte[] ApplicationData => m_applicationdata;

        private ComboBox[] Combos() => new[] { comboBox_Ain1, comboBox_Ain2, comboBox_Aout1, comboBox_Aout2, comboBox_Din1, comboBox_Din2, comboBox_Dout1, comboBox_Dout2 };

        private static int RecordSize(string application) => Applications.TryGetValue(application, out var a) ? a.size : 0;

        /// <summary>
        /// The bytes left for records: each channel that owns its record costs the record's size;
        /// one that shares its partner's record costs nothing. Negative when over budget.
        /// </summary>
        private int CheckNumofBytesLeft()
        {
            return total_bytes - m_sensor_array.Where(s => m_sensor_status.TryGetValue(s.Key, out bool owns) && owns).Sum(s => RecordSize(s.Value));
        }

        /// <summary>
        /// The bytes left for a new record of the channel key: the budget less every other
        /// owning channel's record.
        /// </summary>
        private int CheckNumofBytesLeft(Dictionary<string, string> sensors, Dictionary<string, bool> status, string key)
        {
            return total_bytes - sensors.Where(s => s.Key != key && status.TryGetValue(s.Key, out bool owns) && owns).Sum(s => RecordSize(s.Value));
        }

        /// <summary>
        /// Orders the channels by their application's id, then by channel, which is the order the
        /// records are written in.
        /// </summary>
        private void SortApplicationID()
        {
            m_sensor_array = m_sensor_array
                .OrderBy(s => Applications.TryGetValue(s.Value, out var a) ? a.appid : ushort.MaxValue)
                .ThenBy(s => Array.IndexOf(Channels, s.Key))
                .ToDictionary(s => s.Key, s => s.Value);
        }

        private void comboBox_Dout1_SelectedIndexChanged(object sender, EventArgs e)
        {
            DigitalOutput_SelectedIndexChanged(comboBox_Dout1, "DOUT1", "DOUT2", 1);
        }

        private void comboBox_Dout2_SelectedIndexChanged(object sender, EventArgs e)
        {
            DigitalOutput_SelectedIndexChanged(comboBox_Dout2, "DOUT2", "DOUT1", 2);
        }

        /// <summary>
        /// A digital output's application, as the DIN handlers do for the generic inputs: over
        /// budget is refused and the combo put back; the same application as the other output,
        /// which owns its record, is shared with no byte check; else the channel owns a 5-byte
        /// record of its own.
        /// </summary>
        private void DigitalOutput_SelectedIndexChanged(ComboBox combo, string key, string partner, byte chan)
        {
            if (_programmaticChange || combo.SelectedItem == null)
                return;
            if (m_sensor_array.ContainsKey(key) && m_sensor_array.ContainsKey(partner) && m_sensor_array[key] == m_sensor_array[partner] && m_sensor_status[key] == !m_sensor_status[partner])
            {
                m_sensor_status[partner] = true;
                m_sensor_status[key] = false;
            }
            string application = combo.SelectedItem.ToString();
            if (application == "None")
            {
                bool shared = m_sensor_array.ContainsKey(key) && m_sensor_array.ContainsKey(partner) && m_sensor_array[key] == m_sensor_array[partner];
                m_sensor_array.Remove(key);
                m_sensor_status.Remove(key);
                if (shared)
                    m_sensor_status[partner] = true;
            }
            else if (m_sensor_array.ContainsKey(partner) && m_sensor_array[partner] == application && m_sensor_status[partner])
            {
                SetOutputChannel(application, chan);
                m_sensor_array[key] = application;
                m_sensor_status[key] = false;
            }
            else if (CheckNumofBytesLeft(m_sensor_array, m_sensor_status, key) >= RecordSize(application))
            {
                SetOutputChannel(application, chan);
                m_sensor_array[key] = application;
                m_sensor_status[key] = true;
            }
            else
            {
                PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                _programmaticChange = true;
                combo.SelectedIndex = combo.FindStringExact(m_sensor_array.ContainsKey(key) ? m_sensor_array[key] : "None");
                _programmaticChange = false;
            }
            label_bytes.Text = $"Number of Bytes Left: {CheckNumofBytesLeft()}";
        }

        private void SetOutputChannel(string application, byte chan)
        {
            switch (application)
            {
                case "Generic DOUT":
                    if (chan == 1) m_generic_dout0.chan = chan; else m_generic_dout1.chan = chan;
                    break;
                case "Generic DOUT LOOP":
                    if (chan == 1) m_generic_dout_loop0.chan = chan; else m_generic_dout_loop1.chan = chan;
                    break;
                case "Generic DOUT TIMER":
                    if (chan == 1) m_generic_dout_timer0.chan = chan; else m_generic_dout_timer1.chan = chan;
                    break;
            }
        }

        /// <summary>
        /// A digital output record read back: channel 1, 2 or both (3, channel 1 owning the
        /// record and channel 2 sharing it), shown in the DOUT combos.
        /// </summary>
        private void DecodeOutput(Generic record, string application, ref Generic dout0, ref Generic dout1)
        {
            _programmaticChange = true;
            if ((record.chan & 1) != 0)
            {
                dout0 = record;
                dout0.chan = 1;
                m_sensor_array["DOUT1"] = application;
                m_sensor_status["DOUT1"] = true;
                comboBox_Dout1.SelectedIndex = comboBox_Dout1.FindStringExact(application);
            }
            if ((record.chan & 2) != 0)
            {
                dout1 = record;
                dout1.chan = 2;
                m_sensor_array["DOUT2"] = application;
                m_sensor_status["DOUT2"] = (record.chan & 1) == 0;
                comboBox_Dout2.SelectedIndex = comboBox_Dout2.FindStringExact(application);
            }
            _programmaticChange = false;
        }

        /// <summary>
        /// Update: warns of channels left without an application, builds the image, and when the
        /// chosen applications need controller firmware sends it first through the firmware
        /// window; the form then closes with the image (DialogResult.OK).
        /// </summary>
        private void button_Update_Click(object sender, EventArgs e)
        {
            List<string> unset = new List<string>();
            if (!Check_All_Settings(m_sensor_array, ref unset) &&
                PopupMessage.Show("Confirmation", string.Format(LDSMessages.APPLICATION_CHANNELS_UNSET, string.Join(", ", unset)), PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) != PopupMessage.MessageBoxResult.Ok)
                return;
            Init_data();
            UpdateApplicationData();
            UInt16 applicationid = 0;
            int firmwares = checkfirmwareupdate(ref applicationid);
            if (firmwares > 1)
            {
                PopupMessage.Show("Error", LDSMessages.APPLICATION_FIRMWARE_CONFLICT, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                return;
            }
            if (firmwares == 1)
            {
                _fwupdatestatus = eventstatus.none;
                using (firmwareUpdate = new FirmwareUpdateForm(bus, devID) { FirmwareFolder = iocontroller_application_folder + m_applicationfirmwareitems.CounterFirmwareFolderNameList[applicationid] })
                {
                    firmwareUpdate.FirmwareUpdateStatusEventHandler += Firmwareupdate_FirmwareUpdateStatusEventHandler;
                    firmwareUpdate.ShowDialog(this);
                }
                if (_fwupdatestatus != eventstatus.pass)
                    return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
