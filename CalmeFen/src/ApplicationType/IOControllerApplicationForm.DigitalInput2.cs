/*
 * Handles a change of the sensor type chosen for the second digital input channel (DIN2). It keeps
 * two dictionaries keyed by channel name in step with the combo box and with the bytes-left label.
 * The handler first evens out the DIN1/DIN2 status flags when both channels hold the same type. It
 * then rejects any real choice while the overall byte count is negative, and branches on the
 * selected text. Generic DIN and Switch need at least 5 bytes unless they reuse an active DIN1
 * entry of the same type; the wind cup and rain gauge need at least 10 bytes and an OK from their
 * settings dialog, unless the user confirms copying DIN1's settings. Every rejected or cancelled
 * choice puts the combo box back to the stored DIN2 type, or to None, under the
 * _programmaticChange guard.
 */
using CalmeFen.Messages;
using CalmeFen.MessageBox;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalmeFen.ApplicationType
{
	public partial class IOControllerApplicationForm : Form
	{
		/// <summary>
		/// Set to true only around the handler's own writes to comboBox_Din2, and set back to false
		/// right after each one.
		/// </summary>
		private bool _programmaticChange;

		/// <summary>
		/// DIN1's wind cup settings; read here only when the user agrees that DIN2 should take the
		/// same settings.
		/// </summary>
		private Wind_Speed_Cup m_wind_speed_cup_chan0;

		/// <summary>
		/// DIN2's wind cup settings. They are handed to WindSpeedCupSensorForm as its starting
		/// values and replaced by the dialog's result on OK.
		/// </summary>
		private Wind_Speed_Cup m_wind_speed_cup_chan1;

		/// <summary>
		/// DIN1's rain gauge settings; read here only when the user confirms that DIN2 should take
		/// the same settings.
		/// </summary>
		private Rain_Gauge m_rain_bucket_chan0;

		/// <summary>
		/// DIN2's rain gauge settings. They are the starting values for RainBucketSensorForm and
		/// are replaced by its m_rain_bucket on OK.
		/// </summary>
		private Rain_Gauge m_rain_bucket_chan1;

		/// <summary>
		/// A single Generic DIN object whose chan is set to 2 whenever DIN2 takes Generic DIN,
		/// whether or not it reuses DIN1's entry.
		/// </summary>
		private Generic m_generic_din1;

		/// <summary>
		/// A single Switch object whose chan is set to 2 whenever DIN2 takes Switch.
		/// </summary>
		private Generic m_generic_switch1;

		private ComboBox comboBox_Din2;

		/// <summary>
		/// Shows the byte count as "Number of Bytes Left: n", refreshed on most paths through the
		/// handler.
		/// </summary>
		private Label label_bytes;

		/// <summary>
		/// Maps a channel key ("DIN1", "DIN2") to the sensor type text used in the combo box. A
		/// channel with no entry has no sensor, which is what choosing None leaves for DIN2.
		/// </summary>
		private Dictionary<string, string> m_sensor_array;

		/// <summary>
		/// Per-channel flag paired with m_sensor_array. Reads here index it by any key found in
		/// m_sensor_array, so both dictionaries must hold the same keys. DIN2 gets true after a
		/// byte or dialog check, false when it reuses an active DIN1 Generic DIN or Switch, and the
		/// negation of DIN1's flag when settings are copied.
		/// </summary>
		private Dictionary<string, bool> m_sensor_status;

		private void comboBox_Din2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Programmatic resets of the combo box below set _programmaticChange first, so the reentrant
			// SelectedIndexChanged they raise returns here instead of prompting again or
			// recursing.
			if (_programmaticChange)
			{
				return;
			}
			int value = 0;
			// When both channels hold the same type but their flags differ, the flags are reset to
			// DIN1 true and DIN2 false before anything else. This stays in effect even if the new
			// choice is then rejected. Example: DIN1 = Rain Gauge/false and DIN2 = Rain Gauge/true
			// become DIN1 true and DIN2 false.
			if (comboBox_Din2.SelectedItem != null && m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && string.Equals(m_sensor_array["DIN1"], m_sensor_array["DIN2"]) && m_sensor_status["DIN1"] != m_sensor_status["DIN2"])
			{
				m_sensor_status["DIN1"] = true;
				m_sensor_status["DIN2"] = false;
			}
			// Any choice other than None is first checked against the parameterless byte count. A
			// negative result rejects it before the switch, and neither dictionary is touched.
			if (comboBox_Din2.SelectedItem != null && comboBox_Din2.SelectedItem.ToString() != "None")
			{
				value = CheckNumofBytesLeft();
				if (value < 0)
				{
					PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
					// Rolls the combo box back to the type stored for DIN2, or to None if DIN2 had
					// no sensor. This early exit leaves the bytes label as it was.
					if (m_sensor_array.ContainsKey("DIN2"))
					{
						_programmaticChange = true;
						comboBox_Din2.Text = m_sensor_array["DIN2"];
						_programmaticChange = false;
						return;
					}
					_programmaticChange = true;
					comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
					_programmaticChange = false;
					return;
				}
				label_bytes.Text = $"Number of Bytes Left: {value}";
			}
			if (comboBox_Din2.SelectedItem != null)
			{
				// The overload given both dictionaries and "DIN2" supplies the value tested below
				// against 5 for Generic DIN and Switch, and against 10 for the wind cup and rain
				// gauge.
				value = CheckNumofBytesLeft(m_sensor_array, m_sensor_status, "DIN2");
				switch (comboBox_Din2.SelectedItem.ToString())
				{
				// None removes DIN2 from both dictionaries. If DIN1 held the same type, DIN1's
				// flag is set to true.
				case "None":
					if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && string.Equals(m_sensor_array["DIN1"], m_sensor_array["DIN2"]))
					{
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							if (m_sensor_status.ContainsKey("DIN2"))
							{
								m_sensor_status.Remove("DIN2");
							}
							if (m_sensor_array.ContainsKey("DIN2"))
							{
								m_sensor_array.Remove("DIN2");
							}
						}
						m_sensor_status["DIN1"] = true;
					}
					else if (m_sensor_array.ContainsKey("DIN2"))
					{
						if (m_sensor_status.ContainsKey("DIN2"))
						{
							m_sensor_status.Remove("DIN2");
						}
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							m_sensor_array.Remove("DIN2");
						}
					}
					break;
				case "Generic DIN":
					// Reusing an active DIN1 Generic DIN needs no byte check, and DIN2 is stored
					// with flag false. Otherwise 5 bytes are required: a value of 7 accepts the
					// choice with flag true, while a value of 4 rejects it.
					if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array["DIN1"] == "Generic DIN" && m_sensor_status["DIN1"])
					{
						m_generic_din1.chan = 2;
						if (m_sensor_status.ContainsKey("DIN2"))
						{
							m_sensor_status["DIN2"] = false;
						}
						else
						{
							m_sensor_status.Add("DIN2", value: false);
						}
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							m_sensor_array["DIN2"] = "Generic DIN";
						}
						else
						{
							m_sensor_array.Add("DIN2", "Generic DIN");
						}
					}
					else if (value >= 5)
					{
						m_generic_din1.chan = 2;
						if (m_sensor_status.ContainsKey("DIN2"))
						{
							m_sensor_status["DIN2"] = true;
						}
						else
						{
							m_sensor_status.Add("DIN2", value: true);
						}
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							m_sensor_array["DIN2"] = "Generic DIN";
						}
						else
						{
							m_sensor_array.Add("DIN2", "Generic DIN");
						}
					}
					else
					{
						// Rejection path used by all four types. It shows the error and restores
						// the combo box. If DIN1 and the stored DIN2 entry then have the same type
						// and equal flags, it clears DIN1's flag, and it refreshes the label
						// before leaving.
						PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							_programmaticChange = true;
							comboBox_Din2.Text = m_sensor_array["DIN2"];
							_programmaticChange = false;
						}
						else
						{
							_programmaticChange = true;
							comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
							_programmaticChange = false;
						}
						if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && string.Equals(m_sensor_array["DIN1"], m_sensor_array["DIN2"]) && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
						{
							m_sensor_status["DIN1"] = false;
						}
						value = CheckNumofBytesLeft();
						label_bytes.Text = $"Number of Bytes Left: {value}";
						return;
					}
					break;
				case "Wind Speed Cup Anemometer":
					// When DIN1 already holds a wind cup, the user is first asked whether DIN2
					// should take the same settings. Ok takes them without any byte check; Abort
					// falls back to the 10-byte rule and the settings dialog.
					if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array["DIN1"] == "Wind Speed Cup Anemometer")
					{
						if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SAME_SETTING_AS_CHAN1, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
						{
							// DIN2 receives m_wind_speed_cup_chan0 by assignment and then chan 2.
							// Its flag is set to the opposite of DIN1's, so exactly one of the
							// pair is true.
							m_wind_speed_cup_chan1 = m_wind_speed_cup_chan0;
							m_wind_speed_cup_chan1.chan = 2;
							if (m_sensor_status.ContainsKey("DIN2"))
							{
								m_sensor_status["DIN2"] = !m_sensor_status["DIN1"];
							}
							else
							{
								m_sensor_status.Add("DIN2", !m_sensor_status["DIN1"]);
							}
							if (m_sensor_array.ContainsKey("DIN2"))
							{
								m_sensor_array["DIN2"] = "Wind Speed Cup Anemometer";
							}
							else
							{
								m_sensor_array.Add("DIN2", "Wind Speed Cup Anemometer");
							}
						}
						else if (value >= 10)
						{
							using WindSpeedCupSensorForm windSpeedCupSensorForm = new WindSpeedCupSensorForm(m_wind_speed_cup_chan1);
							// The dialog starts from DIN2's current settings. Only an OK result
							// replaces m_wind_speed_cup_chan1 and records DIN2. Any other result
							// restores the combo box and leaves both dictionaries unchanged. The
							// form is disposed when this block exits.
							if (windSpeedCupSensorForm.ShowDialog() == DialogResult.OK)
							{
								m_wind_speed_cup_chan1 = windSpeedCupSensorForm.m_wind_speed_cup;
								m_wind_speed_cup_chan1.chan = 2;
								if (m_sensor_status.ContainsKey("DIN2"))
								{
									m_sensor_status["DIN2"] = true;
								}
								else
								{
									m_sensor_status.Add("DIN2", value: true);
								}
								if (m_sensor_array.ContainsKey("DIN2"))
								{
									m_sensor_array["DIN2"] = "Wind Speed Cup Anemometer";
								}
								else
								{
									m_sensor_array.Add("DIN2", "Wind Speed Cup Anemometer");
								}
							}
							else if (m_sensor_array.ContainsKey("DIN2"))
							{
								// The cancel path has no early return, so control goes on to the
								// label refresh at the end of the handler.
								_programmaticChange = true;
								comboBox_Din2.Text = m_sensor_array["DIN2"];
								_programmaticChange = false;
							}
							else
							{
								_programmaticChange = true;
								comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
								_programmaticChange = false;
							}
						}
						else
						{
							// Fewer than 10 bytes remain. For example, a value of 7 would accept
							// Generic DIN or Switch but rejects the wind cup here.
							PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
							if (m_sensor_array.ContainsKey("DIN2"))
							{
								_programmaticChange = true;
								comboBox_Din2.Text = m_sensor_array["DIN2"];
								_programmaticChange = false;
							}
							else
							{
								_programmaticChange = true;
								comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
								_programmaticChange = false;
							}
							if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && string.Equals(m_sensor_array["DIN1"], m_sensor_array["DIN2"]) && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
							{
								m_sensor_status["DIN1"] = false;
							}
							value = CheckNumofBytesLeft();
							label_bytes.Text = $"Number of Bytes Left: {value}";
							return;
						}
					}
					else if (value >= 10)
					{
						using WindSpeedCupSensorForm windSpeedCupSensorForm2 = new WindSpeedCupSensorForm(m_wind_speed_cup_chan1);
						if (windSpeedCupSensorForm2.ShowDialog() == DialogResult.OK)
						{
							m_wind_speed_cup_chan1 = windSpeedCupSensorForm2.m_wind_speed_cup;
							m_wind_speed_cup_chan1.chan = 2;
							if (m_sensor_status.ContainsKey("DIN2"))
							{
								m_sensor_status["DIN2"] = true;
							}
							else
							{
								m_sensor_status.Add("DIN2", value: true);
							}
							if (m_sensor_array.ContainsKey("DIN2"))
							{
								m_sensor_array["DIN2"] = "Wind Speed Cup Anemometer";
							}
							else
							{
								m_sensor_array.Add("DIN2", "Wind Speed Cup Anemometer");
							}
						}
						else if (m_sensor_array.ContainsKey("DIN2"))
						{
							_programmaticChange = true;
							comboBox_Din2.Text = m_sensor_array["DIN2"];
							_programmaticChange = false;
						}
						else
						{
							_programmaticChange = true;
							comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
							_programmaticChange = false;
						}
					}
					else
					{
						PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							_programmaticChange = true;
							comboBox_Din2.Text = m_sensor_array["DIN2"];
							_programmaticChange = false;
						}
						else
						{
							_programmaticChange = true;
							comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
							_programmaticChange = false;
						}
						if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && string.Equals(m_sensor_array["DIN1"], m_sensor_array["DIN2"]) && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
						{
							m_sensor_status["DIN1"] = false;
						}
						value = CheckNumofBytesLeft();
						label_bytes.Text = $"Number of Bytes Left: {value}";
						return;
					}
					break;
				// Rain Gauge follows the wind cup case, using RainBucketSensorForm and
				// m_rain_bucket_chan0/chan1. The user can confirm copying DIN1's settings;
				// otherwise DIN2 needs at least 10 bytes and an OK from the dialog.
				case "Rain Gauge":
					if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array["DIN1"] == "Rain Gauge")
					{
						if (PopupMessage.Show("Confirmation", LDSMessages.LDSU_CHAN2_SAME_SETTING_AS_CHAN1, PopupMessage.MessageBoxButtons.OkAbort, PopupMessage.MessageBoxIcons.Confirmation) == PopupMessage.MessageBoxResult.Ok)
						{
							// As with the wind cup copy, DIN2's flag becomes the negation of
							// DIN1's, and chan is set to 2 after the assignment.
							m_rain_bucket_chan1 = m_rain_bucket_chan0;
							m_rain_bucket_chan1.chan = 2;
							if (m_sensor_status.ContainsKey("DIN2"))
							{
								m_sensor_status["DIN2"] = !m_sensor_status["DIN1"];
							}
							else
							{
								m_sensor_status.Add("DIN2", !m_sensor_status["DIN1"]);
							}
							if (m_sensor_array.ContainsKey("DIN2"))
							{
								m_sensor_array["DIN2"] = "Rain Gauge";
							}
							else
							{
								m_sensor_array.Add("DIN2", "Rain Gauge");
							}
						}
						else if (value >= 10)
						{
							using RainBucketSensorForm rainBucketSensorForm = new RainBucketSensorForm(m_rain_bucket_chan1);
							// Only OK stores the dialog's m_rain_bucket for DIN2. Cancel restores
							// the combo box and continues to the final label refresh.
							if (rainBucketSensorForm.ShowDialog() == DialogResult.OK)
							{
								m_rain_bucket_chan1 = rainBucketSensorForm.m_rain_bucket;
								m_rain_bucket_chan1.chan = 2;
								if (m_sensor_status.ContainsKey("DIN2"))
								{
									m_sensor_status["DIN2"] = true;
								}
								else
								{
									m_sensor_status.Add("DIN2", value: true);
								}
								if (m_sensor_array.ContainsKey("DIN2"))
								{
									m_sensor_array["DIN2"] = "Rain Gauge";
								}
								else
								{
									m_sensor_array.Add("DIN2", "Rain Gauge");
								}
							}
							else if (m_sensor_array.ContainsKey("DIN2"))
							{
								_programmaticChange = true;
								comboBox_Din2.Text = m_sensor_array["DIN2"];
								_programmaticChange = false;
							}
							else
							{
								_programmaticChange = true;
								comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
								_programmaticChange = false;
							}
						}
						else
						{
							// Fewer than 10 bytes while DIN1 is also a rain gauge and the copy was
							// declined: this takes the shared rejection path.
							PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
							if (m_sensor_array.ContainsKey("DIN2"))
							{
								_programmaticChange = true;
								comboBox_Din2.Text = m_sensor_array["DIN2"];
								_programmaticChange = false;
							}
							else
							{
								_programmaticChange = true;
								comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
								_programmaticChange = false;
							}
							if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && string.Equals(m_sensor_array["DIN1"], m_sensor_array["DIN2"]) && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
							{
								m_sensor_status["DIN1"] = false;
							}
							value = CheckNumofBytesLeft();
							label_bytes.Text = $"Number of Bytes Left: {value}";
							return;
						}
					}
					else if (value >= 10)
					{
						using RainBucketSensorForm rainBucketSensorForm2 = new RainBucketSensorForm(m_rain_bucket_chan1);
						if (rainBucketSensorForm2.ShowDialog() == DialogResult.OK)
						{
							m_rain_bucket_chan1 = rainBucketSensorForm2.m_rain_bucket;
							m_rain_bucket_chan1.chan = 2;
							if (m_sensor_status.ContainsKey("DIN2"))
							{
								m_sensor_status["DIN2"] = true;
							}
							else
							{
								m_sensor_status.Add("DIN2", value: true);
							}
							if (m_sensor_array.ContainsKey("DIN2"))
							{
								m_sensor_array["DIN2"] = "Rain Gauge";
							}
							else
							{
								m_sensor_array.Add("DIN2", "Rain Gauge");
							}
						}
						else if (m_sensor_array.ContainsKey("DIN2"))
						{
							_programmaticChange = true;
							comboBox_Din2.Text = m_sensor_array["DIN2"];
							_programmaticChange = false;
						}
						else
						{
							_programmaticChange = true;
							comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
							_programmaticChange = false;
						}
					}
					else
					{
						PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							_programmaticChange = true;
							comboBox_Din2.Text = m_sensor_array["DIN2"];
							_programmaticChange = false;
						}
						else
						{
							_programmaticChange = true;
							comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
							_programmaticChange = false;
						}
						if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && string.Equals(m_sensor_array["DIN1"], m_sensor_array["DIN2"]) && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
						{
							m_sensor_status["DIN1"] = false;
						}
						value = CheckNumofBytesLeft();
						label_bytes.Text = $"Number of Bytes Left: {value}";
						return;
					}
					break;
				// Switch follows Generic DIN: reusing an active DIN1 Switch stores DIN2 with flag
				// false, and otherwise at least 5 bytes give flag true.
				case "Switch":
					if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array["DIN1"] == "Switch" && m_sensor_status["DIN1"])
					{
						m_generic_switch1.chan = 2;
						if (m_sensor_status.ContainsKey("DIN2"))
						{
							m_sensor_status["DIN2"] = false;
						}
						else
						{
							m_sensor_status.Add("DIN2", value: false);
						}
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							m_sensor_array["DIN2"] = "Switch";
						}
						else
						{
							m_sensor_array.Add("DIN2", "Switch");
						}
					}
					else if (value >= 5)
					{
						m_generic_switch1.chan = 2;
						if (m_sensor_status.ContainsKey("DIN2"))
						{
							m_sensor_status["DIN2"] = true;
						}
						else
						{
							m_sensor_status.Add("DIN2", value: true);
						}
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							m_sensor_array["DIN2"] = "Switch";
						}
						else
						{
							m_sensor_array.Add("DIN2", "Switch");
						}
					}
					else
					{
						// Fewer than 5 bytes, e.g. a value of 3. The choice is rolled back as in
						// the other rejection paths.
						PopupMessage.Show("Error", LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, PopupMessage.MessageBoxButtons.Ok, PopupMessage.MessageBoxIcons.Error);
						if (m_sensor_array.ContainsKey("DIN2"))
						{
							_programmaticChange = true;
							comboBox_Din2.Text = m_sensor_array["DIN2"];
							_programmaticChange = false;
						}
						else
						{
							_programmaticChange = true;
							comboBox_Din2.SelectedIndex = comboBox_Din2.FindStringExact("None");
							_programmaticChange = false;
						}
						if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array.ContainsKey("DIN2") && string.Equals(m_sensor_array["DIN1"], m_sensor_array["DIN2"]) && m_sensor_status["DIN1"] == m_sensor_status["DIN2"])
						{
							m_sensor_status["DIN1"] = false;
						}
						value = CheckNumofBytesLeft();
						label_bytes.Text = $"Number of Bytes Left: {value}";
						return;
					}
					break;
				// Any other item text changes neither dictionary, and the label is still refreshed
				// below.
				default:
					break;
				}
			}
			// Reached after every accepted choice, after None, and after each dialog cancel. The
			// byte count is recomputed with the parameterless overload once the dictionaries have
			// been updated.
			value = CheckNumofBytesLeft();
			label_bytes.Text = $"Number of Bytes Left: {value}";
		}
	}
}
