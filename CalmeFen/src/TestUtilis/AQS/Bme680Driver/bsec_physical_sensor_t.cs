/*
 * Input identifiers with explicit values 1 to 4, 14, 23 and 24. They are not contiguous and cannot
 * be walked as a range.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public enum bsec_physical_sensor_t
    {
        BSEC_INPUT_PRESSURE = 1,
        BSEC_INPUT_HUMIDITY = 2,
        BSEC_INPUT_TEMPERATURE = 3,
        BSEC_INPUT_GASRESISTOR = 4,
        BSEC_INPUT_HEATSOURCE = 14,
        BSEC_INPUT_DISABLE_BASELINE_TRACKER = 23,
        BSEC_INPUT_PROFILE_PART = 24
    }
}
