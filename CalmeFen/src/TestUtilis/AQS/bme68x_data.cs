/*
 * One measurement record: byte-sized status, index and heater fields, then temperature, pressure,
 * humidity and gas_resistance as doubles.
 */
namespace CalmeFen.TestUtilis.AQS
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    public struct bme68x_data
    {
        public byte status; // new_data[7],gasm_valid[6],heat_stab[4],gas_index[3:0]
        public byte gas_index;
        public byte meas_index;
        public byte res_heat;
        public byte idac;
        public byte gas_wait;
        public double temperature;
        public double pressure;
        public double humidity;
        public double gas_resistance;
    }
}
