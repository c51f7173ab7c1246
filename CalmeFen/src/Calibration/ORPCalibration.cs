/*
 * Runs the ORP calibration dialog, reopening it each time the handler reports a retry. On a flash
 * exit, it packs the captured temperature, raw ADC and buffer millivolts into an ORP calibration
 * record, adds a checksum, and returns it as a 128-byte CalibrationInfo. Any other exit returns
 * the input unchanged. The static fields carry the handler's values back to Calibrate_ORP and are
 * shared by every call.
 */
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using System;

namespace CalmeFen.Calibration
{
    public class ORPCalibration
    {
        static uint Temperature = 25;
        static uint ORP_Calibrated_Raw_Data = 0;
        static short buffer_mv = 0;
        private static CalibrationExitType exitType = CalibrationExitType.none;
        public static CalibrationInfo Calibrate_ORP(LDSBusInterface ldsInterface, CalibrationInfo calibration, byte id)
        {
            // Reinterprets the generic calibration bytes as the ORP layout through a byte-array
            // round trip.
            ORPSensorCalibrationInfo info = Converter.ByteArrayToStruct<ORPSensorCalibrationInfo>(Converter.ObjectToByteArray(calibration));
            exitType = CalibrationExitType.none;
            do
            {
                // Reset on each pass, so a dialog that closes without raising the event leaves
                // none, which ends the loop and returns the input unchanged.
                exitType = CalibrationExitType.none;
                using (ORPCalibrationForm orpForm = new ORPCalibrationForm(ldsInterface, info, id))
                {
                    orpForm.ORPEventHandler += new EventHandler<ORPCalibrationEventArgs>(App_ORPEventHandler);
                    orpForm.ShowDialog();
                }
            }
            while (exitType == CalibrationExitType.retry);
            if (exitType == CalibrationExitType.flash)
            {
                // Bytes past the copied record stay 0xFF.
                byte[] data = new byte[128];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = 255;
                }
                info.Version = 0x10;
                info.Index = 0;
                info.CalDate = Converter.LDSUDate();
                // Stored most significant byte first. For example, 0x1234 gives MSB 0x12 and LSB
                // 0x34.
                info.CALIBRATED_VOLTAGE_MSB = (byte)((ORP_Calibrated_Raw_Data >> 8) & 0xff);
                info.CALIBRATED_VOLTAGE_LSB = (byte)(ORP_Calibrated_Raw_Data & 0xff);
                info.CALIBRATED_TEMP_MMSB = (byte)((Temperature >> 24) & 0xff);
                info.CALIBRATED_TEMP_MLSB = (byte)((Temperature >> 16) & 0xff);
                info.CALIBRATED_TEMP_LMSB = (byte)((Temperature >> 8) & 0xff);
                info.CALIBRATED_TEMP_LLSB = (byte)(Temperature & 0xff);
                // A negative value keeps its two's-complement bytes. For example, -5 gives LSB
                // 0xFB and MSB 0xFF.
                info.BUFFER_SOLUTION_MV_LSB = (byte)(buffer_mv & 0xff);
                info.BUFFER_SOLUTION_MV_MSB = (byte)((buffer_mv >> 8) & 0xff);
                // Eight payload bytes: two for voltage, four for temperature and two for buffer
                // mV.
                info.DataLen = 8;

                var data2 = Converter.ObjectToByteArray(info);
                // Serialized before the checksum is set. It covers the first DataLen+7 bytes,
                // which is 15 here.
                info.XORChecksum = Checksum.XORCheckSum(data2, 0, info.DataLen + 7);

                var data1 = Converter.ObjectToByteArray(info);

                // Copies DataLen+8 bytes, which is 16, one more than the checksummed span.
                for (int i = 0; i < info.DataLen + 8; i++)
                {
                    data[i] = data1[i];
                }
                return Converter.ByteArrayToStruct<CalibrationInfo>(data);
            }
            return calibration;
        }

        private static void App_ORPEventHandler(object sender, ORPCalibrationEventArgs e)
        {
            // A null argument is ignored, and exitType stays none.
            if (e != null)
            {
                exitType = e.exit;
                if (e.exit == CalibrationExitType.flash)
                {
                    Temperature = Converter.FloatToUInt32(e.Temperature);
                    // The cast to ushort drops the fractional part of the ADC reading.
                    ORP_Calibrated_Raw_Data = (ushort)(e.ADC);
                    buffer_mv = (short)e.buffer_mv;
                }
            }
        }

    }
}
