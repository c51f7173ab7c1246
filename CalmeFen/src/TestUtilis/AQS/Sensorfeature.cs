/*
 * Four settable boolean auto-properties, with no behaviour or validation of their own.
 */
using Newtonsoft.Json.Linq;

namespace CalmeFen.TestUtilis.AQS
{
    public class Sensorfeature
    {
        public bool hdc1080 { get; set; }
        public bool bh1730 { get; set; }
        public bool ens160 { get; set; }
        public bool bme680 { get; set; }
    }
}
