/*
 * Defines a 128-byte soil moisture calibration record. After the shared header at offsets 0 to 6,
 * it stores two moisture values of four single bytes each, each followed by a one-byte Y. A
 * four-byte calibrated temperature follows. The XOR checksum sits at 21, and 106 reserved bytes
 * complete the block.
 */
using System;
using System.Runtime.InteropServices;
using CalmeFen.LDSBusProject;

namespace CalmeFen.Calibration
{
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct SoilMoistureSensorCalibrationInfo
    {
        [FieldOffset(0)]
        public byte Version;
        [FieldOffset(1)]
        public UInt32 CalDate;
        [FieldOffset(5)]
        public byte Index;
        [FieldOffset(6)]
        public byte DataLen;
        [FieldOffset(7)]
        public byte MOISTURE_VALUE1_LLSB;
        [FieldOffset(8)]
        public byte MOISTURE_VALUE1_LMSB;
        [FieldOffset(9)]
        public byte MOISTURE_VALUE1_MLSB;
        [FieldOffset(10)]
        public byte MOISTURE_VALUE1_MMSB;
        /// <summary>
        /// Y1 breaks the run of moisture bytes, so MOISTURE_VALUE2 starts at 12, not 11.
        /// </summary>
        [FieldOffset(11)]
        public byte Y1;
        [FieldOffset(12)]
        public byte MOISTURE_VALUE2_LLSB;
        [FieldOffset(13)]
        public byte MOISTURE_VALUE2_LMSB;
        [FieldOffset(14)]
        public byte MOISTURE_VALUE2_MLSB;
        [FieldOffset(15)]
        public byte MOISTURE_VALUE2_MMSB;
        [FieldOffset(16)]
        public byte Y2;
        [FieldOffset(17)]
        public byte CALIBRATED_TEMP_LLSB;
        [FieldOffset(18)]
        public byte CALIBRATED_TEMP_LMSB;
        [FieldOffset(19)]
        public byte CALIBRATED_TEMP_MLSB;
        [FieldOffset(20)]
        public byte CALIBRATED_TEMP_MMSB;
        [FieldOffset(21)]
        public byte XORChecksum;
        /// <summary>
        /// 22 + 106 = 128.
        /// </summary>
        [FieldOffset(22)]
        public fixed byte Reserved[106];
    }
}
