using System;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// Event data from the DO dialog: the exit, the temperature and the raw reading.
    /// </summary>
    public class DOCalibrationEventArgs : EventArgs
    {
        public CalibrationExitType exit;
        public double Temperature;
        public double ADC;
    }
}
