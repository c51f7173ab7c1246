/*
 * Builds a text test report for one LDS bus device. It reads the device's EEPROM through
 * Master.ReadEEPROM and compares the primary config and descriptor with their backups. It then
 * sends a break and the device ID on the interface. If the device answers, it runs an I2C
 * write-read to get a status word and an I2C read to get a byte to check against the ID, and
 * appends a PASS or FAIL line for each check. The product name and UUID head the report either
 * way.
 */
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalmeFen.TestUtilis
{
    public class LDSBusIRBlaster
    {
        /// <summary>
        /// Sent as the target byte after the write-read message ID.
        /// </summary>
        private static byte IRBLASTER_ADDRESS = 0x58;

        public static string GetReport(LDSBusInterface lds_interface, byte devID)
        {
            byte[] IRBlaster_DevID = { devID };

            bool IRBlasterFlag = false;
            bool NVMFlag = false;

            EEPROMStruct eepromData = Master.ReadEEPROM(lds_interface, devID);

            Extractor exctractor = new Extractor(eepromData);

            // Both backup comparisons are made before any bus traffic, but they are reported only
            // when the device answers the ID send below.
            bool bkconfig = eepromData.Config.Equals(eepromData.BackupConfig);
            bool bkdesc = eepromData.Descriptor.Equals(eepromData.BackupDescriptor);

            lds_interface.SendBreak();

            // Expects a 1-byte reply; a null reply skips every check and leaves only the "not
            // responding" line.
            byte[] DevID = lds_interface.SendData(IRBlaster_DevID, 1, 20);

            string productName = Converter.GetDFName(exctractor.GetProductName());
            // Cuts the name at its first null; a name that fills its whole field has none and
            // stays whole.
            productName = productName.Split('\0')[0];

            string Result = "Product Name : " + productName + Environment.NewLine;
            Result += "UUID :" + Converter.GetDFUUID(exctractor.GetUUID()) + Environment.NewLine + Environment.NewLine;


            if (DevID != null)
            {
                List<byte> command_list = new List<byte>();
                command_list.Add((byte)MessagIDMsterToSlave.LMTS_I2C_WRITE_READ);
                command_list.Add(IRBLASTER_ADDRESS);
                command_list.Add(2);
                command_list.Add(2);

                byte[] IRBlasterStatus = lds_interface.SendData(command_list.ToArray(), 6, 20);

                if (IRBlasterStatus != null)
                {
                    // Bytes 2 and 3 form a big-endian word: 0x03 and 0x00 give 0x0300, which
                    // passes the first mask. 0x01 and 0x03 give 0x0103, which passes the second.
                    // 0x0201 passes neither.
                    int intermediateStatus = (IRBlasterStatus[2] << 8) + IRBlasterStatus[3];

                    if ((intermediateStatus & 0x300) == 0x300)
                    {
                        IRBlasterFlag = true;
                    }

                    if ((intermediateStatus & 0x3) == 0x3)
                    {
                        IRBlasterFlag = true;
                    }
                }


                List<byte> list1 = new List<byte>();
                list1.Add((byte)MessagIDMsterToSlave.LMTS_I2C_READ);
                list1.Add(0x50);
                list1.Add(0);

                byte[] NVM_Data = lds_interface.SendData(list1.ToArray(), 2, 20);

                // Byte 1 of the 2-byte reply must equal devID; a null reply counts as FAIL.
                if (NVM_Data != null && NVM_Data[1] == devID)
                {
                    NVMFlag = true;
                }
                
                if (NVMFlag)
                {
                    Result += Environment.NewLine + "NVM: PASS";
                }
                else
                {
                    Result += Environment.NewLine + "NVM : FAIL";
                }

                if (bkconfig)
                {
                    Result += Environment.NewLine + "NVMBKCFG: PASS";
                }
                else
                {
                    Result += Environment.NewLine + "NVMBKCFG: FAIL";
                }

                if (bkdesc)
                {
                    Result += Environment.NewLine + "NVMBKDES: PASS";
                }
                else
                {
                    Result += Environment.NewLine + "NVMBKDES: FAIL";
                }

                // Stays false if the status reply was null, so IRBlaster then reports FAIL.
                if (IRBlasterFlag)
                {
                    Result += Environment.NewLine + "IRBlaster : PASS";
                }
                else
                {
                    Result += Environment.NewLine + "IRBlaster : FAIL";
                }

            }
            else
            {
                Result += Environment.NewLine + "Devcie not responding";
            }


            return Result;
        }
    }
}
