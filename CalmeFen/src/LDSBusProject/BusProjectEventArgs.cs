/*
 * Event data carrying a selected device byte plus mouse-click and command flags.
 */
using System;

namespace CalmeFen.LDSBusProject
{
    public class BusProjectEventArgs : EventArgs
    {
        public byte SelectedDevice;
        public bool MouseClick;

        public bool Command;

    }
}
