/*
 * Defines two 128-byte pH calibration layouts with the same seven-byte header (Version, CalDate,
 * Index, DataLen). Both store every value as separate single bytes. They differ only in the offset
 * field. The first layout spends four bytes on it, which pushes the XOR checksum to offset 17. The
 * V1 layout uses two bytes and puts the checksum at 0x0F.
 */
using System;
using System.Runtime.InteropServices;
using CalmeFen.LDSBusProject;

namespace CalmeFen.Calibration
{
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct PHSensorCalibrationInfo
    {
        [FieldOffset(0)]
        public byte Version;
        /// <summary>
        /// CalDate covers offsets 1 to 4, so Index must sit at 5; under explicit layout a smaller
        /// offset would silently overlap the date.
        /// </summary>
        [FieldOffset(1)]
        public UInt32 CalDate;
        [FieldOffset(5)]
        public byte Index;
        [FieldOffset(6)]
        public byte DataLen;
        [FieldOffset(7)]
        public byte PH_VALUE_LSB;
        [FieldOffset(8)]
        public byte PH_VALUE_MSB;
        [FieldOffset(9)]
        public byte GAIN_LSB;
        [FieldOffset(10)]
        public byte GAIN_MSB;
        /// <summary>
        /// The four offset bytes are separate fields, so reading the offset means combining them by
        /// hand.
        /// </summary>
        [FieldOffset(11)]
        public byte OFFSET_LLSB;
        [FieldOffset(12)]
        public byte OFFSET_LMSB;
        [FieldOffset(13)]
        public byte OFFSET_MLSB;
        [FieldOffset(14)]
        public byte OFFSET_MMSB;
        [FieldOffset(15)]
        public byte TEMP_LSB;
        [FieldOffset(16)]
        public byte TEMP_MSB;
        [FieldOffset(17)]
        public byte XORChecksum;
        /// <summary>
        /// 18 + 110 = 128, matching Size; widening any field means shrinking this array.
        /// </summary>
        [FieldOffset(18)]
        public fixed byte Reserved[110];
    }

    [StructLayout(LayoutKind.Explicit, Size = 0x80)]
    public unsafe struct PHSensorCalibrationInfoV1
    {
        [FieldOffset(0x0000)]
        public byte Version;
        [FieldOffset(0x0001)]
        public UInt32 CalDate;
        [FieldOffset(0x0005)]
        public byte Index;
        [FieldOffset(0x0006)]
        public byte DataLen;
        [FieldOffset(0x0007)]
        public byte PH_VALUE_LSB;
        [FieldOffset(0x0008)]
        public byte PH_VALUE_MSB;
        [FieldOffset(0x0009)]
        public byte GAIN_LSB;
        [FieldOffset(0x000A)]
        public byte GAIN_MSB;
        [FieldOffset(0x000B)]
        public byte OFFSET_LSB;
        [FieldOffset(0x000C)]
        public byte OFFSET_MSB;
        [FieldOffset(0x000D)]
        public byte TEMP_LSB;
        [FieldOffset(0x000E)]
        public byte TEMP_MSB;
        [FieldOffset(0x000F)]
        public byte XORChecksum;
        /// <summary>
        /// 0x10 + 112 = 0x80.
        /// </summary>
        [FieldOffset(0x0010)]
        public fixed byte Reserved[112];
    }
}
