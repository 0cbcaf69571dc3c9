// Stand-in for Aspose.Email (a paid library): Aspose.Email.Mapi.MapiMessage and MapiConversionOptions,
// written with MimeKit/MsgKit: MSG through MsgKit's EML-to-MSG converter, EML through MimeKit, EMLX and
// HTML written directly. Only the members the program calls.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using MimeKit;

namespace Aspose.Email.Mapi
{
    public class MapiConversionOptions
    {
        private MapiConversionOptions() { }

        public static MapiConversionOptions UnicodeFormat { get; } = new MapiConversionOptions();
    }

    /// <summary>An Outlook item (message, contact, appointment, task).</summary>
    public interface IMapiMessageItem
    {
        string Subject { get; }
        string Body { get; }
    }

    /// <summary>An Outlook message made from a MIME message; it keeps the MIME message it was made from.</summary>
    public class MapiMessage : IMapiMessageItem
    {
        internal MimeMessage Mime { get; }

        private MapiMessage(MimeMessage mime)
        {
            Mime = mime;
        }

        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            return new MapiMessage(message.Mime);
        }

        public string Subject => Mime.Subject ?? "";

        /// <summary>The text body, or the HTML body when there is no text body.</summary>
        public string Body => Mime.TextBody ?? Mime.HtmlBody ?? "";

        /// <summary>The item as its Outlook type: a calendar part makes a MapiCalendar (VEVENT) or MapiTask
        /// (VTODO), a vCard part a MapiContact; anything else is the message itself.</summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            return MapiItemReader.Read(this);
        }

        /// <summary>Saves an Outlook .msg file.</summary>
        public void Save(string path)
        {
            using (var eml = new MemoryStream())
            {
                Mime.WriteTo(eml);
                eml.Position = 0;
                using (var msg = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                    MsgKit.Converter.ConvertEmlToMsg(eml, msg);
            }
        }

        public void Save(string path, SaveOptions options)
        {
            if (options == null)
            {
                Save(path);
                return;
            }
            switch (options.SaveType)
            {
                case MailMessageSaveType.EmlFormat:
                    using (var file = new FileStream(path, FileMode.Create, FileAccess.Write))
                        Mime.WriteTo(file);
                    break;
                case MailMessageSaveType.EmlxFormat:
                    File.WriteAllBytes(path, ToEmlx());
                    break;
                case MailMessageSaveType.HtmlFormat:
                    File.WriteAllText(path, ToHtml(), new UTF8Encoding(false));
                    break;
                default:
                    throw new NotSupportedException("save type " + options.SaveType);
            }
        }

        // Apple Mail .emlx: the message's byte count on the first line, the message (LF line ends), then an
        // XML property list with the flags and a few summary fields.
        private byte[] ToEmlx()
        {
            byte[] message;
            using (var ms = new MemoryStream())
            {
                var format = FormatOptions.Default.Clone();
                format.NewLineFormat = NewLineFormat.Unix;
                Mime.WriteTo(format, ms);
                message = ms.ToArray();
            }
            var plist = new StringBuilder();
            plist.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n");
            plist.Append("<!DOCTYPE plist PUBLIC \"-//Apple//DTD PLIST 1.0//EN\" \"http://www.apple.com/DTDs/PropertyList-1.0.dtd\">\n");
            plist.Append("<plist version=\"1.0\">\n<dict>\n");
            if (Mime.Date != DateTimeOffset.MinValue)
            {
                double sent = Mime.Date.ToUnixTimeSeconds();
                plist.Append("\t<key>date-sent</key>\n\t<real>").Append(sent.ToString(CultureInfo.InvariantCulture)).Append("</real>\n");
            }
            plist.Append("\t<key>flags</key>\n\t<integer>").Append(EmlxFlags().ToString(CultureInfo.InvariantCulture)).Append("</integer>\n");
            plist.Append("\t<key>sender</key>\n\t<string>").Append(WebUtility.HtmlEncode(Mime.From.ToString())).Append("</string>\n");
            plist.Append("\t<key>subject</key>\n\t<string>").Append(WebUtility.HtmlEncode(Subject)).Append("</string>\n");
            plist.Append("\t<key>to</key>\n\t<string>").Append(WebUtility.HtmlEncode(Mime.To.ToString())).Append("</string>\n");
            plist.Append("</dict>\n</plist>\n");

            byte[] head = Encoding.ASCII.GetBytes(message.Length.ToString(CultureInfo.InvariantCulture) + "\n");
            byte[] tail = Encoding.UTF8.GetBytes(plist.ToString());
            var all = new byte[head.Length + message.Length + tail.Length];
            Buffer.BlockCopy(head, 0, all, 0, head.Length);
            Buffer.BlockCopy(message, 0, all, head.Length, message.Length);
            Buffer.BlockCopy(tail, 0, all, head.Length + message.Length, tail.Length);
            return all;
        }

        // Apple Mail message flags: bit 0 read, bits 10-15 the attachment count (capped at 63).
        private long EmlxFlags()
        {
            long flags = 1;
            long attachments = Math.Min(63, Mime.Attachments.Count());
            return flags | (attachments << 10);
        }

        private string ToHtml()
        {
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>")
                .Append(WebUtility.HtmlEncode(Subject)).Append("</title>\n</head>\n<body>\n<table class=\"headers\">\n");
            AppendHeader(html, "From", Mime.From.ToString());
            AppendHeader(html, "To", Mime.To.ToString());
            if (Mime.Cc.Count > 0)
                AppendHeader(html, "Cc", Mime.Cc.ToString());
            AppendHeader(html, "Date", Mime.Date == DateTimeOffset.MinValue ? "" : Mime.Date.ToString("R", CultureInfo.InvariantCulture));
            AppendHeader(html, "Subject", Subject);
            html.Append("</table>\n<hr>\n<div class=\"body\">\n");
            if (Mime.HtmlBody != null)
                html.Append(Mime.HtmlBody);
            else
                html.Append("<pre>").Append(WebUtility.HtmlEncode(Mime.TextBody ?? "")).Append("</pre>");
            html.Append("\n</div>\n</body>\n</html>\n");
            return html.ToString();
        }

        private static void AppendHeader(StringBuilder html, string name, string value)
        {
            html.Append("<tr><th align=\"left\">").Append(name).Append(":</th><td>")
                .Append(WebUtility.HtmlEncode(value ?? "")).Append("</td></tr>\n");
        }
    }
}
