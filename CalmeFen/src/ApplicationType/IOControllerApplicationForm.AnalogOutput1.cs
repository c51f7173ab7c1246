/*
 * Handles a new pick for the first analog output, AOUT1, on the I/O controller form. It keeps two
 * dictionaries in step: m_sensor_array maps "AOUT1" and "AOUT2" to the chosen function name, and
 * m_sensor_status holds one flag per channel. A pick passes through a flag hand-over, then a
 * Tunable White + Dimmer teardown, then a space check through CheckNumofBytesLeft, then a
 * per-function switch. The switch may join AOUT2's record, open a configuration dialog, or refuse
 * and put the combo box back. Every combo box write made here is wrapped in _programmaticChange,
 * and label_bytes is refreshed on each path that reaches the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalmeFen;
using CalmeFen.ApplicationType;
using CalmeFen.Messages;
using LDSBuslib.Misc;
using CalmeFen.MessageBox;

namespace CalmeFen.ApplicationType
{
    public partial class IOControllerApplicationForm : Form
    {

        #region Private empty event methods

        

        /// <summary>
        /// Runs on every selection change of comboBox_Aout1. A refused or cancelled pick is undone
        /// by writing the stored AOUT1 function back into the combo box, or by selecting "None"
        /// when AOUT1 has no entry. This revert recurs throughout the method and always runs with
        /// _programmaticChange set, so it passes straight through the guard below. Each early
        /// return also skips the label refresh at the end, so those paths refresh the label
        /// themselves where they need to.
        /// </summary>
        private void comboBox_Aout1_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Programmatic changes to either combo box set _programmaticChange around the assignment, so the
            // handler returns here instead of treating the change as a user pick.
            if (_programmaticChange)
            {
                // Returning here leaves every record and the label untouched.
                return;
            }
            // Rule kept across both channels: when AOUT1 and AOUT2 hold the same function, exactly
            // one of their status flags is true. If AOUT1 moves to another single-channel function
            // while it holds the true flag, the flag passes to AOUT2 so the remaining channel
            // keeps it. Tunable White + Dimmer is left out: its record stays with AOUT1, and leaving
            // it clears both channels or is aborted below.
            if (comboBox_Aout1.SelectedItem != null && comboBox_Aout1.SelectedItem.ToString() != "Tunable White + Dimmer" && m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && m_sensor_array["AOUT1"] != "Tunable White + Dimmer" && m_sensor_status["AOUT1"] == !m_sensor_status["AOUT2"])
            {
                // Example: both channels hold "0-10V Dimmer", with AOUT1 flagged true and AOUT2
                // false. Picking "Tunable White" for AOUT1 leaves AOUT2 true and AOUT1 false
                // before the switch rewrites AOUT1. If AOUT2 already held the true flag, these two
                // writes change nothing.
                m_sensor_status["AOUT2"] = true;
                m_sensor_status["AOUT1"] = false;
            }
            // Tunable White + Dimmer is written into both channels, so leaving it needs its own
            // path. The test reads the stored AOUT1 value, so it fires only when AOUT1 currently
            // holds the combined function and the new pick is something else.
            if (comboBox_Aout1.SelectedItem != null && m_sensor_array.ContainsKey("AOUT1") && m_sensor_array["AOUT1"] == "Tunable White + Dimmer" && comboBox_Aout1.SelectedItem.ToString() != "Tunable White + Dimmer")
            {
                // On Ok, both channels' entries are dropped, and control falls through to the
                // space check and the switch with the new pick, so the new function starts from an
                // empty pair. On Abort, the combo box is put back and the handler returns with
                // nothing changed.
                if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHANGE_TUNABLE_WHITLE_DIMMER_SETTING, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                {
                    if (m_sensor_array.ContainsKey("AOUT1"))
                        m_sensor_array.Remove("AOUT1");
                    if (m_sensor_status.ContainsKey("AOUT1"))
                        m_sensor_status.Remove("AOUT1");
                    if (m_sensor_array.ContainsKey("AOUT2"))
                        m_sensor_array.Remove("AOUT2");
                    if (m_sensor_status.ContainsKey("AOUT2"))
                        m_sensor_status.Remove("AOUT2");
                    // AOUT2's entry was removed just above, so this test is false. The else branch
                    // then selects "None" in comboBox_Aout2, which matches the now empty AOUT2
                    // record.
                    if (m_sensor_array.ContainsKey("AOUT2"))
                    {
                        _programmaticChange = true;
                        comboBox_Aout2.Text = m_sensor_array["AOUT2"];
                        _programmaticChange = false;
                    }
                    else
                    {
                        _programmaticChange = true;
                        comboBox_Aout2.SelectedIndex = comboBox_Aout2.FindStringExact("None");
                        _programmaticChange = false;
                    }
                }
                else
                {
                    // The outer test required an AOUT1 entry, so this branch is the one that runs,
                    // and it restores the combined function's name in the combo box.
                    if (m_sensor_array.ContainsKey("AOUT1"))
                    {
                        _programmaticChange = true;
                        comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                        _programmaticChange = false;
                        return;
                    }
                    else
                    {
                        _programmaticChange = true;
                        comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                        _programmaticChange = false;
                        return;
                    }
                }
            }
            // Each CheckNumofBytesLeft call below overwrites this value. The single-channel
            // thresholds in the switch read the three-argument result. The Tunable White + Dimmer
            // branches recompute with the no-argument overload after removing entries.
            int iBytesLeft = 0;
            //Verify that you have enough space
            if (comboBox_Aout1.SelectedItem != null && comboBox_Aout1.SelectedItem.ToString() != "None")
            {
                // Any pick other than "None" is first tested with the no-argument overload. A
                // negative result refuses the pick before the switch runs. Picking "None" skips
                // this test, so a channel can always be emptied. If the teardown above already
                // removed AOUT1, the revert below lands on "None".
                iBytesLeft = CheckNumofBytesLeft();
                if (iBytesLeft < 0)
                {
                    PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                    if (m_sensor_array.ContainsKey("AOUT1"))
                    {
                        _programmaticChange = true;
                        comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                        _programmaticChange = false;
                        return;
                    }
                    else
                    {
                        _programmaticChange = true;
                        comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                        _programmaticChange = false;

                        return;
                    }
                }
                else
                {
                    // Shown only when the test passes; on refusal the label keeps its previous
                    // text.
                    label_bytes.Text = String.Format("Number of Bytes Left: {0}", iBytesLeft);
                }
            }
            //Verify that you have enough space.
            //If not then say not enough space and set it back to what it was
            if (comboBox_Aout1.SelectedItem != null)
            {
                // The three-argument overload receives both dictionaries and the "AOUT1" key. The
                // switch compares its result with a fixed count per function: 5 for Generic AOUT,
                // 48 for 0-10V Dimmer, 50 for 1-10V Dimmer and 54 for Tunable White.
                iBytesLeft = CheckNumofBytesLeft(m_sensor_array, m_sensor_status, "AOUT1");
                string szaout = comboBox_Aout1.SelectedItem.ToString();
                // Strings not listed fall to default, which changes nothing but still reaches the
                // label refresh at the end.
                switch (szaout)
                {
                    //Remove if exists
                    case "None":
                        // When both channels share one function, removing AOUT1 leaves AOUT2 as
                        // its only holder, so AOUT2's flag is forced true. Example: both "1-10V
                        // Dimmer" with AOUT1 true; the hand-over at the top already moved true to
                        // AOUT2, and this keeps it there. When AOUT1 held Tunable White + Dimmer,
                        // the teardown above already emptied both channels, and neither branch
                        // here runs.
                        if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"])
                        {
                            if (m_sensor_array.ContainsKey("AOUT1"))
                            {
                                if (m_sensor_status.ContainsKey("AOUT1"))
                                    m_sensor_status.Remove("AOUT1");
                                if (m_sensor_array.ContainsKey("AOUT1"))
                                    m_sensor_array.Remove("AOUT1");
                            }
                            m_sensor_status["AOUT2"] = true;
                        }
                        else if (m_sensor_array.ContainsKey("AOUT1"))
                        {
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status.Remove("AOUT1");
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array.Remove("AOUT1");
                        }
                        break;
                    //Verify that it can fit inside the map
                    //Add so I can check if it exists
                    case "Generic AOUT":
                        // Joining path: when AOUT2 already holds Generic AOUT with the true flag,
                        // AOUT1 joins it with flag false, and no space test or dialog runs. This
                        // case has no configuration dialog; only chan on m_generic_aout0 is
                        // written. If AOUT2 holds Generic AOUT with flag false, the pick is
                        // treated as a new one and needs a count of at least 5.
                        if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT2"] == "Generic AOUT" && m_sensor_status["AOUT2"] == true)
                        {
                            m_generic_aout0.chan = 1;
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "Generic AOUT";
                            else
                                m_sensor_array.Add("AOUT1", "Generic AOUT");
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = false;
                            else
                                m_sensor_status.Add("AOUT1", false);
                        }
                        else if (iBytesLeft >= 5)
                        {
                            // Unlike the joining path above, AOUT1 is flagged true here.
                            m_generic_aout0.chan = 1;
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "Generic AOUT";
                            else
                                m_sensor_array.Add("AOUT1", "Generic AOUT");
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = true;
                            else
                                m_sensor_status.Add("AOUT1", true);
                        }
                        else
                        {
                            // Refusal: the message is shown, and the combo box goes back to the
                            // stored AOUT1 function or "None". The handler returns after
                            // refreshing the label itself.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AOUT1"))
                            {
                                _programmaticChange = true;
                                comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                _programmaticChange = false;
                            }
                            // When both channels record one function with equal flags, AOUT2's
                            // flag is cleared. With both true, AOUT1 is left as the only true one;
                            // with both false, nothing changes. These status reads are guarded
                            // only by ContainsKey on m_sensor_array, so m_sensor_status must have
                            // an entry wherever m_sensor_array does, or the indexer throws
                            // KeyNotFoundException.
                            if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && m_sensor_status["AOUT1"] == m_sensor_status["AOUT2"])
                                m_sensor_status["AOUT2"] = false;
                            // Recomputed with the no-argument overload so the label shows the
                            // count for the state this refusal leaves behind.
                            iBytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = String.Format("Number of Bytes Left: {0}", iBytesLeft);

                            return;
                        }
                        break;
                    case "0-10V Dimmer":
                        // The confirmation appears only when AOUT2 already runs 0-10V Dimmer,
                        // because && stops before PopupMessage.Show otherwise. Ok takes over
                        // AOUT2's record. Abort does not cancel the pick: it falls to the space
                        // test and dialog below, which give AOUT1 its own settings.
                        if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT2"] == "0-10V Dimmer"
                            && PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SAME_SETTING_AS_CHAN2, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                        {
                            // The AOUT2 record m_dimmer_0to10v_chan1 is assigned to the AOUT1
                            // record, then chan is set to 1. AOUT1's flag becomes the inverse of
                            // AOUT2's, so exactly one of the two is true when this branch ends. It
                            // reads m_sensor_status["AOUT2"], which must exist alongside the AOUT2
                            // function entry.
                            m_dimmer_0to10v_chan0 = m_dimmer_0to10v_chan1;
                            m_dimmer_0to10v_chan0.chan = 1;
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "0-10V Dimmer";
                            else
                                m_sensor_array.Add("AOUT1", "0-10V Dimmer");
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = !m_sensor_status["AOUT2"];
                            else
                                m_sensor_status.Add("AOUT1", !m_sensor_status["AOUT2"]);
                        }
                        else if (iBytesLeft >= 48)
                        {
                            // Own-record path, taken with a count of at least 48. The dialog
                            // starts from the current AOUT1 record, and only OK stores its result.
                            // The using block disposes the dialog whichever way it closes.
                            using (Dimmer0VTO10VSensorForm _0to10 = new Dimmer0VTO10VSensorForm(m_dimmer_0to10v_chan0))
                            {
                                if (_0to10.ShowDialog() == DialogResult.OK)
                                {
                                    // The dialog's m_dimmer_0to10v becomes the AOUT1 record. chan
                                    // is set to 1 after the assignment, so any chan value the
                                    // dialog returned is replaced.
                                    m_dimmer_0to10v_chan0 = _0to10.m_dimmer_0to10v;
                                    m_dimmer_0to10v_chan0.chan = 1;
                                    if (m_sensor_array.ContainsKey("AOUT1"))
                                        m_sensor_array["AOUT1"] = "0-10V Dimmer";
                                    else
                                        m_sensor_array.Add("AOUT1", "0-10V Dimmer");
                                    if (m_sensor_status.ContainsKey("AOUT1"))
                                        m_sensor_status["AOUT1"] = true;
                                    else
                                        m_sensor_status.Add("AOUT1", true);
                                }
                                else
                                {
                                    // Cancelling leaves the records untouched and only resets the
                                    // combo box. The handler then continues to the label refresh
                                    // at the end.
                                    if (m_sensor_array.ContainsKey("AOUT1"))
                                    {
                                        _programmaticChange = true;
                                        comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        _programmaticChange = true;
                                        comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                        _programmaticChange = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Same refusal steps as Generic AOUT: message, combo revert,
                            // equal-flag clean-up, label refresh and return.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AOUT1"))
                            {
                                _programmaticChange = true;
                                comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                _programmaticChange = false;
                            }
                            if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && m_sensor_status["AOUT1"] == m_sensor_status["AOUT2"])
                                m_sensor_status["AOUT2"] = false;
                            iBytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = String.Format("Number of Bytes Left: {0}", iBytesLeft);

                            return;
                        }
                        break;
                    case "1-10V Dimmer":
                        // Mirrors the 0-10V Dimmer case using the 1-10V records and dialog; the
                        // space threshold is 50 instead of 48. Abort on this prompt likewise falls
                        // through to the own-record path.
                        if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT2"] == "1-10V Dimmer"
                            && PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SAME_SETTING_AS_CHAN2, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                        {
                            // As in the 0-10V case, AOUT1 takes AOUT2's record with chan set to 1,
                            // and its flag becomes the inverse of AOUT2's.
                            m_dimmer_1to10v_chan0 = m_dimmer_1to10v_chan1;
                            m_dimmer_1to10v_chan0.chan = 1;
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "1-10V Dimmer";
                            else
                                m_sensor_array.Add("AOUT1", "1-10V Dimmer");
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = !m_sensor_status["AOUT2"];
                            else
                                m_sensor_status.Add("AOUT1", !m_sensor_status["AOUT2"]);
                        }
                        else if (iBytesLeft >= 50)
                        {
                            // Opens only with a count of at least 50. Only OK stores the result;
                            // cancel resets the combo box.
                            using (Dimmer1VTO10VSensorForm _1to10 = new Dimmer1VTO10VSensorForm(m_dimmer_1to10v_chan0))
                            {
                                if (_1to10.ShowDialog() == DialogResult.OK)
                                {
                                    m_dimmer_1to10v_chan0 = _1to10.m_dimmer_1to10v;
                                    m_dimmer_1to10v_chan0.chan = 1;
                                    if (m_sensor_array.ContainsKey("AOUT1"))
                                        m_sensor_array["AOUT1"] = "1-10V Dimmer";
                                    else
                                        m_sensor_array.Add("AOUT1", "1-10V Dimmer");
                                    if (m_sensor_status.ContainsKey("AOUT1"))
                                        m_sensor_status["AOUT1"] = true;
                                    else
                                        m_sensor_status.Add("AOUT1", true);
                                }
                                else
                                {
                                    if (m_sensor_array.ContainsKey("AOUT1"))
                                    {
                                        _programmaticChange = true;
                                        comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        _programmaticChange = true;
                                        comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                        _programmaticChange = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Same refusal steps as the other single-channel functions.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AOUT1"))
                            {
                                _programmaticChange = true;
                                comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                _programmaticChange = false;
                            }
                            if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && m_sensor_status["AOUT1"] == m_sensor_status["AOUT2"])
                                m_sensor_status["AOUT2"] = false;
                            iBytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = String.Format("Number of Bytes Left: {0}", iBytesLeft);

                            return;
                        }
                        break;
                    case "Tunable White":
                        // Mirrors the dimmer cases using the Tunable White records; the space
                        // threshold is 54.
                        if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT2"] == "Tunable White"
                            && PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN1_SAME_SETTING_AS_CHAN2, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                        {
                            m_tunable_white_chan0 = m_tunable_white_chan1;
                            // Here chan is not assigned but updated through Converter.Set with
                            // index 0 and true. The Tunable White + Dimmer branches make the same
                            // call with indexes 0 and 1.
                            Converter.Set(ref m_tunable_white_chan0.chan, 0, true);
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                m_sensor_array["AOUT1"] = "Tunable White";
                            else
                                m_sensor_array.Add("AOUT1", "Tunable White");
                            if (m_sensor_status.ContainsKey("AOUT1"))
                                m_sensor_status["AOUT1"] = !m_sensor_status["AOUT2"];
                            else
                                m_sensor_status.Add("AOUT1", !m_sensor_status["AOUT2"]);
                        }
                        else if (iBytesLeft >= 54)
                        {
                            // Opens only with a count of at least 54. Only OK stores the result.
                            using (TunableWhiteSensorForm _tunable = new TunableWhiteSensorForm(m_tunable_white_chan0))
                            {
                                if (_tunable.ShowDialog() == DialogResult.OK)
                                {
                                    m_tunable_white_chan0 = _tunable.m_tunable_white;
                                    Converter.Set(ref m_tunable_white_chan0.chan, 0, true);
                                    if (m_sensor_array.ContainsKey("AOUT1"))
                                        m_sensor_array["AOUT1"] = "Tunable White";
                                    else
                                        m_sensor_array.Add("AOUT1", "Tunable White");
                                    if (m_sensor_status.ContainsKey("AOUT1"))
                                        m_sensor_status["AOUT1"] = true;
                                    else
                                        m_sensor_status.Add("AOUT1", true);
                                }
                                else
                                {
                                    if (m_sensor_array.ContainsKey("AOUT1"))
                                    {
                                        _programmaticChange = true;
                                        comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        _programmaticChange = true;
                                        comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                        _programmaticChange = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Same refusal steps as the other single-channel functions.
                            PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                            if (m_sensor_array.ContainsKey("AOUT1"))
                            {
                                _programmaticChange = true;
                                comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                _programmaticChange = false;
                            }
                            else
                            {
                                _programmaticChange = true;
                                comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                _programmaticChange = false;
                            }
                            if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && m_sensor_status["AOUT1"] == m_sensor_status["AOUT2"])
                                m_sensor_status["AOUT2"] = false;
                            iBytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = String.Format("Number of Bytes Left: {0}", iBytesLeft);

                            return;
                        }
                        break;
                    // A successful setup writes this function into both entries, flagging AOUT1
                    // true and AOUT2 false, and stores one record, m_tunable_white_dimmer_chan0.
                    // Three branches follow, chosen by AOUT2: it holds another function, it
                    // already holds this one, or it has no entry.
                    case "Tunable White + Dimmer":
                        if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT2"] != szaout)
                        {
                            PopupMessage.MessageBoxResult dr;
                            // The prompt wording depends on whether AOUT1 also has an entry to
                            // lose. With one, the message covers both channels; without, it covers
                            // AOUT2 alone.
                            if (m_sensor_array.ContainsKey("AOUT1"))
                                dr = PopupMessage.Show("Confirmation", LDSMessages.LDSU_BOTH_CHAN_SETTING_CHANGE, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation);
                            else
                                dr = PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SETTING_CHANGE, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation);
                            if (dr == PopupMessage.MessageBoxResult.Ok)
                            {
                                // Before the space test, both entries are saved in these locals
                                // and removed. The count is then taken without them, and every
                                // refusal can put them back unchanged. _T1Aout1_available records
                                // whether AOUT1 had an entry to restore.
                                bool _T1AOUT0_status = false, _T1AOUT1_status = false;
                                string _T1AOUT0 = string.Empty, _T1AOUT1 = string.Empty;
                                bool _T1Aout1_available = false;
                                _T1AOUT1_status = m_sensor_status["AOUT2"];
                                _T1AOUT1 = m_sensor_array["AOUT2"];
                                m_sensor_array.Remove("AOUT2");
                                m_sensor_status.Remove("AOUT2");
                                if (m_sensor_array.ContainsKey("AOUT1"))
                                {
                                    _T1Aout1_available = true;
                                    _T1AOUT0_status = m_sensor_status["AOUT1"];
                                    _T1AOUT0 = m_sensor_array["AOUT1"];
                                    m_sensor_array.Remove("AOUT1");
                                    m_sensor_status.Remove("AOUT1");

                                }

                                // The label shows this post-removal count even if the setup is
                                // refused afterwards.
                                iBytesLeft = CheckNumofBytesLeft();
                                label_bytes.Text = String.Format("Number of Bytes Left: {0}", iBytesLeft);
                                // Example: with a count of 97 after removal, the pick is refused
                                // and both saved entries return. At 98 or more, the dialog opens.
                                if (iBytesLeft >= 98)
                                {
                                    using (var _dimmertunable = new TunableWhiteDimmerSensorForm(m_tunable_white_dimmer_chan0))
                                    {
                                        if (_dimmertunable.ShowDialog() == DialogResult.OK)
                                        {
                                            m_tunable_white_dimmer_chan0 = _dimmertunable.m_tunable_white_dimmer;
                                            // Both indexes 0 and 1 are set on chan for this
                                            // record, whereas single-channel Tunable White sets
                                            // only index 0.
                                            Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 0, true);
                                            Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 1, true);
                                            // Both keys were removed above, so the Add forms are
                                            // the ones that run in this branch.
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
                                            // AOUT2's combo box is updated to show the shared
                                            // function. _programmaticChange keeps this change from running any
                                            // handler logic.
                                            _programmaticChange = true;
                                            comboBox_Aout2.Text = m_sensor_array["AOUT2"];
                                            _programmaticChange = false;
                                        }
                                        else
                                        {
                                            // Cancel restores the saved entries with Add. This
                                            // works only because both keys were removed above and
                                            // nothing re-added them, since Dictionary.Add throws
                                            // ArgumentException on a key already present.
                                            if (_T1Aout1_available)
                                            {
                                                m_sensor_array.Add("AOUT1", _T1AOUT0);
                                                m_sensor_status.Add("AOUT1", _T1AOUT0_status);
                                            }
                                            m_sensor_array.Add("AOUT2", _T1AOUT1);
                                            m_sensor_status.Add("AOUT2", _T1AOUT1_status);
                                            // The combo box goes back to AOUT1's restored
                                            // function, or to "None" when AOUT1 had no entry. This
                                            // path does not write comboBox_Aout2.
                                            if (m_sensor_array.ContainsKey("AOUT1"))
                                            {
                                                _programmaticChange = true;
                                                comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                                _programmaticChange = false;
                                            }
                                            else
                                            {
                                                _programmaticChange = true;
                                                comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                                _programmaticChange = false;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A lack of space restores both saved entries the same way the
                                    // cancel path does.
                                    PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                    if (_T1Aout1_available)
                                    {
                                        m_sensor_array.Add("AOUT1", _T1AOUT0);
                                        m_sensor_status.Add("AOUT1", _T1AOUT0_status);
                                    }
                                    m_sensor_array.Add("AOUT2", _T1AOUT1);
                                    m_sensor_status.Add("AOUT2", _T1AOUT1_status);
                                    if (m_sensor_array.ContainsKey("AOUT1"))
                                    {
                                        _programmaticChange = true;
                                        comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        _programmaticChange = true;
                                        comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                        _programmaticChange = false;
                                    }
                                }
                            }
                            else
                            {
                                // Abort on the confirmation leaves both entries as they were,
                                // since nothing has been removed yet, and only resets the combo
                                // box.
                                if (m_sensor_array.ContainsKey("AOUT1"))
                                {
                                    _programmaticChange = true;
                                    comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                    _programmaticChange = false;
                                }
                                else
                                {
                                    _programmaticChange = true;
                                    comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                    _programmaticChange = false;
                                }
                            }
                        }
                        else if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT2"] == szaout)
                        {
                            // AOUT2 already holds the combined function, so no space test runs,
                            // and the prompt asks whether to edit the existing setup. Ok opens the
                            // dialog on m_tunable_white_dimmer_chan0. Abort changes no record in
                            // this branch.
                            if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_TUNABLE_WHITE_DIMMER_ALREADY_SETUP, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
                            {
                                using (var _dimmertunable = new TunableWhiteDimmerSensorForm(m_tunable_white_dimmer_chan0))
                                {
                                    if (_dimmertunable.ShowDialog() == DialogResult.OK)
                                    {
                                        m_tunable_white_dimmer_chan0 = _dimmertunable.m_tunable_white_dimmer;
                                        Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 0, true);
                                        Converter.Set(ref m_tunable_white_dimmer_chan0.chan, 1, true);
                                        // Here the entries may already exist, so the indexer forms
                                        // can run. AOUT1's previous function, if any, is
                                        // overwritten without being saved.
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
                                        comboBox_Aout2.Text = m_sensor_array["AOUT2"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        // Cancelling the dialog edits no record and only resets
                                        // the combo box.
                                        if (m_sensor_array.ContainsKey("AOUT1"))
                                        {
                                            _programmaticChange = true;
                                            comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                            _programmaticChange = false;
                                        }
                                        else
                                        {
                                            _programmaticChange = true;
                                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                            _programmaticChange = false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // AOUT2 has no entry, so only AOUT1 is saved and removed before the
                            // count, and the refusal paths restore just that one. No confirmation
                            // is asked here, even when AOUT1 had a function.
                            bool _T1AOUT0_status = false;
                            string _T1AOUT0 = string.Empty;
                            bool _T1Aout1_available = false;
                            if (m_sensor_array.ContainsKey("AOUT1"))
                            {
                                _T1Aout1_available = true;
                                _T1AOUT0_status = m_sensor_status["AOUT1"];
                                _T1AOUT0 = m_sensor_array["AOUT1"];
                                m_sensor_array.Remove("AOUT1");
                                m_sensor_status.Remove("AOUT1");
                            }

                            iBytesLeft = CheckNumofBytesLeft();
                            label_bytes.Text = String.Format("Number of Bytes Left: {0}", iBytesLeft);
                            // Same threshold of 98 as the branch that clears AOUT2 first.
                            if (iBytesLeft >= 98)
                            {
                                using (var _dimmertunable = new TunableWhiteDimmerSensorForm(m_tunable_white_dimmer_chan0))
                                {
                                    if (_dimmertunable.ShowDialog() == DialogResult.OK)
                                    {
                                        m_tunable_white_dimmer_chan0 = _dimmertunable.m_tunable_white_dimmer;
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
                                        // The AOUT2 combo box is set to show the combined
                                        // function, though AOUT2 had no entry before this pick.
                                        _programmaticChange = true;
                                        comboBox_Aout2.Text = m_sensor_array["AOUT2"];
                                        _programmaticChange = false;
                                    }
                                    else
                                    {
                                        // Only AOUT1 is restored; AOUT2 stays without an entry, as
                                        // it was before.
                                        if (_T1Aout1_available)
                                        {
                                            m_sensor_array.Add("AOUT1", _T1AOUT0);
                                            m_sensor_status.Add("AOUT1", _T1AOUT0_status);
                                        }
                                        if (m_sensor_array.ContainsKey("AOUT1"))
                                        {
                                            _programmaticChange = true;
                                            comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                            _programmaticChange = false;
                                        }
                                        else
                                        {
                                            _programmaticChange = true;
                                            comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                            _programmaticChange = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A lack of space restores the saved AOUT1 entry and resets the
                                // combo box.
                                PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
                                if (_T1Aout1_available)
                                {
                                    m_sensor_array.Add("AOUT1", _T1AOUT0);
                                    m_sensor_status.Add("AOUT1", _T1AOUT0_status);
                                }
                                if (m_sensor_array.ContainsKey("AOUT1"))
                                {
                                    _programmaticChange = true;
                                    comboBox_Aout1.Text = m_sensor_array["AOUT1"];
                                    _programmaticChange = false;
                                }
                                else
                                {
                                    _programmaticChange = true;
                                    comboBox_Aout1.SelectedIndex = comboBox_Aout1.FindStringExact("None");
                                    _programmaticChange = false;
                                }
                            }
                        }
                        // Refreshes the label after every Tunable White + Dimmer outcome. The end
                        // of the handler repeats the same call.
                        iBytesLeft = CheckNumofBytesLeft();
                        label_bytes.Text = String.Format("Number of Bytes Left: {0}", iBytesLeft);
                        break;
                    default:
                        break;

                }
            }
            // Reached by every path that does not return early, including default, "None" and
            // successful setups. The label therefore shows a count taken after this pick's
            // changes.
            iBytesLeft = CheckNumofBytesLeft();
            label_bytes.Text = String.Format("Number of Bytes Left: {0}", iBytesLeft);
        }



        #endregion


    }
}
