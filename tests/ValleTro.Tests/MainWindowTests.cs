using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace ValleTro.Tests
{
    public class MainWindowTests
    {
        // A folder with two .eml files, an mbox of three messages (the second with an attachment and ending on its
        // closing boundary, the last ending on its body line) and a sub-folder with an mbox of one message.
        static string MakeMailFolder()
        {
            string dir = Ui.TempDir();
            File.WriteAllText(Path.Combine(dir, "a.eml"), Ui.Eml("alice@example.com", "Eml one", "one"));
            File.WriteAllText(Path.Combine(dir, "b.eml"), Ui.Eml("bob@example.com", "Eml two", "two"));
            File.WriteAllText(Path.Combine(dir, "box.mbox"),
                "From alice@example.com Mon Sep  2 10:00:00 2024\n" + Ui.Eml("alice@example.com", "Mbox one", "first") + "\n" +
                "From bob@example.com Mon Sep  2 11:00:00 2024\n" + Ui.Eml("bob@example.com", "Mbox two", "second", "note.txt") + "\n" +
                "From carol@example.com Mon Sep  2 12:00:00 2024\n" + Ui.Eml("carol@example.com", "Mbox three", "third"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "inner.mbox"),
                "From dave@example.com Mon Sep  2 13:00:00 2024\n" + Ui.Eml("dave@example.com", "Inner", "inner"));
            return dir;
        }

        // Opens the Browse dialog from the toolbar's handler and closes it with Okay after setting what its
        // pickers would set; done names the message that ends the load.
        static List<string> Browse(Form1 form, string folder, string temp, List<string> files = null, Func<string, bool> done = null)
        {
            using (var answers = Ui.Answer(f =>
            {
                var dialog = f as BrowseFileDialog;
                if (dialog == null) return DialogResult.OK;
                dialog.fsFolderLocation = folder;
                dialog.tempLocation = temp;
                if (files != null)
                {
                    dialog.selection_mode = "File System";
                    dialog.EMLFileList.AddRange(files);
                }
                dialog.BeginInvoke((MethodInvoker)(() => Ui.Get<Button>(dialog, "btnDone").PerformClick()));
                return null;
            }))
            {
                Ui.Call(form, "btnBrowse_Click", null, null);
                Ui.Pump(() => answers.Log.Any(done ?? (l => l.Contains("loaded successfully") || l.Contains("READY!"))));
                return answers.Log;
            }
        }

        static FastObjectListView List(Form1 form) { return Ui.Get<FastObjectListView>(form, "dataListView_messages"); }

        static TreeView Tree(Form1 form) { return Ui.Get<TreeView>(form, "treeViewFolder"); }

        static string[] Subjects(Form1 form)
        {
            return List(form).Items.Cast<OLVListItem>().Select(i => ((clsMessageHeader)i.RowObject).Subject).ToArray();
        }

        static void SelectNode(Form1 form, TreeNode node, int messages)
        {
            Tree(form).SelectedNode = node;
            Ui.Pump(() => Tree(form).Enabled && List(form).Items.Count == messages);
        }

        [Fact]
        public void BrowseFolderLoadsTreeOfMboxFilesAndListsItsEmlFiles()
        {
            string dir = MakeMailFolder(), temp = Ui.TempDir();
            Ui.WithMainWindow(form =>
            {
                Browse(form, dir, temp);
                TreeNode root = Tree(form).Nodes.Cast<TreeNode>().Single();
                Assert.Equal(dir, root.FullPath);
                Assert.Equal(new[] { "box.mbox", "sub" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
                TreeNode sub = root.Nodes.Cast<TreeNode>().Single(n => n.Text == "sub");
                Assert.Equal("inner.mbox", sub.Nodes[0].Text);
                Assert.Equal(Path.Combine(dir, "sub", "inner.mbox"), sub.Nodes[0].FullPath);
                Assert.True(root.Checked && sub.Checked && sub.Nodes[0].Checked);
                Assert.Equal(temp + Path.DirectorySeparatorChar, Ui.Get<string>(form, "tempPath"));

                // The root is selected after loading: its .eml files are listed.
                Ui.Pump(() => Tree(form).Enabled && List(form).Items.Count == 2);
                Assert.Equal(new[] { "Eml one", "Eml two" }, Subjects(form).OrderBy(s => s));
            });
        }

        [Fact]
        public void MboxIsSplitAtFromLinesAndPreviewWritesAttachmentAndBody()
        {
            string dir = MakeMailFolder(), temp = Ui.TempDir();
            Ui.WithMainWindow(form =>
            {
                Browse(form, dir, temp);
                Ui.Pump(() => Tree(form).Enabled && List(form).Items.Count == 2);
                SelectNode(form, Tree(form).Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "box.mbox"), 3);
                Assert.Equal(new[] { "Mbox one", "Mbox two", "Mbox three" }, Subjects(form));
                Assert.Equal("Total Messages: 3 Message(s)", Ui.Get<Label>(form, "label12").Text);
                File.Open(Path.Combine(dir, "box.mbox"), FileMode.Open, FileAccess.Read, FileShare.None).Close(); // not left open
                var headers = List(form).Items.Cast<OLVListItem>().Select(i => (clsMessageHeader)i.RowObject).ToArray();
                Assert.Equal(new[] { false, true, false }, headers.Select(h => h.Att));
                Assert.Equal("bob@example.com", headers[1].From);

                List(form).Items[1].Selected = true;
                Assert.Equal("Mbox two", Ui.Get<Label>(form, "label5").Text);
                Assert.Equal("carol@example.com;", Ui.Get<Label>(form, "label11").Text);
                Assert.Equal("hello attachment", File.ReadAllText(Path.Combine(temp, "note.txt")));
                Assert.Equal("note.txt", Ui.Get<ListView>(form, "listView1").Items[0].Text);

                List(form).Items[1].Selected = false;
                List(form).Items[2].Selected = true;
                Assert.Contains("<p>third</p>", File.ReadAllText(Path.Combine(temp, "mail.html")));
            });
        }

        // An upper-case .EML file is listed with the others; a file that can't be read is named in a message.
        [Fact]
        public void FolderListsUpperCaseEmlAndReportsUnreadableFile()
        {
            string dir = MakeMailFolder(), empty = Path.Combine(dir, "empty.eml");
            File.Move(Path.Combine(dir, "b.eml"), Path.Combine(dir, "B.EML"));
            File.WriteAllText(empty, "");
            Ui.WithMainWindow(form =>
            {
                Browse(form, dir, Ui.TempDir(), done: l => l.StartsWith("MessageBoxForm: " + empty + ": "));
                Ui.Pump(() => Tree(form).Enabled && List(form).Items.Count == 2);
                Assert.Equal(new[] { "Eml one", "Eml two" }, Subjects(form).OrderBy(s => s));
            });
        }

        // A folder that is gone is reported, not loaded; a preview whose temporary folder is gone is reported.
        [Fact]
        public void MissingFolderAndUnwritablePreviewAreReported()
        {
            string dir = MakeMailFolder(), gone = Path.Combine(Ui.TempDir(), "gone");
            Ui.WithMainWindow(form =>
            {
                List<string> log = Browse(form, gone, Ui.TempDir(), done: l => l.Contains(gone));
                Assert.DoesNotContain(log, l => l.Contains("loaded successfully"));

                Browse(form, dir, gone);
                Ui.Pump(() => Tree(form).Enabled && List(form).Items.Count == 2);
                using (var answers = Ui.Answer(f => DialogResult.OK))
                {
                    List(form).Items[0].Selected = true;
                    Assert.Contains(answers.Log, l => l.Contains(Path.Combine(gone, "mail.html")));
                }
            });
        }

        [Fact]
        public void UncheckingFolderUnchecksItsChildren()
        {
            string dir = MakeMailFolder();
            Ui.WithMainWindow(form =>
            {
                Browse(form, dir, Ui.TempDir());
                TreeNode root = Tree(form).Nodes[0];
                root.Checked = false;
                Assert.All(root.Nodes.Cast<TreeNode>().Concat(root.Nodes[1].Nodes.Cast<TreeNode>()), n => Assert.False(n.Checked));
                root.Checked = true;
                Assert.True(root.Nodes[1].Nodes[0].Checked);
            });
        }

        [Fact]
        public void FileModeListsTheChosenFiles()
        {
            string dir = MakeMailFolder();
            Ui.WithMainWindow(form =>
            {
                string empty = Path.Combine(dir, "empty.eml"); // cannot be parsed: reported, and the others still listed
                File.WriteAllText(empty, "");
                List<string> log = Browse(form, null, Ui.TempDir(), new List<string> { empty, Path.Combine(dir, "b.eml"), Path.Combine(dir, "a.eml") });
                Ui.Pump(() => List(form).Items.Count == 2);
                Assert.Equal(new[] { "Eml two", "Eml one" }, Subjects(form));
                Assert.Contains(log, l => l.StartsWith("MessageBoxForm: " + empty + ": "));
                Assert.Empty(Tree(form).Nodes);
            });
        }

        [Fact]
        public void CancelledBrowseChangesNothing()
        {
            Ui.Run(() =>
            {
                using (var answers = Ui.Answer(f =>
                {
                    if (f is BrowseFileDialog)
                    {
                        ((BrowseFileDialog)f).fsFolderLocation = "/nonexistent";
                        f.BeginInvoke((MethodInvoker)(() => Ui.Get<Button>(f, "btnCancel").PerformClick()));
                        return null;
                    }
                    return DialogResult.OK;
                }))
                {
                    Form1 form = Ui.StartMainWindow();
                    try
                    {
                        Ui.Call(form, "btnBrowse_Click", null, null);
                        Assert.Null(form.fsFolderLocation);
                        Assert.Empty(Tree(form).Nodes);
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
