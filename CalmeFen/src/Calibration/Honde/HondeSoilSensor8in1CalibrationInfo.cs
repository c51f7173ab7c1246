/*
 * Holds an 8-in-1 soil sensor calibration header in a fixed 128-byte block, with fields only in
 * the first eight bytes.
 */
using System;
using System.Runtime.InteropServices;
using CalmeFen.LDSBusProject;

namespace CalmeFen.Calibration.Honde
{
    [StructLayout(LayoutKind.Explicit,Size=128)]
    public unsafe struct HondeSoilSensor8in1CalibrationInfo
    {
        [FieldOffset(0)] public byte Version;
        /// <summary>
        /// CalDate starts at offset 1, so the four-byte date is unaligned.
        /// </summary>
        [FieldOffset(1)] public UInt32 CalDate;
        [FieldOffset(5)] public byte Index;
        [FieldOffset(6)] public byte DataLen;
        [FieldOffset(7)] public byte XORChecksum;
        [FieldOffset(8)]
        public fixed byte Reserved[120];
    }
}
