/*
 * Carries an EC calibration's exit choice with its probe type, solution, ADC and temperature
 * readings.
 */
using System;

namespace CalmeFen.Calibration
{
    public class ECCalibrationEventArgs : EventArgs
    {
        public CalibrationExitType exit;
        public double ProbeType;
        public double Solution;
        public double ADC;
        public double Temperature;
    }
}
