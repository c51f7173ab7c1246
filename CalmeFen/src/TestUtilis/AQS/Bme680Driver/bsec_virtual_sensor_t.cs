/*
 * Output identifiers with explicit values. Gaps at 5, 10 to 11 and 16 to 20 leave no dense range.
 * Values also collide with bsec_physical_sensor_t, since 14 is SENSOR_HEAT_COMPENSATED_TEMPERATURE
 * here and BSEC_INPUT_HEATSOURCE there, so input and output ids must not be mixed.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public enum bsec_virtual_sensor_t
    {
        BSEC_OUTPUT_IAQ                               = 1,
        BSEC_OUTPUT_STATIC_IAQ                        = 2,
        BSEC_OUTPUT_CO2_EQUIVALENT                    = 3,
        BSEC_OUTPUT_BREATH_VOC_EQUIVALENT             = 4,
        BSEC_OUTPUT_RAW_TEMPERATURE                   = 6,
        BSEC_OUTPUT_RAW_PRESSURE                      = 7,
        BSEC_OUTPUT_RAW_HUMIDITY                      = 8,
        BSEC_OUTPUT_RAW_GAS                           = 9,
        BSEC_OUTPUT_STABILIZATION_STATUS              = 12,
        BSEC_OUTPUT_RUN_IN_STATUS                     = 13,
        BSEC_OUTPUT_SENSOR_HEAT_COMPENSATED_TEMPERATURE   = 14,
        BSEC_OUTPUT_SENSOR_HEAT_COMPENSATED_HUMIDITY  = 15,
        BSEC_OUTPUT_GAS_PERCENTAGE                    = 21,
        /// <summary>
        /// Estimates 1 to 4 run consecutively from 22 to 25, so estimate n has value 21 + n.
        /// </summary>
        BSEC_OUTPUT_GAS_ESTIMATE_1                    = 22,
        BSEC_OUTPUT_GAS_ESTIMATE_2                    = 23,
        BSEC_OUTPUT_GAS_ESTIMATE_3                    = 24,
        BSEC_OUTPUT_GAS_ESTIMATE_4                    = 25,
        BSEC_OUTPUT_RAW_GAS_INDEX                     = 26,
    }
}
