/*
 * Handles a new sensor choice for analog input 1 and keeps two dictionaries keyed "AIN1" and
 * "AIN2" in step with the combo boxes: m_sensor_array holds the sensor name for each channel and
 * m_sensor_status holds a bool for each. The remaining byte count from CheckNumofBytesLeft is
 * checked before anything is stored. A shortfall shows an error and puts comboBox_Ain1 back to its
 * stored value. Sensors with settings open a dialog seeded with the channel-0 record and store the
 * result with chan set to 1. When AIN2 already holds the same sensor, AIN1 can reuse AIN2's record
 * instead.
 */
using CalmeFen.MessageBox;
using CalmeFen.Messages;
using System;
using System.Windows.Forms;

namespace CalmeFen.ApplicationType
{
    public partial class IOControllerApplicationForm : Form
    {
        /// <summary>
        /// Keys are added to and removed from m_sensor_array and m_sensor_status in pairs
        /// throughout this handler, and the direct lookups such as m_sensor_status["AIN2"] rely on
        /// that pairing. AIN1's status is written true when AIN1 gets its own settings, either
        /// because a byte check passed or a dialog was accepted. It is written false, or as the
        /// inverse of AIN2's status, when AIN1 takes over what AIN2 already holds. Most paths end
        /// by refreshing the byte label. The programmatic-change return, the first failed byte
        /// check and a declined hot wire confirmation return without refreshing it.
        /// </summary>
        private void comboBox_Ain1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // _programmaticChange is set around every programmatic change to comboBox_Ain1 or comboBox_Ain2.
            // This return stops those changes from re-entering the handler and repeating the
            // checks and popups.
            if (this._programmaticChange)
            {
                return;
            }

            // A null selection skips every step below except the byte label refresh at the end.
            if (comboBox_Ain1.SelectedItem != null)
            {
                // The comparison of AIN1 against !AIN2 holds exactly when the two status flags
                // differ. So when both channels hold the same sensor (not hot wire) with different
                // flags, the flag moves to AIN2 before AIN1's new choice is handled. AIN2 then
                // keeps it whatever AIN1 becomes. Example: AIN1 Water Level true and AIN2 Water
                // Level false become AIN1 false and AIN2 true. A pair that is already AIN1 false,
                // AIN2 true is rewritten with the same values.
                if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == (!m_sensor_status["AIN2"]))
                {
                    m_sensor_status["AIN2"] = true;
                    m_sensor_status["AIN1"] = false;
                }
            }

            // num is assigned before every read. The first byte check sets it for a real sensor,
            // and the non-null block below overwrites it with the value the switch thresholds
            // compare against.
            int num;
            // The first byte check is skipped for "None", which goes straight to the switch.
            if (comboBox_Ain1.SelectedItem != null && comboBox_Ain1.SelectedItem.ToString() != "None")
            {
                // The parameterless overload runs before the switch writes the new choice into
                // either dictionary. A negative count counts as no space: the popup is shown and
                // the handler returns without touching the dictionaries.
                num = this.CheckNumofBytesLeft();
                if (num < 0)
                {
                    PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                    // The previous choice is restored from m_sensor_array. If AIN1 had no sensor,
                    // the combo falls back to "None". _programmaticChange keeps the restore from triggering
                    // this handler again.
                    if (this.m_sensor_array.ContainsKey("AIN1"))
                    {
                        this._programmaticChange = true;
                        this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                        this._programmaticChange = false;
                        // This return leaves the byte label showing the value from before this
                        // change.
                        return;
                    }

                    this._programmaticChange = true;
                    this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                    this._programmaticChange = false;
                    return;
                }

                // This label value is provisional; the end of the handler, or the early return of
                // a failed case, writes it again.
                label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
            }
            if (comboBox_Ain1.SelectedItem != null)
            {
                // This overload, given both dictionaries and the "AIN1" key, yields the count that
                // the switch compares with each sensor's threshold: 5 for Generic AIN and Air
                // Temperature, 14 for hot wire, 18 for Water Level and 38 for Wind Vane. The hot
                // wire branch that first clears AIN2 recomputes num with the parameterless
                // overload instead.
                num = this.CheckNumofBytesLeft(this.m_sensor_array, this.m_sensor_status, "AIN1");
                // Moving AIN1 off hot wire while both channels hold hot wire and either hot wire
                // record has a nonzero temp also releases AIN2. Its combo is set to "None" without
                // re-entering its handler, its keys are dropped from both dictionaries, and a
                // warning is shown. This happens before the switch, so the case for the new choice
                // finds no AIN2 entry. The hot wire dialogs below write temp 2 when they also fill
                // AIN2.
                if (comboBox_Ain1.SelectedItem.ToString() != "Hot Wire Wind Speed" && this.m_sensor_array.ContainsKey("AIN1") && this.m_sensor_array.ContainsKey("AIN2") && this.m_sensor_array["AIN1"] == "Hot Wire Wind Speed" && this.m_sensor_array["AIN2"] == "Hot Wire Wind Speed" && (this.m_wind_speed_hw_chan0.temp != 0 || this.m_wind_speed_hw_chan1.temp != 0))
                {
                    this._programmaticChange = true;
                    this.comboBox_Ain2.SelectedIndex = this.comboBox_Ain2.FindStringExact("None");
                    this._programmaticChange = false;
                    // Both dictionaries lose AIN2 together, keeping their keys paired.
                    this.m_sensor_array.Remove("AIN2");
                    this.m_sensor_status.Remove("AIN2");
                    PopupMessage.Show("Information", LDSMessages.WIND_SPEED_HOT_WIRE_TEMPERATURE_CHANGE_CH1, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Warning);
                }

                // Each case writes AIN1 only after its checks pass. A failed check or a cancelled
                // dialog restores the combo from m_sensor_array["AIN1"], which at that point still
                // holds the previous choice because nothing has overwritten it yet.
                string text = comboBox_Ain1.SelectedItem.ToString();
                switch (text)
                {
                    // Clears AIN1. What happens to AIN2 depends on whether both channels held the
                    // same sensor and, for hot wire, on the two temp fields.
                    case "None":
                        // Both channels hold the same sensor. AIN1 is removed, and in most
                        // branches below AIN2 is then set true so the remaining channel carries
                        // the flag.
                        if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"])
                        {
                            if (m_sensor_array["AIN1"] == "Hot Wire Wind Speed")
                            {
                                // With both temps zero, AIN2 keeps its entry and only AIN1's keys
                                // are removed.
                                if (m_wind_speed_hw_chan0.temp == 0 && m_wind_speed_hw_chan1.temp == 0)
                                {
                                    // When the flags differ, AIN1 is removed and AIN2 is set true.
                                    // Example: AIN1 true and AIN2 false end with only AIN2, set
                                    // true. When the flags are equal, AIN1 is removed and AIN2 is
                                    // left unchanged.
                                    if (m_sensor_status["AIN2"] != m_sensor_status["AIN1"])
                                    {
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
                                        m_sensor_status["AIN2"] = true;
                                    }
                                    else if (m_sensor_array.ContainsKey("AIN1"))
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
                                }
                                else
                                {
                                    // With a nonzero temp on either record, both channels lose
                                    // their keys and comboBox_Ain2 is reset to "None" under the
                                    // programmatic flag, so AIN2's handler does not run.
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
                                    this._programmaticChange = true;
                                    this.comboBox_Ain2.SelectedIndex = this.comboBox_Ain2.FindStringExact("None");
                                    this._programmaticChange = false;
                                }
                            }
                            else
                            {
                                // For any other shared sensor, AIN1 is removed and AIN2 is set
                                // true whatever its flag was. Example: AIN2 false becomes AIN2
                                // true as the only entry.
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
                                this.m_sensor_status["AIN2"] = true;
                            }
                        }
                        else if (m_sensor_array.ContainsKey("AIN1"))
                        {
                            // The sensors differ or AIN2 is empty: only AIN1's keys are removed,
                            // and each removal is skipped when its key is absent.
                            if (m_sensor_status.ContainsKey("AIN1"))
                            {
                                m_sensor_status.Remove("AIN1");
                            }
                            if (m_sensor_array.ContainsKey("AIN1"))
                            {
                                this.m_sensor_array.Remove("AIN1");
                            }
                        }
                        break;
                    // Generic AIN has no settings dialog. Choosing it sets m_generic_ain0.chan to
                    // 1 and records the choice.
                    case "Generic AIN":
                        // A flagged Generic AIN already on AIN2 lets AIN1 be added with its flag
                        // false and no byte check. Example: AIN2 Generic AIN true gives AIN1
                        // Generic AIN false. An unflagged AIN2 Generic AIN goes through the byte
                        // check like any other case.
                        if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN2"] == "Generic AIN" && m_sensor_status["AIN2"])
                        {
                            m_generic_ain0.chan = 1;
                            if (m_sensor_array.ContainsKey("AIN1"))
                            {
                                m_sensor_array["AIN1"] = "Generic AIN";
                            }
                            else
                            {
                                m_sensor_array.Add("AIN1", "Generic AIN");
                            }
                            if (m_sensor_status.ContainsKey("AIN1"))
                            {
                                m_sensor_status["AIN1"] = false;
                            }
                            else
                            {
                                m_sensor_status.Add("AIN1", false);
                            }
                        }
                        else
                        {
                            // Otherwise AIN1 needs num of at least 5 and is then stored with its
                            // flag true. With num 4 the error path below runs.
                            if (num >= 5)
                            {
                                m_generic_ain0.chan = 1;
                                if (m_sensor_array.ContainsKey("AIN1"))
                                {
                                    m_sensor_array["AIN1"] = "Generic AIN";
                                }
                                else
                                {
                                    m_sensor_array.Add("AIN1", "Generic AIN");
                                }
                                if (m_sensor_status.ContainsKey("AIN1"))
                                {
                                    m_sensor_status["AIN1"] = true;
                                }
                                else
                                {
                                    m_sensor_status.Add("AIN1", true);
                                }
                            }
                            else
                            {
                                // This failure path repeats in every case that has a threshold. It
                                // shows the space error and restores comboBox_Ain1 from the stored
                                // AIN1 entry, or "None" when there is none, under the programmatic
                                // flag. Then it adjusts AIN2's flag, refreshes the label and
                                // returns, skipping the break and the refresh at the end.
                                PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                if (m_sensor_array.ContainsKey("AIN1"))
                                {
                                    this._programmaticChange = true;
                                    this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                    this._programmaticChange = false;
                                }
                                else
                                {
                                    this._programmaticChange = true;
                                    this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                    this._programmaticChange = false;
                                }
                                // When both channels hold the same sensor (not hot wire) with
                                // equal flags, AIN2's flag is cleared so the two differ. Example:
                                // both true become AIN1 true and AIN2 false. A pair that already
                                // differs, such as one left by the flag move at the top, is not
                                // changed.
                                if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                {
                                    m_sensor_status["AIN2"] = false;
                                }
                                // The label is refreshed after the restore, because this return
                                // skips the refresh at the end of the handler.
                                num = this.CheckNumofBytesLeft();
                                label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
                                return;
                            }
                        }
                        break;
                    // Water Level has a settings dialog. It needs num of at least 18 unless AIN1
                    // takes over AIN2's existing Water Level record.
                    case "Water Level":
                        // AIN2 already holds Water Level, so the user is first asked whether AIN1
                        // should use the same setting as AIN2.
                        if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN2"] == "Water Level")
                        {
                            if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SAME_SETTING_AS_CHAN2, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                            {
                                // Ok assigns AIN2's record to AIN1's and sets chan to 1. AIN1's
                                // flag becomes the inverse of AIN2's, so one of the two is
                                // flagged. This path makes no byte check. Example: AIN2 true gives
                                // AIN1 false.
                                m_water_level_chan0 = m_water_level_chan1;
                                m_water_level_chan0.chan = 1;
                                if (m_sensor_array.ContainsKey("AIN1"))
                                {
                                    m_sensor_array["AIN1"] = "Water Level";
                                }
                                else
                                {
                                    m_sensor_array.Add("AIN1", "Water Level");
                                }
                                if (m_sensor_status.ContainsKey("AIN1"))
                                {
                                    m_sensor_status["AIN1"] = !m_sensor_status["AIN2"];
                                }
                                else
                                {
                                    m_sensor_status.Add("AIN1", !m_sensor_status["AIN2"]);
                                }
                            }
                            else
                            {
                                // Abort means AIN1 is configured separately, which needs num of at
                                // least 18. With num 17 the dialog is skipped and the space error
                                // below runs.
                                if (num >= 18)
                                {
                                    // The dialog starts from AIN1's current record, and the using
                                    // block disposes it however it closes.
                                    using (WaterLevelSensorForm waterLevelSensorForm = new WaterLevelSensorForm(m_water_level_chan0))
                                    {
                                        if (waterLevelSensorForm.ShowDialog() == DialogResult.OK)
                                        {
                                            // On OK the edited record replaces AIN1's, chan is
                                            // forced to 1 whatever the dialog held, and AIN1 is
                                            // stored with its flag true.
                                            m_water_level_chan0 = waterLevelSensorForm.m_water_level;
                                            m_water_level_chan0.chan = 1;
                                            if (m_sensor_array.ContainsKey("AIN1"))
                                            {
                                                m_sensor_array["AIN1"] = "Water Level";
                                            }
                                            else
                                            {
                                                m_sensor_array.Add("AIN1", "Water Level");
                                            }
                                            if (m_sensor_status.ContainsKey("AIN1"))
                                            {
                                                m_sensor_status["AIN1"] = true;
                                            }
                                            else
                                            {
                                                m_sensor_status.Add("AIN1", true);
                                            }
                                        }
                                        else
                                        {
                                            // Cancel restores the combo to the stored AIN1 entry
                                            // or "None" and leaves both dictionaries unchanged.
                                            if (m_sensor_array.ContainsKey("AIN1"))
                                            {
                                                this._programmaticChange = true;
                                                this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                                this._programmaticChange = false;
                                            }
                                            else
                                            {
                                                this._programmaticChange = true;
                                                this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                                this._programmaticChange = false;
                                            }
                                        }
                                        // This break leaves the switch from inside the using
                                        // block, which disposes the dialog, and continues to the
                                        // refresh at the end. It runs only when num was at least
                                        // 18; a smaller num skips the block and lands in the space
                                        // error below.
                                        break;
                                    }
                                }
                                // Reached only when num was below 18; the failure steps are the
                                // same as for Generic AIN.
                                PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                if (m_sensor_array.ContainsKey("AIN1"))
                                {
                                    this._programmaticChange = true;
                                    this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                    this._programmaticChange = false;
                                }
                                else
                                {
                                    this._programmaticChange = true;
                                    this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                    this._programmaticChange = false;
                                }
                                // Same flag adjustment as in the Generic AIN failure path: equal
                                // flags on a shared non-hot-wire sensor leave AIN2 false.
                                if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                {
                                    m_sensor_status["AIN2"] = false;
                                }
                                num = this.CheckNumofBytesLeft();
                                label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
                                return;
                            }
                        }
                        else
                        {
                            // AIN2 holds another sensor or nothing, so there is no reuse question;
                            // the byte check and dialog follow directly.
                            if (num >= 18)
                            {
                                using (WaterLevelSensorForm waterLevelSensorForm2 = new WaterLevelSensorForm(m_water_level_chan0))
                                {
                                    if (waterLevelSensorForm2.ShowDialog() == DialogResult.OK)
                                    {
                                        // The dialog's record replaces AIN1's and chan is set to 1
                                        // afterwards.
                                        this.m_water_level_chan0 = waterLevelSensorForm2.m_water_level;
                                        this.m_water_level_chan0.chan = 1;
                                        if (m_sensor_array.ContainsKey("AIN1"))
                                        {
                                            m_sensor_array["AIN1"] = "Water Level";
                                        }
                                        else
                                        {
                                            m_sensor_array.Add("AIN1", "Water Level");
                                        }
                                        if (m_sensor_status.ContainsKey("AIN1"))
                                        {
                                            m_sensor_status["AIN1"] = true;
                                        }
                                        else
                                        {
                                            m_sensor_status.Add("AIN1", true);
                                        }
                                    }
                                    else
                                    {
                                        if (m_sensor_array.ContainsKey("AIN1"))
                                        {
                                            this._programmaticChange = true;
                                            this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                            this._programmaticChange = false;
                                        }
                                        else
                                        {
                                            this._programmaticChange = true;
                                            this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                            this._programmaticChange = false;
                                        }
                                    }
                                    // Ends the case after the dialog closes either way; only num
                                    // below 18 reaches the error path.
                                    break;
                                }
                            }
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AIN1"))
                            {
                                this._programmaticChange = true;
                                this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                this._programmaticChange = false;
                            }
                            else
                            {
                                this._programmaticChange = true;
                                this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                this._programmaticChange = false;
                            }
                            if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                            {
                                m_sensor_status["AIN2"] = false;
                            }
                            num = this.CheckNumofBytesLeft();
                            label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
                            return;
                        }
                        break;
                    // Wind Vane follows the same steps as Water Level, using the wind vane
                    // records, WindWaneSensorForm and a threshold of 38.
                    case "Wind Vane":
                        if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN2"] == "Wind Vane")
                        {
                            if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SAME_SETTING_AS_CHAN2, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                            {
                                // Ok assigns AIN2's wind vane record to AIN1's with chan 1. AIN1's
                                // flag is set opposite to AIN2's, with no byte check.
                                m_wind_vane_chan0 = m_wind_vane_chan1;
                                m_wind_vane_chan0.chan = 1;
                                if (m_sensor_array.ContainsKey("AIN1"))
                                {
                                    m_sensor_array["AIN1"] = "Wind Vane";
                                }
                                else
                                {
                                    m_sensor_array.Add("AIN1", "Wind Vane");
                                }
                                if (m_sensor_status.ContainsKey("AIN1"))
                                {
                                    m_sensor_status["AIN1"] = !m_sensor_status["AIN2"];
                                }
                                else
                                {
                                    m_sensor_status.Add("AIN1", !m_sensor_status["AIN2"]);
                                }
                            }
                            else
                            {
                                // Abort configures AIN1 on its own if num is at least 38; with num
                                // 37 the space error runs instead.
                                if (num >= 38)
                                {
                                    using (WindWaneSensorForm windWaneSensorForm = new WindWaneSensorForm(m_wind_vane_chan0))
                                    {
                                        if (windWaneSensorForm.ShowDialog() == DialogResult.OK)
                                        {
                                            // The dialog's result is read from m_wind_wane. It
                                            // replaces AIN1's record, and AIN1 is stored as Wind
                                            // Vane with its flag true.
                                            this.m_wind_vane_chan0 = windWaneSensorForm.m_wind_wane;
                                            this.m_wind_vane_chan0.chan = 1;
                                            if (m_sensor_array.ContainsKey("AIN1"))
                                            {
                                                m_sensor_array["AIN1"] = "Wind Vane";
                                            }
                                            else
                                            {
                                                m_sensor_array.Add("AIN1", "Wind Vane");
                                            }
                                            if (m_sensor_status.ContainsKey("AIN1"))
                                            {
                                                m_sensor_status["AIN1"] = true;
                                            }
                                            else
                                            {
                                                m_sensor_status.Add("AIN1", true);
                                            }
                                        }
                                        else
                                        {
                                            if (m_sensor_array.ContainsKey("AIN1"))
                                            {
                                                this._programmaticChange = true;
                                                this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                                this._programmaticChange = false;
                                            }
                                            else
                                            {
                                                this._programmaticChange = true;
                                                this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                                this._programmaticChange = false;
                                            }
                                        }
                                        // Leaves the switch after the dialog. A num below 38 skips
                                        // the using block and reaches the error path.
                                        break;
                                    }
                                }
                                PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                if (m_sensor_array.ContainsKey("AIN1"))
                                {
                                    this._programmaticChange = true;
                                    this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                    this._programmaticChange = false;
                                }
                                else
                                {
                                    this._programmaticChange = true;
                                    this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                    this._programmaticChange = false;
                                }
                                if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                {
                                    m_sensor_status["AIN2"] = false;
                                }
                                num = this.CheckNumofBytesLeft();
                                label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
                                return;
                            }
                        }
                        else
                        {
                            // AIN2 holds no wind vane, so there is no reuse question; the dialog
                            // needs at least 38.
                            if (num >= 38)
                            {
                                using (WindWaneSensorForm windWaneSensorForm2 = new WindWaneSensorForm(m_wind_vane_chan0))
                                {
                                    if (windWaneSensorForm2.ShowDialog() == DialogResult.OK)
                                    {
                                        // The result again comes from m_wind_wane, with chan
                                        // forced to 1.
                                        this.m_wind_vane_chan0 = windWaneSensorForm2.m_wind_wane;
                                        this.m_wind_vane_chan0.chan = 1;
                                        if (m_sensor_array.ContainsKey("AIN1"))
                                        {
                                            m_sensor_array["AIN1"] = "Wind Vane";
                                        }
                                        else
                                        {
                                            m_sensor_array.Add("AIN1", "Wind Vane");
                                        }
                                        if (m_sensor_status.ContainsKey("AIN1"))
                                        {
                                            m_sensor_status["AIN1"] = true;
                                        }
                                        else
                                        {
                                            m_sensor_status.Add("AIN1", true);
                                        }
                                    }
                                    else
                                    {
                                        if (m_sensor_array.ContainsKey("AIN1"))
                                        {
                                            this._programmaticChange = true;
                                            this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                            this._programmaticChange = false;
                                        }
                                        else
                                        {
                                            this._programmaticChange = true;
                                            this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                            this._programmaticChange = false;
                                        }
                                    }
                                    break;
                                }
                            }
                            // Same space error, restore, flag adjustment, refresh and return as in
                            // the other cases.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AIN1"))
                            {
                                this._programmaticChange = true;
                                this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                this._programmaticChange = false;
                            }
                            else
                            {
                                this._programmaticChange = true;
                                this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                this._programmaticChange = false;
                            }
                            if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                            {
                                m_sensor_status["AIN2"] = false;
                            }
                            num = this.CheckNumofBytesLeft();
                            label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
                            return;
                        }
                        break;
                    // Hot wire can also take AIN2. When its dialog reports tempsettingstatus, AIN2
                    // is filled with hot wire and flagged false, and the record's temp becomes 2.
                    // Which path runs depends on whether AIN2 already holds hot wire and, if so,
                    // on whether AIN2's record has a nonzero temp.
                    case "Hot Wire Wind Speed":
                        if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN2"] == "Hot Wire Wind Speed")
                        {
                            // A nonzero temp on AIN2's record leads to a confirmation about
                            // changing AIN2's setting instead of the reuse question.
                            if (m_wind_speed_hw_chan1.temp != 0)
                            {
                                // Ok clears AIN2 before anything is written for AIN1. Its keys
                                // leave both dictionaries and its combo is set to "None" under the
                                // programmatic flag.
                                if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SETTING_CHANGE, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                                {
                                    if (m_sensor_array.ContainsKey("AIN2"))
                                    {
                                        m_sensor_array.Remove("AIN2");
                                    }
                                    if (m_sensor_status.ContainsKey("AIN2"))
                                    {
                                        m_sensor_status.Remove("AIN2");
                                    }
                                    this._programmaticChange = true;
                                    this.comboBox_Ain2.SelectedIndex = this.comboBox_Ain2.FindStringExact("None");
                                    this._programmaticChange = false;
                                    // The count is recomputed with the parameterless overload
                                    // after AIN2 is cleared, and this value, not the one from the
                                    // top of the block, is compared with 14.
                                    num = this.CheckNumofBytesLeft();
                                    if (num >= 14)
                                    {
                                        // The dialog is seeded with AIN1's current hot wire
                                        // record.
                                        using (WindSpeedHWForm windSpeedHWForm = new WindSpeedHWForm(m_wind_speed_hw_chan0))
                                        {
                                            if (windSpeedHWForm.ShowDialog() == DialogResult.OK)
                                            {
                                                m_wind_speed_hw_chan0 = windSpeedHWForm.m_wind_speed_hw;
                                                if (windSpeedHWForm.tempsettingstatus)
                                                {
                                                    m_wind_speed_hw_chan0.temp = 2;
                                                    m_wind_speed_hw_chan0.chan = 1;
                                                    this._programmaticChange = true;
                                                    // Setting Text under the programmatic flag shows hot
                                                    // wire on AIN2 without running AIN2's handler.
                                                    this.comboBox_Ain2.Text = "Hot Wire Wind Speed";
                                                    this._programmaticChange = false;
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
                                                        m_sensor_status["AIN2"] = false;
                                                    }
                                                    else
                                                    {
                                                        m_sensor_status.Add("AIN2", false);
                                                    }
                                                }
                                                else
                                                {
                                                    // With the option off, temp 0 is written and AIN2
                                                    // stays cleared. The temp checks before the switch
                                                    // and in the "None" case then see this record as
                                                    // zero.
                                                    m_wind_speed_hw_chan0.temp = 0;
                                                    m_wind_speed_hw_chan0.chan = 1;
                                                }
                                                // AIN1 is written last as hot wire, flagged true,
                                                // whichever way the temperature option was set.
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
                                                    m_sensor_status["AIN1"] = true;
                                                }
                                                else
                                                {
                                                    m_sensor_status.Add("AIN1", true);
                                                }
                                            }
                                            else
                                            {
                                                // Cancel restores comboBox_Ain1, but AIN2 stays
                                                // cleared because it was removed before the dialog
                                                // opened.
                                                if (m_sensor_array.ContainsKey("AIN1"))
                                                {
                                                    this._programmaticChange = true;
                                                    this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                                    this._programmaticChange = false;
                                                }
                                                else
                                                {
                                                    this._programmaticChange = true;
                                                    this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                                    this._programmaticChange = false;
                                                }
                                            }
                                            // Leaves the switch only when num was at least 14
                                            // after clearing AIN2. Otherwise the error path below
                                            // runs, also with AIN2 already cleared.
                                            break;
                                        }
                                    }
                                    PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                    if (m_sensor_array.ContainsKey("AIN1"))
                                    {
                                        this._programmaticChange = true;
                                        this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                        this._programmaticChange = false;
                                    }
                                    else
                                    {
                                        this._programmaticChange = true;
                                        this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                        this._programmaticChange = false;
                                    }
                                    // This check finds no AIN2 entry here, because AIN2 was
                                    // removed above.
                                    if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                    {
                                        m_sensor_status["AIN2"] = false;
                                    }
                                    num = this.CheckNumofBytesLeft();
                                    label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
                                    return;
                                }
                                else
                                {
                                    // Abort on the change confirmation restores comboBox_Ain1 and
                                    // returns at once. AIN2 and both dictionaries stay as they
                                    // were, and the byte label is not refreshed.
                                    if (m_sensor_array.ContainsKey("AIN1"))
                                    {
                                        this._programmaticChange = true;
                                        this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                        this._programmaticChange = false;
                                    }
                                    else
                                    {
                                        this._programmaticChange = true;
                                        this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                        this._programmaticChange = false;
                                    }
                                    return;
                                }
                            }
                            else
                            {
                                // AIN2's record has temp 0, so the usual reuse question is asked.
                                if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SAME_SETTING_AS_CHAN2, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                                {
                                    // Ok assigns AIN2's hot wire record to AIN1's with chan 1 and
                                    // flags AIN1 opposite to AIN2, without a byte check. Example:
                                    // AIN2 true gives AIN1 false.
                                    this.m_wind_speed_hw_chan0 = this.m_wind_speed_hw_chan1;
                                    this.m_wind_speed_hw_chan0.chan = 1;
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
                                        m_sensor_status["AIN1"] = !m_sensor_status["AIN2"];
                                    }
                                    else
                                    {
                                        m_sensor_status.Add("AIN1", !m_sensor_status["AIN2"]);
                                    }
                                }
                                else
                                {
                                    // Abort sets AIN1 up through its own dialog if num, from the
                                    // overload at the top of the block, is at least 14.
                                    if (num >= 14)
                                    {
                                        using (WindSpeedHWForm windSpeedHWForm2 = new WindSpeedHWForm(m_wind_speed_hw_chan0))
                                        {
                                            if (windSpeedHWForm2.ShowDialog() == DialogResult.OK)
                                            {
                                                this.m_wind_speed_hw_chan0 = windSpeedHWForm2.m_wind_speed_hw;
                                                // With the temperature option on, the sensor also
                                                // takes AIN2, and AIN2's flag is set false. This
                                                // branch writes temp 2 and chan 1.
                                                if (windSpeedHWForm2.tempsettingstatus)
                                                {
                                                    m_wind_speed_hw_chan0.temp = 2;
                                                    m_wind_speed_hw_chan0.chan = 1;
                                                    this._programmaticChange = true;
                                                    this.comboBox_Ain2.Text = "Hot Wire Wind Speed";
                                                    this._programmaticChange = false;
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
                                                        m_sensor_status["AIN2"] = false;
                                                    }
                                                    else
                                                    {
                                                        m_sensor_status.Add("AIN2", false);
                                                    }
                                                }
                                                else
                                                {
                                                    // With the option off, temp 0 is written and AIN2
                                                    // keeps its existing hot wire entry and flag.
                                                    m_wind_speed_hw_chan0.temp = 0;
                                                    m_wind_speed_hw_chan0.chan = 1;
                                                }
                                                // AIN1 is stored as hot wire with its flag true
                                                // after either temperature branch.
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
                                                    m_sensor_status["AIN1"] = true;
                                                }
                                                else
                                                {
                                                    m_sensor_status.Add("AIN1", true);
                                                }
                                            }
                                            else
                                            {
                                                if (m_sensor_array.ContainsKey("AIN1"))
                                                {
                                                    this._programmaticChange = true;
                                                    this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                                    this._programmaticChange = false;
                                                }
                                                else
                                                {
                                                    this._programmaticChange = true;
                                                    this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                                    this._programmaticChange = false;
                                                }
                                            }
                                            // Leaves the switch after the dialog; a num below 14
                                            // skips to the error path below.
                                            break;
                                        }
                                    }
                                    PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                    if (m_sensor_array.ContainsKey("AIN1"))
                                    {
                                        this._programmaticChange = true;
                                        this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                        this._programmaticChange = false;
                                    }
                                    else
                                    {
                                        this._programmaticChange = true;
                                        this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                        this._programmaticChange = false;
                                    }
                                    if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                    {
                                        m_sensor_status["AIN2"] = false;
                                    }
                                    num = this.CheckNumofBytesLeft();
                                    label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // AIN2 holds no hot wire, so the dialog opens directly when num is at
                            // least 14. If the temperature option is chosen, AIN2's entry, flag
                            // and combo are overwritten with hot wire whatever sensor they held.
                            if (num >= 14)
                            {
                                using (WindSpeedHWForm windSpeedHWForm3 = new WindSpeedHWForm(m_wind_speed_hw_chan0))
                                {
                                    if (windSpeedHWForm3.ShowDialog() == DialogResult.OK)
                                    {
                                        this.m_wind_speed_hw_chan0 = windSpeedHWForm3.m_wind_speed_hw;
                                        if (windSpeedHWForm3.tempsettingstatus)
                                        {
                                            m_wind_speed_hw_chan0.temp = 2;
                                            m_wind_speed_hw_chan0.chan = 1;
                                            this._programmaticChange = true;
                                            // AIN2's combo shows hot wire under the programmatic
                                            // flag, so its handler does not run for this change.
                                            this.comboBox_Ain2.Text = "Hot Wire Wind Speed";
                                            this._programmaticChange = false;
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
                                                m_sensor_status["AIN2"] = false;
                                            }
                                            else
                                            {
                                                m_sensor_status.Add("AIN2", false);
                                            }
                                        }
                                        else
                                        {
                                            // With the option off, temp 0 is written and AIN2 is
                                            // not touched.
                                            m_wind_speed_hw_chan0.temp = 0;
                                            m_wind_speed_hw_chan0.chan = 1;
                                        }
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
                                            m_sensor_status["AIN1"] = true;
                                        }
                                        else
                                        {
                                            m_sensor_status.Add("AIN1", true);
                                        }
                                    }
                                    else
                                    {
                                        if (m_sensor_array.ContainsKey("AIN1"))
                                        {
                                            this._programmaticChange = true;
                                            this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                            this._programmaticChange = false;
                                        }
                                        else
                                        {
                                            this._programmaticChange = true;
                                            this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                            this._programmaticChange = false;
                                        }
                                    }
                                    // Ends the case after the dialog closes either way; only num
                                    // below 14 reaches the code after the using block.
                                    break;
                                }
                            }
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AIN1"))
                            {
                                this._programmaticChange = true;
                                this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                this._programmaticChange = false;
                            }
                            else
                            {
                                this._programmaticChange = true;
                                this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                this._programmaticChange = false;
                            }
                            // Same flag adjustment as the other failure paths, applied after the
                            // combo restore.
                            if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                            {
                                m_sensor_status["AIN2"] = false;
                            }
                            num = this.CheckNumofBytesLeft();
                            label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
                            return;
                        }
                        break;
                    case "Air Temperature":
                        // AIN2 holding a flagged Air Temperature shares its record: AIN1 is added
                        // unflagged, with no byte check.
                        if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN2"] == "Air Temperature" && m_sensor_status["AIN2"])
                        {
                            // Only the chan field of m_wind_speed_temp_chan0 is set; no dialog
                            // opens for this sensor.
                            this.m_wind_speed_temp_chan0.chan = 1;
                            if (m_sensor_array.ContainsKey("AIN1"))
                            {
                                m_sensor_array["AIN1"] = "Air Temperature";
                            }
                            else
                            {
                                m_sensor_array.Add("AIN1", "Air Temperature");
                            }
                            if (m_sensor_status.ContainsKey("AIN1"))
                            {
                                m_sensor_status["AIN1"] = false;
                            }
                            else
                            {
                                this.m_sensor_status.Add("AIN1", false);
                            }
                        }
                        else
                        {
                            // Otherwise num of at least 5 is needed, as for Generic AIN, and AIN1
                            // is then stored with its flag true.
                            if (num >= 5)
                            {
                                this.m_wind_speed_temp_chan0.chan = 1;
                                if (m_sensor_array.ContainsKey("AIN1"))
                                {
                                    m_sensor_array["AIN1"] = "Air Temperature";
                                }
                                else
                                {
                                    m_sensor_array.Add("AIN1", "Air Temperature");
                                }
                                if (m_sensor_status.ContainsKey("AIN1"))
                                {
                                    m_sensor_status["AIN1"] = true;
                                }
                                else
                                {
                                    m_sensor_status.Add("AIN1", true);
                                }
                            }
                            else
                            {
                                // With num below 5 the shared failure steps run, ending in an
                                // early return.
                                PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                if (m_sensor_array.ContainsKey("AIN1"))
                                {
                                    this._programmaticChange = true;
                                    this.comboBox_Ain1.Text = this.m_sensor_array["AIN1"];
                                    this._programmaticChange = false;
                                }
                                else
                                {
                                    this._programmaticChange = true;
                                    this.comboBox_Ain1.SelectedIndex = this.comboBox_Ain1.FindStringExact("None");
                                    this._programmaticChange = false;
                                }
                                if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == this.m_sensor_array["AIN2"] && m_sensor_array["AIN1"] != "Hot Wire Wind Speed" && m_sensor_status["AIN1"] == m_sensor_status["AIN2"])
                                {
                                    m_sensor_status["AIN2"] = false;
                                }
                                num = this.CheckNumofBytesLeft();
                                label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
                                return;
                            }
                        }
                        break;
                }
            }
            // Final refresh for a null selection and for every case that ends with a break. The
            // parameterless overload runs after all the dictionary changes above.
            num = this.CheckNumofBytesLeft();
            label_bytes.Text = string.Format("Number of Bytes Left: {0}", num);
        }
    }
}
