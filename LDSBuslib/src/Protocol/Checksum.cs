namespace LDSBuslib.Protocol
{
    public static class Checksum
    {
        /// <summary>
        /// The bus frames' CRC-16 (CRC-16/MODBUS: init 0xFFFF, reflected polynomial 0xA001),
        /// sent low byte first.
        /// </summary>
        public static ushort Compute(byte[] buf, int offset, int count)
        {
            return modbus_compute_crc16(buf, offset, count);
        }

        /// <summary>
        /// The CRC of a Modbus RTU frame, appended low byte first.
        /// </summary>
        public static ushort modbus_compute_crc16(byte[] buf, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= buf[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// XOR of len bytes of buf from start.
        /// </summary>
        public static byte XORCheckSum(byte[] buf, int start, int len)
        {
            byte sum = 0;
            for (int i = start; i < start + len; i++)
                sum ^= buf[i];
            return sum;
        }
    }
}
