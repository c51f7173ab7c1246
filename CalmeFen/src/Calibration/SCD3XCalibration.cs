/*
 * Runs the shared CO2 forced recalibration with the model name SCD3X, which appears only in the
 * dialog title.
 */
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;

namespace CalmeFen.Calibration
{
    public class SCD3XCalibration
    {
        public static CalibrationInfo Calibrate_SCD3X(LDSBusInterface ldsInterface, CalibrationInfo calibration, byte id)
        {
            return CO2Calibration.Calibrate(ldsInterface, calibration, "SCD3X", id);
        }
    }
}
