/*
 * Defines two 128-byte layouts for six signed 16-bit offsets and coefficients. The first places
 * them after the seven-byte header at odd offsets 7 to 17, with the XOR checksum at 19. The _Temp
 * form packs the same six values from offset 0, with no header or checksum.
 */
using System;
using System.Runtime.InteropServices;
using CalmeFen.LDSBusProject;

namespace CalmeFen.Calibration
{
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct SoilSensor4in1CalibrationInfo
    {
        [FieldOffset(0)]
        public byte Version;
        [FieldOffset(1)]
        public UInt32 CalDate;
        [FieldOffset(5)]
        public byte Index;
        [FieldOffset(6)]
        public byte DataLen;
        /// <summary>
        /// Each short starts at an odd offset and spans two bytes, so the next field begins two
        /// bytes later.
        /// </summary>
        [FieldOffset(7)]
        public short Moisture_Offset;
        [FieldOffset(9)]
        public short Temp_Offset;
        [FieldOffset(11)]
        public short Conductivity_Offset;
        [FieldOffset(13)] 
        public short PH_Offset;
        [FieldOffset(15)] 
        public short Conductivity_Coeff;
        [FieldOffset(17)] 
        public short Salinity_Coeff;
        [FieldOffset(19)] 
        public byte XORChecksum;
        /// <summary>
        /// 20 + 108 = 128.
        /// </summary>
        [FieldOffset(20)]
        public fixed byte Reserved[108];
    }

    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct SoilSensor4in1CalibrationInfo_Temp
    {
        [FieldOffset(0)]
        public short Moisture_Offset;
        [FieldOffset(2)]
        public short Temp_Offset;
        [FieldOffset(4)]
        public short Conductivity_Offset;
        [FieldOffset(6)]
        public short PH_Offset;
        [FieldOffset(8)]
        public short Conductivity_Coeff;
        [FieldOffset(10)]
        public short Salinity_Coeff;
        /// <summary>
        /// 12 + 116 = 128.
        /// </summary>
        [FieldOffset(12)]
        public fixed byte Reserved[116];
    }
}
