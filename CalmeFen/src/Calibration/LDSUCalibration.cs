/*
 * Routes an EEPROM record to the calibration routine for its sensor, keyed by the object type read
 * from the record. The returned record carries the routine's calibration block. Types with no
 * routine keep their block unchanged. The device ID read from the same record is passed to every
 * routine so it can talk to that device over the bus interface.
 */
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.LDSObjectList;

namespace CalmeFen.Calibration
{
    public class LDSUCalibration
    {
        /// <summary>
        /// Returns eStruct with Calibration replaced by the routine's result. Callers should take
        /// the return value rather than rely on eStruct being changed in place.
        /// </summary>
        public static EEPROMStruct Calibrate(LDSBusInterface ldsinterface, EEPROMStruct eStruct)
        {

            // The object type and device ID both come from the incoming record, so eStruct must
            // already hold a valid header.
            Extractor extractor = new Extractor(eStruct);
            byte devID = 0;

            ushort ObjType = extractor.GetObjectType();
            devID = extractor.GetDID();
            switch (ObjType)
            {
                case (ushort)ObjectList.SoilMoistureSensor:
                    eStruct.Calibration = SoilMoistureCalibration.Calibrate_SoilMoistureSensor(ldsinterface, eStruct.Calibration, devID);
                    break;
                case (ushort)ObjectList.pHSensor:
                    eStruct.Calibration = pHCalibration.Calibrate_pH(ldsinterface, eStruct.Calibration, devID);
                    break;
                case (ushort)ObjectList.ECSensor:
                    // ECSensor and ECSensorV2 share one routine and differ only in the mode
                    // string, "EC" here and "Salinity" for V2.
                    eStruct.Calibration = ECCalibration.Calibrate_EC(ldsinterface, eStruct.Calibration, "EC", devID);
                    break;
                case (ushort)ObjectList.CO2_SCD30Sensor:
                    eStruct.Calibration = SCD3XCalibration.Calibrate_SCD3X(ldsinterface, eStruct.Calibration, devID);
                    break;
                case (ushort)ObjectList.DOSensor:
                    eStruct.Calibration = DOCalibration.Calibrate_DO(ldsinterface, eStruct.Calibration, devID);
                    break;
                case (ushort)ObjectList.ORPCenso:
                    eStruct.Calibration = ORPCalibration.Calibrate_ORP(ldsinterface, eStruct.Calibration, devID);
                    break;
                case (ushort)ObjectList.ECSensorV2:
                    eStruct.Calibration = ECCalibration.Calibrate_EC(ldsinterface, eStruct.Calibration, "Salinity", devID);
                    break;
                case (ushort)ObjectList.CO2_SCD30SensorV2:
                    // The original and V2 SCD30 types run the same routine.
                    eStruct.Calibration = SCD3XCalibration.Calibrate_SCD3X(ldsinterface, eStruct.Calibration, devID);
                    break;
                case (ushort)ObjectList.CO2_SCD40SensorV2:
                case (ushort)ObjectList.CO2_SCD41SensorV2:
                case (ushort)ObjectList.CO2_SCD4XSensor_Calibration:
                    // All three SCD4X object types fall through to a single routine.
                    eStruct.Calibration = SCD4XCalibration.Calibrate_SCD4X(ldsinterface, eStruct.Calibration, devID);
                    break;
                // This raw object type, not drawn from ObjectList, selects the three-point pH
                // routine.
                case 0x801D:
                    eStruct.Calibration = pH3PointCalibration.Calibrate_Honde_2in1_pH_Sensor(ldsinterface, eStruct.Calibration, devID);
                    break;
                // These two types and any unmatched type leave Calibration as it came in.
                case (ushort)ObjectList.LDSAQSSensor:
                    break;
                case (ushort)ObjectList.CO2_SCD4XSensor:
                    break;
            }
            return eStruct;

        }
    }
}
