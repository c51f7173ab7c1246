/*
 * Lays out a 64-byte record for one I2C device: names, bus address, report rate, type and vendor
 * bytes, with a CRC16 in the last two bytes.
 */
using System.Runtime.InteropServices;

namespace LDSBuslib.EEPROM
{
    [StructLayout(LayoutKind.Explicit, Size =16*4)] //64
    public unsafe struct I2CDeviceDescriptor
    {
        [FieldOffset(0)]
        public fixed byte ManufacturerName[24];
        [FieldOffset(24)]
        public fixed byte PartNumber[24];
        [FieldOffset(48)]
        public byte I2CAddress;
        [FieldOffset(49)]
        public byte Capability;
        /// <summary>
        /// This 4-byte rate sits at offset 50, which is not 4-aligned.
        /// </summary>
        [FieldOffset(50)]
        public uint Reportrate;
        [FieldOffset(54)]
        public ushort RefID;
        [FieldOffset(56)]
        public ushort ObjectType;
        [FieldOffset(58)]
        public fixed byte VendorSpec[4];
        [FieldOffset(62)]
        public ushort CRC16;
    }
}
