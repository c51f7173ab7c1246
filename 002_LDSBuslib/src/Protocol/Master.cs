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
        /// Reads the image in 64-byte pieces (LMTS_I2C_WRITE_READ), checking each piece's CRC;
        /// throws when the device does not answer or a CRC is wrong.
        /// </summary>
        public static EEPROMStruct ReadEEPROM(LDSBusInterface bus, byte devID)
        {
            Select(bus, devID);
            byte[] image = new byte[IMAGE_SIZE];
            for (int k = 0; k < IMAGE_SIZE; k += PIECE)
            {
                byte[] request = { (byte)MessagIDMsterToSlave.LMTS_I2C_WRITE_READ, (byte)(NVM_ADDRESS + k / 256), (byte)(k % 256), PIECE };
                byte[] answer = bus.SendData(request, PIECE + 4, 200);
                if (answer == null || answer[0] != request[0] || answer[1] != PIECE)
                    throw new IOException("Device " + devID + " did not answer the memory read at " + k + ".");
                if (Checksum.Compute(answer, 2, PIECE) != (ushort)(answer[PIECE + 2] | answer[PIECE + 3] << 8))
                    throw new IOException("The memory read of device " + devID + " at " + k + " has a wrong CRC.");
                Array.Copy(answer, 2, image, k, PIECE);
            }
            return Converter.ByteArrayToStruct<EEPROMStruct>(image);
        }

        /// <summary>
        /// Writes the image in 64-byte pieces (LMTS_I2C_WRITEN); throws when the device does not
        /// acknowledge a piece.
        /// </summary>
        public static void WriteEEPROM(LDSBusInterface bus, byte devID, EEPROMStruct eeprom)
        {
            byte[] image = Converter.ObjectToByteArray(eeprom);
            Select(bus, devID);
            for (int k = 0; k < IMAGE_SIZE; k += PIECE)
            {
                byte[] request = new byte[PIECE + 6];
                request[0] = (byte)MessagIDMsterToSlave.LMTS_I2C_WRITEN;
                request[1] = (byte)(NVM_ADDRESS + k / 256);
                request[2] = (byte)(k % 256);
                request[3] = PIECE;
                Array.Copy(image, k, request, 4, PIECE);
                ushort crc = Checksum.Compute(request, 4, PIECE);
                request[PIECE + 4] = (byte)crc;
                request[PIECE + 5] = (byte)(crc >> 8);
                byte[] answer = bus.SendData(request, 4, 200);
                if (answer == null || answer[0] != request[0] || answer[1] != PIECE)
                    throw new IOException("Device " + devID + " did not acknowledge the memory write at " + k + ".");
            }
        }
    }
}
