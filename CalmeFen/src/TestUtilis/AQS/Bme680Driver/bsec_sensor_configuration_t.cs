namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public struct bsec_sensor_configuration_t
    {
        public float sample_rate;
        /// <summary>
        /// All listed virtual and physical sensor ids, up to 26, fit in this sbyte.
        /// </summary>
        public sbyte sensor_id;
    }
}
