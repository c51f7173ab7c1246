/*
 * Reads identity fields out of a device's memory image. These are the object type and device id,
 * the raw UUID, product-name and nickname bytes, and a JSON list of the I2C device descriptors
 * stored in the image. Each call reads the image held since construction; nothing is cached or
 * changed.
 */
using System.Collections.Generic;
using System.Text;
using LDSBuslib.Misc;
using LDSBuslib.Slaves;
using Newtonsoft.Json;

namespace LDSBuslib.EEPROM
{
    /// <summary>
    /// Reads a device's identity out of its memory image.
    /// </summary>
    public class Extractor
    {
        private readonly EEPROMStruct image;

        public Extractor(EEPROMStruct e)
        {
            image = e;
        }

        public ushort GetObjectType() => image.Descriptor.ObjectType;

        public byte GetDID() => image.Config.DevID;

        public unsafe byte[] GetUUID()
        {
            // Copying the descriptor into a local makes its fixed buffers usable as pointers
            // without a fixed statement; GetProductName and GetName rely on the same.
            Descriptor d = image.Descriptor;
            return Copy(d.UUID, 16);
        }

        public unsafe byte[] GetProductName()
        {
            Descriptor d = image.Descriptor;
            return Copy(d.ProdName, 32);
        }

        /// <summary>
        /// The device's nickname, NUL-padded ASCII.
        /// </summary>
        public unsafe byte[] GetName()
        {
            Attributes a = image.Attributes;
            return Copy(a.Name, 32);
        }

        /// <summary>
        /// The image's I2C device descriptors as JSON {"Devices":[...]}; empty slots (no
        /// address) are skipped.
        /// </summary>
        public string GetI2CDeviceInfo()
        {
            // The whole image as bytes. The eight 64-byte descriptor slots lie at 192 to 703; slot
            // 3, for example, starts at 192 + 3 × 64 = 384.
            byte[] bytes = Converter.ObjectToByteArray(image);
            I2CDeviceList list = new I2CDeviceList { Devices = new List<I2CDeviceInfo>() };
            for (int slot = 0; slot < 8; slot++)
            {
                byte[] raw = new byte[64];
                System.Array.Copy(bytes, 192 + slot * 64, raw, 0, 64);
                I2CDeviceDescriptor d = Converter.ByteArrayToStruct<I2CDeviceDescriptor>(raw);
                // An address of 0 or 0xFF marks an unused slot.
                if (d.I2CAddress == 0 || d.I2CAddress == 0xFF)
                    continue;
                list.Devices.Add(new I2CDeviceInfo
                {
                    ManufacturerName = Text(raw, 0, 24),
                    PartNumber = Text(raw, 24, 24),
                    Address = d.I2CAddress,
                    Capability = d.Capability,
                    ReportRate = d.Reportrate,
                    Class = d.ObjectType
                });
            }
            // With every slot empty, the Devices list is still serialised, as an empty array.
            return JsonConvert.SerializeObject(list);
        }

        /// <summary>
        /// Copies exactly n bytes from p; callers pass the size of the fixed buffer.
        /// </summary>
        private static unsafe byte[] Copy(byte* p, int n)
        {
            byte[] bytes = new byte[n];
            for (int i = 0; i < n; i++)
                bytes[i] = p[i];
            return bytes;
        }

        private static string Text(byte[] raw, int offset, int n)
        {
            // ASCII text up to the first NUL, trimmed of whitespace; the manufacturer takes bytes
            // 0 to 23 and the part number bytes 24 to 47.
            return Encoding.ASCII.GetString(raw, offset, n).Split('\0')[0].Trim();
        }
    }
}
