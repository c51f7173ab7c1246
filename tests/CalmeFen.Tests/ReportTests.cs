using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using CalmeFen.LDSBusProject;
using CalmeFen.LDSUProject;
using CalmeFen.MessageBox;
using CalmeFen.Support;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using Xunit;

namespace CalmeFen.Tests
{
    public class ReportTests : FormTest
    {
        private const string PhUUID = "4C44530001000000000000000000A002";

        [Fact]
        public void ReportOnADeviceZipsItsImageTextAndProjectFile()
        {
            // Zips from earlier runs stay in the temp folder, so only the difference against this
            // snapshot identifies this run's zip.
            var before = Directory.GetFiles(Path.GetTempPath(), PhUUID + "_*.zip");
            string shown = null;
            using (var standIn = new StandIn("stubs/devices/ph.json"))
            using (var app = new MainApp())
            {
                var list = BusTests.OpenBusProject(app, standIn.Port);
                list.Items[0].Selected = true;
                // The answers are queued before the clicks because the prompt is modal and
                // PerformClick would not return until it closes; the popup answer is queued only
                // after OK.
                StandIn.WhenShown<MenuHandler.TextPromptForm>(f =>
                {
                    f.Controls["textBox_answer"].Text = "Reads 14 in pH 7 buffer";
                    ((Button)f.Controls["button_Ok"]).PerformClick();
                    StandIn.WhenShown<PopupMessage>(p => { shown = p.Controls["label_message"].Text; p.Close(); });
                });
                MainAppTests.Find(app, "Commands").PerformClick();
                MainAppTests.Find(app, "Report").PerformClick();

                Assert.NotNull(shown);
                // Single fails if the report made no zip or more than one.
                string zip = Directory.GetFiles(Path.GetTempPath(), PhUUID + "_*.zip").Except(before).Single();
                using (var archive = ZipFile.OpenRead(zip))
                {
                    // The ordinal sort keeps the expected order independent of the entry order in
                    // the archive.
                    Assert.Equal(new[] { PhUUID + ".ldsuproj", "ef.lds", "report.txt", "screenshot.png" }, archive.Entries.Select(x => x.Name).OrderBy(n => n, StringComparer.Ordinal));
                    byte[] image = Read(archive, "ef.lds");
                    var view = (BusProjectView)app.Controls.Find("BusProjectView", true)[0];
                    Assert.Equal(Converter.ObjectToByteArray(Master.ReadEEPROM(view.Bus, 2)), image);
                    Assert.Equal("Reads 14 in pH 7 buffer", System.Text.Encoding.UTF8.GetString(Read(archive, "report.txt")));
                    // The project file is reopened from a fresh temp file to show that it alone
                    // reproduces the image.
                    string project = Path.GetTempFileName();
                    File.WriteAllBytes(project, Read(archive, PhUUID + ".ldsuproj"));
                    app.OpenProjectFile(project);
                    Assert.Equal(image, Converter.ObjectToByteArray(((LDSUProjectView)app.Controls.Find("LDSUProjectView", true)[0]).Image));
                }
            }
        }

        [Fact]
        public void ADeviceThatDoesNotAnswerLeavesNoFolder()
        {
            var before = Directory.GetDirectories(Path.GetTempPath());
            using (var standIn = new StandIn("stubs/devices/ph.json"))
            {
                var bus = new LDSBusInterface();
                bus.Open(standIn.Port);
                Assert.Throws<IOException>(() => BELMEMEXSupport.ReportDevice(bus, 99, "text"));
                bus.Exit();
            }
            // Only new folder names containing an underscore count, so unrelated temp folders made
            // meanwhile don't fail the test.
            Assert.Empty(Directory.GetDirectories(Path.GetTempPath()).Except(before).Where(d => Path.GetFileName(d).Contains("_")));
        }

        private static byte[] Read(ZipArchive archive, string name)
        {
            using (var stream = archive.GetEntry(name).Open())
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }
}
