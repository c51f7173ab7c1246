using System;
using System.Windows.Forms;
using LDSBuslib.Misc;

namespace CalmeFen.ApplicationType
{
    public partial class IOControllerApplicationForm : Form
    {

        #region Processing application data to be written to the interface board
        /// <summary>
        /// Processes the application data and adds it to update and command dictionaries
        /// </summary>
        /// <param name="original">The raw data from the application form</param>
        /// <returns>The remaining, unincluded application data</returns>
        private byte[] ProcessIOBoardApplicationData(byte[] original)
        {
            // Get the type of sensor
            UInt16 sensorType = (UInt16)((original[1] << 8) | original[0]);
            // numRemoved is set by each case to that type's fixed record length. It is both the
            // slice taken from the front and the amount cut off what is returned.
            int numRemoved = 0;

            // The type code is a little-endian 16-bit value built from the first two bytes, so
            // original must hold at least two bytes or the indexing throws. For example, bytes
            // 0x00 then 0x10 give (0x10 << 8) | 0x00 = 4096, the generic analog input case. The
            // two type bytes are not stripped here. Each case copies its record from index 0, so
            // the record length in numRemoved includes them.
            switch (sensorType)
            {
                // Generic analog input record of 5 bytes. chan 1 fills the AIN1 slot, chan 2 fills
                // the AIN2 slot, and chan 3 fills both. Any other chan value still consumes the 5
                // bytes but leaves every field, dictionary and selector unchanged.
                case APP_GEN_AIN:
                    #region IO Board Generic AIN
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 5;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // Array.Copy throws if original is shorter than the record length, so the
                        // caller must pass at least one whole record.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // The bytes after this record become the new buffer, and the caller passes
                        // it back in for the next record. When this record is the last one, the
                        // returned array has length zero rather than being null. For example, 12
                        // bytes in with a 5-byte record gives 7 bytes out.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Generic l_generic = Converter.ByteArrayToStruct<Generic>(aData);
                        // Check the channel
                        if (l_generic.chan == 1)
                        {
                            // Set the channel to it
                            m_generic_ain0 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Generic AIN";
                            else m_sensor_array.Add("AIN1", "Generic AIN");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Generic AIN");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 2)
                        {
                            // Set the channel to it
                            m_generic_ain1 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Generic AIN";
                            else m_sensor_array.Add("AIN2", "Generic AIN");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = true;
                            else m_sensor_status.Add("AIN2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Generic AIN");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 3)
                        {
                            // Set the channel to it
                            m_generic_ain0 = l_generic;
                            // With chan 3, one received record configures both channels. The
                            // second-channel field gets the same settings.
                            m_generic_ain1 = l_generic;
                            // The second-channel copy is relabelled as channel 2, so it carries
                            // that channel's number when it is used later. The first-channel field
                            // keeps the received value of 3.
                            m_generic_ain1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Generic AIN";
                            else m_sensor_array.Add("AIN1", "Generic AIN");
                            // With chan 3, both slot names point at the same sensor type, so both
                            // selectors show it.
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Generic AIN";
                            else m_sensor_array.Add("AIN2", "Generic AIN");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // With chan 3, the second slot is marked false while the first is
                            // marked true. The two-channel setting is therefore recorded as active
                            // through the first slot only. Anything reading m_sensor_status relies
                            // on this split.
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = false;
                            else m_sensor_status.Add("AIN2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Generic AIN");
                            // Both selectors are set while _programmaticChange is true. This keeps their change
                            // handlers from reacting to a selection made in code rather than by
                            // the user. If the text is not among the items, FindStringExact
                            // returns -1, which clears the selection.
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Generic AIN");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Water level record of 18 bytes. The channel rules are the same as for the
                // generic analog input: 1, 2, or 3 for both.
                case APP_WATER_LEVEL:
                    #region IO Board Water Level
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 18;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // The 18-byte slice includes the two type bytes read above.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // The remainder starts right after the 18 bytes. For example, 30 bytes in
                        // leaves 12.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Water_Level l_water_level = Converter.ByteArrayToStruct<Water_Level>(aData);
                        // Check the channel
                        if (l_water_level.chan == 1)
                        {
                            // Set the channel to it
                            m_water_level_chan0 = l_water_level;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Water Level";
                            else m_sensor_array.Add("AIN1", "Water Level");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Water Level");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_water_level.chan == 2)
                        {
                            // Set the channel to it
                            m_water_level_chan1 = l_water_level;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Water Level";
                            else m_sensor_array.Add("AIN2", "Water Level");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = true;
                            else m_sensor_status.Add("AIN2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Water Level");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_water_level.chan == 3)
                        {
                            // Set the channel to it
                            m_water_level_chan0 = l_water_level;
                            // With chan 3, both analog input channels get the same water level
                            // settings.
                            m_water_level_chan1 = l_water_level;
                            // The second-channel copy is relabelled as channel 2, and the first
                            // keeps the received chan of 3.
                            m_water_level_chan1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Water Level";
                            else m_sensor_array.Add("AIN1", "Water Level");
                            // Both slots are named "Water Level" so the two selectors agree.
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Water Level";
                            else m_sensor_array.Add("AIN2", "Water Level");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // The second slot is recorded as inactive when one record covers both
                            // channels.
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = false;
                            else m_sensor_status.Add("AIN2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Water Level");
                            // The second selector is changed under _programmaticChange like the first, so no
                            // handler runs for either.
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Water Level");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Wind vane record of 38 bytes. Channels 1, 2 and 3 map to AIN1, AIN2 and both.
                case APP_WIND_VANE:
                    #region IO Board Wind Vane
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 38;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // Reading fails if fewer than 38 bytes remain.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // A 38-byte cut is taken from the front. For example, 50 bytes in leaves
                        // 12.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Wind_Vane l_wind_vane = Converter.ByteArrayToStruct<Wind_Vane>(aData);
                        // Check the channel
                        if (l_wind_vane.chan == 1)
                        {
                            // Set the channel to it
                            m_wind_vane_chan0 = l_wind_vane;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Wind Vane";
                            else m_sensor_array.Add("AIN1", "Wind Vane");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Wind Vane");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_wind_vane.chan == 2)
                        {
                            // Set the channel to it
                            m_wind_vane_chan1 = l_wind_vane;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Wind Vane";
                            else m_sensor_array.Add("AIN2", "Wind Vane");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = true;
                            else m_sensor_status.Add("AIN2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Wind Vane");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_wind_vane.chan == 3)
                        {
                            // Set the channel to it
                            m_wind_vane_chan0 = l_wind_vane;
                            // With chan 3, both channel fields take the same vane settings.
                            m_wind_vane_chan1 = l_wind_vane;
                            // The second field is relabelled as channel 2.
                            m_wind_vane_chan1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Wind Vane";
                            else m_sensor_array.Add("AIN1", "Wind Vane");
                            // Both slots are named for the vane.
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Wind Vane";
                            else m_sensor_array.Add("AIN2", "Wind Vane");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // Only the first slot is recorded as active for a two-channel record.
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = false;
                            else m_sensor_status.Add("AIN2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Wind Vane");
                            // The second selector is set under the same _programmaticChange guard.
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Wind Vane");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Hot wire wind speed record of 14 bytes. Besides chan, its temp field can name
                // the other analog input. When it does, that input's slot and selector are also
                // set to this sensor, but no channel field is stored for it here.
                case APP_WIND_SPEED_HW:
                    #region IO Board Hot Wire Wind Speed
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 14;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // The 14-byte slice includes the type bytes.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // 14 bytes are cut from the front. For example, 20 bytes in leaves 6.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Wind_Speed_HW l_wind_speed_hw = Converter.ByteArrayToStruct<Wind_Speed_HW>(aData);
                        // Check the channel
                        if (l_wind_speed_hw.chan == 1)
                        {
                            // Set the channel
                            m_wind_speed_hw_chan0 = l_wind_speed_hw;
                            // When the record is on channel 1 and temp is 2, AIN2 is claimed as
                            // well, sharing AIN1's record (flag false). This happens before AIN1 is
                            // handled, and the order does not change the result because the two
                            // keys are separate.
                            if (l_wind_speed_hw.temp == 2)
                            {
                                // Add it to the writing list
                                if (m_sensor_array.ContainsKey("AIN2"))
                                    m_sensor_array["AIN2"] = "Hot Wire Wind Speed";
                                else m_sensor_array.Add("AIN2", "Hot Wire Wind Speed");
                                // Add to sensor activity
                                if (m_sensor_status.ContainsKey("AIN2"))
                                    m_sensor_status["AIN2"] = false;
                                else m_sensor_status.Add("AIN2", false);
                                // Disable events for each combobox
                                _programmaticChange = true;
                                // Select the combobox for display
                                comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Hot Wire Wind Speed");
                                // Enable events for each combobox
                                _programmaticChange = false;
                            }

                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Hot Wire Wind Speed";
                            else m_sensor_array.Add("AIN1", "Hot Wire Wind Speed");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Hot Wire Wind Speed");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_wind_speed_hw.chan == 2)
                        {
                            // Set the channel to it
                            m_wind_speed_hw_chan1 = l_wind_speed_hw;
                            // This mirrors the channel 1 branch. When the record is on channel 2
                            // and temp is 1, AIN1 is claimed too, sharing the record (flag false).
                            if(l_wind_speed_hw.temp == 1)
                            {
                                // Add it to the writing list
                                if (m_sensor_array.ContainsKey("AIN1"))
                                    m_sensor_array["AIN1"] = "Hot Wire Wind Speed";
                                else m_sensor_array.Add("AIN1", "Hot Wire Wind Speed");
                                // Add to sensor activity
                                if (m_sensor_status.ContainsKey("AIN1"))
                                    m_sensor_status["AIN1"] = false;
                                else m_sensor_status.Add("AIN1", false);
                                // Disable events for each combobox
                                _programmaticChange = true;
                                // Select the combobox for display
                                comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Hot Wire Wind Speed");
                                // Enable events for each combobox
                                _programmaticChange = false;
                            }

                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Hot Wire Wind Speed";
                            else m_sensor_array.Add("AIN2", "Hot Wire Wind Speed");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = true;
                            else m_sensor_status.Add("AIN2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Hot Wire Wind Speed");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_wind_speed_hw.chan == 3)
                        {
                            // Set the channel
                            m_wind_speed_hw_chan0 = l_wind_speed_hw;
                            // With chan 3, both hot wire fields take the same settings.
                            m_wind_speed_hw_chan1 = l_wind_speed_hw;
                            // The second field is relabelled as channel 2.
                            m_wind_speed_hw_chan1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Hot Wire Wind Speed";
                            else m_sensor_array.Add("AIN1", "Hot Wire Wind Speed");
                            // Both slots are named for the hot wire sensor.
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Hot Wire Wind Speed";
                            else m_sensor_array.Add("AIN2", "Hot Wire Wind Speed");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // Only the first slot is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = false;
                            else m_sensor_status.Add("AIN2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Hot Wire Wind Speed");
                            // The second selector is set while events are suppressed.
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Hot Wire Wind Speed");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Air temperature record of 5 bytes. It is decoded with the Wind_Speed_Temp layout
                // and stored in the wind speed temperature fields, while the slots and selectors
                // use the text "Air Temperature".
                case APP_WIND_SPEED_TEMP:
                    #region IO Board Air Temperature
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 5;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // The 5-byte slice includes the type bytes.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // The remainder follows the 5-byte record.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Wind_Speed_Temp l_wind_speed_temp = Converter.ByteArrayToStruct<Wind_Speed_Temp>(aData);
                        // Check the channel
                        if (l_wind_speed_temp.chan == 1)
                        {
                            // Set the channel to it
                            m_wind_speed_temp_chan0 = l_wind_speed_temp;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Air Temperature";
                            else m_sensor_array.Add("AIN1", "Air Temperature");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Air Temperature");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_wind_speed_temp.chan == 2)
                        {
                            // Set the channel to it
                            m_wind_speed_temp_chan1 = l_wind_speed_temp;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Air Temperature";
                            else m_sensor_array.Add("AIN2", "Air Temperature");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = true;
                            else m_sensor_status.Add("AIN2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Air Temperature");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_wind_speed_temp.chan == 3)
                        {
                            // Set the channel to it
                            m_wind_speed_temp_chan0 = l_wind_speed_temp;
                            // With chan 3, both temperature fields take the same settings.
                            m_wind_speed_temp_chan1 = l_wind_speed_temp;
                            // The second field is relabelled as channel 2.
                            m_wind_speed_temp_chan1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AIN1"))
                                m_sensor_array["AIN1"] = "Air Temperature";
                            else m_sensor_array.Add("AIN1", "Air Temperature");
                            // Both slots are named "Air Temperature".
                            if (m_sensor_array.ContainsKey("AIN2"))
                                m_sensor_array["AIN2"] = "Air Temperature";
                            else m_sensor_array.Add("AIN2", "Air Temperature");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AIN1"))
                                m_sensor_status["AIN1"] = true;
                            else m_sensor_status.Add("AIN1", true);
                            // Only the first slot is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("AIN2"))
                                m_sensor_status["AIN2"] = false;
                            else m_sensor_status.Add("AIN2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("Air Temperature");
                            // The second selector is set under the _programmaticChange guard.
                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("Air Temperature");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Generic analog output record of 5 bytes. It uses the same Generic layout as the
                // analog input case but fills the AOUT slots and selectors. Channels 1, 2 and 3
                // map to AOUT1, AOUT2 and both.
                case APP_GEN_AOUT:
                    #region IO Board Generic AOUT
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 5;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // The record length is the same as the generic analog input.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // The remainder follows the 5-byte record.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Generic l_generic = Converter.ByteArrayToStruct<Generic>(aData);
                        // Check the channel
                        if (l_generic.chan == 1)
                        {
                            // Set the channel to it
                            m_generic_aout0 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "Generic AOUT";
                            else m_sensor_array.Add("AOUT1", "Generic AOUT");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = true;
                            else m_sensor_status.Add("AOUT1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("Generic AOUT");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 2)
                        {
                            // Set the channel to it
                            m_generic_aout1 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "Generic AOUT";
                            else m_sensor_array.Add("AOUT2", "Generic AOUT");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = true;
                            else m_sensor_status.Add("AOUT2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("Generic AOUT");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 3)
                        {
                            // Set the channel to it
                            m_generic_aout0 = l_generic;
                            // With chan 3, both analog output fields take the same settings.
                            m_generic_aout1 = l_generic;
                            // The second field is relabelled as channel 2.
                            m_generic_aout1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "Generic AOUT";
                            else m_sensor_array.Add("AOUT1", "Generic AOUT");
                            // Both output slots are named "Generic AOUT".
                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "Generic AOUT";
                            else m_sensor_array.Add("AOUT2", "Generic AOUT");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = true;
                            else m_sensor_status.Add("AOUT1", true);
                            // Only AOUT1 is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = false;
                            else m_sensor_status.Add("AOUT2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("Generic AOUT");
                            // The second output selector is set while events are suppressed.
                            comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("Generic AOUT");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // 0-10V dimmer record of 48 bytes, placed on the analog output slots.
                case APP_DIMMER_0TO10V:
                    #region IO Dimmer 0-10V
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 48;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // Reading fails if fewer than 48 bytes remain.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // 48 bytes are cut from the front. For example, 60 bytes in leaves 12.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Dimmer_0to10V l_dimmer = Converter.ByteArrayToStruct<Dimmer_0to10V>(aData);
                        // Check the channel
                        if (l_dimmer.chan == 1)
                        {
                            // Set the channel to it
                            m_dimmer_0to10v_chan0 = l_dimmer;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "0-10V Dimmer";
                            else m_sensor_array.Add("AOUT1", "0-10V Dimmer");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = true;
                            else m_sensor_status.Add("AOUT1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("0-10V Dimmer");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_dimmer.chan == 2)
                        {
                            // Set the channel to it
                            m_dimmer_0to10v_chan1 = l_dimmer;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "0-10V Dimmer";
                            else m_sensor_array.Add("AOUT2", "0-10V Dimmer");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = true;
                            else m_sensor_status.Add("AOUT2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("0-10V Dimmer");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_dimmer.chan == 3)
                        {
                            // Set the channel to it
                            m_dimmer_0to10v_chan0 = l_dimmer;
                            // With chan 3, both dimmer fields take the same settings.
                            m_dimmer_0to10v_chan1 = l_dimmer;
                            // The second field is relabelled as channel 2.
                            m_dimmer_0to10v_chan1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "0-10V Dimmer";
                            else m_sensor_array.Add("AOUT1", "0-10V Dimmer");
                            // Both output slots are named "0-10V Dimmer".
                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "0-10V Dimmer";
                            else m_sensor_array.Add("AOUT2", "0-10V Dimmer");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = true;
                            else m_sensor_status.Add("AOUT1", true);
                            // Only AOUT1 is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = false;
                            else m_sensor_status.Add("AOUT2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("0-10V Dimmer");
                            // The second selector is set under the _programmaticChange guard.
                            comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("0-10V Dimmer");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // 1-10V dimmer record of 50 bytes. It has its own layout, distinct from the 0-10V
                // one.
                case APP_DIMMER_1TO10V:
                    #region IO Dimmer 1-10V
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 50;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // Reading fails if fewer than 50 bytes remain.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // 50 bytes are cut from the front. For example, 60 bytes in leaves 10.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Dimmer_1to10V l_dimmer = Converter.ByteArrayToStruct<Dimmer_1to10V>(aData);
                        // Check the channel
                        if (l_dimmer.chan == 1)
                        {
                            // Set the channel to it
                            m_dimmer_1to10v_chan0 = l_dimmer;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "1-10V Dimmer";
                            else m_sensor_array.Add("AOUT1", "1-10V Dimmer");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = true;
                            else m_sensor_status.Add("AOUT1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("1-10V Dimmer");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_dimmer.chan == 2)
                        {
                            // Set the channel to it
                            m_dimmer_1to10v_chan1 = l_dimmer;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "1-10V Dimmer";
                            else m_sensor_array.Add("AOUT2", "1-10V Dimmer");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = true;
                            else m_sensor_status.Add("AOUT2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("1-10V Dimmer");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_dimmer.chan == 3)
                        {
                            // Set the channel to it
                            m_dimmer_1to10v_chan0 = l_dimmer;
                            // With chan 3, both 1-10V fields take the same settings.
                            m_dimmer_1to10v_chan1 = l_dimmer;
                            // The second field is relabelled as channel 2.
                            m_dimmer_1to10v_chan1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "1-10V Dimmer";
                            else m_sensor_array.Add("AOUT1", "1-10V Dimmer");
                            // Both output slots are named "1-10V Dimmer".
                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "1-10V Dimmer";
                            else m_sensor_array.Add("AOUT2", "1-10V Dimmer");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = true;
                            else m_sensor_status.Add("AOUT1", true);
                            // Only AOUT1 is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = false;
                            else m_sensor_status.Add("AOUT2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("1-10V Dimmer");
                            // The second selector is set while events are suppressed.
                            comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("1-10V Dimmer");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Tunable white record of 54 bytes. Here chan is read bit by bit rather than
                // compared with 1, 2 or 3: bit 0 selects AOUT1 and bit 1 selects AOUT2. The test
                // for both bits must stay ahead of the single-bit tests, or a two-channel record
                // would be taken as channel 1 only. With neither bit set, nothing is stored, but
                // the bytes are still consumed.
                case APP_TUNABLE_WHITE:
                    #region IO Tunable White
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 54;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // Reading fails if fewer than 54 bytes remain.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // 54 bytes are cut from the front. For example, 60 bytes in leaves 6.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Tunable_White l_tunable_white = Converter.ByteArrayToStruct<Tunable_White>(aData);
                        // Check the channel
                        if (l_tunable_white.chan.Get(0) && l_tunable_white.chan.Get(1))
                        {
                            // Set the channel to it
                            m_tunable_white_chan0 = l_tunable_white;
                            // With both bits set, both tunable white fields take the same
                            // settings.
                            m_tunable_white_chan1 = l_tunable_white;
                            // The second field's chan is reassigned after the copy, so it carries
                            // its own channel marking.
                            m_tunable_white_chan1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "Tunable White";
                            else m_sensor_array.Add("AOUT1", "Tunable White");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = true;
                            else m_sensor_status.Add("AOUT1", true);
                            // The second output slot is named for tunable white, like the first.
                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "Tunable White";
                            else m_sensor_array.Add("AOUT2", "Tunable White");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = false;
                            else m_sensor_status.Add("AOUT2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("Tunable White");
                            // The second selector is set under the same _programmaticChange guard as the first.
                            comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("Tunable White");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_tunable_white.chan.Get(0))
                        {
                            // Set the channel to it
                            m_tunable_white_chan0 = l_tunable_white;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "Tunable White";
                            else m_sensor_array.Add("AOUT1", "Tunable White");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = true;
                            else m_sensor_status.Add("AOUT1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("Tunable White");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_tunable_white.chan.Get(1))
                        {
                            // Set the channel to it
                            m_tunable_white_chan1 = l_tunable_white;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "Tunable White";
                            else m_sensor_array.Add("AOUT2", "Tunable White");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = true;
                            else m_sensor_status.Add("AOUT2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("Tunable White");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Tunable white plus dimmer record of 98 bytes. It has no channel test and always
                // occupies both analog outputs, so every record of this type sets both fields,
                // both slots and both selectors.
                case APP_TUNABLE_WHITE_DIMMER:
                    #region IO Tunable White Dimmer
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 98;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // Reading fails if fewer than 98 bytes remain.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // 98 bytes are cut from the front. For example, 100 bytes in leaves 2.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Tunable_White_Dimmer l_tunable_white_dimmer = Converter.ByteArrayToStruct<Tunable_White_Dimmer>(aData);
                        // The same decoded settings go to both channel fields. Unlike the other
                        // two-channel cases, no chan value is rewritten on the second field.
                        m_tunable_white_dimmer_chan0 = l_tunable_white_dimmer;
                        // The second field receives the same record as the first.
                        m_tunable_white_dimmer_chan1 = l_tunable_white_dimmer;
                            
                        // Add it to the writing list
                        if (m_sensor_array.ContainsKey("AOUT1"))
                            m_sensor_array["AOUT1"] = "Tunable White + Dimmer";
                        else m_sensor_array.Add("AOUT1", "Tunable White + Dimmer");
                        // Add to sensor activity
                        if (m_sensor_status.ContainsKey("AOUT1"))
                            m_sensor_status["AOUT1"] = true;
                        else m_sensor_status.Add("AOUT1", true);
                        // The AOUT2 slot is named as well, but only AOUT1 is marked active,
                        // matching the other two-channel records.
                        if (m_sensor_array.ContainsKey("AOUT2"))
                            m_sensor_array["AOUT2"] = "Tunable White + Dimmer";
                        else m_sensor_array.Add("AOUT2", "Tunable White + Dimmer");
                        // Add to sensor activity
                        if (m_sensor_status.ContainsKey("AOUT2"))
                            m_sensor_status["AOUT2"] = false;
                        else m_sensor_status.Add("AOUT2", false);
                        // Disable events for each combobox
                        _programmaticChange = true;
                        // Select the combobox for display
                        comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("Tunable White + Dimmer");
                        // The second selector is set while events are suppressed.
                        comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("Tunable White + Dimmer");
                        // Enable events for each combobox
                        _programmaticChange = false;
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Generic digital input record of 5 bytes on the DIN slots. Channels 1, 2 and 3
                // map to DIN1, DIN2 and both.
                case APP_GEN_DIN:
                    #region IO Board Generic DIN
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 5;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // The 5-byte slice includes the type bytes.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // The remainder follows the 5-byte record.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Generic l_generic = Converter.ByteArrayToStruct<Generic>(aData);
                        // Check the channel
                        if (l_generic.chan == 1)
                        {
                            // Set the channel to it
                            m_generic_din0 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN1"))
                                m_sensor_array["DIN1"] = "Generic DIN";
                            else m_sensor_array.Add("DIN1", "Generic DIN");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN1"))
                                m_sensor_status["DIN1"] = true;
                            else m_sensor_status.Add("DIN1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("Generic DIN");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 2)
                        {
                            // Set the channel to it
                            m_generic_din1 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN2"))
                                m_sensor_array["DIN2"] = "Generic DIN";
                            else m_sensor_array.Add("DIN2", "Generic DIN");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN2"))
                                m_sensor_status["DIN2"] = true;
                            else m_sensor_status.Add("DIN2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("Generic DIN");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 3)
                        {
                            // Set the channel to it
                            m_generic_din0 = l_generic;
                            // With chan 3, both digital input fields take the same settings.
                            m_generic_din1 = l_generic;
                            // The second field is relabelled as channel 2.
                            m_generic_din1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN1"))
                                m_sensor_array["DIN1"] = "Generic DIN";
                            else m_sensor_array.Add("DIN1", "Generic DIN");
                            // Both input slots are named "Generic DIN".
                            if (m_sensor_array.ContainsKey("DIN2"))
                                m_sensor_array["DIN2"] = "Generic DIN";
                            else m_sensor_array.Add("DIN2", "Generic DIN");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN1"))
                                m_sensor_status["DIN1"] = true;
                            else m_sensor_status.Add("DIN1", true);
                            // Only DIN1 is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("DIN2"))
                                m_sensor_status["DIN2"] = false;
                            else m_sensor_status.Add("DIN2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("Generic DIN");
                            // The second selector is set under the _programmaticChange guard.
                            comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("Generic DIN");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Cup anemometer record of 10 bytes on the digital inputs. Type code 16385 has no
                // case, so it falls to the default and returns null.
                case APP_WIND_SPEED_CUP:
                    #region IO Board Wind Speed Cup Anemometer
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 10;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // Reading fails if fewer than 10 bytes remain.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // 10 bytes are cut from the front. For example, 25 bytes in leaves 15.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Wind_Speed_Cup l_wind_speed_cup = Converter.ByteArrayToStruct<Wind_Speed_Cup>(aData);
                        // Check the channel
                        if (l_wind_speed_cup.chan == 1)
                        {
                            // Set the channel to it
                            m_wind_speed_cup_chan0 = l_wind_speed_cup;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN1"))
                                m_sensor_array["DIN1"] = "Wind Speed Cup Anemometer";
                            else m_sensor_array.Add("DIN1", "Wind Speed Cup Anemometer");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN1"))
                                m_sensor_status["DIN1"] = true;
                            else m_sensor_status.Add("DIN1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("Wind Speed Cup Anemometer");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_wind_speed_cup.chan == 2)
                        {
                            // Set the channel to it
                            m_wind_speed_cup_chan1 = l_wind_speed_cup;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN2"))
                                m_sensor_array["DIN2"] = "Wind Speed Cup Anemometer";
                            else m_sensor_array.Add("DIN2", "Wind Speed Cup Anemometer");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN2"))
                                m_sensor_status["DIN2"] = true;
                            else m_sensor_status.Add("DIN2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("Wind Speed Cup Anemometer");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_wind_speed_cup.chan == 3)
                        {
                            // Set the channel to it
                            m_wind_speed_cup_chan0 = l_wind_speed_cup;
                            // With chan 3, both anemometer fields take the same settings.
                            m_wind_speed_cup_chan1 = l_wind_speed_cup;
                            // The second field is relabelled as channel 2.
                            m_wind_speed_cup_chan1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN1"))
                                m_sensor_array["DIN1"] = "Wind Speed Cup Anemometer";
                            else m_sensor_array.Add("DIN1", "Wind Speed Cup Anemometer");
                            // Both input slots are named for the anemometer.
                            if (m_sensor_array.ContainsKey("DIN2"))
                                m_sensor_array["DIN2"] = "Wind Speed Cup Anemometer";
                            else m_sensor_array.Add("DIN2", "Wind Speed Cup Anemometer");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN1"))
                                m_sensor_status["DIN1"] = true;
                            else m_sensor_status.Add("DIN1", true);
                            // Only DIN1 is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("DIN2"))
                                m_sensor_status["DIN2"] = false;
                            else m_sensor_status.Add("DIN2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("Wind Speed Cup Anemometer");
                            // The second selector is set while events are suppressed.
                            comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("Wind Speed Cup Anemometer");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Rain gauge record of 10 bytes, stored in the rain bucket fields and shown on the
                // DIN slots.
                case APP_RAIN_GAUGE:
                    #region IO Board Rain Gauge
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 10;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // Reading fails if fewer than 10 bytes remain.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // The remainder follows the 10-byte record.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Rain_Gauge l_rain_gauge = Converter.ByteArrayToStruct<Rain_Gauge>(aData);
                        // Check the channel
                        if (l_rain_gauge.chan == 1)
                        {
                            // Set the channel to it
                            m_rain_bucket_chan0 = l_rain_gauge;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN1"))
                                m_sensor_array["DIN1"] = "Rain Gauge";
                            else m_sensor_array.Add("DIN1", "Rain Gauge");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN1"))
                                m_sensor_status["DIN1"] = true;
                            else m_sensor_status.Add("DIN1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("Rain Gauge");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_rain_gauge.chan == 2)
                        {
                            // Set the channel to it
                            m_rain_bucket_chan1 = l_rain_gauge;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN2"))
                                m_sensor_array["DIN2"] = "Rain Gauge";
                            else m_sensor_array.Add("DIN2", "Rain Gauge");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN2"))
                                m_sensor_status["DIN2"] = true;
                            else m_sensor_status.Add("DIN2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("Rain Gauge");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_rain_gauge.chan == 3)
                        {
                            // Set the channel to it
                            m_rain_bucket_chan0 = l_rain_gauge;
                            // With chan 3, both rain fields take the same settings.
                            m_rain_bucket_chan1 = l_rain_gauge;
                            // The second field is relabelled as channel 2.
                            m_rain_bucket_chan1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN1"))
                                m_sensor_array["DIN1"] = "Rain Gauge";
                            else m_sensor_array.Add("DIN1", "Rain Gauge");
                            // Both input slots are named "Rain Gauge".
                            if (m_sensor_array.ContainsKey("DIN2"))
                                m_sensor_array["DIN2"] = "Rain Gauge";
                            else m_sensor_array.Add("DIN2", "Rain Gauge");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN1"))
                                m_sensor_status["DIN1"] = true;
                            else m_sensor_status.Add("DIN1", true);
                            // Only DIN1 is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("DIN2"))
                                m_sensor_status["DIN2"] = false;
                            else m_sensor_status.Add("DIN2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("Rain Gauge");
                            // The second selector is set under the _programmaticChange guard.
                            comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("Rain Gauge");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Generic digital output record of 5 bytes on the DOUT slots. Channels 1, 2 and 3
                // map to DOUT1, DOUT2 and both.
                case APP_GEN_DOUT:
                    #region IO Board Generic DOUT
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 5;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // The 5-byte slice includes the type bytes.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // The remainder follows the 5-byte record.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Generic l_generic = Converter.ByteArrayToStruct<Generic>(aData);
                        // Check the channel
                        if (l_generic.chan == 1)
                        {
                            // Set the channel to it
                            m_generic_dout0 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DOUT1"))
                                m_sensor_array["DOUT1"] = "Generic DOUT";
                            else m_sensor_array.Add("DOUT1", "Generic DOUT");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DOUT1"))
                                m_sensor_status["DOUT1"] = true;
                            else m_sensor_status.Add("DOUT1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Dout1.SelectedIndex = comboBox_Dout1.FindStringExact("Generic DOUT");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 2)
                        {
                            // Set the channel to it
                            m_generic_dout1 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DOUT2"))
                                m_sensor_array["DOUT2"] = "Generic DOUT";
                            else m_sensor_array.Add("DOUT2", "Generic DOUT");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DOUT2"))
                                m_sensor_status["DOUT2"] = true;
                            else m_sensor_status.Add("DOUT2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Dout2.SelectedIndex = comboBox_Dout2.FindStringExact("Generic DOUT");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 3)
                        {
                            // Set the channel to it
                            m_generic_dout0 = l_generic;
                            // With chan 3, both digital output fields take the same settings.
                            m_generic_dout1 = l_generic;
                            // The second field is relabelled as channel 2.
                            m_generic_dout1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DOUT1"))
                                m_sensor_array["DOUT1"] = "Generic DOUT";
                            else m_sensor_array.Add("DOUT1", "Generic DOUT");
                            // Both output slots are named "Generic DOUT".
                            if (m_sensor_array.ContainsKey("DOUT2"))
                                m_sensor_array["DOUT2"] = "Generic DOUT";
                            else m_sensor_array.Add("DOUT2", "Generic DOUT");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DOUT1"))
                                m_sensor_status["DOUT1"] = true;
                            else m_sensor_status.Add("DOUT1", true);
                            // Only DOUT1 is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("DOUT2"))
                                m_sensor_status["DOUT2"] = false;
                            else m_sensor_status.Add("DOUT2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Dout1.SelectedIndex = comboBox_Dout1.FindStringExact("Generic DOUT");
                            // The second selector is set while events are suppressed.
                            comboBox_Dout2.SelectedIndex = comboBox_Dout2.FindStringExact("Generic DOUT");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Switch record of 5 bytes. It is decoded with the Generic layout and shares the
                // DIN slots and selectors with the other digital input types. Whichever record for
                // a slot comes later in the buffer overwrites the slot name and the selector.
                case APP_SWITCH:
                    #region IO Board Switch
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 5;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // The 5-byte slice includes the type bytes.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // The remainder follows the 5-byte record.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Generic l_generic = Converter.ByteArrayToStruct<Generic>(aData);
                        // Check the channel
                        if (l_generic.chan == 1)
                        {
                            // Set the channel to it
                            m_generic_switch0 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN1"))
                                m_sensor_array["DIN1"] = "Switch";
                            else m_sensor_array.Add("DIN1", "Switch");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN1"))
                                m_sensor_status["DIN1"] = true;
                            else m_sensor_status.Add("DIN1", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("Switch");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 2)
                        {
                            // Set the channel to it
                            m_generic_switch1 = l_generic;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN2"))
                                m_sensor_array["DIN2"] = "Switch";
                            else m_sensor_array.Add("DIN2", "Switch");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN2"))
                                m_sensor_status["DIN2"] = true;
                            else m_sensor_status.Add("DIN2", true);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("Switch");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        else if (l_generic.chan == 3)
                        {
                            // Set the channel to it
                            m_generic_switch0 = l_generic;
                            // With chan 3, both switch fields take the same settings.
                            m_generic_switch1 = l_generic;
                            // The second field is relabelled as channel 2.
                            m_generic_switch1.chan = 2;
                            // Add it to the writing list
                            if (m_sensor_array.ContainsKey("DIN1"))
                                m_sensor_array["DIN1"] = "Switch";
                            else m_sensor_array.Add("DIN1", "Switch");
                            // Both input slots are named "Switch".
                            if (m_sensor_array.ContainsKey("DIN2"))
                                m_sensor_array["DIN2"] = "Switch";
                            else m_sensor_array.Add("DIN2", "Switch");
                            // Add to sensor activity
                            if (m_sensor_status.ContainsKey("DIN1"))
                                m_sensor_status["DIN1"] = true;
                            else m_sensor_status.Add("DIN1", true);
                            // Only DIN1 is marked active for a two-channel record.
                            if (m_sensor_status.ContainsKey("DIN2"))
                                m_sensor_status["DIN2"] = false;
                            else m_sensor_status.Add("DIN2", false);
                            // Disable events for each combobox
                            _programmaticChange = true;
                            // Select the combobox for display
                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("Switch");
                            // The second selector is set under the _programmaticChange guard.
                            comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("Switch");
                            // Enable events for each combobox
                            _programmaticChange = false;
                        }
                        // Return the new buffer
                        return nb;
                    }
                #endregion

                // Relay pulse record of 5 bytes, stored and shown as the Generic DOUT LOOP record;
                // the buffer is advanced past it.
                case APP_GEN_DOUT_LOOP:
                    #region IO Board Relay Pulse
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 5;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // The 5-byte slice is the record decoded below.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // Cutting these 5 bytes keeps the records that follow aligned.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Generic l_generic = Converter.ByteArrayToStruct<Generic>(aData);
                        // The record is the UI's Generic DOUT LOOP.
                        DecodeOutput(l_generic, "Generic DOUT LOOP", ref m_generic_dout_loop0, ref m_generic_dout_loop1);
                        return nb;
                    }
                #endregion

                // Controlled relay record of 5 bytes, the UI's Generic DOUT TIMER; like the relay
                // pulse (Generic DOUT LOOP), it is decoded into the DOUT channels.
                case APP_GEN_DOUT_TIMER:
                    #region IO Board Controlled Relay
                    {
                        // Set removed to the byte array buffer length for this sensor
                        numRemoved = 5;
                        // Read the application data into new byte array with removed as its length
                        byte[] aData = new byte[numRemoved];
                        // The slice is taken so the following records stay aligned.
                        Array.Copy(original, aData, numRemoved);
                        // Get the remaining application buffer
                        byte[] nb = new byte[original.Length - numRemoved];
                        // The remainder follows the 5-byte record.
                        Array.Copy(original, numRemoved, nb, 0, original.Length - numRemoved);

                        // Fill sensor data structure with bytes
                        Generic l_generic = Converter.ByteArrayToStruct<Generic>(aData);
                        // The record is the UI's Generic DOUT TIMER.
                        DecodeOutput(l_generic, "Generic DOUT TIMER", ref m_generic_dout_timer0, ref m_generic_dout_timer1);
                        return nb;
                    }
                    #endregion

                // An unknown type code has no record length, so the buffer cannot be advanced.
                // null is returned instead of a remainder. Callers must treat null as the end of
                // decoding, and any bytes from this point on are not processed.
                default:
                    // Return null
                    return null;
            }
        }
        #endregion
    }
}
