using System;
using LDSBuslib.Interface;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// Event data from a one-reference calibration dialog: the exit, the reference value entered
    /// and the probe's raw reading.
    /// </summary>
    public class ReferenceCalibrationEventArgs : EventArgs
    {
        public CalibrationExitType exit;
        public double Reference;
        public ushort Raw;
    }

    /// <summary>
    /// A calibration point against one known reference (a CO2 concentration, a pH buffer), with
    /// the probe's raw reading.
    /// </summary>
    public class ReferenceCalibrationForm : CalibrationForm
    {
        public event EventHandler<ReferenceCalibrationEventArgs> ReferenceEventHandler;

        public ReferenceCalibrationForm(LDSBusInterface bus, byte id, string title, string reference, double value, CalibrationExitType exit)
            : base(bus, id, title, CalibrationExitType.retry, exit)
        {
            AddField("reference", reference, value);
        }

        protected override void Raise(CalibrationExitType exit)
        {
            ReferenceCalibrationEventArgs e = new ReferenceCalibrationEventArgs { exit = exit };
            if (exit == CalibrationExitType.next || exit == CalibrationExitType.flash)
            {
                e.Raw = Raw.Value;
                e.Reference = Value("reference");
            }
            ReferenceEventHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Shows the dialog until it ends with something other than retry; null unless it ends
        /// with the given exit.
        /// </summary>
        public static ReferenceCalibrationEventArgs Ask(LDSBusInterface bus, byte id, string title, string reference, double value, CalibrationExitType exit)
        {
            ReferenceCalibrationEventArgs last;
            do
            {
                last = null;
                using (ReferenceCalibrationForm form = new ReferenceCalibrationForm(bus, id, title, reference, value, exit))
                {
                    form.ReferenceEventHandler += (s, e) => last = e;
                    form.ShowDialog();
                }
            } while (last != null && last.exit == CalibrationExitType.retry);
            return last != null && last.exit == exit ? last : null;
        }
    }
}
