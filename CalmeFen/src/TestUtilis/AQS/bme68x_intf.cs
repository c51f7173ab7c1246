/*
 * Selects the bus interface: SPI is 0 and I2C is 1.
 */
namespace CalmeFen.TestUtilis.AQS
{
    public enum bme68x_intf
    {
        BME68X_SPI_INTF,
        BME68X_I2C_INTF,
    }
}
