// Stand-in for the mailbox address of the LumiSoft-style MIME library under the name SaveData.cs writes
// it by (Aspose.Email.Mime.MailboxAddress); it is the Paravit.Mime one.
namespace Aspose.Email.Mime
{
    public class MailboxAddress : Paravit.Mime.MailboxAddress
    {
        public MailboxAddress(string emailAddress) : base(emailAddress)
        {
        }

        public MailboxAddress(string emailAddress, string displayName) : base(emailAddress, displayName)
        {
        }
    }
}
