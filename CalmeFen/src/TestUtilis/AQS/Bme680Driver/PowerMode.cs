/*
 * Two power modes as byte values: Sleep is 0 and Forced is 1.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    public enum PowerMode : byte 
    {
        Sleep,Forced
    }
}
