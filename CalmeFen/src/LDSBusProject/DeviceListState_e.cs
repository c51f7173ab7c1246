/*
 * Lists five device-list states; notfound is the default value zero.
 */
namespace CalmeFen.LDSBusProject
{
    public enum DeviceListState_e
    {
        notfound,
        all,
        online,
        offline,
        new_dev,
    }
}
