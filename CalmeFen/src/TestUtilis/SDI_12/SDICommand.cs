/*
 * Rebuilds a 32-bit float from four bytes given most significant first.
 */
using System;
using LDSBuslib.Interface;

namespace CalmeFen.TestUtilis.SDI_12
{
    public static class SDICommand
    {
        /// <summary>
        /// Returns 0 for fewer than four bytes and ignores any bytes past the fourth.
        /// </summary>
        public static float IEEE754(byte[] data)
        {
            if(data.Length < 4)
            {
                return 0;
            }
            else
            {
                // The shift packs a big-endian int, and GetBytes and ToSingle reuse the same bit
                // pattern, so 3F 80 00 00 gives 1.0.
                return BitConverter.ToSingle(BitConverter.GetBytes(data[0] << 24 |
                                                            data[1] << 16 |
                                                            data[2] << 8 |
                                                            data[3])
                                                            , 0);
            }            
        }
    }
}
