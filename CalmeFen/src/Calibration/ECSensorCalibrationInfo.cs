/*
 * Lays out the EC probe's record byte by byte with explicit offsets, so the 128-byte image
 * converts to and from the struct. Offsets 0 to 6 hold the same header as the other sensor
 * records.
 */
using System;
using System.Runtime.InteropServices;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// The EC probe's 128-byte calibration record (DataLen 0x20): eight 4-byte values
    /// (float bits, low byte first); XORChecksum at 7 + DataLen.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct ECSensorCalibrationInfo
    {
        [FieldOffset(0)] public byte Version;
        [FieldOffset(1)] public UInt32 CalDate;
        [FieldOffset(5)] public byte Index;
        [FieldOffset(6)] public byte DataLen;
        /// <summary>
        /// The eight values each take four bytes from offset 7. With DataLen 0x20 = 32 they fill
        /// offsets 7 to 38.
        /// </summary>
        [FieldOffset(7)] public byte TEMP_LLSB;
        [FieldOffset(8)] public byte TEMP_LMSB;
        [FieldOffset(9)] public byte TEMP_MLSB;
        [FieldOffset(10)] public byte TEMP_MMSB;
        [FieldOffset(11)] public byte SLOPE_LLSB;
        [FieldOffset(12)] public byte SLOPE_LMSB;
        [FieldOffset(13)] public byte SLOPE_MLSB;
        [FieldOffset(14)] public byte SLOPE_MMSB;
        [FieldOffset(15)] public byte X1_LLSB;
        [FieldOffset(16)] public byte X1_LMSB;
        [FieldOffset(17)] public byte X1_MLSB;
        [FieldOffset(18)] public byte X1_MMSB;
        [FieldOffset(19)] public byte X2_LLSB;
        [FieldOffset(20)] public byte X2_LMSB;
        [FieldOffset(21)] public byte X2_MLSB;
        [FieldOffset(22)] public byte X2_MMSB;
        [FieldOffset(23)] public byte Y1_LLSB;
        [FieldOffset(24)] public byte Y1_LMSB;
        [FieldOffset(25)] public byte Y1_MLSB;
        [FieldOffset(26)] public byte Y1_MMSB;
        [FieldOffset(27)] public byte Y2_LLSB;
        [FieldOffset(28)] public byte Y2_LMSB;
        [FieldOffset(29)] public byte Y2_MLSB;
        [FieldOffset(30)] public byte Y2_MMSB;
        [FieldOffset(31)] public byte K_LLSB;
        [FieldOffset(32)] public byte K_LMSB;
        [FieldOffset(33)] public byte K_MLSB;
        [FieldOffset(34)] public byte K_MMSB;
        [FieldOffset(35)] public byte ORG_LLSB;
        [FieldOffset(36)] public byte ORG_LMSB;
        [FieldOffset(37)] public byte ORG_MLSB;
        [FieldOffset(38)] public byte ORG_MMSB;
        /// <summary>
        /// Sits at 7 + 32 = 39, straight after the last value byte (ORG at 35 to 38).
        /// </summary>
        [FieldOffset(39)] public byte XORChecksum;
        /// <summary>
        /// Fills offsets 40 to 127, since 40 + 88 = 128, which matches the declared Size.
        /// </summary>
        [FieldOffset(40)] public fixed byte Reserved[88];
    }
}
