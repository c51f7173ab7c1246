/*
 * Maps names to byte values 0 to 7; each name is 2^value minus 1, for example C15 = 4.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    public enum FilterCoefficient : byte
    {
        C0,C1,C3,C7,C15,C31,C63,C127
    }    
}
