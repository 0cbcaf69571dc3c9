// Stand-in for the mailbox address of the LumiSoft.Net MIME library under the name SaveData.cs writes
// it by (Aspose.Email.Mime.MailboxAddress); it is the LumiSoft.Net.Mime one.
namespace Aspose.Email.Mime
{
    public class MailboxAddress : LumiSoft.Net.Mime.MailboxAddress
    {
        public MailboxAddress(string emailAddress) : base(emailAddress)
        {
        }

        public MailboxAddress(string emailAddress, string displayName) : base(emailAddress, displayName)
        {
        }
    }
}
