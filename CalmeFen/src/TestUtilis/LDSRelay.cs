using System.Collections.Generic;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.LDSObjectList;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// Relays, SSRs and the curtain motor: each channel of the output expander (I2C 0x20,
    /// output register 0x01) is switched on alone and read back, then all are switched off.
    /// </summary>
    public class LDSRelay : DeviceTest
    {
        protected const byte EXPANDER_ADDRESS = 0x20;
        protected const byte OUTPUT_REGISTER = 0x01;
        protected readonly int channels;

        public LDSRelay(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : this(eStruct, ldsinterface, Channels(new Extractor(eStruct).GetObjectType()))
        {
        }

        protected LDSRelay(EEPROMStruct eStruct, LDSBusInterface ldsinterface, int channels) : base(eStruct, ldsinterface)
        {
            this.channels = channels;
            Run();
        }

        private static int Channels(ushort type)
        {
            switch (type)
            {
                case (ushort)ObjectList.LDS4ChRelay: return 4;
                case (ushort)ObjectList.LDS2ChRelay:
                case (ushort)ObjectList.CurtainMotor: return 2;
                default: return 1;
            }
        }

        protected override IEnumerable<KeyValuePair<string, bool>> Parts()
        {
            for (int channel = 0; channel < channels; channel++)
                yield return Part("Channel " + (channel + 1), WriteReadBack(EXPANDER_ADDRESS, OUTPUT_REGISTER, (byte)(1 << channel)));
            yield return Part("All off", WriteReadBack(EXPANDER_ADDRESS, OUTPUT_REGISTER, 0));
        }
    }

    /// <summary>
    /// The 4-channel SSR relay: the relay test on its four channels.
    /// </summary>
    public class LDS4CHSSRRelay : LDSRelay
    {
        public LDS4CHSSRRelay(EEPROMStruct eStruct, LDSBusInterface ldsinterface) : base(eStruct, ldsinterface, 4)
        {
        }
    }
}
