/*
 * Sequential Pack = 1 settings record with no padding. The 16-byte head of long, uint and two
 * ushorts is followed by two ten-element ushort arrays and seven sbyte flags, for 63 bytes in
 * total.
 */
using System.Runtime.InteropServices;

namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    //BOSCH Bme688 驱动程序代码 (Ver. 4.4.8)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct bsec_bme_settings_t
    {
        public long next_call;
        public uint process_data;
        public ushort heater_temperature;
        public ushort heater_duration;

        public fixed ushort heater_temperature_profile[10];
        public fixed ushort heater_duration_profile[10];

        public sbyte heater_profile_len;
        public sbyte run_gas;   //Enables the gas measurement
        public sbyte pressure_oversampling;
        public sbyte temperature_oversampling;
        public sbyte humidity_oversampling;
        public sbyte trigger_measurement;   //Triggers a forced mode measurement
        public sbyte op_mode;
    }
}
