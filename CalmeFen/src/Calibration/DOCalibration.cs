/*
 * Runs a dissolved-oxygen sensor calibration dialog and, if the user chooses to flash, packs the
 * result into a calibration record. The dialog reopens for as long as its event reports a retry.
 * The event handler stores the exit choice, temperature and ADC reading in static fields, which
 * Calibrate_DO reads after the dialog closes. Any other exit returns the input record unchanged.
 */
using System;
using System.Windows.Forms;
using LDSBuslib.Misc;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Protocol;

namespace CalmeFen.Calibration
{
    public class DOCalibration
    {
        private static uint Temperature = 25;
        private static uint DO_Calibrated_Raw_Data = 0;
        private static CalibrationExitType exitType = CalibrationExitType.@none;

        public static CalibrationInfo Calibrate_DO(LDSBusInterface ldsInterface, CalibrationInfo calibration, byte id)
        {
            // Reinterprets the generic record's bytes as the DO-specific layout so its fields can
            // be set by name.
            DOSensorCalibrationInfo info = Converter.ByteArrayToStruct<DOSensorCalibrationInfo>(Converter.ObjectToByteArray(calibration));

            exitType = CalibrationExitType.@none;
            do
            {
                // Reset on each pass so that closing the dialog without raising the event ends the
                // loop with no flash.
                exitType = CalibrationExitType.@none;
                using (DOCalibrationForm pcF = new DOCalibrationForm(ldsInterface, info, id))
                {
                    pcF.DOEventHandler += new EventHandler<DOCalibrationEventArgs>(App_DOEventHandler);
                    pcF.ShowDialog();
                }
            } while (exitType == CalibrationExitType.retry);

            if (exitType == CalibrationExitType.flash)
            {
                // Bytes beyond the copied region stay 0xFF.
                byte[] data = new byte[128];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = 0xFF;
                }

                
                info.Version = 0x10;
                info.Index = 0;
                info.CalDate = Converter.LDSUDate();
                
                // The 16-bit raw reading splits into two bytes, for example 0x1234 gives MSB 0x12
                // and LSB 0x34.
                info.CALIBRATED_VOLTAGE_MSB = (byte)((DO_Calibrated_Raw_Data >> 8) & 0xFF);
                info.CALIBRATED_VOLTAGE_LSB = (byte)(DO_Calibrated_Raw_Data & 0xFF);
                // Temperature is stored most significant byte first.
                info.CALIBRATED_TEMP_MMSB = (byte)((Temperature >> 24) & 0xFF);
                info.CALIBRATED_TEMP_MLSB = (byte)((Temperature >> 16) & 0xFF);
                info.CALIBRATED_TEMP_LMSB = (byte)((Temperature >> 8) & 0xFF);
                info.CALIBRATED_TEMP_LLSB = (byte)((Temperature >> 0) & 0xFF);

                info.DataLen = 6;
                byte[] copy = Converter.ObjectToByteArray(info);
                // The checksum covers DataLen+7 bytes, which is 13 here.
                info.XORChecksum = Checksum.XORCheckSum(copy, 0, info.DataLen + 7);

                byte[] buffer = Converter.ObjectToByteArray(info);
                // With DataLen 6 this copies 14 bytes, one more than the checksum covers.
                for (int i = 0; i < (info.DataLen + 0x08); i++)
                {
                    data[i] =  buffer[i];
                }
                calibration = Converter.ByteArrayToStruct<CalibrationInfo>(data);
            }
            return calibration;
        }

        static void App_DOEventHandler(object sender, DOCalibrationEventArgs e)
        {
            if (e != null)
            {
                exitType = e.exit;
                if (e.exit == CalibrationExitType.@flash)
                {
                    Temperature = Converter.FloatToUInt32(e.Temperature);
                    // The ADC value is cut to 16 bits to fit the voltage byte pair.
                    DO_Calibrated_Raw_Data = (ushort)e.ADC;
                }
            }

        }
    }
}
