using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ValleTro.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void StartShowsTrialDialogAndUnregisteredTitle()
        {
            Ui.Run(() =>
            {
                using (var answers = Ui.Answer(f => f is EvaluationsDlg ? DialogResult.OK : (DialogResult?)null))
                {
                    Form1 form = Ui.StartMainWindow(answers);
                    try
                    {
                        Assert.Contains(answers.Log, l => l.StartsWith("EvaluationsDlg"));
                        Assert.Contains("Unregistered", form.Text);
                        Assert.Equal(Form1.LoadString(950), Ui.Get<string>(form, "activationState"));
                        Assert.NotEqual(Form1.LoadString(1150), Ui.Get<string>(form, "activationState"));
                        Assert.Equal("http://localhost/buy", form.pd.pd_buyurl);
                        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Form1.LoadString(1028)))
                        {
                            Assert.Contains("<pd_title>", (string)key.GetValue(Form1.LoadString(3318)));
                        }
                    }
                    finally
                    {
                        Ui.Close(form);
                    }
                }
            });
        }
    }
}
