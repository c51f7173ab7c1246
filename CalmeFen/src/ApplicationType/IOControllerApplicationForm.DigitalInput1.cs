/*
 * Handles a change of the DIN1 selector by updating two maps keyed by channel name: one holds the
 * sensor name assigned to DIN1 or DIN2, the other a true/false flag per channel. The label then
 * shows the bytes-left count. A first space count blocks any real sensor when it is negative. A
 * second count, which is passed both maps and the DIN1 key, gates each sensor branch at 5 or 10.
 * When DIN2 already holds the same sensor, DIN1 can take it with a flag different from DIN2's;
 * otherwise DIN1 gets its own settings and a true flag. Each rejection shows an error and puts the
 * combo back to the stored name or "None" under _programmaticChange, leaving the stored sensor
 * names as they were.
 */
using CalmeFen.Messages;
using CalmeFen.MessageBox;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CalmeFen.ApplicationType
{
    public partial class IOControllerApplicationForm : Form
    {
        /// <summary>
        /// Runs on each selection change of the DIN1 combo, including changes made by code. The
        /// channel written is always "DIN1", and the only other channel checked for sharing is
        /// "DIN2". Both m_sensor_array and m_sensor_status are read and written here, and both are
        /// passed to CheckNumofBytesLeft.
        /// </summary>
        private void comboBox_Din1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Code that resets the combo sets _programmaticChange around the change. That stops the reset from
            // firing this handler again and reopening dialogs or popups.
            if (_programmaticChange == true)
            {
                return;
            }
            // Before the new choice is handled, a pair where DIN1 and DIN2 name the same sensor
            // with opposite flags is normalised: DIN2 gets true and DIN1 false. The Generic DIN
            // and Switch share tests below look for DIN2's flag being true, so this step lets an
            // existing share be matched again. The flag reads here assume that a channel with a
            // sensor name also has a flag.
            if (comboBox_Din1.SelectedItem != null && m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && m_sensor_status["DIN1"] == !m_sensor_status["DIN2"])
            {
                m_sensor_status["DIN2"] = true;
                m_sensor_status["DIN1"] = false;
            }
            // num is reused three times. It holds first the overall count, then the count for DIN1
            // that the branches test, and finally the overall count shown in the label.
            int num = 0;
            // "None" skips this check, so DIN1 can still be cleared when the count is already
            // below zero.
            if (comboBox_Din1.SelectedItem != null && comboBox_Din1.SelectedItem.ToString() != "None")
            {
                // The parameterless count is taken before this selection changes either map. A
                // result below zero rejects every sensor choice, whatever its own size.
                num = CheckNumofBytesLeft();
                if (num < 0)
                {
                    PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                    // If DIN1 already had a sensor, the combo goes back to that name; otherwise it
                    // falls back to "None". Neither map is changed, so both still describe the
                    // earlier choice.
                    if (m_sensor_array.ContainsKey("DIN1"))
                    {
                        _programmaticChange = true;
                        // Setting Text restores the previous sensor name. Because _programmaticChange is set,
                        // the handler does not run again for this change.
                        comboBox_Din1.Text = m_sensor_array["DIN1"];
                        _programmaticChange = false;
                        return;
                    }
                    // If the combo has no "None" item, FindStringExact returns -1, which clears
                    // the selection instead.
                    _programmaticChange = true;
                    comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                    _programmaticChange = false;
                    return;
                }
                // Only reached for a real sensor when the overall count is zero or more. The label
                // is written again at the end with a fresh count.
                label_bytes.Text = $"Number of Bytes Left: {num}";
            }

            // SelectedItem is null when nothing is selected, for example after SelectedIndex was
            // set to -1. In that case no branch runs and only the label is refreshed.
            if (comboBox_Din1.SelectedItem != null)
            {
                // This overload is given both maps and the key "DIN1", and each branch compares
                // its result with a limit: 5 for Generic DIN and Switch, 10 for the anemometer and
                // the rain gauge. For example, a result of 7 accepts Generic DIN or Switch but
                // rejects the other two, unless DIN1 takes over DIN2's existing setting.
                num = CheckNumofBytesLeft(m_sensor_array, m_sensor_status, "DIN1");
                switch (comboBox_Din1.SelectedItem.ToString())
                {
                    // Clearing DIN1 deletes its entries from both maps instead of storing "None".
                    // Later ContainsKey("DIN1") tests therefore see the channel as empty.
                    case "None":
                        // When DIN2 holds the same sensor, DIN1's entries are removed and DIN2's
                        // flag is forced to true. The remaining channel then has the same true
                        // flag that a channel set up alone gets.
                        if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"])
                        {
                            if (m_sensor_array.ContainsKey("DIN1"))
                            {
                                if (m_sensor_status.ContainsKey("DIN1"))
                                {
                                    m_sensor_status.Remove("DIN1");
                                }

                                if (m_sensor_array.ContainsKey("DIN1"))
                                {

                                    m_sensor_array.Remove("DIN1");
                                }
                            }
                            m_sensor_status["DIN2"] = true;
                        }
                        else if (m_sensor_array.ContainsKey("DIN1"))
                        {
                            if (m_sensor_status.ContainsKey("DIN1"))
                            {
                                m_sensor_status.Remove("DIN1");
                            }

                            if (m_sensor_array.ContainsKey("DIN1"))
                            {

                                m_sensor_array.Remove("DIN1");
                            }
                        }
                        break;
                    // Generic DIN has no settings dialog; only the chan value of m_generic_din0 is
                    // set.
                    case "Generic DIN":
                        // Sharing applies only when DIN2 already holds Generic DIN with a true
                        // flag. DIN1 then takes the name with a false flag and no space check. For
                        // example, DIN2 = ("Generic DIN", true) gives DIN1 = ("Generic DIN",
                        // false). If DIN2's flag is false, the choice goes to the count test
                        // instead.
                        if (m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN2"] == "Generic DIN" && m_sensor_status["DIN2"] == true)
                        {
                            m_generic_din0.chan = 1;
                            if (m_sensor_array.ContainsKey("DIN1"))
                            {
                                m_sensor_array["DIN1"] = "Generic DIN";
                            }
                            else
                            {
                                m_sensor_array.Add("DIN1", "Generic DIN");
                            }

                            if (m_sensor_status.ContainsKey("DIN1"))
                            {
                                m_sensor_status["DIN1"] = false;
                            }
                            else
                            {
                                m_sensor_status.Add("DIN1", false);
                            }
                        }
                        else if (num >= 5)
                        {
                            m_generic_din0.chan = 1;
                            if (m_sensor_array.ContainsKey("DIN1"))
                            {
                                m_sensor_array["DIN1"] = "Generic DIN";
                            }
                            else
                            {
                                m_sensor_array.Add("DIN1", "Generic DIN");
                            }

                            if (m_sensor_status.ContainsKey("DIN1"))
                            {
                                m_sensor_status["DIN1"] = true;
                            }
                            else
                            {
                                m_sensor_status.Add("DIN1", true);
                            }
                        }
                        else
                        {
                            // There is too little space: the combo is rolled back to DIN1's stored
                            // name or "None", and neither map gets a new sensor name.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("DIN1"))
                            {
                                _programmaticChange = true;
                                comboBox_Din1.Text = m_sensor_array["DIN1"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                _programmaticChange = false;
                            }

                            // After the rollback, if both channels name the same sensor with equal
                            // flags, DIN2's flag is cleared so the pair differs again. For
                            // example, ("Generic DIN", true) on both gives DIN2 = false.
                            if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
                            {
                                m_sensor_status["DIN2"] = false;
                            }

                            // The label is refreshed here because the return skips the shared
                            // refresh at the end.
                            num = CheckNumofBytesLeft();
                            label_bytes.Text = $"Number of Bytes Left: {num}";
                            return;
                        }
                        break;
                    // The anemometer has a settings dialog, so sharing is offered through a
                    // confirmation rather than applied silently. DIN2's flag is not tested in this
                    // branch.
                    case "Wind Speed Cup Anemometer":
                        if (m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN2"] == "Wind Speed Cup Anemometer")
                        {
                            // OK reuses DIN2's anemometer settings for DIN1 with no space check.
                            // Abort falls through to the else-if below, so turning down the share
                            // leads to separate settings when the count allows.
                            if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SAME_SETTING_AS_CHAN2, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                            {
                                // The chan0 field, used for DIN1, takes the chan1 field, used for
                                // DIN2. Its chan is then set to 1, the value that every DIN1
                                // branch here writes.
                                m_wind_speed_cup_chan0 = m_wind_speed_cup_chan1;
                                m_wind_speed_cup_chan0.chan = 1;
                                if (m_sensor_array.ContainsKey("DIN1"))
                                {
                                    m_sensor_array["DIN1"] = "Wind Speed Cup Anemometer";
                                }
                                else
                                {
                                    m_sensor_array.Add("DIN1", "Wind Speed Cup Anemometer");
                                }

                                if (m_sensor_status.ContainsKey("DIN1"))
                                {
                                    // The flag is the inverse of DIN2's, so exactly one of the two
                                    // entries that share a sensor is true. DIN2 must already have
                                    // a flag, because it is read directly.
                                    m_sensor_status["DIN1"] = !m_sensor_status["DIN2"];
                                }
                                else
                                {
                                    m_sensor_status.Add("DIN1", !m_sensor_status["DIN2"]);
                                }
                            }
                            else if (num >= 10)
                            {
                                // The dialog starts from DIN1's current anemometer settings, and
                                // the using block disposes it after it closes.
                                using (WindSpeedCupSensorForm windSpeedCupSensorForm = new WindSpeedCupSensorForm(m_wind_speed_cup_chan0))
                                {
                                    // Only OK commits. The dialog's m_wind_speed_cup replaces
                                    // DIN1's settings, chan is set to 1, and DIN1 is recorded with
                                    // a true flag.
                                    if (windSpeedCupSensorForm.ShowDialog() == DialogResult.OK)
                                    {
                                        m_wind_speed_cup_chan0 = windSpeedCupSensorForm.m_wind_speed_cup;
                                        m_wind_speed_cup_chan0.chan = 1;
                                        if (m_sensor_array.ContainsKey("DIN1"))
                                        {
                                            m_sensor_array["DIN1"] = "Wind Speed Cup Anemometer";
                                        }
                                        else
                                        {
                                            m_sensor_array.Add("DIN1", "Wind Speed Cup Anemometer");
                                        }

                                        if (m_sensor_status.ContainsKey("DIN1"))
                                        {
                                            m_sensor_status["DIN1"] = true;
                                        }
                                        else
                                        {
                                            m_sensor_status.Add("DIN1", true);
                                        }
                                    }
                                    else
                                    {
                                        // Cancelling the dialog rolls the combo back to DIN1's
                                        // stored name or "None". Neither map was written, so the
                                        // combo and the maps agree again. This path has no return,
                                        // so the label refresh at the end still runs.
                                        if (m_sensor_array.ContainsKey("DIN1"))
                                        {
                                            _programmaticChange = true;
                                            comboBox_Din1.Text = m_sensor_array["DIN1"];
                                            _programmaticChange = false;
                                        }
                                        else
                                        {
                                            _programmaticChange = true;
                                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                            _programmaticChange = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The share was turned down and the count is below 10, so the
                                // error and rollback follow the same pattern as the other
                                // rejections.
                                PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                if (m_sensor_array.ContainsKey("DIN1"))
                                {
                                    _programmaticChange = true;
                                    comboBox_Din1.Text = m_sensor_array["DIN1"];
                                    _programmaticChange = false;
                                }
                                else
                                {
                                    _programmaticChange = true;
                                    comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                    _programmaticChange = false;
                                }

                                // This is the same tie rule as in the Generic DIN branch: equal
                                // sensor and equal flags leave DIN2 false.
                                if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
                                {
                                    m_sensor_status["DIN2"] = false;
                                }

                                // The label is refreshed here because this path returns early.
                                num = CheckNumofBytesLeft();
                                label_bytes.Text = $"Number of Bytes Left: {num}";
                                return;
                            }
                        }
                        else if (num >= 10)
                        {
                            // The dialog flow matches the path where the share was turned down: it
                            // starts from DIN1's settings and commits only on OK.
                            using (WindSpeedCupSensorForm windSpeedCupSensorForm2 = new WindSpeedCupSensorForm(m_wind_speed_cup_chan0))
                            {
                                if (windSpeedCupSensorForm2.ShowDialog() == DialogResult.OK)
                                {
                                    m_wind_speed_cup_chan0 = windSpeedCupSensorForm2.m_wind_speed_cup;
                                    m_wind_speed_cup_chan0.chan = 1;
                                    if (m_sensor_array.ContainsKey("DIN1"))
                                    {
                                        m_sensor_array["DIN1"] = "Wind Speed Cup Anemometer";
                                    }
                                    else
                                    {
                                        m_sensor_array.Add("DIN1", "Wind Speed Cup Anemometer");
                                    }

                                    if (m_sensor_status.ContainsKey("DIN1"))
                                    {
                                        m_sensor_status["DIN1"] = true;
                                    }
                                    else
                                    {
                                        m_sensor_status.Add("DIN1", true);
                                    }
                                }
                                else
                                {
                                    // Cancel brings back the earlier selection without changing
                                    // either map.
                                    if (m_sensor_array.ContainsKey("DIN1"))
                                    {
                                        _programmaticChange = true;
                                        comboBox_Din1.Text = m_sensor_array["DIN1"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        _programmaticChange = true;
                                        comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                        _programmaticChange = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // No share is possible and the count is below 10, so the choice is
                            // rejected and rolled back.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("DIN1"))
                            {
                                _programmaticChange = true;
                                comboBox_Din1.Text = m_sensor_array["DIN1"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                _programmaticChange = false;
                            }

                            // Equal sensor and equal flags on both channels leave DIN2's flag
                            // false, as in the other rejections.
                            if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
                            {
                                m_sensor_status["DIN2"] = false;
                            }

                            num = CheckNumofBytesLeft();
                            label_bytes.Text = $"Number of Bytes Left: {num}";
                            return;
                        }

                        break;
                    // Rain Gauge follows the anemometer branch step for step, using
                    // RainBucketSensorForm and the m_rain_bucket fields.
                    case "Rain Gauge":
                        if (m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN2"] == "Rain Gauge")
                        {
                            // The confirmation is offered whenever DIN2 already has a rain gauge,
                            // whatever DIN2's flag. Abort leads to the count test for separate
                            // settings.
                            if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SAME_SETTING_AS_CHAN2, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                            {
                                // DIN2's rain bucket settings are taken over for DIN1 and given
                                // chan 1, with no space check.
                                m_rain_bucket_chan0 = m_rain_bucket_chan1;
                                m_rain_bucket_chan0.chan = 1;
                                if (m_sensor_array.ContainsKey("DIN1"))
                                {
                                    m_sensor_array["DIN1"] = "Rain Gauge";
                                }
                                else
                                {
                                    m_sensor_array.Add("DIN1", "Rain Gauge");
                                }

                                if (m_sensor_status.ContainsKey("DIN1"))
                                {
                                    // The inverse flag again leaves one entry of the shared pair
                                    // true and the other false.
                                    m_sensor_status["DIN1"] = !m_sensor_status["DIN2"];
                                }
                                else
                                {
                                    m_sensor_status.Add("DIN1", !m_sensor_status["DIN2"]);
                                }
                            }
                            else if (num >= 10)
                            {
                                // The dialog starts from DIN1's current rain bucket settings and
                                // is disposed when the using block ends.
                                using (RainBucketSensorForm rainBucketSensorForm = new RainBucketSensorForm(m_rain_bucket_chan0))
                                {
                                    // On OK, the dialog's m_rain_bucket becomes DIN1's settings
                                    // with chan 1 and a true flag.
                                    if (rainBucketSensorForm.ShowDialog() == DialogResult.OK)
                                    {
                                        m_rain_bucket_chan0 = rainBucketSensorForm.m_rain_bucket;
                                        m_rain_bucket_chan0.chan = 1;
                                        if (m_sensor_array.ContainsKey("DIN1"))
                                        {
                                            m_sensor_array["DIN1"] = "Rain Gauge";
                                        }
                                        else
                                        {
                                            m_sensor_array.Add("DIN1", "Rain Gauge");
                                        }

                                        if (m_sensor_status.ContainsKey("DIN1"))
                                        {
                                            m_sensor_status["DIN1"] = true;
                                        }
                                        else
                                        {
                                            m_sensor_status.Add("DIN1", true);
                                        }
                                    }
                                    else
                                    {
                                        // Cancel restores the combo only; the maps keep their
                                        // earlier contents and the method goes on to the final
                                        // label refresh.
                                        if (m_sensor_array.ContainsKey("DIN1"))
                                        {
                                            _programmaticChange = true;
                                            comboBox_Din1.Text = m_sensor_array["DIN1"];
                                            _programmaticChange = false;

                                        }
                                        else
                                        {
                                            _programmaticChange = true;
                                            comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                            _programmaticChange = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The share was turned down and the count is below 10, so the
                                // choice is rejected with the usual rollback.
                                PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                if (m_sensor_array.ContainsKey("DIN1"))
                                {
                                    _programmaticChange = true;
                                    comboBox_Din1.Text = m_sensor_array["DIN1"];
                                    _programmaticChange = false;

                                }
                                else
                                {
                                    _programmaticChange = true;
                                    comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                    _programmaticChange = false;
                                }
                                // A tie in sensor and flag clears DIN2's flag.
                                if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
                                {
                                    m_sensor_status["DIN2"] = false;
                                }

                                // The early return below skips the shared refresh, so the label is
                                // updated here.
                                num = CheckNumofBytesLeft();
                                label_bytes.Text = $"Number of Bytes Left: {num}";
                                return;
                            }
                        }
                        else if (num >= 10)
                        {
                            // The flow is the same as the shared-path dialog: it starts from
                            // DIN1's settings and only OK writes to the maps.
                            using (RainBucketSensorForm rainBucketSensorForm2 = new RainBucketSensorForm(m_rain_bucket_chan0))
                            {
                                if (rainBucketSensorForm2.ShowDialog() == DialogResult.OK)
                                {
                                    m_rain_bucket_chan0 = rainBucketSensorForm2.m_rain_bucket;
                                    m_rain_bucket_chan0.chan = 1;
                                    if (m_sensor_array.ContainsKey("DIN1"))
                                    {
                                        m_sensor_array["DIN1"] = "Rain Gauge";
                                    }
                                    else
                                    {
                                        m_sensor_array.Add("DIN1", "Rain Gauge");
                                    }

                                    if (m_sensor_status.ContainsKey("DIN1"))
                                    {
                                        m_sensor_status["DIN1"] = true;
                                    }
                                    else
                                    {
                                        m_sensor_status.Add("DIN1", true);
                                    }
                                }
                                else
                                {
                                    // The dialog was cancelled, so the combo goes back to the
                                    // stored name or "None" without changing either map.
                                    if (m_sensor_array.ContainsKey("DIN1"))
                                    {
                                        _programmaticChange = true;
                                        comboBox_Din1.Text = m_sensor_array["DIN1"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        _programmaticChange = true;
                                        comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                        _programmaticChange = false;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // The count is too low for a rain gauge of its own, so the choice is
                            // rejected and rolled back.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("DIN1"))
                            {
                                _programmaticChange = true;
                                comboBox_Din1.Text = m_sensor_array["DIN1"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                _programmaticChange = false;
                            }

                            // A tie in sensor and flag clears DIN2's flag before the label
                            // refresh.
                            if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
                            {
                                m_sensor_status["DIN2"] = false;
                            }

                            num = CheckNumofBytesLeft();
                            label_bytes.Text = $"Number of Bytes Left: {num}";
                            return;
                        }

                        break;
                    // Switch follows the Generic DIN pattern: there is no dialog, and only the
                    // chan of m_generic_switch0 is set.
                    case "Switch":
                        // Sharing applies only when DIN2 is a Switch with a true flag. DIN1 then
                        // gets a false flag and no count is checked.
                        if (m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN2"] == "Switch" && m_sensor_status["DIN2"] == true)
                        {
                            m_generic_switch0.chan = 1;
                            if (m_sensor_array.ContainsKey("DIN1"))
                            {
                                m_sensor_array["DIN1"] = "Switch";
                            }
                            else
                            {
                                m_sensor_array.Add("DIN1", "Switch");
                            }

                            if (m_sensor_status.ContainsKey("DIN1"))
                            {
                                m_sensor_status["DIN1"] = false;
                            }
                            else
                            {
                                m_sensor_status.Add("DIN1", false);
                            }
                        }
                        else if (num >= 5)
                        {
                            m_generic_switch0.chan = 1;
                            if (m_sensor_array.ContainsKey("DIN1"))
                            {
                                m_sensor_array["DIN1"] = "Switch";
                            }
                            else
                            {
                                m_sensor_array.Add("DIN1", "Switch");
                            }

                            if (m_sensor_status.ContainsKey("DIN1"))
                            {
                                m_sensor_status["DIN1"] = true;
                            }
                            else
                            {
                                m_sensor_status.Add("DIN1", true);
                            }
                        }
                        else
                        {
                            // The count is below 5, so the choice is rejected and the combo is
                            // rolled back to the stored name or "None".
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("DIN1"))
                            {
                                _programmaticChange = true;
                                comboBox_Din1.Text = m_sensor_array["DIN1"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Din1.SelectedIndex = comboBox_Din1.FindStringExact("None");
                                _programmaticChange = false;
                            }

                            // A tie in sensor and flag clears DIN2's flag, as in the other
                            // branches.
                            if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
                            {
                                m_sensor_status["DIN2"] = false;
                            }

                            num = CheckNumofBytesLeft();
                            label_bytes.Text = $"Number of Bytes Left: {num}";
                            return;
                        }

                        break;
                    // Any other item leaves both maps unchanged; only the label below is
                    // refreshed.
                    default:
                        break;
                }
            }

            // Each path without an early return ends here. These include a committed sensor, a
            // cancelled dialog and "None", so the label shows the overall count after any change
            // to the maps.
            num = CheckNumofBytesLeft();
            label_bytes.Text = $"Number of Bytes Left: {num}";
        }
    }
}
