using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ValleTro.Tests
{
    // Upload: the folder tree is loaded as Browse loads it, then SaveToOffice365_Click opens NewOffice365,
    // which is filled in and logged in; the upload lands in the Exchange stand-in's mailbox on disk.
    public class Office365Tests
    {
        const string User = "alice@example.com";

        // Runs the upload on a folder; fill sets the dialog's fields. Returns the dialogs seen.
        static string[] Upload(string folder, Action<NewOffice365> fill)
        {
            bool clicked = false, done = false;
            using (var answers = Ui.Answer(f =>
            {
                NewOffice365 dlg = f as NewOffice365;
                if (dlg == null)
                {
                    string text = Ui.MessageText(f);
                    done |= text == "Completed" || text == "Invalid Settings.";
                    return DialogResult.OK;
                }
                if (!clicked)
                {
                    clicked = true;
                    fill(dlg);
                    // Clicked after this tick, so that the timer can answer the message boxes it opens.
                    dlg.BeginInvoke((MethodInvoker)Ui.Get<Button>(dlg, "BtnLogin").PerformClick);
                }
                return done ? DialogResult.Cancel : (DialogResult?)null;
            }))
            {
                Form1 form = Ui.StartMainWindow();
                try
                {
                    form.fsFolderLocation = folder;
                    form.subFolder = true;
                    form.LoadFolderTreeData(form, null);
                    Ui.Call(form, "SaveToOffice365_Click", null, null);
                }
                finally
                {
                    Ui.Close(form);
                }
                return answers.Log.ToArray();
            }
        }

        static void Set(NewOffice365 dlg, string name, string text)
        {
            Ui.Get<TextBox>(dlg, name).Text = text;
        }

        static string Mailbox()
        {
            string root = Ui.TempDir();
            Environment.SetEnvironmentVariable("VALLETRO_EWS_ROOT", root);
            return root;
        }

        static string[] Subjects(string dir)
        {
            return Directory.GetFiles(dir, "*.eml").Select(p => File.ReadAllLines(p).First(l => l.StartsWith("Subject: ")).Substring(9))
                .OrderBy(s => s).ToArray();
        }

        [Theory]
        [InlineData(false, "outlook.office365.com")]
        [InlineData(true, "mail.example.com")]
        public void LoginUploadsFoldersAndMboxIntoTheMailbox(bool exchange, string host)
        {
            Ui.Run(() =>
            {
                string src = Path.Combine(Ui.TempDir(), "Mail");
                Directory.CreateDirectory(Path.Combine(src, "Sub"));
                File.WriteAllText(Path.Combine(src, "a.eml"), Ui.Eml("ann@example.com", "Root one", "r1"));
                File.WriteAllText(Path.Combine(src, "Sub", "b.eml"), Ui.Eml("ben@example.com", "Sub one", "s1"));
                File.WriteAllText(Path.Combine(src, "box.mbox"),
                    "From ann@example.com Mon Sep  2 10:00:00 2024\n" + Ui.Eml("ann@example.com", "Mbox one", "m1") +
                    "\nFrom ben@example.com Mon Sep  2 11:00:00 2024\n" + Ui.Eml("ben@example.com", "Mbox two", "last line"));
                string root = Mailbox();
                bool urlOff = false, urlOn = false;
                NewOffice365 dialog = null;

                string[] log = Upload(src, dlg =>
                {
                    dialog = dlg;
                    urlOff = !Ui.Get<TextBox>(dlg, "txtServerUrl").Enabled;
                    if (exchange)
                    {
                        Ui.Get<RadioButton>(dlg, "rbExchangeServer").Checked = true;
                        urlOn = Ui.Get<TextBox>(dlg, "txtServerUrl").Enabled && Ui.Get<ComboBox>(dlg, "cmbVersion").Enabled;
                        Set(dlg, "txtServerUrl", host);
                        Ui.Get<ComboBox>(dlg, "cmbVersion").SelectedItem = "Exchange Server 2010";
                    }
                    Set(dlg, "txtUserName", User);
                    Set(dlg, "txtPassword", "secret");
                });

                Assert.Contains("MessageBoxForm: Completed", log);
                Assert.True(urlOff);
                Assert.Equal(exchange, urlOn);
                if (exchange) // the schema version asked for is the one picked
                    Assert.Equal("Exchange2010", Ui.Get<object>(Ui.Get<object>(dialog, "exservices"), "Version").ToString());
                string box = Path.Combine(root, host, User, "Mail");
                Assert.Equal("IPF.Note", File.ReadAllText(Path.Combine(box, ".folderclass")));
                Assert.Equal(new[] { "Root one" }, Subjects(box));
                Assert.Equal(new[] { "Sub one" }, Subjects(Path.Combine(box, "Sub")));
                Assert.Equal(new[] { "Mbox one", "Mbox two" }, Subjects(Path.Combine(box, "box.mbox")));
                Assert.Contains("<p>last line</p>", File.ReadAllText(Directory.GetFiles(Path.Combine(box, "box.mbox")).Max()));
                File.Open(Path.Combine(src, "box.mbox"), FileMode.Open, FileAccess.Read, FileShare.None).Close(); // not left open
            });
        }

        [Fact]
        public void AFolderThatCannotBeCreatedIsReportedAndNotFilledIntoItsParent()
        {
            Ui.Run(() =>
            {
                string src = Path.Combine(Ui.TempDir(), "Mail");
                Directory.CreateDirectory(Path.Combine(src, "Sub"));
                Directory.CreateDirectory(Path.Combine(src, "sub"));
                File.WriteAllText(Path.Combine(src, "Sub", "b.eml"), Ui.Eml("ben@example.com", "Sub one", "s1"));
                File.WriteAllText(Path.Combine(src, "sub", "c.eml"), Ui.Eml("cy@example.com", "sub two", "s2"));
                string root = Mailbox();

                string[] log = Upload(src, dlg =>
                {
                    Set(dlg, "txtUserName", User);
                    Set(dlg, "txtPassword", "secret");
                });

                // the mailbox, like Exchange, takes no second folder whose name differs only in case
                Assert.Contains("MessageBoxForm: A folder with the specified name already exists.", log);
                Assert.Empty(Subjects(Path.Combine(root, "outlook.office365.com", User, "Mail")));
            });
        }

        [Fact]
        public void EmptyPasswordStopsBeforeConnecting()
        {
            Ui.Run(() =>
            {
                string src = Ui.TempDir();
                Directory.CreateDirectory(Path.Combine(src, "Sub")); // SaveToOffice365_Click wants a checked child node
                File.WriteAllText(Path.Combine(src, "a.eml"), Ui.Eml("ann@example.com", "Root one", "r1"));
                string root = Mailbox();

                string[] log = Upload(src, dlg => Set(dlg, "txtUserName", User));

                Assert.Contains("MessageBoxForm: Password Is Empty.", log);
                Assert.Contains("MessageBoxForm: Invalid Settings.", log);
                Assert.DoesNotContain("MessageBoxForm: Completed", log);
                Assert.Empty(Directory.GetFileSystemEntries(root));
            });
        }

        [Fact]
        public void TrialUploadsThirtyFilesOfAFolder()
        {
            Ui.Run(() =>
            {
                string src = Ui.TempDir();
                Directory.CreateDirectory(Path.Combine(src, "Many"));
                for (int i = 0; i < 35; i++)
                    File.WriteAllText(Path.Combine(src, "Many", i + ".eml"), Ui.Eml("ann@example.com", "Mail " + i, "b" + i));
                string root = Mailbox();

                string[] log = Upload(src, dlg =>
                {
                    Set(dlg, "txtUserName", User);
                    Set(dlg, "txtPassword", "secret");
                });

                Assert.Contains("MessageBoxForm: Completed", log);
                Assert.Equal(30, Subjects(Path.Combine(root, "outlook.office365.com", User, Path.GetFileName(src), "Many")).Length);
            });
        }
    }
}
