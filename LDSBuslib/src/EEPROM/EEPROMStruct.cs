/*
 * Overlays the whole EEPROM image as one struct: configuration, attributes, descriptor, an I2C
 * area, production and calibration data, then backup copies of configuration and descriptor.
 */
using System.Runtime.InteropServices;

namespace LDSBuslib.EEPROM
{
    [StructLayout(LayoutKind.Explicit)]
    public unsafe struct EEPROMStruct
    {
        /// <summary>
        /// The size notes must match each nested struct's real layout, or later fields overlap.
        /// </summary>
        [FieldOffset(0)]  //sizeof=48
        public Configuration Config;
        [FieldOffset(48)]  //sizeof=16
        public fixed byte Reservedpage3[16];
        [FieldOffset(64)]  //sizeof=32
        public Attributes Attributes;
        [FieldOffset(96)]  //sizeof=80
        public Descriptor Descriptor;
        [FieldOffset(176)]  //sizeof=16
        public fixed byte Reservedpage11[16];
        [FieldOffset(192)]  //sizeof=512
        public fixed byte i2c[512];
        [FieldOffset(704)]  //sizeof=64
        public fixed byte productionInfo[64];
        [FieldOffset(768)]  //sizeof=128
        public CalibrationInfo Calibration;
        [FieldOffset(896)]  //sizeof 48
        public Configuration BackupConfig;
        /// <summary>
        /// Ends at byte 1024 (944 + 80), so the image spans 1 KiB.
        /// </summary>
        [FieldOffset(944)]  //sizeof=80
        public Descriptor BackupDescriptor;
    }
}
