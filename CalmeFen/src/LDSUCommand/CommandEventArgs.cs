using System;

namespace CalmeFen.LDSUCommand
{
    /// <summary>
    /// A per-device command picked in a project's Commands menu, and the device it is for.
    /// </summary>
    public class CommandEventArgs : EventArgs
    {
        public byte SelectedDevice;
        public string Command;
    }
}
