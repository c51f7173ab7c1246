/*
 * Sets up the IO controller application form and works out which of the chosen applications have
 * firmware available. initialize_app fills the eight channel comboboxes from list.json in the
 * application folder, or from the built-in item arrays when that file is missing or cannot be
 * loaded. It then reads firmware.json into m_applicationfirmwareitems, shows the byte count, and
 * calls Init_Structure to set default headers on every per-channel structure. Before an update,
 * ApplicationIDConversion turns the slot-to-choice map m_sensor_array, filtered by
 * m_sensor_status, into a list of distinct application ids. checkfirmwareupdate then counts how
 * many of those ids have an entry in the firmware info. Status events from the firmware update
 * form come back through UpdateFirmwareStatus, which records pass or fail in _fwupdatestatus and
 * closes that form, marshalling the close onto the form's thread when needed.
 */
using CalmeFen.ApplicationType;
using CalmeFen.MessageBox;
using CalmeFen.Messages;
using LDSBuslib.Protocol;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static CalmeFen.MessageBox.PopupMessage;

namespace CalmeFen.ApplicationType
{
    public partial class IOControllerApplicationForm : Form
    {
        #region initialize window functions
        /// <summary>
        /// Loads the choice lists and the firmware info, then sets the structure headers. On the
        /// success path and the missing-file path the combobox lists are only added to, never
        /// cleared, so calling this twice on the same form would show every item twice.
        /// </summary>
        private void initialize_app()
        {
            //make button visble
            button_Update.Visible = true;

            //get the option from list file
            string jsonlistfile = iocontroller_application_folder + @"list.json";
            // There are three outcomes: the file exists and parses, the file exists but cannot be
            // read or deserialized (catch branch), or the file is absent (else branch). The last
            // two both end with the built-in item arrays.
            if (File.Exists(jsonlistfile))
            {
                //get the json file
                try
                {
                    // A file that parses but leaves one of the arrays null makes AddRange throw.
                    // That exception is caught below, where the comboboxes already filled from the
                    // file are emptied before the built-in arrays are added.
                    var listitem = JsonConvert.DeserializeObject<IOControllerListItems>(File.ReadAllText(jsonlistfile));

                    //set up the combobox with items
                    comboBox_Ain1.Items.AddRange(listitem.Analog_input);
                    // Both channels of a kind get the same array, so AIN1 and AIN2 offer the same
                    // choices, and likewise the DIN, AOUT and DOUT pairs, on every path through
                    // this method.
                    comboBox_Ain2.Items.AddRange(listitem.Analog_input);
                    comboBox_Din1.Items.AddRange(listitem.Digital_input);
                    comboBox_Din2.Items.AddRange(listitem.Digital_input);
                    comboBox_Aout1.Items.AddRange(listitem.Analog_output);
                    comboBox_Aout2.Items.AddRange(listitem.Analog_output);
                    comboBox_Dout1.Items.AddRange(listitem.Digital_output);
                    comboBox_Dout2.Items.AddRange(listitem.Digital_output);   


                }catch(Exception)
                {
                    //popup message
                    PopupMessage.Show("Error",LDSMessages.LOAD_IOCONTROLLER_LIST_JSON_FAIL, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);

                    //set up the combobox with default items
                    foreach (ComboBox comboBox in new[] { comboBox_Ain1, comboBox_Ain2, comboBox_Din1, comboBox_Din2, comboBox_Aout1, comboBox_Aout2, comboBox_Dout1, comboBox_Dout2 })
                        comboBox.Items.Clear();
                    // The fallback arrays here are the same ones the else branch uses, so a broken
                    // list.json and a missing one leave identical choices, differing only in the
                    // popup.
                    comboBox_Ain1.Items.AddRange(analog_input);
                    comboBox_Ain2.Items.AddRange(analog_input);
                    comboBox_Din1.Items.AddRange(digital_input);
                    comboBox_Din2.Items.AddRange(digital_input);
                    comboBox_Aout1.Items.AddRange(analog_output);
                    comboBox_Aout2.Items.AddRange(analog_output);
                    comboBox_Dout1.Items.AddRange(digital_output);
                    comboBox_Dout2.Items.AddRange(digital_output);
                }
                
            }
            else
            {
                //set up the combobox with default items
                this.comboBox_Ain1.Items.AddRange(this.analog_input);
                this.comboBox_Ain2.Items.AddRange(this.analog_input);
                this.comboBox_Din1.Items.AddRange(this.digital_input);
                this.comboBox_Din2.Items.AddRange(this.digital_input);
                this.comboBox_Aout1.Items.AddRange(this.analog_output);
                this.comboBox_Aout2.Items.AddRange(this.analog_output);
                this.comboBox_Dout1.Items.AddRange(this.digital_output);
                this.comboBox_Dout2.Items.AddRange(this.digital_output);

            }

            //get the firmware file
            string firmwarejsonfile = iocontroller_application_folder + @"firmware.json";
            // If firmware.json is missing, m_applicationfirmwareitems keeps whatever value it had
            // before this call. checkfirmwareupdate treats a null value as nothing to update.
            if (File.Exists(firmwarejsonfile))
            {
                //get the json file
                try
                {
                    //get the entire string
                    m_applicationfirmwareitems = new ApplicationType.IOControllerApplicationFirmwareUpdateInfo();                    
                    // If the file content is the JSON literal null, Json.NET returns null here, so
                    // the field can end up null even without an exception.
                    m_applicationfirmwareitems = JsonConvert.DeserializeObject<ApplicationType.IOControllerApplicationFirmwareUpdateInfo>(File.ReadAllText(firmwarejsonfile));
                    
                }
                catch (Exception)
                {
                    //popup message
                    PopupMessage.Show("Error", LDSMessages.LOAD_IOCONTROLLER_LIST_JSON_FAIL, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                    // A null field makes checkfirmwareupdate return 0 at once. A firmware file
                    // that fails to load therefore turns off update detection instead of leaving a
                    // partly filled object behind.
                    m_applicationfirmwareitems = null;
                }
            }



            // total_bytes is formatted with its value at load time; this only sets the label's
            // initial text.
            label_bytes.Text = string.Format("Number of Bytes Left: {0}", total_bytes);

            //Initialize structure
            Init_Structure();

        }

        /// <summary>
        /// Init_data only delegates, so resetting the application data buffer is its whole effect.
        /// </summary>
        private void Init_data()
        {
            init_applicationdata();
                        
        }

        private void init_applicationdata()
        {
            // A new 128-byte array is allocated on each call, so any reference still held to the
            // previous buffer keeps its old contents.
            m_applicationdata = new byte[128];

            // A new byte array starts as all zeros, so this loop is what sets every byte to 255
            // (0xFF). Bytes that no later code writes stay at 255.
            for (int i = 0; i < m_applicationdata.Length; i++)
                m_applicationdata[i] = 255;
        }

        /// <summary>
        /// Sets default header fields for both channels of every application type. Channel 0 and
        /// channel 1 get the same appid, ver and len. chan is 0 for both, so channel 1's chan has
        /// to be set elsewhere before use. Every ver is APP_VERSION, and len is the type's *_LEN
        /// (APP_GEN_LEN for the generic types, the switch and the air temperature).
        /// </summary>
        private void Init_Structure()
        {
            //water level 
            m_water_level_chan0.appid = APP_WATER_LEVEL;
            m_water_level_chan0.ver = APP_VERSION;
            m_water_level_chan0.len = APP_WATER_LEVEL_LEN;
            m_water_level_chan0.chan = 0x0;

            m_water_level_chan1.appid = APP_WATER_LEVEL;
            m_water_level_chan1.ver = APP_VERSION;
            m_water_level_chan1.len = APP_WATER_LEVEL_LEN;
            m_water_level_chan1.chan= 0x0;

            //Wind Vane
            m_wind_vane_chan0.appid = APP_WIND_VANE;
            m_wind_vane_chan0.ver = APP_VERSION;
            m_wind_vane_chan0.len = APP_WIND_VANE_LEN;
            m_wind_vane_chan0.chan = 0x0;

            m_wind_vane_chan1.appid = APP_WIND_VANE;
            m_wind_vane_chan1.ver = APP_VERSION;
            m_wind_vane_chan1.len = APP_WIND_VANE_LEN;
            m_wind_vane_chan1.chan = 0x0;

            //Hot Wire Windspeed
            m_wind_speed_hw_chan0.appid = APP_WIND_SPEED_HW;
            m_wind_speed_hw_chan0.ver = APP_VERSION;
            m_wind_speed_hw_chan0.len = APP_WIND_SPEED_HW_LEN;
            m_wind_speed_hw_chan0.chan = 0x0;
            // Within this method, only the hot wire structures carry a temp field, and it starts
            // at 0 on both channels.
            m_wind_speed_hw_chan0.temp = 0x0;

            m_wind_speed_hw_chan1.appid = APP_WIND_SPEED_HW;
            m_wind_speed_hw_chan1.ver = APP_VERSION;
            m_wind_speed_hw_chan1.len = APP_WIND_SPEED_HW_LEN;
            m_wind_speed_hw_chan1.chan = 0x0;
            m_wind_speed_hw_chan1.temp = 0x0;

            //0-10V dimmer
            m_dimmer_0to10v_chan0.appid = APP_DIMMER_0TO10V;
            m_dimmer_0to10v_chan0.ver = APP_VERSION;
            m_dimmer_0to10v_chan0.len = APP_DIMMER_0TO10V_LEN;
            m_dimmer_0to10v_chan0.chan = 0x00;

            m_dimmer_0to10v_chan1.appid = APP_DIMMER_0TO10V;
            m_dimmer_0to10v_chan1.ver = APP_VERSION;
            m_dimmer_0to10v_chan1.len = APP_DIMMER_0TO10V_LEN;
            m_dimmer_0to10v_chan1.chan = 0x00;

            //1-10V dimmer
            m_dimmer_1to10v_chan0.appid = APP_DIMMER_1TO10V;
            m_dimmer_1to10v_chan0.ver = APP_VERSION;
            m_dimmer_1to10v_chan0.len = APP_DIMMER_1TO10V_LEN;
            m_dimmer_1to10v_chan0.chan = 0x00;

            m_dimmer_1to10v_chan1.appid = APP_DIMMER_1TO10V;
            m_dimmer_1to10v_chan1.ver = APP_VERSION;
            m_dimmer_1to10v_chan1.len = APP_DIMMER_1TO10V_LEN;
            m_dimmer_1to10v_chan1.chan = 0x00;

            //Tunable White
            m_tunable_white_chan0.appid = APP_TUNABLE_WHITE;
            m_tunable_white_chan0.ver = APP_VERSION;
            m_tunable_white_chan0.len = APP_TUNABLE_WHITE_LEN;
            m_tunable_white_chan0.chan = 0x00;

            m_tunable_white_chan1.appid = APP_TUNABLE_WHITE;
            m_tunable_white_chan1.ver = APP_VERSION;
            m_tunable_white_chan1.len = APP_TUNABLE_WHITE_LEN;
            m_tunable_white_chan1.chan = 0x00;

            //Tunable White with Dimmer
            m_tunable_white_dimmer_chan0.appid = APP_TUNABLE_WHITE_DIMMER;
            m_tunable_white_dimmer_chan0.ver = APP_VERSION;
            m_tunable_white_dimmer_chan0.len = APP_TUNABLE_WHITE_DIMMER_LEN;
            m_tunable_white_dimmer_chan0.chan = 0x00;

            m_tunable_white_dimmer_chan1.appid = APP_TUNABLE_WHITE_DIMMER;
            m_tunable_white_dimmer_chan1.ver = APP_VERSION;
            m_tunable_white_dimmer_chan1.len = APP_TUNABLE_WHITE_DIMMER_LEN;
            m_tunable_white_dimmer_chan1.chan = 0x00;

            //Wind_Speed_Cup
            m_wind_speed_cup_chan0.appid = APP_WIND_SPEED_CUP;
            m_wind_speed_cup_chan0.ver = APP_VERSION;
            m_wind_speed_cup_chan0.len = APP_WIND_SPEED_CUP_LEN;
            m_wind_speed_cup_chan0.chan= 0x00;

            m_wind_speed_cup_chan1.appid = APP_WIND_SPEED_CUP;
            m_wind_speed_cup_chan1.ver = APP_VERSION;
            m_wind_speed_cup_chan1.len = APP_WIND_SPEED_CUP_LEN;
            m_wind_speed_cup_chan1.chan = 0x00;

            //Rain_Gauge=>Rain_Bucket
            m_rain_bucket_chan0.appid = APP_RAIN_GAUGE;
            // The rain bucket fields take the rain gauge constants. The "Rain Gauge" choice on a
            // DIN slot maps to APP_ID_RAIN_GAUGE in ApplicationIDConversion, so searching by the
            // gauge name finds both places.
            m_rain_bucket_chan0.ver = APP_VERSION;
            m_rain_bucket_chan0.len = APP_RAIN_GAUGE_LEN;
            m_rain_bucket_chan0.chan = 0x00;

            m_rain_bucket_chan1.appid = APP_RAIN_GAUGE;
            m_rain_bucket_chan1.ver = APP_VERSION;
            m_rain_bucket_chan1.len = APP_RAIN_GAUGE_LEN;
            m_rain_bucket_chan1.chan = 0x00;

            //Generic switch
            m_generic_switch0.appid = APP_SWITCH;
            // The "Switch" choice on DIN1 or DIN2 maps to APP_ID_GENERIC_SWITCH in
            // ApplicationIDConversion.
            m_generic_switch0.ver = APP_VERSION;
            m_generic_switch0.len = APP_GEN_LEN;
            m_generic_switch0.chan = 0x00;

            m_generic_switch1.appid = APP_SWITCH;
            m_generic_switch1.ver = APP_VERSION;
            m_generic_switch1.len = APP_GEN_LEN;
            m_generic_switch1.chan = 0x00;

            //Air_Temperature=>Wind_Speed_Temp
            m_wind_speed_temp_chan0.appid = APP_WIND_SPEED_TEMP;
            // These air temperature structures use the wind speed temp id. ApplicationIDConversion
            // likewise maps the "Air Temperature" choice to APP_ID_WIND_SPEED_TEMP.
            m_wind_speed_temp_chan0.ver = APP_VERSION;
            m_wind_speed_temp_chan0.len = APP_GEN_LEN;
            m_wind_speed_temp_chan0.chan = 0x00;

            m_wind_speed_temp_chan1.appid = APP_WIND_SPEED_TEMP;
            m_wind_speed_temp_chan1.ver = APP_VERSION;
            m_wind_speed_temp_chan1.len = APP_GEN_LEN;
            m_wind_speed_temp_chan1.chan = 0x00;

            //Generic AIN
            m_generic_ain0.appid = APP_GEN_AIN;
            m_generic_ain0.ver = APP_VERSION;
            m_generic_ain0.len = APP_GEN_LEN;
            m_generic_ain0.chan = 0x00;

            m_generic_ain1.appid = APP_GEN_AIN;
            m_generic_ain1.ver = APP_VERSION;
            m_generic_ain1.len = APP_GEN_LEN;
            m_generic_ain1.chan = 0x00;

            //Generic AOUT
            m_generic_aout0.appid = APP_GEN_AOUT;
            m_generic_aout0.ver = APP_VERSION;
            m_generic_aout0.len = APP_GEN_LEN;
            m_generic_aout0.chan = 0x00;

            m_generic_aout1.appid = APP_GEN_AOUT;
            m_generic_aout1.ver = APP_VERSION;
            m_generic_aout1.len = APP_GEN_LEN;
            m_generic_aout1.chan = 0x00;

            //Generic DIN
            m_generic_din0.appid = APP_GEN_DIN;
            m_generic_din0.ver = APP_VERSION;
            m_generic_din0.len = APP_GEN_LEN;
            m_generic_din0.chan = 0x00;

            m_generic_din1.appid = APP_GEN_DIN;
            m_generic_din1.ver = APP_VERSION;
            m_generic_din1.len = APP_GEN_LEN;
            m_generic_din1.chan = 0x00;

            //Generic DOUT
            m_generic_dout0.appid = APP_GEN_DOUT;
            m_generic_dout0.ver = APP_VERSION;
            m_generic_dout0.len = APP_GEN_LEN;
            m_generic_dout0.chan = 0x00;

            m_generic_dout1.appid = APP_GEN_DOUT;
            m_generic_dout1.ver = APP_VERSION;
            m_generic_dout1.len = APP_GEN_LEN;
            m_generic_dout1.chan = 0x00;

            //GENRIC DOUT LOOP
            m_generic_dout_loop0.appid = APP_GEN_DOUT_LOOP;
            // Every value assigned in this method is a constant, so its results do not depend on
            // what initialize_app loaded from the JSON files before calling it.
            m_generic_dout_loop0.ver = APP_VERSION;
            m_generic_dout_loop0.len = APP_GEN_LEN;
            m_generic_dout_loop0.chan = 0x00;

            m_generic_dout_loop1.appid = APP_GEN_DOUT_LOOP;
            m_generic_dout_loop1.ver = APP_VERSION;
            m_generic_dout_loop1.len = APP_GEN_LEN;
            m_generic_dout_loop1.chan = 0x00;

            //GENRIC DOUT TIMER
            m_generic_dout_timer0.appid = APP_GEN_DOUT_TIMER;
            m_generic_dout_timer0.ver = APP_VERSION;
            m_generic_dout_timer0.len = APP_GEN_LEN;
            m_generic_dout_timer0.chan = 0x00;

            m_generic_dout_timer1.appid = APP_GEN_DOUT_TIMER;
            m_generic_dout_timer1.ver = APP_VERSION;
            m_generic_dout_timer1.len = APP_GEN_LEN;
            m_generic_dout_timer1.chan = 0x00;


        }

        #endregion

        #region window events

        private void label_Close_Click(object sender, EventArgs e)
        {
            // Close raises the form's usual closing events, so any FormClosing handling on this
            // form still runs when the close label is clicked.
            this.Close();
        }

        #endregion

        #region utility functions
        /// <summary>
        /// Returns true only when all eight slot names are keys of sensor_list. Each missing name
        /// is appended to list in the fixed order AIN1, AIN2, AOUT1, AOUT2, DIN1, DIN2, DOUT1,
        /// DOUT2. For example, a map holding only AIN1 and DIN2 returns false and appends AIN2,
        /// AOUT1, AOUT2, DIN1, DOUT1 and DOUT2. Only keys are checked, so a key counts as set
        /// whatever its value. list is appended to and never cleared, so names from an earlier call
        /// stay in it.
        /// </summary>
        private bool Check_All_Settings(Dictionary<string, string> sensor_list, ref List<string> list)
        {
            // There is no early return, so every missing slot is collected, not just the first one
            // found.
            bool complete = true;
            if (!sensor_list.ContainsKey("AIN1"))
            {
                complete = false;
                list.Add("AIN1");
            }
            if (!sensor_list.ContainsKey("AIN2"))
            {
                complete = false;
                list.Add("AIN2");
            }
            if (!sensor_list.ContainsKey("AOUT1"))
            {
                complete = false;
                list.Add("AOUT1");
            }
            if (!sensor_list.ContainsKey("AOUT2"))
            {
                complete = false;
                list.Add("AOUT2");
            }
            if (!sensor_list.ContainsKey("DIN1"))
            {
                complete = false;
                list.Add("DIN1");
            }
            if (!sensor_list.ContainsKey("DIN2"))
            {
                complete = false;
                list.Add("DIN2");
            }
            if (!sensor_list.ContainsKey("DOUT1"))
            {
                complete = false;
                list.Add("DOUT1");
            }
            if (!sensor_list.ContainsKey("DOUT2") )
            {
                complete = false;
                list.Add("DOUT2");
            }
            return complete;
        }

        //firmware update events
        private void Firmwareupdate_FirmwareUpdateStatusEventHandler(object sender, FirmwareUpdateStatusEventArgs e)
        {
            // Only forwards the event. UpdateFirmwareStatus may therefore run on whatever thread
            // raises it, which is why closing goes through Close_form.
            UpdateFirmwareStatus(e);
        }

        /// <summary>
        /// Closes form from any thread. form must not be null, because InvokeRequired is read from
        /// it before anything else.
        /// </summary>
        private void Close_form(Form form)
        {
            if (form.InvokeRequired)
            {
                // The close is posted through this form's BeginInvoke, which does not wait.
                // Close_form returns before the form is closed, so callers cannot rely on it being
                // gone yet.
                this.BeginInvoke((MethodInvoker)(() => { form.Close(); }));
            }
            else
            {
                form.Close();
            }
        }

        /// <summary>
        /// Sets _fwupdatestatus from the update form's status and closes the update form in every
        /// case. this.firmwareUpdate must be set before any status event arrives, since Close_form
        /// reads from it.
        /// </summary>
        private void UpdateFirmwareStatus(FirmwareUpdateStatusEventArgs status)
        {
            switch (status.firmware_status)
            {
                // A plain close records no result, so whatever _fwupdatestatus held before this
                // event is kept.
                case fwstatus.close:                    
                    Close_form(this.firmwareUpdate);                  
                    break;

                case fwstatus.pass:
                    //remove the form
                    this._fwupdatestatus = eventstatus.pass;
                    Close_form(this.firmwareUpdate);

                    break;

                // Every status other than close and pass is recorded as a failure.
                default:
                    //remove the form
                    this._fwupdatestatus = eventstatus.fail;
                    Close_form(this.firmwareUpdate);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds m_sensor_applicationid_array from m_sensor_array. For each slot whose
        /// m_sensor_status entry is true, the chosen name is mapped to a protocol application id,
        /// and each id is added at most once. For example, AIN1 = "Generic AIN", AIN2 = "Generic
        /// AIN" and DIN1 = "Rain Gauge", all enabled, give two entries: APP_ID_GENERIC_AIN and
        /// APP_ID_RAIN_GAUGE. The second Generic AIN is skipped by the Contains test.
        /// </summary>
        private void ApplicationIDConversion()
        {
            // An empty map sets the list to null rather than to an empty list. A non-empty map in
            // which nothing matches, or every slot is disabled, gives an empty list, so callers
            // must handle both cases.
            if(this.m_sensor_array.Count > 0)
            {
                // A fresh list on each call drops ids from the previous call, so a slot that was
                // switched off or changed no longer contributes.
                m_sensor_applicationid_array = new List<UInt16>();
                // Ids are added in the order this loop visits the pairs, and the applicationid
                // that checkfirmwareupdate returns depends on that order.
                foreach (KeyValuePair<string, string> term in this.m_sensor_array)
                {
                     switch(term.Key)
                     {
                        case "AIN1":
                            // term.Value is compared with ==, an exact, case-sensitive match. A
                            // choice counts only if it is spelled exactly as in these literals,
                            // including items loaded from list.json and spacing such as in
                            // "Tunable White + Dimmer".
                            if (term.Value == "Generic AIN")
                            {
                                // m_sensor_status is read with the indexer only after a name
                                // matches. It must therefore hold a key for every slot with a
                                // recognised choice, or a KeyNotFoundException is thrown.
                                if ((m_sensor_status["AIN1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_AIN) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_AIN);
                                }
                            }
                            else if(term.Value == "Water Level")
                            {
                                if ((m_sensor_status["AIN1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WATER_LEVEL) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WATER_LEVEL);
                                }
                            }
                            else if(term.Value == "Wind Vane")
                            {
                                if ((m_sensor_status["AIN1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_VANE) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_VANE);
                                }
                            }
                            else if( term.Value == "Hot Wire Wind Speed")
                            {
                                if ((m_sensor_status["AIN1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_HOT_WIRE) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_HOT_WIRE);
                                }
                            }
                            else if(term.Value == "Air Temperature")
                            {
                                // "Air Temperature" maps to the wind speed temp id, the same
                                // pairing Init_Structure uses for its air temperature structures.
                                if ((m_sensor_status["AIN1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_TEMP) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_TEMP);
                                }
                            }
                            break;

                        // AIN2 offers the same five choices and ids as AIN1; only the status key
                        // it checks differs.
                        case "AIN2":
                            if (term.Value == "Generic AIN")
                            {
                                if ((m_sensor_status["AIN2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_AIN) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_AIN);
                                }
                            }
                            else if (term.Value == "Water Level")
                            {
                                if ((m_sensor_status["AIN2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WATER_LEVEL) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WATER_LEVEL);
                                }
                            }
                            else if (term.Value == "Wind Vane")
                            {
                                if ((m_sensor_status["AIN2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_VANE) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_VANE);
                                }
                            }
                            else if (term.Value == "Hot Wire Wind Speed")
                            {
                                if ((m_sensor_status["AIN2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_HOT_WIRE) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_HOT_WIRE);
                                }
                            }
                            else if (term.Value == "Air Temperature")
                            {
                                if ((m_sensor_status["AIN2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_TEMP) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_TEMP);
                                }
                            }
                            break;
                        // The output slots map five names, including both dimmer ranges and the
                        // two tunable white variants, each to its own id.
                        case "AOUT1":
                            if (term.Value == "Generic AOUT")
                            {
                                if ((m_sensor_status["AOUT1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_AOUT) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_AOUT);
                                }
                            }
                            else if(term.Value == "0-10V Dimmer")
                            {
                                if ((m_sensor_status["AOUT1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_DIMMER_0_TO_10V) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_DIMMER_0_TO_10V);
                                }
                            }
                            else if (term.Value == "1-10V Dimmer")
                            {
                                if ((m_sensor_status["AOUT1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_DIMMER_1_TO_10V) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_DIMMER_1_TO_10V);
                                }
                            }
                            else if(term.Value == "Tunable White")
                            {
                                if ((m_sensor_status["AOUT1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_TUNABLE_WHITE) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_TUNABLE_WHITE);
                                }
                            }
                            else if(term.Value == "Tunable White + Dimmer")
                            {
                                if ((m_sensor_status["AOUT1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_TUNABLE_WHITE_DIMMER) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_TUNABLE_WHITE_DIMMER);
                                }
                            }
                            break;
                        case "AOUT2":
                            if (term.Value == "Generic AOUT")
                            {
                                if ((m_sensor_status["AOUT2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_AOUT) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_AOUT);
                                }
                            }
                            else if (term.Value == "0-10V Dimmer")
                            {
                                if ((m_sensor_status["AOUT2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_DIMMER_0_TO_10V) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_DIMMER_0_TO_10V);
                                }
                            }
                            else if (term.Value == "1-10V Dimmer")
                            {
                                if ((m_sensor_status["AOUT2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_DIMMER_1_TO_10V) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_DIMMER_1_TO_10V);
                                }
                            }
                            else if (term.Value == "Tunable White")
                            {
                                if ((m_sensor_status["AOUT2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_TUNABLE_WHITE) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_TUNABLE_WHITE);
                                }
                            }
                            else if (term.Value == "Tunable White + Dimmer")
                            {
                                if ((m_sensor_status["AOUT2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_TUNABLE_WHITE_DIMMER) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_TUNABLE_WHITE_DIMMER);
                                }
                            }
                            break;
                        // On digital inputs, "Wind Speed Cup Anemometer" maps to the cup
                        // revolution id and "Switch" maps to the generic switch id.
                        case "DIN1":
                            if (term.Value == "Generic DIN")
                            {
                                if ((m_sensor_status["DIN1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DIN) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DIN);
                                }
                            }
                            else if (term.Value == "Wind Speed Cup Anemometer")
                            {
                                if ((m_sensor_status["DIN1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_CUP_REVOLUTION) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_CUP_REVOLUTION);
                                }
                            }
                            else if (term.Value == "Rain Gauge")
                            {
                                if ((m_sensor_status["DIN1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_RAIN_GAUGE) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_RAIN_GAUGE);
                                }
                            }
                            else if (term.Value == "Switch")
                            {
                                if ((m_sensor_status["DIN1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_SWITCH) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_SWITCH);
                                }
                            }
                            break;
                        case "DIN2":
                            if (term.Value == "Generic DIN")
                            {
                                if ((m_sensor_status["DIN2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DIN) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DIN);
                                }
                            }
                            else if (term.Value == "Wind Speed Cup Anemometer")
                            {
                                if ((m_sensor_status["DIN2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_CUP_REVOLUTION) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_WIND_SPEED_CUP_REVOLUTION);
                                }
                            }
                            else if (term.Value == "Rain Gauge")
                            {
                                if ((m_sensor_status["DIN2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_RAIN_GAUGE) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_RAIN_GAUGE);
                                }
                            }
                            else if (term.Value == "Switch")
                            {
                                if ((m_sensor_status["DIN2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_SWITCH) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_SWITCH);
                                }
                            }
                            break;
                        // DOUT slots have three choices. The loop and timer variants get ids
                        // separate from plain "Generic DOUT", so one slot set to loop and the
                        // other to timer adds two ids.
                        case "DOUT1":
                            if (term.Value == "Generic DOUT")
                            {
                                if ((m_sensor_status["DOUT1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT);
                                }
                            }
                            else if (term.Value == "Generic DOUT LOOP")
                            {
                                if ((m_sensor_status["DOUT1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT_LOOP) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT_LOOP);
                                }
                            }
                            else if (term.Value == "Generic DOUT TIMER")
                            {
                                if ((m_sensor_status["DOUT1"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT_TIMER) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT_TIMER);
                                }
                            }                            
                            break;
                        case "DOUT2":
                            if (term.Value == "Generic DOUT")
                            {
                                if ((m_sensor_status["DOUT2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT);
                                }
                            }
                            else if (term.Value == "Generic DOUT LOOP")
                            {
                                if ((m_sensor_status["DOUT2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT_LOOP) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT_LOOP);
                                }
                            }
                            else if (term.Value == "Generic DOUT TIMER")
                            {
                                if ((m_sensor_status["DOUT2"] == true) && (m_sensor_applicationid_array.Contains((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT_TIMER) == false))
                                {
                                    m_sensor_applicationid_array.Add((UInt16)CProto.PRODUCT_APP_ID.APP_ID_GENERIC_DOUT_TIMER);
                                }
                            }
                            break;
                        // Keys other than the eight slot names add nothing.
                        default:
                            break;
                     }
                    
                }
            }
            else
            {
                m_sensor_applicationid_array = null;
            }
            
        }

        /// <summary>
        /// Returns how many of the enabled applications have an entry in
        /// CounterFirmwareFolderNameList, and writes one of those ids to applicationid. With
        /// several matches, the id left is the last match in list order. For example, ids
        /// [GENERIC_AIN, RAIN_GAUGE] where only RAIN_GAUGE has an entry give 1 and RAIN_GAUGE; if
        /// both have entries, the result is 2 and RAIN_GAUGE.
        /// </summary>
        private int checkfirmwareupdate(ref UInt16 applicationid)
        {
            // 0xFFFF is set first and stays whenever the result is 0, including both early
            // returns.
            applicationid = 0xFFFF;
            int index = 0;
            // Without firmware info nothing is compared and ApplicationIDConversion is not run, so
            // m_sensor_applicationid_array keeps its previous contents.
            if(this.m_applicationfirmwareitems == null)
            {
                return index;
            }
            // Recomputed here, so the count reflects the current slot choices and enable flags
            // rather than an older list.
            ApplicationIDConversion();

            // Covers both results of an empty conversion: null when m_sensor_array is empty, and
            // an empty list when no slot gave an id.
            if (this.m_sensor_applicationid_array == null || this.m_sensor_applicationid_array.Count == 0)
            {
                return index;
            }

            foreach (UInt16 item in this.m_sensor_applicationid_array)
            {

                // Looked up by the UInt16 id. Ids that have no entry in the firmware info are
                // skipped without being counted.
                if (m_applicationfirmwareitems.CounterFirmwareFolderNameList.ContainsKey(item))
                {
                    applicationid = item;
                    // index counts matches. A caller can tell none (0), exactly one (1) and
                    // several (more than 1) apart, and only with 1 does applicationid name the
                    // sole match.
                    index++;
                }
            }

            return index;
        }

        #endregion
    }

}
