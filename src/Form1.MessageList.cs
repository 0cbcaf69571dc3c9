/*
 * Loads email messages for a selected tree node into the form's message list, and stores the
 * parsed messages and their header rows on that node. getDir reads from one of three sources. A
 * "folder" node's TreePath can be a directory of .eml files, parsed one by one, or a single
 * mailbox file. Any other node's rootPath can be a mailbox file. A mailbox file is split on lines
 * starting with "From " into numbered .eml files in a temporary importmime folder, and each of
 * those is parsed. Every parsed message is added to allMsgs, and its clsMessageHeader row is added
 * to MsgHeader and to dataListView_messages, with UI updates marshalled through Invoke when called
 * off the UI thread. DeleteDirectory empties the temporary folder before a split, extraxtDate
 * supplies a fallback date from raw text, TreeView_AfterSelect starts a worker for each selection,
 * and TreeData_LoadCompleted runs LoadEmlFileList and then resets the progress UI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Net.Mime;
using System.Reflection;
using LumiSoft.Net;
using LumiSoft.Net.Mime;
using MailMessage = System.Net.Mail.MailMessage;

namespace ValleTro
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Fills allMsgs and MsgHeader from the source that cFolderInfo describes, then assigns
        /// both to the node's MessageList and MessageHeaderList. The type test decides the path. A
        /// "folder" node reads TreePath as a directory or a mailbox file, and any other type reads
        /// rootPath as a mailbox file. Nothing here clears allMsgs or MsgHeader first, so entries
        /// from earlier calls remain unless the caller resets them. An exception not caught inside
        /// reaches the outer catch, which shows its text and skips the assignments to the node.
        /// </summary>
        private void getDir(folder_tree_node cFolderInfo)
        {
            try
            {
                // ToLower makes the test case-insensitive, so "Folder" or "FOLDER" also take this
                // branch. A null type throws here and ends up in the outer catch.
                if (cFolderInfo.type.ToLower() == "folder")
                {
                    // Directory.Exists is false for a path that names a file, so a folder node
                    // backed by a single mailbox file falls through to the File.Exists branch
                    // below. A path that is neither does nothing.
                    if (Directory.Exists(cFolderInfo.TreePath))
                    {
                        DirectoryInfo di = new DirectoryInfo(cFolderInfo.TreePath);
                        // GetFiles without options lists only the top level, so .eml files in
                        // subfolders are not imported. An empty directory skips everything,
                        // including the hand-over to the node at the end of this block.
                        if (di.GetFiles().Count() > 0)
                        {
                            // countfile counts every file, not just .eml ones. It sizes the
                            // progress bar and the "of N" status text, so a directory with 3 .eml
                            // and 2 other files reports "of 5".
                            int countfile = di.GetFiles().Count();
                            if (countfile > 0)
                            {
                                // Controls may only be changed on the thread that created them.
                                // When getDir runs on a background worker, InvokeRequired is true
                                // and the update is marshalled with Invoke, which waits for the UI
                                // thread to finish it.
                                if (this.splitContainer2.InvokeRequired)
                                {
                                    this.splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)delegate {
                                        try
                                        {
                                            // The maximum is one above the file count. Value is
                                            // later set to countj before countj is incremented, so
                                            // it runs from 0 to at most countfile - 1 and never
                                            // leaves the bar's range.
                                            this.progressBar1.Maximum = countfile + 1;
                                            this.lblNoOfMessages.Text = "Import file from " + cFolderInfo.TreePath + " ...";
                                        }
                                        catch (Exception ex)
                                        {  }
                                    });
                                }
                                else
                                {
                                    this.progressBar1.Maximum = countfile + 1;
                                    this.lblNoOfMessages.Text = "Import file from " + cFolderInfo.TreePath + " ...";
                                }

                                if (countfile > 0)
                                {
                                    // countj counts messages parsed and shown so far, and grows
                                    // only after a successful parse, so header numbers run 0, 1, 2
                                    // without gaps even when files fail. counter keeps the fixed
                                    // total for the status text.
                                    int countj = 0;
                                    int counter = countfile;
                                    // GetFiles is read again for the loop, so it lists the
                                    // directory as it is at this moment, not necessarily the set
                                    // that countfile counted.
                                    foreach (FileInfo fi in di.GetFiles())
                                    {
                                        // Only the .eml extension, in any letter case, is
                                        // imported. Other files are skipped without a message but
                                        // still count in counter.
                                        string ex = fi.Extension.ToLower();
                                        if (ex == ".eml")
                                        {
                                            // The cap compares the number already imported, before
                                            // the next parse. Once countj reaches 1001, the next
                                            // .eml file shows the notice and break ends the loop.
                                            // Everything collected so far is still handed to the
                                            // node below.
                                            if (countj > 1000)
                                            {
                                                MessageBox.Show("Product 1000 messages maximum, you must buy full version to complete this process.", pd.pd_title, MessageBoxButtons.OK);
                                                break;
                                            }
                                            // This try covers one file. When Mime.Parse or header
                                            // building throws, a message box names the file and
                                            // the loop carries on with the next file.
                                            try
                                            {
                                                // The parsed object goes into allMsgs before its
                                                // header row exists. The same object is stored on
                                                // the row through mimedata, so both collections
                                                // refer to it.
                                                Mime message = Mime.Parse(fi.FullName);
                                                allMsgs.Add(message);
                                                clsMessageHeader tempheader = new clsMessageHeader();

                                                // These accumulators start empty for each message.
                                                // Each address is appended with a trailing
                                                // semicolon, so two senders give "x;y;" before the
                                                // clean-up below.
                                                string from = "";
                                                string cc = "";
                                                string bcc = "";
                                                string subject = "";
                                                string to = "";
                                                string date1 = "";


                                                // Every entity in MimeEntities is read, not only the
                                                // main one. Address fields therefore gather values
                                                // from all entities that carry them, and subject
                                                // ends as the last non-null Subject met.
                                                if (message.MimeEntities != null)
                                                {
                                                    foreach (MimeEntity mentity in message.MimeEntities)
                                                    {
                                                        if (mentity.From != null)
                                                        {
                                                            // The outer try guards reading the list, and the
                                                            // inner try guards each entry, so one unreadable
                                                            // entry is dropped without losing the rest of the
                                                            // list.
                                                            try
                                                            {
                                                                AddressList p = mentity.From;
                                                                for (int i = 0; i < p.Count; i++)
                                                                {
                                                                    if (p[i] != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            // The explicit cast throws for an entry of any other
                                                                            // Address type. The empty catch then skips only that
                                                                            // entry.
                                                                            MailboxAddress pp = (MailboxAddress)p[i];
                                                                            if (pp != null)
                                                                            {

                                                                                from = from + pp.MailboxString + ";";
                                                                            }
                                                                        }
                                                                        catch (Exception ox)
                                                                        {}
                                                                    }
                                                                }

                                                            }
                                                            catch (Exception ox)
                                                            { }
                                                        }
                                                        // Cc, Bcc and To follow the same pattern as From.
                                                        // Each appends MailboxString plus a semicolon for
                                                        // every readable mailbox entry.
                                                        if (mentity.Cc != null)
                                                        {
                                                            try
                                                            {
                                                                AddressList p = mentity.Cc;
                                                                for (int i = 0; i < p.Count; i++)
                                                                {
                                                                    if (p[i] != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            MailboxAddress pp = (MailboxAddress)p[i];
                                                                            if (pp != null)
                                                                            {
                                                                                cc = cc + pp.MailboxString + ";";
                                                                            }
                                                                        }
                                                                        catch (Exception ox)
                                                                        { }
                                                                    }
                                                                }

                                                            }
                                                            catch (Exception ox)
                                                            { }
                                                        }
                                                        if (mentity.Bcc != null)
                                                        {
                                                            try
                                                            {
                                                                AddressList p = mentity.Bcc;
                                                                for (int i = 0; i < p.Count; i++)
                                                                {
                                                                    if (p[i] != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            MailboxAddress pp = (MailboxAddress)p[i];
                                                                            if (pp != null)
                                                                            {
                                                                                bcc = bcc + pp.MailboxString + ";";
                                                                            }
                                                                        }
                                                                        catch (Exception ox)
                                                                        { }
                                                                    }
                                                                }

                                                            }
                                                            catch (Exception ox)
                                                            { }
                                                        }
                                                        // In this directory branch, To always gets a
                                                        // trailing semicolon, even for a single recipient.
                                                        // The mailbox branches below treat a one-entry list
                                                        // differently.
                                                        if (mentity.To != null)
                                                        {
                                                            try
                                                            {
                                                                AddressList p = mentity.To;
                                                                for (int i = 0; i < p.Count; i++)
                                                                {
                                                                    if (p[i] != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            MailboxAddress pp = (MailboxAddress)p[i];
                                                                            if (pp != null)
                                                                            {
                                                                                to = to + pp.MailboxString + ";";
                                                                            }
                                                                        }
                                                                        catch (Exception ox)
                                                                        { }
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception ox)
                                                            { }
                                                        }

                                                        // A later entity's Subject overwrites an earlier
                                                        // one, so with several entities the last one that
                                                        // has a Subject wins.
                                                        if (mentity.Subject != null)
                                                        {
                                                            subject = mentity.Subject;
                                                        }
                                                    }
                                                    // date1 is set only when MimeEntities is non-null;
                                                    // otherwise Date stays the empty string. Unlike the
                                                    // mailbox branches, this branch shows a default date
                                                    // as is and does not search the raw text for another
                                                    // one.
                                                    date1 = message.MainEntity.Date.ToString();
                                                }
                                                // Att is true when any attachment has a
                                                // Content-Disposition file name. This branch does
                                                // not look at ContentType_Name.
                                                tempheader.Att = false;
                                                for (int a = 0; a < message.Attachments.Length; a++)
                                                {
                                                    if (message.Attachments[a].ContentDisposition_FileName != null)
                                                    {
                                                        tempheader.Att = true;
                                                    }
                                                }

                                                // The clean-up strips angle brackets, the literal
                                                // marker text and every semicolon from the sender.
                                                // For example, "<x>;" ends as "x". With two senders,
                                                // the addresses run together with no separator.
                                                from = from.Replace("<", "");
                                                from = from.Replace("imail-files-collector-", "");
                                                from = from.Replace(">", "");
                                                from = from.Replace(";", "");

                                                // no is the zero-based import position, so the first
                                                // imported file gets 0 however many skipped or
                                                // failed files came before it.
                                                tempheader.no = countj;
                                                tempheader.Date = date1.ToString();
                                                tempheader.From = from;
                                                tempheader.Subject = subject;
                                                tempheader.szTo = to;
                                                tempheader.szCc = cc;
                                                // mimedata ties each list row back to its parsed
                                                // Mime object.
                                                tempheader.mimedata = message;
                                                if (this.dataListView_messages.InvokeRequired)
                                                {
                                                    // Invoke is synchronous, so the delegate reads
                                                    // countj and tempheader before the loop moves on.
                                                    // Each row is added together with its progress step.
                                                    this.dataListView_messages.Invoke((MethodInvoker)delegate {
                                                        this.progressBar1.Value = countj;
                                                        this.dataListView_messages.AddObject(tempheader);
                                                    });
                                                }
                                                else
                                                {
                                                    this.progressBar1.Value = countj;
                                                    this.dataListView_messages.AddObject(tempheader);
                                                }
                                                // MsgHeader receives the same clsMessageHeader
                                                // object that the list view shows.
                                                MsgHeader.Add(tempheader);
                                                // countj rises only after the progress update, so
                                                // the status text below shows the new count. After
                                                // the first file, it reads "[#] 1 of counter".
                                                countj = countj + 1;

                                                if (this.splitContainer2.InvokeRequired)
                                                {
                                                    this.statusStrip1.Invoke((System.Windows.Forms.MethodInvoker)delegate {
                                                        this.label12.Text = "Total Messages: " + countj + " Message(s)";
                                                        this.label12.Refresh();
                                                        // The subject in the status line comes straight from
                                                        // MainEntity, not from the subject variable gathered
                                                        // above.
                                                        this.lblNoOfMessages.Text = "[#] " + countj + " of " + counter + ": " + message.MainEntity.Subject + " ...";
                                                    });
                                                }
                                                else
                                                {
                                                    this.label12.Text = "Total Messages: " + countj + " Message(s)";
                                                    this.label12.Refresh();
                                                    this.lblNoOfMessages.Text = "[#] " + countj + " of " + counter + ": " + message.MainEntity.Subject + " ...";
                                                }
                                            }
                                            catch (Exception ox)
                                            {
                                                // The caption comes from pd.pd_title. The file's
                                                // full path is put before the error text so the
                                                // failing file can be found.
                                                MessageBox.Show(fi.FullName + ": " + ox.Message, pd.pd_title);
                                            }
                                        }
                                    }
                                }
                            }

                            // The node gets allMsgs and MsgHeader only in this branch, after the
                            // loop. This also happens when the loop stopped at the cap.
                            cFolderInfo.MessageList = allMsgs;
                            cFolderInfo.MessageHeaderList = MsgHeader;
                        }
                    }
                    else if (File.Exists(cFolderInfo.TreePath))
                    {

                        string line;

                        // The using block closes the reader on every exit: normal end, break at
                        // the cap, or an exception from Mime.Parse.
                        StreamReader file = File.OpenText(cFolderInfo.TreePath);
                        using (file)
                        {
                            line = null;
                            // issubject stays true only until the first line is appended. This
                            // stops a leading "From " line from flushing an empty chunk, so that
                            // line becomes the first line of the first message.
                            bool issubject = true;
                            // Each split message is written to an importmime folder under the
                            // system temp path, and Mime.Parse reads it from there.
                            // DeleteDirectory empties the folder first so no files from an earlier
                            // split remain, and CreateDirectory does nothing if the folder still
                            // exists.
                            string szpatt_o = System.IO.Path.GetTempPath() + "\\importmime\\";
                            if (Directory.Exists(szpatt_o))
                            {
                                DeleteDirectory(szpatt_o);
                            }
                            Directory.CreateDirectory(szpatt_o);
                            // classbuilder gathers the lines of the current message. classindex
                            // numbers the messages flushed and is also the cap counter.
                            StringBuilder classbuilder = new StringBuilder();
                            int classindex = 0;
                            clsMessageHeader tempheader = null;
                            while (!file.EndOfStream)
                            {

                                // ReadLine drops the line ending and AppendLine adds
                                // Environment.NewLine, so each chunk is rebuilt with the platform
                                // line ending whatever the file used.
                                line = file.ReadLine();
                                // When the last line is ordinary text, it is appended first so the
                                // flush below includes it. The continue after the flush keeps it
                                // from being appended a second time.
                                if (file.EndOfStream && !line.StartsWith("From "))
                                {
                                    classbuilder.AppendLine(line);
                                }

                                // A chunk is flushed when a new "From " line arrives or the stream
                                // ends. The flush ends with continue, so the "From " line that
                                // triggered it is not appended. Every chunk after the first
                                // therefore starts with the line that follows its separator.
                                if (line.StartsWith("From ") || file.EndOfStream)
                                {
                                    // With issubject still true, nothing has been gathered yet. In
                                    // a one-line file, that line is appended twice but never
                                    // flushed, because the loop ends, so no message is imported.
                                    if (!issubject)
                                    {
                                        // The cap compares the number of chunks already flushed.
                                        // With classindex at 1001, the next chunk shows the notice
                                        // and break leaves the loop without writing or parsing it.
                                        if (classindex > 1000)
                                        {
                                            MessageBox.Show("Product 1000 messages maximum, you must buy full version to complete this process.", pd.pd_title, MessageBoxButtons.OK);
                                            break;
                                        }
                                        string szcontent = classbuilder.ToString();

                                        // The index is zero-padded to six digits, so classindex 42
                                        // becomes 000042.eml and the files sort in mailbox order.
                                        String szindex = classindex.ToString("000000");
                                        String szfilename = szpatt_o + szindex + ".eml";
                                        // WriteAllText uses UTF-8 and replaces any file of the
                                        // same name.
                                        System.IO.File.WriteAllText(szfilename, szcontent);

                                        // The accumulators are reset for each chunk, so addresses
                                        // never carry over from the previous message.
                                        string from = "";
                                        string cc = "";
                                        string bcc = "";
                                        string subject = "";
                                        string to = "";
                                        string date1 = "";

                                        // No try surrounds this parse. A chunk that Mime.Parse
                                        // rejects goes to the outer catch, which ends the whole
                                        // import and skips the hand-over to the node, while rows
                                        // already added stay in the list view and MsgHeader.
                                        Mime message = Mime.Parse(szfilename);
                                        allMsgs.Add(message);
                                        // tempheader is declared outside the loop, but a new
                                        // object is created for each chunk, so rows never share
                                        // one header.
                                        tempheader = new clsMessageHeader();

                                        if (message.MimeEntities != null)
                                        {
                                            foreach (MimeEntity mentity in message.MimeEntities)
                                            {
                                                if (mentity.From != null)
                                                {
                                                    try
                                                    {
                                                        AddressList p = mentity.From;
                                                        for (int i = 0; i < p.Count; i++)
                                                        {
                                                            if (p[i] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress pp = (MailboxAddress)p[i];
                                                                    if (pp != null)
                                                                    {

                                                                        from = from + pp.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch (Exception ox)
                                                                { }
                                                            }
                                                        }

                                                    }
                                                    catch (Exception ox)
                                                    { }
                                                }
                                                if (mentity.Cc != null)
                                                {
                                                    try
                                                    {
                                                        AddressList p = mentity.Cc;
                                                        for (int i = 0; i < p.Count; i++)
                                                        {
                                                            if (p[i] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress pp = (MailboxAddress)p[i];
                                                                    if (pp != null)
                                                                    {
                                                                        cc = cc + pp.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch (Exception ox)
                                                                { }
                                                            }
                                                        }

                                                    }
                                                    catch (Exception ox)
                                                    { }
                                                }
                                                if (mentity.Bcc != null)
                                                {
                                                    try
                                                    {
                                                        AddressList p = mentity.Bcc;
                                                        for (int i = 0; i < p.Count; i++)
                                                        {
                                                            if (p[i] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress pp = (MailboxAddress)p[i];
                                                                    if (pp != null)
                                                                    {
                                                                        bcc = bcc + pp.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch (Exception ox)
                                                                { }
                                                            }
                                                        }

                                                    }
                                                    catch (Exception ox)
                                                    { }
                                                }
                                                if (mentity.To != null)
                                                {
                                                    try
                                                    {
                                                        AddressList p = mentity.To;
                                                        for (int i = 0; i < p.Count; i++)
                                                        {
                                                            if (p[i] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress pp = (MailboxAddress)p[i];
                                                                    if (pp != null)
                                                                    {
                                                                        // The literal marker text is removed from each To
                                                                        // address before it is stored.
                                                                        string temp = pp.MailboxString;
                                                                        temp =  temp.Replace("imail-files-collector-", "");
                                                                        // A To list with one entry replaces to outright and
                                                                        // adds no semicolon. Lists of two or more append
                                                                        // "x;" per entry. So one recipient gives "x", two
                                                                        // give "x;y;", and a later entity with a single To
                                                                        // overwrites anything gathered before.
                                                                        if (p.Count == 1)
                                                                        {
                                                                            to = temp;
                                                                        }
                                                                        else
                                                                        {
                                                                            to = to + temp + ";";
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception ox)
                                                                { }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ox)
                                                    { }
                                                }

                                                if (mentity.Subject != null)
                                                {
                                                    subject = mentity.Subject;
                                                }
                                            }
                                            // A message with no readable Date header gives
                                            // DateTime's default value. Comparing the string forms
                                            // detects that exactly, since both sides are formatted
                                            // the same way.
                                            date1 = message.MainEntity.Date.ToString();
                                            DateTime myDefaultDate = default(DateTime);
                                            if (date1.ToString() == myDefaultDate.ToString())
                                            {
                                                // The fallback looks for a timestamp anywhere in the
                                                // raw chunk text. When none parses, extraxtDate
                                                // returns the current time.
                                                date1 = extraxtDate(szcontent).ToString();
                                            }
                                        }
                                        tempheader.Att = false;
                                        for (int a = 0; a < message.Attachments.Length; a++)
                                        {
                                            // Here an attachment counts when it has either a
                                            // Content-Disposition file name or a Content-Type name
                                            // parameter, so more parts set Att than in the
                                            // directory branch.
                                            if (message.Attachments[a].ContentDisposition_FileName != null || message.Attachments[a].ContentType_Name != null)
                                            {
                                                tempheader.Att = true;
                                            }
                                        }

                                        from = from.Replace("<", "");
                                        from = from.Replace("imail-files-collector-", "");
                                        from = from.Replace(">", "");
                                        from = from.Replace(";", "");

                                        // no equals the chunk's position in the mailbox file,
                                        // matching the six-digit part of its temporary file name.
                                        tempheader.no = classindex;
                                        tempheader.Date = date1.ToString();
                                        tempheader.From = from;
                                        tempheader.Subject = subject;
                                        tempheader.szTo = to;
                                        tempheader.szCc = cc;
                                        tempheader.mimedata = message;
                                        if (this.dataListView_messages.InvokeRequired)
                                        {
                                            this.dataListView_messages.Invoke((MethodInvoker)delegate {
                                                this.dataListView_messages.AddObject(tempheader);
                                                // The label shows classindex + 1 because classindex
                                                // is incremented only after this update. The first
                                                // message therefore reads "Total Messages: 1".
                                                this.label12.Text = "Total Messages: " + (classindex + 1).ToString() + " Message(s)";
                                                this.label12.Refresh();
                                            });
                                        }
                                        else
                                        {
                                            this.dataListView_messages.AddObject(tempheader);
                                            this.label12.Text = "Total Messages: " + (classindex + 1).ToString() + " Message(s)";
                                            this.label12.Refresh();
                                        }
                                        MsgHeader.Add(tempheader);
                                        // The builder is cleared rather than replaced. The
                                        // continue then skips the append below, which drops the
                                        // separator line as described above.
                                        classbuilder.Remove(0, classbuilder.Length);
                                        classindex++;
                                        continue;
                                    }
                                }
                            
                            
                                classbuilder.AppendLine(line);
                                issubject = false;
                            }
                        }
                        // This runs after the loop ends normally or breaks at the cap. An
                        // exception inside the loop skips it.
                        cFolderInfo.MessageList = allMsgs;
                        cFolderInfo.MessageHeaderList = MsgHeader;
                    }
                }
                else if (File.Exists(cFolderInfo.rootPath))
                {

                        string line;

                        // This uses the same splitting as the TreePath branch and the same
                        // importmime folder, so this split also empties files left by an earlier
                        // one.
                        StreamReader file = File.OpenText(cFolderInfo.rootPath);
                        using (file)
                        {
                            line = null;
                            bool issubject = true;
                            string szpatt_o = System.IO.Path.GetTempPath() + "\\importmime\\";
                            if (Directory.Exists(szpatt_o))
                            {
                                DeleteDirectory(szpatt_o);
                            }
                            Directory.CreateDirectory(szpatt_o);
                            StringBuilder classbuilder = new StringBuilder();
                            int classindex = 0;
                            clsMessageHeader tempheader = null;
                            while (!file.EndOfStream)
                            {

                                line = file.ReadLine();
                                // As above, a final ordinary line is appended before the
                                // end-of-stream flush and is not appended again after it.
                                if (file.EndOfStream && !line.StartsWith("From "))
                                {
                                    classbuilder.AppendLine(line);
                                }

                                if (line.StartsWith("From ") || file.EndOfStream)
                                {
                                    if (!issubject)
                                    {
                                        // szcontent is built before the cap check here, and it
                                        // goes unused when the cap stops the loop. The outcome is
                                        // the same as in the TreePath branch.
                                        string szcontent = classbuilder.ToString();
                                        if (classindex > 1000)
                                        {
                                            MessageBox.Show("Product 1000 messages maximum, you must buy full version to complete this process.", pd.pd_title, MessageBoxButtons.OK);
                                            break;
                                        }

                                        String szindex = classindex.ToString("000000");
                                        String szfilename = szpatt_o + szindex + ".eml";
                                        System.IO.File.WriteAllText(szfilename, szcontent);

                                        string from = "";
                                        string cc = "";
                                        string bcc = "";
                                        string subject = "";
                                        string to = "";
                                        string date1 = "";

                                        // This parse is not wrapped in its own try either. One
                                        // rejected chunk ends the whole rootPath import through
                                        // the outer catch.
                                        Mime message = Mime.Parse(szfilename);
                                        allMsgs.Add(message);
                                        tempheader = new clsMessageHeader();

                                        if (message.MimeEntities != null)
                                        {
                                            foreach (MimeEntity mentity in message.MimeEntities)
                                            {
                                                if (mentity.From != null)
                                                {
                                                    try
                                                    {
                                                        AddressList p = mentity.From;
                                                        for (int i = 0; i < p.Count; i++)
                                                        {
                                                            if (p[i] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress pp = (MailboxAddress)p[i];
                                                                    if (pp != null)
                                                                    {

                                                                        from = from + pp.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch (Exception ox)
                                                                { }
                                                            }
                                                        }

                                                    }
                                                    catch (Exception ox)
                                                    { }
                                                }
                                                if (mentity.Cc != null)
                                                {
                                                    try
                                                    {
                                                        AddressList p = mentity.Cc;
                                                        for (int i = 0; i < p.Count; i++)
                                                        {
                                                            if (p[i] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress pp = (MailboxAddress)p[i];
                                                                    if (pp != null)
                                                                    {
                                                                        cc = cc + pp.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch (Exception ox)
                                                                { }
                                                            }
                                                        }

                                                    }
                                                    catch (Exception ox)
                                                    { }
                                                }
                                                if (mentity.Bcc != null)
                                                {
                                                    try
                                                    {
                                                        AddressList p = mentity.Bcc;
                                                        for (int i = 0; i < p.Count; i++)
                                                        {
                                                            if (p[i] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress pp = (MailboxAddress)p[i];
                                                                    if (pp != null)
                                                                    {
                                                                        bcc = bcc + pp.MailboxString + ";";
                                                                    }
                                                                }
                                                                catch (Exception ox)
                                                                { }
                                                            }
                                                        }

                                                    }
                                                    catch (Exception ox)
                                                    { }
                                                }
                                                if (mentity.To != null)
                                                {
                                                    try
                                                    {
                                                        AddressList p = mentity.To;
                                                        for (int i = 0; i < p.Count; i++)
                                                        {
                                                            if (p[i] != null)
                                                            {
                                                                try
                                                                {
                                                                    MailboxAddress pp = (MailboxAddress)p[i];
                                                                    if (pp != null)
                                                                    {
                                                                        string temp = pp.MailboxString;
                                                                        temp = temp.Replace("imail-files-collector-", "");
                                                                        // A single-entry To list sets to without a
                                                                        // semicolon, and longer lists append each address
                                                                        // with one, as in the TreePath branch.
                                                                        if (p.Count == 1)
                                                                        {
                                                                            to = temp;
                                                                        }
                                                                        else
                                                                        {
                                                                            to = to + temp + ";";
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception ox)
                                                                { }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ox)
                                                    { }
                                                }

                                                if (mentity.Subject != null)
                                                {
                                                    subject = mentity.Subject;
                                                }

                                            }
                                            date1 = message.MainEntity.Date.ToString();
                                            DateTime myDefaultDate = default(DateTime);
                                            // When Date is DateTime's default, the date is taken
                                            // from the raw chunk text, or it becomes the import
                                            // time if none is found.
                                            if (date1.ToString() == myDefaultDate.ToString())
                                            {
                                                date1 = extraxtDate(szcontent).ToString();
                                            }
                                        }
                                            tempheader.Att = false;
                                            for (int a = 0; a < message.Attachments.Length; a++)
                                            {
                                                // Either a disposition file name or a content-type
                                                // name marks the row as having an attachment.
                                                if (message.Attachments[a].ContentDisposition_FileName != null || message.Attachments[a].ContentType_Name != null)
                                                {
                                                    tempheader.Att = true;
                                                }
                                            }

                                        from = from.Replace("<", "");
                                        from = from.Replace("imail-files-collector-", "");
                                        from = from.Replace(">", "");
                                        from = from.Replace(";", "");


                                        // The row is numbered by chunk position, so a chunk that
                                        // fails to parse stops numbering along with the whole
                                        // import.
                                        tempheader.no = classindex;
                                            tempheader.Date = date1.ToString();
                                            tempheader.From = from;
                                            tempheader.Subject = subject;
                                            tempheader.szTo = to;
                                            tempheader.szCc = cc;
                                            tempheader.mimedata = message;
                                            if (this.dataListView_messages.InvokeRequired)
                                            {
                                                this.dataListView_messages.Invoke((MethodInvoker)delegate {
                                                    this.dataListView_messages.AddObject(tempheader);
                                                    this.label12.Text = "Total Messages: " + (classindex + 1).ToString() + " Message(s)";
                                                    this.label12.Refresh();
                                                });
                                            }
                                            else
                                            {
                                                this.dataListView_messages.AddObject(tempheader);
                                                this.label12.Text = "Total Messages: " + (classindex + 1).ToString() + " Message(s)";
                                                this.label12.Refresh();
                                            }
                                            // The header object added to the list view is the same
                                            // one added to MsgHeader.
                                            MsgHeader.Add(tempheader);
                                            classbuilder.Remove(0, classbuilder.Length);
                                            classindex++;
                                            continue;
                                    }

                                }
                            
                                classbuilder.AppendLine(line);
                                issubject = false;
                            }
                        }
                        // The node is assigned only after the rootPath loop completes or stops at
                        // the cap.
                        cFolderInfo.MessageList = allMsgs;
                        cFolderInfo.MessageHeaderList = MsgHeader;
                    }
                }
            catch (Exception ex)
            {
                // This catch sits outside every using block, so any open mailbox reader is already
                // closed when it runs. The box shows only the exception text, without the usual
                // caption.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Empties target_dir recursively but leaves target_dir itself in place. Each subdirectory
        /// is emptied by the recursive call and then removed. One try wraps everything, so the
        /// first file or folder that cannot be deleted silently stops the rest. A missing
        /// target_dir makes GetFiles throw, which is also swallowed.
        /// </summary>
        private void DeleteDirectory(string target_dir)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(target_dir);
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo dir in di.GetDirectories())
                {
                    DeleteDirectory(dir.FullName);
                    // Delete without the recursive flag only succeeds on an empty directory, which
                    // is why the recursive call runs first.
                    dir.Delete();
                }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Returns the first timestamp in szcontent shaped as two one- or two-digit numbers and a
        /// four-digit year separated by slashes, a time with seconds, and a two-letter suffix such
        /// as AM or PM. DateTime.TryParse reads it with the current culture, so whether the first
        /// number is taken as month or day depends on the machine. When nothing matches or the
        /// match does not parse, the current time is returned, so the message shows its import
        /// time.
        /// </summary>
        DateTime extraxtDate(string szcontent)
        {
            string  patternmatch = @"\d{1,2}/\d{1,2}/\d{4} \d{1,2}:\d{2}:\d{2} [a-zA-Z]{2}";
            var v = Regex.Match(szcontent, patternmatch, RegexOptions.IgnoreCase);
            if (v.Success)
            {
                string szdatevalue = v.Value.ToString();
                DateTime out_time;
                // A match that is not a real date under the current culture fails TryParse and
                // also falls back to the current time.
                if(DateTime.TryParse(szdatevalue, out out_time))
                {
                    return out_time;
                }
                else
                {
                    return DateTime.Now;
                }
            }
            else
            {
                return DateTime.Now;
            }
        }
        /// <summary>
        /// Disables the folder tree, runs LoadEmlFileList, and then resets the progress bar,
        /// expands every node and hides the status label. The DoWorkEventArgs signature lets it run
        /// as a BackgroundWorker DoWork handler, so each UI step checks InvokeRequired to work from
        /// either a worker thread or the UI thread.
        /// </summary>
        void TreeData_LoadCompleted(object sender, DoWorkEventArgs e)
        {
            if(treeViewFolder.InvokeRequired)
            {
                treeViewFolder.Invoke((MethodInvoker)delegate {
                    treeViewFolder.Enabled = false;
                });
            }
            else
            {
                treeViewFolder.Enabled = false;
            }
            // LoadEmlFileList runs on the calling thread between the two UI blocks, so the tree
            // stays disabled for its whole run. This method does not enable the tree again.
            LoadEmlFileList();

            if(treeViewFolder.InvokeRequired)
            {
                treeViewFolder.Invoke((MethodInvoker)delegate {
                    this.progressBar1.Value = 0;
                    treeViewFolder.ExpandAll();
                    this.lblNoOfMessages.Visible = false;     
                });
            }
            else
            {
                this.progressBar1.Value = 0;
                treeViewFolder.ExpandAll();
                this.lblNoOfMessages.Visible = false;
            }
            // Invoke above is synchronous, so the READY box appears only after the progress reset,
            // tree expansion and label change have finished.
            MessageBox.Show("READY!",pd.pd_title);
        }
        /// <summary>
        /// Stores the selected node's FullPath in selectedNodePath and clears textValue4 before
        /// starting a new BackgroundWorker that runs FolderWorker_DoWork. Both fields are set
        /// before RunWorkerAsync, so the worker sees the new selection. Each selection creates its
        /// own worker, and nothing here waits for or cancels an earlier one. With no selected node,
        /// FullPath throws and the catch shows the message.
        /// </summary>
        void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeNode node = treeViewFolder.SelectedNode;
                textValue4 = "";
                selectedNodePath = node.FullPath;
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(FolderWorker_DoWork);
                worker.RunWorkerAsync();
            }
            catch(Exception etw)
            {
                System.Windows.Forms.MessageBox.Show(etw.Message.ToString(), pd.pd_title);
            }
        }
        /// <summary>
        /// Writes lpBytes to szfile and returns true on success. FileMode.Create makes a new file
        /// or truncates an existing one. Any exception, such as a null lpBytes or a path whose
        /// folder does not exist, is written to the console and becomes false, so callers learn
        /// only whether the write succeeded.
        /// </summary>
        private bool WriteToFile(string szfile, byte[] lpBytes)
        {
            try
            {
                FileStream fileObj = new FileStream(szfile, FileMode.Create, FileAccess.Write);
                fileObj.Write(lpBytes, 0, lpBytes.Length);
                fileObj.Close();
                return true;
            }
            catch (Exception exe)
            {
                System.Console.WriteLine("Exception : {0}", exe.ToString());
            }
            return false;
        }
        /// <summary>
        /// Creates a new MarkupConverter1 on every call and returns its ConvertRtfToHtml result
        /// unchanged. There is no try here, so any exception from the conversion reaches the
        /// caller.
        /// </summary>
        private string RtfContentToHTML(string rtfSource)
        {
            MarkupConverter.MarkupConverter1 src = new MarkupConverter.MarkupConverter1();
            return src.ConvertRtfToHtml(rtfSource);
        }
    }
}
