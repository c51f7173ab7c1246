using System;
using System.IO;
using System.Xml;
using LDSBuslib.EEPROM;
using LDSBuslib.Misc;

namespace CalmeFen.LDSUProject
{
    /// <summary>
    /// Project files. An LDSU project (.ldsuproj) is one ldsuproj element holding a device's
    /// memory image in Base64 (e2b), as the support report writes it; an LDSBus project
    /// (.ldsbusproj) is an ldsbusproj element holding its port and one ldsuproj per device.
    /// </summary>
    public static class ProjectFile
    {
        public static XmlWriter Create(string path)
        {
            return XmlWriter.Create(path, new XmlWriterSettings { Indent = true });
        }

        public static void WriteLDSU(XmlWriter writer, EEPROMStruct image)
        {
            Extractor extractor = new Extractor(image);
            writer.WriteStartElement("ldsuproj");
            writer.WriteElementString("pid", extractor.GetObjectType().ToString());
            writer.WriteElementString("productName", Converter.GetDFName(extractor.GetProductName()).Split('\0')[0]);
            writer.WriteElementString("nickName", Converter.GetDFName(extractor.GetName()).Split('\0')[0]);
            writer.WriteElementString("devID", extractor.GetDID().ToString());
            writer.WriteElementString("e2b", Convert.ToBase64String(Converter.ObjectToByteArray(image)));
            writer.WriteEndElement();
        }

        /// <summary>
        /// The project file's root element; throws InvalidDataException for a file that is not
        /// a project.
        /// </summary>
        public static XmlElement Load(string path)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(path);
            }
            catch (XmlException)
            {
                throw new InvalidDataException(Messages.LDSMessages.PROJECT_FILE_INVALID);
            }
            if (document.DocumentElement.Name != "ldsuproj" && document.DocumentElement.Name != "ldsbusproj")
                throw new InvalidDataException(Messages.LDSMessages.PROJECT_FILE_INVALID);
            return document.DocumentElement;
        }

        /// <summary>
        /// The memory image of an ldsuproj element; throws InvalidDataException when it holds
        /// none.
        /// </summary>
        public static EEPROMStruct ReadLDSU(XmlNode ldsuproj)
        {
            byte[] image;
            try
            {
                image = Convert.FromBase64String(ldsuproj.SelectSingleNode("e2b").InnerText);
            }
            catch (Exception e) when (e is FormatException || e is NullReferenceException)
            {
                throw new InvalidDataException(Messages.LDSMessages.PROJECT_FILE_INVALID);
            }
            if (image.Length != 1024)
                throw new InvalidDataException(Messages.LDSMessages.PROJECT_FILE_INVALID);
            return Converter.ByteArrayToStruct<EEPROMStruct>(image);
        }
    }
}
