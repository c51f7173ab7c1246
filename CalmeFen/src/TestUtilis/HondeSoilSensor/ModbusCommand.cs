/*
 * Exchanges framed byte commands with a device through an LDSBusInterface, using the slots 0x91,
 * 0x92, 0x97 and 0x98 at address 0. The pull-mode methods read slot 0x91 and, only when it differs
 * from the wanted value (1 to exit, 0 to enter), write that value, wait, and read it back to
 * confirm. The Send methods wrap any byte array with a leading count byte and a Checksum.Compute
 * value and write it to slot 0x97. ModBusReceiveCommand waits for slot 0x92 to read 4 before it
 * pulls data from slot 0x98. The Generate methods only build plain Modbus frames ending in a CRC16
 * and send nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LDSBuslib.Interface;
using LDSBuslib.Protocol;

namespace CalmeFen.TestUtilis.HondeSoilSensor
{
    /// <summary>
    /// Holds no state; every method takes the bus interface as an argument.
    /// </summary>
    public static class ModbusCommand
    {
        /// <summary>
        /// Returns true at once if byte 1 of the first read of slot 0x91 is already 1, so no write
        /// is made in that case.
        /// </summary>
        public static bool ExitPullMode(LDSBusInterface _ldsInterface)
        {                       
            byte[] command = new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_READ, 0, 0x91 };
            var receivebytes = _ldsInterface.SendData(command, 2, 100);
            if (receivebytes != null && receivebytes[1] == 1)
            {
                return true;
            }

            // write pull mode
            byte[] pullmodecmd = new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_WRITE, 0, 0x91, 1 };
            // The reply to this write is ignored; success rests only on the read that follows.
            _ldsInterface.SendData(pullmodecmd, 1, 10);
            System.Threading.Thread.Sleep(100);
            command = new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_READ, 0, 0x91 };
            receivebytes = _ldsInterface.SendData(command, 2, 100);
            if (receivebytes != null)
            {
                // A null reread, or any byte-1 value other than 1, gives false.
                if (receivebytes[1] == 1)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Mirrors ExitPullMode but checks for and writes 0 instead of 1.
        /// </summary>
        public static bool EnterPullMode(LDSBusInterface _ldsInterface)
        {
            byte[] command = new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_READ, 0, 0x91 };
            var receivebytes = _ldsInterface.SendData(command, 2, 100);
            if (receivebytes != null && receivebytes[1] == 0)
            {
                return true;
            }

            // write pull mode
            byte[] pullmodecmd = new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_WRITE, 0, 0x91, 0 };
            _ldsInterface.SendData(pullmodecmd, 1, 10);
            System.Threading.Thread.Sleep(100);
            command = new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_READ, 0, 0x91 };
            receivebytes = _ldsInterface.SendData(command, 2, 100);
            if (receivebytes != null)
            {
                if (receivebytes[1] == 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Frame layout, for an 8-byte command: 15 bytes total, [0] the WRITEN id, [1] 0, [2] 0x97,
        /// [3] 9, [4] 8, [5..12] the command, [13] CRC low, [14] CRC high. Returns true for any
        /// non-null reply; the reply contents are not checked.
        /// </summary>
        public static bool ModBusSendWriteCommand(LDSBusInterface _ldsInterface, byte[] command)
        {
            byte[] modbus_command = new byte[command.Length + 7];
            modbus_command[0] = (byte)MessagIDMsterToSlave.LMTS_I2C_WRITEN;
            modbus_command[1] = 0;
            modbus_command[2] = 0x97;
            // Counts the leading count byte plus the command but not the two checksum bytes; the
            // cast wraps when the command is longer than 254 bytes.
            modbus_command[3] = (byte)(command.Length + 1);
            byte[] com = new byte[command.Length + 1];
            com[0] = (byte)command.Length;
            Array.Copy(command, 0, com, 1, command.Length);
            // The checksum covers only the count byte and the command, not the four header bytes.
            var crc = Checksum.Compute(com, 0, com.Length);
            Array.Copy(com, 0, modbus_command, 4, com.Length);
            modbus_command[command.Length + 5] = (byte)(crc & 0xFF);
            modbus_command[command.Length + 6] = (byte)((crc >> 8) & 0xFF);

            var receivedbytes = _ldsInterface.SendData(modbus_command, 4, 1000);
            if (receivedbytes == null)
                return false;
            else
                return true;


        }


        /// <summary>
        /// Same framing as ModBusSendWriteCommand except for the leading count byte.
        /// </summary>
        public static bool ModBusSendReadCommand(LDSBusInterface _ldsInterface, byte[] command)
        {
            byte[] modbus_command = new byte[command.Length + 7];
            modbus_command[0] = (byte)MessagIDMsterToSlave.LMTS_I2C_WRITEN;
            modbus_command[1] = 0;
            modbus_command[2] = 0x97;
            modbus_command[3] = (byte)(command.Length + 1);
            byte[] com = new byte[command.Length + 1];
            // Here the leading byte is one less than the command length, so an 8-byte command
            // carries 7; an empty command wraps to 255.
            com[0] = (byte)(command.Length - 1);
            Array.Copy(command, 0, com, 1, command.Length);
            var crc = Checksum.Compute(com, 0, com.Length);
            Array.Copy(com, 0, modbus_command, 4, com.Length);
            modbus_command[command.Length + 5] = (byte)(crc & 0xFF);
            modbus_command[command.Length + 6] = (byte)((crc >> 8) & 0xFF);

            var receivedbytes = _ldsInterface.SendData(modbus_command, 4, 1000);
            if (receivedbytes == null)
                return false;
            else
                return true;


        }
        /// <summary>
        /// The leading byte is length*2+5, so length 3 gives 11; from length 126 upward the byte
        /// cast wraps, giving 1 for 126.
        /// </summary>
        public static bool ModBusSendReadCommand(LDSBusInterface _ldsInterface, byte[] command,byte length,ref byte[] sendbytes)
        {
            byte[] modbus_command = new byte[command.Length + 7];
            modbus_command[0] = (byte)MessagIDMsterToSlave.LMTS_I2C_WRITEN;
            modbus_command[1] = 0;
            modbus_command[2] = 0x97;
            modbus_command[3] = (byte)(command.Length + 1);
            byte[] com = new byte[command.Length + 1];
            com[0] = (byte)(length * 2 + 5);
            Array.Copy(command, 0, com, 1, command.Length);
            var crc = Checksum.Compute(com, 0, com.Length);
            Array.Copy(com, 0, modbus_command, 4, com.Length);
            modbus_command[command.Length + 5] = (byte)(crc & 0xFF);
            modbus_command[command.Length + 6] = (byte)((crc >> 8) & 0xFF);
            // The caller receives the framed bytes before sending, so they are set even when
            // SendData returns null.
            sendbytes = modbus_command;
            var receivedbytes = _ldsInterface.SendData(modbus_command, 4, 1000);
            if (receivedbytes == null)
                return false;
            else
                return true;


        }
        /// <summary>
        /// Same as the ref overload, without handing back the framed bytes.
        /// </summary>
        public static bool ModBusSendReadCommand(LDSBusInterface _ldsInterface, byte[] command, byte length)
        {
            byte[] modbus_command = new byte[command.Length + 7];
            modbus_command[0] = (byte)MessagIDMsterToSlave.LMTS_I2C_WRITEN;
            modbus_command[1] = 0;
            modbus_command[2] = 0x97;
            modbus_command[3] = (byte)(command.Length + 1);
            byte[] com = new byte[command.Length + 1];
            com[0] = (byte)(length*2 + 5);
            Array.Copy(command, 0, com, 1, command.Length);
            var crc = Checksum.Compute(com, 0, com.Length);
            Array.Copy(com, 0, modbus_command, 4, com.Length);
            modbus_command[command.Length + 5] = (byte)(crc & 0xFF);
            modbus_command[command.Length + 6] = (byte)((crc >> 8) & 0xFF);

            var receivedbytes = _ldsInterface.SendData(modbus_command, 4, 1000);
            if (receivedbytes == null)
                return false;
            else
                return true;


        }

        /// <summary>
        /// Returns null unless byte 1 of the slot 0x92 read equals 4. For length 5 it asks slot
        /// 0x98 for 6, needs at least 9 reply bytes, and returns reply bytes 3 through 7. Length 0
        /// gives an empty array when at least 4 bytes come back.
        /// </summary>
        public static byte[] ModBusReceiveCommand(LDSBusInterface _ldsInterface, byte length)
        {
            byte[] command = new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_READ, 0, 0x92 };
            var receivebytes = _ldsInterface.SendData(command, 2, 100);
            if (receivebytes != null)
            {
                if (receivebytes[1] == 4)
                {
                    byte[] Command_receive = new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_WRITE_READ, 0, 0x98,(byte)(length+1)};
                    // With length 255 both byte casts wrap (to 0 and 3), but the check below still
                    // uses the int value 259.
                    var readbytes = _ldsInterface.SendData(Command_receive, (byte)(length+4),1000);
                    if (readbytes == null)
                    {
                        return null;
                    }
                    else
                    {
                        if(readbytes.Length >= (length + 4))
                        {
                            var dest = new byte[length];
                            Array.Copy(readbytes, 3, dest, 0, dest.Length);
                            return dest;                            
                        }
                        else
                            return null;
                    }
                }
                else
                    return null;
            }
            else
                return null;


        }

        /// <summary>
        /// Leaves data unchanged and returns a new array two bytes longer; 6 data bytes give 8.
        /// </summary>
        public static byte[] GenerateModBusCommand(byte[] data)
        {
            byte[] modbuscommand = new byte[data.Length + 2];
            var crc = Checksum.modbus_compute_crc16(data, 0, data.Length);
            Array.Copy(data, 0, modbuscommand, 0, data.Length);
            // The CRC is stored low byte first, as Modbus frames carry it.
            modbuscommand[data.Length] = (byte)(crc & 0xFF);
            modbuscommand[data.Length + 1] = (byte)((crc >> 8) & 0xFF);
            return modbuscommand;
        }
        /// <summary>
        /// For start 0x0010, count 2 and 4 data bytes the frame has 7 header bytes, 4 data bytes
        /// and 2 CRC bytes, 13 in all. The function code is whatever the caller passes, and
        /// numofaddress is not checked against writedata.
        /// </summary>
        public static byte[] GenerateWriteMultipeRegisterCommand(byte deviceid,byte functioncode, ushort start_address, ushort numofaddress, byte[] writedata)
        {
            List<byte> datalist = new List<byte>();
            datalist.Add(deviceid);
            datalist.Add(functioncode);
            // Address and count go high byte first, unlike the trailing CRC.
            datalist.Add((byte)((start_address >> 8) & 0xFF));
            datalist.Add((byte)(start_address & 0xFF));
            datalist.Add((byte)((numofaddress >> 8) & 0xFF));
            datalist.Add((byte)(numofaddress & 0xFF));
            // The byte count is writedata.Length cast to a byte, so more than 255 data bytes wrap.
            datalist.Add((byte)writedata.Length);

            foreach (var d in writedata)
            {
                datalist.Add(d);
            }
            return GenerateModBusCommand(datalist.ToArray());
        }
    }
}
