using System.Collections.Generic;
using System.IO;
using LDSBuslib.UDS;
using Newtonsoft.Json;

namespace LDSUSNS
{
    /// <summary>
    /// A sensor template file (JSON): the UDS metadata a panel announces and its parameters'
    /// names, e.g. {"uds_ver":1,"object_type":36874,"probe_type":1,"parameters":["Button 1"]}.
    /// </summary>
    public class SensorTemplate
    {
        public ushort uds_ver { get; set; }
        public ushort object_type { get; set; }
        public byte probe_type { get; set; }
        public List<string> parameters { get; set; } = new List<string>();

        /// <summary>
        /// Reads a template file; throws InvalidDataException when it is not one.
        /// </summary>
        public static SensorTemplate Load(string path)
        {
            try
            {
                SensorTemplate template = JsonConvert.DeserializeObject<SensorTemplate>(File.ReadAllText(path));
                if (template == null || template.parameters == null)
                    throw new InvalidDataException(path);
                return template;
            }
            catch (JsonException)
            {
                throw new InvalidDataException(path);
            }
        }

        /// <summary>
        /// The metadata of the template: each parameter takes an LDSUSensorParam (11 bytes) of
        /// the payload after the metadata.
        /// </summary>
        public LDSUMetaData MetaData(byte metadataLength)
        {
            return new LDSUMetaData
            {
                uds_ver = uds_ver,
                metadata_length = metadataLength,
                total_payload_length = (byte)(metadataLength + parameters.Count * System.Runtime.InteropServices.Marshal.SizeOf(typeof(LDSUSensorParam))),
                object_type = object_type,
                probe_type = probe_type,
                num_parameters = (byte)parameters.Count
            };
        }
    }
}
