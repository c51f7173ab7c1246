/*
 * Packs the configured channels into the application data block m_applicationdata. Each entry of
 * m_sensor_array pairs a channel name (AIN1/2, AOUT1/2, DIN1/2, DOUT1/2) with a sensor-type
 * string, and the entry selects one per-channel record. That record is serialized with
 * Converter.ObjectToByteArray and copied in by UpdateData at a running offset, so records sit back
 * to back with a fixed size per type. m_sensor_status decides whether a channel writes a record of
 * its own; when both channels of a pair share a type and one is off, the other's record carries
 * both chan values. The block ends with two zero bytes and a 16-bit checksum stored low byte
 * first.
 */
using CalmeFen.ApplicationType;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalmeFen.ApplicationType
{
    public partial class IOControllerApplicationForm : Form
    {
        //==================================
        //          Private
        //==================================
        private void UpdateApplicationData()
        {
            // Runs before any byte is written. The loop emits records in the order m_sensor_array
            // enumerates its entries, and each record's offset depends on every record before it.
            // Any change to that order therefore has to be made before this point.
            SortApplicationID();

            // Byte offset in m_applicationdata where the next record starts. Every UpdateData call
            // below is followed by a fixed step for its record type, so after the loop this holds
            // the total length of all records. With no records written it stays 0, and the
            // terminator and checksum then occupy bytes 0 to 3.
            int index = 0;

            // An entry whose channel name or type string matches no case below writes nothing and
            // leaves index unchanged, so it takes no space in the block.
            foreach (KeyValuePair<string, string> sensor in m_sensor_array)
            {
                // Channels come in pairs, and every case checks the partner's entry before
                // writing. Fields ending in 0 are written for the first channel of a pair, and
                // fields ending in 1 for the second.
                switch (sensor.Key)
                {
                    case "AIN1":
                        // The type string picks AIN1's record and its size: 5 bytes for Generic
                        // AIN and Air Temperature, 18 for Water Level, 38 for Wind Vane and 14 for
                        // Hot Wire Wind Speed.
                        switch (sensor.Value)
                        {
                            case "Generic AIN":
                                {
                                    // A channel whose status is false writes no record of its own.
                                    // Its chan value can still reach the block through the
                                    // partner's merged record, as handled below. The channel name
                                    // must be a key of m_sensor_status for this lookup to succeed.
                                    if (!m_sensor_status["AIN1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && !m_sensor_status["AIN2"])
                                    {
                                        // Taken only when AIN2 is configured with the same type
                                        // string as AIN1 and AIN2's status is false. AIN2's chan
                                        // bits are ORed into the AIN1 record, so one record stands
                                        // for both channels. Later in the loop, AIN2's own case
                                        // stops at its status check and writes nothing.
                                        Generic local_data = m_generic_ain0;
                                        // Worked example: if m_generic_ain0.chan held 0x01 and
                                        // m_generic_ain1.chan held 0x02, the record written
                                        // carries chan 0x03. Every other field comes from the AIN1
                                        // record.
                                        local_data.chan |= m_generic_ain1.chan;

                                        // UpdateData copies every serialized byte, whatever their
                                        // count, so the step that follows must agree with that
                                        // count.
                                        UpdateData(index, Converter.ObjectToByteArray(local_data));
                                        // The next record is written at the new offset, so 5 has
                                        // to equal the serialized size of Generic. A larger
                                        // serialized size would be partly overwritten by the next
                                        // record. A smaller one would leave a gap holding whatever
                                        // the buffer already contained.
                                        index += 5;

                                        // This break leaves only the inner switch. The break after
                                        // that switch ends AIN1's handling, and the foreach then
                                        // moves to the next entry.
                                        break;
                                    }

                                    // Reached when AIN2 is absent, has a different type, or is
                                    // itself on. AIN1 then writes its record alone, and an AIN2
                                    // that is on writes its own record when the loop reaches it.
                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_ain0));

                                    index += 5;
                                    break;
                                }
                            case "Water Level":
                                {
                                    if (!m_sensor_status["AIN1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && !m_sensor_status["AIN2"])
                                    {
                                        // Water Level follows the Generic AIN rule: AIN2's chan is
                                        // folded into the AIN1 record when both channels hold
                                        // Water Level and AIN2 is off.
                                        Water_Level local_data = m_water_level_chan0;
                                        local_data.chan |= m_water_level_chan1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        // 18 bytes per Water_Level record. The merged path and the
                                        // single path advance by the same amount, so the offsets
                                        // of later records do not depend on which path ran.
                                        index += 18;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_water_level_chan0));

                                    index += 18;
                                    break;
                                }
                            case "Wind Vane":
                                {
                                    if (!m_sensor_status["AIN1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && !m_sensor_status["AIN2"])
                                    {
                                        // Wind Vane pairing uses the same rule. In the merged
                                        // record every field except chan comes from
                                        // m_wind_vane_chan0.
                                        Wind_Vane local_data = m_wind_vane_chan0;
                                        local_data.chan |= m_wind_vane_chan1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        // 38 bytes per Wind_Vane record. The same value appears on
                                        // the single path below and in the AIN2 Wind Vane case,
                                        // and all three must change together.
                                        index += 38;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_wind_vane_chan0));

                                    index += 38;
                                    break;
                                }
                            case "Hot Wire Wind Speed":
                                {
                                    if (!m_sensor_status["AIN1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support (including Temperature support ( both have to be hot wire sensors ))
                                    if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"])
                                    {
                                        // Hot wire records merge only when the temp field is 0 in
                                        // both channel records and AIN2 is off. If either temp is
                                        // nonzero, control falls to the single write below even
                                        // though both channels share the type. An AIN2 that is off
                                        // then adds nothing to the block; for example, chan0.temp
                                        // 0 and chan1.temp 1 leave only AIN1's own 14-byte record.
                                        if (m_wind_speed_hw_chan0.temp == 0 && m_wind_speed_hw_chan1.temp == 0 && !m_sensor_status["AIN2"])
                                        {
                                            Wind_Speed_HW local_data = m_wind_speed_hw_chan0;
                                            local_data.chan |= m_wind_speed_hw_chan1.chan;

                                            UpdateData(index, Converter.ObjectToByteArray(local_data));
                                            // 14 bytes per Wind_Speed_HW record, on both paths.
                                            index += 14;

                                            break;
                                        }
                                    }

                                    // Reached when AIN2 is absent or differs in type, when either
                                    // temp is nonzero, or when AIN2 is on.
                                    UpdateData(index, Converter.ObjectToByteArray(m_wind_speed_hw_chan0));

                                    index += 14;
                                    break;
                                }
                            case "Air Temperature":
                                {
                                    if (!m_sensor_status["AIN1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AIN2") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && !m_sensor_status["AIN2"])
                                    {
                                        // Air Temperature writes Wind_Speed_Temp records of 5
                                        // bytes each, and pairs under the same rule as Generic
                                        // AIN.
                                        Wind_Speed_Temp local_data = m_wind_speed_temp_chan0;
                                        local_data.chan |= m_wind_speed_temp_chan1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_wind_speed_temp_chan0));

                                    index += 5;
                                    break;
                                }
                        }

                        // The inner breaks leave only the inner switch. This outer break ends the
                        // AIN1 case, and C# requires it so that control does not fall into the
                        // AIN2 case.
                        break;
                    case "AIN2":
                        // AIN2 mirrors AIN1 with the roles swapped: it writes the chan1 fields and
                        // folds in AIN1's chan when AIN1 is off. If both channels share a type and
                        // both are off, the block gets no record for either.
                        switch (sensor.Value)
                        {
                            case "Generic AIN":
                                {
                                    if (!m_sensor_status["AIN2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && !m_sensor_status["AIN1"])
                                    {
                                        // The base record here is the AIN2 one, so in the merged
                                        // record every field except chan comes from
                                        // m_generic_ain1.
                                        Generic local_data = m_generic_ain1;
                                        local_data.chan |= m_generic_ain0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));
                                        index += 5;

                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_ain1));

                                    index += 5;
                                    break;
                                }
                            case "Water Level":
                                {
                                    if (!m_sensor_status["AIN2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && !m_sensor_status["AIN1"])
                                    {
                                        // Same Water Level pairing with AIN1 as the partner. The
                                        // result is 18 bytes either way.
                                        Water_Level local_data = m_water_level_chan1;
                                        local_data.chan |= m_water_level_chan0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 18;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_water_level_chan1));

                                    index += 18;
                                    break;
                                }
                            case "Wind Vane":
                                {
                                    if (!m_sensor_status["AIN2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && !m_sensor_status["AIN1"])
                                    {
                                        // Wind Vane from the AIN2 side: m_wind_vane_chan1 supplies
                                        // every field except the combined chan.
                                        Wind_Vane local_data = m_wind_vane_chan1;
                                        local_data.chan |= m_wind_vane_chan0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 38;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_wind_vane_chan1));

                                    index += 38;
                                    break;
                                }
                            case "Hot Wire Wind Speed":
                                {
                                    if (!m_sensor_status["AIN2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"])
                                    {
                                        // The temp test is the same as on the AIN1 side. Both temp
                                        // fields must be 0 for a merge, whichever channel does the
                                        // writing.
                                        if (m_wind_speed_hw_chan0.temp == 0 && m_wind_speed_hw_chan1.temp == 0 && !m_sensor_status["AIN1"])
                                        {
                                            Wind_Speed_HW local_data = m_wind_speed_hw_chan1;
                                            local_data.chan |= m_wind_speed_hw_chan0.chan;

                                            UpdateData(index, Converter.ObjectToByteArray(local_data));
                                            index += 14;

                                            break;
                                        }
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_wind_speed_hw_chan1));

                                    index += 14;
                                    break;
                                }
                            case "Air Temperature":
                                {
                                    if (!m_sensor_status["AIN2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AIN1") && m_sensor_array["AIN1"] == m_sensor_array["AIN2"] && !m_sensor_status["AIN1"])
                                    {
                                        // Air Temperature from the AIN2 side, 5 bytes, with AIN1's
                                        // chan merged when AIN1 is off.
                                        Wind_Speed_Temp local_data = m_wind_speed_temp_chan1;
                                        local_data.chan |= m_wind_speed_temp_chan0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_wind_speed_temp_chan1));

                                    index += 5;
                                    break;
                                }
                        }

                        // Ends the AIN2 case.
                        break;
                    case "AOUT1":
                        // AOUT1 record sizes are 5 bytes for Generic AOUT, 48 for 0-10V Dimmer, 50
                        // for 1-10V Dimmer, 54 for Tunable White and 98 for Tunable White +
                        // Dimmer.
                        switch (sensor.Value)
                        {
                            case "Generic AOUT":
                                {
                                    if (!m_sensor_status["AOUT1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && !m_sensor_status["AOUT2"])
                                    {
                                        // Generic AOUT follows the Generic AIN rule, with AOUT2 as
                                        // the partner.
                                        Generic local_data = m_generic_aout0;
                                        local_data.chan |= m_generic_aout1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_aout0));

                                    index += 5;
                                    break;
                                }
                            case "0-10V Dimmer":
                                {
                                    if (!m_sensor_status["AOUT1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && !m_sensor_status["AOUT2"])
                                    {
                                        // For the 0-10V dimmer, AOUT2's chan is ORed into the
                                        // AOUT1 record when both channels hold this type and AOUT2
                                        // is off.
                                        Dimmer_0to10V local_data = m_dimmer_0to10v_chan0;
                                        local_data.chan |= m_dimmer_0to10v_chan1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        // 48 bytes per Dimmer_0to10V record, on both paths and in
                                        // the matching AOUT2 case.
                                        index += 48;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_dimmer_0to10v_chan0));

                                    index += 48;
                                    break;
                                }
                            case "1-10V Dimmer":
                                {
                                    if (!m_sensor_status["AOUT1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && !m_sensor_status["AOUT2"])
                                    {
                                        // The 1-10V dimmer pairs the same way, using its own
                                        // chan0/chan1 fields.
                                        Dimmer_1to10V local_data = m_dimmer_1to10v_chan0;
                                        local_data.chan |= m_dimmer_1to10v_chan1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        // 50 bytes per Dimmer_1to10V record.
                                        index += 50;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_dimmer_1to10v_chan0));

                                    index += 50;
                                    break;
                                }
                            case "Tunable White":
                                {
                                    if (!m_sensor_status["AOUT1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && !m_sensor_status["AOUT2"])
                                    {
                                        // Tunable White pairs the same way; m_tunable_white_chan0
                                        // supplies every field except chan.
                                        Tunable_White local_data = m_tunable_white_chan0;
                                        local_data.chan |= m_tunable_white_chan1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        // 54 bytes per Tunable_White record.
                                        index += 54;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_tunable_white_chan0));

                                    index += 54;
                                    break;
                                }
                            case "Tunable White + Dimmer":
                                {
                                    if (!m_sensor_status["AOUT1"])
                                    {
                                        break;
                                    }

                                    /// Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AOUT2") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && !m_sensor_status["AOUT2"])
                                    {
                                        // This paired branch ORs in no chan value. It writes
                                        // m_tunable_white_dimmer_chan0 as it stands, exactly as
                                        // the single path below does, so both paths produce the
                                        // same 98 bytes.
                                        Tunable_White_Dimmer local_data = m_tunable_white_dimmer_chan0;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        // AOUT2 never writes a record of this type, so this AOUT1
                                        // record is the only one of its kind in the block.
                                        index += 98;
                                        break;
                                    }

                                    // Written whenever AOUT1 is on, whatever AOUT2 holds.
                                    UpdateData(index, Converter.ObjectToByteArray(m_tunable_white_dimmer_chan0));

                                    index += 98;
                                    break;
                                }
                        }

                        // Ends the AOUT1 case.
                        break;
                    case "AOUT2":
                        // AOUT2 has the same cases as AOUT1, except that it writes nothing for the
                        // combined tunable white type.
                        switch (sensor.Value)
                        {
                            // Writes nothing and leaves index unchanged. If AOUT1 is off, the
                            // block contains no Tunable White + Dimmer record at all, whatever
                            // AOUT2's status is.
                            case "Tunable White + Dimmer":
                                {
                                    /// Do nothing here. This is only set in AOUT1
                                }
                                break;
                            case "Generic AOUT":
                                {
                                    if (!m_sensor_status["AOUT2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && !m_sensor_status["AOUT1"])
                                    {
                                        // Generic AOUT from the AOUT2 side: m_generic_aout1 is the
                                        // base, and AOUT1's chan is merged in when AOUT1 is off.
                                        Generic local_data = m_generic_aout1;
                                        local_data.chan |= m_generic_aout0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_aout1));

                                    index += 5;
                                    break;
                                }
                            case "0-10V Dimmer":
                                {
                                    if (!m_sensor_status["AOUT2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && !m_sensor_status["AOUT1"])
                                    {
                                        // 0-10V dimmer from the AOUT2 side, 48 bytes, merged with
                                        // AOUT1's chan when AOUT1 is off.
                                        Dimmer_0to10V local_data = m_dimmer_0to10v_chan1;
                                        local_data.chan |= m_dimmer_0to10v_chan0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 48;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_dimmer_0to10v_chan1));

                                    index += 48;
                                    break;
                                }
                            case "1-10V Dimmer":
                                {
                                    if (!m_sensor_status["AOUT2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && !m_sensor_status["AOUT1"])
                                    {
                                        // 1-10V dimmer from the AOUT2 side, 50 bytes, with the
                                        // same pairing rule.
                                        Dimmer_1to10V local_data = m_dimmer_1to10v_chan1;
                                        local_data.chan |= m_dimmer_1to10v_chan0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 50;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_dimmer_1to10v_chan1));

                                    index += 50;
                                    break;
                                }
                            case "Tunable White":
                                {
                                    if (!m_sensor_status["AOUT2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("AOUT1") && m_sensor_array["AOUT1"] == m_sensor_array["AOUT2"] && !m_sensor_status["AOUT1"])
                                    {
                                        // Tunable White from the AOUT2 side, 54 bytes, with the
                                        // same pairing rule.
                                        Tunable_White local_data = m_tunable_white_chan1;
                                        local_data.chan |= m_tunable_white_chan0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 54;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_tunable_white_chan1));

                                    index += 54;
                                    break;
                                }
                        }

                        // Ends the AOUT2 case.
                        break;
                    case "DIN1":
                        // DIN1 record sizes are 5 bytes for Generic DIN and Switch, and 10 for
                        // Wind Speed Cup Anemometer and Rain Gauge.
                        switch (sensor.Value)
                        {
                            case "Generic DIN":
                                {
                                    if (!m_sensor_status["DIN1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && !m_sensor_status["DIN2"])
                                    {
                                        // Generic DIN follows the Generic AIN rule, with DIN2 as
                                        // the partner.
                                        Generic local_data = m_generic_din0;
                                        local_data.chan |= m_generic_din1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_din0));

                                    index += 5;
                                    break;
                                }
                            case "Wind Speed Cup Anemometer":
                                {
                                    if (!m_sensor_status["DIN1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && !m_sensor_status["DIN2"])
                                    {
                                        // Cup anemometer records pair the same way; DIN2's chan
                                        // joins the DIN1 record when DIN2 is off.
                                        Wind_Speed_Cup local_data = m_wind_speed_cup_chan0;
                                        local_data.chan |= m_wind_speed_cup_chan1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        // 10 bytes per Wind_Speed_Cup record.
                                        index += 10;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_wind_speed_cup_chan0));

                                    index += 10;
                                    break;
                                }
                            case "Rain Gauge":
                                {
                                    if (!m_sensor_status["DIN1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && !m_sensor_status["DIN2"])
                                    {
                                        // Rain Gauge writes the m_rain_bucket records, 10 bytes
                                        // each, and pairs with DIN2 under the same rule.
                                        Rain_Gauge local_data = m_rain_bucket_chan0;
                                        local_data.chan |= m_rain_bucket_chan1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 10;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_rain_bucket_chan0));

                                    index += 10;
                                    break;
                                }
                            case "Switch":
                                {
                                    if (!m_sensor_status["DIN1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DIN2") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && !m_sensor_status["DIN2"])
                                    {
                                        // Switch writes Generic records from their own fields,
                                        // m_generic_switch0/1. It takes the same 5 bytes as
                                        // Generic DIN but never reads the Generic DIN fields.
                                        Generic local_data = m_generic_switch0;
                                        local_data.chan |= m_generic_switch1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_switch0));

                                    index += 5;
                                    break;
                                }
                        }

                        // Ends the DIN1 case.
                        break;
                    case "DIN2":
                        // DIN2 mirrors DIN1. It writes the fields ending in 1 and merges DIN1's
                        // chan when DIN1 is off.
                        switch (sensor.Value)
                        {
                            case "Generic DIN":
                                {
                                    if (!m_sensor_status["DIN2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && !m_sensor_status["DIN1"])
                                    {
                                        Generic local_data = m_generic_din1;
                                        local_data.chan |= m_generic_din0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_din1));

                                    index += 5;
                                    break;
                                }
                            case "Wind Speed Cup Anemometer":
                                {
                                    if (!m_sensor_status["DIN2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && !m_sensor_status["DIN1"])
                                    {
                                        // Cup anemometer from the DIN2 side, 10 bytes.
                                        Wind_Speed_Cup local_data = m_wind_speed_cup_chan1;
                                        local_data.chan |= m_wind_speed_cup_chan0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 10;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_wind_speed_cup_chan1));

                                    index += 10;
                                    break;
                                }
                            case "Rain Gauge":
                                {
                                    if (!m_sensor_status["DIN2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && !m_sensor_status["DIN1"])
                                    {
                                        // Rain Gauge from the DIN2 side, 10 bytes.
                                        Rain_Gauge local_data = m_rain_bucket_chan1;
                                        local_data.chan |= m_rain_bucket_chan0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 10;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_rain_bucket_chan1));

                                    index += 10;
                                    break;
                                }
                            case "Switch":
                                {
                                    if (!m_sensor_status["DIN2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DIN1") && m_sensor_array["DIN1"] == m_sensor_array["DIN2"] && !m_sensor_status["DIN1"])
                                    {
                                        // Switch from the DIN2 side: m_generic_switch1 is the base
                                        // record, and it is 5 bytes.
                                        Generic local_data = m_generic_switch1;
                                        local_data.chan |= m_generic_switch0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_switch1));

                                    index += 5;
                                    break;
                                }
                        }

                        break;
                    case "DOUT1":
                        // All three DOUT types write 5-byte Generic records, each kept in its own
                        // pair of fields. A LOOP or TIMER channel therefore never takes data from
                        // the plain Generic DOUT fields.
                        switch (sensor.Value)
                        {
                            case "Generic DOUT":
                                {
                                    if (!m_sensor_status["DOUT1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DOUT2") && m_sensor_array["DOUT1"] == m_sensor_array["DOUT2"] && !m_sensor_status["DOUT2"])
                                    {
                                        // Plain Generic DOUT pairing, with DOUT2 as the partner.
                                        Generic local_data = m_generic_dout0;
                                        local_data.chan |= m_generic_dout1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_dout0));

                                    index += 5;
                                    break;
                                }
                            case "Generic DOUT LOOP":
                                {
                                    if (!m_sensor_status["DOUT1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DOUT2") && m_sensor_array["DOUT1"] == m_sensor_array["DOUT2"] && !m_sensor_status["DOUT2"])
                                    {
                                        // The LOOP variant pairs under the same rule, using
                                        // m_generic_dout_loop0/1.
                                        Generic local_data = m_generic_dout_loop0;
                                        local_data.chan |= m_generic_dout_loop1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_dout_loop0));

                                    index += 5;
                                    break;
                                }
                            case "Generic DOUT TIMER":
                                {
                                    if (!m_sensor_status["DOUT1"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DOUT2") && m_sensor_array["DOUT1"] == m_sensor_array["DOUT2"] && !m_sensor_status["DOUT2"])
                                    {
                                        // The TIMER variant pairs under the same rule, using
                                        // m_generic_dout_timer0/1.
                                        Generic local_data = m_generic_dout_timer0;
                                        local_data.chan |= m_generic_dout_timer1.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_dout_timer0));

                                    index += 5;
                                    break;
                                }
                        }

                        break;
                    case "DOUT2":
                        // DOUT2 mirrors DOUT1. It writes the fields ending in 1 and merges DOUT1's
                        // chan when DOUT1 is off.
                        switch (sensor.Value)
                        {
                            case "Generic DOUT":
                                {
                                    if (!m_sensor_status["DOUT2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DOUT1") && m_sensor_array["DOUT1"] == m_sensor_array["DOUT2"] && !m_sensor_status["DOUT1"])
                                    {
                                        Generic local_data = m_generic_dout1;
                                        local_data.chan |= m_generic_dout0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_dout1));

                                    index += 5;
                                    break;
                                }
                            case "Generic DOUT LOOP":
                                {
                                    if (!m_sensor_status["DOUT2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DOUT1") && m_sensor_array["DOUT1"] == m_sensor_array["DOUT2"] && !m_sensor_status["DOUT1"])
                                    {
                                        // LOOP from the DOUT2 side.
                                        Generic local_data = m_generic_dout_loop1;
                                        local_data.chan |= m_generic_dout_loop0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_dout_loop1));

                                    index += 5;
                                    break;
                                }
                            case "Generic DOUT TIMER":
                                {
                                    if (!m_sensor_status["DOUT2"])
                                    {
                                        break;
                                    }

                                    // Check for MIXED support
                                    if (m_sensor_array.ContainsKey("DOUT1") && m_sensor_array["DOUT1"] == m_sensor_array["DOUT2"] && !m_sensor_status["DOUT1"])
                                    {
                                        // TIMER from the DOUT2 side.
                                        Generic local_data = m_generic_dout_timer1;
                                        local_data.chan |= m_generic_dout_timer0.chan;

                                        UpdateData(index, Converter.ObjectToByteArray(local_data));

                                        index += 5;
                                        break;
                                    }

                                    UpdateData(index, Converter.ObjectToByteArray(m_generic_dout_timer1));

                                    index += 5;
                                    break;
                                }
                        }

                        // Ends the DOUT2 case, which is the last channel name the loop recognises.
                        break;
                }
            }

            // Application ends with 0x0000
            m_applicationdata[index] = 0x00;
            // The two zero bytes sit directly after the last record, at offsets index and index +
            // 1. With no records they are bytes 0 and 1.
            m_applicationdata[index + 1] = 0x00;

            // Called with start 0 and length index + 2, so the checksum spans every record and the
            // terminator, but not the two checksum bytes written next. For example, two Generic
            // records give index 10: the checksum spans bytes 0 to 11 and is stored in bytes 12
            // and 13.
            UInt16 checksum = Checksum.Compute(m_applicationdata, 0, index + 2);

            // Stored low byte first, so a checksum of 0x1234 is written as 0x34 at index + 2 and
            // 0x12 at index + 3. m_applicationdata must hold at least index + 4 elements, or these
            // writes throw IndexOutOfRangeException.
            m_applicationdata[index + 2] = (byte)(checksum & 0xFF);
            // The shift and mask keep bits 8 to 15, the high byte of the checksum.
            m_applicationdata[index + 3] = (byte)((checksum >> 8) & 0xFF);
        }

        /// <summary>
        /// Copies all of data into m_applicationdata starting at index. Array.Copy throws if the
        /// destination has fewer than index + data.Length elements, so records that overrun the
        /// buffer fail here, before the terminator is written. The offset step is taken by the
        /// caller, never from data.Length.
        /// </summary>
        private void UpdateData(int index, byte[] data)
        {
            Array.Copy(data, 0, m_applicationdata, index, data.Length);
        }
    }

}
