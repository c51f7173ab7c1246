/*
 * Bit masks for single-byte fields; apply one with & to isolate its bits.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    enum Mask : byte
    {
        BIT_H1_DATA_MSK = 0x0F,
        PWR_MODE = 0b00000011,
        HEAT_OFF = 0b00001000,
        RUN_GAS = 0b00010000,
        TEMPERATURE_SAMPLING = 0b11100000,
        PRESSURE_SAMPLING = 0b00011100,
        HUMIDITY_SAMPLING = 0b00000111,
        /// <summary>
        /// Equals PRESSURE_SAMPLING (0b00011100), so the two names share one enum value.
        /// </summary>
        FILTER_COEFFICIENT = 0b00011100,
        NB_CONV = 0b00001111,
        GAS_RANGE = 0b00001111,
        RH_RANGE = 0b00110000,
        RS_ERROR = 0b11110000,
        GAS_MEASURING = 0b01000000,
        MEASURING = 0b00100000,
        /// <summary>
        /// Same value as MEASURING, so Enum.ToString cannot tell them apart.
        /// </summary>
        GAS_VALID = 0b00100000,
        HEAT_STAB = 0b00010000
    }  
}
