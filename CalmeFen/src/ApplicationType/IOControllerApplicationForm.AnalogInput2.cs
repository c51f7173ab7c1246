/*
 * Handles a new pick in the second analog-input combo box. It checks the remaining byte budget,
 * opens the matching sensor settings dialog where one exists, and records the outcome in two
 * shared dictionaries. m_sensor_array maps "AIN1"/"AIN2" to a sensor name, and m_sensor_status
 * maps the same keys to a flag. The code treats a true flag as the channel carrying its own
 * settings, and a false flag as a channel reusing or tied to the other one. A pick that cannot be
 * kept is rolled back by writing the stored AIN2 sensor, or "None", into the combo under
 * _programmaticChange. Hot wire wind speed with temperature also writes AIN1's combo and entries
 * from here, and most paths end by refreshing the bytes-left label through CheckNumofBytesLeft.
 */
using CalmeFen.Messages;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Windows.Forms;
using CalmeFen.MessageBox;
using System.Security.Cryptography;

namespace CalmeFen.ApplicationType
{
    public partial class IOControllerApplicationForm : Form
    {
        /// <summary>
        /// Control runs through four stages: the guard and a pre-check against the current byte
        /// budget, release of AIN1 when a hot-wire-with-temperature pair is abandoned, a switch on
        /// the picked text that updates the dictionaries and per-channel settings, and a final
        /// label refresh. The switch compares SelectedItem.ToString(), so item texts must match the
        /// case labels exactly; any other text passes through the switch unchanged. Several flags
        /// are read by indexer without ContainsKey, so every key in m_sensor_array must also exist
        /// in m_sensor_status, or KeyNotFoundException is thrown.
        /// </summary>
        private void comboBox_Ain2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // _programmaticChange is set around every programmatic change to a combo box below. Without this
            // guard, each rollback or sync would re-enter this handler and run the checks and
            // popups again.
            if (_programmaticChange)
            {
                // Returning here leaves the dictionaries and the label untouched; only the code
                // that set the flag changes state in that case.
                return;
            }
            // bytesLeft holds three different readings in turn: the pre-check from the
            // parameterless overload, the three-argument reading the switch thresholds compare
            // against, and fresh readings for the label after rollbacks and at the end.
            int bytesLeft = 0;
            // Normalises a shared pair before anything is counted. When both channels hold the
            // same sensor other than hot wire and exactly one flag is true, AIN1 becomes the owner
            // (true) and AIN2 the sharer (false). Example: AIN1 Wind Vane false and AIN2 Wind Vane
            // true become AIN1 true and AIN2 false. Pairs with equal flags are left alone, and so
            // are hot wire pairs, whose AIN1 false / AIN2 true arrangement from the temperature
            // setup below this swap would reverse.
            if (comboBox_Ain2.SelectedItem != null && (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2")) && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == !m_sensor_status["AIN2"])
            {
                m_sensor_status["AIN1"] = true;
                m_sensor_status["AIN2"] = false;
            }
            // "None" skips the pre-check, so clearing AIN2 is never blocked by a full budget. For
            // any other pick, a negative reading from the parameterless CheckNumofBytesLeft
            // refuses the pick before any dictionary entry for it is written.
            if (comboBox_Ain2.SelectedItem != null && comboBox_Ain2.SelectedItem.ToString() != "None")
            {
                bytesLeft = CheckNumofBytesLeft();
                if (bytesLeft < 0)
                {
                    // The rollback restores the combo from m_sensor_array, which still holds the
                    // previous AIN2 sensor because nothing has been stored for this pick yet. When
                    // AIN2 has no stored sensor, the combo is moved to the "None" item instead.
                    PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                    if (m_sensor_array.ContainsKey("AIN2"))
                    {
                        _programmaticChange = true;
                        // The flag is cleared right after the write, so the user's next pick is
                        // processed normally again.
                        comboBox_Ain2.Text = m_sensor_array["AIN2"];
                        _programmaticChange = false;
                    }
                    else
                    {
                        _programmaticChange = true;
                        // FindStringExact returns -1 when no item reads exactly "None", and
                        // assigning -1 to SelectedIndex clears the selection; with a "None" item
                        // present, that item is selected.
                        comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                        _programmaticChange = false;
                    }
                    // Returning skips the switch and the final refresh. The label keeps its
                    // earlier count, which still matches the unchanged dictionaries.
                    return;
                }
                // Shows the pre-check count; the handler overwrites it again at the end once the
                // pick has been applied.
                label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
            }
            // With no selected item there is no sensor to apply, so the dictionaries and label are
            // left as they are.
            if (comboBox_Ain2.SelectedItem == null)
            {
                return;
            }
            // The three-argument overload receives both dictionaries and the "AIN2" key. The
            // switch's thresholds of 5, 18, 38 and 14 bytes compare against this reading, except
            // on the hot wire path that first frees AIN1, which takes a fresh parameterless
            // reading instead.
            bytesLeft = CheckNumofBytesLeft(m_sensor_array, m_sensor_status, "AIN2");
            // Leaving a hot wire pair with temperature applies when both channels read hot wire,
            // either hot wire entry has temp other than 0, and AIN2 is switched to anything else,
            // including "None". In that case AIN1 is cleared from both dictionaries and its combo
            // reset before the switch runs. Example: AIN1 and AIN2 are hot wire,
            // m_wind_speed_hw_chan1.temp = 1, and the user picks Wind Vane; AIN1 is freed first,
            // so the Wind Vane case finds no AIN1 entry and offers no sharing.
            if (comboBox_Ain2.SelectedItem.ToString() != "Hot Wire Wind Speed" && m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == "Hot Wire Wind Speed" && m_sensor_array["AIN2"] == "Hot Wire Wind Speed" && (m_wind_speed_hw_chan0.temp != 0 || m_wind_speed_hw_chan1.temp != 0))
            {
                _programmaticChange = true;
                // AIN1's combo is reset under the same guard used for AIN2's own combo writes, and
                // the flag is dropped straight after.
                comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("None");
                _programmaticChange = false;
                m_sensor_array.Remove("AIN1");
                m_sensor_status.Remove("AIN1");
                // The warning is shown after the removal, so the dictionaries already match the
                // reset combo while the message is open.
                PopupMessage.Show("Information", LDSMessages.WIND_SPEED_HOT_WIRE_TEMPERATURE_CHANGE_CH2, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Warning);
            }
            // Each case stores AIN2 with the same add-or-overwrite pattern: ContainsKey, then the
            // indexer or Add. Calling Add on a key that is already present would throw
            // ArgumentException.
            switch (comboBox_Ain2.SelectedItem.ToString())
            {
                // Clearing AIN2 needs no byte check. It removes AIN2's entries and, when AIN2 held
                // the same sensor as AIN1, makes sure AIN1 is left in a consistent state.
                case "None":
                    {
                        // Only a pair with the same sensor on both channels needs AIN1 adjusted;
                        // otherwise only AIN2's entries are removed, in the else-if further down.
                        if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"])
                        {
                            if (m_sensor_array["AIN2"] == "Hot Wire Wind Speed")
                            {
                                // A hot wire pair without temperature on either entry is handled
                                // like any shared pair. Example: AIN1 hot wire false and AIN2 hot
                                // wire true have differing flags, so AIN2 is removed and AIN1
                                // becomes true. With equal flags only AIN2 is removed, and AIN1
                                // keeps its flag.
                                if (m_wind_speed_hw_chan0.temp == 0 && m_wind_speed_hw_chan1.temp == 0)
                                {
                                    if (m_sensor_status["AIN2"] != m_sensor_status["AIN1"])
                                    {
                                        if (m_sensor_array.ContainsKey("AIN2"))
                                        {
                                            if (m_sensor_status.ContainsKey("AIN2"))
                                            {
                                                m_sensor_status.Remove("AIN2");
                                            }
                                            if (m_sensor_array.ContainsKey("AIN2"))
                                            {
                                                m_sensor_array.Remove("AIN2");
                                            }
                                        }
                                        // AIN1 now stands alone, so it is flagged true even if it
                                        // was the sharing channel before.
                                        m_sensor_status["AIN1"] = true;
                                    }
                                    else if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        // Equal flags: only AIN2's entries go, and AIN1's flag
                                        // stays as it was.
                                        if (m_sensor_status.ContainsKey("AIN2"))
                                        {
                                            m_sensor_status.Remove("AIN2");
                                        }
                                        if (m_sensor_array.ContainsKey("AIN2"))
                                        {
                                            m_sensor_array.Remove("AIN2");
                                        }
                                    }
                                }
                                else
                                {
                                    // With temperature on, both channels are released and AIN1's
                                    // combo is also reset to "None", so neither channel keeps a
                                    // hot wire entry.
                                    if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        if (m_sensor_status.ContainsKey("AIN2"))
                                        {
                                            m_sensor_status.Remove("AIN2");
                                        }
                                        if (m_sensor_array.ContainsKey("AIN2"))
                                        {
                                            m_sensor_array.Remove("AIN2");
                                        }
                                    }
                                    if (m_sensor_array.ContainsKey("AIN1"))
                                    {
                                        if (m_sensor_status.ContainsKey("AIN1"))
                                        {
                                            m_sensor_status.Remove("AIN1");
                                        }
                                        if (m_sensor_array.ContainsKey("AIN1"))
                                        {
                                            m_sensor_array.Remove("AIN1");
                                        }
                                    }
                                    _programmaticChange = true;
                                    comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("None");
                                    _programmaticChange = false;
                                }
                            }
                            else
                            {
                                // Same non-hot-wire sensor on both channels: AIN2 is dropped and
                                // AIN1 is flagged true, since AIN1 may have been the sharer.
                                // Example: AIN1 Water Level false, AIN2 Water Level true, pick
                                // "None"; afterwards only AIN1 Water Level, flagged true, remains.
                                if (m_sensor_array.ContainsKey("AIN2"))
                                {
                                    if (m_sensor_status.ContainsKey("AIN2"))
                                    {
                                        m_sensor_status.Remove("AIN2");
                                    }
                                    if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        m_sensor_array.Remove("AIN2");
                                    }
                                }
                                m_sensor_status["AIN1"] = true;
                            }
                        }
                        else if (m_sensor_array.ContainsKey("AIN2"))
                        {
                            // Different sensors, or no AIN1 entry: only AIN2's own entries are
                            // removed and AIN1 is not touched.
                            if (m_sensor_status.ContainsKey("AIN2"))
                            {
                                m_sensor_status.Remove("AIN2");
                            }
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                m_sensor_array.Remove("AIN2");
                            }
                        }
                        break;
                    }
                // Generic AIN opens no settings dialog. Both keeping branches only set the channel
                // number on m_generic_ain1 and store the AIN2 entries.
                case "Generic AIN":
                    {
                        // If AIN1 already carries Generic AIN settings (flag true), AIN2 joins as
                        // a sharer (flag false) without any byte check. Otherwise AIN2 needs 5
                        // bytes and carries its own settings. Reading m_sensor_status["AIN1"]
                        // relies on AIN1's flag existing whenever AIN1 is in m_sensor_array.
                        if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == "Generic AIN" && m_sensor_status["AIN1"])
                        {
                            // chan = 2 tags the Generic AIN settings with the second channel
                            // number.
                            m_generic_ain1.chan = 2;
                            if (m_sensor_status.ContainsKey("AIN2"))
                            {
                                m_sensor_status["AIN2"] = false;
                            }
                            else
                            {
                                m_sensor_status.Add("AIN2", value: false);
                            }
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                m_sensor_array["AIN2"] = "Generic AIN";
                            }
                            else
                            {
                                m_sensor_array.Add("AIN2", "Generic AIN");
                            }
                        }
                        else if (bytesLeft >= 5)
                        {
                            // Own settings require a three-argument reading of at least 5.
                            // Example: bytesLeft 4 is refused; bytesLeft 5 stores AIN2 as Generic
                            // AIN flagged true.
                            m_generic_ain1.chan = 2;
                            if (m_sensor_status.ContainsKey("AIN2"))
                            {
                                m_sensor_status["AIN2"] = true;
                            }
                            else
                            {
                                m_sensor_status.Add("AIN2", value: true);
                            }
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                m_sensor_array["AIN2"] = "Generic AIN";
                            }
                            else
                            {
                                m_sensor_array.Add("AIN2", "Generic AIN");
                            }
                        }
                        else
                        {
                            // Refused pick: the same rollback as in the pre-check, followed by
                            // separating the flags of a same-sensor pair.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                _programmaticChange = false;
                            }
                            // After the rollback, if both channels hold the same non-hot-wire
                            // sensor with equal flags, AIN1 is set false so that the flags differ.
                            // Example: AIN1 and AIN2 Generic AIN, both true, become AIN1 false and
                            // AIN2 true. Flags that already differ are left as they are.
                            if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                            {
                                m_sensor_status["AIN1"] = false;
                            }
                            // A fresh parameterless reading is shown here because the return below
                            // skips the refresh at the end of the handler.
                            bytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
                            return;
                        }
                        break;
                    }
                // Water Level needs 18 bytes when AIN2 gets its own settings through
                // WaterLevelSensorForm. Sharing AIN1's settings needs no byte check.
                case "Water Level":
                    {
                        // Unlike Generic AIN, AIN1's flag is not checked here: any AIN1 Water
                        // Level entry leads to the question whether channel 2 should take channel
                        // 1's settings.
                        if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == "Water Level")
                        {
                            // Any answer other than Ok means AIN2 gets its own settings; Ok takes
                            // the sharing branch further down.
                            if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SAME_SETTING_AS_CHAN1, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) != PopupMessage.MessageBoxResult.Ok)
                            {
                                // Own settings require a three-argument reading of at least 18; a
                                // reading of 17, for example, goes to the error and rollback
                                // below.
                                if (bytesLeft >= 18)
                                {
                                    // The dialog is constructed with AIN2's current Water Level
                                    // settings and is disposed by the using block once it closes.
                                    using (WaterLevelSensorForm waterLevelSensorForm = new WaterLevelSensorForm(m_water_level_chan1))
                                    {
                                        // Only an OK result commits anything. Any other result
                                        // restores the combo to the stored AIN2 sensor or "None"
                                        // and leaves the dictionaries unchanged.
                                        if (waterLevelSensorForm.ShowDialog() == DialogResult.OK)
                                        {
                                            // The form's m_water_level replaces AIN2's settings.
                                            // chan is then forced to 2, so the stored entry names
                                            // the second channel whatever the form returned.
                                            m_water_level_chan1 = waterLevelSensorForm.m_water_level;
                                            m_water_level_chan1.chan = 2;
                                            if (m_sensor_status.ContainsKey("AIN2"))
                                            {
                                                // Own settings, so AIN2 is flagged true regardless
                                                // of AIN1's flag.
                                                m_sensor_status["AIN2"] = true;
                                            }
                                            else
                                            {
                                                m_sensor_status.Add("AIN2", value: true);
                                            }
                                            if (m_sensor_array.ContainsKey("AIN2"))
                                            {
                                                m_sensor_array["AIN2"] = "Water Level";
                                            }
                                            else
                                            {
                                                m_sensor_array.Add("AIN2", "Water Level");
                                            }
                                        }
                                        else if (m_sensor_array.ContainsKey("AIN2"))
                                        {
                                            // Dialog cancelled after declining to share: the combo
                                            // goes back to the stored AIN2 sensor and no entry
                                            // changes.
                                            _programmaticChange = true;
                                            comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                            _programmaticChange = false;
                                        }
                                        else
                                        {
                                            _programmaticChange = true;
                                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                            _programmaticChange = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // Not enough bytes for own settings after declining to share.
                                    // The handler rolls back, separates the flags and takes a
                                    // fresh label reading as in the Generic AIN case. There is no
                                    // return here, so the final refresh also runs.
                                    PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                    if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        _programmaticChange = true;
                                        comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        _programmaticChange = true;
                                        comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                        _programmaticChange = false;
                                    }
                                    if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                    {
                                        m_sensor_status["AIN1"] = false;
                                    }
                                    bytesLeft = CheckNumofBytesLeft();
                                    label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
                                }
                            }
                            else
                            {
                                // Sharing: AIN2's Water Level settings are set from AIN1's
                                // (m_water_level_chan0) and renumbered to channel 2, with no byte
                                // check.
                                m_water_level_chan1 = m_water_level_chan0;
                                m_water_level_chan1.chan = 2;
                                if (m_sensor_status.ContainsKey("AIN2"))
                                {
                                    // AIN2's flag is the opposite of AIN1's, so only one channel
                                    // of the pair carries settings. Example: AIN1 true gives AIN2
                                    // false. The indexer read needs AIN1's flag entry to exist.
                                    m_sensor_status["AIN2"] = !m_sensor_status["AIN1"];
                                }
                                else
                                {
                                    m_sensor_status.Add("AIN2", !m_sensor_status["AIN1"]);
                                }
                                if (m_sensor_array.ContainsKey("AIN2"))
                                {
                                    m_sensor_array["AIN2"] = "Water Level";
                                }
                                else
                                {
                                    m_sensor_array.Add("AIN2", "Water Level");
                                }
                            }
                        }
                        else if (bytesLeft >= 18)
                        {
                            // AIN1 is not Water Level, so no sharing is offered and the dialog
                            // opens only when the three-argument reading is at least 18.
                            using (WaterLevelSensorForm waterLevelSensorForm2 = new WaterLevelSensorForm(m_water_level_chan1))
                            {
                                if (waterLevelSensorForm2.ShowDialog() == DialogResult.OK)
                                {
                                    // On OK the form's settings replace AIN2's, are renumbered to
                                    // channel 2, and AIN2 is stored as Water Level flagged true.
                                    m_water_level_chan1 = waterLevelSensorForm2.m_water_level;
                                    m_water_level_chan1.chan = 2;
                                    if (m_sensor_status.ContainsKey("AIN2"))
                                    {
                                        m_sensor_status["AIN2"] = true;
                                    }
                                    else
                                    {
                                        m_sensor_status.Add("AIN2", value: true);
                                    }
                                    if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        m_sensor_array["AIN2"] = "Water Level";
                                    }
                                    else
                                    {
                                        m_sensor_array.Add("AIN2", "Water Level");
                                    }
                                }
                                else if (m_sensor_array.ContainsKey("AIN2"))
                                {
                                    // Cancelled: the combo is restored from the stored AIN2 sensor
                                    // and the dictionaries stay as they were.
                                    _programmaticChange = true;
                                    comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                    _programmaticChange = false;
                                }
                                else
                                {
                                    _programmaticChange = true;
                                    comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                    _programmaticChange = false;
                                }
                            }
                        }
                        else
                        {
                            // Fewer than 18 bytes: the pick is refused and rolled back. Flag
                            // separation only acts if AIN1 and the restored AIN2 hold the same
                            // non-hot-wire sensor with equal flags.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                _programmaticChange = false;
                            }
                            if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                            {
                                m_sensor_status["AIN1"] = false;
                            }
                            bytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
                        }
                        break;
                    }
                // Wind Vane follows the Water Level flow, using WindWaneSensorForm and needing 38
                // bytes when AIN2 gets its own settings.
                case "Wind Vane":
                    {
                        // Sharing is offered whenever AIN1 is Wind Vane, whatever AIN1's flag is.
                        if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == "Wind Vane")
                        {
                            // Any answer other than Ok chooses own settings for AIN2, which are
                            // subject to the 38-byte check.
                            if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SAME_SETTING_AS_CHAN1, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) != PopupMessage.MessageBoxResult.Ok)
                            {
                                // Example: bytesLeft 37 leads to the error and rollback; bytesLeft
                                // 38 opens the dialog.
                                if (bytesLeft >= 38)
                                {
                                    // The dialog receives AIN2's current Wind Vane settings. On OK
                                    // its m_wind_wane result is taken, renumbered to channel 2 and
                                    // flagged true.
                                    using (WindWaneSensorForm windWaneSensorForm = new WindWaneSensorForm(m_wind_vane_chan1))
                                    {
                                        if (windWaneSensorForm.ShowDialog() == DialogResult.OK)
                                        {
                                            m_wind_vane_chan1 = windWaneSensorForm.m_wind_wane;
                                            m_wind_vane_chan1.chan = 2;
                                            if (m_sensor_status.ContainsKey("AIN2"))
                                            {
                                                m_sensor_status["AIN2"] = true;
                                            }
                                            else
                                            {
                                                m_sensor_status.Add("AIN2", value: true);
                                            }
                                            if (m_sensor_array.ContainsKey("AIN2"))
                                            {
                                                m_sensor_array["AIN2"] = "Wind Vane";
                                            }
                                            else
                                            {
                                                m_sensor_array.Add("AIN2", "Wind Vane");
                                            }
                                        }
                                        else if (m_sensor_array.ContainsKey("AIN2"))
                                        {
                                            // Cancelled: the combo is restored, and the
                                            // dictionaries keep the previous AIN2 entry, if any.
                                            _programmaticChange = true;
                                            comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                            _programmaticChange = false;
                                        }
                                        else
                                        {
                                            _programmaticChange = true;
                                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                            _programmaticChange = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // Over budget after declining to share: rollback, flag
                                    // separation for a same-sensor pair, and a fresh label
                                    // reading.
                                    PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                    if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        _programmaticChange = true;
                                        comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        _programmaticChange = true;
                                        comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                        _programmaticChange = false;
                                    }
                                    if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                    {
                                        m_sensor_status["AIN1"] = false;
                                    }
                                    bytesLeft = CheckNumofBytesLeft();
                                    label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
                                }
                            }
                            else
                            {
                                // Sharing: AIN2 takes AIN1's Wind Vane settings
                                // (m_wind_vane_chan0), renumbered to channel 2, with no byte
                                // check.
                                m_wind_vane_chan1 = m_wind_vane_chan0;
                                m_wind_vane_chan1.chan = 2;
                                if (m_sensor_status.ContainsKey("AIN2"))
                                {
                                    // AIN2's flag is the opposite of AIN1's; for example, AIN1
                                    // true gives AIN2 false.
                                    m_sensor_status["AIN2"] = !m_sensor_status["AIN1"];
                                }
                                else
                                {
                                    m_sensor_status.Add("AIN2", !m_sensor_status["AIN1"]);
                                }
                                if (m_sensor_array.ContainsKey("AIN2"))
                                {
                                    m_sensor_array["AIN2"] = "Wind Vane";
                                }
                                else
                                {
                                    m_sensor_array.Add("AIN2", "Wind Vane");
                                }
                            }
                        }
                        else if (bytesLeft >= 38)
                        {
                            // No Wind Vane on AIN1: own settings only, opened when at least 38
                            // bytes are left.
                            using (WindWaneSensorForm windWaneSensorForm2 = new WindWaneSensorForm(m_wind_vane_chan1))
                            {
                                if (windWaneSensorForm2.ShowDialog() == DialogResult.OK)
                                {
                                    // The result comes from the form's m_wind_wane; chan is then
                                    // set to 2 and AIN2 flagged true.
                                    m_wind_vane_chan1 = windWaneSensorForm2.m_wind_wane;
                                    m_wind_vane_chan1.chan = 2;
                                    if (m_sensor_status.ContainsKey("AIN2"))
                                    {
                                        m_sensor_status["AIN2"] = true;
                                    }
                                    else
                                    {
                                        m_sensor_status.Add("AIN2", value: true);
                                    }
                                    if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        m_sensor_array["AIN2"] = "Wind Vane";
                                    }
                                    else
                                    {
                                        m_sensor_array.Add("AIN2", "Wind Vane");
                                    }
                                }
                                else if (m_sensor_array.ContainsKey("AIN2"))
                                {
                                    // Cancel: the combo goes back to the stored AIN2 sensor.
                                    _programmaticChange = true;
                                    comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                    _programmaticChange = false;
                                }
                                else
                                {
                                    _programmaticChange = true;
                                    comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                    _programmaticChange = false;
                                }
                            }
                        }
                        else
                        {
                            // Under 38 bytes: the pick is refused and rolled back, and the final
                            // refresh still runs after the break.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                _programmaticChange = false;
                            }
                            if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                            {
                                m_sensor_status["AIN1"] = false;
                            }
                            bytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
                        }
                        break;
                    }
                // Hot wire needs 14 bytes when AIN2 gets its own settings. Its dialog also returns
                // tempsettingstatus; when that is set, the entry gets temp 1 and AIN1 is written
                // as hot wire too. Three situations are handled: AIN1 hot wire with temperature,
                // AIN1 hot wire without temperature, and no hot wire on AIN1.
                case "Hot Wire Wind Speed":
                    {
                        if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == "Hot Wire Wind Speed")
                        {
                            // AIN1's hot wire has temperature on (m_wind_speed_hw_chan0.temp is
                            // not 0). No sharing is offered, and the user must first agree to a
                            // change of channel 1's setting.
                            if (m_wind_speed_hw_chan0.temp != 0)
                            {
                                // Only Ok continues. Any other answer restores AIN2's combo and
                                // returns at once, skipping the final refresh.
                                if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SETTING_CHANGE, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                                {
                                    // AIN1 is released before the byte reading, so the fresh
                                    // parameterless reading below is taken with AIN1 absent from
                                    // both dictionaries and its combo on "None".
                                    if (m_sensor_array.ContainsKey("AIN1"))
                                    {
                                        m_sensor_array.Remove("AIN1");
                                    }
                                    if (m_sensor_status.ContainsKey("AIN1"))
                                    {
                                        m_sensor_status.Remove("AIN1");
                                    }
                                    _programmaticChange = true;
                                    comboBox_Ain1.SelectedIndex = comboBox_Ain1.FindStringExact("None");
                                    _programmaticChange = false;
                                    // This fresh reading, not the earlier three-argument one,
                                    // decides the 14-byte threshold. Example: 14 opens the dialog;
                                    // 13 gives the error and rollback.
                                    bytesLeft = CheckNumofBytesLeft();
                                    if (bytesLeft >= 14)
                                    {
                                        // The dialog is given AIN2's current hot wire settings.
                                        using (WindSpeedHWForm windSpeedHWForm = new WindSpeedHWForm(m_wind_speed_hw_chan1))
                                        {
                                            if (windSpeedHWForm.ShowDialog() == DialogResult.OK)
                                            {
                                                // The form's settings replace AIN2's; temp and chan
                                                // are then set explicitly in both branches below.
                                                m_wind_speed_hw_chan1 = windSpeedHWForm.m_wind_speed_hw;
                                                // With temperature enabled, the entry is stored with
                                                // temp 1 and chan 2. AIN1 is then claimed as Hot
                                                // Wire Wind Speed and flagged false, while AIN2
                                                // holds the settings (flag true).
                                                if (windSpeedHWForm.tempsettingstatus)
                                                {
                                                    // temp 1 records the temperature option on AIN2's
                                                    // entry. The check near the top of the handler reads
                                                    // this value when AIN2 later switches away from hot
                                                    // wire, and clears AIN1 as a result.
                                                    m_wind_speed_hw_chan1.temp = 1;
                                                    m_wind_speed_hw_chan1.chan = 2;
                                                    _programmaticChange = true;
                                                    // AIN1's combo is set to hot wire under
                                                    // _programmaticChange, like the other programmatic
                                                    // combo writes.
                                                    comboBox_Ain1.Text = "Hot Wire Wind Speed";
                                                    _programmaticChange = false;
                                                    if (m_sensor_array.ContainsKey("AIN1"))
                                                    {
                                                        m_sensor_array["AIN1"] = "Hot Wire Wind Speed";
                                                    }
                                                    else
                                                    {
                                                        m_sensor_array.Add("AIN1", "Hot Wire Wind Speed");
                                                    }
                                                    if (m_sensor_status.ContainsKey("AIN1"))
                                                    {
                                                        m_sensor_status["AIN1"] = false;
                                                    }
                                                    else
                                                    {
                                                        m_sensor_status.Add("AIN1", value: false);
                                                    }
                                                }
                                                else
                                                {
                                                    // Without temperature, AIN1 stays released as done
                                                    // above (no entries, combo on "None"), and only AIN2
                                                    // is stored.
                                                    m_wind_speed_hw_chan1.temp = 0;
                                                    m_wind_speed_hw_chan1.chan = 2;
                                                }
                                                // In both branches AIN2 ends up stored as hot wire
                                                // flagged true, since its entry holds the settings.
                                                if (m_sensor_array.ContainsKey("AIN2"))
                                                {
                                                    m_sensor_array["AIN2"] = "Hot Wire Wind Speed";
                                                }
                                                else
                                                {
                                                    m_sensor_array.Add("AIN2", "Hot Wire Wind Speed");
                                                }
                                                if (m_sensor_status.ContainsKey("AIN2"))
                                                {
                                                    m_sensor_status["AIN2"] = true;
                                                }
                                                else
                                                {
                                                    m_sensor_status.Add("AIN2", value: true);
                                                }
                                            }
                                            else if (m_sensor_array.ContainsKey("AIN2"))
                                            {
                                                // Dialog cancelled: AIN1 was already released above
                                                // and stays released; only AIN2's combo is restored.
                                                _programmaticChange = true;
                                                comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                                _programmaticChange = false;
                                            }
                                            else
                                            {
                                                _programmaticChange = true;
                                                comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                                _programmaticChange = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Fewer than 14 bytes even with AIN1 released: error and
                                        // rollback of AIN2, and AIN1 also stays released.
                                        PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                        if (m_sensor_array.ContainsKey("AIN2"))
                                        {
                                            _programmaticChange = true;
                                            comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                            _programmaticChange = false;
                                        }
                                        else
                                        {
                                            _programmaticChange = true;
                                            comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                            _programmaticChange = false;
                                        }
                                        if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                        {
                                            m_sensor_status["AIN1"] = false;
                                        }
                                        bytesLeft = CheckNumofBytesLeft();
                                        label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
                                    }
                                }
                                else if (m_sensor_array.ContainsKey("AIN2"))
                                {
                                    // User declined the change to channel 1: nothing is modified,
                                    // the combo is restored and the handler returns without the
                                    // final refresh.
                                    _programmaticChange = true;
                                    comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                    _programmaticChange = false;
                                    return;
                                }
                                else
                                {
                                    _programmaticChange = true;
                                    comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                    _programmaticChange = false;
                                    return;
                                }
                            }
                            else if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SAME_SETTING_AS_CHAN1, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                            {
                                // AIN1 hot wire without temperature, and Ok on the same-setting
                                // question: AIN1's hot wire settings (m_wind_speed_hw_chan0) are
                                // set into AIN2 and renumbered to channel 2, with no byte check.
                                // The temp value comes from AIN1's entry, which is 0 on this path.
                                m_wind_speed_hw_chan1 = m_wind_speed_hw_chan0;
                                m_wind_speed_hw_chan1.chan = 2;
                                if (m_sensor_array.ContainsKey("AIN2"))
                                {
                                    m_sensor_array["AIN2"] = "Hot Wire Wind Speed";
                                }
                                else
                                {
                                    m_sensor_array.Add("AIN2", "Hot Wire Wind Speed");
                                }
                                if (m_sensor_status.ContainsKey("AIN2"))
                                {
                                    // AIN2's flag is the opposite of AIN1's; for example, AIN1
                                    // true gives AIN2 false as the sharer.
                                    m_sensor_status["AIN2"] = !m_sensor_status["AIN1"];
                                }
                                else
                                {
                                    m_sensor_status.Add("AIN2", !m_sensor_status["AIN1"]);
                                }
                            }
                            else if (bytesLeft >= 14)
                            {
                                // Declining to share means own settings for AIN2, which need a
                                // three-argument reading of at least 14. If temperature is chosen
                                // in the dialog, AIN1's hot wire entry is overwritten with flag
                                // false, the same takeover as in the previous branch.
                                using (WindSpeedHWForm windSpeedHWForm2 = new WindSpeedHWForm(m_wind_speed_hw_chan1))
                                {
                                    if (windSpeedHWForm2.ShowDialog() == DialogResult.OK)
                                    {
                                        // As with the first hot wire dialog, the returned settings
                                        // replace AIN2's before temp and chan are set.
                                        m_wind_speed_hw_chan1 = windSpeedHWForm2.m_wind_speed_hw;
                                        if (windSpeedHWForm2.tempsettingstatus)
                                        {
                                            m_wind_speed_hw_chan1.temp = 1;
                                            m_wind_speed_hw_chan1.chan = 2;
                                            _programmaticChange = true;
                                            comboBox_Ain1.Text = "Hot Wire Wind Speed";
                                            _programmaticChange = false;
                                            if (m_sensor_array.ContainsKey("AIN1"))
                                            {
                                                m_sensor_array["AIN1"] = "Hot Wire Wind Speed";
                                            }
                                            else
                                            {
                                                m_sensor_array.Add("AIN1", "Hot Wire Wind Speed");
                                            }
                                            if (m_sensor_status.ContainsKey("AIN1"))
                                            {
                                                m_sensor_status["AIN1"] = false;
                                            }
                                            else
                                            {
                                                m_sensor_status.Add("AIN1", value: false);
                                            }
                                        }
                                        else
                                        {
                                            // Without temperature, AIN1 keeps its own hot wire
                                            // entry and flag, and AIN2 is stored separately with
                                            // flag true.
                                            m_wind_speed_hw_chan1.temp = 0;
                                            m_wind_speed_hw_chan1.chan = 2;
                                        }
                                        if (m_sensor_array.ContainsKey("AIN2"))
                                        {
                                            m_sensor_array["AIN2"] = "Hot Wire Wind Speed";
                                        }
                                        else
                                        {
                                            m_sensor_array.Add("AIN2", "Hot Wire Wind Speed");
                                        }
                                        if (m_sensor_status.ContainsKey("AIN2"))
                                        {
                                            m_sensor_status["AIN2"] = true;
                                        }
                                        else
                                        {
                                            m_sensor_status.Add("AIN2", value: true);
                                        }
                                    }
                                    else if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        // Cancel: the combo is restored and nothing is stored.
                                        _programmaticChange = true;
                                        comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        _programmaticChange = true;
                                        comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                        _programmaticChange = false;
                                    }
                                }
                            }
                            else
                            {
                                // Under 14 bytes: the pick is refused and rolled back. The flag
                                // step excludes hot wire pairs, so it leaves a restored hot wire
                                // AIN2 alone.
                                PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                if (m_sensor_array.ContainsKey("AIN2"))
                                {
                                    _programmaticChange = true;
                                    comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                    _programmaticChange = false;
                                }
                                else
                                {
                                    _programmaticChange = true;
                                    comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                    _programmaticChange = false;
                                }
                                if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                {
                                    m_sensor_status["AIN1"] = false;
                                }
                                bytesLeft = CheckNumofBytesLeft();
                                label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
                            }
                        }
                        else if (bytesLeft >= 14)
                        {
                            // No hot wire on AIN1: no sharing question, and at least 14 bytes are
                            // needed. Example: bytesLeft 14 opens the dialog; 13 gives the error.
                            using (WindSpeedHWForm windSpeedHWForm3 = new WindSpeedHWForm(m_wind_speed_hw_chan1))
                            {
                                if (windSpeedHWForm3.ShowDialog() == DialogResult.OK)
                                {
                                    m_wind_speed_hw_chan1 = windSpeedHWForm3.m_wind_speed_hw;
                                    // With temperature chosen, AIN1 is written as hot wire flagged
                                    // false in both the dictionaries and its combo. This replaces
                                    // whatever sensor AIN1 held before, without a confirmation on
                                    // this path.
                                    if (windSpeedHWForm3.tempsettingstatus)
                                    {
                                        m_wind_speed_hw_chan1.temp = 1;
                                        m_wind_speed_hw_chan1.chan = 2;
                                        _programmaticChange = true;
                                        comboBox_Ain1.Text = "Hot Wire Wind Speed";
                                        _programmaticChange = false;
                                        if (m_sensor_array.ContainsKey("AIN1"))
                                        {
                                            m_sensor_array["AIN1"] = "Hot Wire Wind Speed";
                                        }
                                        else
                                        {
                                            m_sensor_array.Add("AIN1", "Hot Wire Wind Speed");
                                        }
                                        if (m_sensor_status.ContainsKey("AIN1"))
                                        {
                                            m_sensor_status["AIN1"] = false;
                                        }
                                        else
                                        {
                                            m_sensor_status.Add("AIN1", value: false);
                                        }
                                    }
                                    else
                                    {
                                        // Without temperature, AIN1 is left unchanged and only
                                        // AIN2 is stored.
                                        m_wind_speed_hw_chan1.temp = 0;
                                        m_wind_speed_hw_chan1.chan = 2;
                                    }
                                    if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        m_sensor_array["AIN2"] = "Hot Wire Wind Speed";
                                    }
                                    else
                                    {
                                        m_sensor_array.Add("AIN2", "Hot Wire Wind Speed");
                                    }
                                    if (m_sensor_status.ContainsKey("AIN2"))
                                    {
                                        m_sensor_status["AIN2"] = true;
                                    }
                                    else
                                    {
                                        m_sensor_status.Add("AIN2", value: true);
                                    }
                                }
                                else if (m_sensor_array.ContainsKey("AIN2"))
                                {
                                    // Cancel restores the combo from the stored AIN2 sensor, or
                                    // "None".
                                    _programmaticChange = true;
                                    comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                    _programmaticChange = false;
                                }
                                else
                                {
                                    _programmaticChange = true;
                                    comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                    _programmaticChange = false;
                                }
                            }
                        }
                        else
                        {
                            // Fewer than 14 bytes: the pick is refused and rolled back. Flag
                            // separation acts only if AIN1 and the restored AIN2 hold the same
                            // non-hot-wire sensor with equal flags.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                _programmaticChange = false;
                            }
                            if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                            {
                                m_sensor_status["AIN1"] = false;
                            }
                            bytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
                        }
                        break;
                    }
                // Air Temperature opens no dialog. Its settings live in m_wind_speed_temp_chan1,
                // which gets only its channel number set here.
                case "Air Temperature":
                    {
                        // AIN1's Air Temperature settings (flag true) let AIN2 be stored as Air
                        // Temperature flagged false, without a memory check.
                        if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == "Air Temperature" && m_sensor_status["AIN1"])
                        {
                            // chan = 2 is set in both keeping branches, so the entry names the
                            // second channel.
                            m_wind_speed_temp_chan1.chan = 2;
                            if (m_sensor_status.ContainsKey("AIN2"))
                            {
                                m_sensor_status["AIN2"] = false;
                            }
                            else
                            {
                                m_sensor_status.Add("AIN2", value: false);
                            }
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                m_sensor_array["AIN2"] = "Air Temperature";
                            }
                            else
                            {
                                m_sensor_array.Add("AIN2", "Air Temperature");
                            }
                        }
                        else if (bytesLeft >= 5)
                        {
                            // Own settings need a three-argument reading of at least 5. Example:
                            // bytesLeft 5 stores AIN2 as Air Temperature flagged true; bytesLeft 4
                            // is refused.
                            m_wind_speed_temp_chan1.chan = 2;
                            if (m_sensor_status.ContainsKey("AIN2"))
                            {
                                m_sensor_status["AIN2"] = true;
                            }
                            else
                            {
                                m_sensor_status.Add("AIN2", value: true);
                            }
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                m_sensor_array["AIN2"] = "Air Temperature";
                            }
                            else
                            {
                                m_sensor_array.Add("AIN2", "Air Temperature");
                            }
                        }
                        else
                        {
                            // Refused: rollback and flag separation as for Generic AIN, but
                            // without the early return, so the final refresh below runs too.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AIN2"))
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.Text = m_sensor_array["AIN2"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Ain2.SelectedIndex = comboBox_Ain2.FindStringExact("None");
                                _programmaticChange = false;
                            }
                            if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                            {
                                m_sensor_status["AIN1"] = false;
                            }
                            bytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
                        }
                        break;
                    }
            }
            // Final refresh with the parameterless overload, taken after the dictionaries have
            // been updated so the label reflects the committed pick. It is skipped by the paths
            // that return early: the guard, a null selection, a failed pre-check, a refused
            // Generic AIN, and declining the hot wire channel-1 change.
            bytesLeft = CheckNumofBytesLeft();
            label_bytes.Text = $"Number of Bytes Left: {bytesLeft}";
        }
    }
}
