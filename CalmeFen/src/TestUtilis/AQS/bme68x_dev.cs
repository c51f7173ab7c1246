/*
 * Device record holding chip identifiers, interface choice and calibration data. read, write and
 * delay_us are raw IntPtr handles, not delegates.
 */
using System;

namespace CalmeFen.TestUtilis.AQS
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public struct bme68x_dev
    {
        public byte chip_id;
        public IntPtr intf_ptr;
        public uint variant_id;
        public bme68x_intf intf;
        public byte mem_page;
        public sbyte amb_temp;
        public bme68x_calib_data calib;

        public IntPtr read;
        public IntPtr write;
        public IntPtr delay_us;
        public byte intf_rslt;
        public byte info_msg;
    }
}
