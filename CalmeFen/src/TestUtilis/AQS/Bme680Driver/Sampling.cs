/*
 * Oversampling choices where Skipped is 0 and each Xn is 2^(value−1), for example X8 = 4.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    public enum Sampling : byte
    {
        Skipped, X1, X2, X4, X8, X16
    }
}
