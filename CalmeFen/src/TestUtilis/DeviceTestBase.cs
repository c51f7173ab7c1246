using System;
using System.Collections.Generic;
using System.IO;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// A device's factory test, shown in the report window: product name and UUID, the memory
    /// checks (NVM answers the device id, NVMBKCFG and NVMBKDES compare the backup copies), then a
    /// PASS or FAIL line per part of the device; "not responding" when it does not answer.
    /// </summary>
    public abstract class DeviceTest
    {
        protected readonly LDSBusInterface bus;
        protected readonly EEPROMStruct image;
        protected readonly byte id;

        protected DeviceTest(EEPROMStruct eStruct, LDSBusInterface ldsinterface)
        {
            bus = ldsinterface;
            image = eStruct;
            id = new Extractor(eStruct).GetDID();
        }

        /// <summary>
        /// The parts checked over the bus, each with its result.
        /// </summary>
        protected abstract IEnumerable<KeyValuePair<string, bool>> Parts();

        /// <summary>
        /// Runs the test and shows its report.
        /// </summary>
        protected void Run()
        {
            DeviceReportForm.Show("Test", Report());
        }

        public string Report()
        {
            Extractor extractor = new Extractor(image);
            string report = "Product Name : " + Converter.GetDFName(extractor.GetProductName()).Split('\0')[0] + Environment.NewLine;
            report += "UUID :" + Converter.GetDFUUID(extractor.GetUUID()) + Environment.NewLine + Environment.NewLine;
            EEPROMStruct stored;
            try
            {
                stored = Master.ReadEEPROM(bus, id);
                Master.Select(bus, id);
            }
            catch (IOException)
            {
                return report + Environment.NewLine + "Device not responding";
            }
            report += Line("NVM", ReadRegister(0x50, 0) == id);
            report += Line("NVMBKCFG", stored.Config.Equals(stored.BackupConfig));
            report += Line("NVMBKDES", stored.Descriptor.Equals(stored.BackupDescriptor));
            foreach (KeyValuePair<string, bool> part in Parts())
                report += Line(part.Key, part.Value);
            return report;
        }

        private static string Line(string part, bool pass)
        {
            return Environment.NewLine + part + " : " + (pass ? "PASS" : "FAIL");
        }

        protected int? ReadRegister(byte address, byte register) => Master.ReadRegister(bus, address, register);

        protected byte[] ReadRegisters(byte address, byte register, byte n) => Master.ReadRegisters(bus, address, register, n);

        protected bool WriteReadBack(byte address, byte register, byte value) => Master.WriteReadBack(bus, address, register, value);

        protected ushort? ReadAnalog(byte channel) => Master.ReadAnalog(bus, channel);

        /// <summary>
        /// True when the channel answers a reading off both rails of its 12-bit range.
        /// </summary>
        protected bool AnalogInRange(byte channel)
        {
            ushort? raw = ReadAnalog(channel);
            return raw > 0 && raw < 4095;
        }

        protected static KeyValuePair<string, bool> Part(string name, bool pass) => new KeyValuePair<string, bool>(name, pass);
    }
}
