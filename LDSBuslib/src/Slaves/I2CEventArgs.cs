using System;

namespace LDSBuslib.Slaves
{
    /// <summary>
    /// A read of Count bytes from register Register of the I2C part at Address; the handler
    /// fills Data.
    /// </summary>
    public class I2CReadEventArgs : EventArgs
    {
        public byte Address;
        public byte Register;
        public byte Count;
        public byte[] Data;
    }

    /// <summary>
    /// A write of Data to register Register of the I2C part at Address.
    /// </summary>
    public class I2CWriteEventArgs : EventArgs
    {
        public byte Address;
        public byte Register;
        public byte[] Data;
    }
}
