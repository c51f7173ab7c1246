/*
 * Runs a two-step pH calibration through modal dialogs. If the second step ends with a flash
 * request, it packs the reported gain, offset, temperature and raw ADC into a calibration record
 * with a new XOR checksum. Static fields carry dialog results from the event handler back to
 * Calibrate_pH, so the handler is subscribed before each ShowDialog.
 */
using System;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;

namespace CalmeFen.Calibration
{
    public class pHCalibration
    {
        /// <summary>
        /// These are shared by every call; Calibrate_pH resets only exitType and second_point, so
        /// the other values persist until a flash event overwrites them.
        /// </summary>
        private static short phGain = 0;
        private static int phOffset = 0;
        private static ushort cali_temperature = 25;
        private static ushort phrawAdc = 0 ;
        private static bool second_point = false;
        private static CalibrationExitType exitType = CalibrationExitType.none;
        /// <summary>
        /// "next" marks the first point as done and keeps its temperature for the second dialog,
        /// while "flash" stores the values to write; "retry" updates only exitType.
        /// </summary>
        private static void App_phEventHandler(object sender, pHCalibrationEventArgs e)
        {
            if (e != null)
            {
                exitType = e.exit;

                if (e.exit != CalibrationExitType.retry)
                {
                    if (e.exit == CalibrationExitType.next)
                    {
                        second_point = true;
                        cali_temperature = e.Temperature;
                    }
                    else if (e.exit == CalibrationExitType.flash)
                    {
                        phGain = Converter.FloatToShort(e.Gain);
                        cali_temperature = e.Temperature;
                        phOffset = Converter.DoubleToInt32(e.Offset);
                        phrawAdc = e.RawADC;
                    }
                }
            }
        }

        public  static CalibrationInfo Calibrate_pH(LDSBusInterface ldsInterface, CalibrationInfo calibration, byte id)
        {
            // Reinterprets the generic record in the pH layout by converting it to bytes and back.
            PHSensorCalibrationInfo cali = Converter.ByteArrayToStruct<PHSensorCalibrationInfo>(Converter.ObjectToByteArray(calibration));

            exitType = CalibrationExitType.none;

            second_point = false;

            // Reopens the first-point dialog for as long as the user chooses retry, starting at 25
            // degrees.
            do
            {
                exitType = CalibrationExitType.none;
                using (pHCalibrationForm pH = new pHCalibrationForm(ldsInterface, cali, second_point, 25, id))
                {
                    pH.phEventHandler += App_phEventHandler;
                    pH.ShowDialog();
                }
            }

            while (exitType == CalibrationExitType.retry);

            // This is true only if a first-point dialog raised "next".
            if (second_point == true)
            {
                /* User selects OK */
                do
                {
                    exitType = CalibrationExitType.none;
                    using (pHCalibrationForm pH = new pHCalibrationForm( ldsInterface,cali , second_point,cali_temperature, id))
                    {
                        pH.phEventHandler += App_phEventHandler;

                        pH.ShowDialog();
                    }
                }

                while (exitType == CalibrationExitType.retry);

                if (exitType == CalibrationExitType.flash)
                {
                    cali.Version  = 32;
                    cali .Index = 0;
                    cali.CalDate = Converter.LDSUDate();
                    // Splits the value most significant byte first, so 25 gives MSB 0x00 and LSB
                    // 0x19.
                    cali.TEMP_MSB = (byte)((cali_temperature >> 8) & 0xff);
                    cali.TEMP_LSB = (byte)((cali_temperature & 0xff));
                    cali.GAIN_MSB = (byte)((phGain >> 8) & 0xff);
                    cali.GAIN_LSB = (byte)(phGain & 0xff);
                    // Stores the signed offset as four bytes, most significant first; an offset of
                    // -1 gives 0xFF in all four.
                    cali.OFFSET_MMSB = (byte)((phOffset >> 24) & 0xff);
                    cali.OFFSET_MLSB = (byte)((phOffset >> 16) & 0xff);
                    cali.OFFSET_LMSB = (byte)((phOffset >> 8) & 0xff);
                    cali.OFFSET_LLSB = (byte)((phOffset & 0xff));
                    cali.PH_VALUE_MSB = (byte)((phrawAdc >> 8) & 0xff);
                    cali.PH_VALUE_LSB = (byte)((phrawAdc & 0xff));
                    cali.DataLen = 0x0A;
                    byte[] cali_bin;
                    cali_bin = Converter.ObjectToByteArray(cali);
                    // With DataLen 0x0A, the checksum covers the first 17 bytes of the serialized
                    // record.
                    cali.XORChecksum = Checksum.XORCheckSum(cali_bin, 0, (cali.DataLen + 0x07));
                    return Converter.ByteArrayToStruct<CalibrationInfo>(Converter.ObjectToByteArray(cali));
                }
            }

            // Any ending other than flash on the second step returns the caller's record
            // unchanged.
            return calibration;
        }

    }
}
