/*
 * Carries a soil moisture form's exit choice, two calibration points and temperature.
 */
using System;

namespace CalmeFen.Calibration
{
	public class SoilMoistureSensorCalibrationEventArgs : EventArgs
	{
		public CalibrationExitType exit;
		public uint X1;
		public byte Y1;
		public uint X2;
		public byte Y2;
		public double Temperature;
	}
}
