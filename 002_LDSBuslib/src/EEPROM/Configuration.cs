using System.Runtime.InteropServices;

namespace LDSBuslib.EEPROM
{
    /// <summary>
    /// The 48-byte configuration page at the start of the image (and its backup copy at 896).
    /// Blittable, so Config.Equals(BackupConfig) compares every byte; byte 0 is the device id.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public unsafe struct Configuration
    {
        [FieldOffset(0)]
        public byte DevID;
        [FieldOffset(1)]
        public fixed byte Data[45];
        [FieldOffset(46)]
        public ushort CRC16;
    }
}
