/*
 * Runs the soil moisture calibration dialog and, on a flash exit, packs the two captured moisture
 * points and the temperature into a calibration record. The form raises an event whose handler
 * stores its values in static fields, and Calibrate_SoilMoistureSensor reads those fields once the
 * dialog closes. Because the fields are static, values not replaced by a flash event carry over
 * from earlier calls.
 */
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using System;
using System.Windows.Forms;

namespace CalmeFen.Calibration
{
	public class SoilMoistureCalibration
	{
		private static uint Temperature = 25;
		private static uint m_x1 = 0;
		private static byte m_y1 = 0;
		private static uint m_x2 = 0;
		private static byte m_y2 = 100;
		private static CalibrationExitType exitType = CalibrationExitType.none;

		/// <summary>
		/// This method calibrates the soil moisture sensor.
		/// </summary>
		/// <param name="ldsInterface"> LDS Bus interface library. </param>
		/// <param name="calibration"> Calibration information. </param>
		/// <returns> The updated calibration information. </returns>
		public static CalibrationInfo Calibrate_SoilMoistureSensor(LDSBusInterface ldsInterface, CalibrationInfo calibration, byte id)
		{
			// The generic record is turned into bytes and back so it can be handled as the soil
			// moisture layout.
			SoilMoistureSensorCalibrationInfo _calibration = Converter.ByteArrayToStruct<SoilMoistureSensorCalibrationInfo>(Converter.ObjectToByteArray(calibration));
			exitType = CalibrationExitType.none;

			// A fresh form is built on each pass; the loop ends on any exit other than retry,
			// including closing without an event, as each pass starts from none.
			do
			{
				exitType = CalibrationExitType.none;
				using (SoilMoistureSensorCalibrationForm form = new SoilMoistureSensorCalibrationForm(ldsInterface, _calibration, id))
				{
					form.MoistureEventHandler += App_MoistureEventHandler;
					form.ShowDialog();
				}
			} while (exitType == CalibrationExitType.retry);

			if (exitType == CalibrationExitType.flash)
			{
				// Only DataLen + 8 bytes are copied in later, so the rest of the 128-byte image
				// stays 0xFF.
				byte[] _tmpBuffer = new byte[128];
				byte[] _tmpData, _tmpData1;

				for (int i = 0; i < _tmpBuffer.Length; i++)
				{
					_tmpBuffer[i] = 0xFF;
				}

				_calibration.Version = 0x10;
				_calibration.Index = 0;
				_calibration.CalDate = Converter.LDSUDate();

				// Each 32-bit value is split with the most significant byte first, so 0x00012345
				// gives 0x00, 0x01, 0x23 and 0x45.
				_calibration.MOISTURE_VALUE1_MMSB = (byte)((m_x1 >> 24) & 0xFF);
				_calibration.MOISTURE_VALUE1_MLSB = (byte)((m_x1 >> 16) & 0xFF);
				_calibration.MOISTURE_VALUE1_LMSB = (byte)((m_x1 >> 8) & 0xFF);
				_calibration.MOISTURE_VALUE1_LLSB = (byte)(m_x1 & 0xFF);
				_calibration.Y1 = m_y1;

				_calibration.MOISTURE_VALUE2_MMSB = (byte)((m_x2 >> 24) & 0xFF);
				_calibration.MOISTURE_VALUE2_MLSB = (byte)((m_x2 >> 16) & 0xFF);
				_calibration.MOISTURE_VALUE2_LMSB = (byte)((m_x2 >> 8) & 0xFF);
				_calibration.MOISTURE_VALUE2_LLSB = (byte)(m_x2 & 0xFF);
				_calibration.Y2 = m_y2;

				_calibration.CALIBRATED_TEMP_MMSB = (byte)((Temperature >> 24) & 0xFF);
				_calibration.CALIBRATED_TEMP_MLSB = (byte)((Temperature >> 16) & 0xFF);
				_calibration.CALIBRATED_TEMP_LMSB = (byte)((Temperature >> 8) & 0xFF);
				_calibration.CALIBRATED_TEMP_LLSB = (byte)(Temperature & 0xFF);

				_calibration.DataLen = 0x0E;

				// The first serialization feeds the XOR over DataLen + 7 bytes, which is 21 when
				// DataLen is 14. The second includes the stored checksum in the bytes that are
				// copied.
				_tmpData = Converter.ObjectToByteArray(_calibration);
				_calibration.XORChecksum = Checksum.XORCheckSum(_tmpData, 0, _calibration.DataLen + 7);
				_tmpData1 = Converter.ObjectToByteArray(_calibration);

				for (int i = 0; i < _calibration.DataLen + 8; i++)
				{
					_tmpBuffer[i] = _tmpData1[i];
				}

				return Converter.ByteArrayToStruct<CalibrationInfo>(_tmpBuffer);
			}

			// Without a flash exit, the caller's record is returned unchanged.
			return calibration;
		}

		/// <summary>
		/// Only a flash exit overwrites the static fields that the flash branch then packs.
		/// </summary>
		private static void App_MoistureEventHandler(object sender, SoilMoistureSensorCalibrationEventArgs e)
		{
			if (e != null)
			{
				exitType = e.exit;

				switch (e.exit)
				{
					case CalibrationExitType.retry:
						break;

					case CalibrationExitType.flash:
						Temperature = Converter.FloatToUInt32(e.Temperature);
						m_x1 = e.X1;
						m_y1 = e.Y1;

						m_x2 = e.X2;
						m_y2 = e.Y2;
						break;
				}
			}
		}
	}
}
