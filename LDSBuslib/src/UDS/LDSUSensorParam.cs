/*
 * Packs one sensor parameter into 11 bytes with no padding: status, a 32-bit value, age and a
 * signed exponent byte.
 */
using System;
using System.Runtime.InteropServices;

namespace LDSBuslib.UDS
{
    #region Helpers
    [StructLayout(LayoutKind.Explicit, Size = 11)]
    public struct LDSUSensorParam
    {
        [FieldOffset(0)]
        public UInt16 config_status;
        [FieldOffset(2)]
        public Int32 value;
        [FieldOffset(6)]
        public UInt32 age;
        [FieldOffset(10)]
        public SByte exp_factor;
    }
    #endregion
}
