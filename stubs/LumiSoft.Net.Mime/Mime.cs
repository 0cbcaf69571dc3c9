// Stand-in for the LumiSoft.Net MIME parser (LumiSoft.Net.Mime) that the program was built against; parses
// and writes with MimeKit. A message is a tree of MimeEntity: the main entity holds the headers and the
// top body, multipart entities hold their parts as ChildEntities.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using K = MimeKit;

namespace LumiSoft.Net.Mime
{
    public class Mime
    {
        K.MimeMessage parsed;                      // the message as read; null for one being built

        public Mime()
        {
            MainEntity = new MimeEntity();
        }

        public MimeEntity MainEntity { get; private set; }

        // Reads an .eml file; a leading mbox separator line ("From someone date") is skipped.
        public static Mime Parse(string fileName)
        {
            K.MimeMessage message;
            using (var stream = File.OpenRead(fileName))
            {
                SkipMboxSeparator(stream);
                message = K.MimeMessage.Load(stream);
            }

            var main = MimeEntity.FromKit(message.Body);
            main.From = AddressList.FromKit(message.From);
            main.To = AddressList.FromKit(message.To);
            main.Cc = AddressList.FromKit(message.Cc);
            main.Bcc = AddressList.FromKit(message.Bcc);
            main.Subject = message.Subject ?? "";
            string date = message.Headers[K.HeaderId.Date];
            System.DateTimeOffset value;
            if (date != null && K.Utils.DateUtils.TryParse(date, out value))
                main.Date = value.LocalDateTime;

            return new Mime { parsed = message, MainEntity = main };
        }

        static void SkipMboxSeparator(Stream stream)
        {
            var head = new byte[5];
            int read = stream.Read(head, 0, head.Length);
            if (read == head.Length && System.Text.Encoding.ASCII.GetString(head) == "From ")
            {
                int b;
                while ((b = stream.ReadByte()) != -1 && b != '\n')
                {
                }
            }
            else
            {
                stream.Position = 0;
            }
        }

        // The main entity, then every nested entity, depth first.
        public MimeEntity[] MimeEntities
        {
            get
            {
                var all = new List<MimeEntity>();
                Collect(MainEntity, all);
                return all.ToArray();
            }
        }

        static void Collect(MimeEntity entity, List<MimeEntity> all)
        {
            all.Add(entity);
            foreach (var child in entity.ChildEntities.Items)
                Collect(child, all);
        }

        public MimeEntity[] Attachments
        {
            get { return MimeEntities.Where(e => e.IsAttachment).ToArray(); }
        }

        // The text/html body; null if there is none.
        public string BodyHtml
        {
            get { return (parsed ?? ToKit()).HtmlBody; }
        }

        // The text/plain body; null if there is none.
        public string BodyText
        {
            get { return (parsed ?? ToKit()).TextBody; }
        }

        public void ToFile(string fileName)
        {
            ToKit().WriteTo(fileName);
        }

        K.MimeMessage ToKit()
        {
            var message = new K.MimeMessage();
            var main = MainEntity;
            if (main.From != null) main.From.CopyTo(message.From);
            if (main.To != null) main.To.CopyTo(message.To);
            if (main.Cc != null) main.Cc.CopyTo(message.Cc);
            if (main.Bcc != null) main.Bcc.CopyTo(message.Bcc);
            if (main.Subject != null)
                message.Subject = main.Subject;
            if (main.Date != default(System.DateTime))
                message.Date = main.Date;
            else
                message.Headers.Remove(K.HeaderId.Date);
            message.Body = main.ToKit();
            return message;
        }
    }
}
