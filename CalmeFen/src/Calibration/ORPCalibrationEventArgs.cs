using System;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// Event data from the ORP dialog: the exit, the temperature, the raw reading and the buffer
    /// solution's mV.
    /// </summary>
    public class ORPCalibrationEventArgs : EventArgs
    {
        public CalibrationExitType exit;
        public double Temperature;
        public double ADC;
        public double buffer_mv;
    }
}
