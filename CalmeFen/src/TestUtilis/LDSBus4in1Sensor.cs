/*
 * Builds a text pass/fail report for an LDSBus 4in1 sensor by exchanging messages with it over an
 * LDSBus interface. GetReport first reads the device's EEPROM and compares the primary and backup
 * config and descriptor blocks. It then sends a break and a one-byte probe carrying the device ID.
 * If the probe gets a reply, it runs four bus checks in turn. Each check builds a request whose
 * first byte is a master-to-slave message ID and judges the result by fixed bytes in the reply.
 * Results are appended as lines after the product name and UUID; with no reply, only a
 * not-responding line follows them.
 */
using System;
using System.Collections.Generic;
using LDSBuslib.Protocol;

namespace CalmeFen.TestUtilis
{
    public class LDSBus4in1Sensor
    {
        /// <summary>
        /// Shifting 0x80 right by one stores 0x40, the address byte put in the HDC request.
        /// </summary>
        private static byte HDC1080_ADDRESS = (0x80) >> 1;    // 0x80

        /// <summary>
        /// Shifting 0x52 right by one stores 0x29.
        /// </summary>
        private static byte ALS_ADDRESS = (0x52) >> 1;        // 0x52

        private const byte MCP4461_ADDRESS = 0x2C;

        public static string GetReport(LDSBuslib.Interface.LDSBusInterface lds_interface, byte devID)
        {
            // A one-byte payload holding only the device ID, sent as the availability probe below.
            byte[] recvData = new byte[1] { devID };

            bool hdc_passed = false;
            bool als_passed = false;
            bool nvm_passed = false;
            bool digi_pot = false;


            // The EEPROM is read before the break and probe, so the UUID and the backup
            // comparisons come from this read even when the device later gives no reply.
            LDSBuslib.EEPROM.EEPROMStruct eepromData = LDSBuslib.Protocol.Master.ReadEEPROM(lds_interface, devID);
            LDSBuslib.EEPROM.Extractor extractEE = new LDSBuslib.EEPROM.Extractor(eepromData);

            // Each of these passes only when the primary and backup blocks compare equal through
            // Equals.
            bool bkupcfg_pass = (eepromData.Config.Equals(eepromData.BackupConfig));
            bool bkupdes_pass = (eepromData.Descriptor.Equals(eepromData.BackupDescriptor));

            lds_interface.SendBreak();

            byte[] do_respond = lds_interface.SendData(recvData, 1, 20);    // check availability

            string report_str = "Product Name : LDSBus 4in1 Sensor" + Environment.NewLine;
            report_str += "UUID :" + LDSBuslib.Misc.Converter.GetDFUUID(extractEE.GetUUID()) + Environment.NewLine + Environment.NewLine;
            // A null reply skips every bus test, and the EEPROM backup results are then left out
            // of the report.
            if (do_respond != null)
            {
                List<byte> outData = new List<byte>();

                #region HDC test

                outData.Add((byte)LDSBuslib.Protocol.MessagIDMsterToSlave.LMTS_I2C_WRITE_READ);
                outData.Add(HDC1080_ADDRESS);
                outData.Add(0xfe);
                outData.Add(2);

                byte[] do_hdc = lds_interface.SendData(outData.ToArray(), 6, 20);

                // Passes only when reply bytes 2 and 3 match the expected ID; a null or different
                // reply leaves the flag false.
                if (do_hdc != null && do_hdc[2] == 0x54 && do_hdc[3] == 0x49)      // PROD ID = 0x5449
                    hdc_passed = true;

                do_hdc = null;

                #endregion

                #region ALS Test

                List<byte> out_als = new List<byte>();
                out_als.Add((byte)LDSBuslib.Protocol.MessagIDMsterToSlave.LMTS_I2C_READ);
                out_als.Add(ALS_ADDRESS);
                out_als.Add(0b10000111);        // A088 LX_DATA_0_Lo


                byte[] do_als = lds_interface.SendData(out_als.ToArray(), 2, 20);

                if (do_als!=null && do_als[1] == 5)                     // [0]==MsgID, [1]== VendorID.  A088's VendorID = 0X05
                    als_passed = true;

                #endregion

                #region NVM Test
                List<byte> out_dev = new List<byte>();
                out_dev.Add( (byte)LDSBuslib.Protocol.MessagIDMsterToSlave.LMTS_I2C_READ);
                // Decimal 80 is 0x50.
                out_dev.Add(80);                // NVM address 80
                out_dev.Add(0x00);

                byte[] nvm_data = lds_interface.SendData(out_dev.ToArray(), 2, 20);

                if (nvm_data != null)
                {
                    // Passes only if byte 1 of the reply equals the device ID sent in the probe.
                    if (nvm_data[1] == devID)
                    {
                        nvm_passed = true;
                    }
                }

                #endregion

                #region Digital POT Test

                List<byte> out_digi = new List<byte>();

                out_digi.Add((byte)LDSBuslib.Protocol.MessagIDMsterToSlave.LMTS_I2C_WRITE);
                out_digi.Add((MCP4461_ADDRESS));
                out_digi.Add(0x00);       // write to volatile wiper0              
                out_digi.Add(0xAA);                         // arbitrary data

                // The write reply is discarded; only the read-back below decides the result.
                byte[] write_digi = lds_interface.SendData(out_digi.ToArray(), 0, 5);
                write_digi = null;

                // Waits 100 ms between the write and the read-back.
                System.Threading.Thread.Sleep(100);

                out_digi.Clear();
                out_digi.Add((byte)LDSBuslib.Protocol.MessagIDMsterToSlave.LMTS_I2C_READ);
                out_digi.Add(MCP4461_ADDRESS);
                out_digi.Add(0x00);       //  read  wiper0 address

                byte[] read_digi = lds_interface.SendData(out_digi.ToArray(), 2, 5);

                // Passes only if the wiper reads back the 0xAA just written, so a stale or default
                // value fails.
                if ((read_digi != null) && (read_digi[1] == 0xAA))
                {
                    digi_pot = true;
                }
                #endregion

                // Lines are appended in a fixed order that differs from the order in which the
                // tests ran.
                if (nvm_passed)
                    report_str += Environment.NewLine + "NVM: PASS";
                else
                    report_str += Environment.NewLine + "NVM : FAIL";


                if (bkupcfg_pass)
                    report_str += Environment.NewLine + "NVMBKCFG: PASS";
                else
                    report_str += Environment.NewLine + "NVMBKCFG: FAIL";

                if (bkupdes_pass)
                    report_str += Environment.NewLine + "NVMBKDES: PASS";
                else
                    report_str += Environment.NewLine + "NVMBKDES: FAIL";

                if (hdc_passed)
                    report_str += Environment.NewLine + "Temperature and Humidity Sensor : PASS";
                else
                    report_str += Environment.NewLine + "Temperature and Humidity Sensor : FAIL";

                if (als_passed)
                    report_str += Environment.NewLine + "Ambient Light Sensor  : PASS";
                else
                    report_str += Environment.NewLine + "Ambient Light Sensor  : FAIL";

                if (digi_pot)
                    report_str += Environment.NewLine + "Digital POT  : PASS";
                else
                {
                    report_str += Environment.NewLine + "Digital POT  : FAIL";
                }
            }
            else
            {
                report_str += Environment.NewLine + "Devcie not responding";
            }

            return report_str;
        }
    }
}
