using System.Collections.Generic;

namespace LDSBuslib.Slaves
{
    /// <summary>
    /// The I2C parts of a device, as Extractor.GetI2CDeviceInfo writes them in JSON.
    /// </summary>
    public class I2CDeviceList
    {
        public List<I2CDeviceInfo> Devices;
    }

    /// <summary>
    /// One I2C part, from its 64-byte I2CDeviceDescriptor; Class is the descriptor's ObjectType.
    /// </summary>
    public class I2CDeviceInfo
    {
        public string ManufacturerName;
        public string PartNumber;
        public byte Address;
        public byte Capability;
        public uint ReportRate;
        public ushort Class;
    }
}
