/*
 * Serves as the base for tests that check an optional ADC and then each named analog channel.
 * Subclasses only choose the channel names and whether the ADC check runs. A channel's index is
 * its position in the names list: for the 4-in-1 sensor, "Moisture" is channel 0 and "pH" is
 * channel 3.
 */
using System.Collections.Generic;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// Sensors read through analog channels (GETAIO): each channel must read off both rails. The
    /// probe sensors also check their ADC (I2C 0x48), whose config register holds 0x8583 after
    /// reset.
    /// </summary>
    public abstract class AnalogSensorTest : DeviceTest
    {
        private const byte ADC_ADDRESS = 0x48;
        private readonly bool adc;
        private readonly string[] channels;

        protected AnalogSensorTest(EEPROMStruct eStruct, LDSBusInterface ldsinterface, bool adc, params string[] channels) : base(eStruct, ldsinterface)
        {
            this.adc = adc;
            this.channels = channels;
            // Both fields are assigned before Run, so anything it triggers already sees them. The
            // base constructor has finished by this point.
            Run();
        }

        /// <summary>
        /// As an iterator, each bus read happens only when the consumer reaches that part. The ADC
        /// part, when present, always comes first.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, bool>> Parts()
        {
            if (adc)
            {
                // The two bytes are compared high byte first, as 0x85 then 0x83, matching 0x8583.
                // A null read fails the part instead of throwing.
                byte[] config = ReadRegisters(ADC_ADDRESS, 0x01, 2);
                yield return Part("ADC", config != null && config[0] == 0x85 && config[1] == 0x83);
            }
            // The loop index is the channel number sent to AnalogInRange; for the 7-in-1 sensor,
            // "Potassium" is channel 6.
            for (int channel = 0; channel < channels.Length; channel++)
                yield return Part(channels[channel], AnalogInRange((byte)channel));
        }
    }

    public class SoilMoistureTest : AnalogSensorTest
    {
        public SoilMoistureTest(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, true, "Moisture probe") { }
    }

    public class ECTest : AnalogSensorTest
    {
        public ECTest(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, true, "EC probe") { }
    }

    public class DOTest : AnalogSensorTest
    {
        public DOTest(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, true, "DO probe") { }
    }

    public class ORPTest : AnalogSensorTest
    {
        public ORPTest(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, true, "ORP probe") { }
    }

    public class LDS4in1SoilSensor : AnalogSensorTest
    {
        public LDS4in1SoilSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface)
            : base(eStruct, ldsinterface, false, "Moisture", "Temperature", "Conductivity", "pH") { }
    }

    public class LDS7in1SoilSensor : AnalogSensorTest
    {
        public LDS7in1SoilSensor(EEPROMStruct eStruct, LDSBusInterface ldsinterface)
            : base(eStruct, ldsinterface, false, "Moisture", "Temperature", "Conductivity", "pH", "Nitrogen", "Phosphorus", "Potassium") { }
    }
}
