// Stand-in for the LumiSoft.Net MIME parser (LumiSoft.Net.Mime) that the program was built against: one
// entity (part) of a message, read from a MimeKit entity or built by the program and turned into one.
using System;
using System.IO;
using System.Text;
using Aspose.Email.Mime.Enum;
using MimeKit.IO;
using MimeKit.IO.Filters;
using K = MimeKit;

namespace LumiSoft.Net.Mime
{
    public class MimeEntity
    {
        string mediaType = "text/plain";           // RFC 2045's default
        string charset;
        string disposition;                        // "attachment", "inline" or null
        K.ContentEncoding transferEncoding = K.ContentEncoding.Default;
        K.IMimeContent content;                    // the body as stored, encoded as content.Encoding says

        public MimeEntity()
        {
            ChildEntities = new MimeEntityCollection();
        }

        // Header fields of a message: only its main entity has them; other entities leave them null.
        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }         // default(DateTime) when the message has no Date

        public MimeEntityCollection ChildEntities { get; private set; }

        // File name from Content-Disposition; null if none.
        public string ContentDisposition_FileName { get; set; }

        // The name parameter of Content-Type; null if none.
        public string ContentType_Name { get; private set; }

        public MediaType_enum ContentType
        {
            set
            {
                switch (value)
                {
                    case MediaType_enum.Text_plain: mediaType = "text/plain"; break;
                    case MediaType_enum.Text_html: mediaType = "text/html"; break;
                    case MediaType_enum.Multipart_mixed: mediaType = "multipart/mixed"; break;
                    default: mediaType = "application/octet-stream"; break;
                }
            }
        }

        public ContentDisposition_enum ContentDisposition
        {
            set { disposition = value == ContentDisposition_enum.Inline ? "inline" : "attachment"; }
        }

        public ContentTransferEncoding_enum ContentTransferEncoding
        {
            set
            {
                transferEncoding = value == ContentTransferEncoding_enum.Base64
                    ? K.ContentEncoding.Base64 : K.ContentEncoding.QuotedPrintable;
            }
        }

        // The body as text; written as UTF-8.
        public string DataText
        {
            set
            {
                content = new K.MimeContent(new MemoryStream(Encoding.UTF8.GetBytes(value ?? "")));
                charset = "utf-8";
            }
        }

        public void DataFromFile(string fileName)
        {
            content = new K.MimeContent(new MemoryStream(File.ReadAllBytes(fileName)));
        }

        // The body, decoded; null for an entity without one (a multipart).
        public byte[] Data
        {
            get
            {
                if (content == null)
                    return null;
                var decoded = new MemoryStream();
                content.DecodeTo(decoded);
                return decoded.ToArray();
            }
        }

        // The body in its Content-Transfer-Encoding, as it stands in the file.
        public byte[] DataEncoded
        {
            get
            {
                if (content == null)
                    return null;
                var encoded = new MemoryStream();
                using (var filtered = new FilteredStream(encoded))
                {
                    if (content.Encoding != transferEncoding)
                    {
                        filtered.Add(DecoderFilter.Create(content.Encoding));
                        filtered.Add(EncoderFilter.Create(transferEncoding));
                    }
                    content.WriteTo(filtered);
                    filtered.Flush();
                }
                return encoded.ToArray();
            }
        }

        bool IsMultipart
        {
            get { return mediaType.StartsWith("multipart/", StringComparison.Ordinal) || ChildEntities.Items.Count > 0; }
        }

        // A leaf that is marked as an attachment or carries a file name.
        internal bool IsAttachment
        {
            get
            {
                return !IsMultipart && (disposition == "attachment"
                    || ContentDisposition_FileName != null || ContentType_Name != null);
            }
        }

        internal static MimeEntity FromKit(K.MimeEntity source)
        {
            var entity = new MimeEntity();
            if (source == null)
                return entity;
            entity.mediaType = source.ContentType.MimeType.ToLowerInvariant();
            entity.charset = source.ContentType.Charset;
            entity.ContentType_Name = source.ContentType.Name;
            if (source.ContentDisposition != null)
            {
                entity.disposition = source.ContentDisposition.Disposition.ToLowerInvariant();
                entity.ContentDisposition_FileName = source.ContentDisposition.FileName;
            }

            var multipart = source as K.Multipart;
            var part = source as K.MimePart;
            var message = source as K.MessagePart;
            if (multipart != null)
            {
                foreach (var child in multipart)
                    entity.ChildEntities.Items.Add(FromKit(child));
            }
            else if (part != null && part.Content != null)
            {
                entity.content = part.Content;
                entity.transferEncoding = part.ContentTransferEncoding;
            }
            else if (message != null && message.Message != null)
            {
                // An attached message: its data is the message file.
                var bytes = new MemoryStream();
                message.Message.WriteTo(bytes);
                bytes.Position = 0;
                entity.content = new K.MimeContent(bytes);
            }
            return entity;
        }

        internal K.MimeEntity ToKit()
        {
            int slash = mediaType.IndexOf('/');
            string type = mediaType.Substring(0, slash);
            string subtype = mediaType.Substring(slash + 1);

            if (IsMultipart)
            {
                var multipart = new K.Multipart(type == "multipart" ? subtype : "mixed");
                foreach (var child in ChildEntities.Items)
                    multipart.Add(child.ToKit());
                return multipart;
            }

            var part = type == "text" ? new K.TextPart(subtype) : new K.MimePart(type, subtype);
            part.Content = content ?? new K.MimeContent(new MemoryStream());
            part.ContentTransferEncoding = transferEncoding;
            if (charset != null)
                part.ContentType.Charset = charset;
            if (ContentType_Name != null)
                part.ContentType.Name = ContentType_Name;
            if (disposition != null || ContentDisposition_FileName != null)
            {
                part.ContentDisposition = new K.ContentDisposition(disposition ?? "attachment");
                if (ContentDisposition_FileName != null)
                    part.ContentDisposition.FileName = ContentDisposition_FileName;
            }
            return part;
        }
    }
}
