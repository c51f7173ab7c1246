/*
 * Calibrates a sensor behind a bridge adapter by writing offsets the user enters into its Modbus
 * registers, then stamping a calibration record into the device image. The abstract constructor
 * does the whole job in order. It refuses types without an enabled calibration feature and opens
 * HondeCalibrationForm for one value per label. It encodes the values, then writes and reads them
 * back, with pull mode left only while the Modbus traffic runs. Only on a matching read-back does
 * it rewrite the calibration record and the device memory. The two subclasses supply only the
 * labels and the record version.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CalmeFen.Calibration;
using CalmeFen.Calibration.Honde;
using CalmeFen.MenuHandler;
using CalmeFen.TestUtilis.HondeSoilSensor;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// The calibration of a sensor behind a bridge adapter, where its type may calibrate
    /// (CalibrationFeatures): the user enters an offset per measurement, which is written to the
    /// sensor's offset registers (from OFFSET_REGISTER, tenths, signed) and read back; the device
    /// then keeps the date in a header-only calibration record.
    /// </summary>
    public abstract class HondeCalibration
    {
        /// <summary>
        /// First of the consecutive offset registers: the n offsets go out as one block of n
        /// registers starting here.
        /// </summary>
        public const ushort OFFSET_REGISTER = 0x60;

        protected HondeCalibration(EEPROMStruct eStruct, LDSBusInterface ldsinterface, string[] offsets, byte version)
        {
            ushort type = new Extractor(eStruct).GetObjectType();
            var features = BridgeAdapter.Settings?.CalibrationFeatures;
            // Stops with a notice, before any dialog or bus traffic, in three cases: the adapter
            // settings are missing, their feature list is missing, or no entry matches this object
            // type with status set.
            if (features == null || !features.Any(f => f.objectid == type && f.status))
            {
                Show(Messages.LDSMessages.CALIBRATION_NONE);
                return;
            }
            double[] values;
            using (HondeCalibrationForm form = new HondeCalibrationForm(offsets))
            {
                // Abandon or closing the window returns without touching the device; Values is
                // read before the using block disposes the form.
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                values = form.Values;
            }
            byte[] data = new byte[values.Length * 2];
            for (int i = 0; i < values.Length; i++)
            {
                // Each offset becomes a signed count of tenths, high byte first. -1.25 rounds to
                // -12 (Math.Round rounds halves to even), giving 0xFF 0xF4; 2.3 gives 23, i.e.
                // 0x00 0x17. Only offsets from -3276.8 to 3276.7 fit in 16 bits.
                short tenths = (short)Math.Round(values[i] * 10);
                data[2 * i] = (byte)(tenths >> 8);
                data[2 * i + 1] = (byte)tenths;
            }
            byte id = new Extractor(eStruct).GetDID();
            // Selecting the device and leaving pull mode come before any Modbus exchange. Pull
            // mode is entered again before the result is checked, so a failed write or read-back
            // still restores it.
            Master.Select(ldsinterface, id);
            ModbusCommand.ExitPullMode(ldsinterface);
            byte? slave = BridgeAdapter.FindSlave(ldsinterface, 3, OFFSET_REGISTER);
            // Passes only when FindSlave returns an address, the write succeeds, and reading back
            // values.Length registers returns exactly the written bytes; a null read-back counts
            // as a failure.
            bool written = slave.HasValue && BridgeAdapter.WriteRegisters(ldsinterface, slave.Value, OFFSET_REGISTER, data)
                && (BridgeAdapter.ReadRegisters(ldsinterface, slave.Value, 3, OFFSET_REGISTER, (byte)values.Length)?.SequenceEqual(data) ?? false);
            ModbusCommand.EnterPullMode(ldsinterface);
            if (!written)
            {
                Show(Messages.LDSMessages.HONDE_CALIBRATION_FAIL);
                return;
            }
            // The record starts from the image's current calibration bytes. Its header is then set
            // to this version, index 0, the date from Converter.LDSUDate and no data.
            // CalibrationRecord.Build puts it back and the whole image is written to the device.
            HondeSoilSensor7in1CalibrationInfo record = Converter.ByteArrayToStruct<HondeSoilSensor7in1CalibrationInfo>(Converter.ObjectToByteArray(eStruct.Calibration));
            record.Version = version;
            record.Index = 0;
            record.CalDate = Converter.LDSUDate();
            record.DataLen = 0;
            eStruct.Calibration = CalibrationRecord.Build(record, 0);
            Master.WriteEEPROM(ldsinterface, id, eStruct);
            Show(Messages.LDSMessages.CALIBRATION_WRITTEN + Environment.NewLine + CalibrationRecord.Describe(eStruct.Calibration));
        }

        private static void Show(string message)
        {
            MessageBox.PopupMessage.Show("Information", message, MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Confirmation);
        }
    }

    public class Honde7in1SoilSensorCalibration : HondeCalibration
    {
        /// <summary>
        /// Version 0x10 record; the temperature offset goes to the first register and the humidity
        /// offset to the next.
        /// </summary>
        public Honde7in1SoilSensorCalibration(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, new[] { "Temperature offset (°C)", "Humidity offset (%RH)" }, 0x10) { }
    }

    public class Honde2in1SoilSensorCalibration : HondeCalibration
    {
        /// <summary>
        /// Version 0x10 record; the moisture offset goes to the first register and the conductivity
        /// offset to the next.
        /// </summary>
        public Honde2in1SoilSensorCalibration(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, new[] { "Moisture offset (%)", "Conductivity offset (µS/cm)" }, 0x10) { }
    }

    /// <summary>
    /// Asks for one offset per measurement; Write is refused while a field is not a number.
    /// </summary>
    public class HondeCalibrationForm : Form
    {
        /// <summary>
        /// One text box per label, in the same order as the registers the offsets are written to.
        /// </summary>
        private readonly TextBox[] fields;

        /// <summary>
        /// Parsed with the invariant culture, so the decimal separator is a point and "1,5" is not
        /// a number. Parse throws on a non-number, which the Write handler rules out before
        /// returning OK.
        /// </summary>
        public double[] Values => fields.Select(f => double.Parse(f.Text, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();

        public HondeCalibrationForm(string[] offsets)
        {
            Menus.StyleDialog(this, "HondeCalibrationForm", "Bridge adapter calibration");
            // Height grows by 32 per row: two labels give 60 + 64 + 40 = 164, with the buttons 40
            // from the bottom at 124.
            ClientSize = new Size(480, 60 + 32 * offsets.Length + 40);
            fields = new TextBox[offsets.Length];
            for (int i = 0; i < offsets.Length; i++)
            {
                Controls.Add(new Label { Text = offsets[i], Location = new Point(12, 15 + 32 * i), AutoSize = true });
                fields[i] = new TextBox { Name = "textBox_offset" + i, Location = new Point(300, 12 + 32 * i), Width = 160, Text = "0" };
                Controls.Add(fields[i]);
            }
            Button write = Menus.CreateMenu(new Point(214, ClientSize.Height - 40), "Write", new Size(120, 30));
            write.Click += (s, e) =>
            {
                // Write closes the dialog with OK only when every field parses; otherwise the
                // dialog stays open behind an error popup.
                if (fields.All(f => double.TryParse(f.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
                    DialogResult = DialogResult.OK;
                else
                    MessageBox.PopupMessage.Show("Error", string.Format(Messages.LDSMessages.CALIBRATION_FIELD_NOT_A_NUMBER, "offset"), MessageBox.PopupMessage.MessageBoxButtons.Ok, MessageBox.PopupMessage.MessageBoxIcons.Error);
            };
            Button abandon = Menus.CreateMenu(new Point(340, ClientSize.Height - 40), "Abandon", new Size(120, 30));
            // Setting Cancel on the button closes the dialog on click without a handler.
            abandon.DialogResult = DialogResult.Cancel;
            Controls.Add(write);
            Controls.Add(abandon);
        }
    }
}
