// Stand-in for Microsoft.Exchange.WebServices.Data (helper of the on-disk mailbox, not an EWS type): writes the
// vCard / iCalendar text of saved contacts, appointments and tasks; nothing leaves this machine.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>Content lines (CRLF, folded at 75 characters) of a vCard or iCalendar file.</summary>
    internal sealed class TextFileWriter
    {
        private readonly StringBuilder text = new StringBuilder();

        internal void Line(string line)
        {
            const int width = 75;
            int pos = 0;
            bool first = true;
            while (pos < line.Length)
            {
                int take = Math.Min(first ? width : width - 1, line.Length - pos);
                if (pos + take < line.Length && char.IsHighSurrogate(line[pos + take - 1])) take--;
                if (!first) text.Append(' ');
                text.Append(line, pos, take).Append("\r\n");
                pos += take;
                first = false;
            }
            if (line.Length == 0) text.Append("\r\n");
        }

        /// <summary>Writes NAME:value when the value is not empty.</summary>
        internal void Property(string name, string value)
        {
            if (!string.IsNullOrEmpty(value)) Line(name + ":" + Escape(value));
        }

        internal void Attachments(AttachmentCollection attachments)
        {
            foreach (FileAttachment file in attachments.Files)
            {
                string name = (file.Name ?? "attachment").Replace("\"", "'").Replace("\r", " ").Replace("\n", " ");
                Line("ATTACH;ENCODING=BASE64;VALUE=BINARY;X-FILENAME=\"" + name + "\":" + Convert.ToBase64String(file.Content));
            }
        }

        internal void WriteTo(Stream stream)
        {
            byte[] bytes = MailboxStore.Utf8.GetBytes(text.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        internal static TextFileWriter BeginCalendar(string component)
        {
            var w = new TextFileWriter();
            w.Line("BEGIN:VCALENDAR");
            w.Line("VERSION:2.0");
            w.Line("PRODID:-//ValleTro//Exchange stand-in//EN");
            w.Line("BEGIN:" + component);
            w.Line("UID:" + Guid.NewGuid().ToString("D"));
            w.Line("DTSTAMP" + CalendarTime(DateTime.UtcNow));
            return w;
        }

        internal static void EndCalendar(TextFileWriter w, string component)
        {
            w.Line("END:" + component);
            w.Line("END:VCALENDAR");
        }

        /// <summary>":yyyyMMddTHHmmssZ" for UTC and local times; a floating time when the kind is unspecified.</summary>
        internal static string CalendarTime(DateTime time)
        {
            if (time.Kind == DateTimeKind.Unspecified)
                return ":" + time.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
            return ":" + time.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        internal static string Escape(string value)
        {
            if (value == null) return "";
            return value.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,")
                        .Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        /// <summary>Structured value: components escaped and joined by ';'.</summary>
        internal static string Join(params string[] parts)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0) sb.Append(';');
                sb.Append(Escape(parts[i]));
            }
            return sb.ToString();
        }
    }
}
