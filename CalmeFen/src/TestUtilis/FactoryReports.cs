using System.Collections.Generic;
using System.IO;
using System.Linq;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// The 4in1 sensor's factory report (LDSBus4in1Sensor) in the report window.
    /// </summary>
    public class LDS4in1Sensor
    {
        public LDS4in1Sensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface)
        {
            DeviceReportForm.Show("Test", Reported(() => LDSBus4in1Sensor.GetReport(ldsinterface, new Extractor(eStruct).GetDID())));
        }

        /// <summary>
        /// The report, or "not responding" when the device's memory cannot be read.
        /// </summary>
        internal static string Reported(System.Func<string> report)
        {
            try
            {
                return report();
            }
            catch (IOException e)
            {
                return e.Message + System.Environment.NewLine + "Device not responding";
            }
        }
    }

    /// <summary>
    /// Several 4in1 sensors: one report per device, in one window.
    /// </summary>
    public class LDS4in1Multiple
    {
        public LDS4in1Multiple(SortedDictionary<byte, EEPROMStruct> eStructs, LDSBusInterface ldsinterface)
        {
            DeviceReportForm.Show("Test", string.Join(System.Environment.NewLine + new string('-', 40) + System.Environment.NewLine,
                eStructs.Keys.Select(id => "Device " + id + System.Environment.NewLine + LDS4in1Sensor.Reported(() => LDSBus4in1Sensor.GetReport(ldsinterface, id)))));
        }
    }

    /// <summary>
    /// The thermocouple sensor's factory report (LDSBusThermocouple) in the report window.
    /// </summary>
    public class LDSThermocouple
    {
        public LDSThermocouple(EEPROMStruct eStruct, LDSBusInterface ldsinterface)
        {
            DeviceReportForm.Show("Test", LDS4in1Sensor.Reported(() => LDSBusThermocouple.GetReport(ldsinterface, new Extractor(eStruct).GetDID())));
        }
    }

    /// <summary>
    /// The pH sensor's factory report (LDSBuspHSensor) in the report window.
    /// </summary>
    public class pHTest
    {
        public pHTest(EEPROMStruct eStruct, LDSBusInterface ldsinterface)
        {
            DeviceReportForm.Show("Test", LDS4in1Sensor.Reported(() => LDSBuspHSensor.GetReport(ldsinterface, new Extractor(eStruct).GetDID())));
        }
    }
}
