using System;
using LDSBuslib.Interface;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// One point of the EC probe's two-point calibration: the solution's conductivity, the
    /// temperature and the probe's cell constant K, with the probe's raw reading in it.
    /// </summary>
    public class ECCalibrationForm : CalibrationForm
    {
        public event EventHandler<ECCalibrationEventArgs> ECEventHandler;

        public ECCalibrationForm(LDSBusInterface bus, ECSensorCalibrationInfo info, bool secondPoint, double temperature, double probeTypeK, string title, byte id)
            : base(bus, id, title, CalibrationExitType.retry, secondPoint ? CalibrationExitType.flash : CalibrationExitType.next)
        {
            AddField("solution", "Solution (µS/cm)", secondPoint ? 12880 : 1413);
            AddField("temperature", "Temperature (°C)", temperature);
            AddField("k", "Probe constant K", probeTypeK);
        }

        protected override void Raise(CalibrationExitType exit)
        {
            ECCalibrationEventArgs e = new ECCalibrationEventArgs { exit = exit };
            if (exit == CalibrationExitType.next || exit == CalibrationExitType.flash)
            {
                e.ADC = Raw.Value;
                e.Solution = Value("solution");
                e.Temperature = Value("temperature");
                e.ProbeType = Value("k");
            }
            ECEventHandler?.Invoke(this, e);
        }
    }
}
