// Stand-in for Aspose.Email (a paid library): Aspose.Email.MailMessage, SaveOptions, MailMessageSaveType
// and License, written with MimeKit. Only the members the program calls.
using System;
using System.IO;
using MimeKit;

namespace Aspose.Email
{
    /// <summary>A parsed e-mail (MIME) message.</summary>
    public class MailMessage
    {
        internal MimeMessage Mime { get; }

        internal MailMessage(MimeMessage mime)
        {
            Mime = mime ?? throw new ArgumentNullException(nameof(mime));
        }

        public string Subject => Mime.Subject ?? "";

        /// <summary>Parses an .eml file. A leading mbox "From " separator line is not a header and is skipped.</summary>
        public static MailMessage Load(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            int start = 0;
            if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
                start = 3;
            if (IsMboxFromLine(data, start))
            {
                while (start < data.Length && data[start] != (byte)'\n')
                    start++;
                if (start < data.Length)
                    start++;
            }
            using (var stream = new MemoryStream(data, start, data.Length - start, false))
                return new MailMessage(MimeMessage.Load(stream));
        }

        private static bool IsMboxFromLine(byte[] data, int at)
        {
            const string sep = "From ";
            if (data.Length - at < sep.Length)
                return false;
            for (int i = 0; i < sep.Length; i++)
                if (data[at + i] != (byte)sep[i])
                    return false;
            return true;
        }
    }

    /// <summary>The formats MapiMessage.Save(path, SaveOptions) writes.</summary>
    public enum MailMessageSaveType
    {
        EmlFormat,
        EmlxFormat,
        HtmlFormat
    }

    public class SaveOptions
    {
        internal MailMessageSaveType SaveType { get; }

        private SaveOptions(MailMessageSaveType type)
        {
            SaveType = type;
        }

        public static SaveOptions CreateSaveOptions(MailMessageSaveType type)
        {
            return new SaveOptions(type);
        }
    }

    /// <summary>The library's licence: this stand-in has none to give, so every licence is refused.</summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("no licence: this Aspose.Email stand-in accepts no licence.");
        }

        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("no licence: this Aspose.Email stand-in accepts no licence.");
        }
    }
}
