/*
 * Handles a new mode picked for the second analog output by recording the mode name and a
 * true/false flag in the form's two dictionaries, m_sensor_array and m_sensor_status, under
 * "AOUT2" and, for shared modes, under "AOUT1" too. Before a mode is accepted, the result of
 * CheckNumofBytesLeft is compared with a minimum for that mode. Confirmation is asked when channel
 * 1's setting would be copied or replaced, and the matching settings dialog is opened. On a
 * refusal, cancel or shortage, the combo box is put back to the stored mode with
 * _programmaticChange raised, and the bytes-left label is refreshed before the handler ends.
 */
using CalmeFen.Messages;
using CalmeFen.MessageBox;
using LDSBuslib.Misc;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

namespace CalmeFen.ApplicationType
{
    public partial class IOControllerApplicationForm : Form
    {
        /// <summary>
        /// The handler runs in four stages. It first normalizes the flags when both channels share
        /// a mode, then undoes a combined Tunable White + Dimmer pairing if the user leaves it,
        /// then checks the overall byte budget, and finally applies the chosen mode in the switch.
        /// Several stages can return early after restoring the combo box. Once m_sensor_array holds
        /// a key, m_sensor_status is indexed directly, so a key present in one dictionary but
        /// missing from the other would throw KeyNotFoundException.
        /// </summary>
        private void comboBox_Aout2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // _programmaticChange is raised around every programmatic change to the combo boxes, so a value
            // written back by this handler returns here at once instead of re-running the checks
            // and popups.
            if (_programmaticChange)
                return;

            // This runs when both channels hold the same mode with complementary flags and the new
            // pick is not the combined mode. The flags are reset so that channel 1 holds true and
            // channel 2 holds false before channel 2 changes. For example, if both are "0-10V
            // Dimmer" with flags false/true, picking "Generic AOUT" first turns the flags into
            // true/false.
            if (comboBox_Aout2.SelectedItem != null && comboBox_Aout2.SelectedItem.ToString() != "Tunable White + Dimmer" && 
                m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"]
                && m_sensor_status["AOUT2"] == !m_sensor_status["AOUT1"])
            {
                m_sensor_status["AOUT1"] = true;
                m_sensor_status["AOUT2"] = false;
            }

            // Leaving the combined Tunable White + Dimmer mode needs confirmation because that
            // mode is stored under both keys. The stored mode is compared with the new pick, so
            // selecting the combined mode again does not reach this prompt.
            if (comboBox_Aout2.SelectedItem != null && m_sensor_array.ContainsKey("AOUT2") &&
                m_sensor_array["AOUT2"] == "Tunable White + Dimmer" && comboBox_Aout2.SelectedItem.ToString() != "Tunable White + Dimmer")
            {
                // On Ok, both keys are dropped from both dictionaries, channel 1's combo box is
                // set to None, and the handler goes on to set up the new pick for channel 2.
                if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHANGE_TUNABLE_WHITLE_DIMMER_SETTING, PopupMessage.MessageBoxButtons.OkAbort,
                PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                {
                    if (m_sensor_array.ContainsKey("AOUT1"))
                        m_sensor_array.Remove("AOUT1");

                    if (m_sensor_status.ContainsKey("AOUT1"))
                        m_sensor_status.Remove("AOUT1");

                    if (m_sensor_array.ContainsKey("AOUT2"))
                        m_sensor_array.Remove("AOUT2");

                    if (m_sensor_status.ContainsKey("AOUT2"))
                        m_sensor_status.Remove("AOUT2");

                    // AOUT1 has just been removed, so the "None" branch is taken. If the list had
                    // no "None" item, FindStringExact would return -1 and the selection would be
                    // cleared.
                    if (m_sensor_array.ContainsKey("AOUT1"))
                    { _programmaticChange = true; comboBox_Aout1.Text = m_sensor_array["AOUT1"]; _programmaticChange = false; }
                    else
                    { _programmaticChange = true; comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None"); _programmaticChange = false; }
                }
                else
                {
                    // Abort restores channel 2's combo box to the stored combined mode and returns
                    // before the byte check or any switch case runs. The flag reset in the first
                    // block is left in place.
                    if (m_sensor_array.ContainsKey("AOUT2"))
                    { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                    else
                    { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                    return;
                }
            }

            int bytes_left = 0;

            // The overall budget is checked only for a real mode. Picking "None" skips the check,
            // so channel 2 can be cleared even while the figure is negative.
            if (comboBox_Aout2.SelectedItem != null && comboBox_Aout2.SelectedItem.ToString() != "None")
            {
                bytes_left = CheckNumofBytesLeft();

                // A result below zero is refused. For example, -3 shows the error, restores the
                // combo box and returns before the switch, so no entry is written for the new
                // pick.
                if (bytes_left < 0)
                {
                    PopupMessage.Show("Error",
                        LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE,
                        PopupMessage.MessageBoxButtons.Ok,
                        PopupMessage.MessageBoxIcons.Error);

                    if (m_sensor_array.ContainsKey("AOUT2"))
                    { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                    else
                    { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                    return;
                }

                // The label shows this figure only until one of the later recomputations
                // overwrites it.
                label_bytes.Text = string.Format("Number of Bytes Left: {0}", bytes_left);
            }

            if (comboBox_Aout2.SelectedItem != null)
            {
                // This overload receives both dictionaries and the key "AOUT2". Its result is what
                // the per-mode minimums below are compared with: 5, 48, 50 and 54. The
                // combined-mode case does not use it and recomputes after removing entries.
                bytes_left = CheckNumofBytesLeft(m_sensor_array, m_sensor_status, "AOUT2");
                // Each case writes its mode under "AOUT2" only after its checks and dialog
                // succeed. The shortage paths return early and so skip the refresh after the
                // switch, which is why they update the label themselves.
                switch (comboBox_Aout2.SelectedItem.ToString())
                {
                    case "None":
                        // When both channels held the same mode, channel 2's entries are removed
                        // and channel 1's flag is set to true, so the remaining channel is the one
                        // flagged true. Otherwise channel 2's entries are simply removed. If there
                        // is no "AOUT2" entry, nothing changes.
                        if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"])
                        {
                            if (m_sensor_array.ContainsKey("AOUT2"))
                            {
                                if (m_sensor_status.ContainsKey("AOUT2"))
                                    m_sensor_status.Remove("AOUT2");

                                if (m_sensor_array.ContainsKey("AOUT2"))
                                    m_sensor_array.Remove("AOUT2");
                            }

                            m_sensor_status["AOUT1"] = true;
                        }
                        else if (m_sensor_array.ContainsKey("AOUT2"))
                        {
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status.Remove("AOUT2");

                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array.Remove("AOUT2");
                        }
                        break;
                    case "Generic AOUT":
                        // If channel 1 already runs Generic AOUT with its flag true, channel 2
                        // joins it with flag false and no byte check is made. Otherwise channel 2
                        // needs at least 5 bytes left and gets the flag true.
                        if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array["AOUT1"] == "Generic AOUT" && m_sensor_status["AOUT1"])
                        {
                            // Both branches set chan on the same m_generic_aout1 object to 0x02;
                            // this handler has no separate generic object for channel 2.
                            m_generic_aout1.chan = 0x02;

                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = false;
                            else
                                m_sensor_status.Add("AOUT2", false);

                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "Generic AOUT";
                            else
                                m_sensor_array.Add("AOUT2", "Generic AOUT");
                        }
                        else
                        {
                            // For example, a bytes_left of 4 is below the minimum of 5 and goes to
                            // the error path. A value of 5 or more sets chan, flags channel 2 true
                            // and stores the mode.
                            if (bytes_left >= 5)
                            {
                                m_generic_aout1.chan = 0x02;

                                if (m_sensor_status.ContainsKey("AOUT2"))
                                    m_sensor_status["AOUT2"] = true;
                                else
                                    m_sensor_status.Add("AOUT2", true);

                                if (m_sensor_array.ContainsKey("AOUT2"))
                                    m_sensor_array["AOUT2"] = "Generic AOUT";
                                else
                                    m_sensor_array.Add("AOUT2", "Generic AOUT");
                            }
                            else
                            {
                                // On a shortage, the error is shown and the combo box goes back to
                                // what channel 2 had stored, or to None if it had nothing.
                                PopupMessage.Show("Error",
                                    LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE,
                                    PopupMessage.MessageBoxButtons.Ok,
                                    PopupMessage.MessageBoxIcons.Error);

                                if (m_sensor_array.ContainsKey("AOUT2"))
                                { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                else
                                { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }

                                // After the revert, if both channels are left on the same mode
                                // with equal flags, channel 1's flag is cleared so that the two
                                // flags differ. For example, true/true becomes false/true.
                                if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"]
                                    && m_sensor_status["AOUT2"] == m_sensor_status["AOUT1"])
                                {
                                    m_sensor_status["AOUT1"] = false;
                                }

                                // This early return bypasses the refresh after the switch, so the
                                // label is updated here.
                                bytes_left = CheckNumofBytesLeft();
                                label_bytes.Text = string.Format("Number of Bytes Left: {0}", bytes_left);
                                return;
                            }
                        }
                        break;
                    case "0-10V Dimmer":
                        // The confirmation appears only when channel 1 already uses 0-10V Dimmer,
                        // because && stops before PopupMessage.Show otherwise. Answering Abort
                        // falls into the else branch, and channel 2 is then configured on its own
                        // through the dialog.
                        if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array["AOUT1"] == "0-10V Dimmer" &&
                            PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SAME_SETTING_AS_CHAN1, PopupMessage.MessageBoxButtons.OkAbort,
                            PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                        {
                            // Ok takes channel 1's settings from m_dimmer_0to10v_chan0 into the
                            // channel 2 field and then sets chan to 0x02; no byte check is made on
                            // this path.
                            m_dimmer_0to10v_chan1 = m_dimmer_0to10v_chan0;
                            m_dimmer_0to10v_chan1.chan = 0x02;

                            // Channel 2's flag is set to the opposite of channel 1's, so exactly
                            // one of the pair is true. For example, AOUT1 true gives AOUT2 false.
                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = !m_sensor_status["AOUT1"];
                            else
                                m_sensor_status.Add("AOUT2", !m_sensor_status["AOUT1"]);

                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "0-10V Dimmer";
                            else
                                m_sensor_array.Add("AOUT2", "0-10V Dimmer");
                        }
                        else
                        {
                            // Configuring this mode separately needs at least 48 bytes left; a
                            // value of 47 goes to the error path.
                            if (bytes_left >= 48)
                            {
                                // The dialog starts from channel 2's current settings. The edited
                                // value is read from the form's m_dimmer_0to10v field inside the
                                // using block, before the form is disposed.
                                using (Dimmer0VTO10VSensorForm dimmer0VTO10VSensorForm = new Dimmer0VTO10VSensorForm(m_dimmer_0to10v_chan1))
                                {
                                    if (dimmer0VTO10VSensorForm.ShowDialog() == DialogResult.OK)
                                    {
                                        m_dimmer_0to10v_chan1 = dimmer0VTO10VSensorForm.m_dimmer_0to10v;
                                        // chan is set to 0x02 after the dialog, so any chan value
                                        // the dialog returned is overwritten.
                                        m_dimmer_0to10v_chan1.chan = 0x02;

                                        if (m_sensor_status.ContainsKey("AOUT2"))
                                            m_sensor_status["AOUT2"] = true;
                                        else
                                            m_sensor_status.Add("AOUT2", true);

                                        if (m_sensor_array.ContainsKey("AOUT2"))
                                            m_sensor_array["AOUT2"] = "0-10V Dimmer";
                                        else
                                            m_sensor_array.Add("AOUT2", "0-10V Dimmer");
                                    }
                                    else
                                    {
                                        // Cancel leaves both dictionaries untouched and only puts
                                        // the combo box back.
                                        if (m_sensor_array.ContainsKey("AOUT2"))
                                        { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                        else
                                        { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                                    }
                                }
                            }
                            else
                            {
                                PopupMessage.Show("Error",
                                    LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE,
                                    PopupMessage.MessageBoxButtons.Ok,
                                    PopupMessage.MessageBoxIcons.Error);

                                if (m_sensor_array.ContainsKey("AOUT2"))
                                { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                else
                                { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }

                                // The same flag rule as in the Generic AOUT shortage path applies:
                                // equal flags on a shared mode clear channel 1's flag.
                                if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"]
                                && m_sensor_status["AOUT2"] == m_sensor_status["AOUT1"])
                                {
                                    m_sensor_status["AOUT1"] = false;
                                }

                                // The label is refreshed here because this path returns before the
                                // refresh after the switch.
                                bytes_left = CheckNumofBytesLeft();
                                label_bytes.Text = string.Format("Number of Bytes Left: {0}", bytes_left);
                                return;
                            }
                        }
                        break;
                    case "1-10V Dimmer":
                        // This follows the same flow as 0-10V Dimmer, with m_dimmer_1to10v_chan0
                        // as the copy source.
                        if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array["AOUT1"] == "1-10V Dimmer" &&
                            PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SAME_SETTING_AS_CHAN1, PopupMessage.MessageBoxButtons.OkAbort,
                            PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                        {
                            // As in the other dimmer case, copying is followed by setting chan to
                            // 0x02 on the channel 2 field.
                            m_dimmer_1to10v_chan1 = m_dimmer_1to10v_chan0;
                            m_dimmer_1to10v_chan1.chan = 0x02;

                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = !m_sensor_status["AOUT1"];
                            else
                                m_sensor_status.Add("AOUT2", !m_sensor_status["AOUT1"]);

                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "1-10V Dimmer";
                            else
                                m_sensor_array.Add("AOUT2", "1-10V Dimmer");
                        }
                        else
                        {
                            // This mode needs 50 bytes; for example, a bytes_left of 49 is refused
                            // and 50 opens the dialog.
                            if (bytes_left >= 50)
                            {
                                // The form takes channel 2's current settings and returns the
                                // edited ones in its m_dimmer_1to10v field.
                                using (Dimmer1VTO10VSensorForm dimmer1VTO10VSensorForm = new Dimmer1VTO10VSensorForm(m_dimmer_1to10v_chan1))
                                {
                                    if (dimmer1VTO10VSensorForm.ShowDialog() == DialogResult.OK)
                                    {
                                        m_dimmer_1to10v_chan1 = dimmer1VTO10VSensorForm.m_dimmer_1to10v;
                                        m_dimmer_1to10v_chan1.chan = 0x02;

                                        if (m_sensor_status.ContainsKey("AOUT2"))
                                            m_sensor_status["AOUT2"] = true;
                                        else
                                            m_sensor_status.Add("AOUT2", true);

                                        if (m_sensor_array.ContainsKey("AOUT2"))
                                            m_sensor_array["AOUT2"] = "1-10V Dimmer";
                                        else
                                            m_sensor_array.Add("AOUT2", "1-10V Dimmer");
                                    }
                                    else
                                    {
                                        if (m_sensor_array.ContainsKey("AOUT2"))
                                        { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                        else
                                        { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                                    }
                                }
                            }
                            else
                            {
                                PopupMessage.Show("Error",
                                    LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE,
                                    PopupMessage.MessageBoxButtons.Ok,
                                    PopupMessage.MessageBoxIcons.Error);

                                // On a shortage the combo box reverts, the flag rule is applied
                                // and the label is refreshed, then the handler returns.
                                if (m_sensor_array.ContainsKey("AOUT2"))
                                { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                else
                                { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }

                                if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"]
                                    && m_sensor_status["AOUT2"] == m_sensor_status["AOUT1"])
                                {
                                    m_sensor_status["AOUT1"] = false;
                                }

                                bytes_left = CheckNumofBytesLeft();
                                label_bytes.Text = string.Format("Number of Bytes Left: {0}", bytes_left);
                                return;
                            }
                        }
                        break;
                    case "Tunable White":
                        // Tunable White follows the same pattern with a minimum of 54 bytes.
                        // Instead of assigning 0x02, it updates its chan field through
                        // Converter.Set with 1 and true.
                        if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array["AOUT1"] == "Tunable White" &&
                            PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SAME_SETTING_AS_CHAN1, PopupMessage.MessageBoxButtons.OkAbort,
                            PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                        {
                            m_tunable_white_chan1 = m_tunable_white_chan0;
                            // Converter.Set receives the chan field by ref, so the call acts on
                            // m_tunable_white_chan1 itself after the copy from channel 1.
                            Converter.Set(ref m_tunable_white_chan1.chan, 1, true);

                            if (m_sensor_status.ContainsKey("AOUT2"))
                                m_sensor_status["AOUT2"] = !m_sensor_status["AOUT1"];
                            else
                                m_sensor_status.Add("AOUT2", !m_sensor_status["AOUT1"]);

                            if (m_sensor_array.ContainsKey("AOUT2"))
                                m_sensor_array["AOUT2"] = "Tunable White";
                            else
                                m_sensor_array.Add("AOUT2", "Tunable White");
                        }
                        else
                        {
                            // A bytes_left of 53 or less shows the error; 54 or more opens the
                            // dialog.
                            if (bytes_left >= 54)
                            {
                                using (TunableWhiteSensorForm tunableWhiteSensorForm = new TunableWhiteSensorForm(m_tunable_white_chan1))
                                {
                                    if (tunableWhiteSensorForm.ShowDialog() == DialogResult.OK)
                                    {
                                        m_tunable_white_chan1 = tunableWhiteSensorForm.m_tunable_white;
                                        // The dialog's result gets the same Converter.Set call as
                                        // the copy path, so chan is set by this handler whatever
                                        // the dialog returned.
                                        Converter.Set(ref m_tunable_white_chan1.chan, 1, true);

                                        // On OK the mode name and a true flag are stored for
                                        // channel 2; the order of these two writes does not matter
                                        // here.
                                        if (m_sensor_array.ContainsKey("AOUT2"))
                                            m_sensor_array["AOUT2"] = "Tunable White";
                                        else
                                            m_sensor_array.Add("AOUT2", "Tunable White");

                                        if (m_sensor_status.ContainsKey("AOUT2"))
                                            m_sensor_status["AOUT2"] = true;
                                        else
                                            m_sensor_status.Add("AOUT2", true);
                                    }
                                    else
                                    {
                                        if (m_sensor_array.ContainsKey("AOUT2"))
                                        { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                        else
                                        { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                                    }
                                }
                            }
                            else
                            {
                                // The shortage path here is the same as in the other modes: error,
                                // revert, flag rule, label refresh and return.
                                PopupMessage.Show("Error",
                                    LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE,
                                    PopupMessage.MessageBoxButtons.Ok,
                                    PopupMessage.MessageBoxIcons.Error);

                                if (m_sensor_array.ContainsKey("AOUT2"))
                                { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                else
                                { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }

                                if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"]
                                && m_sensor_status["AOUT2"] == m_sensor_status["AOUT1"])
                                {
                                    m_sensor_status["AOUT1"] = false;
                                }

                                bytes_left = CheckNumofBytesLeft();
                                label_bytes.Text = string.Format("Number of Bytes Left: {0}", bytes_left);
                                return;
                            }
                        }
                        break;
                    case "Tunable White + Dimmer":
                        // The combined mode occupies both channels. It is stored as "Tunable White
                        // + Dimmer" under both keys, with AOUT1 flagged true and AOUT2 false, and
                        // its settings are kept in m_tunable_white_dimmer_chan0. The branches
                        // differ by what channel 1 held before: another mode, the combined mode
                        // already, or no entry.
                        if (m_sensor_array.ContainsKey("AOUT1"))
                        {
                            if (m_sensor_array["AOUT1"] != "Tunable White + Dimmer")
                            {
                                PopupMessage.MessageBoxResult popup_result;

                                // Replacing another mode on channel 1 needs confirmation. The
                                // message depends on whether channel 2 also has an entry that
                                // would be replaced.
                                if (m_sensor_array.ContainsKey("AOUT2"))
                                {
                                    popup_result = PopupMessage.Show("Confirmation", LDSMessages.LDSU_BOTH_CHAN_SETTING_CHANGE, PopupMessage.MessageBoxButtons.OkAbort,
                                    PopupMessage.MessageBoxIcons.Confirmation);
                                }
                                else
                                {
                                    popup_result = PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SETTING_CHANGE, PopupMessage.MessageBoxButtons.OkAbort,
                                    PopupMessage.MessageBoxIcons.Confirmation);
                                }


                                // The old entries are saved in locals and removed before the byte
                                // check, so the 98-byte minimum is tested without either channel's
                                // previous mode in the dictionaries. Each failure path below puts
                                // them back.
                                if (popup_result == PopupMessage.MessageBoxResult.Ok)
                                {
                                    bool aout1_bool = false;
                                    bool aout2_bool = false;
                                    string aout1_string = string.Empty;
                                    string aout2_string = string.Empty;
                                    bool aout2_exist = false;

                                    // The indexers expect "AOUT1" in both dictionaries; the
                                    // enclosing branch checked only m_sensor_array.
                                    aout1_bool = m_sensor_status["AOUT1"];
                                    aout1_string = m_sensor_array["AOUT1"];
                                    m_sensor_array.Remove("AOUT1");
                                    m_sensor_status.Remove("AOUT1");

                                    // aout2_exist records whether channel 2 had an entry, so that
                                    // a restore adds it back only when there was one.
                                    if (m_sensor_array.ContainsKey("AOUT2"))
                                    {
                                        aout2_exist = true;
                                        aout2_bool = m_sensor_status["AOUT2"];
                                        aout2_string = m_sensor_array["AOUT2"];
                                        m_sensor_array.Remove("AOUT2");
                                        m_sensor_status.Remove("AOUT2");
                                    }

                                    // This recomputation runs after both entries are out of the
                                    // dictionaries, and its figure is shown in the label before
                                    // the dialog opens.
                                    bytes_left = CheckNumofBytesLeft();
                                    label_bytes.Text = string.Format("Number of Bytes Left: {0}", bytes_left);


                                    // For example, 97 bytes left shows the error and restores the
                                    // entries, while 98 opens the dialog.
                                    if (bytes_left >= 98)
                                    {
                                        // The dialog is seeded with m_tunable_white_dimmer_chan0;
                                        // channel 2 has no separate combined-mode field.
                                        using (TunableWhiteDimmerSensorForm tunableWhiteDimmerSensorForm = new TunableWhiteDimmerSensorForm(m_tunable_white_dimmer_chan0))
                                        {
                                            if (tunableWhiteDimmerSensorForm.ShowDialog() == DialogResult.OK)
                                            {
                                                m_tunable_white_dimmer_chan0 = tunableWhiteDimmerSensorForm.m_tunable_white_dimmer;
                                                // Converter.Set is called with 0 and then with 1 on
                                                // the same chan field, whereas the single-channel
                                                // Tunable White case calls it with 1 only.
                                                Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 0, true);
                                                Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 1, true);

                                                // Both keys were removed above, so the Add branches
                                                // are the ones that run here.
                                                if (m_sensor_array.ContainsKey("AOUT1"))
                                                    m_sensor_array["AOUT1"] = "Tunable White + Dimmer";
                                                else
                                                    m_sensor_array.Add("AOUT1", "Tunable White + Dimmer");
                                                if (m_sensor_status.ContainsKey("AOUT1"))
                                                    m_sensor_status["AOUT1"] = true;
                                                else
                                                    m_sensor_status.Add("AOUT1", true);

                                                // Channel 2 receives the same mode name with flag
                                                // false. The check at the top of this handler looks
                                                // for this name under "AOUT2" to recognize a pairing
                                                // being left.
                                                if (m_sensor_array.ContainsKey("AOUT2"))
                                                    m_sensor_array["AOUT2"] = "Tunable White + Dimmer";
                                                else
                                                    m_sensor_array.Add("AOUT2", "Tunable White + Dimmer");
                                                if (m_sensor_status.ContainsKey("AOUT2"))
                                                    m_sensor_status["AOUT2"] = false;
                                                else
                                                    m_sensor_status.Add("AOUT2", false);


                                                // Channel 1's combo box is updated to show the
                                                // combined mode. _programmaticChange stops that change from
                                                // starting channel 1's own handler logic.
                                                _programmaticChange = true;
                                                comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                                _programmaticChange = false;
                                            }
                                            else
                                            {
                                                // Cancel restores the saved entries with Add. The
                                                // keys were removed above and nothing in this
                                                // handler re-adds them before this point, so Add
                                                // meets no duplicate key.
                                                if (aout2_exist)
                                                {
                                                    m_sensor_array.Add("AOUT2", aout2_string);
                                                    m_sensor_status.Add("AOUT2", aout2_bool);
                                                }

                                                m_sensor_array.Add("AOUT1", aout1_string);
                                                m_sensor_status.Add("AOUT1", aout1_bool);

                                                // Channel 2's combo box then goes back to the
                                                // restored mode, or to None if channel 2 had no
                                                // entry.
                                                if (m_sensor_array.ContainsKey("AOUT2"))
                                                { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                                else
                                                { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A shortage restores both saved entries the same way and
                                        // reverts channel 2's combo box. The label keeps the
                                        // figure computed without the entries until the refresh
                                        // after this branch.
                                        PopupMessage.Show("Error",
                                            LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE,
                                            PopupMessage.MessageBoxButtons.Ok,
                                            PopupMessage.MessageBoxIcons.Error);
                                        if (aout2_exist)
                                        {
                                            m_sensor_array.Add("AOUT2", aout2_string);
                                            m_sensor_status.Add("AOUT2", aout2_bool);
                                        }

                                        m_sensor_array.Add("AOUT1", aout1_string);
                                        m_sensor_status.Add("AOUT1", aout1_bool);

                                        if (m_sensor_array.ContainsKey("AOUT2"))
                                        { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                        else
                                        { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                                    }
                                }
                                else
                                {
                                    // Abort on the confirmation leaves the dictionaries unchanged
                                    // and only reverts the combo box.
                                    if (m_sensor_array.ContainsKey("AOUT2"))
                                    { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                    else
                                    { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                                }
                            }
                            else
                            {
                                // Channel 1 already holds the combined mode, so Ok reopens its
                                // dialog to edit the shared settings, and no byte check is made on
                                // this path. Abort leaves the combo box and the dictionaries as
                                // they are.
                                if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_TUNABLE_WHITE_DIMMER_ALREADY_SETUP, PopupMessage.MessageBoxButtons.OkAbort,
                                PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                                {
                                    using (TunableWhiteDimmerSensorForm tunableWhiteDimmerSensorForm = new TunableWhiteDimmerSensorForm(m_tunable_white_dimmer_chan0))
                                    {
                                        if (tunableWhiteDimmerSensorForm.ShowDialog() == DialogResult.OK)
                                        {
                                            // The write-back matches the first combined-mode path:
                                            // Converter.Set with 0 and with 1, then both keys set
                                            // to the combined mode with flags true and false.
                                            m_tunable_white_dimmer_chan0 = tunableWhiteDimmerSensorForm.m_tunable_white_dimmer;
                                            Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 0, true);
                                            Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 1, true);

                                            if (m_sensor_array.ContainsKey("AOUT1"))
                                                m_sensor_array["AOUT1"] = "Tunable White + Dimmer";
                                            else
                                                m_sensor_array.Add("AOUT1", "Tunable White + Dimmer");
                                            if (m_sensor_status.ContainsKey("AOUT1"))
                                                m_sensor_status["AOUT1"] = true;
                                            else
                                                m_sensor_status.Add("AOUT1", true);

                                            if (m_sensor_array.ContainsKey("AOUT2"))
                                                m_sensor_array["AOUT2"] = "Tunable White + Dimmer";
                                            else
                                                m_sensor_array.Add("AOUT2", "Tunable White + Dimmer");
                                            if (m_sensor_status.ContainsKey("AOUT2"))
                                                m_sensor_status["AOUT2"] = false;
                                            else
                                                m_sensor_status.Add("AOUT2", false);

                                            // Channel 1's combo box is synced while the guard flag
                                            // is raised, as in the path above.
                                            _programmaticChange = true;
                                            comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                            _programmaticChange = false;
                                        }
                                        else
                                        {
                                            // Cancel only reverts channel 2's combo box, and the
                                            // previous combined settings stay in
                                            // m_tunable_white_dimmer_chan0.
                                            if (m_sensor_array.ContainsKey("AOUT2"))
                                            { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                            else
                                            { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Channel 1 has no entry here. Only channel 2's previous entry is
                            // saved and removed before the 98-byte check, and only that entry is
                            // restored on cancel or shortage.
                            bool aout2_exist = false;
                            bool aout2_bool = false;
                            string aout2_string = string.Empty;

                            if (m_sensor_array.ContainsKey("AOUT2"))
                            {
                                aout2_exist = true;
                                aout2_bool = m_sensor_status["AOUT2"];
                                aout2_string = m_sensor_array["AOUT2"];
                                m_sensor_array.Remove("AOUT2");
                                m_sensor_status.Remove("AOUT2");
                            }

                            bytes_left = CheckNumofBytesLeft();
                            label_bytes.Text = string.Format("Number of Bytes Left: {0}", bytes_left);

                            // For example, a bytes_left of 120 opens the dialog, while 60 shows
                            // the error and restores channel 2.
                            if (bytes_left >= 98)
                            {
                                using (TunableWhiteDimmerSensorForm tunableWhiteDimmerSensorForm = new TunableWhiteDimmerSensorForm(m_tunable_white_dimmer_chan0))
                                {
                                    if (tunableWhiteDimmerSensorForm.ShowDialog() == DialogResult.OK)
                                    {
                                        m_tunable_white_dimmer_chan0 = tunableWhiteDimmerSensorForm.m_tunable_white_dimmer;
                                        Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 0, true);
                                        Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 1, true);

                                        // Neither key is present at this point, so both are
                                        // created through their Add branches.
                                        if (m_sensor_array.ContainsKey("AOUT1"))
                                            m_sensor_array["AOUT1"] = "Tunable White + Dimmer";
                                        else
                                            m_sensor_array.Add("AOUT1", "Tunable White + Dimmer");
                                        if (m_sensor_status.ContainsKey("AOUT1"))
                                            m_sensor_status["AOUT1"] = true;
                                        else
                                            m_sensor_status.Add("AOUT1", true);

                                        if (m_sensor_array.ContainsKey("AOUT2"))
                                            m_sensor_array["AOUT2"] = "Tunable White + Dimmer";
                                        else
                                            m_sensor_array.Add("AOUT2", "Tunable White + Dimmer");
                                        if (m_sensor_status.ContainsKey("AOUT2"))
                                            m_sensor_status["AOUT2"] = false;
                                        else
                                            m_sensor_status.Add("AOUT2", false);

                                        _programmaticChange = true;
                                        comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        // Cancel adds back only the channel 2 entry removed above,
                                        // then reverts the combo box.
                                        if (aout2_exist)
                                        {
                                            m_sensor_array.Add("AOUT2", aout2_string);
                                            m_sensor_status.Add("AOUT2", aout2_bool);
                                        }
                                        if (m_sensor_array.ContainsKey("AOUT2"))
                                        { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                        else
                                        { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                                    }
                                }
                            }
                            else
                            {
                                PopupMessage.Show("Error",
                                    LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE,
                                    PopupMessage.MessageBoxButtons.Ok,
                                    PopupMessage.MessageBoxIcons.Error);
                                // A shortage restores channel 2 the same way; channel 1 had no
                                // entry to restore.
                                if (aout2_exist)
                                {
                                    m_sensor_array.Add("AOUT2", aout2_string);
                                    m_sensor_status.Add("AOUT2", aout2_bool);
                                }
                                if (m_sensor_array.ContainsKey("AOUT2"))
                                { _programmaticChange = true; comboBox_Aout2.Text = m_sensor_array["AOUT2"]; _programmaticChange = false; }
                                else
                                { _programmaticChange = true; comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None"); _programmaticChange = false; }
                            }
                        }

                        // The label is refreshed after each combined-mode branch, including those
                        // that restored entries.
                        bytes_left = CheckNumofBytesLeft();
                        label_bytes.Text = string.Format("Number of Bytes Left: {0}", bytes_left);
                        break;
                }
            }

            // Cases that did not return early reach this final refresh, so the label shows the
            // figure computed after all of the handler's changes.
            bytes_left = CheckNumofBytesLeft();
            label_bytes.Text = string.Format("Number of Bytes Left: {0}", bytes_left);

            return;
        }
    }
}
