using System;
using System.Collections.Generic;
using System.Globalization;
using CalmeFen.TestUtilis.HondeSoilSensor;
using CalmeFen.TestUtilis.SDI_12;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// An SDI-12 sensor behind a bridge adapter: the adapter gives its measurement's values as
    /// Modbus input registers, two per value (IEEE-754, high word first), decoded with
    /// SDICommand.IEEE754; a value that decodes to a number passes.
    /// </summary>
    public class SDIInterface : DeviceTest
    {
        private const byte VALUES = 3;

        public SDIInterface(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface)
        {
            Run();
        }

        protected override IEnumerable<KeyValuePair<string, bool>> Parts()
        {
            List<KeyValuePair<string, bool>> parts = new List<KeyValuePair<string, bool>>();
            ModbusCommand.ExitPullMode(bus);
            byte? slave = BridgeAdapter.FindSlave(bus, 4, 0);
            byte[] values = slave.HasValue ? BridgeAdapter.ReadRegisters(bus, slave.Value, 4, 0, 2 * VALUES) : null;
            ModbusCommand.EnterPullMode(bus);
            parts.Add(Part("SDI-12 sensor", values != null));
            for (int i = 0; values != null && i < VALUES; i++)
            {
                byte[] raw = new byte[4];
                Array.Copy(values, 4 * i, raw, 0, 4);
                float value = SDICommand.IEEE754(raw);
                parts.Add(Part("Value " + (i + 1) + " " + value.ToString("0.###", CultureInfo.InvariantCulture), !float.IsNaN(value) && !float.IsInfinity(value)));
            }
            return parts;
        }
    }
}
