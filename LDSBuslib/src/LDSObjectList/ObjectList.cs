namespace LDSBuslib.LDSObjectList
{
    /// <summary>
    /// The object types a device reports in its descriptor (Descriptor.ObjectType). The probe
    /// types 0x8007 to 0x8012 and 0x8F0D are the ones the calibration dispatch names; types from
    /// SDI12Master to SDI12ModbusMax are SDI-12 sensors behind a bridge adapter.
    /// </summary>
    public enum ObjectList : ushort
    {
        TestConnection = 0x8001,
        LDS2ChRelay = 0x8002,
        LDS4ChRelay = 0x8003,
        LDSDimmer = 0x8004,
        LDS4in1Sensor = 0x8005,
        LDSThermocouple = 0x8006,
        SoilMoistureSensor = 0x8007,
        pHSensor = 0x8008,
        ECSensor = 0x8009,
        LDSAQSSensor = 0x800A,
        CO2_SCD30Sensor = 0x800B,
        DOSensor = 0x800C,
        CO2_SCD4XSensor = 0x800D,
        ORPCenso = 0x800E,
        ECSensorV2 = 0x800F,
        CO2_SCD30SensorV2 = 0x8010,
        CO2_SCD40SensorV2 = 0x8011,
        CO2_SCD41SensorV2 = 0x8012,
        IRBlaster = 0x8013,
        RFIDReader = 0x8014,
        RFIDReaderV2 = 0x8015,
        LDSAQSSensorV2 = 0x8016,
        AC_SSR_Relay = 0x8017,
        DC_SSR_Relay = 0x8018,
        CurtainMotor = 0x8019,
        LDS4CHSSRRelay = 0x801A,
        LDS4in1SoilSensor = 0x801B,
        LDS7in1SoilSensor = 0x801C,
        LDS4in1SoilSensorDeprecated = 0x801E,
        TestConnection_MultiLDM = 0x801F,
        MU4_Sensor = 0x8020,
        MU4_Sensor_Calibration = 0x8021,
        MU4_Sensor_SDI12 = 0x8022,
        CO2_SCD4XSensor_Calibration = 0x8F0D,

        MbInput_7in1_Weather = 0x9001,
        MbInput_8in1_Weather = 0x9002,
        MbInput_2in1_Soil_Conductivity = 0x9003,
        MbInput_H2S_Gas = 0x9004,
        MbInput_NH3_Gas = 0x9005,
        MbInput_CH4_Gas = 0x9006,
        MbInput_CO_Gas = 0x9007,
        MbInput_CO2 = 0x9008,
        MbInput_O2_Gas = 0x9009,
        Modbus_CTP40 = 0x900A,
        Modbus_CTP40_Calibration = 0x900B,
        Modbus_CTP40_PA = 0x900C,
        Modbus_CTP40_Temperature = 0x900D,
        WaterImmersionSensor = 0x900E,
        FlowMeterSensor = 0x900F,

        SDI12Master = 0xA000,
        SDI12ModbusMax = 0xA0FF,
    }
}
