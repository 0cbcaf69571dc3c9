// Stand-in for the content enums of the LumiSoft.Net MIME library, under the namespace the program's
// SaveData.cs names them by (Aspose.Email.Mime.Enum); LumiSoft.Net.Mime.MimeEntity takes them when a
// message is built. Only the members the program uses.
namespace Aspose.Email.Mime.Enum
{
    public enum MediaType_enum
    {
        Text_plain,
        Text_html,
        Application_octet_stream,
        Multipart_mixed,
    }

    public enum ContentDisposition_enum
    {
        Attachment,
        Inline,
    }

    public enum ContentTransferEncoding_enum
    {
        QuotedPrintable,
        Base64,
    }
}
