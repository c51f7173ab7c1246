/*
 * Tests the LDSU and LDSBus project files and firmware upload. One device's image is read, saved,
 * reopened, written back and given a firmware update through the menus, with popup messages
 * collected in order. An upload over a noisy line must fail, malformed project files are refused,
 * and a saved bus project keeps its port and devices. SetPort sets the serial port through the
 * Settings dialog before any bus command runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalmeFen.LDSBusProject;
using CalmeFen.LDSUProject;
using CalmeFen.MessageBox;
using LDSBuslib.FWUpgrade;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using Xunit;

namespace CalmeFen.Tests
{
    public class LDSUProjectTests : FormTest
    {
        private const string IOControllerUUID = "4C44530001000000000000000000A001";

        [Fact]
        public void ReadSaveOpenWriteAndUpdateFirmwareOfOneDevice()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ldsuproj");
            string firmware = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin");
            // A 1000-byte firmware file with a repeating byte pattern, so the data is not all one
            // value.
            File.WriteAllBytes(firmware, Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray());
            var shown = new System.Collections.Generic.List<string>();
            using (var standIn = new StandIn("stubs/devices/iocontroller.json"))
            using (var app = new MainApp())
            {
                app.Show();
                SetPort(app, standIn.Port);
                MainAppTests.Find(app, "File").PerformClick();
                MainAppTests.Find(app, "New Project ►").PerformClick();
                MainAppTests.Find(app, "LDSU Project").PerformClick();
                MainAppTests.Find(app, "LDSU").PerformClick();
                MainAppTests.Find(app, "Read").PerformClick();
                var read = (LDSUProjectView)app.Controls.Find("LDSUProjectView", true)[0];
                Assert.True(read.HasImage);
                // The image bytes are kept so the reopened project can be compared byte for byte.
                byte[] image = Converter.ObjectToByteArray(read.Image);
                app.SaveProject(file);
                MainAppTests.Find(app, "File").PerformClick();
                MainAppTests.Find(app, "Close").PerformClick();
                // Closing must remove the view, so the check after reopening cannot pass on the
                // old view.
                Assert.Empty(app.Controls.Find("LDSUProjectView", true));

                app.OpenProjectFile(file);
                var opened = (LDSUProjectView)app.Controls.Find("LDSUProjectView", true)[0];
                Assert.Equal(image, Converter.ObjectToByteArray(opened.Image));
                Assert.Contains("UUID         : " + IOControllerUUID, app.Controls.Find("label_identity", true)[0].Text);

                // This hook catches the Write popup; the firmware popup gets its own hook inside
                // the update form's handler, so shown holds them in order.
                StandIn.WhenShown<PopupMessage>(p => { shown.Add(p.Controls["label_message"].Text); p.Close(); });
                MainAppTests.Find(app, "LDSU").PerformClick();
                MainAppTests.Find(app, "Write").PerformClick();
                StandIn.WhenShown<FirmwareUpdateForm>(f =>
                {
                    f.Controls["textBox_file"].Text = firmware;
                    StandIn.WhenShown<PopupMessage>(p => { shown.Add(p.Controls["label_message"].Text); p.Close(); });
                    ((Button)f.Controls["button_Update"]).PerformClick();
                });
                MainAppTests.Find(app, "Firmware Update").PerformClick();
            }
            // The write message must come before the firmware result, and no other popup may
            // appear.
            Assert.Equal(new[] { Messages.LDSMessages.LDSU_WRITE_DONE, Messages.LDSMessages.FIRMWARE_UPDATE_PASS }, shown);
        }

        [Fact]
        public void AFirmwarePieceCorruptedOnTheLineFailsTheUpdate()
        {
            using (var standIn = StandIn.WithNoise(3, "stubs/devices/iocontroller.json"))
            {
                var bus = new LDSBusInterface();
                bus.Open(standIn.Port);
                int sent = 0;
                // The progress callback's last count is 2 * PIECE bytes, so two pieces went
                // through before the corrupted one failed the upload.
                Assert.Equal(FirmwareUpgradeStatus.fail, FirmwareUpgrade.Upload(bus, 1, new byte[1000], n => sent = n));
                Assert.Equal(2 * FirmwareUpgrade.PIECE, sent);
                // A second upload, to id 9 with a null progress callback, must also return fail
                // rather than throw.
                Assert.Equal(FirmwareUpgradeStatus.fail, FirmwareUpgrade.Upload(bus, 9, new byte[10], null));
                bus.Exit();
            }
        }

        [Fact]
        public void AFileThatIsNotAProjectIsRefused()
        {
            string shown = null;
            using (var app = new MainApp())
            {
                app.Show();
                // Three bad inputs: text that is not XML, XML with another root, and an ldsuproj
                // whose e2b content is not accepted; each must show PROJECT_FILE_INVALID and open
                // no view.
                foreach (string content in new[] { "not xml", "<other/>", "<ldsuproj><e2b>AAAA</e2b></ldsuproj>" })
                {
                    string file = Path.GetTempFileName();
                    File.WriteAllText(file, content);
                    shown = null;
                    StandIn.WhenShown<PopupMessage>(p => { shown = p.Controls["label_message"].Text; p.Close(); });
                    app.OpenProjectFile(file);
                    Assert.Equal(Messages.LDSMessages.PROJECT_FILE_INVALID, shown);
                    Assert.Empty(app.Controls.Find("LDSUProjectView", true));
                }
            }
        }

        [Fact]
        public void ABusProjectSavesItsPortAndDevicesAndOpensThemOfflineAndTestsOnItsPort()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ldsbusproj");
            using (var standIn = new StandIn("stubs/devices/ph.json", "stubs/devices/sensor4in1.json"))
            using (var app = new MainApp())
            {
                BusTests.OpenBusProject(app, standIn.Port);
                app.SaveProject(file);
                // Reopening loads devices from the file, not from a scan, so the ids 2 and 3 and
                // the saved port must come from what was saved.
                app.OpenProjectFile(file);
                var view = (BusProjectView)app.Controls.Find("BusProjectView", true)[0];
                Assert.Equal(standIn.Port, view.Port);
                Assert.Equal(new byte[] { 2, 3 }, view.Devices.Keys);
                // Devices loaded from a file count as offline until a scan sees them.
                Assert.All(view.States.Values, s => Assert.Equal(DeviceListState_e.offline, s));

                ((ListView)app.Controls.Find("listView_devices", true)[0]).Items[0].Selected = true;
                // Testing still reaches the device over the saved port, shown by the NVM PASS line
                // in the single report.
                var reports = DeviceTestTests.Reports(() =>
                {
                    MainAppTests.Find(app, "Commands").PerformClick();
                    MainAppTests.Find(app, "Test").PerformClick();
                });
                Assert.Contains("NVM: PASS", Assert.Single(reports));
            }
        }

        internal static void SetPort(MainApp app, string port)
        {
            // The hook is armed before Settings is clicked because the dialog is modal; it fills
            // in the port and saves.
            StandIn.WhenShown<MenuHandler.PortSettingsForm>(f =>
            {
                f.Controls["comboBox_port"].Text = port;
                ((Button)f.Controls["button_Save"]).PerformClick();
            });
            MainAppTests.Find(app, "Settings").PerformClick();
        }
    }
}
