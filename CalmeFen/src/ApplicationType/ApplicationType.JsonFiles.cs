// The application records nested in ApplicationType are used by their bare names in the form.
global using static CalmeFen.ApplicationType.ApplicationType;
using System.Collections.Generic;

namespace CalmeFen.ApplicationType
{
    public partial class ApplicationType
    {
        /// <summary>
        /// firmware.json: the firmware folder of each application id (decimal keys) whose
        /// application needs its own controller firmware.
        /// </summary>
        public class IOControllerApplicationFirmwareUpdateInfo
        {
            public Dictionary<ushort, string> CounterFirmwareFolderNameList { get; set; } = new Dictionary<ushort, string>();
        }
    }

    /// <summary>
    /// list.json: the applications offered for each kind of channel.
    /// </summary>
    public class IOControllerListItems
    {
        public string[] Analog_input { get; set; }
        public string[] Digital_input { get; set; }
        public string[] Analog_output { get; set; }
        public string[] Digital_output { get; set; }
    }

    /// <summary>
    /// How the firmware window the form opened ended.
    /// </summary>
    public enum eventstatus { none, pass, fail }
}
