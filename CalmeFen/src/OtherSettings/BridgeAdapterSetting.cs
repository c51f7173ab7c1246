/*
 * Loads two JSON configuration files from a "bridgeadapter" folder and deserializes them with
 * Newtonsoft.Json into plain data classes. Both loaders get the folder from
 * BridgeAdapterSensorLocation and return null when the file is absent. Each reads the whole file
 * as text, then deserializes it, printing the exception message and returning null if that throws.
 * JSON keys map onto the public properties of the data classes and onto the public fields of their
 * nested structs.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CalmeFen.OtherSettings
{
    public class BridgeAdapterSetting
    {
        /// <summary>
        /// Only the deserialization sits inside the try, so an exception while opening or reading
        /// the file reaches the caller instead of becoming null.
        /// </summary>
        public static Probeinfolist GetBridgeAdapterProbeInfo()
        {
            string VendorDeviceFile = Path.Combine(BridgeAdapterSensorLocation(), "probeinfolist.json");
            Probeinfolist probeinfolist;
            if (File.Exists(VendorDeviceFile))
            {
                // read the file from disk                    
                string ContainSensorsInfo = "";
                using (StreamReader reader = new StreamReader(new FileStream(VendorDeviceFile, FileMode.Open)))
                {
                    ContainSensorsInfo = reader.ReadToEnd();

                }

                try
                {
                    probeinfolist = JsonConvert.DeserializeObject<Probeinfolist>(ContainSensorsInfo);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    probeinfolist = null;
                }
            }
            else
            {
                return null;
            }
            return probeinfolist;
        }

        public static string BridgeAdapterSensorLocation()
        {
            // The path is built from the current working directory, not the executable's folder,
            // so launching from another directory changes where both files are looked up.
            return Path.Combine(Directory.GetCurrentDirectory(), "bridgeadapter");
        }

        public static BridgeAdapterSensorInfo GetBridgeAdapterSensorInfo()
        {
            string BridgeAdapterFile = Path.Combine(BridgeAdapterSensorLocation(), "bridgeadapter.json");

            BridgeAdapterSensorInfo bridgeAdapterSensorInfo;
            if (File.Exists(BridgeAdapterFile))
            {
                // read the file from disk                    
                string ContainSensorsInfo = "";
                using (StreamReader reader = new StreamReader(new FileStream(BridgeAdapterFile, FileMode.Open)))
                {
                    ContainSensorsInfo = reader.ReadToEnd();

                }

                try
                {
                    // A JSON null literal also yields null here, just like a missing file or a
                    // parse failure.
                    bridgeAdapterSensorInfo = JsonConvert.DeserializeObject<BridgeAdapterSensorInfo>(ContainSensorsInfo);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    bridgeAdapterSensorInfo = null;
                }
            }
            else
            {
                return null;
            }
            return bridgeAdapterSensorInfo;
        }
    }

    public class BridgeAdapterSensorInfo
    {
        /// <summary>
        /// Keys of ushort dictionaries arrive as JSON object property names, so each must be a
        /// numeric string from 0 to 65535, otherwise deserialization throws and the loader returns
        /// null.
        /// </summary>
        public Dictionary<ushort, string> SensorDisplayNameList { get; set; }
        public Dictionary<ushort, string> SensorFirmwareFolderNameList { get; set; }
        public Dictionary<string, byte> VoltageWiperSettingValue { get; set; }

        public enum AdapterType
        {
            Modbus,
            SDI12
        }
        /// <summary>
        /// Setting is a value type, so a value read from ConfigSettings is a copy and changing its
        /// fields leaves the dictionary entry unchanged.
        /// </summary>
        public struct Setting
        {
            public AdapterType Type;
            public ushort BaudRateRegister;
            public List<string> BaudRates;
            public ushort AddressRegister;
            public byte FunctionCode;
        }

        public List<string> BaudRates { get; set; }

        public Dictionary<ushort, Setting> ConfigSettings { get; set; }

        public struct ClassID
        {
            public ushort classid;
            public string classname;
            public string units;
        }

        public List<ClassID> ClassIDs { get; set; }

        public struct CalibrationStatus
        {
            public ushort objectid;
            public Boolean status;
        }
        public List<CalibrationStatus> CalibrationFeatures { get; set; }
    }

    public class Probeinfolist
    {
        public struct ProbeName
        {
            public ushort productid;
            public string name;
        }

        public struct ProbeClassName
        {
            public ushort vendorid;
            public List<ProbeName> probelist;
        }

        /// <summary>
        /// Probes are grouped by vendorid, each group holding its productid and name pairs.
        /// </summary>
        public List<ProbeClassName> probeinfo { get; set; }
    }

}
