/*
 * Builds the DO saturation dialog on top of the shared calibration form. It adds one temperature
 * field and a button that looks up the saturated DO for that temperature. Its Raise override hands
 * the flash values to whoever subscribes to DOEventHandler.
 */
using System;
using LDSBuslib.Interface;
using CalmeFen.TestUtilis.DO;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// The DO probe's calibration in air-saturated water: the temperature, with the saturated DO
    /// it gives (DOTable, 0 to 40 °C) shown beside the probe's raw reading.
    /// </summary>
    public class DOCalibrationForm : CalibrationForm
    {
        public event EventHandler<DOCalibrationEventArgs> DOEventHandler;

        public DOCalibrationForm(LDSBusInterface bus, DOSensorCalibrationInfo info, byte id)
            : base(bus, id, "DO - Saturation point", CalibrationExitType.retry, CalibrationExitType.flash)
        {
            AddField("temperature", "Temperature (°C)", 25);
            AddButton("Saturation", (s, e) =>
            {
                // The value is clamped before rounding so the index stays inside the 0 to 40
                // table: 41.7 gives 40 and -3 gives 0. Math.Round rounds halves to even, so 22.5
                // gives 22.
                int t = (int)Math.Round(Math.Max(0, Math.Min(40, Value("temperature"))));
                MessageBox.PopupMessage.Show("Information", "Saturated DO at " + t + " °C: " + DOTable.DO_Table[t] + " µg/L", MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Confirmation);
            });
        }

        protected override void Raise(CalibrationExitType exit)
        {
            DOCalibrationEventArgs e = new DOCalibrationEventArgs { exit = exit };
            // Only flash fills ADC and Temperature; retry and cancel send the exit with both left
            // at 0. Raw holds a value here because Exit re-reads it and stops early when the
            // device does not answer.
            if (exit == CalibrationExitType.flash)
            {
                e.ADC = Raw.Value;
                e.Temperature = Value("temperature");
            }
            DOEventHandler?.Invoke(this, e);
        }
    }
}
