/*
 * Runs the bridge adapter's Test, address update and calibration on devices loaded from JSON
 * files, and checks both the reports and what reaches the sensor and the device. It then checks
 * the Modbus frame builders against fixed frames. Each action is run inside
 * DeviceTestTests.Reports and is expected to give exactly one report.
 */
using System.Linq;
using System.Windows.Forms;
using CalmeFen.MessageBox;
using CalmeFen.TestUtilis;
using CalmeFen.TestUtilis.HondeSoilSensor;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using Xunit;

namespace CalmeFen.Tests
{
    public class BridgeAdapterTests : FormTest
    {
        [Fact]
        public void TestOnTheBridgeAdapterShowsTheSensorsReadingsAndLightsItsLED()
        {
            using (var standIn = new StandIn("stubs/devices/bridge7in1.json"))
            using (var app = new MainApp())
            {
                var list = BusTests.OpenBusProject(app, standIn.Port);
                list.Items[0].Selected = true;
                // The Test click runs inside Reports so its report is captured; Assert.Single
                // fails if none or several come out.
                var reports = DeviceTestTests.Reports(() =>
                {
                    MainAppTests.Find(app, "Commands").PerformClick();
                    MainAppTests.Find(app, "Test").PerformClick();
                });
                string report = Assert.Single(reports);
                foreach (var line in new[] { "Modbus sensor at address 1 : PASS", "Temperature 23.5 °C : PASS", "Humidity 45.1 %RH : PASS", "Pressure 1013.2 hPa : PASS", "Wind direction 270 ° : PASS", "Illuminance 850 lux : PASS" })
                    Assert.Contains(line, report);
                var view = (LDSBusProject.BusProjectView)app.Controls.Find("BusProjectView", true)[0];
                // Selects device 4 directly and asks GETDIO for channel 0; the third byte of the
                // answer must be 0x16 after the test.
                Master.Select(view.Bus, 4);
                Assert.Equal(0x16, view.Bus.SendData(new byte[] { (byte)Commands.GETDIO, 0 }, 3, 100)[2]);
            }
        }

        [Fact]
        public void AmmoniaSDI12AndASensorThatDoesNotAnswer()
        {
            DeviceTestTests.OnBus(bus =>
            {
                // Device 22 is tested from its own image, device 23 through the overload taking a
                // map of id to image, and device 29's sensor does not answer.
                string report = Assert.Single(DeviceTestTests.Reports(() => Utility.LDSTest(Master.ReadEEPROM(bus, 22), bus)));
                Assert.Contains("Ammonia 12.5 ppm : PASS", report);
                Assert.Contains("Temperature 21.5 °C : PASS", report);

                report = Assert.Single(DeviceTestTests.Reports(() => Utility.LDSTest(new System.Collections.Generic.SortedDictionary<byte, LDSBuslib.EEPROM.EEPROMStruct> { [23] = Master.ReadEEPROM(bus, 23) }, bus)));
                Assert.Contains("Value 1 23.5 : PASS", report);
                Assert.Contains("Value 3 412 : PASS", report);

                report = Assert.Single(DeviceTestTests.Reports(() => Utility.LDSTest(Master.ReadEEPROM(bus, 29), bus)));
                Assert.Contains("Modbus sensor : FAIL", report);
                // When the Modbus sensor fails, no readings follow in the report.
                Assert.DoesNotContain("Temperature", report);
            }, "stubs/devices/bridges.json");
        }

        [Fact]
        public void UpdateRegisterMovesTheSensorToTheNewAddress()
        {
            DeviceTestTests.OnBus(bus =>
            {
                var image = Master.ReadEEPROM(bus, 21);
                // The image is read once and reused: the second call still finds the sensor at 5,
                // where the first call moved it, and moves it on to 6.
                string report = Assert.Single(DeviceTestTests.Reports(() => Utility.BridgeAdaptorUpdateRegister(image, bus, 5)));
                Assert.Contains("Modbus sensor at address 3 : PASS", report);
                Assert.Contains("Address 5 : PASS", report);
                report = Assert.Single(DeviceTestTests.Reports(() => Utility.BridgeAdaptorUpdateRegister(image, bus, 6)));
                Assert.Contains("Modbus sensor at address 5 : PASS", report);
            }, "stubs/devices/bridges.json");
        }

        [Fact]
        public void BridgeCalibrationWritesTheOffsetsToTheSensorAndTheRecordToTheDevice()
        {
            string shown = null;
            DeviceTestTests.OnBus(bus =>
            {
                StandIn.WhenShown<HondeCalibrationForm>(f =>
                {
                    f.Controls["textBox_offset0"].Text = "0.5";
                    f.Controls["textBox_offset1"].Text = "-100";
                    StandIn.WhenShown<PopupMessage>(p => { shown = p.Controls["label_message"].Text; p.Close(); });
                    ((Button)f.Controls["button_Write"]).PerformClick();
                });
                Utility.BridgeAdaptorCailibration(Master.ReadEEPROM(bus, 24), bus);

                // Only the start of the popup text is compared with CALIBRATION_WRITTEN.
                Assert.StartsWith(Messages.LDSMessages.CALIBRATION_WRITTEN, shown);
                Master.Select(bus, 24);
                ModbusCommand.ExitPullMode(bus);
                // 0.5 and -100 must reach the sensor as 0x0005 and 0xFC18, each offset times 10 as
                // a signed 16-bit register, high byte first (-1000 is 0xFC18).
                Assert.Equal(new byte[] { 0x00, 0x05, 0xFC, 0x18 }, BridgeAdapter.ReadRegisters(bus, 2, 3, HondeCalibration.OFFSET_REGISTER, 2));
                byte[] record = Converter.ObjectToByteArray(Master.ReadEEPROM(bus, 24).Calibration);
                // The record written to device 24 starts with 0x10 and has 0 in its seventh byte,
                // and its eighth byte is the XOR of the first seven.
                Assert.Equal(0x10, record[0]);
                Assert.Equal(0, record[6]);
                Assert.Equal(Checksum.XORCheckSum(record, 0, 7), record[7]);
            }, "stubs/devices/bridges.json");
        }

        [Fact]
        public void ModbusFramesCarryTheirCRC()
        {
            // A Write Multiple Registers frame: address 1, function 0x10, register 0x0050, one
            // register, 2 data bytes 00 02, then the CRC-16/MODBUS 2B C1, low byte first.
            Assert.Equal(new byte[] { 0x01, 0x10, 0x00, 0x50, 0x00, 0x01, 0x02, 0x00, 0x02, 0x2B, 0xC1 },
                ModbusCommand.GenerateWriteMultipeRegisterCommand(1, 0x10, 0x50, 1, new byte[] { 0, 2 }));
            // GenerateModBusCommand appends the CRC to the given bytes, a read of 7 holding
            // registers from 0 at address 1, giving 04 08.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x07, 0x04, 0x08 }, ModbusCommand.GenerateModBusCommand(new byte[] { 1, 3, 0, 0, 0, 7 }));
        }
    }
}
