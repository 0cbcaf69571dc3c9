/*
 * Shows the selected message and runs the main window's commands. Picking a row in
 * dataListView_messages fills the header labels, writes each named attachment and the message body
 * into files under tempPath, and points webBrowser1 at the body file. Menu and button handlers
 * pass addresses from pd to Process.Start, open the activation dialog, or open one of the two save
 * dialogs. Both save handlers need a root node with at least one checked leaf beneath it. They
 * then copy the form's shared state (temp path, folder tree, source path, folder and EML lists,
 * destination store name) into the dialog before ShowDialog.
 */
using LumiSoft.Net.Mime;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ValleTro
{
    public partial class Form1 : Form
    {
        //メッセージ選択
        private void MessageSelect(object sender, EventArgs e)
        {
            // SelectedObject is null when no row is selected, and the method then returns without
            // touching the labels or the preview.
            object obj = this.dataListView_messages.SelectedObject;
            
            if (obj == null)
            {
                return;
            }
            // Stays empty unless a body file is written below; the check at the end uses the empty
            // value to skip navigation.
            string mailHtml = "";
            // The cast throws if the row holds anything other than clsMessageHeader, so the null
            // check after it only sees a non-null header.
            clsMessageHeader mh = (clsMessageHeader)obj;
            if (mh != null)
            {
                string id = mh.no.ToString();
                Mime m = mh.mimedata;
                try
                {
                    label3.Text = mh.From;
                    label5.Text = mh.Subject;
                    label7.Text = mh.Date;
                    label9.Text = mh.szTo;
                    label11.Text = mh.szCc;
                    listView1.Items.Clear();
                    // i holds the attachment count and j walks it, so three attachments give j =
                    // 0, 1, 2. An attachment without either name is neither written nor listed.
                    for (int i = m.Attachments.Length, j = 0; j < i; j++)
                    {
                        // The Content-Disposition file name is used first; the Content-Type name
                        // is only the fallback in the else branch.
                        if (m.Attachments[j].ContentDisposition_FileName != null)
                        {
                            string fileName = m.Attachments[j].ContentDisposition_FileName.ToString();
                            // Tabs are removed from the shown name, and ToAttachmentFileName then
                            // builds the name used on disk. The list can therefore show "a?.txt"
                            // while the file is "a_.txt".
                            fileName = fileName.Replace("\t", "");
                            string tempFilepath = tempPath + ToAttachmentFileName(fileName);
                            try
                            {
                                if (m.Attachments[j].Data != null)
                                {
                                    // If writing the decoded Data throws, the catch retries with
                                    // DataEncoded to the same path. A second failure is swallowed,
                                    // and the list entry below is still added.
                                    WriteToFile(tempFilepath, m.Attachments[j].Data);
                                }
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    if (m.Attachments[j].DataEncoded != null)
                                    {
                                        WriteToFile(tempFilepath, m.Attachments[j].DataEncoded);
                                    }
                                }
                                catch (Exception ex1) { }
                            }
                            try
                            {
                                // The icon is looked up from the temp file path; if this throws,
                                // only this attachment is missing from the list and the loop goes
                                // on.
                                listView1.Items.Add(fileName, _iconListManager.AddFileIcon(tempFilepath));
                            }
                            catch (Exception ex) { }
                        }
                        else if (m.Attachments[j].ContentType_Name != null)
                        {
                            // Same steps as the branch above, keyed on the Content-Type name
                            // instead.
                            string fileName = m.Attachments[j].ContentType_Name.ToString();
                            fileName = fileName.Replace("\t", "");
                            string tempFilepath = tempPath + ToAttachmentFileName(fileName);
                            try
                            {
                                if (m.Attachments[j].Data != null)
                                {
                                    WriteToFile(tempFilepath, m.Attachments[j].Data);
                                }
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    if (m.Attachments[j].DataEncoded != null)
                                    {
                                        WriteToFile(tempFilepath, m.Attachments[j].DataEncoded);
                                    }
                                }
                                catch (Exception ex1) { }
                            }
                            try
                            {
                                listView1.Items.Add(fileName, _iconListManager.AddFileIcon(tempFilepath));
                            }
                            catch (Exception ex) { }
                        }
                    }
                    // The body is chosen in order HTML, then plain text, then the data of the
                    // inner MIME entities. HTML goes to mail.html and the others go to mail.txt,
                    // and mailHtml records whichever was written.
                    if (m.BodyHtml != null)
                    {
                        mailHtml = tempPath + "mail.html";
                        // Every selection reuses the same fixed file name, so the previous
                        // message's body is removed before the new one is written.
                        if (File.Exists(mailHtml))
                        {
                            File.Delete(mailHtml);
                        }
                        // The body is written as UTF-8 through a using block, so the file is
                        // closed before the browser is pointed at it.
                        using (var sw = new StreamWriter(mailHtml, false, Encoding.UTF8))
                        {
                            sw.Write(m.BodyHtml.ToString());
                            sw.Close();
                        }
                    }else if (m.BodyText != null)
                    {
                        mailHtml = tempPath + "mail.txt";
                        if (File.Exists(mailHtml))
                        {
                            File.Delete(mailHtml);
                        }
                        using (var sw = new StreamWriter(mailHtml, false, Encoding.UTF8))
                        {
                            sw.Write(m.BodyText.ToString());
                            sw.Close();
                        }
                    }
                    else
                    {
                        mailHtml = tempPath + "mail.txt";
                        if (File.Exists(mailHtml))
                        {
                            File.Delete(mailHtml);
                        }
                        // With no text body, each inner entity that has Data is passed to
                        // WriteToFile on the same mail.txt path. Whether later entities replace or
                        // follow earlier ones depends on WriteToFile.
                        int innerCount = m.MimeEntities.Length;
                        if (innerCount > 0)
                        {
                            for (int i = 0; i < innerCount; i++)
                            {
                                MimeEntity en = m.MimeEntities[i];
                                if (en.Data != null)
                                {
                                    WriteToFile(mailHtml, en.Data);
                                }
                            }
                        }else
                        {
                            // With no entities, an empty mail.txt is still created, so the browser
                            // navigates to it and no longer shows the previous message.
                            using ( var sw =new StreamWriter(mailHtml, false, Encoding.UTF8))
                            {
                                sw.Write("");
                                sw.Close();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the labels, attachments or body writing is shown with
                    // pd.pd_title as the caption. The navigation below still runs if a body file
                    // exists.
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
                if (mailHtml != "")
                {
                    if (File.Exists(mailHtml))
                    {
                        this.webBrowser1.Url = new Uri(mailHtml);
                    }
                }
            }
        }

        //購入
        private void バイToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_buyurl);
        }

        //ヴァージョン情報
        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_about_url);
        }

        //PSTに指定したフォルダに保存
        private void SaveToPst_Click(object sender, EventArgs e)
        {
            // Without a root node there is nothing to save, so the handler returns without a
            // message.
            if (this.treeViewFolder.Nodes.Count == 0)
            {
                return;
            }
            // Only the nodes under the first root are counted. The message asks the user to select
            // at least one folder.
            if(CountCheckedFolders(this.treeViewFolder.Nodes[0].Nodes) == 0){
                MessageBox.Show("フォルダを１つ以上選択してください。");    
                return;
            }
            // Every property is set before ShowDialog, and Form1_FormClosed runs when this dialog
            // closes.
            SaveDataNew frm = new SaveDataNew();
            frm.Owner = this;
            frm.tempPath = this.tempPath;
            frm.treeView = this.treeViewFolder;
            frm.SoftwareAs = this.activationState;
            frm.SourceOSTPath = this.sourcePstPath;
            frm.FolderList = this.FolderTreeList;
            frm.EMLFileList = this.EMLFileList;
            frm.pd = this.pd;
            frm.subFolder = this.subFolder;
            frm.DestinationStoreName = this.destinationStoreName;
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.FormClosed += new FormClosedEventHandler(Form1_FormClosed);
            frm.ShowDialog();
        }

        //購入
        private void BuyButton_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_buyurl);
        }

        //サポート
        private void SupportMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_support_url);
        }

        /// <summary>
        /// Passes null sender and args to the menu handler, which does not read them.
        /// </summary>
        private void SupportButton_Click(object sender, EventArgs e)
        {
            SupportMenuItem_Click(null, null);
        }

        //フォルダに一括保存
        private void SaveAllToFolder_Click(object sender, EventArgs e)
        {
            // Runs the same checks and dialog as the save command.
            SaveToPst_Click(null, null);
        }

        //作業終了
        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        //ソフト情報
        private void SoftwareInfo_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_about_url);
        }

        //購入
        private void Purchase_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_buyurl);
        }

        //ヘルプ
        private void HelpMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_helpurl);
        }

        //認証
        private void Activation_Click(object sender, EventArgs e)
        {
            // abForm is a local set to null, so a new dialog is created on every click. The main
            // form is disabled while it is open, and the FormClosed handler enables it again.
            ActivationForm abForm = null;
            if (abForm == null)
            {
                this.Enabled = false;
                abForm = new ActivationForm();
                abForm.Owner = this;
                abForm.lc = this.lc;
                abForm.pd = this.pd;
                abForm.StartPosition = FormStartPosition.CenterScreen;
                abForm.FormClosed += (s, args) =>
                {
                    abForm = null;
                    this.Enabled = true;
                };
                abForm.ShowDialog();
            }
            // ShowDialog blocks until the dialog closes, so start_activation runs after the dialog
            // has updated lc.
            start_activation();
        }

        /// <summary>
        /// Each character that is invalid in a file name becomes an underscore, so "a/b?.txt"
        /// becomes "a_b_.txt". "." and ".." become "_" and "__" because they would name
        /// directories.
        /// </summary>
        private static string ToAttachmentFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            if (name == "." || name == "..")
            {
                name = name.Replace('.', '_');
            }
            return name;
        }

        /// <summary>
        /// Counts only checked leaves, recursing into any node that has children; a checked node
        /// with children is not counted itself. For example, a checked folder whose two children
        /// are unchecked gives 0. A null collection gives 0.
        /// </summary>
        private int CountCheckedFolders(TreeNodeCollection tnc)
        {
            int i = 0;
            if (tnc != null)
            {
                foreach (TreeNode node in tnc)
                {
                    if (node.Nodes.Count == 0)
                    {
                        if (node.Checked)
                        {
                            i++;
                        }
                    }
                    else if( node.Nodes.Count > 0)
                    {
                        i = i + CountCheckedFolders(node.Nodes);
                    }
                }
            }
            return i;
        }

        //新規 Offcie accountのデータベースファイル作成
        private void SaveToOffice365_Click(object sender, EventArgs e)
        {
            if (this.treeViewFolder.Nodes.Count == 0)
            {
                return;
            }
            if (CountCheckedFolders(this.treeViewFolder.Nodes[0].Nodes) == 0)
            {
                MessageBox.Show("フォルダを１つ以上選択してください。");
                return;
            }

            // Same setup as SaveToPst_Click, plus Plan taken from lc.Plan, and Form1_FormClosed_1
            // as the closing handler.
            NewOffice365 frm = new NewOffice365();
            frm.Owner = this;
            frm.tempPath = this.tempPath;
            frm.treeView = this.treeViewFolder;
            frm.SoftwareAs = this.activationState;
            frm.SourceOSTPath = this.sourcePstPath;
            frm.FolderList = this.FolderTreeList;
            frm.EMLFileList = this.EMLFileList;
            frm.pd = this.pd;
            frm.Plan = this.lc.Plan;
            frm.subFolder = this.subFolder;
            frm.DestinationStoreName = this.destinationStoreName;
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.FormClosed += new FormClosedEventHandler(Form1_FormClosed_1);
            frm.ShowDialog();
        }

        //作業終了
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Answering No cancels the close; Yes lets it go ahead. Close() from
            // ExitMenuItem_Click also asks this question.
            if (MessageBox.Show("終了してもよろしいでしょうか？", "作業終了", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                //キャンセルされたとき
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Managed components are released only when disposing is true; base.Dispose runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

    }

}
