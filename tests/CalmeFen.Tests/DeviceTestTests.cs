using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalmeFen.TestUtilis;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using Xunit;

namespace CalmeFen.Tests
{
    public class DeviceTestTests : FormTest
    {
        /// <summary>
        /// The reports the report window shows while the action runs, each window closed.
        /// </summary>
        internal static List<string> Reports(Action run)
        {
            var reports = new List<string>();
            // Runs whenever the UI goes idle, which is when a shown report window has finished
            // loading and waits for input; closing it lets the action go on.
            EventHandler idle = (s, e) =>
            {
                // ToList snapshots the open forms first, because closing a form changes
                // Application.OpenForms while it would be enumerated.
                foreach (var form in Application.OpenForms.OfType<DeviceReportForm>().Where(f => f.Visible).ToList())
                {
                    reports.Add(form.Report);
                    form.Close();
                }
            };
            // The handler is removed in finally so a failing action cannot leave it closing report
            // windows in later tests.
            Application.Idle += idle;
            try
            {
                run();
            }
            finally
            {
                Application.Idle -= idle;
            }
            return reports;
        }

        /// <summary>
        /// Runs the action with a bus open on a stand-in holding the data files.
        /// </summary>
        internal static void OnBus(Action<LDSBusInterface> act, params string[] files)
        {
            using (var standIn = new StandIn(files))
            {
                var bus = new LDSBusInterface();
                // Open must succeed, else every later read in the action would fail for an
                // unrelated reason.
                Assert.True(bus.Open(standIn.Port));
                try
                {
                    act(bus);
                }
                finally
                {
                    bus.Exit();
                }
            }
        }

        [Fact]
        public void TestOnThePickedRelayShowsEachChannel()
        {
            using (var standIn = new StandIn("stubs/devices/tested.json"))
            using (var app = new MainApp())
            {
                var list = BusTests.OpenBusProject(app, standIn.Port);
                // Id 11 in tested.json is the 2CH relay; Single fails if the list holds it zero or
                // several times.
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "11").Selected = true;
                var reports = Reports(() =>
                {
                    MainAppTests.Find(app, "Commands").PerformClick();
                    MainAppTests.Find(app, "Test").PerformClick();
                });
                string report = Assert.Single(reports);
                Assert.Contains("Product Name : LDSBus 2CH Relay", report);
                foreach (var line in new[] { "NVM : PASS", "NVMBKCFG : PASS", "NVMBKDES : PASS", "Channel 1 : PASS", "Channel 2 : PASS", "All off : PASS" })
                    Assert.Contains(line, report);
                Assert.DoesNotContain("FAIL", report);
            }
        }

        [Fact]
        public void AStuckRelayChannelFailsAndASilentDeviceIsNotResponding()
        {
            OnBus(bus =>
            {
                var stuck = Master.ReadEEPROM(bus, 12);
                string report = Assert.Single(Reports(() => Utility.LDSTest(stuck, bus)));
                Assert.Contains("Channel 1 : FAIL", report);
                Assert.Contains("All off : PASS", report);

                // Changing DevID to 99, an id with no stub, makes the test target a device that
                // never answers; the report then ends with the not-responding line and holds no
                // PASS.
                var silent = stuck;
                silent.Config.DevID = 99;
                report = Assert.Single(Reports(() => Utility.LDSTest(silent, bus)));
                Assert.EndsWith("Device not responding", report);
                Assert.DoesNotContain("PASS", report);
            }, "stubs/devices/tested.json");
        }

        [Fact]
        public void FactoryReportsOfThe4in1SensorAndIRBlaster()
        {
            OnBus(bus =>
            {
                string report = Assert.Single(Reports(() => Utility.LDSTest(Master.ReadEEPROM(bus, 3), bus)));
                foreach (var line in new[] { "NVM: PASS", "NVMBKCFG: PASS", "Temperature and Humidity Sensor : PASS", "Ambient Light Sensor  : PASS", "Digital POT  : PASS" })
                    Assert.Contains(line, report);

                // The IR blaster's report is taken from LDSTest's return value; it must start with
                // the product name line.
                string ir = Utility.LDSTest(Master.ReadEEPROM(bus, 20), bus);
                Assert.StartsWith("Product Name : LDSBus IR Blaster" + Environment.NewLine, ir);
                Assert.Contains("IRBlaster : PASS", ir);

                // A product name that fills its whole field, with no NUL after it.
                byte[] image = Converter.ObjectToByteArray(Master.ReadEEPROM(bus, 20));
                // The name is 32 ASCII characters; it overwrites the stored name at the spot found
                // by searching the image read as ASCII, and the report must still end the name at
                // the newline.
                string name = "LDSBus IR Blaster, living room 2";
                int at = Encoding.ASCII.GetString(image).IndexOf("LDSBus IR Blaster");
                Encoding.ASCII.GetBytes(name).CopyTo(image, at);
                Master.WriteEEPROM(bus, 20, Converter.ByteArrayToStruct<EEPROMStruct>(image));
                Assert.StartsWith("Product Name : " + name + Environment.NewLine, Utility.LDSTest(Master.ReadEEPROM(bus, 20), bus));
            }, "stubs/devices/sensor4in1.json", "stubs/devices/tested.json");
        }

        [Fact]
        public void SeveralDevicesOfOneTypeGetOneReportEach()
        {
            OnBus(bus =>
            {
                var images = new SortedDictionary<byte, EEPROMStruct> { [3] = Master.ReadEEPROM(bus, 3), [28] = Master.ReadEEPROM(bus, 28) };
                // For a dictionary of images LDSTest returns null and shows a single report window
                // with a section per device.
                string report = Assert.Single(Reports(() => Assert.Null(Utility.LDSTest(images, bus))));
                Assert.Contains("Device 3", report);
                Assert.Contains("Device 28", report);
                // Splitting on the line and counting pieces minus one gives how often it occurs:
                // once per device, so 2.
                Assert.Equal(2, report.Split(new[] { "Digital POT  : PASS" }, StringSplitOptions.None).Length - 1);
                // An empty dictionary also returns null without throwing.
                Assert.Null(Utility.LDSTest(new SortedDictionary<byte, EEPROMStruct>(), bus));
            }, "stubs/devices/sensor4in1.json", "stubs/devices/tested.json");
        }

        [Fact]
        public void ProbeAndSensorPartsPassOnHealthyDevices()
        {
            OnBus(bus =>
            {
                // Ids span all three stubs; each healthy device must give exactly one report with
                // no FAIL and at least three PASS lines.
                foreach (byte id in new byte[] { 1, 5, 9, 13, 14, 15, 16, 17, 19 })
                {
                    string report = Assert.Single(Reports(() => Utility.LDSTest(Master.ReadEEPROM(bus, id), bus)));
                    Assert.DoesNotContain("FAIL", report);
                    Assert.True(report.Split('\n').Count(l => l.Contains("PASS")) >= 3, report);
                }
            }, "stubs/devices/iocontroller.json", "stubs/devices/probes.json", "stubs/devices/tested.json");
        }
    }
}
