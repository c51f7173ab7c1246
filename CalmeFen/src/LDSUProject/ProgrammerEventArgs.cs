/*
 * Event data holding a mouse-click flag and a selected device byte.
 */
using System;

namespace CalmeFen.LDSUProject
{
    public class ProgrammerEventArgs : EventArgs
    {
        public bool MouseClick;
        public byte SelectedDevice;
    }
}
