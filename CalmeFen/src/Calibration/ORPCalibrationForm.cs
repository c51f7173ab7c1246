/*
 * Builds the ORP dialog on the shared calibration form, with buffer mV and temperature fields. Its
 * Raise packs the live reading and both fields into ORPCalibrationEventArgs for ORPEventHandler
 * subscribers.
 */
using System;
using LDSBuslib.Interface;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// The ORP probe's calibration in a buffer solution of known mV, with its raw reading.
    /// </summary>
    public class ORPCalibrationForm : CalibrationForm
    {
        public event EventHandler<ORPCalibrationEventArgs> ORPEventHandler;

        public ORPCalibrationForm(LDSBusInterface bus, ORPSensorCalibrationInfo info, byte id)
            : base(bus, id, "ORP - Buffer solution", CalibrationExitType.retry, CalibrationExitType.flash)
        {
            AddField("buffer", "Buffer solution (mV)", 225);
            AddField("temperature", "Temperature (°C)", 25);
        }

        protected override void Raise(CalibrationExitType exit)
        {
            ORPCalibrationEventArgs e = new ORPCalibrationEventArgs { exit = exit };
            // Only flash carries values; retry and cancel send the exit alone, with zeros. Raw is
            // set here because Exit will not finish without a live reading.
            if (exit == CalibrationExitType.flash)
            {
                e.ADC = Raw.Value;
                e.buffer_mv = Value("buffer");
                e.Temperature = Value("temperature");
            }
            ORPEventHandler?.Invoke(this, e);
        }
    }
}
