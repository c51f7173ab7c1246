/*
 * Ten heater profile selectors, Profile1 to Profile10, as byte values 0 to 9.
 */
namespace CalmeFen.TestUtilis.AQS.Bme680Driver
{
    public enum HeaterProfile : byte 
    {
        Profile1,Profile2,Profile3,Profile4,Profile5,Profile6,Profile7,Profile8,Profile9,Profile10  
    }
}
