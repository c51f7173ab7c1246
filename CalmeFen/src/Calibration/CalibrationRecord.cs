using LDSBuslib.EEPROM;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;

namespace CalmeFen.Calibration
{
    public static class CalibrationRecord
    {
        /// <summary>
        /// The record's version, date, data and checksum as text; "none" for an erased record.
        /// </summary>
        public static string Describe(CalibrationInfo calibration)
        {
            byte[] record = Converter.ObjectToByteArray(calibration);
            if (calibration.Version == 0xFF || calibration.DataLen > 120)
                return "none";
            return "version 0x" + calibration.Version.ToString("X2") + ", " + System.DateTimeOffset.FromUnixTimeSeconds(calibration.CalDate).UtcDateTime.ToString("yyyy-MM-dd HH:mm") +
                ", checksum 0x" + record[calibration.DataLen + 7].ToString("X2") + System.Environment.NewLine +
                "  data " + System.BitConverter.ToString(record, 7, calibration.DataLen);
        }

        /// <summary>
        /// The record's header and data with its XOR checksum over DataLen + 7 bytes at
        /// 7 + DataLen, the rest of the 128 bytes 0xFF.
        /// </summary>
        public static CalibrationInfo Build(object info, byte dataLen)
        {
            byte[] bytes = Converter.ObjectToByteArray(info);
            byte[] record = new byte[128];
            for (int i = 0; i < record.Length; i++)
                record[i] = i < dataLen + 7 ? bytes[i] : (byte)0xFF;
            record[dataLen + 7] = Checksum.XORCheckSum(bytes, 0, dataLen + 7);
            return Converter.ByteArrayToStruct<CalibrationInfo>(record);
        }
    }
}
