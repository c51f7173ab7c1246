using System.Linq;
using System.Runtime.InteropServices;

namespace LDSBuslib.EEPROM
{
    /// <summary>
    /// The 48-byte configuration page at the start of the image (and its backup copy at 896).
    /// Equals compares every byte (Config.Equals(BackupConfig)); byte 0 is the device id.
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

        /// <summary>
        /// Byte by byte: Mono's default struct compare sees only the first element of a fixed
        /// buffer.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is Configuration other && Misc.Converter.ObjectToByteArray(this).SequenceEqual(Misc.Converter.ObjectToByteArray(other));

        public override int GetHashCode() => CRC16;
    }
}
