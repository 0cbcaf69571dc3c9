// Stand-in for the LumiSoft.Net MIME parser (LumiSoft.Net.Mime) that the program was built against: the
// mailboxes of one address header (From, To, Cc, Bcc); groups are read as their member mailboxes.
using System.Collections.Generic;

namespace LumiSoft.Net.Mime
{
    public class AddressList
    {
        readonly List<MailboxAddress> mailboxes = new List<MailboxAddress>();

        public int Count
        {
            get { return mailboxes.Count; }
        }

        public MailboxAddress this[int index]
        {
            get { return mailboxes[index]; }
        }

        public void Add(MailboxAddress address)
        {
            mailboxes.Add(address);
        }

        internal static AddressList FromKit(MimeKit.InternetAddressList list)
        {
            var result = new AddressList();
            foreach (var mailbox in list.Mailboxes)
                result.Add(MailboxAddress.FromKit(mailbox));
            return result;
        }

        // Entries that hold no e-mail address are left out.
        internal void CopyTo(MimeKit.InternetAddressList list)
        {
            foreach (var mailbox in mailboxes)
            {
                var written = mailbox.ToKit();
                if (written != null)
                    list.Add(written);
            }
        }
    }
}
