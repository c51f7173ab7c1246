/*
 * Gathers a diagnostic bundle for one device on the bus and opens it in a new Outlook mail. Each
 * ReportDevice reads the device's EEPROM, then writes a screenshot of the tool's window and the
 * serialized EEPROM into a temp folder named from the device UUID and the current Unix seconds. It
 * zips that folder beside it and passes the zip's path to Email. The three-argument overload also
 * saves the given report text and an XML project file with identifying fields and the EEPROM as
 * base64. Both need an open form of the tool, since the screenshot comes from the active or first
 * open form.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using LDSBuslib.EEPROM;
using LDSBuslib.Misc;
using LDSBuslib.Protocol;
using LDSBuslib.Interface;
using System.Drawing;
using System.Xml;

namespace CalmeFen.Support
{
    public class BELMEMEXSupport
    {
        static bool mailSent;

        /// <summary>
        /// Creates the COM object for the class id shown, casts it to Outlook's application, and
        /// logs on to MAPI. It then builds an HTML mail to the support address with the zip
        /// attached by value. The mail is only displayed; nothing is sent until the user sends it
        /// from Outlook.
        /// </summary>
        private static void Email(string subject,string attachmentPath)
        {
            Microsoft.Office.Interop.Outlook.Application outlookApp = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new System.Guid("0006F03A-0000-0000-C000-000000000046")));
            // The missing profile and password, with the dialog flag set, may make Outlook ask the
            // user to choose a profile.
            outlookApp.GetNamespace("mapi").Logon(System.Reflection.Missing.Value,System.Reflection.Missing.Value,true,true);
            Microsoft.Office.Interop.Outlook._MailItem mailItem = (_MailItem)outlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
            mailItem.To = "lds_support@vendor.example";
            mailItem.Subject = subject;
            mailItem.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;
            mailItem.HTMLBody = "<Your feedback>";
            mailItem.Attachments.Add(attachmentPath,Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue,Type.Missing,Type.Missing);
            // Passing false keeps the window non-modal, so this returns while the mail stays open
            // for editing.
            mailItem.Display(false);
        }

        public static void ReportDevice(LDSBusInterface lds_interface, byte deviceID)
        {
            // A failed read propagates out before any folder or file is created.
            LDSBuslib.EEPROM.EEPROMStruct eepromStruct = LDSBuslib.Protocol.Master.ReadEEPROM(lds_interface, deviceID);
            Extractor extractor = new Extractor(eepromStruct);


            long utc = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
            // The folder name is the device UUID plus Unix seconds, e.g. 1700000000. Two reports
            // for the same device within one second reuse the folder and the zip's name.
            var folderpath = Path.Combine(Path.GetTempPath(), Converter.GetDFUUID(extractor.GetUUID())+"_"+utc.ToString());
            
            Directory.CreateDirectory(folderpath);
            // Form.ActiveForm is null when no form of this tool has focus; the main window, the
            // first form opened, stands in then.
            Form mainWindow = Form.ActiveForm ?? System.Windows.Forms.Application.OpenForms[0];
            // The bitmap takes the window's outer Width and Height, so the capture covers the
            // whole form at its current size.
            using (Bitmap bmp = new Bitmap(mainWindow.Width, mainWindow.Height))
            {
                
                mainWindow.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                bmp.Save(Path.Combine(folderpath,"screenshot.png"));
            }

            byte[] file_content = Converter.ObjectToByteArray(eepromStruct);
            File.WriteAllBytes(Path.Combine(folderpath,"ef.lds"), file_content);

            // The zip is written beside the folder, not inside it, so it cannot include itself.
            // CreateFromDirectory throws if a zip with this name already exists, so one left by a
            // report in the same second is replaced.
            string zipPath = Path.Combine(Path.GetTempPath(), Converter.GetDFUUID(extractor.GetUUID())+"_"+utc.ToString()+".zip");
            File.Delete(zipPath);
            ZipFile.CreateFromDirectory(folderpath, zipPath);
            Email("Report :" + Converter.GetDFUUID(extractor.GetUUID()), zipPath);
        }

        /// <summary>
        /// Works like the two-argument overload, but writes report.txt and the .ldsuproj file into
        /// the folder before zipping, so the archive holds them too.
        /// </summary>
        public static void ReportDevice(LDSBusInterface lds_interface, byte deviceID, string report)
        {
            LDSBuslib.EEPROM.EEPROMStruct eepromStruct = LDSBuslib.Protocol.Master.ReadEEPROM(lds_interface, deviceID);
            Extractor extractor = new Extractor(eepromStruct);


            long utc = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
            var folderpath = Path.Combine(Path.GetTempPath(), Converter.GetDFUUID(extractor.GetUUID())+"_"+utc.ToString());
            
            Directory.CreateDirectory(folderpath);
            Form mainWindow = Form.ActiveForm ?? System.Windows.Forms.Application.OpenForms[0];
            using (Bitmap bmp = new Bitmap(mainWindow.Width, mainWindow.Height))
            {
                
                mainWindow.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                bmp.Save(Path.Combine(folderpath,"screenshot.png"));
            }

            byte[] file_content = Converter.ObjectToByteArray(eepromStruct);
            File.WriteAllBytes(Path.Combine(folderpath,"ef.lds"), file_content);

            File.WriteAllText(Path.Combine(folderpath,"report.txt"),report);

            // The name fields are decoded as ASCII. Padding is cut at the first NUL below, so
            // "Pump\0\0\0" becomes "Pump"; a field with no NUL is kept whole.
            string productName = System.Text.Encoding.ASCII.GetString(extractor.GetProductName());
            string friendlyName = System.Text.Encoding.ASCII.GetString(extractor.GetName());

            byte[] byteArray = Converter.ObjectToByteArray(eepromStruct);
            string outputpath = Path.Combine(folderpath, Converter.GetDFUUID(extractor.GetUUID()) + ".ldsuproj");

            string base64string = Convert.ToBase64String(byteArray);
            // The using block closes the XML file before the folder is zipped, so the archive gets
            // the complete file.
            using (XmlWriter writer = XmlWriter.Create(outputpath))
            {
                writer.WriteStartElement("ldsuproj");

                writer.WriteElementString("pid", extractor.GetObjectType().ToString());
                writer.WriteElementString("productName", productName.Split('\0')[0]);
                writer.WriteElementString("nickName", friendlyName.Split('\0')[0]);
                // The bus address is written in decimal, so device 5 becomes "5".
                writer.WriteElementString("devID", deviceID.ToString());

                // Base64 lets the binary EEPROM image sit in an XML text element.
                writer.WriteElementString("e2b", base64string);

                writer.WriteEndElement();
                writer.Flush();
            }

            // Uses the folder's name plus ".zip", so the folder and its archive can be matched.
            string zipPath = Path.Combine(Path.GetTempPath(), Converter.GetDFUUID(extractor.GetUUID())+"_"+utc.ToString()+".zip");
            File.Delete(zipPath);
            ZipFile.CreateFromDirectory(folderpath, zipPath);
            Email("Report :" + Converter.GetDFUUID(extractor.GetUUID()), zipPath);
        }
    }
}
