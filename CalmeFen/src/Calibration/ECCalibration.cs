using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using System;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// Manages the calibration of the Electrical Conductivity (EC) sensor.  
    /// This class is responsible for controlling the process of calibrating  
    /// the conductivity sensor to ensure accurate measurements based on known  
    /// conductivity values. It adjusts the sensor’s readings to compensate  
    /// for variations, providing precise EC data for water or other fluids.  
    /// </summary>    
    public class ECCalibration
    {

        /// <summary>
        /// Executes the calibration process for an Electrical Conductivity (EC) sensor.  
        /// 
        /// This method handles the calibration workflow by interacting with the LDS 
        /// interface and processing calibration data. It determines whether one or  
        /// two calibration points are needed, computes key calibration parameters, 
        /// and updates the calibration information accordingly.  
        /// 
        /// If the second calibration point is required, the method performs a dual-point 
        /// calibration to refine accuracy. The process continues in a loop until the 
        /// user exits with either a successful flash operation or without saving changes.  
        /// 
        /// If calibration completes successfully, the method updates the stored 
        /// calibration data, including temperature, slope, reference points (ADC values 
        /// and solution readings), and probe-specific calibration constants.  
        /// </summary>        
        /// <param name="ldsInterface">The LDS communication interface used to interact with the device.</param>
        /// <param name="calibration">The current calibration information that will be updated.</param>
        /// <param name="model">The model of the LDS device being calibrated.</param>
        /// <param name="id">The device identifier to target for calibration.</param>
        /// <returns>Updated calibration information after the calibration process.</returns>
        public static CalibrationInfo Calibrate_EC(LDSBusInterface ldsInterface, CalibrationInfo calibration, string model, byte id)
        {
            // Reinterprets the generic calibration record as the EC layout by round-tripping
            // through bytes, so both structs must share the same size and field order.
            ECSensorCalibrationInfo calibration_info = Converter.ByteArrayToStruct<ECSensorCalibrationInfo>(Converter.ObjectToByteArray(calibration));

            // These two flags are static and outlive each call, so they are reset here; otherwise
            // a previous run's "next" or "flash" would skip or repeat dialogs.
            exitType = CalibrationExitType.none;
            second_point = false;

            do
            {          
                exitType = CalibrationExitType.none;
                // The first point always starts from defaults of 25 and 0.1, whatever an earlier
                // run captured.
                using (ECCalibrationForm form = new ECCalibrationForm(ldsInterface, calibration_info, second_point, 25d, 0.1, 
                                                               model + " - First point calibration", id))
                {
                    // The handler sets exitType; a dialog closed without raising the event leaves
                    // none, so the loop only repeats on retry.
                    form.ECEventHandler += App_ECEventHandler;
                    form.ShowDialog();
                }
            }
            while (exitType == CalibrationExitType.retry);

            // second_point is set only when the first dialog exits with "next"; any other exit
            // falls through and returns the record unchanged.
            if (second_point)
            {
                do
                {                                  
                    exitType = CalibrationExitType.none;
                    // The second dialog is seeded with the temperature and probe type captured at
                    // the first point, so both points share them.
                    using (ECCalibrationForm form = new ECCalibrationForm(ldsInterface, calibration_info, second_point,
                                                                   ec_temperature, ec_probe_type, model + "- Second point calibration", id))
                    {
                        form.ECEventHandler += App_ECEventHandler;
                        form.ShowDialog();
                    }
                }
                while (exitType == CalibrationExitType.retry);

                // Only "flash" from the second dialog builds a new record; any other exit returns
                // the original.
                if (exitType == CalibrationExitType.flash)
                {
                    // Slope is solution change per ADC count, computed in double, then stored as
                    // raw 32-bit bits. Example: solutions 1413 and 12880 at ADC 200 and 1800 give
                    // (12880 - 1413) / 1600 = 7.166875.
                    uint slope = Converter.FloatToUInt32((ec_secondPointSolution - ec_firstPointSolution) /
                                                         (ec_secondPointADC - ec_firstPointADC));

                    calibration_info.Version = 0x10;
                    calibration_info.Index = 0x00;
                    calibration_info.CalDate = Converter.LDSUDate();
                    // Each 32-bit value is split most significant byte first (MMSB, MLSB, LMSB,
                    // LLSB), so 0x12345678 is stored as 12 34 56 78.
                    calibration_info.TEMP_MMSB = (byte)((uint_ec_temperature >> 24) & 0xFF);
                    calibration_info.TEMP_MLSB = (byte)((uint_ec_temperature >> 16) & 0xFF);
                    calibration_info.TEMP_LMSB = (byte)((uint_ec_temperature >> 8) & 0xFF);
                    calibration_info.TEMP_LLSB = (byte)((uint_ec_temperature >> 0) & 0xFF);
                    calibration_info.SLOPE_MMSB = (byte)((slope >> 24) & 0xFF);
                    calibration_info.SLOPE_MLSB = (byte)((slope >> 16) & 0xFF);
                    calibration_info.SLOPE_LMSB = (byte)((slope >> 8) & 0xFF);
                    calibration_info.SLOPE_LLSB = (byte)((slope >> 0) & 0xFF);
                    calibration_info.X1_MMSB = (byte)((uint_ec_firstPointADC >> 24) & 0xFF);
                    calibration_info.X1_MLSB = (byte)((uint_ec_firstPointADC >> 16) & 0xFF);
                    calibration_info.X1_LMSB = (byte)((uint_ec_firstPointADC >> 8) & 0xFF);
                    calibration_info.X1_LLSB = (byte)((uint_ec_firstPointADC >> 0) & 0xFF);
                    calibration_info.X2_MMSB = (byte)((uint_ec_secondPointADC >> 24) & 0xFF);
                    calibration_info.X2_MLSB = (byte)((uint_ec_secondPointADC >> 16) & 0xFF);
                    calibration_info.X2_LMSB = (byte)((uint_ec_secondPointADC >> 8) & 0xFF);
                    calibration_info.X2_LLSB = (byte)((uint_ec_secondPointADC >> 0) & 0xFF);
                    calibration_info.Y1_MMSB = (byte)((uint_ec_firstPointSolution >> 24) & 0xFF);
                    calibration_info.Y1_MLSB = (byte)((uint_ec_firstPointSolution >> 16) & 0xFF);
                    calibration_info.Y1_LMSB = (byte)((uint_ec_firstPointSolution >> 8) & 0xFF);
                    calibration_info.Y1_LLSB = (byte)((uint_ec_firstPointSolution >> 0) & 0xFF);
                    calibration_info.Y2_MMSB = (byte)((uint_ec_secondPointSolution >> 24) & 0xFF);
                    calibration_info.Y2_MLSB = (byte)((uint_ec_secondPointSolution >> 16) & 0xFF);
                    calibration_info.Y2_LMSB = (byte)((uint_ec_secondPointSolution >> 8) & 0xFF);
                    calibration_info.Y2_LLSB = (byte)((uint_ec_secondPointSolution >> 0) & 0xFF);
                    calibration_info.K_MMSB = (byte)((uint_ec_probe_type >> 24) & 0xFF);
                    calibration_info.K_MLSB = (byte)((uint_ec_probe_type >> 16) & 0xFF);
                    calibration_info.K_LMSB = (byte)((uint_ec_probe_type >> 8) & 0xFF);
                    calibration_info.K_LLSB = (byte)((uint_ec_probe_type >> 0) & 0xFF);
                    calibration_info.ORG_MMSB = (byte)((uint_ec_probe_type >> 24) & 0xFF);
                    calibration_info.ORG_MLSB = (byte)((uint_ec_probe_type >> 16) & 0xFF);
                    calibration_info.ORG_LMSB = (byte)((uint_ec_probe_type >> 8) & 0xFF);
                    calibration_info.ORG_LLSB = (byte)((uint_ec_probe_type >> 0) & 0xFF);
                    // DataLen also bounds the checksum below, so it must be set before the record
                    // is serialised.
                    calibration_info.DataLen = 0x20;

                    // The snapshot is taken before XORChecksum is assigned, so the checksum is
                    // computed over the record as it stands at this point.
                    byte[] raw = Converter.ObjectToByteArray(calibration_info);
                    // XOR runs from offset 0 over DataLen + 7 bytes; with DataLen 0x20 that is
                    // 0x27, or 39 bytes.
                    calibration_info.XORChecksum = Checksum.XORCheckSum(raw, 0, calibration_info.DataLen + 0x07);

                    // Converts back to the generic record type the caller expects, again relying
                    // on identical layout.
                    return Converter.ByteArrayToStruct<CalibrationInfo>(Converter.ObjectToByteArray(calibration_info));
                }
            }

            return calibration;
        }

        /// <summary>
        /// Handles the event triggered after completing the EC sensor calibration process.  
        /// 
        /// This method updates calibration values based on the user's exit choice.  
        /// If the calibration process is ongoing, it retrieves and converts necessary  
        /// parameters such as temperature, solution readings, ADC values, and probe type  
        /// into usable formats.  
        /// 
        /// If the exit type is "flash," it assigns the final calibration values,  
        /// ensuring they are stored for further processing.  
        /// </summary>        
        /// <param name="sender">The event source that triggered the calibration event.</param>
        /// <param name="e">The event arguments containing calibration data.</param>
        private static void App_ECEventHandler(object sender, ECCalibrationEventArgs e)
        {
            if (e != null)
            {
                // exitType is recorded for every event, including retry, because it drives the
                // dialog loops.
                exitType = e.exit;

                if (e.exit != CalibrationExitType.retry)
                {
                    // "next" completes the first point and captures probe type, temperature,
                    // solution and ADC both as doubles for the slope and as raw 32-bit bits for
                    // the record.
                    if (e.exit == CalibrationExitType.next)
                    {
                        second_point = true;

                        uint_ec_probe_type = Converter.FloatToUInt32(e.ProbeType);
                        uint_ec_temperature = Converter.FloatToUInt32(e.Temperature);
                        uint_ec_firstPointSolution = Converter.FloatToUInt32(e.Solution);
                        uint_ec_firstPointADC = Converter.FloatToUInt32(e.ADC);

                        ec_firstPointSolution = e.Solution;
                        ec_firstPointADC = e.ADC;
                        ec_probe_type = e.ProbeType;
                        ec_temperature = e.Temperature;
                    }
                    else if (e.exit == CalibrationExitType.flash)
                    {
                        uint_ec_secondPointSolution = Converter.FloatToUInt32(e.Solution);
                        uint_ec_secondPointADC = Converter.FloatToUInt32(e.ADC);

                        ec_secondPointSolution = e.Solution;
                        ec_secondPointADC = e.ADC;
                    }
                }
            }
        }

        /// <summary>
        /// Static state is shared by every call and every dialog, and only exitType and
        /// second_point are reset per run, so other values can carry over from an earlier
        /// calibration.
        /// </summary>
        static private uint uint_ec_temperature = 25;

        static private uint uint_ec_firstPointSolution = 0;
        static private uint uint_ec_firstPointADC = 0;

        static private uint uint_ec_secondPointSolution = 0;
        static private uint uint_ec_secondPointADC = 0;

        static private uint uint_ec_probe_type = 0;

        static private double ec_temperature = 25;

        static private double ec_firstPointSolution = 0;
        static private double ec_firstPointADC = 0;

        static private double ec_secondPointSolution = 0;
        static private double ec_secondPointADC = 0;

        static private double ec_probe_type = 0;

        static private bool second_point = false;

        static private CalibrationExitType exitType = CalibrationExitType.none;
    }
}
