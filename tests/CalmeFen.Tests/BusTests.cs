using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalmeFen.LDSBusProject;
using CalmeFen.MenuHandler;
using CalmeFen.MessageBox;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Protocol;
using Xunit;

namespace CalmeFen.Tests
{
    public class BusTests : FormTest
    {
        /// <summary>
        /// Order matters: a scan of all four lists ids 1 to 4, id 2 is the pH device the rescan
        /// test renames, and list index 2 (id 3) is the 4in1 sensor.
        /// </summary>
        private static readonly string[] AllDevices = { "stubs/devices/iocontroller.json", "stubs/devices/ph.json", "stubs/devices/sensor4in1.json", "stubs/devices/bridge7in1.json" };

        [Fact]
        public void ProgramScansTheBusAndShowsThePickedDevicesI2CParts()
        {
            using (var standIn = new StandIn(AllDevices))
            using (var app = new MainApp())
            {
                // OpenBusProject drives New Project, Settings and Scan, and returns the device
                // list that the scan filled.
                var list = OpenBusProject(app, standIn.Port);
                Assert.Equal(new[] { "1", "2", "3", "4" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("LDSBus 4in1 Sensor", list.Items[2].SubItems[1].Text);
                list.Items[2].Selected = true;

                // Selecting the item fills panel_i2c with one tile per I2C part; tile order is
                // checked against part number, address and class id.
                var tiles = app.Controls.Find("panel_i2c", true)[0].Controls.Cast<Control>().Select(c => c.Text).ToList();
                Assert.Equal(3, tiles.Count);
                Assert.Contains("PartNumber : HDC1080", tiles[0]);
                Assert.Contains("Address : 0x29", tiles[1]);
                Assert.Contains("Class ID : 0x0202", tiles[2]);
                Assert.Contains("UUID         : 4C44530001000000000000000000A003", app.Controls.Find("label_identity", true)[0].Text);
            }
        }

        [Fact]
        public void RescanShowsADeviceThatStoppedAnsweringOfflineAndANewOneNew()
        {
            using (var standIn = new StandIn(AllDevices))
            using (var view = new BusProjectView { Port = standIn.Port })
            {
                Assert.True(view.Scan());
                Assert.All(view.States.Values, s => Assert.Equal(DeviceListState_e.online, s));

                // Moving a device means writing its own image back at the old id 2 with DevID
                // changed to 20, so the next scan finds no answer at 2 and a new one at 20.
                EEPROMStruct ph = view.Devices[2];
                ph.Config.DevID = 20;
                Master.WriteEEPROM(view.Bus, 2, ph);
                Assert.True(view.Scan());

                // A device that stops answering stays in States as offline instead of being
                // dropped, and an id not seen before is marked new_dev.
                Assert.Equal(DeviceListState_e.offline, view.States[2]);
                Assert.Equal(DeviceListState_e.new_dev, view.States[20]);
                Assert.Equal(DeviceListState_e.online, view.States[3]);
                // Setting the filter to offline leaves only id 2 in the list, so the filter reads
                // States and not just scan presence.
                var filter = (ComboBox)view.Controls.Find("comboBox_filter", true)[0];
                filter.SelectedItem = DeviceListState_e.offline;
                var list = (ListView)view.Controls.Find("listView_devices", true)[0];
                Assert.Equal(new[] { "2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void APortThatCannotBeOpenedOrABusWithNoDeviceSaysSo()
        {
            string shown = null;
            using (var view = new BusProjectView { Port = "/nonexistent/port" })
            {
                // The hook must be registered before Scan because the popup is shown during the
                // scan; it records the message and closes the popup so Scan can return.
                StandIn.WhenShown<PopupMessage>(p => { shown = p.Controls["label_message"].Text; p.Close(); });
                Assert.False(view.Scan());
                Application.DoEvents();
                Assert.Equal(Messages.LDSMessages.LDSBUS_PORT_OPEN_FAIL, shown);
            }
            string image = WriteImage(new byte[1024]);
            using (var standIn = new StandIn(image))
            using (var view = new BusProjectView { Port = standIn.Port })
            {
                StandIn.WhenShown<PopupMessage>(p => { shown = p.Controls["label_message"].Text; p.Close(); });
                Assert.False(view.Scan());
                Assert.Equal(Messages.LDSMessages.LDSBUS_NO_DEVICE_FOUND, shown);
            }
        }

        [Fact]
        public void SendDataReturnsExactlyTheExpectedBytesOrNull()
        {
            var bytes = new byte[1024];
            bytes[0] = 9;
            bytes[1] = 0x42;
            using (var standIn = new StandIn(WriteImage(bytes)))
            {
                var bus = new LDSBusInterface();
                // Before Open, the three-argument SendData returns null and the one-argument form
                // returns false, rather than throwing.
                Assert.Null(bus.SendData(new byte[] { 9 }, 1, 20));
                Assert.False(bus.SendData(new byte[] { 9 }));
                Assert.True(bus.Open(standIn.Port));
                try
                {
                    bus.SendBreak();
                    Assert.Equal(new byte[] { 9 }, bus.SendData(new byte[] { 9 }, 1, 20));
                    byte[] read = { 0x61, 0x50, 0, 8 };
                    // The reply must be exactly the requested count: three bytes are asked for and
                    // three come back.
                    Assert.Equal(new byte[] { 0x61, 8, 9 }, bus.SendData(read, 3, 100));
                    // Asking for 13 bytes where fewer arrive gives null, not a short array.
                    Assert.Null(bus.SendData(read, 13, 50));
                    // A request for zero reply bytes yields an empty array, not null.
                    Assert.Empty(bus.SendData(new byte[] { 0x62, 0x50, 1, 0x43 }, 0, 5));
                    // The pause separates the write, which waits for no reply, from the read-back
                    // that checks its value 0x43.
                    System.Threading.Thread.Sleep(100);
                    Assert.Equal(new byte[] { 0x60, 0x43 }, bus.SendData(new byte[] { 0x60, 0x50, 1 }, 2, 100));
                }
                finally
                {
                    bus.Exit();
                }
            }
        }

        [Fact]
        public void ChecksumsMatchKnownValues()
        {
            byte[] check = Encoding.ASCII.GetBytes("123456789");
            // The ASCII digits 1 to 9 are the usual CRC check input; the offset and length
            // arguments let each routine cover any slice of a buffer.
            Assert.Equal(0x4B37, Checksum.Compute(check, 0, 9));
            byte[] modbus = { 0xAA, 0x01, 0x03, 0x00, 0x00, 0x00, 0x07 };
            // Starting at index 1 skips the 0xAA lead byte, so only the six bytes after it are
            // summed.
            Assert.Equal(0x0804, Checksum.modbus_compute_crc16(modbus, 1, 6));
            // Worked: 0x01 ^ 0x03 is 0x02, then ^ 0x07 gives 0x05, and the zero bytes change
            // nothing.
            Assert.Equal(0x01 ^ 0x03 ^ 0x07, Checksum.XORCheckSum(modbus, 1, 6));
        }

        /// <summary>
        /// File > New Project ► > LDSBus Project, Settings: the port, LDSBus > Scan.
        /// </summary>
        internal static ListView OpenBusProject(MainApp app, string port)
        {
            app.Show();
            MainAppTests.Find(app, "File").PerformClick();
            MainAppTests.Find(app, "New Project ►").PerformClick();
            MainAppTests.Find(app, "LDSBus Project").PerformClick();
            StandIn.WhenShown<PortSettingsForm>(f =>
            {
                f.Controls["comboBox_port"].Text = port;
                ((Button)f.Controls["button_Save"]).PerformClick();
            });
            MainAppTests.Find(app, "Settings").PerformClick();
            MainAppTests.Find(app, "LDSBus").PerformClick();
            MainAppTests.Find(app, "Scan").PerformClick();
            return (ListView)app.Controls.Find("listView_devices", true)[0];
        }

        /// <summary>
        /// A fresh GUID name in the temp folder keeps images from different tests apart; the caller
        /// passes the path to StandIn.
        /// </summary>
        internal static string WriteImage(byte[] bytes)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lds");
            File.WriteAllBytes(path, bytes);
            return path;
        }
    }
}
