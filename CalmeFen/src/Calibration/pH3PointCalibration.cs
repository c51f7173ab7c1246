/*
 * Runs a three-point pH calibration as three reference dialogs in a row, one per buffer, each
 * taking the probe's raw reading. It then packs the points into the record's fixed data bytes and
 * builds the checksummed 128-byte record with CalibrationRecord.Build. Abandoning any point
 * returns the caller's record unchanged.
 */
using System.Runtime.InteropServices;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// A 3-point pH record (DataLen 12): for each buffer the probe's raw reading, then the
    /// buffer's pH × 100, each low byte first; XORChecksum at 7 + DataLen.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct PH3PointCalibrationInfo
    {
        [FieldOffset(0)] public byte Version;
        [FieldOffset(1)] public uint CalDate;
        [FieldOffset(5)] public byte Index;
        [FieldOffset(6)] public byte DataLen;
        [FieldOffset(7)] public fixed byte Points[12];
        [FieldOffset(19)] public byte XORChecksum;
        [FieldOffset(20)] public fixed byte Reserved[108];
    }

    /// <summary>
    /// The 3-point calibration of the 2in1 pH sensor in pH 4, 7 and 10 buffers.
    /// </summary>
    public class pH3PointCalibration
    {
        private static readonly double[] Buffers = { 4, 7, 10 };

        public static unsafe CalibrationInfo Calibrate_Honde_2in1_pH_Sensor(LDSBusInterface ldsInterface, CalibrationInfo calibration, byte id)
        {
            // Starts from the current record's bytes; Build later replaces everything past the 19
            // header and data bytes with 0xFF.
            PH3PointCalibrationInfo info = Converter.ByteArrayToStruct<PH3PointCalibrationInfo>(Converter.ObjectToByteArray(calibration));
            for (int i = 0; i < 3; i++)
            {
                // The first two points end with next and the last with flash. Ask returns null
                // unless the dialog ends with exactly that exit.
                CalibrationExitType exit = i < 2 ? CalibrationExitType.next : CalibrationExitType.flash;
                ReferenceCalibrationEventArgs point = ReferenceCalibrationForm.Ask(ldsInterface, id, "pH - Point " + (i + 1) + " of 3", "Buffer solution (pH)", Buffers[i], exit);
                if (point == null)
                    return calibration;
                // pH is stored in hundredths: 6.86 gives 686 (0x02AE), written as AE then 02.
                ushort ph = (ushort)System.Math.Round(point.Reference * 100);
                // Point i takes bytes 4i to 4i+3, so the third point ends at byte 11 of the 12.
                info.Points[i * 4] = (byte)(point.Raw & 0xFF);
                info.Points[i * 4 + 1] = (byte)(point.Raw >> 8);
                info.Points[i * 4 + 2] = (byte)(ph & 0xFF);
                info.Points[i * 4 + 3] = (byte)(ph >> 8);
            }
            info.Version = 0x10;
            info.Index = 0;
            info.CalDate = Converter.LDSUDate();
            info.DataLen = 12;
            return CalibrationRecord.Build(info, info.DataLen);
        }
    }
}
