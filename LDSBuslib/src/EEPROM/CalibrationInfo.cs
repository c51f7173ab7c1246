using System.Runtime.InteropServices;

namespace LDSBuslib.EEPROM
{
    /// <summary>
    /// The 128-byte calibration record at 768. The sensor-specific records of the program share
    /// its header (Version, CalDate, Index, DataLen) and lay their data out from byte 7.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct CalibrationInfo
    {
        [FieldOffset(0)]
        public byte Version;
        [FieldOffset(1)]
        public uint CalDate;
        [FieldOffset(5)]
        public byte Index;
        [FieldOffset(6)]
        public byte DataLen;
        [FieldOffset(7)]
        public fixed byte Data[121];
    }
}
