/*
 * Declares sender-plus-arguments callback types for I2C reads and writes.
 */
namespace LDSBuslib.Slaves
{
    #region Helpers
    public delegate void I2CReadEventHandler(object sender, I2CReadEventArgs args);
    public delegate void I2CWriteEventHandler(object sender, I2CWriteEventArgs args);
    #endregion
}
