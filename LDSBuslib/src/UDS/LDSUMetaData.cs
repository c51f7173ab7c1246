/*
 * Holds the metadata header of an LDSU payload, with a Modbus adapter variant that adds a list of
 * sub_class_id values.
 */
using System;
namespace LDSBuslib.UDS
{
    #region Helpers
    public struct LDSUMetaData
    {
        public UInt16 uds_ver;
        public byte metadata_length;
        public byte total_payload_length;
        public UInt16 object_type;
        public byte probe_type;
        public byte num_parameters;
    }
    public struct LDSUModbusAdapterMetaData
    {
        public UInt16 uds_ver;
        public byte metadata_length;
        public byte total_payload_length;
        public UInt16 object_type;
        public byte probe_type;
        public byte num_parameters;
        /// <summary>
        /// An array reference, so this struct cannot be copied as raw bytes.
        /// </summary>
        public UInt16[] sub_class_id;        
    }
    #endregion
}
