namespace LDSBuslib.Protocol
{
    public static class CProto
    {
        /// <summary>
        /// The application ids of the IO controller's channel applications, as the application
        /// records carry them (the top nibble is the family: 0x1000 analog in, 0x2000 analog out,
        /// 0x4000 digital in, 0x8000 digital out). firmware.json is keyed by these, in decimal.
        /// </summary>
        public enum PRODUCT_APP_ID : ushort
        {
            APP_ID_GENERIC_AIN = 0x1000,
            APP_ID_WATER_LEVEL = 0x1001,
            APP_ID_WIND_VANE = 0x1002,
            APP_ID_WIND_SPEED_HOT_WIRE = 0x1003,
            APP_ID_WIND_SPEED_TEMP = 0x1004,
            APP_ID_GENERIC_AOUT = 0x2000,
            APP_ID_DIMMER_0_TO_10V = 0x2001,
            APP_ID_DIMMER_1_TO_10V = 0x2002,
            APP_ID_TUNABLE_WHITE = 0x2003,
            APP_ID_TUNABLE_WHITE_DIMMER = 0x2004,
            APP_ID_GENERIC_DIN = 0x4000,
            APP_ID_WIND_SPEED_CUP_REVOLUTION = 0x4002,
            APP_ID_RAIN_GAUGE = 0x4003,
            APP_ID_GENERIC_SWITCH = 0x4004,
            APP_ID_GENERIC_DOUT = 0x8000,
            APP_ID_GENERIC_DOUT_LOOP = 0x8001,
            APP_ID_GENERIC_DOUT_TIMER = 0x8002,
        }
    }
}
