/*
 * Event arguments carrying a selected device byte and an off-status flag.
 */
using System;

namespace CalmeFen.LDSBusProject
{
    public class DeviceViewArgs : EventArgs
    {
        public byte SelectedDevice;
        public bool offstatus;
    }
}
