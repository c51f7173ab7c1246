/*
 * Maps an 80-byte descriptor record field by field at fixed byte offsets, with reserved gaps
 * holding later fields in place, and gives it equality over its raw bytes rather than over its
 * fields.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace LDSBuslib.EEPROM
{
    [StructLayout(LayoutKind.Explicit,Size =80)]
    public unsafe struct Descriptor
    {
        [FieldOffset(0)]
        public ushort Version	;   //2
        [FieldOffset(2)]
        public ushort ProdVer;//2
        [FieldOffset(4)]
        public uint MfgDate;//4
        [FieldOffset(8)]
        public uint Serial;//4
        /// <summary>
        /// Keeps UUID at offset 16.
        /// </summary>
        [FieldOffset(12)]
        public fixed byte reserved_1[4];//4
        [FieldOffset(16)]
        public fixed byte UUID[16]; //16
        [FieldOffset(32)]
        public fixed byte ProdName[32];//32
        [FieldOffset(64)]
        public ushort ObjectType;//2
        [FieldOffset(66)]
        public byte Capability;//1
        [FieldOffset(67)]
        public byte Count;//1
        [FieldOffset(68)]
        public fixed byte reserved_2[10];//10
        [FieldOffset(78)]
        public ushort CRC16;

        /// <summary>
        /// Byte by byte (Descriptor.Equals(BackupDescriptor)): Mono's default struct compare sees
        /// only the first element of a fixed buffer.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is Descriptor other && Misc.Converter.ObjectToByteArray(this).SequenceEqual(Misc.Converter.ObjectToByteArray(other));

        /// <summary>
        /// Byte-equal records share CRC16, so this hash agrees with Equals, while records with the
        /// same CRC16 may still differ.
        /// </summary>
        public override int GetHashCode() => CRC16;
    }
}
