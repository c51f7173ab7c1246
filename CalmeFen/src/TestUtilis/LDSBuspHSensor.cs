/*
 * Builds a plain-text self-test report for an LDSBus pH sensor on the given interface. It reads
 * the device EEPROM first, so the UUID header and the backup checks come from that read, then
 * pings the device by its ID. Only when the ping gets a reply does it run an I2C read and append
 * PASS or FAIL lines for NVM, the config backup and the descriptor backup.
 */
using System;
using System.Collections.Generic;
using LDSBuslib.Interface;
using LDSBuslib.Protocol;
using LDSBuslib.EEPROM;
using LDSBuslib.Misc;

namespace CalmeFen.TestUtilis
{
    public class LDSBuspHSensor
    {
        private static byte THERMOCOUPLE_ADDRESS = 0x60;
        public static string GetReport(LDSBusInterface lds_interface, byte devID)
        {
            byte[] id = { devID };
            bool nvm_passed = false;
            EEPROMStruct e = Master.ReadEEPROM(lds_interface, devID);
            Extractor extractor = new Extractor(e);

            // Each backup check compares a primary block with its stored copy; both are computed
            // here but reported only if the device answers below.
            bool isConfigBackedUp = e.Config.Equals(e.BackupConfig);
            bool isDescriptorBackedUp = e.Descriptor.Equals(e.BackupDescriptor);

            lds_interface.SendBreak();
            // A null reply counts as no response and yields the not-responding line instead of any
            // test results.
            byte[] buffer = lds_interface.SendData(id, 1, 20);

            string ph_report = "Product Name : LDSBus pH Sensor" + Environment.NewLine;
            ph_report += "UUID :" + Converter.GetDFUUID(extractor.GetUUID()) + Environment.NewLine + Environment.NewLine;
            if (buffer != null)
            {
                
                List<byte> tmpList = new List<byte>();
                tmpList.Add((byte)MessagIDMsterToSlave.LMTS_I2C_READ);
                tmpList.Add(0x50);
                tmpList.Add(0x00);
                byte[] buffer1 = lds_interface.SendData(tmpList.ToArray(), 2, 20);
                // The NVM test passes only when the reply's second byte echoes the device ID; a
                // null reply leaves it failed.
                if (buffer1 != null && buffer1[1] == devID)
                {
                    nvm_passed = true;
                }

                if (nvm_passed)
                {
                    ph_report += Environment.NewLine + "NVM: PASS";
                }
                else
                {
                    ph_report += Environment.NewLine + "NVM : FAIL";
                }

                if (isConfigBackedUp)
                {
                    ph_report += Environment.NewLine + "NVMBKCFG: PASS";
                }
                else
                {
                    ph_report += Environment.NewLine + "NVMBKCFG: FAIL";
                }

                if (isDescriptorBackedUp)
                {
                    ph_report += Environment.NewLine + "NVMBKDES: PASS";
                }
                else
                {
                    ph_report += Environment.NewLine + "NVMBKDES: FAIL";
                }

            }
            else
            {
                ph_report += Environment.NewLine + "Devcie not responding";
            }
            return ph_report;
        }
    }
}
