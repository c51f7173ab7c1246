/*
 * Fixes the ORP record's bytes at explicit offsets across 128 bytes. Offsets 0 to 12 match the DO
 * record, so both read alike up to the temperature.
 */
using System;
using System.Runtime.InteropServices;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// The ORP probe's 128-byte calibration record (DataLen 8): the DO layout, then the
    /// buffer solution's mV; XORChecksum at 7 + DataLen.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct ORPSensorCalibrationInfo
    {
        [FieldOffset(0)] public byte Version;
        [FieldOffset(1)] public UInt32 CalDate;
        [FieldOffset(5)] public byte Index;
        [FieldOffset(6)] public byte DataLen;
        [FieldOffset(7)] public byte CALIBRATED_VOLTAGE_LSB;
        [FieldOffset(8)] public byte CALIBRATED_VOLTAGE_MSB;
        [FieldOffset(9)] public byte CALIBRATED_TEMP_LLSB;
        [FieldOffset(10)] public byte CALIBRATED_TEMP_LMSB;
        [FieldOffset(11)] public byte CALIBRATED_TEMP_MLSB;
        [FieldOffset(12)] public byte CALIBRATED_TEMP_MMSB;
        /// <summary>
        /// These two extra bytes bring DataLen to 8. The checksum therefore sits at 7 + 8 = 15, and
        /// Reserved covers 16 to 127 (16 + 112 = 128).
        /// </summary>
        [FieldOffset(13)] public byte BUFFER_SOLUTION_MV_LSB;
        [FieldOffset(14)] public byte BUFFER_SOLUTION_MV_MSB;
        [FieldOffset(15)] public byte XORChecksum;
        [FieldOffset(16)] public fixed byte Reserved[112];
    }
}
