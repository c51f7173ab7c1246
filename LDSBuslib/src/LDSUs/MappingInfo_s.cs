/*
 * Groups three private bytes: pwm, plus integral and fractional parts.
 */
namespace LDSBuslib.LDSUs
{
    #region Helpers Data Structures


    public struct MappingInfo_s
    {
        byte pwm;
        byte integral;
        byte fractional;
    }
    #endregion
}
