/*
 * Pairs a long timestamp and float signal with signal_dimensions and sensor_id bytes.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public struct bsec_input_t
    {
        public long time_stamp;
        public float signal;
        public sbyte signal_dimensions;
        public sbyte sensor_id;
    }
}
