using System.Management;
using System.Timers;
using System.Windows.Forms;


using System.Data.Sql;




using Aspose.Email.Storage.Pst;
using Aspose.Email;

using System.Net.Mail;
using MarkupConverter;
using System.Security.Cryptography;
using Microsoft.Exchange.WebServices;



namespace ValleTro
{
    public partial class Form1 : Form
    {
    }
}
