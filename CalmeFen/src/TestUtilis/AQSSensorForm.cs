/*
 * Builds one report window over one or more sensor EEPROM images. The constructor makes a header
 * and a BME680 handle for each image. Once the form is shown, a 3 s timer calls Measure, which
 * polls every handle and rebuilds the whole report from the shared sensors list. LDSAQSSensor and
 * MultipleAQSSensor only open this form modally, for one image or for all images in a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CalmeFen.TestUtilis.AQS;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// The air-quality sensors' window: every 3 s each device's BME680 is measured through BSEC
    /// (IOT_Bme680.TriggerMeasurement) and its results shown under its product name and UUID.
    /// </summary>
    public class AQSSensorForm : DeviceReportForm
    {
        private readonly Timer timer = new Timer { Interval = 3000 };
        /// <summary>
        /// Entries stay in image order. A tuple is a value, so a new reading replaces the whole
        /// element at its index rather than editing its text.
        /// </summary>
        private readonly List<(string header, IOT_Bme680 sensor, string text)> sensors = new List<(string, IOT_Bme680, string)>();

        public AQSSensorForm(IEnumerable<EEPROMStruct> images, LDSBusInterface bus) : base("Air quality", "")
        {
            foreach (EEPROMStruct image in images)
            {
                Extractor extractor = new Extractor(image);
                // Only the text before the first NUL is kept, so a name of "Sensor\0\0" shows as
                // "Sensor".
                string header = "Product Name : " + Converter.GetDFName(extractor.GetProductName()).Split('\0')[0] + Environment.NewLine +
                    "UUID :" + Converter.GetDFUUID(extractor.GetUUID()) + Environment.NewLine;
                // Each entry starts with placeholder text, which stays until a reading is
                // accepted.
                sensors.Add((header, new IOT_Bme680(bus, extractor.GetDID()), "waiting for a measurement" + Environment.NewLine));
            }
            timer.Tick += (s, e) => Measure();
            // The first measurement runs as soon as the window appears, rather than 3 s later on
            // the first tick; the timer starts after it.
            Shown += (s, e) =>
            {
                Measure();
                timer.Start();
            };
            // Stopping here keeps Tick from calling Measure on a closed form.
            FormClosed += (s, e) => timer.Stop();
        }

        private void Measure()
        {
            for (int i = 0; i < sensors.Count; i++)
            {
                BME680DisplayResults r = sensors[i].sensor.TriggerMeasurement();
                // A pressure of 0 counts as no result, so the entry keeps its previous text, or
                // the placeholder before the first good reading.
                if (r.Pressure != 0)
                    sensors[i] = (sensors[i].header, sensors[i].sensor, Format(r));
            }
            // Each header+text ends in a newline and Join adds another, so sensors are separated
            // by a blank line.
            SetReport(string.Join(Environment.NewLine, sensors.Select(x => x.header + x.text)));
        }

        private static string Format(BME680DisplayResults r)
        {
            // The invariant culture keeps '.' as the decimal separator on any locale, so 1013.25
            // prints as "1013.25 hPa".
            return string.Format(CultureInfo.InvariantCulture,
                "Temperature : {0:0.00} °C (compensated {1:0.00} °C)\r\nHumidity : {2:0.00} % (compensated {3:0.00} %)\r\nPressure : {4:0.00} hPa\r\n" +
                "Gas resistance : {5:0} Ω\r\nIAQ : {6:0.0} (accuracy {7})\r\nCO2 : {8:0} ppm\r\nbVOC : {9:0.00} ppm\r\n",
                r.Temperature, r.Compensated_Temperature, r.Humidity, r.Compensated_Humidity, r.Pressure, r.GasResistance, r.IAQ, r.Accuracy, r.CO2, r.bVOC);
        }
    }

    /// <summary>
    /// One air-quality sensor.
    /// </summary>
    public class LDSAQSSensor
    {
        public LDSAQSSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface)
        {
            // ShowDialog blocks until the window closes, so this constructor returns only
            // afterwards; using then disposes the form.
            using (AQSSensorForm form = new AQSSensorForm(new[] { eStruct }, ldsinterface))
                form.ShowDialog();
        }
    }

    /// <summary>
    /// Several air-quality sensors in one window.
    /// </summary>
    public class MultipleAQSSensor
    {
        public MultipleAQSSensor(SortedDictionary<byte, EEPROMStruct> eStructs, LDSBusInterface ldsinterface)
        {
            // SortedDictionary yields Values in ascending key order, so sensors are listed by key.
            using (AQSSensorForm form = new AQSSensorForm(eStructs.Values, ldsinterface))
                form.ShowDialog();
        }
    }
}
