using System;
using LDSBuslib.Interface;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// The soil moisture probe's two points in one dialog: the raw reading in dry soil (X1, Y1 %)
    /// and in wet soil (X2, Y2 %), each taken from the live reading with its button.
    /// </summary>
    public class SoilMoistureSensorCalibrationForm : CalibrationForm
    {
        public event EventHandler<SoilMoistureSensorCalibrationEventArgs> MoistureEventHandler;

        public SoilMoistureSensorCalibrationForm(LDSBusInterface bus, SoilMoistureSensorCalibrationInfo info, byte id)
            : base(bus, id, "Soil moisture - Dry and wet points", CalibrationExitType.retry, CalibrationExitType.flash)
        {
            AddField("x1", "Dry raw value (X1)", 0);
            AddField("y1", "Dry moisture % (Y1)", 0);
            AddField("x2", "Wet raw value (X2)", 0);
            AddField("y2", "Wet moisture % (Y2)", 100);
            AddField("temperature", "Temperature (°C)", 25);
            AddButton("Wet", (s, e) => TakeRaw("x2"));
            AddButton("Dry", (s, e) => TakeRaw("x1"));
        }

        private void TakeRaw(string field)
        {
            ReadRaw();
            if (Raw.HasValue)
                SetValue(field, Raw.Value);
        }

        protected override void Raise(CalibrationExitType exit)
        {
            SoilMoistureSensorCalibrationEventArgs e = new SoilMoistureSensorCalibrationEventArgs { exit = exit };
            if (exit == CalibrationExitType.flash)
            {
                e.X1 = (uint)Value("x1");
                e.Y1 = (byte)Value("y1");
                e.X2 = (uint)Value("x2");
                e.Y2 = (byte)Value("y2");
                e.Temperature = Value("temperature");
            }
            MoistureEventHandler?.Invoke(this, e);
        }
    }
}
