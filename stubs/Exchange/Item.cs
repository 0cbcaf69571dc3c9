// Stand-in for Microsoft.Exchange.WebServices.Data (Item, EmailMessage, MimeContent, MessageBody, BodyType,
// ExtendedPropertyDefinition, MapiPropertyType, AttachmentCollection, FileAttachment): keeps the mailbox on
// disk under a local root folder; nothing leaves this machine. A saved message is an .eml file in its folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType
    {
        Text,
    }

    /// <summary>An item body: its type and text. A plain string converts to a text body.</summary>
    public sealed class MessageBody
    {
        internal readonly BodyType Type;
        internal readonly string Text;

        public MessageBody(BodyType bodyType, string text)
        {
            Type = bodyType;
            Text = text;
        }

        public static implicit operator MessageBody(string textBody) => new MessageBody(BodyType.Text, textBody);

        public override string ToString() => Text ?? "";
    }

    /// <summary>The raw MIME bytes of a message, with their character set.</summary>
    public sealed class MimeContent
    {
        internal readonly string CharacterSet;
        internal readonly byte[] Content;

        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }
    }

    public enum MapiPropertyType
    {
        Integer,
    }

    /// <summary>A MAPI property given by its tag and type.</summary>
    public sealed class ExtendedPropertyDefinition
    {
        internal readonly int Tag;
        internal readonly MapiPropertyType Type;

        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            if (tag < 0 || tag > 0xFFFF) throw new ArgumentOutOfRangeException(nameof(tag));
            Tag = tag;
            Type = mapiType;
        }
    }

    /// <summary>A file attached to an item.</summary>
    public sealed class FileAttachment
    {
        internal readonly string Name;
        internal readonly byte[] Content;

        internal FileAttachment(string name, byte[] content)
        {
            Name = name;
            Content = content ?? new byte[0];
        }
    }

    public sealed class AttachmentCollection
    {
        internal readonly List<FileAttachment> Files = new List<FileAttachment>();

        internal AttachmentCollection()
        {
        }

        public FileAttachment AddFileAttachment(string name, byte[] content)
        {
            var attachment = new FileAttachment(name, content);
            Files.Add(attachment);
            return attachment;
        }
    }

    /// <summary>Base of the mailbox items: Save writes the item as one new file in the folder.</summary>
    public abstract class Item
    {
        private readonly ExchangeService service;
        private bool saved;

        internal Item(ExchangeService service)
        {
            this.service = service ?? throw new ArgumentNullException(nameof(service));
        }

        public MessageBody Body { get; set; }

        /// <summary>The extension of the item's file (".eml", ".vcf", ".ics").</summary>
        internal abstract string FileExtension { get; }

        internal abstract void WriteTo(Stream stream);

        internal string BodyText => Body?.Text;

        /// <summary>Writes the item as a new, uniquely named file in the folder; returns nothing, like EWS.</summary>
        public void Save(FolderId parentFolderId)
        {
            if (parentFolderId == null) throw new ArgumentNullException(nameof(parentFolderId));
            if (saved) throw new InvalidOperationException("This item has already been saved.");
            MailboxStore.MailboxPath(service); // signs in (checks the credentials) like every call
            string path;
            using (FileStream stream = MailboxStore.CreateItemFile(parentFolderId.Path, FileExtension, out path))
            {
                try
                {
                    WriteTo(stream);
                }
                catch
                {
                    stream.Dispose();
                    File.Delete(path);
                    throw;
                }
            }
            saved = true;
        }
    }

    /// <summary>
    /// A mail message. Saved as an .eml file: the MimeContent bytes as given, or, without MimeContent,
    /// a message made from Subject and Body.
    /// </summary>
    public class EmailMessage : Item
    {
        private readonly Dictionary<int, object> extendedProperties = new Dictionary<int, object>();

        public EmailMessage(ExchangeService service) : base(service)
        {
        }

        public MimeContent MimeContent { get; set; }

        public string Subject { get; set; }

        public string ItemClass { get; set; }

        /// <summary>Kept with the item in memory (the .eml file holds the MIME content only).</summary>
        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
        {
            if (extendedPropertyDefinition == null) throw new ArgumentNullException(nameof(extendedPropertyDefinition));
            extendedProperties[extendedPropertyDefinition.Tag] = value;
        }

        internal override string FileExtension => ".eml";

        internal override void WriteTo(Stream stream)
        {
            if (MimeContent?.Content != null)
            {
                stream.Write(MimeContent.Content, 0, MimeContent.Content.Length);
                return;
            }

            var message = new MimeKit.MimeMessage();
            message.Date = DateTimeOffset.Now;
            message.Subject = Subject ?? "";
            message.Body = new MimeKit.TextPart(MimeKit.Text.TextFormat.Plain) { Text = BodyText ?? "" };
            message.WriteTo(stream);
        }
    }
}
