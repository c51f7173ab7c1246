using System;
using System.IO;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;

namespace LDSBuslib.Protocol
{
    /// <summary>
    /// Reads and writes a device's 1024-byte memory image. The memory is an I2C memory at 0x50
    /// to 0x53, 256 bytes each: byte k is at address 0x50 + k/256, register k % 256.
    /// </summary>
    public static class Master
    {
        private const byte NVM_ADDRESS = 0x50;
        private const int PIECE = 64;
        private const int IMAGE_SIZE = 1024;

        /// <summary>
        /// Selects the device: a break, then its id, which it answers with one byte.
        /// </summary>
        public static void Select(LDSBusInterface bus, byte devID)
        {
            bus.SendBreak();
            if (bus.SendData(new[] { devID }, 1, 20) == null)
                throw new IOException("Device " + devID + " is not responding.");
        }

        /// <summary>
        /// Reads the image in 64-byte pieces (ReadRegisters); throws when the device does not
        /// answer or a piece's CRC is wrong.
        /// </summary>
        public static EEPROMStruct ReadEEPROM(LDSBusInterface bus, byte devID)
        {
            Select(bus, devID);
            byte[] image = new byte[IMAGE_SIZE];
            for (int k = 0; k < IMAGE_SIZE; k += PIECE)
            {
                byte[] piece = ReadRegisters(bus, (byte)(NVM_ADDRESS + k / 256), (byte)(k % 256), PIECE);
                if (piece == null)
                    throw new IOException("Device " + devID + " did not answer the memory read at " + k + ".");
                Array.Copy(piece, 0, image, k, PIECE);
            }
            return Converter.ByteArrayToStruct<EEPROMStruct>(image);
        }

        /// <summary>
        /// n registers of the selected device's I2C part at address (LMTS_I2C_WRITE_READ), or null
        /// when the part does not answer or the CRC is wrong.
        /// </summary>
        public static byte[] ReadRegisters(LDSBusInterface bus, byte address, byte register, byte n)
        {
            byte[] answer = bus.SendData(new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_WRITE_READ, address, register, n }, (uint)n + 4, 200);
            if (answer == null || answer[0] != (byte)MessagIDMsterToSlave.LMTS_I2C_WRITE_READ || answer[1] != n ||
                Checksum.Compute(answer, 2, n) != (ushort)(answer[n + 2] | answer[n + 3] << 8))
                return null;
            byte[] data = new byte[n];
            Array.Copy(answer, 2, data, 0, n);
            return data;
        }

        /// <summary>
        /// One register of the selected device's I2C part (LMTS_I2C_READ), or null.
        /// </summary>
        public static int? ReadRegister(LDSBusInterface bus, byte address, byte register)
        {
            return bus.SendData(new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_READ, address, register }, 2, 100)?[1];
        }

        /// <summary>
        /// Writes one register of the selected device's I2C part (LMTS_I2C_WRITE).
        /// </summary>
        public static void WriteRegister(LDSBusInterface bus, byte address, byte register, byte value)
        {
            bus.SendData(new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_WRITE, address, register, value }, 1, 100);
        }

        /// <summary>
        /// Writes one register and reads it back: true when it holds the value.
        /// </summary>
        public static bool WriteReadBack(LDSBusInterface bus, byte address, byte register, byte value)
        {
            WriteRegister(bus, address, register, value);
            return ReadRegister(bus, address, register) == value;
        }

        /// <summary>
        /// The raw reading of the selected device's analog channel (GETAIO), or null.
        /// </summary>
        public static ushort? ReadAnalog(LDSBusInterface bus, byte channel)
        {
            byte[] answer = bus.SendData(new byte[] { (byte)Commands.GETAIO, channel }, 4, 100);
            return answer == null || answer[0] != (byte)Commands.GETAIO ? null : (ushort)(answer[2] | answer[3] << 8);
        }

        /// <summary>
        /// Writes the image in 64-byte pieces (WriteRegisters); throws when the device does not
        /// acknowledge a piece.
        /// </summary>
        public static void WriteEEPROM(LDSBusInterface bus, byte devID, EEPROMStruct eeprom)
        {
            byte[] image = Converter.ObjectToByteArray(eeprom);
            Select(bus, devID);
            for (int k = 0; k < IMAGE_SIZE; k += PIECE)
            {
                byte[] piece = new byte[PIECE];
                Array.Copy(image, k, piece, 0, PIECE);
                if (!WriteRegisters(bus, (byte)(NVM_ADDRESS + k / 256), (byte)(k % 256), piece))
                    throw new IOException("Device " + devID + " did not acknowledge the memory write at " + k + ".");
            }
        }

        /// <summary>
        /// Writes registers of the selected device's I2C part from register on
        /// (LMTS_I2C_WRITEN); false when the device does not acknowledge them.
        /// </summary>
        public static bool WriteRegisters(LDSBusInterface bus, byte address, byte register, byte[] data)
        {
            byte[] request = new byte[data.Length + 6];
            request[0] = (byte)MessagIDMsterToSlave.LMTS_I2C_WRITEN;
            request[1] = address;
            request[2] = register;
            request[3] = (byte)data.Length;
            data.CopyTo(request, 4);
            ushort crc = Checksum.Compute(data, 0, data.Length);
            request[data.Length + 4] = (byte)crc;
            request[data.Length + 5] = (byte)(crc >> 8);
            byte[] answer = bus.SendData(request, 4, 200);
            return answer != null && answer[0] == request[0] && answer[1] == data.Length;
        }
    }
}
