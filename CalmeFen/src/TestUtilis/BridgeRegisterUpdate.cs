/*
 * Gives the Modbus sensor behind a bridge adapter a new address. It finds the settings for the
 * device's object type, leaves pull mode and scans for the sensor. It then writes the new address
 * and reads it back from that address before re-entering pull mode. Subclasses only pass the
 * address through.
 */
using System.Collections.Generic;
using CalmeFen.OtherSettings;
using CalmeFen.TestUtilis.HondeSoilSensor;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// Gives the sensor behind a bridge adapter a new Modbus address: writes it to the sensor's
    /// address register (with the function of its type's ConfigSettings) and reads it back from
    /// the new address.
    /// </summary>
    public abstract class BridgeRegisterUpdate : DeviceTest
    {
        private readonly byte address;

        protected BridgeRegisterUpdate(EEPROMStruct eStruct, LDSBusInterface ldsinterface, byte address) : base(eStruct, ldsinterface)
        {
            this.address = address;
            Run();
        }

        protected override IEnumerable<KeyValuePair<string, bool>> Parts()
        {
            // The list is built eagerly rather than yielded, so the whole bus exchange finishes
            // and pull mode is restored before the caller sees any part.
            List<KeyValuePair<string, bool>> parts = new List<KeyValuePair<string, bool>>();
            var configs = BridgeAdapter.Settings?.ConfigSettings;
            ushort type = new Extractor(image).GetObjectType();
            // A missing settings file or an unknown type gives one failing part, and the bus is
            // not touched.
            if (configs == null || !configs.ContainsKey(type))
            {
                parts.Add(Part("Sensor settings", false));
                return parts;
            }
            BridgeAdapterSensorInfo.Setting setting = configs[type];
            ModbusCommand.ExitPullMode(bus);
            // Slaves 1 to 247 are tried in turn with function 3, each with its own answer wait.
            byte? slave = BridgeAdapter.FindSlave(bus, 3, setting.AddressRegister);
            parts.Add(Part("Modbus sensor" + (slave.HasValue ? " at address " + slave : ""), slave.HasValue));
            if (slave.HasValue)
            {
                // The write's result is ignored; success is judged only by the read-back from the
                // new address.
                BridgeAdapter.WriteRegister(bus, slave.Value, setting.FunctionCode, setting.AddressRegister, address);
                byte[] value = BridgeAdapter.ReadRegisters(bus, address, 3, setting.AddressRegister, 1);
                // value[1] is the register's low byte, and the address fits in it: address 5 reads
                // back as {0x00, 0x05}.
                parts.Add(Part("Address " + address, value != null && value[1] == address));
            }
            // Pull mode is re-entered whether or not a slave was found.
            ModbusCommand.EnterPullMode(bus);
            return parts;
        }
    }

    public class WaterImmersionSensor : BridgeRegisterUpdate
    {
        public WaterImmersionSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface, byte address) : base(eStruct, ldsinterface, address) { }
    }

    public class FlowMeterSensor : BridgeRegisterUpdate
    {
        public FlowMeterSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface, byte address) : base(eStruct, ldsinterface, address) { }
    }
}
