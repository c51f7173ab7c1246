/*
 * Reports a firmware upgrade outcome, where none (0) is the default.
 */
namespace LDSBuslib.FWUpgrade
{    
    public enum FirmwareUpgradeStatus
    {
        none=0,
        success,
        fail,
    }
}
