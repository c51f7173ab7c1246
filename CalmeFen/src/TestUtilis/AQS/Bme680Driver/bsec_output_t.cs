/*
 * Same fields as the input record plus one accuracy byte after sensor_id.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public struct bsec_output_t
    {
        public long time_stamp;
        public float signal;
        public sbyte signal_dimensions;
        public sbyte sensor_id;
        public sbyte accuracy;
    }
}
