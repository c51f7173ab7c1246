/*
 * Tests Modbus sensors reached through a bridge adapter. Each sensor type maps to an array of
 * ModbusReading entries in ReadingsByType. A subclass passes its array to ModbusSensorTest, whose
 * constructor stores it and runs the DeviceTest report. Parts reads every register from the first
 * entry to the last in one block, scales each signed value, checks it against its range and sets
 * the adapter's LED from the overall result. Entries must be listed in ascending register order,
 * since the block start and length come from the first and last entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.LDSObjectList;
using CalmeFen.TestUtilis.HondeSoilSensor;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// One measurement of a Modbus sensor: its holding register, its class (name and units come
    /// from the bridge adapter's settings), the scale of its signed 16-bit value and the range a
    /// working sensor reads in.
    /// </summary>
    public struct ModbusReading
    {
        /// <summary>
        /// Holding register number; its distance from the first entry's register locates the value
        /// in the block read.
        /// </summary>
        public ushort Register;
        /// <summary>
        /// Class number handed to BridgeAdapter.Describe for the reading's name and units.
        /// </summary>
        public ushort ClassID;
        /// <summary>
        /// The raw signed count times Scale gives the value; Min and Max are inclusive bounds for
        /// PASS.
        /// </summary>
        public double Scale, Min, Max;

        public ModbusReading(ushort register, ushort classid, double scale, double min, double max)
        {
            Register = register;
            ClassID = classid;
            Scale = scale;
            Min = min;
            Max = max;
        }
    }

    /// <summary>
    /// A sensor behind a bridge adapter: finds its Modbus address, reads its registers and
    /// reports each reading with its units, PASS within its range; the adapter's LED then shows
    /// green for a pass, red for a failure.
    /// </summary>
    public class ModbusSensorTest : DeviceTest
    {
        private readonly ModbusReading[] readings;

        protected ModbusSensorTest(EEPROMStruct eStruct, LDSBusInterface ldsinterface, ModbusReading[] readings) : base(eStruct, ldsinterface)
        {
            // readings must be set before Run, which reaches Parts through Report.
            this.readings = readings;
            Run();
        }

        protected override IEnumerable<KeyValuePair<string, bool>> Parts()
        {
            List<KeyValuePair<string, bool>> parts = new List<KeyValuePair<string, bool>>();
            ModbusCommand.ExitPullMode(bus);
            // Registers from first to last inclusive: Weather(8) spans 0 to 7, so count is 8. An
            // array with a gap still reads the registers in between.
            ushort count = (ushort)(readings[readings.Length - 1].Register - readings[0].Register + 1);
            // No address means no block read, a failing first line and no reading lines.
            byte? slave = BridgeAdapter.FindSlave(bus, 3, readings[0].Register);
            byte[] values = slave.HasValue ? BridgeAdapter.ReadRegisters(bus, slave.Value, 3, readings[0].Register, (byte)count) : null;
            // Pull mode is entered again right after the Modbus exchange, before any decoding,
            // whether or not the read returned data.
            ModbusCommand.EnterPullMode(bus);
            parts.Add(Part("Modbus sensor" + (slave.HasValue ? " at address " + slave : ""), values != null));
            if (values != null)
            {
                var settings = BridgeAdapter.Settings;
                foreach (ModbusReading reading in readings)
                {
                    // Byte offset of this register in the block, at two bytes per register.
                    int at = 2 * (reading.Register - readings[0].Register);
                    // Big-endian signed 16-bit: bytes 0xFF 0x38 give -200, and times 0.1 that is
                    // -20, inside -40 to 80, so the line passes.
                    double value = (short)(values[at] << 8 | values[at + 1]) * reading.Scale;
                    var (name, units) = BridgeAdapter.Describe(settings, reading.ClassID);
                    // Formatted with at most two decimals and a point separator, followed by the
                    // units from the settings.
                    parts.Add(Part(name + " " + value.ToString("0.##", CultureInfo.InvariantCulture) + " " + units, value >= reading.Min && value <= reading.Max));
                }
            }
            // The overall pass needs the address line and every reading line to pass.
            bool pass = parts.TrueForAll(p => p.Value);
            // Only the first two arguments follow the result, as !pass and pass; the last two are
            // fixed.
            GPIOControl.GPIOWrite(bus, !pass, pass, false, true);
            return parts;
        }

        /// <summary>
        /// The measurements of each Modbus sensor type.
        /// </summary>
        public static readonly Dictionary<ushort, ModbusReading[]> ReadingsByType = new Dictionary<ushort, ModbusReading[]>
        {
            [(ushort)ObjectList.MbInput_7in1_Weather] = Weather(7),
            [(ushort)ObjectList.MbInput_8in1_Weather] = Weather(8),
            [(ushort)ObjectList.MbInput_2in1_Soil_Conductivity] = new[] { new ModbusReading(0, 265, 0.1, 0, 100), new ModbusReading(1, 266, 1, 0, 20000) },
            [(ushort)ObjectList.MbInput_H2S_Gas] = Gas(100),
            [(ushort)ObjectList.MbInput_CH4_Gas] = Gas(10000),
            [(ushort)ObjectList.MbInput_CO_Gas] = Gas(1000),
            [(ushort)ObjectList.MbInput_CO2] = new[] { new ModbusReading(0, 267, 1, 300, 10000) },
            [(ushort)ObjectList.MbInput_O2_Gas] = new[] { new ModbusReading(0, 268, 0.1, 0, 30) },
            [(ushort)ObjectList.MbInput_NH3_Gas] = new[] { new ModbusReading(0, 269, 0.01, 0, 100), new ModbusReading(1, 257, 0.1, -40, 80) },
        };

        /// <summary>
        /// Takes the first n of the eight weather entries on registers 0 to 7, so Weather(7) leaves
        /// out register 7.
        /// </summary>
        private static ModbusReading[] Weather(int n)
        {
            ModbusReading[] all =
            {
                new ModbusReading(0, 257, 0.1, -40, 80), new ModbusReading(1, 258, 0.1, 0, 100), new ModbusReading(2, 259, 0.1, 300, 1100),
                new ModbusReading(3, 260, 0.1, 0, 60), new ModbusReading(4, 261, 1, 0, 360), new ModbusReading(5, 262, 0.1, 0, 500),
                new ModbusReading(6, 263, 1, 0, 200000), new ModbusReading(7, 264, 0.1, 30, 130),
            };
            return all.Take(n).ToArray();
        }

        /// <summary>
        /// A single reading on register 0, class 267, unscaled, with a range of 0 to max.
        /// </summary>
        private static ModbusReading[] Gas(double max) => new[] { new ModbusReading(0, 267, 1, 0, max) };
    }
}

namespace CalmeFen.TestUtilis
{
    public class Honde7in1SoilSensor : ModbusSensorTest
    {
        /// <summary>
        /// Uses the 7-entry weather table, registers 0 to 6.
        /// </summary>
        public Honde7in1SoilSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, ReadingsByType[(ushort)ObjectList.MbInput_7in1_Weather]) { }
    }

    public class Honde8in1SoilSensor : ModbusSensorTest
    {
        public Honde8in1SoilSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, ReadingsByType[(ushort)ObjectList.MbInput_8in1_Weather]) { }
    }

    public class Honde2in1SoilSensor : ModbusSensorTest
    {
        public Honde2in1SoilSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, ReadingsByType[(ushort)ObjectList.MbInput_2in1_Soil_Conductivity]) { }
    }

    public class AmmoniaSensor : ModbusSensorTest
    {
        public AmmoniaSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, ReadingsByType[(ushort)ObjectList.MbInput_NH3_Gas]) { }
    }

    /// <summary>
    /// Any Modbus sensor type: the measurements of its type.
    /// </summary>
    public class ModBusCommonSensor : ModbusSensorTest
    {
        /// <summary>
        /// The type lookup runs before the base constructor, so a type missing from ReadingsByType
        /// throws KeyNotFoundException and no report is shown.
        /// </summary>
        public ModBusCommonSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, ReadingsByType[new Extractor(eStruct).GetObjectType()]) { }
    }
}
