using System;
using System.Drawing;
using System.Windows.Forms;
using LDSBuslib.Interface;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// One point of the pH probe's two-point calibration: the buffer's pH and the temperature
    /// with the probe's raw reading in it. The first point ends with next, the second with flash,
    /// which carries the gain (pH per count) and offset (pH at count 0) through both points.
    /// </summary>
    public class pHCalibrationForm : CalibrationForm
    {
        public event EventHandler<pHCalibrationEventArgs> phEventHandler;

        private static double firstRaw, firstBuffer;
        private readonly bool secondPoint;

        public pHCalibrationForm(LDSBusInterface bus, PHSensorCalibrationInfo info, bool secondPoint, ushort temperature, byte id)
            : base(bus, id, secondPoint ? "pH - Second point" : "pH - First point", CalibrationExitType.retry, secondPoint ? CalibrationExitType.flash : CalibrationExitType.next)
        {
            this.secondPoint = secondPoint;
            AddField("buffer", "Buffer solution (pH)", secondPoint ? 4 : 7);
            AddField("temperature", "Temperature (°C)", temperature);
            Controls.Add(new PictureBox { Image = Properties.Resources.phcalibration, Location = new Point(12, 140), Size = new Size(160, 100), SizeMode = PictureBoxSizeMode.Zoom });
        }

        protected override void Raise(CalibrationExitType exit)
        {
            pHCalibrationEventArgs e = new pHCalibrationEventArgs { exit = exit };
            if (exit == CalibrationExitType.next || exit == CalibrationExitType.flash)
            {
                e.RawADC = Raw.Value;
                e.Temperature = (ushort)Math.Round(Value("temperature"));
                if (!secondPoint)
                {
                    firstRaw = Raw.Value;
                    firstBuffer = Value("buffer");
                }
                else
                {
                    e.Gain = (Value("buffer") - firstBuffer) / (Raw.Value - firstRaw);
                    e.Offset = firstBuffer - e.Gain * firstRaw;
                }
            }
            phEventHandler?.Invoke(this, e);
        }
    }
}
