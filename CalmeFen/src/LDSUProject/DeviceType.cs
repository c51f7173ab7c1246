/*
 * Holds two lookups keyed by ushort code: one for device prefixes and one for device names.
 */
using System.Collections.Generic;

namespace CalmeFen.LDSUProject
{
    public class DeviceType
    {
        public Dictionary<ushort, string> DevicePrefix { get; set; }
        public Dictionary<ushort, string> DeviceName { get; set; }
    }
}
