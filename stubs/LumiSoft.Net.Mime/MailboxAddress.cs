// Stand-in for the LumiSoft.Net MIME parser (LumiSoft.Net.Mime) that the program was built against: one
// mailbox of an address list; converted to and from MimeKit's MailboxAddress.
namespace LumiSoft.Net.Mime
{
    public class MailboxAddress
    {
        readonly string email;
        readonly string name;

        public MailboxAddress(string emailAddress) : this(emailAddress, null)
        {
        }

        public MailboxAddress(string emailAddress, string displayName)
        {
            email = emailAddress ?? "";
            name = displayName;
        }

        // "Name <addr>", or "addr" when there is no name.
        public string MailboxString
        {
            get { return string.IsNullOrEmpty(name) ? email : name + " <" + email + ">"; }
        }

        internal static MailboxAddress FromKit(MimeKit.MailboxAddress mailbox)
        {
            return new MailboxAddress(mailbox.Address, mailbox.Name);
        }

        // The program may hand over "Name <addr>" as the address; MimeKit reads that form too. Text that is
        // no address as it stands (e.g. "Name addr", brackets stripped) gives its word with an "@" as the
        // address and the rest as the name; with no such word there is no mailbox to write (null).
        internal MimeKit.MailboxAddress ToKit()
        {
            string text = email.Trim();
            MimeKit.MailboxAddress mailbox;
            if (!MimeKit.MailboxAddress.TryParse(text, out mailbox))
            {
                string address = null;
                string rest = text;
                foreach (string word in text.Split(' ', '\t'))
                {
                    MimeKit.MailboxAddress parsed;
                    if (word.Contains("@") && MimeKit.MailboxAddress.TryParse(word, out parsed))
                    {
                        address = parsed.Address;
                        rest = text.Replace(word, "").Trim();
                    }
                }
                if (address == null)
                    return null;
                mailbox = new MimeKit.MailboxAddress(rest, address);
            }
            if (!string.IsNullOrEmpty(name))
                mailbox.Name = name;
            return mailbox;
        }
    }
}
