using System.Runtime.InteropServices;

namespace LDSBuslib.EEPROM
{
    /// <summary>
    /// The 32-byte attributes page at 64: the device's nickname, NUL-padded ASCII.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public unsafe struct Attributes
    {
        [FieldOffset(0)]
        public fixed byte Name[32];
    }
}
