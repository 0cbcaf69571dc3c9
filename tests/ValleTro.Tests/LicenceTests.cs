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
                    Form1 form = Ui.StartMainWindow();
                    try
                    {
                        Assert.Contains(answers.Log, l => l.StartsWith("EvaluationsDlg"));
                        Assert.Contains("Unregistered", form.Text);
                        Assert.Equal(Form1.LoadString(950), Ui.Get<string>(form, "activationState"));
                        Assert.NotEqual(Form1.LoadString(1150), Ui.Get<string>(form, "activationState"));
                        Assert.Equal(form.pd.pd_title + Form1.LoadString(1200) + form.pd.pd_version, form.Text);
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
        [Fact]
        public void ActivationIsRefusedAndTheLicenceStaysTrial()
        {
            Ui.Run(() =>
            {
                int step = 0;
                string emptyKey = null, withKey = null;
                using (var answers = Ui.Answer(f =>
                {
                    var dialog = f as ActivationForm;
                    if (dialog == null) return f is EvaluationsDlg ? DialogResult.OK : (DialogResult?)null;
                    Label status = Ui.Get<Label>(dialog, "lblStatus");
                    if (step++ == 0)
                    {
                        Ui.Get<Button>(dialog, "btnActivate").PerformClick();
                        emptyKey = status.Text;
                        Ui.Get<TextBox>(dialog, "txtKey").Text = "ABCD-1234-EFGH";
                        Ui.Get<Button>(dialog, "btnActivate").PerformClick();
                        withKey = status.Text;
                        dialog.Owner.Text = "";
                        return DialogResult.Cancel;
                    }
                    return null;
                }))
                {
                    Form1 form = Ui.StartMainWindow();
                    try
                    {
                        Ui.Call(form, "Activation_Click", null, null);
                        Ui.Pump(() => form.Text.Contains("Unregistered"));
                        Assert.Equal("Please enter your licence key.", emptyKey);
                        Assert.Contains("refused the key \"ABCD-1234-EFGH\"", withKey);
                        Assert.Equal(Form1.LoadString(950), Ui.Get<string>(form, "activationState"));
                        Assert.True(form.Enabled);
                    }
                    finally
                    {
                        Ui.Close(form);
                    }
                }
            });
        }

        [Fact]
        public void ExitAsksAndNoKeepsTheWindow()
        {
            Ui.Run(() =>
            {
                using (var answers = Ui.Answer(f => f is EvaluationsDlg ? DialogResult.OK : DialogResult.No))
                {
                    Form1 form = Ui.StartMainWindow();
                    try
                    {
                        Ui.Call(form, "ExitMenuItem_Click", null, null);
                        Assert.Contains(answers.Log, l => l.Contains("終了してもよろしいでしょうか？"));
                        Assert.True(form.Visible && !form.IsDisposed);
                    }
                    finally
                    {
                        answers.Dispose();
                        Ui.Close(form);
                    }
                }
            });
        }
    }
}
