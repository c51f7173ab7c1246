/*
 * Builds a plain-text self-test report for one thermocouple device on the bus. It reads the
 * device's EEPROM record and compares the main and backup config and descriptor, then sends a
 * break and a one-byte addressing frame. Only if that frame gets a reply does it issue two I2C
 * commands through the device, one to the sensor chip and one to the NVM, and append a PASS or
 * FAIL line for each check. Without a reply the report holds just the header and a not-responding
 * line.
 */
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using System;
using System.Collections.Generic;

namespace CalmeFen.TestUtilis
{
    public class LDSBusThermocouple
    {
        /// <summary>
        /// I2C address placed in the write-read command that probes the sensor chip.
        /// </summary>
        private static byte THERMOCOUPLE_ADDRESS = 0x60;

        public static string GetReport(LDSBusInterface lds_interface, byte devID)
        {
            byte[] dataBuf = new byte[] { devID };

            bool isTSDetected = false;
            bool isNVMDetected = false;

            EEPROMStruct ees = Master.ReadEEPROM(lds_interface, devID);
            Extractor ene = new Extractor(ees);

            // These backup comparisons only reach the report when the device answers the
            // addressing frame below.
            bool isBKCFG = ees.Config.Equals(ees.BackupConfig);
            bool isBKDES = ees.Descriptor.Equals(ees.BackupDescriptor);

            // The break followed by the device ID addresses the device; the reply only decides
            // whether the tests run, and its contents are not inspected.
            lds_interface.SendBreak();
            byte[] buffer = lds_interface.SendData(dataBuf, 1, 20);

            string ResponseText = @"Product Name : LDSBus Thermocouple Sensor" + Environment.NewLine;
            ResponseText += "UUID :" + Converter.GetDFUUID(ene.GetUUID()) + Environment.NewLine + Environment.NewLine;

            if (buffer != null)
            {
                List<byte> dataList = new List<byte>();
                // The frame is the message ID, the chip address, then two parameter bytes, and a
                // 6-byte reply is requested.
                dataList.Add((byte)MessagIDMsterToSlave.LMTS_I2C_WRITE_READ);
                dataList.Add(THERMOCOUPLE_ADDRESS);
                dataList.Add(0x20);
                dataList.Add(0x02);

                byte[] readbuffer = lds_interface.SendData(dataList.ToArray(), 6, 20);
                if (readbuffer != null)
                {
                    // Reply bytes 2 and 3 form a big-endian 16-bit value. For example, 0x40 0x00
                    // gives 0x4000, which has bit 14 set, so the sensor passes, while 0x3F 0xFF
                    // fails.
                    int reading = ((readbuffer[2] << 8) + readbuffer[3]);
                    if ((reading & 0x4000) == 0x4000)
                    {
                        isTSDetected = true;
                    }
                }

                List<byte> dataList1 = new List<byte>();
                dataList1.Add((byte)MessagIDMsterToSlave.LMTS_I2C_READ);
                dataList1.Add(0x50);
                dataList1.Add(0x00);
                readbuffer = lds_interface.SendData(dataList1.ToArray(), 2, 20);
                if (readbuffer != null)
                {
                    // The NVM passes when byte 1 of its reply matches the device ID.
                    if (readbuffer[1] == devID)
                    {
                        isNVMDetected = true;
                    }
                }

                if (isNVMDetected == true)
                {
                    ResponseText += Environment.NewLine + "NVM: PASS";
                }
                else
                {
                    ResponseText += Environment.NewLine + "NVM : FAIL";
                }

                if (isBKCFG == true)
                {
                    ResponseText += Environment.NewLine + "NVMBKCFG: PASS";
                }
                else
                {
                    ResponseText += Environment.NewLine + "NVMBKCFG: FAIL";
                }

                if (isBKDES == true)
                {
                    ResponseText += Environment.NewLine + "NVMBKDES: PASS";
                }
                else
                {
                    ResponseText += Environment.NewLine + "NVMBKDES: FAIL";
                }

                if (isTSDetected == true)
                {
                    ResponseText += Environment.NewLine + "Thermocouple Sensor : PASS";
                }
                else
                {
                    ResponseText += Environment.NewLine + "Thermocouple Sensor : FAIL";
                }

            }
            else
            {
                ResponseText += Environment.NewLine + "Devcie not responding";
            }
            return ResponseText;
        }
    }
}
