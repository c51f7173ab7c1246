/*
 * Holds four private sbyte fields: major, minor, major_bugfix and minor_bugfix.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public struct bsec_version_t
    {
        private sbyte major;
        private sbyte minor;
        private sbyte major_bugfix;
        private sbyte minor_bugfix;
    }
}
