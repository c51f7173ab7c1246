/*
 * Opens the CTP40 panel window for device 27 through Utility.LDSTest and drives it from a
 * shown-form hook. The hook reads the UUID, sets the buzzer and touch durations, and saves once
 * with a refused value and once with accepted ones. It then waits for the save log line and a live
 * button state. Afterwards the device's EEPROM image is read back to check where the saved values
 * landed, and a second opening shows them again.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using CalmeFen.MessageBox;
using CalmeFen.TestUtilis;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using Xunit;

namespace CalmeFen.Tests
{
    public class CTP40Tests : FormTest
    {
        /// <summary>
        /// Polls for up to 5000 ms, pumping window messages every 20 ms so background updates can
        /// reach the controls; on timeout it returns quietly and the asserts that follow report the
        /// failure.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void PanelWindowShowsItsIdentitySavesSettingsAndReadsLiveStatus()
        {
            DeviceTestTests.OnBus(bus =>
            {
                string refused = null, uuid = null, state = null;
                // Everything happens inside this hook because LDSTest shows the window and only
                // returns once it is closed, which is why f.Close() ends the handler.
                StandIn.WhenShown<CTP40>(f =>
                {
                    uuid = f.Controls.Find("textBox_UUID", true)[0].Text;
                    ((TabControl)f.Controls.Find("tabControl1", true)[0]).SelectedTab = (TabPage)f.Controls.Find("tabPage2", true)[0];
                    f.Controls.Find("comboBox_buzzerenable", true)[0].Text = "Enabled";
                    f.Controls.Find("textBox_touchdurationshort", true)[0].Text = "250";
                    f.Controls.Find("textBox_touchdurationmultitap", true)[0].Text = "400";
                    f.Controls.Find("textBox_touchdurationlong", true)[0].Text = "5000";
                    // The popup hook is armed before the first save, where the long duration of
                    // 5000 is rejected; the second save with 800 goes through.
                    StandIn.WhenShown<PopupMessage>(p => { refused = p.Controls["label_message"].Text; p.Close(); });
                    var save = (Button)f.Controls.Find("button_save", true)[0];
                    save.PerformClick();
                    f.Controls.Find("textBox_touchdurationlong", true)[0].Text = "800";
                    save.PerformClick();
                    var log = f.Controls.Find("richTextBox_logger", true)[0];
                    WaitFor(() => log.Text.Contains("Settings saved to the panel."));
                    var label = f.Controls.Find("label_button1_state", true)[0];
                    WaitFor(() => label.Text != "-");
                    state = label.Text;
                    f.Close();
                });
                Utility.LDSTest(Master.ReadEEPROM(bus, 27), bus);

                Assert.Equal("4C44530001000000000000000000A01B", uuid);
                Assert.Equal(Messages.LDSMessages.CTP40_DURATION_INVALID, refused);
                Assert.Equal("on", state);
                // The asserts expect 250 and 800 stored as 25 and 80, a tenth of what was typed,
                // and the byte at 896 + 7 to match byte 7.
                byte[] image = Converter.ObjectToByteArray(Master.ReadEEPROM(bus, 27));
                Assert.Equal(1, image[1]);
                Assert.Equal(25, image[7]);
                Assert.Equal(80, image[8]);
                Assert.Equal(image[7], image[896 + 7]);

                string reopened = null;
                StandIn.WhenShown<CTP40>(f => { reopened = f.Controls.Find("textBox_touchdurationshort", true)[0].Text; f.Close(); });
                Utility.LDSTest(Master.ReadEEPROM(bus, 27), bus);
                Assert.Equal("250", reopened);
            }, "stubs/devices/tested.json");
        }
    }
}
