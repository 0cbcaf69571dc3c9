/*
 * Runs a dialog that converts mail picked in a checkbox folder tree into one of two outputs: a
 * single Unicode PST store, or one EML, EMLX, MSG or HTML file per message under a timestamped
 * output folder. The caller sets FolderList, pd and SoftwareAs before the form loads. On load, a
 * BackgroundWorker builds the tree from FolderList, and the Convert button starts a second worker
 * that runs LoadData. LoadData walks FolderList and keeps only the entries whose tree node is
 * still checked. For each kept entry it reads either the .eml/.emlx files of a directory or an
 * mbox-style text file split on lines starting with "From ". stop_flag is raised by Cancel or by
 * closing the form, and LoadData checks it between items to end the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mime;
using Aspose.Email.Mapi;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Aspose.Email.Mime.Enum;
using LumiSoft.Net.Mime;

namespace ValleTro
{
    public partial class SaveData : Form
    {
        /// <summary>
        /// Output format key set by the radio buttons and tested by LoadData against "PST", "MSG",
        /// "MBOX", "HTML", "Text", "EMLX1" and "EML". It starts as "PST" to match the radio button
        /// checked in the designer, and SaveData_Load sets it to "PST" again.
        /// </summary>
        String OutPutType = "PST";
        /// <summary>
        /// Export root built by button3_Click, always ending in a backslash. It stays null until a
        /// folder is browsed, and OnClickCancelButton will not start a conversion while it is null
        /// or empty.
        /// </summary>
        String OutPutPath;
        Mime eml_mime;
        Thread backgroundThread;
        ThreadStart backgroundThreadStart;
        PersonalStorage pstFile;
        /// <summary>
        /// Destination store opened by CreatePST. AddFolder and initFolder walk down from its
        /// RootFolder, and ReleaseStore disposes it at the end of a run.
        /// </summary>
        PersonalStorage pstDestFile;
        /// <summary>
        /// PST folder that receives messages. initFolder sets it to the folder resolved for the
        /// current FolderList entry, so every AddMessage call in LoadData writes into that folder
        /// until the next entry changes it.
        /// </summary>
        FolderInfo rootFolder;
        String selectedFolder = "";
        /// <summary>
        /// Cancellation signal: 0 while converting, 1 once Cancel is confirmed or the form is
        /// closing. LoadData checks it before each FolderList entry, each file and each line it
        /// reads, so the message being converted finishes before the run stops.
        /// </summary>
        int stop_flag = 0;
        String MailAddress;
        String ADAccount;
        int pst_total;
        int pst_cnt;
        String log_text;
        StreamWriter sw;
        /// <summary>
        /// Drag state for moving the form with the mouse. m_drag is true between button down and
        /// button up, and m_PointInit holds the press position relative to the pressed control.
        /// </summary>
        bool m_drag = false;
        Point m_PointDrag;
        Point m_PointInit = new System.Drawing.Point(0, 0);
        /// <summary>
        /// Every node LoadFolderTree adds to folderTreeView, in creation order. CheckNodePath
        /// searches this list by FullPath to find out whether an entry was left checked.
        /// </summary>
        List<TreeNode> FilterTreeNodeList = new List<TreeNode>();
        /// <summary>
        /// Set by the caller. When it is anything other than "1", each folder or mailbox file is
        /// capped (30 files, or 31 messages) and a confirmation is shown before converting.
        /// </summary>
        public String SoftwareAs { get; set; }
        /// <summary>
        /// Store display name and name of the subfolder that holds Container.pst. LoadData
        /// overwrites it with "outlook_data" at the start of every run.
        /// </summary>
        public String DestinationStoreName { get; set; }
        public String SourceOSTPath { get; set; }
        /// <summary>
        /// Entries to convert, supplied by the caller before the form loads. Entries of type
        /// "DIRECTORY" point at TreePath, which is either a folder of .eml/.emlx files or a single
        /// mbox-style file. Entries of any other type read the file at rootPath. LoadFolderTree
        /// strips rootPath from TreePath to place each entry in the tree.
        /// </summary>
        public List<folder_tree_node> FolderList { get; set; }
        public List<String> EMLFileList { get; set; }
        /// <summary>
        /// Supplies pd_title, the caption for the confirmation, completion and error boxes that
        /// pass a caption.
        /// </summary>
        public Product pd { get; set; }
        public Boolean subFolder { get; set; }
        public System.Windows.Forms.TreeView treeView { get; set; }
        public String tempPath { get; set; }

        public SaveData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts a drag. It records where the button went down, in the sender's client
        /// coordinates, so MouseMoveEvent can keep that point under the cursor.
        /// </summary>
        private void MouseDownEvent(object sender, MouseEventArgs e)
        {
            m_drag = true;
            m_PointInit = new System.Drawing.Point(e.X, e.Y);
        }

        private void MouseUpEvent(object sender, MouseEventArgs e)
        {
            m_drag = false;
        }

        /// <summary>
        /// While dragging, moves the form by subtracting the recorded press offset from the
        /// cursor's screen position. Example: pressed at (40, 10) with the cursor now at screen
        /// point (500, 300), the form's Location becomes (460, 290).
        /// </summary>
        private void MouseMoveEvent(object sender, MouseEventArgs e)
        {
            if (m_drag == true)
            {
                System.Drawing.Point PointTemp = PointToScreen(e.Location);
                Location = new System.Drawing.Point(PointTemp.X - m_PointInit.X, PointTemp.Y - m_PointInit.Y);
            }
        }

        /// <summary>
        /// Reports whether a COM class is registered for the fixed ProgID. If the plain ProgID is
        /// unknown, it reads the subkey names under a per-user registry key, takes the highest
        /// numeric one and retries with that number appended. Example: subkeys "14.0", "16.0" and
        /// "Common" parse to 14, 16 and 0, so the retry uses the ProgID followed by ".16". A
        /// missing key or any exception leaves the result false.
        /// </summary>
        private bool IsOutlookInstalled()
        {
            Type officeType = null;
            try
            {
                officeType = Type.GetTypeFromProgID("Outlook.Application");
                if (officeType == null)
                {
                    Microsoft.Win32.RegistryKey regKey = null;
                    try
                    {
                        regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office");
                        if (regKey != null)
                        {
                            double maxValue = 0;
                            double currentValue = 0;
                            String[] regVersions = regKey.GetSubKeyNames();
                            for (int i = 0; i < regVersions.Length; i++)
                            {
                                // Parses with the invariant culture so "16.0" reads the same
                                // whatever the UI culture. TryParse writes 0 when parsing fails,
                                // so non-numeric subkey names never raise the maximum.
                                double.TryParse(regVersions[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out currentValue);
                                if (currentValue > maxValue)
                                {
                                    maxValue = currentValue;
                                }
                            }
                            regKey.Close();
                            // A maximum of 0 means no numeric subkey was found, so no versioned
                            // ProgID is tried and the result stays false.
                            if (maxValue != 0)
                            {
                                officeType = Type.GetTypeFromProgID("Outlook.Application" + "." + maxValue.ToString().Replace(".", "."), false);
                            }
                        }
                    }
                    catch
                    {
                        if (regKey != null)
                        {
                            regKey.Close();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
            return officeType != null;
        }

        /// <summary>
        /// Handler of the button labelled Convert. While its text is "Convert", it checks that an
        /// output folder was chosen, asks for confirmation unless SoftwareAs is "1", and starts
        /// LoadData on a BackgroundWorker so the UI thread stays responsive. With any other text it
        /// closes the form. stop_flag is cleared first so the new run is not stopped by an earlier
        /// value.
        /// </summary>
        private void OnClickCancelButton(object sender, System.EventArgs e)
        {
            try
            {
                stop_flag = 0;
                if (Cancel_button.Text == "Convert")
                {

                    try
                    {
                        if (string.IsNullOrEmpty(OutPutPath))
                        {

                            MessageBox.Show("Please select a predefined file location for the new pst file", pd.pd_title);
                        }
                        else
                        {
                            DialogResult dr;

                            // The warning matters because every mailbox-file conversion empties
                            // and recreates the eml_tmp folder under the system temp path.
                            // Answering No returns without starting anything.
                            if (SoftwareAs != "1")
                            {
                                dr = MessageBox.Show("The temp folder will be deleted and recreated once the conversion is successful, do not save emails there as they will be deleted.\r\nContinue?", pd.pd_title, MessageBoxButtons.YesNo);
                                if (dr == DialogResult.No)
                                {
                                    return;
                                }
                            }

                            // The worker runs LoadData off the UI thread. LoadData therefore
                            // checks InvokeRequired and marshals its control updates through
                            // Invoke.
                            BackgroundWorker bw = new BackgroundWorker();
                            bw.DoWork += new DoWorkEventHandler(LoadData);
                            bw.RunWorkerAsync();
                        }
                    }
                    catch (System.Exception ex)
                    {
                    }
                }
                else
                {
                    this.Close();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, pd.pd_title);
            }
        }

        /// <summary>
        /// Maps a FolderList path back to its tree node. The first node in FilterTreeNodeList whose
        /// FullPath equals str decides the result by its Checked state, and a path with no matching
        /// node returns false, so LoadData skips that entry. FullPath joins node texts with the
        /// TreeView's default backslash separator, which is why it can equal an entry's TreePath.
        /// </summary>
        private Boolean CheckNodePath(String str)
        {
            Boolean rtn = false;
            foreach (TreeNode node in FilterTreeNodeList)
            {
                if (node.FullPath == str)
                {
                    if (node.Checked)
                    {
                        rtn = true;
                        break;
                    }
                    else
                    {
                        rtn = false;
                        break;
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Sets every descendant of treeNode to nodeChecked, depth first, and visits the whole
        /// subtree. Each assignment to Checked raises AfterCheck again for that child.
        /// </summary>
        private bool checkAllChildNodes (TreeNode treeNode, bool nodeChecked) {
            if ( treeNode.Nodes.Count  == 0) {
                return false;

            }
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (checkAllChildNodes(node, nodeChecked))
                    return true;
            }
            return false;
    
        }
        /// <summary>
        /// Copies a check or uncheck on a node to all of its descendants. Unchecking a folder
        /// therefore also unchecks its subfolders, and CheckNodePath then skips them in LoadData.
        /// BeginUpdate and EndUpdate suspend repainting around the change. The Invoke calls run
        /// directly, because this handler is already on the UI thread that owns the tree.
        /// </summary>
        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            folderTreeView.Invoke(new MethodInvoker(delegate { folderTreeView.BeginUpdate(); }));
            if (e.Node.Checked)
            {
                checkAllChildNodes(e.Node,true);
            }
            else
            {
               checkAllChildNodes(e.Node, false);
            }
            folderTreeView.Invoke(new MethodInvoker(delegate { folderTreeView.EndUpdate(); }));
        }

        /// <summary>
        /// Empties a directory but keeps the directory itself. It deletes the files first, then
        /// empties each subdirectory recursively and deletes it. An exception ends the pass at that
        /// level silently, so some entries may remain. LoadData calls CreateDirectory afterwards,
        /// which does nothing if the folder is still there.
        /// </summary>
        private void DeleteDirectory(string dirInfo)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(dirInfo);
                foreach (System.IO.FileInfo fi in dir.GetFiles())
                {
                    fi.Delete();
                }

                foreach (System.IO.DirectoryInfo di in dir.GetDirectories())
                {
                    DeleteDirectory(di.FullName);
                    di.Delete();
                }
            }
            catch (System.Exception e)
            {
            }
        }

        /// <summary>
        /// Conversion worker run by a BackgroundWorker. It disables the Convert button and the
        /// tree, shows the spinner panel, then walks FolderList in order. In PST mode it creates
        /// one store file through getPSTPath and CreatePST and adds each message to rootFolder. In
        /// the export modes it creates a folder per entry under OutPutPath and saves each message
        /// as its own file. At the end it restores the controls and shows a completion box, unless
        /// stop_flag was raised, in which case it only releases the store.
        /// </summary>
        public void LoadData(Object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Fixed store name for every run. getPSTPath uses it as the folder that holds
            // Container.pst, and CreatePST uses it as the store's display name.
            DestinationStoreName = "outlook_data";
            try
            {
                if (Cancel_button.InvokeRequired)
                {
                    Cancel_button.Invoke(new MethodInvoker(delegate
                     {
                         Cancel_button.Enabled = false;
                         folderTreeView.Enabled = false;
                         process_panel.Visible = true;
                         loadingCircle1.Active = true;
                     }));
                }
                else
                {
                    Cancel_button.Enabled = false;
                    folderTreeView.Enabled = false;
                    process_panel.Visible = true;
                    loadingCircle1.Active = true;
                }
                // An empty FolderList skips both branches and goes straight to the completion
                // message.
                if (FolderList.Count > 0)
                {
                    int counter;
                    if (OutPutType == "PST") 
                    {
                        
                        // One store for the whole run, so every folder created below goes into
                        // this file. getPSTPath picks a timestamped folder name when a
                        // Container.pst already exists at the default location.
                        CreatePST(getPSTPath(selectedFolder), DestinationStoreName);
                        String path = "";
                        foreach (folder_tree_node node in FolderList)
                        {
                            if (stop_flag == 1)
                            {
                                break;
                            }
                            // 상위에서 체크 해제 할 경우를 체크합니다...
                            if (node.type == "DIRECTORY")
                            {
                                // Only entries whose tree node is still checked are converted.
                                // Unchecking a parent in the tree already unchecked these children
                                // through treeView_AfterCheck.
                                path = node.TreePath;
                                if (CheckNodePath(path))
                                {

                                    // The PST folder path is TreePath minus the parent directory
                                    // of rootPath, so the root folder's own name is kept. Example:
                                    // rootPath C:\mail\Archive and TreePath C:\mail\Archive\Inbox
                                    // give \Archive\Inbox. An empty result becomes "\", the store
                                    // root.
                                    String PSTFolderPath = "";
                                    string tpath = Path.GetDirectoryName(node.rootPath);
                                    PSTFolderPath= node.TreePath.Replace(tpath, "");
                                    if (PSTFolderPath == "")
                                    {
                                        PSTFolderPath= Path.GetDirectoryName(node.rootPath);
                                        PSTFolderPath = node.TreePath.Replace(PSTFolderPath, "");
                                    }
                                    if (PSTFolderPath == "")
                                    {
                                        PSTFolderPath = "\\";
                                    }
                                    

                                    // AddFolder must run before initFolder. AddFolder creates any
                                    // missing segment with the IPF.Note container class.
                                    // initFolder then walks the folders that now exist and stores
                                    // the last one in rootFolder for the AddMessage calls below.
                                    AddFolder(PSTFolderPath, "IPF.Note");
                                    initFolder(PSTFolderPath);
                                    


                                    try
                                    {
                                        // A TreePath that is a directory is read file by file. A
                                        // TreePath that is a file is treated as an mbox-style text
                                        // file. A path that is neither is skipped without a
                                        // message.
                                        if (Directory.Exists(node.TreePath))
                                        {
                                            DirectoryInfo fileReader = new DirectoryInfo (node.TreePath);
                                            int filecount = fileReader.GetFiles().Length;
                                            if (currentFolder.InvokeRequired)
                                            {
                                                currentFolder.Invoke(new MethodInvoker(delegate
                                                {
                                                    currentFolder.Text = "Converting EMLx Files...";
                                                }));
                                            }
                                            else
                                            {
                                                currentFolder.Text = "Converting EMLx Files...";
                                            }
                                            if (currentFolder.InvokeRequired)
                                            {
                                                currentFolder.Invoke(new MethodInvoker(delegate
                                                {
                                                    // Maximum is one more than the file count, so Value,
                                                    // which reaches at most filecount, stays in range.
                                                    // Example: 12 files give Maximum 13 and a last Value
                                                    // of 12.
                                                    log_progressbar.Maximum = filecount + 1;
                                                    currentFolder.Text = "Folder : " + PSTFolderPath + " （か）";
                                                }));
                                            }
                                            else
                                            {
                                                log_progressbar.Maximum = filecount + 1;
                                                currentFolder.Text = "Folder : " + PSTFolderPath + " （か）";
                                            }

                                            if (filecount > 0)
                                            {
                                                counter = 0;

                                                int _counter = filecount;

                                                // counter counts every file in enumeration order,
                                                // including files that are not .eml or .emlx, and
                                                // doubles as the progress value.
                                                foreach (System.IO.FileInfo theFile in fileReader.GetFiles())
                                                {
                                                    if (stop_flag == 1)
                                                    {
                                                        break;
                                                    }
                                                    counter++;
                                                    
                                                    String ext = theFile.Extension.ToLower();
                                                    // A failure on one file is shown in a message box
                                                    // from this worker thread, and the loop continues
                                                    // with the next file.
                                                    try
                                                    {
                                                        if (ext == (".eml") || ext == (".emlx"))
                                                        {

                                                            // Unless SoftwareAs is "1", only the first 30 files
                                                            // can contribute. A message file at position 31 or
                                                            // later ends the loop, and files of other types are
                                                            // passed over anyway.
                                                            if (SoftwareAs != "1") {
                                                                if (counter > 30) {
                                                                    break;
                                                                }
                                                            }



                                                            Aspose.Email.MailMessage message;

                                                            if (ext == (".eml"))
                                                            { message = Aspose.Email.MailMessage.Load(theFile.FullName); }
                                                            else
                                                            { message = Aspose.Email.MailMessage.Load(theFile.FullName); }

                                                            // Each message is converted to a Unicode
                                                            // MapiMessage, the type FolderInfo.AddMessage takes,
                                                            // and appended to the folder initFolder selected.
                                                            Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                                            rootFolder.AddMessage(mapiMessage);

                                                            if (log_label.InvokeRequired)
                                                            {
                                                                log_label.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    log_progressbar.Value = counter;
                                                                    // The text shows the file position, the folder's
                                                                    // total file count and the full path of the file
                                                                    // just added.
                                                                    log_label.Text = "Progress : " + counter.ToString() + "/" + _counter.ToString() + " " + theFile.FullName.ToString() + " （か）";
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                log_progressbar.Value = counter;
                                                                log_label.Text = "Progress : " + counter.ToString() + "/" + _counter.ToString() + " " + theFile.FullName.ToString() + " （か）";
                                                            }
                                                        }
                                                    } catch (Exception e2) { MessageBox.Show(e2.Message); }
                                                    
                                                }
                                            }
                                        }
                                        else if (File.Exists(node.TreePath))
                                        {
                                            if (log_label.InvokeRequired)
                                            {
                                                log_label.Invoke(new MethodInvoker(delegate
                                                {
                                                    // Marquee style is used because the number of
                                                    // messages in a mailbox file is not known until it
                                                    // has been read.
                                                    log_progressbar.Style = ProgressBarStyle.Marquee;
                                                }));
                                            }
                                            else
                                            {
                                                log_progressbar.Style = ProgressBarStyle.Marquee;
                                            }
                                                // The reader is closed in the finally block below,
                                                // whether the split finishes, is stopped or throws.
                                                StreamReader s = File.OpenText(node.TreePath);
                                            try
                                            {
                                                String line = null;
                                                // 찾은 데이터를 임시파일로 저장 후 해당 파일을 변환해 봅니다...
                                                Boolean first_flag = true;
                                                // 임시 폴더에 쌓인 내용 지우기...
                                                String tmpDir = System.IO.Path.GetTempPath() + "eml_tmp\\";
                                                // The shared eml_tmp folder under the system temp
                                                // path is emptied and recreated for each mailbox
                                                // file. Every message is written there as a
                                                // standalone .eml file and loaded back from it.
                                                if (Directory.Exists(tmpDir))
                                                {
                                                    DeleteDirectory(tmpDir);
                                                }
                                                Directory.CreateDirectory(tmpDir);
                                                StringBuilder data = new StringBuilder();
                                                int workpack = 0;
                                                // Splits the text file on lines starting with "From
                                                // ". Lines collect in data until a separator line
                                                // arrives after the first line, or the stream ends;
                                                // the buffer is then written out as one message and
                                                // cleared. The very first line goes into the buffer
                                                // even if it is a separator. The flush path ends
                                                // with continue, so a separator that triggers a
                                                // flush is not added to the next buffer.
                                                while (!s.EndOfStream && stop_flag == 0)
                                                {
                                                    line = s.ReadLine();
                                                    // The last line is appended before the flush below
                                                    // so it becomes part of the final message. A final
                                                    // line that is itself a separator is not appended.
                                                    if (s.EndOfStream && !line.StartsWith("From "))
                                                    {
                                                        data.AppendLine(line);
                                                    }
                                                    if (line.StartsWith("From ") || s.EndOfStream)
                                                    {
                                                        // EML String으로 리턴..
                                                        if (first_flag == false)
                                                        {
                                                            string data2 = data.ToString();
                                                            // Unless SoftwareAs is "1", the split stops before
                                                            // writing the 32nd message: workpack runs 0 to 30
                                                            // across the first 31 flushes, and at 31 the test 31
                                                            // > 30 breaks out of the loop.
                                                            if (SoftwareAs != "1") {
                                                                if (workpack > 30) {
                                                                    break;
                                                                }
                                                            }
                                                            string tmpCnt= workpack.ToString("### ### ### ### ###");
                                                            string tmpName = tmpDir + tmpCnt +".eml";
                                                            // The buffered text is written to a temp .eml file
                                                            // named from workpack, and MailMessage.Load parses
                                                            // it from there.
                                                            System.IO.File.WriteAllText(tmpName, data2);

                                                            Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(tmpName);

                                                            Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage (message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                                            rootFolder.AddMessage(mapiMessage);

                                                            if (log_label.InvokeRequired)
                                                            {
                                                                log_label.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    log_label.Text = "Progress : " + mapiMessage.Subject;
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                log_label.Text = "Progress : " + mapiMessage.Subject;
                                                            }

                                                            // Clearing the buffer and incrementing workpack
                                                            // prepares for the next message; continue skips the
                                                            // append at the bottom of the loop.
                                                            data.Remove(0, data.Length);
                                                            workpack++;
                                                            continue;
                                                        }

                                                    }

                                                    data.AppendLine(line);
                                                    first_flag = false;

                                            }
                                            }
                                            finally
                                            {
                                                s.Close();
                                            }
                                            // The normal bar style is restored once the read loop
                                            // ends, whether it ran to the end or stopped.
                                            if (log_label.InvokeRequired)
                                            {
                                                log_label.Invoke(new MethodInvoker(delegate
                                                {
                                                    log_progressbar.Style = ProgressBarStyle.Blocks;
                                                }));
                                            }
                                            else
                                            {
                                                log_progressbar.Style = ProgressBarStyle.Blocks;

                                            }

                                        }

                                    }
                                    catch (System.Exception e4)
                                    {
                                        // Any error in this entry is shown, and the outer loop
                                        // moves on to the next FolderList entry.
                                        MessageBox.Show(e4.Message);
                                    }
                                    
                                }
                            }
                            else
                            {
                                // Entries of any other type read the single file at rootPath,
                                // which the tree shows under the "ost" root. The bar shows Marquee
                                // during the read and returns to Blocks afterwards, even when the
                                // file is missing or the node is unchecked.
                                if (log_label.InvokeRequired)
                                {
                                    log_label.Invoke(new MethodInvoker(delegate
                                    {
                                        log_progressbar.Style = ProgressBarStyle.Marquee;
                                    }));
                                }
                                else
                                {
                                    log_progressbar.Style = ProgressBarStyle.Marquee;
                                }
                                if (File.Exists(node.rootPath))  // ost 파일이 있나...
                                {
                                    if (CheckNodePath(node.TreePath))
                                    {
                                        // PST 내에 저장 될 Root 폴더를 생성함....
                                        string tpath = Path.GetDirectoryName(node.rootPath);


                                        string PSTFolderPath = "";
                                        // Uses the same folder-path rule as directory entries.
                                        // Example: rootPath C:\mail\box.txt and TreePath
                                        // C:\mail\box.txt\Inbox give \box.txt\Inbox.
                                        PSTFolderPath = node.TreePath.Replace(tpath, "");
                                        if (PSTFolderPath == "")
                                        {
                                            PSTFolderPath = Path.GetDirectoryName(node.rootPath);
                                            PSTFolderPath = node.TreePath.Replace(PSTFolderPath, "");
                                        }

                                        if (PSTFolderPath == "")
                                        {
                                            PSTFolderPath = "\\";
                                        }
                                        // A path that still names a .eml or .emlx file goes to the
                                        // store root instead of a folder named after the file.
                                        if (PSTFolderPath.Contains(".eml") || PSTFolderPath.Contains(".emlx"))
                                        {
                                            PSTFolderPath = "\\";
                                        }
                                        
                                        AddFolder(PSTFolderPath, "IPF.Note");
                                        initFolder(PSTFolderPath);
                                        // Applies the same mbox-style split as above to rootPath;
                                        // the messages go to the folder initFolder just selected.
                                        StreamReader s = File.OpenText(node.rootPath);
                                        try
                                        {
                                            String line = null;
                                            // 찾은 데이터를 임시파일로 저장 후 해당 파일을 변환해 봅니다...
                                            Boolean first_flag = true;
                                            // 임시 폴더에 쌓인 내용 지우기...
                                            String tmpDir = System.IO.Path.GetTempPath() + "eml_tmp\\";
                                            if (Directory.Exists(tmpDir))
                                            {
                                                DeleteDirectory(tmpDir);
                                            }
                                            Directory.CreateDirectory(tmpDir);
                                            StringBuilder data = new StringBuilder();
                                            int workpack = 0;
                                            while (!s.EndOfStream && stop_flag == 0)
                                            {
                                                line = s.ReadLine();
                                                if (s.EndOfStream && !line.StartsWith("From "))
                                                {
                                                    data.AppendLine(line);
                                                }
                                                if (line.StartsWith("From ") || s.EndOfStream)
                                                { 
                                                    // EML String으로 리턴..
                                                    if (first_flag == false)
                                                    {
                                                    

                                                        string data2 = data.ToString();

                                                        // The same cap as above applies here: without
                                                        // SoftwareAs "1", at most 31 messages are taken per
                                                        // file.
                                                        if (SoftwareAs != "1")
                                                        {
                                                            if (workpack > 30)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        string tmpCnt = workpack.ToString("### ### ### ### ###");
                                                        string tmpName = tmpDir + tmpCnt + ".eml";
                                                        System.IO.File.WriteAllText(tmpName, data2);
                                                        Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(tmpName);
                                                    

                                                        Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                                        rootFolder.AddMessage(mapiMessage);
                                                        if (log_label.InvokeRequired)
                                                        {
                                                            log_label.Invoke(new MethodInvoker(delegate
                                                            {
                                                                log_label.Text = "Progress : " + mapiMessage.Subject;
                                                            }));
                                                        }
                                                        else
                                                        {
                                                            log_label.Text = "Progress : " + mapiMessage.Subject;
                                                        }

                                                        data.Remove(0, data.Length);
                                                        workpack++;
                                                        continue;

                                                    }

                                                }

                                                data.AppendLine(line);
                                                first_flag = false;

                                            }
                                        }
                                        finally
                                        {
                                            s.Close();
                                        }

                                    }
                                }

                                if (log_label.InvokeRequired)
                                {
                                    log_label.Invoke(new MethodInvoker(delegate
                                    {
                                        log_progressbar.Style = ProgressBarStyle.Blocks;
                                    }));
                                }
                                else
                                {
                                    log_progressbar.Style = ProgressBarStyle.Blocks;

                                }
                            }

                        }
                    }
                    else if (OutPutType == "MSG" || OutPutType == "MBOX" || OutPutType == "HTML" || OutPutType == "Text" || OutPutType == "EMLX1" || OutPutType == "EML")
                    {
                        // The export modes open no store. They write one file per message under
                        // OutPutPath, recreating each entry's folder path as a subfolder.
                        foreach (folder_tree_node node in FolderList)
                        {
                            if (stop_flag == 1)
                            {
                                break;
                            }
                            // 상위에서 체크 해제 할 경우를 체크합니다...
                            if (node.type == "DIRECTORY")
                            {
                                if (CheckNodePath(node.TreePath))
                                {
                                    // 폴더 경로 가져오기..
                                    String folderPath = "";
                                    string tpath = Path.GetDirectoryName(node.rootPath);
                                    folderPath = node.TreePath.Replace(tpath, "");
                                    if (folderPath == "")
                                    {
                                        folderPath = Path.GetDirectoryName(node.rootPath);
                                        folderPath = node.TreePath.Replace(folderPath, "");
                                    }

                                    if (folderPath == "")
                                    {
                                        folderPath = "\\";
                                    }
                                    // RemovePathCharacters drops slashes and spaces from the
                                    // folder path, so \My Mail\Inbox becomes \MyMail\Inbox.
                                    // Doubled backslashes in the joined path are then reduced in
                                    // one Replace pass.
                                    String exportPath = OutPutPath + "\\" + RemovePathCharacters(folderPath);
                                    exportPath = exportPath.Replace(@"\\", @"\");
                                    // CreateDirectory also creates any missing parent folders and
                                    // does nothing if the folder already exists.
                                    Directory.CreateDirectory(exportPath);

                                    // 폴더 생성 후 폴더 내에 있는 파일 저장....
                                    try
                                    {
                                        if (Directory.Exists(node.TreePath))
                                        {
                                            DirectoryInfo fileReader = new DirectoryInfo(node.TreePath);
                                            // The count covers every file in the folder, not only
                                            // message files, so the progress total can exceed the
                                            // number of messages saved.
                                            int filecount = fileReader.GetFiles().Length;
                                            if (currentFolder.InvokeRequired)
                                            {
                                                currentFolder.Invoke(new MethodInvoker(delegate
                                                {
                                                    currentFolder.Text = "Converting EMLx Files...";
                                                }));
                                            }
                                            else
                                            {
                                                currentFolder.Text = "Converting EMLx Files...";
                                            }
                                            if (currentFolder.InvokeRequired)
                                            {
                                                currentFolder.Invoke(new MethodInvoker(delegate
                                                {
                                                    log_progressbar.Maximum = filecount + 1;
                                                    currentFolder.Text = "Folder : " + folderPath + " （か）";
                                                }));
                                            }
                                            else
                                            {
                                                log_progressbar.Maximum = filecount + 1;
                                                currentFolder.Text = "Folder : " + folderPath + " （か）";
                                            }

                                            if (filecount > 0)
                                            {
                                                counter = 0;

                                                int _counter = filecount;

                                                foreach (System.IO.FileInfo theFile in fileReader.GetFiles())
                                                {
                                                    if (stop_flag == 1)
                                                    {
                                                        break;
                                                    }
                                                    counter++;
                                                    
                                                    String ext = theFile.Extension.ToLower();
                                                    try
                                                    {
                                                        if (ext == (".eml") || ext == (".emlx"))
                                                        {
                                                            // The same 30-file cap as in PST mode applies unless
                                                            // SoftwareAs is "1".
                                                            if (SoftwareAs != "1") {
                                                                if (counter > 30) {
                                                                    break;
                                                                }
                                                            }

                                                            Aspose.Email.MailMessage message;

                                                            if (ext == (".eml"))
                                                            { message = Aspose.Email.MailMessage.Load(theFile.FullName); }
                                                            else
                                                            { message = Aspose.Email.MailMessage.Load(theFile.FullName); }

                                                            Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);

                                                            // The output file name is the subject with / \ : ?
                                                            // turned into spaces, " and * removed, and any other
                                                            // invalid file-name characters stripped. Example:
                                                            // Re: Q3/Q4? becomes "Re  Q3 Q4 ", keeping the
                                                            // spaces.
                                                            String folFileName = mapiMessage.Subject;
                                                            folFileName = folFileName.Replace("/", " ");
                                                            folFileName = folFileName.Replace("\\", " ");
                                                            folFileName = folFileName.Replace(":", " ");
                                                            folFileName = folFileName.Replace("?", " ");
                                                            folFileName = folFileName.Replace("\"", "");
                                                            folFileName = folFileName.Replace("*", "");
                                                            folFileName = RemoveInvalidFileNameChars(folFileName);
                                                            // Appends " (counter)" until no file with that name
                                                            // exists under any of the four extensions, so a
                                                            // saved message does not overwrite an earlier file
                                                            // of any of these formats. Example: with Report.msg
                                                            // present and counter 3 the name becomes "Report
                                                            // (3)"; if that is taken too, "Report (3) (3)".
                                                            while (new[] { ".eml", ".emlx", ".msg", ".htm" }.Any(ext => File.Exists(exportPath + "\\" + folFileName + ext)))
                                                            {
                                                                folFileName = folFileName + " (" + counter + ")";
                                                            }

                                                            try
                                                            {
                                                                // The extension and save options follow OutPutType.
                                                                // MSG uses the Save overload without options.
                                                                if (OutPutType == "EML") {
                                                                    mapiMessage.Save(exportPath + "\\" + folFileName + ".eml", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat));
                                                                }
                                                                else if (OutPutType == "EMLX1")
                                                                {
                                                                    mapiMessage.Save(exportPath + "\\" + folFileName + ".emlx", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlxFormat));
                                                                }
                                                                else if (OutPutType == "MSG")
                                                                {
                                                                    mapiMessage.Save(exportPath + "\\" + folFileName + ".msg");
                                                                }
                                                                else if (OutPutType == "HTML") {
                                                                    
                                                                    mapiMessage.Save(exportPath + "\\" + folFileName + ".htm", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.HtmlFormat));
                                                                }
                                                            }
                                                            catch (System.Exception e1)
                                                            {
                                                                // A save failure is reported, and the progress
                                                                // update below still runs for this file.
                                                                MessageBox.Show(e1.Message);
                                                            }
                                                            if (log_label.InvokeRequired)
                                                            {
                                                                log_label.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    log_progressbar.Value = counter;
                                                                    log_label.Text = "Progress : " + counter.ToString() + "/" + _counter.ToString() + " " + theFile.FullName.ToString() + " （か）";
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                log_progressbar.Value = counter;
                                                                log_label.Text = "Progress : " + counter.ToString() + "/" + _counter.ToString() + " " + theFile.FullName.ToString() + " （か）";
                                                            }
                                                        }
                                                                                                            
                                                    } catch (Exception e2) { MessageBox.Show(e2.Message);}
                                                }
                                            }
                                        }
                                        else if (File.Exists(node.TreePath))
                                        {
                                            if (log_label.InvokeRequired)
                                            {
                                                log_label.Invoke(new MethodInvoker(delegate
                                                {
                                                    log_progressbar.Style = ProgressBarStyle.Marquee;
                                                }));
                                            }
                                            else
                                            {
                                                log_progressbar.Style = ProgressBarStyle.Marquee;
                                            }
                                            // A mailbox-style file in export mode goes through the
                                            // same split as in PST mode, but each message is saved
                                            // into exportPath, the folder created for this entry
                                            // above.
                                            StreamReader s = File.OpenText(node.TreePath);
                                            try
                                            {
                                                String line = null;
                                                // 찾은 데이터를 임시파일로 저장 후 해당 파일을 변환해 봅니다...
                                                Boolean first_flag = true;
                                                // 임시 폴더에 쌓인 내용 지우기...
                                                String tmpDir = System.IO.Path.GetTempPath() + "eml_tmp\\";
                                                if (Directory.Exists(tmpDir))
                                                {
                                                    DeleteDirectory(tmpDir);
                                                }
                                                Directory.CreateDirectory(tmpDir);
                                                StringBuilder data = new StringBuilder();
                                                int workpack = 0;
                                                while (!s.EndOfStream && stop_flag == 0)
                                                {
                                                    line = s.ReadLine();
                                                    if (s.EndOfStream && !line.StartsWith("From "))
                                                    {
                                                        data.AppendLine(line);
                                                    }
                                                    if (line.StartsWith("From ") || s.EndOfStream)
                                                    {

                                                        // EML String으로 리턴..
                                                        if (first_flag == false)
                                                        {
                                                            string data2 = data.ToString();
                                                            if (SoftwareAs != "1") {
                                                                if (workpack > 30) {
                                                                    break;
                                                                }
                                                            }
                                                            string tmpCnt= workpack.ToString("### ### ### ### ###");
                                                            string tmpName = tmpDir + tmpCnt + ".eml";
                                                            System.IO.File.WriteAllText(tmpName, data2);
                                                        
                                                            Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(tmpName);
                                                            Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);

                                                            String folFileName = mapiMessage.Subject;
                                                            folFileName = folFileName.Replace("/", " ");
                                                            folFileName = folFileName.Replace("\\", " ");
                                                            folFileName = folFileName.Replace(":", " ");
                                                            folFileName = folFileName.Replace("?", " ");
                                                            folFileName = folFileName.Replace("\"", "");
                                                            folFileName = folFileName.Replace("*", "");
                                                            folFileName = RemoveInvalidFileNameChars(folFileName);
                                                            while (new[] { ".eml", ".emlx", ".msg", ".htm" }.Any(ext => File.Exists(exportPath + "\\" + folFileName + ext)))
                                                            {
                                                                // In mailbox files the duplicate suffix is workpack,
                                                                // the message's position within the file.
                                                                folFileName = folFileName + " (" + workpack + ")";
                                                            }

                                                            try
                                                            {
                                                                if (OutPutType == "EML") {
                                                                    mapiMessage.Save(exportPath + "\\" + folFileName + ".eml", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat));
                                                                }
                                                                else if (OutPutType == "EMLX1")
                                                                {
                                                                    mapiMessage.Save(exportPath + "\\" + folFileName + ".emlx", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlxFormat));
                                                                }
                                                                else if (OutPutType == "MSG")
                                                                {
                                                                    mapiMessage.Save(exportPath + "\\" + folFileName + ".msg");
                                                                }
                                                                else if (OutPutType == "HTML")
                                                                {
                                                                    mapiMessage.Save(exportPath + "\\" + folFileName + ".htm", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.HtmlFormat));

                                                                }
                                                            }
                                                            catch (System.Exception e3)
                                                            {
                                                                MessageBox.Show(e3.Message);
                                                            }

                                                            if (log_label.InvokeRequired)
                                                            {
                                                                log_label.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    log_label.Text = "Progress : " + mapiMessage.Subject;
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                log_label.Text = "Progress : " + mapiMessage.Subject;
                                                            }

                                                            data.Remove(0, data.Length);
                                                            workpack++;
                                                            continue;
                                                        }
                                                    }

                                                    data.AppendLine(line);
                                                    first_flag = false;

                                                }
                                            }
                                            finally
                                            {
                                                s.Close();
                                            }

                                            if (log_label.InvokeRequired)
                                            {
                                                log_label.Invoke(new MethodInvoker(delegate
                                                {
                                                    log_progressbar.Style = ProgressBarStyle.Blocks;
                                                }));
                                            }
                                            else
                                            {
                                                log_progressbar.Style = ProgressBarStyle.Blocks;

                                            }

                                        }

                                    }
                                    catch (System.Exception e4)
                                    {
                                        MessageBox.Show(e4.Message);
                                    }
                                }

                            }
                            else
                            {

                                if (log_label.InvokeRequired)
                                {
                                    log_label.Invoke(new MethodInvoker(delegate
                                    {
                                        log_progressbar.Style = ProgressBarStyle.Marquee;
                                    }));
                                }
                                else
                                {
                                    log_progressbar.Style = ProgressBarStyle.Marquee;
                                }
                                if (File.Exists(node.rootPath))  // ost 파일이 있나...
                                {
                                    if (CheckNodePath(node.TreePath))
                                    {
                                        // The folder path is derived from rootPath and TreePath as
                                        // in the other branches, and a path naming a .eml or .emlx
                                        // file maps to the export root.
                                        String folderPath = Path.GetDirectoryName(node.rootPath);
                                        folderPath = node.TreePath.Replace(folderPath, "");
                                        if (folderPath == "")
                                        {
                                            folderPath = Path.GetDirectoryName(node.rootPath);
                                            folderPath = node.TreePath.Replace(folderPath, "");
                                        }

                                        if (folderPath == "")
                                        {
                                            folderPath = "\\";
                                        }
                                        if (folderPath.Contains(".eml") || folderPath.Contains(".emlx"))
                                        {
                                            folderPath = "\\";
                                        }
                                        // The export folder for this entry. All messages split
                                        // from the file at rootPath are saved into it.
                                        String exportPath = OutPutPath + "\\" + RemovePathCharacters(folderPath);
                                        Directory.CreateDirectory(exportPath);
                                        // Applies the same split, cap and naming as the
                                        // directory-entry mailbox case, reading from rootPath.
                                        StreamReader s = File.OpenText(node.rootPath);
                                        try
                                        {
                                            String line = null;
                                            // 찾은 데이터를 임시파일로 저장 후 해당 파일을 변환해 봅니다...
                                            Boolean first_flag = true;
                                            // 임시 폴더에 쌓인 내용 지우기...
                                            String tmpDir = System.IO.Path.GetTempPath() + "eml_tmp\\";
                                            if (Directory.Exists(tmpDir))
                                            {
                                                DeleteDirectory(tmpDir);
                                            }
                                            Directory.CreateDirectory(tmpDir);
                                            StringBuilder data = new StringBuilder();
                                            int workpack = 0;
                                            while (!s.EndOfStream && stop_flag == 0)
                                            {
                                                line = s.ReadLine();
                                                if (s.EndOfStream && !line.StartsWith("From "))
                                                {
                                                    data.AppendLine(line);
                                                }
                                                if (line.StartsWith("From ") || s.EndOfStream)
                                                {

                                                    // EML String으로 리턴..
                                                    if (first_flag == false)
                                                    {
                                                        string data2 = data.ToString();

                                                        if (SoftwareAs != "1")
                                                        {
                                                            if (workpack > 30)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        string tmpCnt = workpack.ToString("### ### ### ### ###");
                                                        string tmpName = tmpDir + tmpCnt + ".eml";
                                                        System.IO.File.WriteAllText(tmpName, data2);

                                                        Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(tmpName);
                                                        Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);

                                                        String folFileName = mapiMessage.Subject;
                                                        folFileName = folFileName.Replace("/", " ");
                                                        folFileName = folFileName.Replace("\\", " ");
                                                        folFileName = folFileName.Replace(":", " ");
                                                        folFileName = folFileName.Replace("?", " ");
                                                        folFileName = folFileName.Replace("\"", "");
                                                        folFileName = folFileName.Replace("*", "");
                                                        folFileName = RemoveInvalidFileNameChars(folFileName);
                                                        while (new[] { ".eml", ".emlx", ".msg", ".htm" }.Any(ext => File.Exists(exportPath + "\\" + folFileName + ext)))
                                                        {
                                                            folFileName = folFileName + " (" + workpack + ")";
                                                        }

                                                        try
                                                        {
                                                            if (OutPutType == "EML") {
                                                                mapiMessage.Save(exportPath + "\\" + folFileName + ".eml", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat));

                                                            }
                                                            else if (OutPutType == "EMLX1")
                                                            {
                                                                mapiMessage.Save(exportPath + "\\" + folFileName + ".emlx", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlxFormat));

                                                            }
                                                            else if (OutPutType == "MSG")
                                                            {
                                                                mapiMessage.Save(exportPath + "\\" + folFileName + ".msg");
                                                            }
                                                            else if (OutPutType == "HTML")
                                                            {
                                                                mapiMessage.Save(exportPath + "\\" + folFileName + ".htm", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.HtmlFormat));

                                                            }
                                                        }
                                                        catch (System.Exception e3)
                                                        {
                                                            MessageBox.Show(e3.Message);
                                                        }

                                                        if (log_label.InvokeRequired)
                                                        {
                                                            log_label.Invoke(new MethodInvoker(delegate
                                                            {
                                                                log_label.Text = "Progress : " + mapiMessage.Subject;
                                                            }));
                                                        }
                                                        else
                                                        {
                                                            log_label.Text = "Progress : " + mapiMessage.Subject;
                                                        }

                                                        data.Remove(0, data.Length);
                                                        workpack++;
                                                        continue;

                                                    }

                                                }

                                                data.AppendLine(line);
                                                first_flag = false;

                                            }
                                        }
                                        finally
                                        {
                                            s.Close();
                                        }

                                    }
                                }
                                if (log_label.InvokeRequired)
                                {
                                    log_label.Invoke(new MethodInvoker(delegate
                                    {
                                        log_progressbar.Style = ProgressBarStyle.Blocks;
                                    }));
                                }
                                else
                                {
                                    log_progressbar.Style = ProgressBarStyle.Blocks;

                                }

                            }

                        }
                    }
                }

                // A stop skips the UI reset and the completion message. The store is released and
                // the worker ends.
                if (stop_flag == 1)
                {
                    ReleaseStore();
                    return;
                }
                // Restores the controls disabled at the start, clears the progress display and
                // reports completion, all on the UI thread.
                if (Cancel_button.InvokeRequired)
                {
                    Cancel_button.Invoke(new MethodInvoker(delegate
                    {
                        process_panel.Visible = false;
                        loadingCircle1.Active = false;
                        Cancel_button.Enabled = true;
                        folderTreeView.Enabled = true;
                        log_progressbar.Value = 0;
                        currentFolder.Text = "";
                        log_label.Text = "The data conversion has been completed..!";
                        MessageBox.Show("The data conversion has been completed..!", pd.pd_title);
                    }));
                }
                else
                {
                    process_panel.Visible = false;
                    loadingCircle1.Active = false;
                    Cancel_button.Enabled = true;
                    folderTreeView.Enabled = true;
                    log_progressbar.Value = 0;
                    currentFolder.Text = "";
                    log_label.Text = "The data conversion has been completed..!";
                    MessageBox.Show("The data conversion has been completed..!", pd.pd_title);
                }

                // Disposes the store opened by CreatePST. In the export modes there may be none;
                // ReleaseStore discards that error.
                ReleaseStore();
            }
            catch (Exception ex)
            {
                // On an unexpected error, the store is released before the controls are re-enabled
                // and the error is shown. The progress texts are left as they were.
                ReleaseStore();
                Cancel_button.Invoke(new MethodInvoker(delegate
                {
                    process_panel.Visible = false;
                    loadingCircle1.Active = false;
                    Cancel_button.Enabled = true;
                    folderTreeView.Enabled = true;
                    MessageBox.Show(ex.Message, pd.pd_title);
                }));
            }
        }

        /// <summary>
        /// Removes each character that Path.GetInvalidFileNameChars reports, with one Replace per
        /// character folded through Aggregate. Example: a&lt;b&gt;|c becomes abc.
        /// </summary>
        private static String RemoveInvalidFileNameChars(String fileName)
        {
            char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
            return invalidFileNameChars.Aggregate(fileName, (current, c) => current.Replace(c.ToString(), String.Empty));
        }

        /// <summary>
        /// Drops forward slashes and spaces but keeps backslashes, so the relative folder path
        /// stays nested. Example: \My Mail/2\Inbox becomes \MyMail2\Inbox.
        /// </summary>
        private String RemovePathCharacters(String folderPath)
        {
            folderPath = folderPath.Replace("/", "");
            return folderPath.Replace(" ", String.Empty);
        }

        /// <summary>
        /// Writes the whole array to _FileName, creating or truncating the file (FileMode.Create).
        /// Returns true on success; on any exception it prints the exception to the console and
        /// returns false.
        /// </summary>
        public bool ByteArrayToFile(String _FileName, byte[] _ByteArray)
        {
            try
            {
                FileStream fileStream = new FileStream(_FileName, FileMode.Create, FileAccess.Write);
                fileStream.Write(_ByteArray, 0, _ByteArray.Length);
                fileStream.Close();
                return true;
            }
            catch (Exception _Exception)
            {
                Console.WriteLine("Exception caught in process: {0}", _Exception.ToString());
            }

            return false;
        }

        /// <summary>
        /// Walks FolderPath segment by segment from the store root. At each step it follows a child
        /// whose display name equals the segment, or creates one with AddSubFolder, then stores the
        /// final folder in rootFolder for LoadData's AddMessage calls. Returns that folder's full
        /// path. When several children share a name, the last one enumerated is followed. A failure
        /// on one segment is ignored, and the walk continues from the current folder.
        /// </summary>
        public String initFolder(String FolderPath) {
            try  {
                // Splits on the platform directory separator, so a leading backslash yields an
                // empty first segment that is looked up like any other name.
                string[] path = FolderPath.Split(Path.DirectorySeparatorChar);
                
                // Every call starts at the store's root folder, so FolderPath is always taken as
                // relative to the root, not to the previous rootFolder.
                FolderInfo dest = pstDestFile.RootFolder;


                foreach (string dir in path)
                {
                    if (pstDestFile != null)
                    {
                        try
                        {
                            IEnumerable<FolderInfo> fol = dest.EnumerateFolders();
                            Boolean equal_flag = false;
                            foreach (FolderInfo equal in fol)
                            {
                                if (equal.DisplayName == dir)
                                {
                                    equal_flag = true;
                                    dest = equal;
                                }
                            }
                            if (equal_flag == false)
                            {
                                dest = dest.AddSubFolder(dir);
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                // rootFolder changes only when the walk finishes without reaching the outer catch.
                rootFolder = dest;
            }
            catch { }
            return rootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Opens the destination store with FromFile when Path already exists, and creates a new
        /// Unicode-format PST otherwise. A non-empty PSTStoreName becomes the store's display name,
        /// and the predefined folders are then created in the listed order. An exception there
        /// silently abandons the remaining predefined folders.
        /// </summary>
        public void CreatePST(String Path, String PSTStoreName) {
            if (File.Exists(Path) == false)
            {
                pstDestFile = Aspose.Email.Storage.Pst.PersonalStorage.Create(Path, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
            }
            else
            {
                pstDestFile = PersonalStorage.FromFile(Path, true);
            }

            // An empty store name leaves both the display name and the predefined folders
            // untouched.
            if (PSTStoreName != "")
            {
                pstDestFile.Store.ChangeDisplayName(PSTStoreName);
                try
                {
                    pstDestFile.CreatePredefinedFolder("Inbox", Aspose.Email.Storage.Pst.StandardIpmFolder.Inbox);
                    pstDestFile.CreatePredefinedFolder("Outbox", Aspose.Email.Storage.Pst.StandardIpmFolder.Outbox);
                    pstDestFile.CreatePredefinedFolder("Serch Folder", Aspose.Email.Storage.Pst.StandardIpmFolder.Tasks);
                    pstDestFile.CreatePredefinedFolder("Send Items", Aspose.Email.Storage.Pst.StandardIpmFolder.SentItems);
                    pstDestFile.CreatePredefinedFolder("Common View", Aspose.Email.Storage.Pst.StandardIpmFolder.Journal);
                    pstDestFile.CreatePredefinedFolder("Calendar", Aspose.Email.Storage.Pst.StandardIpmFolder.Appointments);
                    pstDestFile.CreatePredefinedFolder("Deleted Items", Aspose.Email.Storage.Pst.StandardIpmFolder.DeletedItems);
                } catch { }
            }


        }

        /// <summary>
        /// Disposes the destination store. Any exception is discarded, including the null reference
        /// when an export run opened no store.
        /// </summary>
        public void ReleaseStore()
        {
            try
            {
                pstDestFile.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Makes sure every segment of folderPath exists below the store root, creating missing
        /// ones with AddSubFolder and the container class FolderType. Known variants are normalised
        /// first: IPF.Post and IPF.Post.Office.1 become IPF.Note, and IPF.Email and IPF.Journal
        /// become IPF.Jornal; unknown classes pass through unchanged. Returns the root folder's
        /// full path, not the path of the folder it reached.
        /// </summary>
        public String AddFolder(String folderPath, String FolderType) {

            string[] path = folderPath.Split(Path.DirectorySeparatorChar);

            // The mapped values are passed to AddSubFolder exactly as written here.
            if(FolderType == "IPF.Post" || FolderType == "IPF.Post.Office.1")
            {
                FolderType = "IPF.Note";
            } else if(FolderType == "IPF.Email" || FolderType == "IPF.Journal")
            {
                FolderType = "IPF.Jornal";
            } else if(FolderType == "IPF.Task" || FolderType == "IPF.Task.Office.1")
            {
                FolderType = "IPF.Task";
            } else if(FolderType == "IPF.Contact" || FolderType == "IPF.Contact.MOC")
            {
                FolderType = "IPF.Contact";
            } else if(FolderType == "IPF.StickyNote" ||  FolderType == "IPF.StickyNote.StorageServiceCache.1")
            {
                FolderType = "IPF.StickyNote";
            }

            FolderInfo dest = pstDestFile.RootFolder;
            foreach (string dir in path) {
                if (pstDestFile != null) {
                    try
                    {
                        IEnumerable<FolderInfo> fol = dest.EnumerateFolders();
                        Boolean equal_flag = false;
                        foreach (FolderInfo equal in fol)
                        {
                            if (equal.DisplayName == dir)
                            {
                                equal_flag = true;
                                dest = equal;
                            }
                        }
                        if (equal_flag == false)
                        {
                            // Only an empty FolderType reaches this name-based choice; LoadData
                            // always passes IPF.Note. The class picked for the first missing
                            // segment stays in FolderType and is reused for the deeper segments.
                            // Example: an empty type with path Outbox\Sub creates both folders as
                            // IPF.Jornal.
                            if (FolderType == "")
                            {
                                if (dir == "Inbox")
                                {
                                    FolderType = "IPF.Note";
                                }
                                else if (dir == "Outbox")
                                {
                                    FolderType = "IPF.Jornal";
                                }
                                else if (dir == "Serch Folder")
                                {
                                    FolderType = "IPF.Task";
                                }
                                else if (dir == "Common View")
                                {
                                    FolderType = "IPF.StickyNote";
                                }
                                else if (dir == "Calendar")
                                {
                                    FolderType = "IPF.Contact";
                                }
                                else if (dir == "Send Items")
                                {
                                    FolderType = "IPF.Post";
                                }
                                else
                                {
                                    FolderType = "IPF.Note";
                                }
                            }
                            // After a segment is created, dest moves to it so the deeper segments
                            // are created beneath it.
                            dest = dest.AddSubFolder(dir, FolderType);

                        }
                    }
                    catch
                    {

                    }
                }
            }
            // The return value is the same for every call, whatever folderPath was.
            return pstDestFile.RootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Builds a MIME message from flat string fields, writes it to basePath with ToFile, and
        /// returns basePath whether or not the write succeeded. Address fields are ;-separated
        /// lists whose entries are either an address or address|display name. The body becomes a
        /// text/plain or text/html part after any attachments. Each section has its own catch, so a
        /// bad field is dropped instead of aborting the message; an error outside those sections
        /// skips the write.
        /// </summary>
        private String BuildeMail (String basePath, String mailId, String mailBody, String bodyType,
            String attachFiles, String sendFrom, String sendTo, String sendCC, String sendBcc,
            String sendDate, String subject) {

            string attachFileName = "";

            try
            {
                Mime eml_mime = new Mime();
                MimeEntity m = eml_mime.MainEntity;
                // header..

                m.To = new AddressList();
                sendTo = sendTo.Trim();
                if (sendTo != "")
                {
                    try
                    {

                        var tList1 = System.Text.RegularExpressions.Regex.Split(sendTo, @";");

                        foreach (var tSub in tList1)
                        {

                            if (tSub != "")
                            {
                                // Example: the entry box1|Team's box adds address box1 with
                                // display name "Team s box", since apostrophes become spaces. An
                                // entry with two equal parts, or with no |, adds the address
                                // alone. Any parts after the second | are ignored.
                                var fromInfo = System.Text.RegularExpressions.Regex.Split(tSub, @"\|");

                                int strCnt = 0;
                                string btmp = "";
                                string etmp = "";
                                strCnt = fromInfo.Length;
                                if (strCnt == 1)
                                {
                                    m.To.Add(new Aspose.Email.Mime.MailboxAddress(tSub));
                                }
                                else
                                {
                                    if (strCnt > 1)
                                    {
                                        btmp = fromInfo[0];
                                        etmp = fromInfo[1];
                                        etmp = etmp.Replace("'", " ");
                                    }

                                    if (btmp == etmp)
                                    {
                                        m.To.Add(new Aspose.Email.Mime.MailboxAddress(btmp));
                                    }
                                    else
                                    {
                                        m.To.Add(new Aspose.Email.Mime.MailboxAddress(btmp, etmp));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }    

                if (sendFrom != "")
                {
                    try
                    {
                        // From, Cc and Bcc use the same entry format as To. Each list is created
                        // only when its field is non-empty.
                        m.From = new AddressList();
                        sendFrom = sendFrom.Trim();
                        var tList1 = System.Text.RegularExpressions.Regex.Split(sendFrom, @";");

                        foreach (var tSub in tList1)
                        {

                            if (tSub != "")
                            {
                                var fromInfo = System.Text.RegularExpressions.Regex.Split(tSub, @"\|");

                                int strCnt = 0;
                                string btmp = "";
                                string etmp = "";
                                strCnt = fromInfo.Length;
                                if (strCnt == 1)
                                {
                                    m.From.Add(new Aspose.Email.Mime.MailboxAddress(tSub));
                                }
                                else
                                {
                                    btmp = "";
                                    etmp = "";
                                    if (strCnt > 1)
                                    {
                                        btmp = fromInfo[0];
                                        etmp = fromInfo[1];
                                        etmp = etmp.Replace("'", " ");
                                    }

                                    if (btmp == etmp)
                                    {
                                        m.From.Add(new Aspose.Email.Mime.MailboxAddress(btmp));
                                    }
                                    else
                                    {
                                        m.From.Add(new Aspose.Email.Mime.MailboxAddress(btmp, etmp));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                if (sendCC != "")
                {
                    try
                    {
                        m.Cc = new AddressList();
                        sendCC = sendCC.Trim();
                        var tList1 = System.Text.RegularExpressions.Regex.Split(sendCC, @";");

                        foreach (var tSub in tList1)
                        {

                            if (tSub != "")
                            {
                                var fromInfo = System.Text.RegularExpressions.Regex.Split(tSub, @"\|");

                                int strCnt = 0;
                                string btmp = "";
                                string etmp = "";
                                strCnt = fromInfo.Length;
                                if (strCnt == 1)
                                {
                                    m.Cc.Add(new Aspose.Email.Mime.MailboxAddress(tSub));
                                }
                                else
                                {
                                    btmp = "";
                                    etmp = "";
                                    if (strCnt > 1)
                                    {
                                        btmp = fromInfo[0];
                                        etmp = fromInfo[1];
                                        etmp = etmp.Replace("'", " ");
                                    }

                                    if (btmp == etmp)
                                    {
                                        m.Cc.Add(new Aspose.Email.Mime.MailboxAddress(btmp));
                                    }
                                    else
                                    {
                                        m.Cc.Add(new Aspose.Email.Mime.MailboxAddress(btmp, etmp));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                if (sendBcc != "")
                {
                    try
                    {
                        m.Bcc = new AddressList();
                        sendBcc = sendBcc.Trim();
                        var tList1 = System.Text.RegularExpressions.Regex.Split(sendBcc, @";");

                        foreach (var tSub in tList1)
                        {

                            if (tSub != "")
                            {
                                var fromInfo = System.Text.RegularExpressions.Regex.Split(tSub, @"\|");

                                int strCnt = 0;
                                string btmp = "";
                                string etmp = "";
                                strCnt = fromInfo.Length;
                                if (strCnt == 1)
                                {
                                    m.Bcc.Add(new Aspose.Email.Mime.MailboxAddress(tSub));
                                }
                                else
                                {
                                    btmp = "";
                                    etmp = "";
                                    if (strCnt > 1)
                                    {
                                        btmp = fromInfo[0];
                                        etmp = fromInfo[1];
                                        etmp = etmp.Replace("'", " ");
                                    }

                                    if (btmp == etmp)
                                    {
                                        m.Bcc.Add(new Aspose.Email.Mime.MailboxAddress(btmp));
                                    }
                                    else
                                    {
                                        m.Bcc.Add(new Aspose.Email.Mime.MailboxAddress(btmp, etmp));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // The date string is parsed with the current culture; an unparseable value leaves
                // the Date header unset.
                if (sendDate != null && sendDate != "")
                {
                    try
                    {
                        m.Date = DateTime.Parse(sendDate);
                    }
                    catch
                    {

                    }
                }

                if (subject != null)
                {
                    m.Subject = subject;
                }
                

                // attch file 처리 루틴..i
                try
                {
                    // The message is always multipart/mixed. Each ;-separated attachment path
                    // becomes a base64 application/octet-stream part named by its file name alone,
                    // with content read from disk by DataFromFile. A failing attachment ends the
                    // attachment loop but not the message.
                    m.ContentType = MediaType_enum.Multipart_mixed;
                    if (attachFiles != "")
                    {
                        string[] fileList = Regex.Split(attachFiles, @";");
                        foreach (String fname in fileList) 
                        {
                            if (fname != "") {
                                attachFileName = Path.GetFileName(fname);
                                MimeEntity aa = m.ChildEntities.Add();
                                aa.ContentType = Aspose.Email.Mime.Enum.MediaType_enum.Application_octet_stream;
                                aa.ContentDisposition = Aspose.Email.Mime.Enum.ContentDisposition_enum.Attachment;
                                aa.ContentTransferEncoding = Aspose.Email.Mime.Enum.ContentTransferEncoding_enum.Base64;

                                aa.ContentDisposition_FileName = attachFileName;
                                aa.DataFromFile(fname);
                            }
                        }
                    }
                }
                catch
                {

                }
                {

                    try
                    {
                        // The body part is added after the attachments. A bodyType other than
                        // "Text" or "HTML" leaves this child part without content settings.
                        MimeEntity bb = m.ChildEntities.Add();
                        if (bodyType == "Text")
                        {
                            bb.ContentType = MediaType_enum.Text_plain;
                            bb.ContentTransferEncoding = Aspose.Email.Mime.Enum.ContentTransferEncoding_enum.QuotedPrintable;
                            bb.ContentDisposition = Aspose.Email.Mime.Enum.ContentDisposition_enum.Inline;
                            bb.DataText = mailBody;
                        }
                        else if (bodyType == "HTML")
                        {
                            bb.ContentType = Aspose.Email.Mime.Enum.MediaType_enum.Text_html;
                            bb.ContentTransferEncoding = Aspose.Email.Mime.Enum.ContentTransferEncoding_enum.QuotedPrintable;
                            bb.ContentDisposition = Aspose.Email.Mime.Enum.ContentDisposition_enum.Inline;
                            bb.DataText = mailBody;
                        }
                    }
                    catch
                    {

                    }

                    // The file is written even when earlier sections failed, so it holds whatever
                    // parts were built.
                    eml_mime.ToFile(basePath);
                }
            }
            catch {}
            return basePath;
        }

        /// <summary>
        /// Reads the file one character at a time as UTF-8, honouring a byte-order mark, and drops
        /// zero characters. The do-while reads once before it first checks EndOfStream.
        /// </summary>
        private static String ReadFileText(String filePath)
        {
            StreamReader reader;
            String text = "";
            Char ch;
            int count = 0;
            reader = new StreamReader(filePath, System.Text.Encoding.UTF8, true);
            do
            {
                ch = (Char)reader.Read();
                if (System.Convert.ToInt32(ch) != 0)
                {
                    text = text + ch;
                }
                count = count + 1;
            } while (!reader.EndOfStream);
            reader.Close();
            reader.Dispose();
            return text;
        }

        /// <summary>
        /// Turns HTML into rough plain text with a fixed sequence of regex replacements, where
        /// later steps depend on the normalisation done by earlier ones. Line breaks and tabs are
        /// flattened first. Head, script and style tags are then normalised so their content can be
        /// removed, layout tags become \r or \t, all other tags are dropped, a few entities are
        /// mapped and the rest removed, and whitespace runs are tidied. Example:
        /// &lt;p&gt;Hi&amp;nbsp;there&lt;/p&gt; becomes \r\rHi there.
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            string result = source.Replace("\r", " ");
            result = result.Replace("\n", " ");
            result = result.Replace("\t", string.Empty);
            result = Regex.Replace(result, @"( )+", " ");
            // Normalising head tags lets the next pattern match forms such as < HEAD lang=x>.
            // Because newlines were already replaced, the greedy .* can remove everything from the
            // first <head> to the last </head>.
            result = Regex.Replace(result, @"<( )*head([^>])*>", "<head>", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(<( )*(/)( )*head( )*>)", "</head>",RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "(<head>).*(</head>)", string.Empty,RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*script([^>])*>",@"<script>",RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(<( )*(/)( )*script( )*>)", @"</script>",RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(<script>)([^(<script>\.</script>)])*(</script>)",string.Empty,RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*style([^>])*>", @"<style>", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(<( )*(/)( )*style( )*>)", @"</style>", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(<style>)(.)*(</style>)", string.Empty, RegexOptions.IgnoreCase);
            // Cell starts become tabs, br and li become one \r, and div, tr and p become two. The
            // closing tags are left for the catch-all removal below.
            result = Regex.Replace(result, @"<( )*td([^>])*>", "\t", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*br( )*>", "\r", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*li( )*>", "\r", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*div([^>])*>", "\r\r", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*tr([^>])*>", "\r\r", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*p([^>])*>", "\r\r", RegexOptions.IgnoreCase);
            // Removes every remaining tag, including the closing tags of the elements mapped
            // above.
            result = Regex.Replace(result, @"<[^>]*>", string.Empty, RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&nbsp;", " ", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&bull;", " * ", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&lsaquo;", "<", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&rsaquo;", ">", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&trade;", "(tm)", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&frasl;", "/", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&copy;", "(c)", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&reg;", "(r)", RegexOptions.IgnoreCase);
            // After the named entities above are mapped, any other entity with two to six
            // characters between & and ; is deleted.
            result = Regex.Replace(result, @"&(.{2,6});", string.Empty, RegexOptions.IgnoreCase);
            // Removes spaces or tabs left between the breaks and tabs produced by the tag mapping.
            // Example: \r \r becomes \r\r.
            result = Regex.Replace(result, "(\r)( )+(\r)", "\r\r", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "(\t)( )+(\t)", "\t\t", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "(\t)( )+(\r)", "\t\r", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "(\r)( )+(\t)", "\r\t", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "(\r)(\t)+(\r)", "\r\r", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "(\r)(\t)+", "\r\t", RegexOptions.IgnoreCase);

            // Repeatedly shortens carriage-return runs longer than two and tab runs longer than
            // four; the searched run grows by one character each pass. Example: six \r become four
            // after the first pass, where two non-overlapping triples are replaced, and two after
            // the second pass.
            string temp = "\r\r\r";
            string temp2 = "\t\t\t\t\t";
            for(int i = 0; i < result.Length; i++)
            {
                result = result.Replace(temp, "\r\r");
                result = result.Replace(temp2, "\t\t\t\t");
                temp += "\r";
                temp2 += "\t";
            }
            return result;
        }

        /// <summary>
        /// Replaces each of / : * ? " &lt; &gt; | with a space, so the length is kept. Example:
        /// a/b:c becomes "a b c".
        /// </summary>
        public String RemoveSpecialCharacters(String str)
        {
            return Regex.Replace(str, @"[/:*?""<>|]", " ", RegexOptions.Compiled);
        }
        
        /// <summary>
        /// Decodes base64 and reads the bytes as UTF-8. Input that is not valid base64 makes
        /// Convert.FromBase64String throw a FormatException.
        /// </summary>
        private String DecodeBase64(String value)
        {
            var bytes = Convert.FromBase64String(value);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Returns the literal text "null" for a null value, and otherwise the first element of an
        /// object array as text. A value that is not an object[] throws InvalidCastException, and
        /// an empty array throws IndexOutOfRangeException.
        /// </summary>
        private static String GetFirstItem(Object value)
        {
            if (value == null)
            {
                return "null";
            }
            return ((Object[])value)[0].ToString();
        }
        
        /// <summary>
        /// Depth-first search of nodes and their descendants for the first node whose FullPath
        /// equals path. A parent is tested before its children, and earlier siblings before later
        /// ones. Returns null when nothing matches.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, String path)
        {
            TreeNode tempNode = null;
            TreeNode rtnNode = null;

            foreach (TreeNode Node in nodes)
            {
                if (Node.FullPath == path)
                {
                    rtnNode = Node;
                    break;
                }

                if (Node.Nodes.Count > 0)
                {
                    tempNode = GetNodeFromPath(Node.Nodes, path);
                }

                if (tempNode != null)
                {
                    rtnNode = tempNode;
                    break;
                }
            }

            return rtnNode;
        }

        /// <summary>
        /// Lets the user pick a base folder, then creates a fresh XmailConverted_ subfolder named
        /// after the current time, so each run writes to its own folder. The time is
        /// DateTime.Now.ToString() in the current culture, with / and two other fixed strings
        /// removed and : and spaces turned into _. The stored OutPutPath ends with a backslash and
        /// is shown in textBox1.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                OutPutPath = dialog.SelectedPath;
                String date1 = System.DateTime.Now.ToString();
                date1 = date1.Replace("/", "");
                date1 = date1.Replace("오전", "");
                date1 = date1.Replace("오후", "");
                date1 = date1.Replace(":", "_");
                date1 = date1.Replace(" ", "_");

                OutPutPath = OutPutPath + "\\" + @"XmailConverted_" + date1 + @"\";
                Directory.CreateDirectory(OutPutPath);
                textBox1.Text = OutPutPath;

            }
        }
        
        /// <summary>
        /// Returns OutPutPath\DestinationStoreName\Container.pst. If that file already exists, the
        /// current time, with /, -, : and spaces removed, is appended to the store folder name
        /// instead, so a rerun starts a new store rather than reopening the old one.
        /// </summary>
        public String getPSTPath(String SelectedFolder) {
            string tmpPath = OutPutPath + "\\" + DestinationStoreName + "\\" + "Container.pst";
            
            if (File.Exists(tmpPath))
            {
                String date11 = DateTime.Now.ToString();
                date11 = date11.Replace("/", "");
                date11 = date11.Replace("-", "");
                date11 = date11.Replace(":", "");
                date11 = date11.Replace (" ", "");
                tmpPath = OutPutPath +  "\\" + DestinationStoreName + date11 + "\\" + "Container.pst";
            }
            return tmpPath;
        }

        /// <summary>
        /// Cancel button. After confirmation it raises stop_flag so LoadData stops at its next
        /// check, tries to suspend backgroundThread, and closes the form. Errors from the thread
        /// calls are ignored.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            DialogResult result = MessageBox.Show("Do you really want to cancel the process of saving emails.\r\nCurrent email saving to be terminated.", pd.pd_title, MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                stop_flag = 1;
                try
                {
                    if (backgroundThread.ThreadState == System.Threading.ThreadState.Running)
                    {
                        if (backgroundThread != null)
                        {
                            backgroundThread.Suspend();
                            backgroundThreadStart = null;
                        }
                    }
                }
                catch
                {

                }
                this.Close();
            }
        }

        /// <summary>
        /// Every close, including one started by Cancel, raises stop_flag. A running LoadData then
        /// ends after its current item and only releases the store.
        /// </summary>
        private void SaveData_FormClosing(object sender, FormClosingEventArgs e)
        {
            stop_flag = 1;
            try
            {
                if (backgroundThread.ThreadState == System.Threading.ThreadState.Running)
                {

                    if (backgroundThread != null)
                    {
                        backgroundThread.Suspend();
                        backgroundThreadStart = null;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Chooses an imageList1 index for a folder name and container class. The branches are
        /// tested in the order written and the first match wins: exact names come first, and the
        /// class checks join the later name checks. Anything unmatched gets 10. Example: "Deleted
        /// Items" gets 10 even with class IPF.Note, while a folder "Archive" with class IPF.Task
        /// gets 1. containerClass is read only when the names above fail to match, and must then be
        /// non-null.
        /// </summary>
        private int GetImageIndex(String _Str, String containerClass)
        {
            int rtnValue = 0;
            if (_Str == this.ProductName)
            {
                rtnValue = 0;
            }
            else if (_Str == "Top of Personal Folders" || _Str == "Top of Information Store")
            {
                rtnValue = 3;
            }
            else if (_Str == "Views" || _Str == "Common Views")
            {
                rtnValue = 10;
            }
            else if (_Str == "Finder")
            {
                rtnValue = 9;
            }
            else if (_Str == "Shortcuts")
            {
                rtnValue = 7;
            }
            else if (_Str == "Drafts")
            {
                rtnValue = 5;
            }
            else if (_Str == "Deleted Items")
            {
                rtnValue = 10;
            }
            else if (_Str == "Sent Items")
            {
                rtnValue = 4;
            }
            else if (_Str == "Inbox" || containerClass.Contains("IPF.Note") || containerClass.Contains("IPM.Note"))
            {
                rtnValue = 2;
            }
            else if (_Str == "Tasks" || containerClass.Contains("IPF.Task") || containerClass.Contains("IPM.Task"))
            {
                rtnValue = 1;
            }
            else if (_Str == "Contacts" || containerClass.Contains("IPF.Contact") || containerClass.Contains("IPM.Contact"))
            {
                rtnValue = 8;
            }
            else if (_Str == "Journal" || containerClass.Contains("IPF.Journal") || containerClass.Contains("IPM.Activity"))
            {
                rtnValue = 6;
            }
            else if (_Str == "Root")
            {
                rtnValue = 10;
            }
            else if (_Str == "Calendar" || _Str == "Appointments" || _Str == "Meetings" || containerClass.Contains("IPF.Appointment") || containerClass.Contains("IPM.Appointment"))
            {
                rtnValue = 9;
            }
            else if (_Str == "Notes")
            {
                rtnValue = 10;
            }
            else if (_Str == "Outbox")
            {
                rtnValue = 10;
            }
            else if (_Str == "Junk E-mail")
            {
                rtnValue = 10;
            }
            else
            {
                rtnValue = 10;
            }
            return rtnValue;
        }

        /// <summary>
        /// Builds folderTreeView from FolderList. An entry whose path reduces to empty becomes a
        /// top-level node: a directory entry whose TreePath equals rootPath, or another entry whose
        /// TreePath is just "ost". The remaining segments of every other entry are added as nested
        /// nodes, matched across the whole tree by their accumulated key, so shared prefixes reuse
        /// existing nodes. Root text plus segment texts make a node's FullPath equal its entry's
        /// TreePath, which CheckNodePath relies on. New nodes start checked and are recorded in
        /// FilterTreeNodeList.
        /// </summary>
        private void LoadFolderTree (String rootName)
        {
            int fileType = 10;
            char sep = System.IO.Path.DirectorySeparatorChar;
            foreach (folder_tree_node node in FolderList)
            {
                String path = "";
                TreeNode tN = null;

                String tmpStr = node.TreePath;
                if (node.type == "DIRECTORY")
                {
                    // Image index 11 marks entries whose tested path is an existing file: TreePath
                    // for directory entries, rootPath for the others. Any other entry gets 10.
                    if (File.Exists(tmpStr))
                    {
                        fileType = 11;
                    }
                    else
                    {
                        fileType = 10;
                    }
                }
                else
                {
                    if (File.Exists(node.rootPath))
                    {
                        fileType = 11;
                    }
                    else
                    {
                        fileType = 10;
                    }
                }

                if (!String.IsNullOrEmpty(tmpStr))
                {
                    if (node.type == "DIRECTORY")
                    {
                        // Example: rootPath C:\mail\Archive and TreePath C:\mail\Archive\Inbox\Old
                        // leave \Inbox\Old. That gives nodes Inbox and Old with keys Inbox\ and
                        // Inbox\Old\.
                        tmpStr = tmpStr.Replace(node.rootPath, "");
                    }
                    else
                    {
                        // For other entries every occurrence of "ost" is removed, so a TreePath of
                        // "ost" leaves an empty string and becomes the "ost" root node.
                        tmpStr = tmpStr.Replace(@"ost", "");
                    }
                    if (tmpStr == "")
                    {
                        TreeNode tN2 = null;
                        if (node.type == "DIRECTORY")
                        {
                            tN2 = folderTreeView.Nodes.Add(node.rootPath, node.rootPath, fileType, fileType);
                        }
                        else
                        {
                            tN2 = folderTreeView.Nodes.Add(@"ost", @"ost", fileType, fileType);
                        }
                        tN2.Checked = true;
                        FilterTreeNodeList.Add(tN2);
                    }
                    foreach (String subsubStr in tmpStr.Split(sep))
                    {
                        if (subsubStr != "")
                        {
                            path = path + subsubStr + sep;
                            // Find with searchAllChildren set looks the key up anywhere in the
                            // tree, and the first hit becomes the parent for the next segment.
                            TreeNode[] tarray = folderTreeView.Nodes.Find(path, true);

                            if (tarray.Length == 0)
                            {
                                if (tN == null)
                                {
                                    // A first-level segment always goes under Nodes[0], so a root
                                    // node must already exist at this point. An entry that creates
                                    // a root must therefore come earlier in FolderList.
                                    tN = folderTreeView.Nodes[0].Nodes.Add(path, subsubStr, fileType, fileType);
                                    tN.Checked = true;
                                    FilterTreeNodeList.Add(tN);
                                }
                                else
                                {
                                    tN = tN.Nodes.Add(path, subsubStr, fileType, fileType);
                                    tN.Checked = true;
                                    FilterTreeNodeList.Add(tN);
                                }
                            }
                            else
                            {
                                tN = tarray[0];
                            }
                            tN.Expand();
                        }
                    }
                }

            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Resets OutPutType to PST and fills the tree on a BackgroundWorker. FolderList must be
        /// set before the form loads, because LoadFolderTree enumerates it.
        /// </summary>
        private void SaveData_Load(object sender, EventArgs e)
        {
            OutPutType = "PST";
            try
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(LoadFolderTreeData);
                bw.RunWorkerAsync();
            }
            catch (System.Exception ex)
            {
            }
        }
        
        /// <summary>
        /// Runs on the worker thread. The two-second wait happens there, so it does not block the
        /// UI thread. The tree is then built and expanded through Invoke, because its nodes may
        /// only be changed on the thread that owns the control.
        /// </summary>
        public void LoadFolderTreeData(Object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (folderTreeView.InvokeRequired)
            {
                Thread.Sleep(2000);
                folderTreeView.Invoke(new MethodInvoker(delegate
                {
                    LoadFolderTree("Root");
                    folderTreeView.ExpandAll();
                }));
            }
            else
            {
                LoadFolderTree("Root");
                folderTreeView.ExpandAll();
            }
        }

        /// <summary>
        /// Each radio handler stores the key that LoadData tests. outlook_msg_rb and msg_rb both
        /// select "MSG", and the radio labelled EMLX maps to "EMLX1".
        /// </summary>
        private void outlook_pst_rb_CheckedChanged(object sender, EventArgs e)
        {
            OutPutType = "PST";
        }

        private void outlook_expso_rb_CheckedChanged(object sender, EventArgs e)
        {
            OutPutType = "EML";
        }

        private void outlook_eml_rb_CheckedChanged(object sender, EventArgs e)
        {
            OutPutType = "EMLX1";
        }

        private void toolStrip_rb_CheckedChanged(object sender, EventArgs e)
        {
            OutPutType = "MSG";
        }

        private void outlook_html_rb_CheckedChanged(object sender, EventArgs e)
        {
            OutPutType = "HTML";
        }

        private void outlook_text_rb_CheckedChanged(object sender, EventArgs e)
        {
            OutPutType = "Text";
        }

        private void MsgRadioButton_CheckedChanged_1(object sender, EventArgs e)
        {
            OutPutType = "MSG";
        }

        /// <summary>
        /// The culture list can be used only while the Localize box is checked.
        /// </summary>
        private void SucceeedCheckbox_CheckStateChanged(object sender, EventArgs e)
        {
            if (NameSucceeedCheckbox.Checked == true)
            {
                comboBoxStandart.Enabled = true;
            }
            else
            {
                comboBoxStandart.Enabled = false;
            }
        }
    }
}
