using LDSBuslib.EEPROM;
using LDSBuslib.Interface;

namespace CalmeFen.Calibration
{
    public class LDSUCalibration
    {
        /// <summary>
        /// Picks the calibration routine from the object type read out of the record and returns
        /// the record with only Calibration possibly replaced.
        /// </summary>
        public static EEPROMStruct Calibrate(LDSBusInterface ldsinterface, EEPROMStruct eStruct)
        {

            Extractor extractor = new Extractor(eStruct);
            byte ch = 0;

            ushort Sid = extractor.GetObjectType();
            ch = extractor.GetDID();
            // Types with no case here, including 0x800A and 0x800D, return the record unchanged,
            // so nothing new is written for them.
            switch (Sid)
            {
                case 0x8007:
                    eStruct.Calibration = SoilMoistureCalibration.Calibrate_SoilMoistureSensor(ldsinterface, eStruct.Calibration, ch);
                    break;
                case 0x8008:
                    eStruct.Calibration = pHCalibration.Calibrate_pH(ldsinterface, eStruct.Calibration, ch);
                    break;
                case 0x8009:
                    // EC and salinity share one routine; the string selects which quantity the
                    // dialog calibrates.
                    eStruct.Calibration = ECCalibration.Calibrate_EC(ldsinterface, eStruct.Calibration, "EC", ch);
                    break;
                case 0x800B:
                    eStruct.Calibration = SCD3XCalibration.Calibrate_SCD3X(ldsinterface, eStruct.Calibration, ch);
                    break;
                case 0x800C:
                    eStruct.Calibration = DOCalibration.Calibrate_DO(ldsinterface, eStruct.Calibration, ch);
                    break;
                case 0x800E:
                    eStruct.Calibration = ORPCalibration.Calibrate_ORP(ldsinterface, eStruct.Calibration, ch);
                    break;
                case 0x800F:
                    eStruct.Calibration = ECCalibration.Calibrate_EC(ldsinterface, eStruct.Calibration, "Salinity", ch);
                    break;
                case 0x8010:
                    eStruct.Calibration = SCD3XCalibration.Calibrate_SCD3X(ldsinterface, eStruct.Calibration, ch);
                    break;
                case 0x8011:
                // These three types share the SCD4X routine, as 0x800B and 0x8010 share the SCD3X
                // one.
                case 0x8012:
                case 0x8F0D:
                    eStruct.Calibration = SCD4XCalibration.Calibrate_SCD4X(ldsinterface, eStruct.Calibration, ch);
                    break;
                case 0x801D:
                    eStruct.Calibration = pH3PointCalibration.Calibrate_Honde_2in1_pH_Sensor(ldsinterface, eStruct.Calibration, ch);
                    break;
                case 0x800A:
                    break;
                case 0x800D:
                    break;
            }
            return eStruct;

        }
    }
}
