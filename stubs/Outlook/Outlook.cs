// Compile-time stand-in for Outlook's COM interop types: only the members the support mail
// (CalmeFen.Support.BELMEMEXSupport.Email) uses. The objects themselves come from Outlook through
// COM, which Mono does not have, so nothing here implements them.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2 }

    public enum OlAttachmentType { olByValue = 1 }

    public interface Application
    {
        NameSpace GetNamespace(string Type);
        object CreateItem(OlItemType ItemType);
    }

    public interface NameSpace
    {
        void Logon(object Profile, object Password, object ShowDialog, object NewSession);
    }

    public interface _MailItem
    {
        string To { get; set; }
        string Subject { get; set; }
        OlBodyFormat BodyFormat { get; set; }
        string HTMLBody { get; set; }
        Attachments Attachments { get; }
        void Display(object Modal);
    }

    public interface Attachments
    {
        object Add(object Source, object Type, object Position, object DisplayName);
    }
}
