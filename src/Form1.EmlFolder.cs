/*
 * Loads every .eml or .msg file in one directory into the message list, building the same
 * clsMessageHeader rows as the file-list loader. The directory is given by path, and files are
 * taken from its top level. Progress is counted over all files in the folder, and control updates
 * go through Invoke when treeViewFolder reports InvokeRequired. Each parsed message is held in the
 * containerMime field and on its header, and each header is added to dataListView_messages and to
 * MsgHeader. Errors are handled at three levels: per file with a message box, silently for the
 * loop, and silently for the whole method.
 */
namespace ValleTro
{
    using System;
    using System.IO;
    using System.Management;
    using System.Windows.Forms;
    using Aspose.Email;
    using Aspose.Email.Mapi;
    using LumiSoft.Net.Mime;
    using Microsoft.Exchange.WebServices.Data;

    public partial class Form1 : Form
    {
        private void LoadEmlFolder(string ofile)
        {
            string sender = "";
            string reciver = string.Empty;
            string ccs = string.Empty;
            string bccs = string.Empty;
            string subject = "";
            string recieveddate = string.Empty;
            int iFiles = 0;
            try
            {
                // If the DirectoryInfo constructor throws on an invalid path, the outermost catch
                // ends the method without touching the progress bar or the label.
                DirectoryInfo dirinfo = new DirectoryInfo(ofile);
                try
                {
                    // emlcount counts every file in the folder, whatever its extension. With 3
                    // .eml files and 7 others, the label runs from 1/10 to 10/10. GetFiles without
                    // arguments lists only the top level, not subfolders.
                    int emlcount = dirinfo.GetFiles().Length;
                    // With emlcount up to 99 the Maximum stays 100, so 30 files leave the bar at
                    // 30 percent; with 500 files the Maximum is 500 and the bar ends full.
                    MethodInvoker resetProgressBar = delegate
                    {
                        if (emlcount > 99)
                        {
                            this.progressBar1.Maximum = emlcount;
                            this.progressBar1.Value = 0;
                        }
                        else
                        {
                            this.progressBar1.Maximum = 100;
                            this.progressBar1.Value = 0;
                        }
                    };
                       // Invoke waits for the UI thread to run the delegate, so the captured
                       // iFiles is still the value of the current iteration when it is shown.
                       MethodInvoker showCount = delegate
                       {
                           this.lblNoOfMessages.Text = iFiles + "/" + emlcount;
                           this.progressBar1.Value = iFiles;
                       };
                    // Shows the counter followed by the subject of the file just read.
                    MethodInvoker showSubject = delegate
                    {
                        if (subject != null)
                            this.lblNoOfMessages.Text = "(" + iFiles + "/" + emlcount + "): " + subject + "...";
                    };
                    // treeViewFolder's InvokeRequired is the single test for which thread all
                    // control updates run on. The else branches do the same work directly.
                    if (this.treeViewFolder.InvokeRequired)
                    {
                        this.treeViewFolder.Invoke(resetProgressBar);
                    }
                    else if (emlcount > 99)
                    {
                        this.progressBar1.Maximum = emlcount;
                        this.progressBar1.Value = 0;
                    }
                    else
                    {
                        this.progressBar1.Maximum = 100;
                        this.progressBar1.Value = 0;
                    }
                    foreach (FileInfo filsInfo in dirinfo.GetFiles())
                    {
                        // iFiles rises for every file in the listing, so a header's no is the
                        // file's position in the folder with skipped files included.
                        iFiles++;
                        if (this.treeViewFolder.InvokeRequired)
                        {
                            this.treeViewFolder.Invoke(showCount);
                        }
                        else
                        {

                            this.lblNoOfMessages.Text = iFiles + "/" + emlcount;
                            this.progressBar1.Value = iFiles;
                        }
                        // Extension includes the dot, and ToLower lets .EML or .MSG pass. Other
                        // files only advance the counter.
                        string ext = filsInfo.Extension.ToLower();
                        if ((ext == ".eml") || (ext == ".msg"))
                        {

                            // Cleared for each message so nothing from the previous file carries
                            // over.
                            sender = "";
                            reciver = "";
                            ccs = "";
                            bccs = "";
                            subject = "";
                            recieveddate = "";
                            try
                            {
                                // The full path is parsed into the shared containerMime field. An
                                // unreadable file is reported with its path and skipped by
                                // continue.
                                this.containerMime = Mime.Parse(filsInfo.FullName);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(filsInfo.FullName + ": " + ex.Message, pd.pd_title);
                                continue;
                            }
                            MimeEntity[] mimeEntities = containerMime.MimeEntities;
                            if (mimeEntities != null)
                            {
                                int entitiesLength = mimeEntities.Length;
                                // All entities are scanned, so addresses from nested parts are
                                // appended too, and the last entity with a subject sets the
                                // subject.
                                for (int index = 0; index < entitiesLength; index++)
                                {
                                    if (mimeEntities[index].From != null)
                                    {
                                        try
                                        {
                                            AddressList from = mimeEntities[index].From;
                                            for (int j = 0; j < from.Count; j++)
                                            {
                                                if (from[j] != null)
                                                {
                                                    try
                                                    {
                                                        MailboxAddress a = (MailboxAddress)from[j];
                                                        if (a != null)
                                                            sender = sender + a.MailboxString + ",";
                                                    }
                                                    catch (Exception) {}
                                                }
                                            }
                                        }
                                        catch (Exception) {}
                                    }
                                    // Cc, Bcc and To use the same per-entry pattern as From,
                                    // filling ccs, bccs and reciver.
                                    if (mimeEntities[index].Cc != null)
                                    {
                                        try
                                        {
                                            AddressList cc = mimeEntities[index].Cc;
                                            for (int k = 0; k < cc.Count; k++)
                                            {
                                                if (cc[k] != null)
                                                {
                                                    try
                                                    {
                                                        MailboxAddress a2 = (MailboxAddress)cc[k];
                                                        if (a2 != null)
                                                            ccs = ccs + a2.MailboxString + ",";
                                                    }
                                                    catch (Exception) {}
                                                }                                                
                                            }
                                        }
                                        catch (Exception) {}
                                    }
                                    if (mimeEntities[index].Bcc != null)
                                    {
                                        try
                                        {
                                            AddressList bcc = mimeEntities[index].Bcc;
                                            for (int l = 0; l < bcc.Count; l++)
                                            {
                                                if (bcc[l] != null)
                                                {
                                                    try
                                                    {
                                                        MailboxAddress a3 = (MailboxAddress)bcc[l];
                                                        if (a3 != null)
                                                            bccs = bccs + a3.MailboxString + ",";
                                                    }
                                                    catch (Exception) {}
                                                }
                                            }
                                        }
                                        catch (Exception) {}
                                    }
                                    if (mimeEntities[index].To != null)
                                    {
                                        try
                                        {
                                            AddressList to = mimeEntities[index].To;
                                            for (int m = 0; m < to.Count; m++)
                                            {
                                                if (to[m] != null)
                                                {
                                                    try
                                                    {
                                                        MailboxAddress a4 = (MailboxAddress)to[m];
                                                        if (a4 != null)
                                                            reciver = reciver + a4.MailboxString + ",";
                                                    }
                                                    catch (Exception) {}
                                                }
                                            }
                                        }
                                        catch (Exception) {}
                                    }
                                    if (mimeEntities[index].Subject != null)
                                        subject = mimeEntities[index].Subject;
                                }
                                // Taken from the main entity alone. It stays empty when the
                                // message has no entities.
                                recieveddate = containerMime.MainEntity.Date.ToString();
                            }
                            try
                            {
                                clsMessageHeader obj = new clsMessageHeader();
                                // Att is set as soon as any attachment carries a
                                // Content-Disposition file name, and stays false otherwise,
                                // including when there are no attachments.
                                int iAttachments = containerMime.Attachments.Length;
                                obj.Att = false;
                                for (int i = 0; i < iAttachments; i++)
                                    if (containerMime.Attachments[i].ContentDisposition_FileName != null)
                                        obj.Att = true;
                                // The header gets the folder position, the full file path and the
                                // parsed Mime object next to the extracted text fields.
                                obj.no = iFiles;
                                obj.Date = recieveddate.ToString();
                                obj.From = sender;
                                obj.cPath = filsInfo.FullName;
                                obj.mimedata = containerMime;
                                obj.Subject = subject;
                                obj.szCc = ccs;
                                obj.szBcc = bccs;
                                obj.szTo = reciver;
                                // The row and the progress value are updated together on the list
                                // view's thread.
                                if (this.dataListView_messages.InvokeRequired)
                                {
                                    this.dataListView_messages.Invoke(new MethodInvoker(delegate
                                    {
                                        this.progressBar1.Value = iFiles;
                                        this.dataListView_messages.AddObject(obj);
                                    }));
                                }
                                else
                                {
                                    this.progressBar1.Value = iFiles;
                                    this.dataListView_messages.AddObject(obj);
                                }
                                // The same header object is kept in MsgHeader.
                                MsgHeader.Add(obj);
                                if (this.treeViewFolder.InvokeRequired)
                                {
                                    this.treeViewFolder.Invoke(showSubject);
                                }
                                else if (subject != null)
                                {
                                    this.lblNoOfMessages.Text = "(" + iFiles + "/" + emlcount + "): " + subject + "...";
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors while building the header affect only this file; the loop
                                // goes on with the next one.
                                MessageBox.Show(filsInfo.FullName + ": " + ex.Message, pd.pd_title);
                            }
                        }
                    }
                }
                catch (Exception ) { }
                // Reached after the loop finishes, or after the inner catch stops it early. Off
                // the UI thread the method ResetProgress runs through Invoke; on the UI thread
                // only the bar is zeroed here and the label keeps its last text.
                if (this.treeViewFolder.InvokeRequired)
                {
                    this.treeViewFolder.Invoke(new MethodInvoker(ResetProgress));
                }
                else
                {
                    this.progressBar1.Value = 0;
                }
            }
            catch (Exception ) { }
        }
    }
}
