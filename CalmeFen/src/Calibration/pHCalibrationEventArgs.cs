/*
 * Carries a pH calibration exit with offset, gain, raw ADC and temperature.
 */
using System;

namespace CalmeFen.Calibration
{
	public class pHCalibrationEventArgs : EventArgs
	{
		public CalibrationExitType exit;
		public double Offset;
		public ushort RawADC;
		public ushort Temperature;
		public double Gain;
	}
}
