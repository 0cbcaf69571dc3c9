using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace ValleTro.Tests
{
    // The Save dialog (SaveDataNew) as the main window opens it, on a folder the test makes:
    // mail/ with Alpha.eml, Beta.eml, an mbox file of three messages and sub/ with Gamma.eml.
    public class SaveTests
    {
        static string MakeMail()
        {
            string mail = Path.Combine(Ui.TempDir(), "mail"), sub = Path.Combine(mail, "sub");
            Directory.CreateDirectory(sub);
            File.WriteAllText(Path.Combine(mail, "a.eml"), Ui.Eml("alice@example.com", "Alpha", "alpha body"));
            File.WriteAllText(Path.Combine(mail, "b.eml"), Ui.Eml("bert@example.com", "Beta", "beta body", "note.txt"));
            File.WriteAllText(Path.Combine(sub, "c.eml"), Ui.Eml("gina@example.com", "Gamma", "gamma body"));
            File.WriteAllText(Path.Combine(mail, "box.mbox"), Mbox(3));
            return mail;
        }

        // An mbox file: each message after a "From " line; its last line ends the message.
        static string Mbox(int count)
        {
            var mbox = new StringBuilder();
            for (int i = 1; i <= count; i++)
                mbox.Append("From box@example.com Mon Sep  2 10:00:00 2024\n" + Ui.Eml("box@example.com", "Mbox " + i, "mbox body " + i) + "last line " + i + "\n");
            return mbox.ToString();
        }

        // Loads the folder into the main window's tree as Browse does, lets prepare change the tree, then runs
        // Save: the dialog's Browse (its folder picker answered with a new destination), the radio whose caption
        // names the format (its handler sets the type), Convert,
        // the trial prompt (Yes) and the done message (or the message that finished names); beforeConvert sees the
        // dialog just before Convert, running while it converts. Returns the dated output folder (if any) and the dialogs seen.
        static (string output, List<string> log) Convert(string mail, string format, Action<TreeNode> prepare = null,
            Action<SaveDataNew> beforeConvert = null, Action<SaveDataNew> running = null, Func<string, bool> finished = null)
        {
            string dest = Ui.TempDir();
            bool started = false, done = false;
            DateTime giveUp = DateTime.Now.AddMinutes(1); // a run that never ends closes the dialog: the test fails, not hangs
            using (var answers = Ui.Answer(f =>
            {
                if (f is EvaluationsDlg) return DialogResult.OK;
                if (f is SaveDataNew s)
                {
                    if (!started)
                    {
                        started = true;
                        s.BeginInvoke((MethodInvoker)delegate
                        {
                            Ui.Get<Button>(s, "btnBrowseSaveData").PerformClick();
                            Ui.Get<GroupBox>(s, "gbDestinationStoreName").Controls.OfType<RadioButton>()
                                .First(r => r.Text.Split(' ').Contains(format)).Checked = true;
                            beforeConvert?.Invoke(s);
                            Ui.Get<Button>(s, "btnConvert").PerformClick();
                        });
                    }
                    else running?.Invoke(s);
                    return done || DateTime.Now > giveUp ? DialogResult.Cancel : (DialogResult?)null;
                }
                if (f.GetType().Name == "DialogForm" && Ui.Get<object>(f, "owner") is FolderBrowserDialog fb) // Mono's folder picker
                {
                    fb.SelectedPath = dest;
                    return DialogResult.OK;
                }
                done |= (finished ?? (t => t == Form1.LoadString(15502)))(Ui.MessageText(f));
                return DialogResult.Yes;
            }))
            {
                Form1 form = Ui.StartMainWindow();
                try
                {
                    form.fsFolderLocation = mail;
                    form.subFolder = true;
                    form.LoadFolderTreeData(form, null);
                    prepare?.Invoke(Ui.Get<TreeView>(form, "treeViewFolder").Nodes[0]);
                    Ui.Call(form, "SaveToPst_Click", null, null);
                }
                finally
                {
                    Ui.Close(form);
                }
                Assert.True(done, string.Join("\n", answers.Log));
                return (Directory.GetDirectories(dest).SingleOrDefault(), answers.Log);
            }
        }

        static string[] Names(string dir, string pattern)
        {
            return Directory.GetFiles(dir, pattern).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        // The message boxes that a conversion showed between the trial prompt and its done message.
        static List<string> Reports(List<string> log)
        {
            int start = log.FindIndex(l => l.Contains(Form1.LoadString(15034))), end = log.FindIndex(l => l.Contains(Form1.LoadString(15502)));
            return log.GetRange(start + 1, end - start - 1).Where(l => l.StartsWith("MessageBoxForm: ")).ToList();
        }

        [Fact]
        public void PstHoldsTheFolderTreeAndEveryMessage()
        {
            Ui.Run(() =>
            {
                string source = MakeMail();
                File.WriteAllText(Path.Combine(source, "empty.eml"), ""); // cannot be read: reported, the others converted
                var (output, log) = Convert(source, "PST");
                Assert.Single(log, l => l.Contains(Form1.LoadString(15034)));
                Assert.Single(Reports(log));
                File.AppendAllText(Path.Combine(source, "box.mbox"), ""); // the mbox file is no longer held open
                Assert.StartsWith("Convert_", Path.GetFileName(output));
                using (PersonalStorage pst = PersonalStorage.FromFile(Path.Combine(output, "Outlook Data.pst")))
                {
                    FolderInfo mail = pst.RootFolder.GetSubFolders().Single(f => f.DisplayName == "mail");
                    Assert.Equal(2, mail.ContentCount);
                    Assert.Equal(new[] { "box.mbox:3", "sub:1" }, mail.GetSubFolders().Select(f => f.DisplayName + ":" + f.ContentCount).OrderBy(n => n));
                    Assert.Equal("\\mail\\sub", mail.GetSubFolders().Single(f => f.DisplayName == "sub").RetrieveFullPath());
                    var classes = pst.RootFolder.GetSubFolders().ToDictionary(f => f.DisplayName, f => f.ContainerClass);
                    Assert.Equal("IPF.Appointment", classes["Calendar"]);
                    Assert.Equal("IPF.Contact", classes["Contacts"]);
                    Assert.Equal("IPF.Journal", classes["Journal"]);
                    Assert.Equal("IPF.Note", classes["Inbox"]);
                    Assert.Equal("IPF.Note", classes["Sent Items"]);
                }
            });
        }

        [Fact]
        public void MsgIsOneOutlookFilePerMessage()
        {
            Ui.Run(() =>
            {
                string mail = Path.Combine(Convert(MakeMail(), "MSG").output, "mail");
                Assert.Equal(new[] { "Alpha.msg", "Beta.msg" }, Names(mail, "*"));
                Assert.Equal(new[] { "Mbox 1.msg", "Mbox 2.msg", "Mbox 3.msg" }, Names(Path.Combine(mail, "box.mbox"), "*"));
                byte[] msg = File.ReadAllBytes(Path.Combine(mail, "Alpha.msg"));
                Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, msg.Take(4));
                Assert.Contains("Alpha", Encoding.Unicode.GetString(msg));
                Assert.Contains("<p>alpha body</p>", Encoding.UTF8.GetString(msg));
            });
        }

        [Fact]
        public void EmlKeepsTheTreeSubFolderInItsOwnFolder()
        {
            Ui.Run(() =>
            {
                string source = MakeMail();
                File.WriteAllText(Path.Combine(source, "d.eml"), Ui.Eml("dora@example.com", "Alpha", "second alpha")); // same subject
                string mail = Path.Combine(Convert(source, "EML").output, "mail");
                Assert.Equal(new[] { "Alpha.eml", "Beta.eml" }, Names(mail, "*").Where(n => !n.StartsWith("Alpha (")));
                Assert.Equal(new[] { "Gamma.eml" }, Names(Path.Combine(mail, "sub"), "*"));
                string[] alphas = Names(mail, "Alpha*.eml").Select(n => File.ReadAllText(Path.Combine(mail, n))).ToArray();
                Assert.Equal(2, alphas.Length); // both messages named Alpha are kept
                Assert.All(alphas, alpha => Assert.Contains("Subject: Alpha", alpha));
                Assert.Single(alphas, alpha => alpha.Contains("alpha body"));
                Assert.Single(alphas, alpha => alpha.Contains("second alpha"));
                File.AppendAllText(Path.Combine(source, "box.mbox"), ""); // the mbox file is no longer held open
                string three = File.ReadAllText(Path.Combine(mail, "box.mbox", "Mbox 3.eml"));
                Assert.StartsWith("From: box@example.com", three);
                Assert.Contains("mbox body 3", three);
                Assert.Contains("last line 3", three);
            });
        }

        [Fact]
        public void EmlxStartsWithTheMessageByteCount()
        {
            Ui.Run(() =>
            {
                string mail = Path.Combine(Convert(MakeMail(), "EMLX").output, "mail");
                byte[] emlx = File.ReadAllBytes(Path.Combine(mail, "sub", "Gamma.emlx"));
                string text = Encoding.UTF8.GetString(emlx);
                int count = int.Parse(text.Substring(0, text.IndexOf('\n')));
                string message = Encoding.UTF8.GetString(emlx, text.IndexOf('\n') + 1, count);
                Assert.Contains("Subject: Gamma", message);
                Assert.Contains("gamma body", message);
                Assert.StartsWith("<?xml", text.Substring(text.IndexOf('\n') + 1 + count));
            });
        }

        [Fact]
        public void HtmlShowsHeadersAndBody()
        {
            Ui.Run(() =>
            {
                string mail = Path.Combine(Convert(MakeMail(), "HTML").output, "mail");
                Assert.Equal(new[] { "Alpha.html", "Beta.html" }, Names(mail, "*"));
                string html = File.ReadAllText(Path.Combine(mail, "box.mbox", "Mbox 2.html"));
                Assert.Contains("<title>Mbox 2</title>", html);
                Assert.Contains("<p>mbox body 2</p>", html);
            });
        }

        [Fact]
        public void MboxMessageThatCannotBeSavedIsReported()
        {
            Ui.Run(() =>
            {
                string source = MakeMail();
                File.WriteAllText(Path.Combine(source, "long.mbox"), "From box@example.com Mon Sep  2 10:00:00 2024\n" +
                    Ui.Eml("box@example.com", new string('x', 300), "too long a name") + Mbox(1)); // its subject is too long for a file name
                var (output, log) = Convert(source, "EML");
                Assert.Single(Reports(log));
                Assert.True(File.Exists(Path.Combine(output, "mail", "long.mbox", "Mbox 1.eml")));
            });
        }

        [Fact]
        public void UncheckedNodeIsSkipped()
        {
            Ui.Run(() =>
            {
                string output = Convert(MakeMail(), "EML", root => root.Nodes.Cast<TreeNode>().Single(n => n.Text == "sub").Checked = false).output;
                Assert.True(File.Exists(Path.Combine(output, "mail", "Alpha.eml")));
                Assert.False(Directory.Exists(Path.Combine(output, "mail", "sub")));
            });
        }

        [Fact]
        public void TrialStopsAt30FilesInAFolderAnd31InAnMbox()
        {
            Ui.Run(() =>
            {
                string many = Path.Combine(Ui.TempDir(), "many"), sub = Path.Combine(many, "sub");
                Directory.CreateDirectory(sub);
                for (int i = 0; i < 35; i++)
                    File.WriteAllText(Path.Combine(many, i + ".eml"), Ui.Eml("x@example.com", "Many " + i, "many"));
                File.WriteAllText(Path.Combine(sub, "box.mbox"), Mbox(35));
                string output = Path.Combine(Convert(many, "EML").output, "many");
                Assert.Equal(30, Names(output, "*.eml").Length);
                Assert.Equal(31, Names(Path.Combine(output, "sub", "box.mbox"), "*.eml").Length);
            });
        }

        [Fact]
        public void CancelStopsAfterTheMessageBeingSaved()
        {
            Ui.Run(() =>
            {
                string many = Path.Combine(Ui.TempDir(), "many");
                for (int d = 0; d < 3; d++)
                {
                    Directory.CreateDirectory(Path.Combine(many, "f" + d));
                    for (int i = 0; i < 30; i++)
                        File.WriteAllText(Path.Combine(many, "f" + d, i + ".eml"), Ui.Eml("x@example.com", "Many " + i, "many"));
                }
                string output = null;
                int atCancel = -1;
                Func<int> count = () => Directory.GetFiles(output, "*.eml", SearchOption.AllDirectories).Length;
                Convert(many, "EML", running: s =>
                {
                    if (output != null || !Ui.Get<Panel>(s, "pnlLoading").Visible) return;
                    output = Ui.Get<string>(s, "archiveAllMessagesPath"); // converting: Cancel, then Yes
                    s.FormClosing += delegate { if (atCancel < 0) atCancel = count(); }; // Yes has set the cancel flag
                    s.BeginInvoke((MethodInvoker)Ui.Get<Button>(s, "btnCancel").PerformClick);
                }, finished: t => t == Form1.LoadString(17100));

                using (var late = Ui.Answer(f => DialogResult.OK))
                {
                    DateTime end = DateTime.Now.AddSeconds(3);
                    Ui.Pump(() => DateTime.Now > end);
                    Assert.DoesNotContain(late.Log, l => l.Contains(Form1.LoadString(15502)));
                    Assert.InRange(count(), atCancel, atCancel + 2);
                }
            });
        }

        [Fact]
        public void FailedConvertIsReportedAndTheDialogIsUsableAgain()
        {
            Ui.Run(() =>
            {
                SaveDataNew dialog = null;
                var (output, log) = Convert(MakeMail(), "PST", beforeConvert: s =>
                {
                    dialog = s;
                    Directory.Delete(Ui.Get<string>(s, "archiveAllMessagesPath")); // the chosen destination is removed
                }, finished: t => t.Contains("Could not find a part of the path"));
                Assert.Null(output);
                Assert.DoesNotContain(log, l => l.Contains(Form1.LoadString(15502)));
                Assert.True(Ui.Get<Button>(dialog, "btnConvert").Enabled);
            });
        }

        [Fact]
        public void SaveWithAnEmptyTreeOpensNothing()
        {
            Ui.WithMainWindow(form =>
            {
                using (var answers = Ui.Answer(f => DialogResult.Cancel))
                {
                    Ui.Call(form, "SaveToPst_Click", null, null);
                    Assert.Empty(answers.Log);
                }
            });
        }
    }
}
