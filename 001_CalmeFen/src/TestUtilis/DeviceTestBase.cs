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

        /// <summary>
        /// One register of an I2C part (LMTS_I2C_READ), or null when the part does not answer.
        /// </summary>
        protected int? ReadRegister(byte address, byte register)
        {
            byte[] answer = bus.SendData(new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_READ, address, register }, 2, 100);
            return answer?[1];
        }

        /// <summary>
        /// n registers of an I2C part (LMTS_I2C_WRITE_READ), or null when the part does not
        /// answer or the CRC is wrong.
        /// </summary>
        protected byte[] ReadRegisters(byte address, byte register, byte n)
        {
            byte[] answer = bus.SendData(new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_WRITE_READ, address, register, n }, (uint)n + 4, 100);
            if (answer == null || Checksum.Compute(answer, 2, n) != (answer[n + 2] | answer[n + 3] << 8))
                return null;
            byte[] data = new byte[n];
            Array.Copy(answer, 2, data, 0, n);
            return data;
        }

        /// <summary>
        /// Writes one register of an I2C part and reads it back: true when it holds the value.
        /// </summary>
        protected bool WriteReadBack(byte address, byte register, byte value)
        {
            bus.SendData(new byte[] { (byte)MessagIDMsterToSlave.LMTS_I2C_WRITE, address, register, value }, 1, 100);
            return ReadRegister(address, register) == value;
        }

        /// <summary>
        /// The raw reading of an analog channel (GETAIO), or null when it does not answer.
        /// </summary>
        protected ushort? ReadAnalog(byte channel)
        {
            byte[] answer = bus.SendData(new byte[] { (byte)Commands.GETAIO, channel }, 4, 100);
            return answer == null ? (ushort?)null : (ushort)(answer[2] | answer[3] << 8);
        }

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
