using System;
using System.Runtime.InteropServices;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// The DO probe's 128-byte calibration record (DataLen 6): the raw reading and the
    /// temperature (float bits) at saturation, low byte first; XORChecksum at 7 + DataLen.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct DOSensorCalibrationInfo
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
        [FieldOffset(13)] public byte XORChecksum;
        [FieldOffset(14)] public fixed byte Reserved[114];
    }
}
