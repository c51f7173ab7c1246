using System.Collections.Generic;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Protocol;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// The IO controller: its PWM driver (PCA9685 at 0x40, MODE1 0x11 after reset), its digital
    /// outputs set (SETDIO) and read back (GETDIO), and its analog input.
    /// </summary>
    public class LDSIOController : DeviceTest
    {
        public LDSIOController(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface)
        {
            Run();
        }

        protected override IEnumerable<KeyValuePair<string, bool>> Parts()
        {
            yield return Part("PWM driver", ReadRegister(0x40, 0x00) == 0x11);
            bool outputs = true;
            foreach (byte state in new byte[] { 0x15, 0x07 })
            {
                bus.SendData(new byte[] { (byte)Commands.SETDIO, state });
                byte[] answer = bus.SendData(new byte[] { (byte)Commands.GETDIO, 0 }, 3, 100);
                outputs &= answer != null && answer[2] == state;
            }
            yield return Part("Digital outputs", outputs);
            yield return Part("Analog input", AnalogInRange(0));
        }
    }

    /// <summary>
    /// The dimmer: its output's digital potentiometer (MCP4461 at 0x2C, wiper 0) set to half and
    /// to off, each read back.
    /// </summary>
    public class LDSDimmer : DeviceTest
    {
        public LDSDimmer(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface)
        {
            Run();
        }

        protected override IEnumerable<KeyValuePair<string, bool>> Parts()
        {
            yield return Part("Dimmer output", WriteReadBack(0x2C, 0x00, 0x80) && WriteReadBack(0x2C, 0x00, 0x00));
        }
    }

    /// <summary>
    /// The RFID reader: its reader chip (MFRC522 at 0x28) reports version 0x91 or 0x92.
    /// </summary>
    public class RFIDReader : DeviceTest
    {
        public RFIDReader(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface)
        {
            Run();
        }

        protected override IEnumerable<KeyValuePair<string, bool>> Parts()
        {
            int? version = ReadRegister(0x28, 0x37);
            yield return Part("RFID reader", version == 0x91 || version == 0x92);
        }
    }
}
