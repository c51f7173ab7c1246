using System.Runtime.InteropServices;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// A CO2 sensor's 128-byte calibration record (DataLen 4): the reference concentration of
    /// its forced recalibration (ppm) and the sensor's reading there, low byte first;
    /// XORChecksum at 7 + DataLen.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public unsafe struct CO2SensorCalibrationInfo
    {
        [FieldOffset(0)] public byte Version;
        [FieldOffset(1)] public uint CalDate;
        [FieldOffset(5)] public byte Index;
        [FieldOffset(6)] public byte DataLen;
        [FieldOffset(7)] public byte REFERENCE_PPM_LSB;
        [FieldOffset(8)] public byte REFERENCE_PPM_MSB;
        [FieldOffset(9)] public byte READING_LSB;
        [FieldOffset(10)] public byte READING_MSB;
        [FieldOffset(11)] public byte XORChecksum;
        [FieldOffset(12)] public fixed byte Reserved[116];
    }

    /// <summary>
    /// The forced recalibration of the SCD3X and SCD4X CO2 sensors: the sensor sits in air of a
    /// known concentration, which the user enters.
    /// </summary>
    public static class CO2Calibration
    {
        public static CalibrationInfo Calibrate(LDSBusInterface ldsInterface, CalibrationInfo calibration, string model, byte id)
        {
            ReferenceCalibrationEventArgs point = ReferenceCalibrationForm.Ask(ldsInterface, id, model + " - Forced recalibration", "Reference CO2 (ppm)", 400, CalibrationExitType.flash);
            if (point == null)
                return calibration;
            CO2SensorCalibrationInfo info = Converter.ByteArrayToStruct<CO2SensorCalibrationInfo>(Converter.ObjectToByteArray(calibration));
            info.Version = 0x10;
            info.Index = 0;
            info.CalDate = Converter.LDSUDate();
            ushort reference = (ushort)point.Reference;
            info.REFERENCE_PPM_LSB = (byte)(reference & 0xFF);
            info.REFERENCE_PPM_MSB = (byte)(reference >> 8);
            info.READING_LSB = (byte)(point.Raw & 0xFF);
            info.READING_MSB = (byte)(point.Raw >> 8);
            info.DataLen = 4;
            return CalibrationRecord.Build(info, info.DataLen);
        }
    }
}
