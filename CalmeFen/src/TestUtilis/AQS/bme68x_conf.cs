/*
 * Five private byte fields: os_hum, os_temp, os_pres, filter and odr.
 */
namespace CalmeFen.TestUtilis.AQS
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public struct bme68x_conf
    {
        private byte os_hum;
        private byte os_temp;
        private byte os_pres;
        private byte filter;
        private byte odr;
    }
}
