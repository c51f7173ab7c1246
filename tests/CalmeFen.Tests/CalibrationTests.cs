using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalmeFen.Calibration;
using CalmeFen.MessageBox;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using Xunit;

namespace CalmeFen.Tests
{
    public class CalibrationTests : FormTest
    {
        /// <summary>
        /// Answers the next calibration dialog: sets its fields, moves the probe to a new raw
        /// reading, then clicks the button.
        /// </summary>
        private static void Answer(LDSBusInterface bus, string button, ushort? raw = null, Action next = null, params (string field, string value)[] fields)
        {
            StandIn.WhenShown<CalibrationForm>(f =>
            {
                foreach (var (field, value) in fields)
                    f.Controls["textBox_" + field].Text = value;
                if (raw.HasValue)
                    SetRaw(bus, raw.Value);
                next?.Invoke();
                ((Button)f.Controls.Find("button_" + button, true)[0]).PerformClick();
            });
        }

        /// <summary>
        /// Shared by SetRaw and the tests: it must name the device under calibration before any
        /// hook calls SetRaw, which Calibrate and the pH test both set up.
        /// </summary>
        private static byte idOf;

        /// <summary>
        /// The probe of the device under calibration now reads raw.
        /// </summary>
        private static void SetRaw(LDSBusInterface bus, ushort raw)
        {
            // The device is selected first so the two writes reach it; raw goes low byte then high
            // byte, e.g. 2600 = 0x0A28 sends 0x28 then 0x0A.
            Master.Select(bus, idOf);
            bus.SendData(new byte[] { 0x62, 0, 0xA0, (byte)raw }, 1, 100);
            bus.SendData(new byte[] { 0x62, 0, 0xA1, (byte)(raw >> 8) }, 1, 100);
        }

        /// <summary>
        /// Returns the image bytes after calibration and the bytes before it via the out parameter.
        /// answers must arm its hooks before Calibrate runs, since the dialogs appear during that
        /// call. The bus is closed in finally even when an assert inside a hook throws.
        /// </summary>
        private static byte[] Calibrate(byte id, Action<LDSBusInterface> answers, out byte[] before)
        {
            using (var standIn = new StandIn("stubs/devices/ph.json", "stubs/devices/probes.json"))
            {
                var bus = new LDSBusInterface();
                bus.Open(standIn.Port);
                try
                {
                    idOf = id;
                    EEPROMStruct image = Master.ReadEEPROM(bus, id);
                    before = Converter.ObjectToByteArray(image);
                    answers(bus);
                    return Converter.ObjectToByteArray(LDSUCalibration.Calibrate(bus, image));
                }
                finally
                {
                    bus.Exit();
                }
            }
        }

        /// <summary>
        /// The record's bytes, after checking that only the record changed and that its checksum
        /// is the XOR of its DataLen + 7 bytes.
        /// </summary>
        private static byte[] Record(byte[] before, byte[] after, byte version, byte dataLen)
        {
            // Bytes before 768 and from 896 on must match, so a calibration may change only the
            // 128-byte record between them.
            Assert.Equal(before.Take(768), after.Take(768));
            Assert.Equal(before.Skip(896), after.Skip(896));
            byte[] record = after.Skip(768).Take(128).ToArray();
            Assert.Equal(version, record[0]);
            Assert.Equal(dataLen, record[6]);
            // Bytes 1 to 4 hold Unix seconds of the write and must be within a minute of now.
            Assert.True(Math.Abs(BitConverter.ToUInt32(record, 1) - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) < 60);
            // The checksum sits right after the data. Worked: DataLen 0x0A puts it at index 17, as
            // the XOR of bytes 0 to 16.
            Assert.Equal(Checksum.XORCheckSum(record, 0, dataLen + 7), record[dataLen + 7]);
            Assert.All(record.Skip(dataLen + 8), b => Assert.Equal(0xFF, b));
            return record;
        }

        private static byte[] Flash(byte id, byte version, byte dataLen, Action<LDSBusInterface> answers)
        {
            byte[] after = Calibrate(id, answers, out byte[] before);
            return Record(before, after, version, dataLen);
        }

        [Fact]
        public void PickedPHProbeIsCalibratedAtTwoPointsAndTheRecordWrittenToIt()
        {
            string shown = null;
            using (var standIn = new StandIn("stubs/devices/ph.json"))
            using (var app = new MainApp())
            {
                var list = BusTests.OpenBusProject(app, standIn.Port);
                var view = (LDSBusProject.BusProjectView)app.Controls.Find("BusProjectView", true)[0];
                list.Items[0].Selected = true;
                idOf = 2;
                // The second form's hook is registered inside the first form's handler before Next
                // is clicked, so it is armed when the second dialog opens.
                StandIn.WhenShown<pHCalibrationForm>(first =>
                {
                    SetRaw(view.Bus, 2000);
                    first.Controls["textBox_temperature"].Text = "22";
                    StandIn.WhenShown<pHCalibrationForm>(second =>
                    {
                        SetRaw(view.Bus, 2600);
                        StandIn.WhenShown<PopupMessage>(p => { shown = p.Controls["label_message"].Text; p.Close(); });
                        ((Button)second.Controls.Find("button_Flash", true)[0]).PerformClick();
                    });
                    ((Button)first.Controls.Find("button_Next", true)[0]).PerformClick();
                });
                // Calibrate applies to the device selected in the list, id 2, which matches idOf.
                MainAppTests.Find(app, "Commands").PerformClick();
                MainAppTests.Find(app, "Calibrate").PerformClick();

                Assert.StartsWith(Messages.LDSMessages.CALIBRATION_WRITTEN, shown);
                list.Items[0].Selected = false;
                list.Items[0].Selected = true;
                // Deselecting and reselecting the item re-runs the selection handler, so the
                // identity label reflects the newly written record.
                Assert.Contains("Calibration  : version 0x20", app.Controls.Find("label_identity", true)[0].Text);
                byte[] record = Converter.ObjectToByteArray(Master.ReadEEPROM(view.Bus, 2).Calibration);
                Assert.Equal(0x20, record[0]);
                Assert.Equal(0x0A, record[6]);
                Assert.Equal(2600, BitConverter.ToUInt16(record, 7));
                Assert.Equal(22, BitConverter.ToUInt16(record, 15));
                Assert.Equal(0x9D1F, BitConverter.ToUInt16(record, 9));
                // Points (raw 2000, pH 7) and (2600, pH 4) give gain -3/600 = -0.005 per count,
                // and the offset 7 - (-0.005 × 2000) = 17.
                float gain = (4f - 7f) / 600f;
                Assert.Equal(7 - gain * 2000, BitConverter.ToSingle(record, 11), 3);
                Assert.Equal(Checksum.XORCheckSum(record, 0, 17), record[17]);
            }
        }

        [Fact]
        public void RetryReopensAbandonKeepsTheImageAndABadFieldIsRefused()
        {
            // Opened is a static count of CalibrationForm instances, so the test compares against
            // its value on entry rather than zero.
            int opened = CalibrationForm.Opened;
            string refused = null;
            byte[] after = Calibrate(2, bus =>
            {
                StandIn.WhenShown<pHCalibrationForm>(f =>
                {
                    f.Controls["textBox_buffer"].Text = "seven";
                    StandIn.WhenShown<PopupMessage>(p => { refused = p.Controls["label_message"].Text; p.Close(); });
                    ((Button)f.Controls.Find("button_Next", true)[0]).PerformClick();
                    // Answer arms the hook for the dialog that Retry opens; clicking Abandon there
                    // must leave the image byte-for-byte as before.
                    Answer(bus, "Abandon");
                    ((Button)f.Controls.Find("button_Retry", true)[0]).PerformClick();
                });
            }, out byte[] before);
            Assert.Equal(before, after);
            Assert.Equal(opened + 2, CalibrationForm.Opened);
            Assert.Equal(string.Format(Messages.LDSMessages.CALIBRATION_FIELD_NOT_A_NUMBER, "buffer"), refused);
        }

        [Fact]
        public void ECRecordHoldsTheSlopeOfItsTwoPoints()
        {
            // Two points: raw 1000 with solution 1413 and k 1.0, then raw 2000 with 12880, set up
            // by the next action before Next is clicked.
            byte[] record = Flash(5, 0x10, 0x20, bus =>
                Answer(bus, "Next", 1000, () => Answer(bus, "Flash", 2000, null, ("solution", "12880")), ("solution", "1413"), ("k", "1.0")));
            // Worked: (12880 - 1413) / 1000 = 11.467 per raw count.
            Assert.Equal((12880f - 1413f) / 1000f, BitConverter.ToSingle(record, 11), 3);
            Assert.Equal(1000f, BitConverter.ToSingle(record, 15));
            Assert.Equal(2000f, BitConverter.ToSingle(record, 19));
            Assert.Equal(1f, BitConverter.ToSingle(record, 31));
        }

        [Fact]
        public void DOORPAndSoilMoistureRecordsHoldTheirReadings()
        {
            // A raw of null skips SetRaw; here raw 1300 and temperature 20 land at offsets 7 and
            // 9.
            byte[] record = Flash(6, 0x10, 6, bus => Answer(bus, "Flash", 1300, null, ("temperature", "20")));
            Assert.Equal(1300, BitConverter.ToUInt16(record, 7));
            Assert.Equal(20f, BitConverter.ToSingle(record, 9));

            record = Flash(7, 0x10, 8, bus => Answer(bus, "Flash", 2300, null, ("buffer", "-150")));
            Assert.Equal(2300, BitConverter.ToUInt16(record, 7));
            Assert.Equal(-150, BitConverter.ToInt16(record, 13));

            // No raw is set for this device: its record takes only the typed fields, and byte 11
            // between the two 32-bit values is expected to stay 0.
            record = Flash(8, 0x10, 0x0E, bus => Answer(bus, "Flash", null, null, ("x1", "3100"), ("x2", "1200"), ("y2", "95")));
            Assert.Equal(3100u, BitConverter.ToUInt32(record, 7));
            Assert.Equal(0, record[11]);
            Assert.Equal(1200u, BitConverter.ToUInt32(record, 12));
            Assert.Equal(95, record[16]);
        }

        [Fact]
        public void CO2AndThreePointPHRecordsHoldTheirReferences()
        {
            byte[] record = Flash(9, 0x10, 4, bus => Answer(bus, "Flash", 640, null, ("reference", "420")));
            Assert.Equal(420, BitConverter.ToUInt16(record, 7));
            Assert.Equal(640, BitConverter.ToUInt16(record, 9));

            // Three chained Next, Next, Flash dialogs read raws 1800, 1500 and 1200; only the last
            // reference is typed.
            record = Flash(10, 0x10, 12, bus =>
                Answer(bus, "Next", 1800, () => Answer(bus, "Next", 1500, () => Answer(bus, "Flash", 1200, null, ("reference", "10.01")))));
            // Record pairs each raw with its reference in hundredths: typed 10.01 becomes 1001,
            // and the two untyped references come out as 400 and 700.
            Assert.Equal(new ushort[] { 1800, 400, 1500, 700, 1200, 1001 }, Enumerable.Range(0, 6).Select(i => BitConverter.ToUInt16(record, 7 + 2 * i)));
        }
    }
}
