/*
 * Checks the BME680 driver's calibration parsing and compensation against fixed register bytes,
 * then runs the Test command on a bus with two air-quality sensors and reads the report from the
 * AQSSensorForm.
 */
using CalmeFen.TestUtilis;
using CalmeFen.TestUtilis.AQS.Bme680Driver;
using Xunit;

namespace CalmeFen.Tests
{
    public class AQSTests : FormTest
    {
        /// <summary>
        /// Register bytes fed to ParseCalibration and Compensate; the asserts below fix the values
        /// they must give.
        /// </summary>
        private static readonly byte[] C1 = { 132, 103, 3, 0, 160, 140, 196, 215, 88, 0, 144, 26, 156, 255, 40, 30, 0, 0, 96, 240, 72, 244, 30 };
        private static readonly byte[] C2 = { 62, 130, 48, 0, 45, 20, 120, 156, 144, 101, 240, 216, 236, 18 };
        private static readonly byte[] C3 = { 40, 0, 16, 0, 0 };
        private static readonly byte[] Data = { 128, 0, 86, 178, 112, 119, 184, 176, 83, 11, 0, 0, 0, 150, 53 };

        [Fact]
        public void CompensationGivesTheDatasheetFormulasResults()
        {
            Bme680Calibration c = Bme680.ParseCalibration(C1, C2, C3);
            Assert.Equal(26000, c.par_t1);
            Assert.Equal(770, c.par_h1);
            Assert.Equal(1000, c.par_h2);
            Assert.Equal(-10300, c.par_p2);
            Bme680ReadResult r = Bme680.Compensate(c, Data);
            // Results are compared to 3, 2, 3 and 1 decimal places, so small float drift in
            // Compensate still passes.
            Assert.Equal(23.4997, r.Temperature, 3);
            Assert.Equal(100800.003, r.Pressure, 2);
            Assert.Equal(44.9970, r.Humidity, 3);
            Assert.Equal(232818.17, r.GasResistance, 1);
            Assert.Equal(120, Bme680.HeaterResistance(c, 320, 25));
            // 63 is expected back as it is, while a wait of 150 is expected as 37 with 64 added.
            Assert.Equal(37 + 64, Bme680.GasWait(150));
            Assert.Equal(63, Bme680.GasWait(63));
        }

        [Fact]
        public void TestOnTwoAirQualitySensorsShowsBoth()
        {
            using (var standIn = new StandIn("stubs/devices/aqs.json"))
            using (var app = new MainApp())
            {
                var list = BusTests.OpenBusProject(app, standIn.Port);
                list.Items[0].Selected = true;
                list.Items[1].Selected = true;
                string results = null;
                // The handler copies the report text and closes the form so the test can go on.
                StandIn.WhenShown<AQSSensorForm>(f => { results = f.Controls["textBox_report"].Text; f.Close(); });
                MainAppTests.Find(app, "Commands").PerformClick();
                MainAppTests.Find(app, "Test").PerformClick();

                Assert.Contains("UUID :4C44530001000000000000000000A019", results);
                Assert.Contains("UUID :4C44530001000000000000000000A01A", results);
                // Splitting on the temperature line gives one more piece than there are
                // occurrences, so 2 means both sensors reported 23.50 °C.
                Assert.Equal(2, results.Split(new[] { "Temperature : 23.50 °C" }, System.StringSplitOptions.None).Length - 1);
                Assert.Contains("Pressure : 1008.00 hPa", results);
            }
        }
    }
}
