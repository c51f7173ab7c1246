/*
 * Drives the IO controller's application dialog, where choosing an application for a channel shows
 * that application's settings dialog and the bytes-left label tracks a 128-byte application area.
 * The tests check the image written by Update byte by byte, and that reopening restores the
 * choices. They also check that Wind Vane on either analog input leads to the firmware dialog, and
 * that a choice past the remaining space is refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalmeFen.ApplicationType;
using CalmeFen.MessageBox;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using Xunit;

namespace CalmeFen.Tests
{
    public class ApplicationFormTests : FormTest
    {
        /// <summary>
        /// Picks an application by its display text; Find searches nested controls, so the combo
        /// may sit inside a panel.
        /// </summary>
        private static void Choose(Form form, string combo, string application)
        {
            ((ComboBox)form.Controls.Find(combo, true)[0]).SelectedItem = application;
        }

        private static string Chosen(Form form, string combo) => ((ComboBox)form.Controls.Find(combo, true)[0]).Text;

        /// <summary>
        /// Answers the next settings dialog with these values, in the order of its settings.
        /// </summary>
        private static void Settings<T>(params string[] values) where T : Form
        {
            // Must be registered before the Choose call that shows the dialog; the values go to
            // textBox_setting0, 1 and on in order, then OK accepts them.
            StandIn.WhenShown<T>(f =>
            {
                for (int i = 0; i < values.Length; i++)
                    f.Controls["textBox_setting" + i].Text = values[i];
                ((Button)f.Controls["button_Ok"]).PerformClick();
            });
        }

        [Fact]
        public void ApplicationOnTheIOControllerWritesItsImageAndReopensWithTheSameChoices()
        {
            using (var standIn = new StandIn("stubs/devices/iocontroller.json"))
            using (var app = new MainApp())
            {
                var list = BusTests.OpenBusProject(app, standIn.Port);
                list.Items[0].Selected = true;
                string written = null;
                StandIn.WhenShown<IOControllerApplicationForm>(f =>
                {
                    // Registered inside the form's handler and before the Water Level choice,
                    // since the choice is what shows the settings dialog.
                    Settings<WaterLevelSensorForm>("33", "100", "4000", "400", "3300", "2000", "-15");
                    Choose(f, "comboBox_Ain1", "Water Level");
                    Choose(f, "comboBox_Dout1", "Generic DOUT");
                    // 128-byte area less the 18-byte Water Level record, the 7-byte Generic DOUT
                    // record and a 2-byte CRC: 128 - 27 = 101.
                    Assert.Equal("Number of Bytes Left: 101", f.Controls.Find("label_bytes", true)[0].Text);
                    // Update shows two popups in turn; the first is acknowledged with OK, and the
                    // handler for the second is registered only inside the first so it catches the
                    // message shown after the write.
                    StandIn.WhenShown<PopupMessage>(unset =>
                    {
                        StandIn.WhenShown<PopupMessage>(done => { written = done.Controls["label_message"].Text; done.Close(); });
                        ((Button)unset.Controls["button_Ok"]).PerformClick();
                    });
                    ((Button)f.Controls.Find("button_Update", true)[0]).PerformClick();
                });
                MainAppTests.Find(app, "Commands").PerformClick();
                MainAppTests.Find(app, "Application").PerformClick();
                Assert.Equal(Messages.LDSMessages.APPLICATION_WRITTEN, written);

                var view = (LDSBusProject.BusProjectView)app.Controls.Find("BusProjectView", true)[0];
                // Reads the whole image back from device 1 and keeps the Calibration part, where
                // the application records start at byte 0.
                byte[] image = Converter.ObjectToByteArray(Master.ReadEEPROM(view.Bus, 1).Calibration);
                // The record begins with 0x1001, APP_ID_WATER_LEVEL, low byte first; its fourth
                // byte 0x0E plus 4 gives the 18 bytes it takes. Settings follow low byte first,
                // for example 100 as 64 00, 4000 as A0 0F and -15 as F1 FF.
                byte[] waterLevel = { 0x01, 0x10, 0x10, 0x0E, 0x01, 33, 100, 0, 0xA0, 0x0F, 0x90, 0x01, 0xE4, 0x0C, 0xD0, 0x07, 0xF1, 0xFF };
                Assert.Equal(waterLevel, image.Take(18));
                // Generic DOUT (0x8000, low byte first) follows at 18 in a 7-byte record, then the
                // CRC-16 of bytes 0 to 24, low byte first, and 0xFF in every byte after it.
                Assert.Equal(new byte[] { 0x00, 0x80, 0x10, 0x01, 0x01, 0x00, 0x00 }, image.Skip(18).Take(7));
                ushort crc = Checksum.Compute(image, 0, 25);
                Assert.Equal(new[] { (byte)crc, (byte)(crc >> 8) }, image.Skip(25).Take(2));
                Assert.All(image.Skip(27), b => Assert.Equal(0xFF, b));

                string[] reopened = null;
                // Opening the dialog again must read the choices back from the written image;
                // channels left unset show None.
                StandIn.WhenShown<IOControllerApplicationForm>(f =>
                {
                    reopened = new[] { "comboBox_Ain1", "comboBox_Ain2", "comboBox_Dout1", "comboBox_Dout2" }.Select(c => Chosen(f, c)).ToArray();
                    f.Close();
                });
                MainAppTests.Find(app, "Commands").PerformClick();
                MainAppTests.Find(app, "Application").PerformClick();
                Assert.Equal(new[] { "Water Level", "None", "Generic DOUT", "None" }, reopened);
            }
        }

        [Fact]
        public void WindVaneOnEitherInputAsksForTheWindVaneFirmware()
        {
            // Replaced for the test with one entry: 4098 is 0x1002, APP_ID_WIND_VANE, in decimal
            // as the file is keyed; the finally block puts the shipped text back.
            string firmware = Path.Combine("iocontroller", "firmware.json");
            string shipped = File.ReadAllText(firmware);
            File.WriteAllText(firmware, "{ \"CounterFirmwareFolderNameList\": { \"4098\": \"windvane\" } }");
            try
            {
                foreach (string input in new[] { "comboBox_Ain1", "comboBox_Ain2" })
                    using (var form = new IOControllerApplicationForm(Enumerable.Repeat((byte)0xFF, 128).ToArray(), null, 1))
                    {
                        bool asked = false;
                        StandIn.WhenShown<IOControllerApplicationForm>(f =>
                        {
                            Settings<WindWaneSensorForm>("10");
                            Choose(f, input, "Wind Vane");
                            // The first popup after Update is acknowledged; the test passes only
                            // if a FirmwareUpdateForm is shown next, for either input.
                            StandIn.WhenShown<PopupMessage>(unset => ((Button)unset.Controls["button_Ok"]).PerformClick());
                            StandIn.WhenShown<FirmwareUpdateForm>(u => { asked = true; ((Button)u.Controls["button_Close"]).PerformClick(); });
                            ((Button)f.Controls.Find("button_Update", true)[0]).PerformClick();
                            // Closes the dialog so ShowDialog returns and the next input can be
                            // tried.
                            f.Close();
                        });
                        form.ShowDialog();
                        Assert.True(asked, input);
                    }
            }
            finally
            {
                File.WriteAllText(firmware, shipped);
            }
        }

        [Fact]
        public void BothChannelsShareOneRecordAndAChoicePastTheBudgetIsRefused()
        {
            string refused = null;
            byte[] built = null;
            using (var form = new IOControllerApplicationForm(Enumerable.Repeat((byte)0xFF, 128).ToArray(), null, 1))
            {
                StandIn.WhenShown<IOControllerApplicationForm>(f =>
                {
                    Choose(f, "comboBox_Dout1", "Generic DOUT LOOP");
                    Choose(f, "comboBox_Dout2", "Generic DOUT LOOP");
                    // Both DOUT LOOP channels share one 7-byte record: 128 - 7 - 2 = 119.
                    Assert.Equal("Number of Bytes Left: 119", f.Controls.Find("label_bytes", true)[0].Text);

                    // 22 comma-separated values of 1000 each, used for the third and fourth
                    // settings.
                    var pwm = string.Join(",", Enumerable.Repeat("1000", 22));
                    Settings<TunableWhiteDimmerSensorForm>("2700", "6500", pwm, pwm);
                    Choose(f, "comboBox_Aout1", "Tunable White + Dimmer");
                    StandIn.WhenShown<PopupMessage>(p => { refused = p.Controls["label_message"].Text; p.Close(); });
                    // With 21 bytes left after the dimmer record, Wind Vane does not fit, so the
                    // refusal popup is captured and the combo falls back to None.
                    Choose(f, "comboBox_Ain1", "Wind Vane");
                    Assert.Equal("None", Chosen(f, "comboBox_Ain1"));

                    StandIn.WhenShown<PopupMessage>(unset => ((Button)unset.Controls["button_Ok"]).PerformClick());
                    ((Button)f.Controls.Find("button_Update", true)[0]).PerformClick();
                });
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                built = form.ApplicationData;
            }
            Assert.Equal(Messages.LDSMessages.LDSU_APPLICATION_NOT_ENOUGH_SPACE, refused);
            // The dimmer record starts with 0x2004, APP_ID_TUNABLE_WHITE_DIMMER, low byte first;
            // its fourth byte 94 plus 4 puts the DOUT record at 98, and 98 + 7 + 2 CRC bytes leave
            // 128 - 107 = 21.
            Assert.Equal(new byte[] { 0x04, 0x20, 0x10, 94, 0x03 }, built.Take(5));
            // The fifth byte is 0x03 here with both DOUT channels chosen, against 0x01 in the
            // first test with only Dout1.
            Assert.Equal(new byte[] { 0x01, 0x80, 0x10, 0x01, 0x03, 0x00, 0x00 }, built.Skip(98).Take(7));

            // Both analog outputs must come back as Tunable White + Dimmer from the one dimmer
            // record.
            using (var form = new IOControllerApplicationForm(built, null, 1))
            {
                Assert.Equal(new[] { "Tunable White + Dimmer", "Tunable White + Dimmer", "Generic DOUT LOOP", "Generic DOUT LOOP" },
                    new[] { "comboBox_Aout1", "comboBox_Aout2", "comboBox_Dout1", "comboBox_Dout2" }.Select(c => Chosen(form, c)));
                Assert.Equal("Number of Bytes Left: 21", form.Controls.Find("label_bytes", true)[0].Text);
            }
        }
    }
}
