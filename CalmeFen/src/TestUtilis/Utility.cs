/*
 * Chooses and starts a device test or bridge-adaptor routine from the object type that an
 * Extractor reads out of an EEPROM image. Each branch constructs a tester with the bus interface
 * and keeps no reference to it, so whatever a branch does has to happen while that object is
 * built. The single-device LDSTest is the only method that can return a non-null string, and only
 * for an IR blaster; every other path returns null. The dictionary overload picks its tester from
 * the lowest-keyed entry and hands the whole dictionary on for a few sensor families.
 */
using LDSBuslib.EEPROM;
using LDSBuslib.Interface;
using LDSBuslib.LDSObjectList;
using System.Collections.Generic;
using System.Linq;


namespace CalmeFen.TestUtilis
{
    public class Utility
    {
        /// <summary>
        /// Test routines for a LDS Slave Device based on its Object Type
        /// </summary>
        public static string LDSTest(EEPROMStruct eStruct, LDSBusInterface ldsinterface)
        {
            // The object type and, for the IR blaster, the DID are both read from this one
            // Extractor.
            Extractor ext = new Extractor(eStruct);

            ushort ObjType = ext.GetObjectType();
            // Stays null on every branch except the IR blaster, so callers get a report string
            // only for that type.
            string Result = null;
            switch (ObjType)
            {
                case (ushort)ObjectList.TestConnection:
                    new LDSIOController(eStruct, ldsinterface);
                    break;

                // Two-channel and four-channel relays share one tester.
                case (ushort)ObjectList.LDS2ChRelay:
                case (ushort)ObjectList.LDS4ChRelay:
                    new LDSRelay(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.LDS4in1Sensor:
                    new LDS4in1Sensor(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.LDSThermocouple:
                    new LDSThermocouple(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.LDSAQSSensor:
                    new LDSAQSSensor(eStruct, ldsinterface);
                    break;

                // The V2 AQS sensor uses the same tester as the first version here; the dictionary
                // overload also sends it through the single-device tester.
                case (ushort)ObjectList.LDSAQSSensorV2:
                    new LDSAQSSensor(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.IRBlaster:
                    // The only branch that calls a static method instead of constructing a tester,
                    // and the only one whose string is returned.
                    Result = LDSBusIRBlaster.GetReport(ldsinterface, ext.GetDID());
                    break;

                case (ushort)ObjectList.SoilMoistureSensor:
                    new SoilMoistureTest(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.pHSensor:
                    new pHTest(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.ECSensor:
                case (ushort)ObjectList.ECSensorV2:
                    new ECTest(eStruct, ldsinterface);
                    break;

                // The third argument is false for the ordinary CO2 types and true only for
                // CO2_SCD4XSensor_Calibration below.
                case (ushort)ObjectList.CO2_SCD30Sensor:
                    new CO2_SCD30(eStruct, ldsinterface, false);
                    break;
                case (ushort)ObjectList.DOSensor:
                    new DOTest(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.ORPCenso:
                    new ORPTest(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.RFIDReader:
                case (ushort)ObjectList.RFIDReaderV2:
                    new RFIDReader(eStruct, ldsinterface);
                    break;
                case (ushort)ObjectList.CO2_SCD4XSensor_Calibration:
                    new CO2_SCD4x(eStruct, ldsinterface, true);
                    break;

                case (ushort)ObjectList.CO2_SCD30SensorV2:
                    new CO2_SCD30(eStruct, ldsinterface, false);
                    break;

                case (ushort)ObjectList.CO2_SCD40SensorV2:
                case (ushort)ObjectList.CO2_SCD41SensorV2:
                case (ushort)ObjectList.CO2_SCD4XSensor:
                    new CO2_SCD4x(eStruct, ldsinterface, false);
                    break;

                case (ushort)ObjectList.LDSDimmer:
                    new LDSDimmer(eStruct, ldsinterface);
                    break;
                // SSR relays, the multi-LDM test connection and, just below, the curtain motor are
                // all driven through LDSRelay like the channel relays.
                case (ushort)ObjectList.AC_SSR_Relay:
                case (ushort)ObjectList.DC_SSR_Relay:
                case (ushort)ObjectList.TestConnection_MultiLDM:
                    new LDSRelay(eStruct, ldsinterface);
                    break;
                case (ushort)ObjectList.CurtainMotor:
                    new LDSRelay(eStruct, ldsinterface);
                    break;

                // The deprecated and current 4-in-1 soil sensor types share one tester.
                case (ushort)ObjectList.LDS4in1SoilSensorDeprecated:
                    new LDS4in1SoilSensor(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.LDS4in1SoilSensor:
                    new LDS4in1SoilSensor(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.LDS7in1SoilSensor:
                    new LDS7in1SoilSensor(eStruct, ldsinterface);
                    break;

                // The 7-in-1 weather and 2-in-1 conductivity types get their own testers here,
                // while the dictionary overload sends both to ModBusCommonSensor.
                case (ushort)ObjectList.MbInput_7in1_Weather:
                    new Honde7in1SoilSensor(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.MbInput_8in1_Weather:
                    new Honde8in1SoilSensor(eStruct, ldsinterface);
                    break;

                case (ushort)ObjectList.MbInput_2in1_Soil_Conductivity:
                    new Honde2in1SoilSensor(eStruct, ldsinterface);
                    break;

                // The types below are tested as the several-devices overload tests them.
                case (ushort)ObjectList.LDS4CHSSRRelay:
                    new LDS4CHSSRRelay(eStruct, ldsinterface);
                    break;
                // Ammonia has its own tester; the other five gas types below share
                // ModBusCommonSensor.
                case (ushort)ObjectList.MbInput_NH3_Gas:
                    new AmmoniaSensor(eStruct, ldsinterface);
                    break;
                case (ushort)ObjectList.MbInput_H2S_Gas:
                case (ushort)ObjectList.MbInput_CH4_Gas:
                case (ushort)ObjectList.MbInput_CO_Gas:
                case (ushort)ObjectList.MbInput_CO2:
                case (ushort)ObjectList.MbInput_O2_Gas:
                    new ModBusCommonSensor(eStruct, ldsinterface);
                    break;
                // All four CTP40 variants, including the calibration one, use the same tester.
                case (ushort)ObjectList.Modbus_CTP40_Calibration:
                case (ushort)ObjectList.Modbus_CTP40_PA:
                case (ushort)ObjectList.Modbus_CTP40_Temperature:
                case (ushort)ObjectList.Modbus_CTP40:
                    new CTP40(eStruct, ldsinterface);
                    break;
                default:
                    // The bounds are inclusive, so both SDI12Master and SDI12ModbusMax reach
                    // SDIInterface; any other unlisted type starts nothing and the method returns
                    // null.
                    if ((ObjType >= (ushort)ObjectList.SDI12Master) && (ObjType <= (ushort)ObjectList.SDI12ModbusMax))
                    {
                        new SDIInterface(eStruct, ldsinterface);
                    }
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Test routines for Multiple LDS Slave Devices having same Object Type
        /// </summary>
        public static string LDSTest(SortedDictionary<byte, EEPROMStruct> eStruct_m, LDSBusInterface ldsinterface)
        {

            // Any non-empty dictionary takes this branch and ends with null, whatever the type.
            if (eStruct_m.Count >= 1)
            {
                // SortedDictionary enumerates keys in ascending order, so First() gives the entry
                // with the lowest key; with keys 5 and 2 the type is read from entry 2 and the
                // rest are assumed to match it.
                KeyValuePair<byte, EEPROMStruct> sensor = eStruct_m.First();
                EEPROMStruct eStruct = sensor.Value;
                Extractor ext = new Extractor(eStruct);
                ushort ObjType = ext.GetObjectType();
                switch (ObjType)
                {
                    case (ushort)ObjectList.TestConnection:
                        new LDSIOController(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.LDS2ChRelay:
                    case (ushort)ObjectList.LDS4ChRelay:
                        new LDSRelay(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.LDS4in1Sensor:
                        // One of the branches that pass the whole dictionary, letting the tester
                        // work on every device rather than only the first.
                        new LDS4in1Multiple(eStruct_m, ldsinterface);
                        break;

                    case (ushort)ObjectList.LDSThermocouple:
                        new LDSThermocouple(eStruct, ldsinterface);
                        break;

                    // First-version AQS sensors and the three MU4 types below share
                    // MultipleAQSSensor with all entries, while the V2 AQS type just below gets
                    // only the first image.
                    case (ushort)ObjectList.LDSAQSSensor:
                        new MultipleAQSSensor(eStruct_m, ldsinterface);
                        break;

                    case (ushort)ObjectList.LDSAQSSensorV2:
                        new LDSAQSSensor(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.MU4_Sensor:
                    case (ushort)ObjectList.MU4_Sensor_Calibration:
                    case (ushort)ObjectList.MU4_Sensor_SDI12:
                        new MultipleAQSSensor(eStruct_m, ldsinterface);
                        break;

                    case (ushort)ObjectList.SoilMoistureSensor:
                        new SoilMoistureTest(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.pHSensor:
                        new pHTest(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.ECSensor:
                    case (ushort)ObjectList.ECSensorV2:
                        new ECTest(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.CO2_SCD30Sensor:
                        new CO2_SCD30(eStruct, ldsinterface, false);
                        break;
                    case (ushort)ObjectList.DOSensor:
                        new DOTest(eStruct, ldsinterface);
                        break;
                    case (ushort)ObjectList.ORPCenso:
                        new ORPTest(eStruct, ldsinterface);
                        break;

                    // Only the first RFID reader version is listed here; RFIDReaderV2 goes to the
                    // default branch and runs only if it lies in the SDI-12 range.
                    case (ushort)ObjectList.RFIDReader:
                        new RFIDReader(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.CO2_SCD4XSensor_Calibration:
                        new CO2_SCD4x(eStruct, ldsinterface, true);
                        break;

                    case (ushort)ObjectList.CO2_SCD30SensorV2:
                        new CO2_SCD30(eStruct, ldsinterface, false);
                        break;

                    // Same mapping as the single-device overload: the flag stays false for these
                    // three types.
                    case (ushort)ObjectList.CO2_SCD40SensorV2:
                    case (ushort)ObjectList.CO2_SCD41SensorV2:
                    case (ushort)ObjectList.CO2_SCD4XSensor:
                        new CO2_SCD4x(eStruct, ldsinterface, false);
                        break;

                    case (ushort)ObjectList.LDSDimmer:
                        new LDSDimmer(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.CurtainMotor:
                    case (ushort)ObjectList.AC_SSR_Relay:
                    case (ushort)ObjectList.DC_SSR_Relay:
                    case (ushort)ObjectList.TestConnection_MultiLDM:
                        new LDSRelay(eStruct, ldsinterface);
                        break;
                    case (ushort)ObjectList.LDS4CHSSRRelay:
                         new LDS4CHSSRRelay(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.LDS4in1SoilSensorDeprecated:
                        new LDS4in1SoilSensor(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.LDS4in1SoilSensor:
                        new LDS4in1SoilSensor(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.LDS7in1SoilSensor:
                        new LDS7in1SoilSensor(eStruct, ldsinterface);
                        break;

                    // Unlike the single-device overload, the 7-in-1 weather type uses the common
                    // Modbus tester here; the 8-in-1 type still uses its own.
                    case (ushort)ObjectList.MbInput_7in1_Weather:
                        new ModBusCommonSensor(eStruct, ldsinterface);
                        break;

                    case (ushort)ObjectList.MbInput_8in1_Weather:
                        new Honde8in1SoilSensor(eStruct, ldsinterface);
                        break;

                    // The 2-in-1 conductivity sensor and the gas types other than ammonia each get
                    // ModBusCommonSensor, listed as separate cases with the same body.
                    case (ushort)ObjectList.MbInput_2in1_Soil_Conductivity:
                        new ModBusCommonSensor(eStruct, ldsinterface);
                        break;
                    case (ushort)ObjectList.MbInput_H2S_Gas:
                        new ModBusCommonSensor(eStruct, ldsinterface);
                        break;
                    case (ushort)ObjectList.MbInput_NH3_Gas:
                        new AmmoniaSensor(eStruct, ldsinterface);
                        break;
                    case (ushort)ObjectList.MbInput_CH4_Gas:
                        new ModBusCommonSensor(eStruct, ldsinterface);
                        break;
                    case (ushort)ObjectList.MbInput_CO_Gas:
                        new ModBusCommonSensor(eStruct, ldsinterface);
                        break;
                    case (ushort)ObjectList.MbInput_CO2:
                        new ModBusCommonSensor(eStruct, ldsinterface);
                        break;
                    case (ushort)ObjectList.MbInput_O2_Gas:
                        new ModBusCommonSensor(eStruct, ldsinterface);
                        break;
                    case (ushort)ObjectList.Modbus_CTP40_Calibration:
                    case (ushort)ObjectList.Modbus_CTP40_PA:
                    case (ushort)ObjectList.Modbus_CTP40_Temperature:
                    case (ushort)ObjectList.Modbus_CTP40:
                        new CTP40(eStruct, ldsinterface);
                        break;
                    default:
                        // Same inclusive SDI-12 range test as the single-device overload.
                        if ((ObjType >= (ushort)ObjectList.SDI12Master) && (ObjType <= (ushort)ObjectList.SDI12ModbusMax))
                        {
                            new SDIInterface(eStruct, ldsinterface);
                        }
                        break;
                }

                return null;

            }
            else
            {
                // Reached only when the dictionary is empty: FirstOrDefault() gives an empty image,
                // of no type, so nothing runs and null is returned.
                KeyValuePair<byte, EEPROMStruct> sensor = eStruct_m.FirstOrDefault();
                if (new Extractor(sensor.Value).GetObjectType() == (ushort)ObjectList.LDSAQSSensor)
                {
                    new MultipleAQSSensor(eStruct_m, ldsinterface);
                }
            }

            return null;
        }

        /// <summary>
        /// Calibration routines for a Bridge Adaptor device based on its Object Type
        /// </summary>
        public static string BridgeAdaptorCailibration(EEPROMStruct eStruct, LDSBusInterface ldsinterface)
        {
            // The object type decides between two calibration testers; any other type starts
            // nothing.
            Extractor ext = new Extractor(eStruct);

            ushort ObjType = ext.GetObjectType();
            switch (ObjType)
            {
                //7in1 weather sensor
                case (ushort)ObjectList.MbInput_7in1_Weather:
                    new Honde7in1SoilSensorCalibration(eStruct, ldsinterface);
                    break;
                case (ushort)ObjectList.MbInput_2in1_Soil_Conductivity:
                    new Honde2in1SoilSensorCalibration(eStruct, ldsinterface);
                    break;
            }
            // Null is returned whether or not a calibration ran, so the result says nothing about
            // success.
            return null;
        }

        /// <summary>
        /// The address argument is passed unchanged to the register-updating tester.
        /// </summary>
        public static string BridgeAdaptorUpdateRegister(EEPROMStruct eStruct, LDSBusInterface ldsinterface, byte address)
        {
            Extractor ext = new Extractor(eStruct);

            ushort ObjType = ext.GetObjectType();
            // Only the water immersion and flow meter types are handled; other types start nothing
            // and get null.
            switch (ObjType)
            {
                case (ushort)ObjectList.WaterImmersionSensor:
                    new WaterImmersionSensor(eStruct, ldsinterface, address);
                    break;
                case (ushort)ObjectList.FlowMeterSensor:
                    new FlowMeterSensor(eStruct, ldsinterface, address);
                    break;
            }
            return null;
        }
    }
}
