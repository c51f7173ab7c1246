/*
 * Groups calibration parameters by prefix (par_h, par_gh, par_t, par_p), followed by t_fine and
 * heater fields, all private with mixed signed and unsigned widths. Without a StructLayout
 * attribute, default sequential layout pads between these mixed-size fields.
 */
namespace CalmeFen.TestUtilis.AQS
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public struct bme68x_calib_data
    {
        private ushort par_h1;
        private ushort par_h2;
        private sbyte par_h3;
        private sbyte par_h4;
        private sbyte par_h5;
        private byte par_h6;
        private sbyte par_h7;
        private sbyte par_gh1;
        private short par_gh2;
        private sbyte par_gh3;
        private ushort par_t1;
        private short par_t2;
        private sbyte par_t3;
        private ushort par_p1;
        private short par_p2;
        private sbyte par_p3;
        private short par_p4;
        private short par_p5;
        private sbyte par_p6;
        private sbyte par_p7;
        private short par_p8;
        private short par_p9;
        private byte par_p10;
        private float t_fine;
        private byte res_heat_range;
        private sbyte res_heat_val;
        private sbyte range_sw_err;
    }
}
