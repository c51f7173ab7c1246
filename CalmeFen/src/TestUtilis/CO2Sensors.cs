using System.Collections.Generic;
using System.Linq;
using CalmeFen.Calibration;
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;

namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// The CO2 sensors: the chip answers its id register (not erased) and the CO2 reading lies
    /// between 300 and 10000 ppm. With calibration, the forced recalibration follows the report
    /// and a new record is written to the device.
    /// </summary>
    public abstract class CO2Test : DeviceTest
    {
        private readonly byte address, register;

        protected CO2Test(EEPROMStruct eStruct, LDSBusInterface ldsinterface, bool calibration, byte address, byte register) : base(eStruct, ldsinterface)
        {
            this.address = address;
            this.register = register;
            Run();
            if (!calibration)
                return;
            EEPROMStruct calibrated = image;
            calibrated.Calibration = SCD4XCalibration.Calibrate_SCD4X(bus, image.Calibration, id);
            if (!Converter.ObjectToByteArray(calibrated.Calibration).SequenceEqual(Converter.ObjectToByteArray(image.Calibration)))
                Master.WriteEEPROM(bus, id, calibrated);
        }

        protected override IEnumerable<KeyValuePair<string, bool>> Parts()
        {
            byte[] chip = ReadRegisters(address, register, 2);
            yield return Part("CO2 sensor", chip != null && (chip[0] != 0xFF || chip[1] != 0xFF));
            ushort? ppm = ReadAnalog(0);
            yield return Part("CO2 reading", ppm >= 300 && ppm <= 10000);
        }
    }

    /// <summary>
    /// SCD30 at 0x61, firmware version at 0xD1.
    /// </summary>
    public class CO2_SCD30 : CO2Test
    {
        public CO2_SCD30(EEPROMStruct eStruct, LDSBusInterface ldsinterface, bool calibration) : base(eStruct, ldsinterface, calibration, 0x61, 0xD1) { }
    }

    /// <summary>
    /// SCD4X at 0x62, serial number at 0x36.
    /// </summary>
    public class CO2_SCD4x : CO2Test
    {
        public CO2_SCD4x(EEPROMStruct eStruct, LDSBusInterface ldsinterface, bool calibration) : base(eStruct, ldsinterface, calibration, 0x62, 0x36) { }
    }
}
