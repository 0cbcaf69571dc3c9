/*
 * A Windows Forms dialog that signs in to Office 365 or an on-premises Exchange server through
 * Exchange Web Services and uploads mail from local sources into that mailbox. The caller fills
 * FolderList, pd and SoftwareAs before showing it, and on load the entries in FolderList are drawn
 * as a checkable folder tree. Connect validates the inputs, then probes the server on a separate
 * thread while the UI thread keeps pumping messages, and the working service is left in the static
 * exservices field. After a successful login a BackgroundWorker walks FolderList again: for each
 * checked entry it finds or creates a matching folder under the mailbox root and stores it in
 * objImportFolder. It then uploads each message as raw MIME, read either from .eml/.msg files in a
 * directory or from a text file split on lines that start with "From ".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using Aspose.Email.Mapi;
using Aspose.Email;
using LumiSoft.Net.Mime;
using System.Text;
using Microsoft.Exchange.WebServices.Data;

namespace ValleTro
{
    /// <summary>
    /// The form holds both the connection state and the import loop. Work runs on a
    /// BackgroundWorker or a plain thread, and any change to a control goes back through Invoke on
    /// one of the form's controls; any control works as the target because they all belong to the
    /// same UI thread.
    /// </summary>
    public class Office365 : Form
    {
        /// <summary>
        /// Designer container; the ImageList is the only component registered with it, so Dispose
        /// releases the tree icons through it.
        /// </summary>
        private IContainer components = null;
        private GroupBox grpLogin;
        private GroupBox grpTree;
        private Button btnCancel;
        private Button btnConnect;
        private Label lblPassword;
        private Label lblstatus;
        private TextBox txtPassword;
        private TextBox txtUserName;
        private Label lblConnectionTitle;
        private Label lblConnection;
        /// <summary>
        /// Shown as "Office 365" and checked at start-up, which matches the initial "Live Mail"
        /// value of connectionType; while it is checked, ValidateForm takes the email-address path
        /// and the URL and version inputs stay disabled.
        /// </summary>
        private RadioButton optLiveMail;
        /// <summary>
        /// Checking it enables the server URL and version inputs through optOthers_CheckedChanged
        /// and switches ValidateForm to its Exchange path.
        /// </summary>
        private RadioButton optExchange;
        private Label LblUrld;
        /// <summary>
        /// Each node's Text is a path segment and its Name (key) is the cumulative relative path
        /// built in CreateTreeview; IsNodeChecked compares FullPath, which is built from the Text
        /// values.
        /// </summary>
        private TreeView folderTree;
        private GroupBox grpImport;
        private Label lblbrand;
        private ProgressBar pbstatus;
        private ImageList imageList;
        private Button btnFinish;
        private TextBox txtUrl;
        private Label Label6;
        /// <summary>
        /// Each item string must equal a case label in GetExchangeVersion; any other text,
        /// including an empty selection, falls through to that method's default version.
        /// </summary>
        private ComboBox cmbVersion;
        private PictureBox picHeader;
        private Panel pnlProgress;
        /// <summary>
        /// Spinner inside pnlProgress; LoadData sets Active to true when an import starts and back
        /// to false when it ends, which starts and stops the animation.
        /// </summary>
        private MRG.Controls.UI.LoadingCircle lblWait;
        private Label lblWaitText;

        /// <summary>
        /// Every node that CreateTreeview adds, roots included, in creation order; IsNodeChecked
        /// scans this list instead of walking the tree.
        /// </summary>
        private List<TreeNode> TreenodeList = new List<TreeNode>();
        /// <summary>
        /// Chooses the branch in TestConnection. Each radio-button handler writes its own value,
        /// and ValidateForm sets "Exchange Server" explicitly before connecting through that path.
        /// </summary>
        private string connectionType = "Live Mail";
        /// <summary>
        /// Empty after a successful connection; CreateService sets it to "Connection failed."
        /// whenever the probe does not succeed, and ValidateForm reads only its emptiness to decide
        /// the outcome.
        /// </summary>
        private string connectionError = "";
        /// <summary>
        /// Emailaddress, Password, exchVersion and ExchServerUrl hold copies of the login inputs,
        /// because the ThreadStart delegate that runs ConnectServer takes no arguments.
        /// </summary>
        private string Emailaddress = "";
        private string Password = "";
        private string exchVersion = "";
        private string ExchServerUrl = "";
        /// <summary>
        /// Written by TestConnection on the connect thread; CreateService reads it only after that
        /// thread has finished.
        /// </summary>
        private bool isConnected;
        /// <summary>
        /// Destination folder for the FolderList entry being imported; LoadData replaces it before
        /// each entry, and ImportOffice365Server uploads into it, silently skipping work when it is
        /// null.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder objImportFolder;
        /// <summary>
        /// Static, so every instance of the form and the static item builders share one service
        /// object; each connection attempt first clears it and then replaces it with a newly
        /// configured ExchangeService.
        /// </summary>
        public static ExchangeService exservices = new ExchangeService();

        /// <summary>
        /// Only builds the controls. FolderList and pd must be assigned before the form is shown,
        /// because Load builds the tree from FolderList and the validation messages take their
        /// caption from pd.pd_title.
        /// </summary>
        public Office365()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container, and with it the image list, before the base form
        /// disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the behaviour: Load to Office365_Load, Connect to
        /// Login_Click, Cancel to btnCancel_Click, the import button to StartProcess_Click, the two
        /// radio buttons to their CheckedChanged handlers, and AfterCheck to folderTree_AfterCheck.
        /// The Import group and the progress panel start hidden, the URL and version controls start
        /// disabled, and the image list supplies the icons at indexes 10 and 11 that CreateTreeview
        /// chooses between.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Office365));
            this.grpLogin = new System.Windows.Forms.GroupBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.cmbVersion = new System.Windows.Forms.ComboBox();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.LblUrld = new System.Windows.Forms.Label();
            this.optExchange = new System.Windows.Forms.RadioButton();
            this.optLiveMail = new System.Windows.Forms.RadioButton();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblstatus = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.grpTree = new System.Windows.Forms.GroupBox();
            this.folderTree = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblConnectionTitle = new System.Windows.Forms.Label();
            this.lblConnection = new System.Windows.Forms.Label();
            this.grpImport = new System.Windows.Forms.GroupBox();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.lblWait = new MRG.Controls.UI.LoadingCircle();
            this.lblWaitText = new System.Windows.Forms.Label();
            this.btnFinish = new System.Windows.Forms.Button();
            this.lblbrand = new System.Windows.Forms.Label();
            this.pbstatus = new System.Windows.Forms.ProgressBar();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.grpLogin.SuspendLayout();
            this.grpTree.SuspendLayout();
            this.grpImport.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // grpLogin
            // 
            this.grpLogin.Controls.Add(this.Label6);
            this.grpLogin.Controls.Add(this.cmbVersion);
            this.grpLogin.Controls.Add(this.txtUrl);
            this.grpLogin.Controls.Add(this.LblUrld);
            this.grpLogin.Controls.Add(this.optExchange);
            this.grpLogin.Controls.Add(this.optLiveMail);
            this.grpLogin.Controls.Add(this.txtPassword);
            this.grpLogin.Controls.Add(this.txtUserName);
            this.grpLogin.Controls.Add(this.lblPassword);
            this.grpLogin.Controls.Add(this.lblstatus);
            this.grpLogin.Controls.Add(this.btnCancel);
            this.grpLogin.Controls.Add(this.btnConnect);
            this.grpLogin.Location = new System.Drawing.Point(235, 87);
            this.grpLogin.Name = "grpLogin";
            this.grpLogin.Size = new System.Drawing.Size(487, 246);
            this.grpLogin.TabIndex = 0;
            this.grpLogin.TabStop = false;
            this.grpLogin.Text = "Login";
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Enabled = false;
            this.Label6.Location = new System.Drawing.Point(20, 98);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(93, 13);
            this.Label6.TabIndex = 12;
            this.Label6.Text = "Exchange Version";
            // 
            // cmbVersion
            // 
            this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersion.Enabled = false;
            this.cmbVersion.FormattingEnabled = true;
            this.cmbVersion.Items.AddRange(new object[] {
            "Exchange2007_SP1",
            "Exchange2010",
            "Exchange2010_SP1",
            "Exchange2010_SP2",
            "Exchange2013",
            "Exchange2013 SP1"});
            this.cmbVersion.Location = new System.Drawing.Point(151, 95);
            this.cmbVersion.Name = "cmbVersion";
            this.cmbVersion.Size = new System.Drawing.Size(314, 21);
            this.cmbVersion.TabIndex = 11;
            // 
            // txtUrl
            // 
            this.txtUrl.Enabled = false;
            this.txtUrl.Location = new System.Drawing.Point(151, 62);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(314, 20);
            this.txtUrl.TabIndex = 10;
            // 
            // LblUrld
            // 
            this.LblUrld.AutoSize = true;
            this.LblUrld.Enabled = false;
            this.LblUrld.Location = new System.Drawing.Point(20, 65);
            this.LblUrld.Name = "LblUrld";
            this.LblUrld.Size = new System.Drawing.Size(98, 13);
            this.LblUrld.TabIndex = 9;
            this.LblUrld.Text = "Exchange Server Url";
            // 
            // optExchange
            // 
            this.optExchange.AutoSize = true;
            this.optExchange.Location = new System.Drawing.Point(285, 29);
            this.optExchange.Name = "optExchange";
            this.optExchange.Size = new System.Drawing.Size(107, 17);
            this.optExchange.TabIndex = 7;
            this.optExchange.Text = "Exchange Server";
            this.optExchange.UseVisualStyleBackColor = true;
            this.optExchange.CheckedChanged += new System.EventHandler(this.optOthers_CheckedChanged);
            // 
            // optLiveMail
            // 
            this.optLiveMail.AutoSize = true;
            this.optLiveMail.Checked = true;
            this.optLiveMail.Location = new System.Drawing.Point(34, 29);
            this.optLiveMail.Name = "optLiveMail";
            this.optLiveMail.Size = new System.Drawing.Size(117, 17);
            this.optLiveMail.TabIndex = 6;
            this.optLiveMail.TabStop = true;
            this.optLiveMail.Text = "Office 365";
            this.optLiveMail.UseVisualStyleBackColor = true;
            this.optLiveMail.CheckedChanged += new System.EventHandler(this.optOther_CheckedChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(151, 158);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(314, 20);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(151, 128);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(314, 20);
            this.txtUserName.TabIndex = 4;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(20, 161);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(62, 13);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password";
            // 
            // lblstatus
            // 
            this.lblstatus.AutoSize = true;
            this.lblstatus.Location = new System.Drawing.Point(20, 131);
            this.lblstatus.Name = "lblstatus";
            this.lblstatus.Size = new System.Drawing.Size(116, 13);
            this.lblstatus.TabIndex = 2;
            this.lblstatus.Text = "Email / User Name";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(312, 198);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 32);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(151, 198);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(155, 32);
            this.btnConnect.TabIndex = 0;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.Login_Click);
            // 
            // grpTree
            // 
            this.grpTree.Controls.Add(this.folderTree);
            this.grpTree.Location = new System.Drawing.Point(2, 45);
            this.grpTree.Name = "grpTree";
            this.grpTree.Size = new System.Drawing.Size(227, 438);
            this.grpTree.TabIndex = 2;
            this.grpTree.TabStop = false;
            this.grpTree.Text = "Folders";
            // 
            // folderTree
            // 
            this.folderTree.CheckBoxes = true;
            this.folderTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderTree.FullRowSelect = true;
            this.folderTree.HideSelection = false;
            this.folderTree.ImageIndex = 0;
            this.folderTree.ImageList = this.imageList;
            this.folderTree.Location = new System.Drawing.Point(3, 16);
            this.folderTree.Name = "folderTree";
            this.folderTree.SelectedImageIndex = 0;
            this.folderTree.Size = new System.Drawing.Size(221, 419);
            this.folderTree.TabIndex = 21;
            this.folderTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.folderTree_AfterCheck);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "image00");
            this.imageList.Images.SetKeyName(1, "image01");
            this.imageList.Images.SetKeyName(2, "image02");
            this.imageList.Images.SetKeyName(3, "image03");
            this.imageList.Images.SetKeyName(4, "image04");
            this.imageList.Images.SetKeyName(5, "image05");
            this.imageList.Images.SetKeyName(6, "image06");
            this.imageList.Images.SetKeyName(7, "image07");
            this.imageList.Images.SetKeyName(8, "image08");
            this.imageList.Images.SetKeyName(9, "image09");
            this.imageList.Images.SetKeyName(10, "image10");
            this.imageList.Images.SetKeyName(11, "image11");
            // 
            // lblConnectionTitle
            // 
            this.lblConnectionTitle.AutoSize = true;
            this.lblConnectionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConnectionTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblConnectionTitle.Location = new System.Drawing.Point(544, 61);
            this.lblConnectionTitle.Name = "lblConnectionTitle";
            this.lblConnectionTitle.Size = new System.Drawing.Size(90, 13);
            this.lblConnectionTitle.TabIndex = 3;
            this.lblConnectionTitle.Text = "Connection:";
            // 
            // lblConnection
            // 
            this.lblConnection.AutoSize = true;
            this.lblConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConnection.ForeColor = System.Drawing.Color.Green;
            this.lblConnection.Location = new System.Drawing.Point(630, 61);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(92, 13);
            this.lblConnection.TabIndex = 4;
            this.lblConnection.Text = "Not connected";
            // 
            // grpImport
            // 
            this.grpImport.Controls.Add(this.pnlProgress);
            this.grpImport.Controls.Add(this.btnFinish);
            this.grpImport.Controls.Add(this.lblbrand);
            this.grpImport.Controls.Add(this.pbstatus);
            this.grpImport.Location = new System.Drawing.Point(232, 351);
            this.grpImport.Name = "grpImport";
            this.grpImport.Size = new System.Drawing.Size(490, 132);
            this.grpImport.TabIndex = 5;
            this.grpImport.TabStop = false;
            this.grpImport.Text = "Import";
            this.grpImport.Visible = false;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProgress.Controls.Add(this.lblWait);
            this.pnlProgress.Controls.Add(this.lblWaitText);
            this.pnlProgress.Location = new System.Drawing.Point(210, 79);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(255, 39);
            this.pnlProgress.TabIndex = 13;
            this.pnlProgress.Visible = false;
            // 
            // lblWait
            // 
            this.lblWait.Active = false;
            this.lblWait.BackColor = System.Drawing.Color.Transparent;
            this.lblWait.Color = System.Drawing.Color.DarkGray;
            this.lblWait.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWait.InnerCircleRadius = 5;
            this.lblWait.Location = new System.Drawing.Point(9, 3);
            this.lblWait.Name = "lblWait";
            this.lblWait.NumberSpoke = 12;
            this.lblWait.OuterCircleRadius = 11;
            this.lblWait.RotationSpeed = 80;
            this.lblWait.Size = new System.Drawing.Size(46, 33);
            this.lblWait.SpokeThickness = 2;
            this.lblWait.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.lblWait.TabIndex = 15;
            this.lblWait.Text = "lblWait";
            // 
            // lblWaitText
            // 
            this.lblWaitText.AutoSize = true;
            this.lblWaitText.Location = new System.Drawing.Point(57, 12);
            this.lblWaitText.Name = "lblWaitText";
            this.lblWaitText.Size = new System.Drawing.Size(158, 13);
            this.lblWaitText.TabIndex = 0;
            this.lblWaitText.Text = "Please wait...";
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(73, 83);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(101, 29);
            this.btnFinish.TabIndex = 2;
            this.btnFinish.Text = "Cancel";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.StartProcess_Click);
            // 
            // lblbrand
            // 
            this.lblbrand.AutoSize = true;
            this.lblbrand.Location = new System.Drawing.Point(6, 33);
            this.lblbrand.Name = "lblbrand";
            this.lblbrand.Size = new System.Drawing.Size(52, 13);
            this.lblbrand.TabIndex = 1;
            this.lblbrand.Text = "Status";
            // 
            // pbstatus
            // 
            this.pbstatus.Location = new System.Drawing.Point(6, 49);
            this.pbstatus.Name = "pbstatus";
            this.pbstatus.Size = new System.Drawing.Size(459, 23);
            this.pbstatus.TabIndex = 0;
            // 
            // picHeader
            // 
            this.picHeader.Image = ((System.Drawing.Image)(resources.GetObject("picHeader.Image")));
            this.picHeader.Location = new System.Drawing.Point(2, 0);
            this.picHeader.Name = "picHeader";
            this.picHeader.Size = new System.Drawing.Size(724, 43);
            this.picHeader.TabIndex = 6;
            this.picHeader.TabStop = false;
            // 
            // Office365
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 492);
            this.Controls.Add(this.picHeader);
            this.Controls.Add(this.grpImport);
            this.Controls.Add(this.lblConnection);
            this.Controls.Add(this.lblConnectionTitle);
            this.Controls.Add(this.grpTree);
            this.Controls.Add(this.grpLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Office365";
            this.Text = "Office 365";
            this.Load += new System.EventHandler(this.Office365_Load);
            this.grpLogin.ResumeLayout(false);
            this.grpLogin.PerformLayout();
            this.grpTree.ResumeLayout(false);
            this.grpImport.ResumeLayout(false);
            this.grpImport.PerformLayout();
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region private call event Method
        /// <summary>
        /// Starts the tree build and preselects a version. The combo box is filled during
        /// construction, so the selection can be made right away, even though the control stays
        /// disabled until Exchange Server is chosen.
        /// </summary>
        private void Office365_Load(object e, EventArgs i)
        {
            try
            {
                // The worker thread does no tree work itself: LoadFolderTreeData immediately
                // marshals back to the UI thread, so the tree appears shortly after Load returns
                // instead of being built inside the Load handler.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += LoadFolderTreeData;
                worker.RunWorkerAsync();
            }
            catch (Exception) { }
            // FindString returns the first item that starts with the text, ignoring case. With
            // items "Exchange2013" at index 4 and "Exchange2013 SP1" at index 5, it returns 4, so
            // the plain 2013 entry is selected.
            int index = cmbVersion.FindString("Exchange2013");
            cmbVersion.SelectedIndex = index;
        }
        #endregion

        #region public method
        /// <summary>
        /// DoWork handler that builds the folder tree from FolderList and expands every node. It is
        /// public and takes the BackgroundWorker signature so that it can be attached to a worker.
        /// </summary>
        public void LoadFolderTreeData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // When called on the worker thread, InvokeRequired is true, and Invoke blocks that
            // thread until the UI thread has built the whole tree. An exception thrown while
            // building is raised again on the worker thread.
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke((MethodInvoker)delegate ()
                {
                    CreateTreeview("REOS_00.Inbox");
                    folderTree.ExpandAll();
                });
            }
            else
            {
                CreateTreeview("REOS_00.Inbox");
                folderTree.ExpandAll();
            }

        }
        public TreeView treeView { get; set; }
        /// <summary>
        /// Any value other than "OSTSilent" caps each imported folder or mailbox file at the first
        /// 30 files or 31 messages, as traced in LoadData.
        /// </summary>
        public string SoftwareAs { get; set; }
        /// <summary>
        /// LoadData overwrites this with a fixed string at the start of every run, so a value set
        /// by the caller does not survive an import.
        /// </summary>
        public string DestinationStoreName { get; set; }
        public string SourceOSTPath { get; set; }
        /// <summary>
        /// Source entries to show and import. CreateTreeview and LoadData both enumerate it without
        /// a null check, so it must be set before the form loads. Its order matters: the tree needs
        /// a root node to exist before the first child segment is added.
        /// </summary>
        public List<folder_tree_node> FolderList { get; set; }
        public List<string> EMLFileList { get; set; }
        /// <summary>
        /// Must be assigned before validation or import runs, since most message boxes here read
        /// pd.pd_title as their caption.
        /// </summary>
        public Product pd { get; set; }
        public string Plan { get; set; }
        public string tempPath { get; set; }
        public bool subFolder { get; set; }

        #endregion
        #region private event method
        /// <summary>
        /// Closes the dialog. LoadData disables this button while an import runs and enables it
        /// again when the import ends.
        /// </summary>
        private void btnCancel_Click(object e, EventArgs i)
        {
            Close();
        }
        /// <summary>
        /// Converts FolderList into nodes. For each entry it strips the root part from TreePath. An
        /// empty remainder makes a root node; otherwise the remainder is split on '\' and each
        /// segment becomes a child keyed by its cumulative path. Example: rootPath
        /// "C:\Data\Mail.pst" and TreePath "C:\Data\Mail.pst\Inbox\Sub" leave "\Inbox\Sub", which
        /// adds "Inbox" (key "Inbox\") under the first root and "Sub" (key "Inbox\Sub\") under it.
        /// </summary>
        private void CreateTreeview(string rootFolder)
        {
            // Icon index 11 marks an entry whose backing file exists and 10 one whose file does
            // not. The value is recomputed for every entry, so this starting value is always
            // replaced.
            int imageIndex = 10;
            char seperator = '\\';
            foreach (folder_tree_node folder in FolderList)
            {
                string pathSeperate = "";
                TreeNode currentnode = null;
                string fullpath = folder.TreePath;
                // PST entries test TreePath itself, while other entries test rootPath. So a PST
                // subfolder, whose TreePath is not a real file, gets icon 10, while every node of
                // a non-PST source gets the same icon as its root file.
                if (folder.type == "PST")
                {
                    if (File.Exists(fullpath))
                    {
                        imageIndex = 11;
                    }
                    else
                    {
                        imageIndex = 10;
                    }
                }
                else
                {
                    if (File.Exists(folder.rootPath))
                    {
                        imageIndex = 11;
                    }
                    else
                    {
                        imageIndex = 10;
                    }
                }
                // Entries with a null or empty TreePath create no node at all, and LoadData will
                // not find a checked node for them either.
                if (!string.IsNullOrEmpty(fullpath))
                {
                    // String.Replace removes every occurrence, not just a leading one. For non-PST
                    // entries each "Messages" inside the path is removed, and the remainder
                    // usually starts with '\'.
                    if (folder.type == "PST")
                    {
                        fullpath = fullpath.Replace(folder.rootPath, "");
                    }
                    else
                    {
                        fullpath = fullpath.Replace("Messages", "");
                    }
                    // Only an entry whose TreePath is exactly the root (or only "Messages")
                    // creates a top-level node. It is checked by default, so a fresh tree selects
                    // everything for import.
                    if (fullpath == "")
                    {
                        TreeNode foldernode = null;
                        if (folder.type == "PST")
                        {
                            // Key and text are both the full rootPath, so a child's FullPath reads
                            // rootPath + "\" + segment, the same form as the PST TreePath strings
                            // that IsNodeChecked later compares against.
                            foldernode = folderTree.Nodes.Add(folder.rootPath, folder.rootPath, imageIndex, imageIndex);
                        }
                        else
                        {
                            foldernode = folderTree.Nodes.Add("Messages", "Messages", imageIndex, imageIndex);
                        }
                        foldernode.Checked = true;
                        TreenodeList.Add(foldernode);
                    }
                    // A leading separator produces an empty first segment, which the check below
                    // skips, so "\Inbox" yields just "Inbox".
                    foreach (string ss in fullpath.Split(seperator))
                    {
                        if (ss != "")
                        {
                            // The key accumulates with a trailing separator: "Inbox" gives
                            // "Inbox\", then "Sub" gives "Inbox\Sub\". Keys are relative to the
                            // root, so the same relative path under another root maps to the same
                            // key.
                            pathSeperate = pathSeperate + ss + seperator;
                            // Find with searchAllChildren true matches node Names anywhere in the
                            // tree, so an existing key is reused rather than duplicated, whichever
                            // root it sits under.
                            TreeNode[] foundNodes = folderTree.Nodes.Find(pathSeperate, true);
                            if (foundNodes.Length == 0)
                            {
                                if (currentnode == null)
                                {
                                    // The first new segment of each path always goes under
                                    // Nodes[0], the first root node added. If no root exists yet,
                                    // indexing Nodes[0] throws, which is why a root entry must
                                    // come before its children in FolderList.
                                    currentnode = folderTree.Nodes[0].Nodes.Add(pathSeperate, ss, imageIndex, imageIndex);
                                    currentnode.Checked = true;
                                    TreenodeList.Add(currentnode);
                                }
                                else
                                {
                                    currentnode = currentnode.Nodes.Add(pathSeperate, ss, imageIndex, imageIndex);
                                    currentnode.Checked = true;
                                    TreenodeList.Add(currentnode);
                                }
                            }
                            else
                            {
                                // An existing node becomes the parent for the next segment, so
                                // adding "Inbox\Sub" after "Inbox" nests Sub under the Inbox node
                                // already present.
                                currentnode = foundNodes[0];
                            }
                            // Expands each node on the path as it is built; LoadFolderTreeData
                            // also calls ExpandAll afterwards, so the whole tree ends up open.
                            currentnode.Expand();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks the inputs for the selected connection type and then connects synchronously
        /// through CreateService. It returns true only when the connection succeeded, and on
        /// success it also sets the status label to "Connected" and locks the login group. Each
        /// failed check shows a message and puts focus on the offending field.
        /// </summary>
        private bool ValidateForm()
        {
            if (optLiveMail.Checked)
            {
                if (string.IsNullOrEmpty(txtUserName.Text))
                {
                    MessageBox.Show("Please enter your username.", pd.pd_title);
                    txtUserName.Focus();
                    return false;
                }
                else if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Please enter your password.", pd.pd_title);
                    txtPassword.Focus();
                    return false;
                }
                else
                {
                    if ((txtUserName.Text.Length <= 4) || (!txtUserName.Text.Contains("@")) || (!txtUserName.Text.Substring(txtUserName.Text.IndexOf('@')).Contains(".")))
                    {
                        MessageBox.Show("Please enter valid emailid.", pd.pd_title);
                        txtUserName.Focus();
                        return false;
                    }
                    else
                    {
                        // CreateService does not return until the connect thread ends, so the wait
                        // cursor covers the whole probe; the cursor is restored before the result
                        // is examined.
                        this.Cursor = Cursors.WaitCursor;
                        lblConnection.Visible = true;
                        if (!optLiveMail.Checked && !optExchange.Checked)
                        {
                            optLiveMail.Checked = true;
                            optExchange.Checked = false;
                        }
                        // The URL argument is empty, and the Live Mail branch of TestConnection
                        // ignores both the URL and the version text, so the preselected combo
                        // value has no effect here.
                        CreateService(txtUserName.Text, txtPassword.Text, cmbVersion.Text, "");
                        this.Cursor = Cursors.Default;
                        // Success is read from connectionError rather than the return value of
                        // TestConnection; CreateService leaves it empty only when isConnected came
                        // back true.
                        if (string.IsNullOrEmpty(connectionError))
                        {
                            lblConnection.Text = "Connected";
                            // Disabling the login group stops the credentials or the connection
                            // type from being changed while the import set up by Login_Click runs;
                            // LoadData enables the group again when it finishes.
                            grpLogin.Enabled = false;
                            return true;
                        }
                        else
                        {
                            lblConnection.Text = "Not connected";
                            MessageBox.Show("Could not connect. Please verify username and password\r\n\r\n" + connectionError + "\r\n\r\nContact your Administrator", pd.pd_title);
                            return false;
                        }
                    }
                }
            }
            else
            {
                // The Exchange path checks URL, version, user name and password in that order and
                // stops at the first empty one. It does not run the email-shape test, so a plain
                // user name is accepted here.
                if (string.IsNullOrEmpty(txtUrl.Text))
                {
                    MessageBox.Show(this, "Please Enter Exchange Url", "Information", MessageBoxButtons.OK);
                    txtUrl.Focus();
                    return false;
                }
                else if (string.IsNullOrEmpty(cmbVersion.Text))
                {
                    MessageBox.Show("Please Select Exchange Version.", pd.pd_title);
                    cmbVersion.Focus();
                    return false;
                }
                else if (string.IsNullOrEmpty(txtUserName.Text))
                {
                    MessageBox.Show("Please Enter Username.", pd.pd_title);
                    txtUserName.Focus();
                    return false;
                }
                else if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Please Enter Password.", pd.pd_title);
                    txtPassword.Focus();
                    return false;
                }
                else
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Set here instead of relying on the radio-button handlers, so TestConnection
                    // always takes the Exchange branch for this path.
                    connectionType = "Exchange Server";
                    CreateService(txtUserName.Text, txtPassword.Text, cmbVersion.Text, txtUrl.Text);
                    this.Cursor = Cursors.Default;
                    if (string.IsNullOrEmpty(connectionError))
                    {
                        lblConnection.Text = "Connected";
                        grpLogin.Enabled = false;
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("Could not connect. Please verify server, username and password\r\n\r\n" + connectionError + "\r\n\r\nContact your Administrator", pd.pd_title);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the connect thread. It builds a new ExchangeService for the current
        /// connectionType and proves the credentials by listing the folders under the message root.
        /// Any failure of that call gives false, and a connectionType matching neither branch also
        /// gives false.
        /// </summary>
        private bool TestConnection(string userName, string password, string serverUrl)
        {
            isConnected = false;

            try
            {
                switch (connectionType)
                {
                    case "Live Mail":
                        // No version argument, so the EWS Managed API's default requested version
                        // is used; the endpoint is the fixed Office 365 EWS address set on the
                        // next lines.
                        exservices = new ExchangeService();
                        exservices.Credentials = new WebCredentials(userName, password);
                        exservices.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");

                        Mailbox mailbox = new Mailbox(userName);

                        try
                        {
                            // The listing is only a probe: its result is discarded, and success
                            // simply means the server accepted the credentials and answered.
                            FolderView folderView = new FolderView(Int32.MaxValue);
                            exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, folderView);
                            isConnected = true;
                        }
                        catch (Exception)
                        {
                            isConnected = false;
                        }
                        break;
                    case "Exchange Server":
                    case "Exchange OR Office 365":
                        // exchVersion holds the combo box text copied by CreateService, and
                        // GetExchangeVersion maps it to the version sent with each request.
                        ExchangeVersion exchangeVersion = GetExchangeVersion(exchVersion);
                        exservices = new ExchangeService(exchangeVersion);
                        exservices.UseDefaultCredentials = false;
                        exservices.Credentials = new WebCredentials(userName, password);
                        exservices.Url = new Uri("https://" + serverUrl + "/ews/Exchange.asmx");

                        Mailbox mailbox1 = new Mailbox(userName);
                        try
                        {
                            FolderView folderView = new FolderView(Int32.MaxValue);
                            exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, folderView);
                            isConnected = true;
                        }
                        catch (Exception)
                        {
                            isConnected = false;
                        }
                        break;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                isConnected = false;
            }
            return isConnected;
        }
        /// <summary>
        /// Connect button. It validates and connects, and only on success reveals the Import group
        /// and starts the import on a BackgroundWorker, so the folders checked at this moment are
        /// the ones uploaded.
        /// </summary>
        private void Login_Click(object e, EventArgs i)
        {
            if (ValidateForm())
            {
                grpImport.Visible = true;

                try
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    // LoadData runs on the worker thread and sends its UI changes through Invoke,
                    // so the form stays responsive while messages upload.
                    worker.DoWork += LoadData;
                    worker.RunWorkerAsync();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Copies the inputs into fields, resets the result and runs ConnectServer on a new thread.
        /// It then blocks, pumping Windows messages, until that thread ends. Afterwards
        /// connectionError is empty exactly when isConnected is true.
        /// </summary>
        void CreateService(string userName, string password, string Version, string exchServerUrl)
        {
            Emailaddress = userName;
            Password = password;
            exchVersion = Version;
            ExchServerUrl = exchServerUrl;
            // Both results are reset first, so a success or error left over from an earlier
            // attempt cannot leak into this one.
            isConnected = false;
            connectionError = "";
            Thread thread = new Thread(new ThreadStart(ConnectServer));
            // Application.DoEvents below lets clicks through during the wait, so the button is
            // disabled to keep a second Connect from entering this method while a probe is
            // running.
            btnConnect.Enabled = false;
            thread.Start();
            // Polls every 100 ms; DoEvents keeps the window painting and responding, while the
            // wait cursor set by ValidateForm signals the block.
            while (thread.IsAlive)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            btnConnect.Enabled = true;
            if (!isConnected)
            {
                connectionError = "Connection failed.";
            }
        }
        /// <summary>
        /// Thread entry point for the probe. It clears the shared service first, so if
        /// TestConnection fails before creating a new one, exservices stays null instead of
        /// pointing at the previous connection. Exceptions are swallowed, leaving isConnected
        /// false.
        /// </summary>
        void ConnectServer()
        {
            try
            {
                exservices = null;
                isConnected = TestConnection(Emailaddress, Password, ExchServerUrl);
            }
            catch
            {
                // Do nothing
            }
        }
        /// <summary>
        /// Maps the combo box text to the EWS version enum. Example: "Exchange2013 SP1", with its
        /// space, maps to Exchange2013_SP1; unknown or empty text falls to the default,
        /// Exchange2010_SP1.
        /// </summary>
        private static ExchangeVersion GetExchangeVersion(string exchVersion)
        {
            ExchangeVersion exVersion = ExchangeVersion.Exchange2010_SP2;
            switch (exchVersion)
            {
                case "Exchange2007_SP1":
                    exVersion = ExchangeVersion.Exchange2007_SP1;
                    break;
                case "Exchange2010":
                    exVersion = ExchangeVersion.Exchange2010;
                    break;
                case "Exchange2010_SP1":
                    exVersion = ExchangeVersion.Exchange2010_SP1;
                    break;
                case "Exchange2010_SP2":
                    exVersion = ExchangeVersion.Exchange2010_SP2;
                    break;
                case "Exchange2013":
                    exVersion = ExchangeVersion.Exchange2013;
                    break;
                case "Exchange2013 SP1":
                    exVersion = ExchangeVersion.Exchange2013_SP1;
                    break;
                default:
                    exVersion = ExchangeVersion.Exchange2010_SP1;
                    break;
            }
            return exVersion;
        }
        /// <summary>
        /// Wired to optLiveMail, so it runs both when Office 365 is selected and when it is
        /// deselected. The enable state follows the button, but connectionType is set to "Live
        /// Mail" in both cases.
        /// </summary>
        private void optOther_CheckedChanged(object e, EventArgs i)
        {
            if (optLiveMail.Checked)
            {
                LblUrld.Enabled = false;
                txtUrl.Enabled = false;
                Label6.Enabled = false;
                cmbVersion.Enabled = false;
            }
            else
            {
                LblUrld.Enabled = true;
                txtUrl.Enabled = true;
                Label6.Enabled = true;
                cmbVersion.Enabled = true;
            }
            connectionType = "Live Mail";
        }
        private void btnExit_Click(object e, EventArgs i)
        {
            Close();
        }

        private void HelpOSTtoOffice365_Click(object e, EventArgs i)
        {
        }
        /// <summary>
        /// Returns the Checked state of the first node in TreenodeList whose FullPath equals
        /// nodePath, and false when no node matches. Example: a PST root with text
        /// "C:\Data\Mail.pst" and a child "Inbox" has FullPath "C:\Data\Mail.pst\Inbox", so
        /// TreePath "C:\Data\Mail.pst\Inbox" finds it.
        /// </summary>
        private bool IsNodeChecked(string nodePath)
        {
            bool functionReturnValue = false;
            foreach (TreeNode treenode in TreenodeList)
            {
                if (treenode.FullPath == nodePath)
                {
                    if (treenode.Checked)
                    {
                        functionReturnValue = true;
                        break;
                    }
                    else
                    {
                        functionReturnValue = false;
                        break;
                    }
                }
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Sets every descendant of node to isChecked, depth first; a leaf returns straight away.
        /// Because the only return statements give false, the early exit inside the loop is never
        /// taken and the result is always false.
        /// </summary>
        private bool RecursiveFormsCheck(TreeNode node, bool isChecked)
        {
            if (node.Nodes.Count == 0)
            {
                return false;
            }

            foreach (TreeNode subNode in node.Nodes)
            {
                // Assigning Checked on a node of a live tree raises AfterCheck again for that
                // child, which re-enters this method through folderTree_AfterCheck, so
                // grandchildren are set both by the event and by the direct recursive call below.
                subNode.Checked = isChecked;
                if (RecursiveFormsCheck(subNode, isChecked))
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Uploads one message file into the folder fid as a mailbox item. The file's bytes are
        /// sent unchanged as the item's MIME content with UTF-8 declared as the charset, and MAPI
        /// message flags are set before saving. A failed save or read shows its error and returns,
        /// so the caller's loop moves on to the next file.
        /// </summary>
        private void CreatePostInFolder(FolderId fid, string emlpath)
        {
            try
            {
                string fileName = emlpath;
                EmailMessage message = new EmailMessage(exservices);
                byte[] fileData = File.ReadAllBytes(fileName);
                message.MimeContent = new MimeContent("UTF-8", fileData);
                ExtendedPropertyDefinition PidTagMessageFlags = new ExtendedPropertyDefinition(0x0E07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                message.SetExtendedProperty(PidTagMessageFlags, 1); // Read
                try
                {
                    message.Save(fid);
                }
                catch (Exception ex) { MessageBox.Show(ex.Message); }
                message = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Entry point that LoadData uses for each file. It uploads into objImportFolder, so
        /// LoadData must set that field for the current folder first; when GetFolder produced null,
        /// the file is skipped without any message.
        /// </summary>
        public void ImportOffice365Server(string itemType, string emlpath)
        {
            try
            {
                if (objImportFolder != null)
                {
                    CreatePostInFolder(objImportFolder.Id, emlpath);
                }
            }
            catch { }
        }
        /// <summary>
        /// Builds an EWS Contact from a MapiMessage converted by Aspose and saves it into fid. Each
        /// group of fields sits in its own try, so a failure in one group keeps the fields already
        /// set and moves on. A save failure is ignored, while a failed conversion or cast shows its
        /// message.
        /// </summary>
        private static void CreateEmailContact(FolderId fid, MapiMessage message)
        {
            try
            {
                Contact entryItem = new Contact(exservices);
                MapiContact itemx = new MapiContact();
                PhysicalAddressEntry HomeAddress = new PhysicalAddressEntry();
                PhysicalAddressEntry BusinessAddress = new PhysicalAddressEntry();
                PhysicalAddressEntry OtherAddress = new PhysicalAddressEntry();
                EmailAddress Emailx = new EmailAddress();
                EmailAddress Emailx1 = new EmailAddress();
                EmailAddress Emailx2 = new EmailAddress();
                // The cast throws when the message does not convert to a contact, and the outer
                // catch then reports the error, so nothing is saved for that message.
                itemx = (MapiContact)message.ToMapiMessageItem();
                string strFullName = itemx.NameInfo.DisplayName;
                // Empty names and fields are skipped throughout, leaving the EWS properties unset
                // instead of assigning empty strings.
                if (!string.IsNullOrEmpty(strFullName))
                {
                    try
                    {
                        entryItem.DisplayName = strFullName;
                    }
                    catch { }
                }
                try
                {
                    entryItem.GivenName = itemx.NameInfo.GivenName;
                    entryItem.MiddleName = itemx.NameInfo.MiddleName;
                    entryItem.Surname = itemx.NameInfo.Surname;
                    entryItem.FileAsMapping = FileAsMapping.LastCommaFirst;
                }
                catch { }
                try
                {
                    string strCompanyName = itemx.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(strCompanyName))
                    {
                        entryItem.CompanyName = strCompanyName;
                    }
                    string strDepartment = itemx.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(strDepartment))
                    {
                        entryItem.Department = strDepartment;
                    }
                    string strManager = itemx.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(strManager))
                    {
                        entryItem.Manager = strManager;
                    }
                    string strOffice = itemx.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(strOffice))
                    {
                        entryItem.OfficeLocation = strOffice;
                    }
                    string strProfession = itemx.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(strProfession))
                    {
                        entryItem.Profession = strProfession;
                    }
                    string strTitle = itemx.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(strTitle))
                    {
                        entryItem.JobTitle = strTitle;
                    }
                    string strAssistant = itemx.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(strAssistant))
                    {
                        entryItem.AssistantName = strAssistant;
                    }
                    string strPersoanlPage = itemx.PersonalInfo.PersonalHomePage;
                    string strBusinessPage = itemx.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(strBusinessPage))
                    {
                        entryItem.BusinessHomePage = strBusinessPage;
                    }
                    string strSpouse = itemx.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(strSpouse))
                    {
                        entryItem.SpouseName = strSpouse;
                    }
                    string strhomeAddress = itemx.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(strhomeAddress))
                    {
                        HomeAddress.Street = strhomeAddress;
                    }
                    string strhomeCity = itemx.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(strhomeCity))
                    {
                        HomeAddress.City = strhomeCity;
                    }
                    string strHomeCountry = itemx.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(strHomeCountry))
                    {
                        HomeAddress.CountryOrRegion = strHomeCountry;
                    }
                    string strHomeCountryCode = itemx.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(strHomeCountryCode))
                    {
                        // The country code is appended directly after any country already stored,
                        // with no separator: a Country of "Canada" with CountryCode "CA" yields
                        // "CanadaCA". Only the home address uses the country code.
                        HomeAddress.CountryOrRegion = HomeAddress.CountryOrRegion + strHomeCountryCode;
                    }
                    string strHomePostalCode = itemx.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(strHomePostalCode))
                    {
                        HomeAddress.PostalCode = strHomePostalCode;
                    }
                    string strHomePOBox = itemx.PhysicalAddresses.HomeAddress.PostOfficeBox;
                    string strHomeState = itemx.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(strHomeState))
                    {
                        HomeAddress.State = strHomeState;
                    }
                    // Street is filled from Address first and then overwritten by Street when both
                    // are present, so the Street field wins; the work and other addresses follow
                    // the same order.
                    string strHomeStreet = itemx.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(strHomeStreet))
                    {
                        HomeAddress.Street = strHomeStreet;
                    }

                    string strWorkAddress = itemx.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(strWorkAddress))
                    {
                        BusinessAddress.Street = strWorkAddress;
                    }
                    string strWorkCity = itemx.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(strWorkCity))
                    {
                        BusinessAddress.City = strWorkCity;
                    }
                    string strWorkCountry = itemx.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(strWorkCountry))
                    {
                        BusinessAddress.CountryOrRegion = strWorkCountry;
                    }
                    string strWorkCountryCode = itemx.PhysicalAddresses.WorkAddress.CountryCode;
                    string strWorkPostalCode = itemx.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(strWorkPostalCode))
                    {
                        BusinessAddress.PostalCode = strWorkPostalCode;
                    }
                    string strWorkPOBox = itemx.PhysicalAddresses.WorkAddress.PostOfficeBox;
                    string strWorkState = itemx.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(strWorkState))
                    {
                        BusinessAddress.State = strWorkState;
                    }
                    string strWorkStreet = itemx.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(strWorkStreet))
                    {
                        BusinessAddress.Street = strWorkStreet;
                    }
                    string stOtherAddress = itemx.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(stOtherAddress))
                    {
                        OtherAddress.Street = stOtherAddress;
                    }
                    string strOtherCity = itemx.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(strOtherCity))
                    {
                        OtherAddress.City = strOtherCity;
                    }
                    string strOtherCountry = itemx.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(strOtherCountry))
                    {
                        OtherAddress.CountryOrRegion = strOtherCountry;
                    }
                    string strOtherCountryCode = itemx.PhysicalAddresses.OtherAddress.CountryCode;
                    string strOtherPostalCode = itemx.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(strOtherPostalCode))
                    {
                        OtherAddress.PostalCode = strOtherPostalCode;
                    }
                    string strOtherPOBox = itemx.PhysicalAddresses.OtherAddress.PostOfficeBox;
                    string strOtherState = itemx.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(strOtherState))
                    {
                        OtherAddress.State = strOtherState;
                    }
                    string strOtherStreet = itemx.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(strOtherStreet))
                    {
                        OtherAddress.Street = strOtherStreet;
                    }
                    // All three address entries are stored even when none of their fields were
                    // filled; an exception anywhere earlier in this group skips these assignments.
                    entryItem.PhysicalAddresses[PhysicalAddressKey.Business] = BusinessAddress;
                    entryItem.PhysicalAddresses[PhysicalAddressKey.Home] = HomeAddress;
                    entryItem.PhysicalAddresses[PhysicalAddressKey.Other] = OtherAddress;
                }
                catch { }
                try
                {
                    // Each email slot is stored only when its display name or address was
                    // non-empty, so unused slots are left out of the contact.
                    bool stremail1 = false;
                    string str_stremail1display = itemx.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(str_stremail1display))
                    {
                        Emailx.Name = str_stremail1display;
                        stremail1 = true;
                    }
                    string str_stremail = itemx.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(str_stremail))
                    {
                        Emailx.Address = str_stremail;
                        stremail1 = true;
                    }
                    bool stremail2 = false;
                    string str_stremail2display = itemx.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(str_stremail2display))
                    {
                        Emailx1.Name = str_stremail2display;
                        stremail2 = true;
                    }
                    string str_stremail2 = itemx.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(str_stremail2))
                    {
                        Emailx1.Address = str_stremail2;
                        stremail2 = true;
                    }
                    bool stremail3 = false;
                    string str_stremail3display = itemx.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(str_stremail3display))
                    {
                        Emailx2.Name = str_stremail3display;
                        stremail3 = true;
                    }
                    string str_stremail3 = itemx.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(str_stremail3))
                    {
                        Emailx2.Address = str_stremail3;
                        stremail3 = true;
                    }
                    if (stremail1)
                    {
                        entryItem.EmailAddresses[EmailAddressKey.EmailAddress1] = Emailx;
                    }
                    if (stremail2)
                    {
                        entryItem.EmailAddresses[EmailAddressKey.EmailAddress2] = Emailx1;
                    }
                    if (stremail3)
                    {
                        entryItem.EmailAddresses[EmailAddressKey.EmailAddress3] = Emailx2;
                    }
                }
                catch { }
                try
                {
                    string strheaderassttel = itemx.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(strheaderassttel))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.AssistantPhone] = strheaderassttel;
                    }
                    string str_BusinessPhone2 = itemx.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(str_BusinessPhone2))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = str_BusinessPhone2;
                    }
                    string str_BusinessPhone = itemx.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(str_BusinessPhone))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.BusinessPhone] = str_BusinessPhone;
                    }
                    string str_CallbackTelephoneNumber = itemx.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(str_CallbackTelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.Callback] = str_CallbackTelephoneNumber;
                    }

                    // The two fax numbers come from ElectronicAddresses, not from Telephones, but
                    // end up in the same PhoneNumbers dictionary.
                    string str_hFax = itemx.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(str_hFax))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.HomeFax] = str_hFax;
                    }

                    string str_btfax = itemx.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(str_btfax))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.BusinessFax] = str_btfax;
                    }

                    string str_CarTelephoneNumber = itemx.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(str_CarTelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.CarPhone] = str_CarTelephoneNumber;
                    }
                    string str_CompanyMainTelephoneNumber = itemx.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(str_CompanyMainTelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = str_CompanyMainTelephoneNumber;
                    }
                    string str_Home2TelephoneNumber = itemx.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(str_Home2TelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.HomePhone2] = str_Home2TelephoneNumber;
                    }
                    string str_HomeTelephoneNumber = itemx.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(str_HomeTelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.HomePhone] = str_HomeTelephoneNumber;
                    }
                    string str_IsdnNumber = itemx.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(str_IsdnNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.Isdn] = str_IsdnNumber;
                    }
                    string sstr_MobileTelephoneNumber = itemx.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(sstr_MobileTelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.MobilePhone] = sstr_MobileTelephoneNumber;
                    }
                    string str_OtherTelephoneNumber = itemx.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(str_OtherTelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.OtherTelephone] = str_OtherTelephoneNumber;
                    }
                    string str_PagerTelephoneNumber = itemx.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(str_PagerTelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.Pager] = str_PagerTelephoneNumber;
                    }
                    string str_PrimaryTelephoneNumber = itemx.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(str_PrimaryTelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = str_PrimaryTelephoneNumber;
                    }
                    string str_RadioTelephoneNumber = itemx.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(str_RadioTelephoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.RadioPhone] = str_RadioTelephoneNumber;
                    }
                    string str_TelexNumber = itemx.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(str_TelexNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.Telex] = str_TelexNumber;
                    }
                    string str_TtyTddPhoneNumber = itemx.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(str_TtyTddPhoneNumber))
                    {
                        entryItem.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = str_TtyTddPhoneNumber;
                    }
                    string strInitial = itemx.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(strInitial))
                    {
                        entryItem.Initials = strInitial;
                    }
                    string strNickName = itemx.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(strNickName))
                    {
                        entryItem.NickName = strNickName;
                    }
                    // The body is set last in this group, so an exception from any phone or name
                    // field above leaves it unset.
                    string strbody = itemx.Body;
                    if (!string.IsNullOrEmpty(strbody))
                    {
                        entryItem.Body = strbody;
                    }
                }
                catch { }
                // A rejected save is silently ignored, so the caller gets no signal that the
                // contact was not created.
                try
                {
                    entryItem.Save(fid);
                }
                catch (Exception) { }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Builds an EWS Appointment from a MAPI calendar item and saves it into fid. The cast and
        /// all field copies share one try, so a message that is not a calendar item still produces
        /// a save attempt for an empty appointment, and every failure here is silent.
        /// </summary>
        private static void CreateEmailAppointment(FolderId fid, MapiMessage message)
        {
            try
            {
                Appointment entryItem = new Appointment(exservices);
                MapiCalendar CalenderSource = new MapiCalendar();
                try
                {
                    CalenderSource = (MapiCalendar)message.ToMapiMessageItem();
                    entryItem.Body = CalenderSource.Body;
                    // Each attachment is added in its own try, so one unreadable attachment is
                    // dropped without losing the others or the fields set after the loop.
                    if (CalenderSource.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment mapiAttachment in CalenderSource.Attachments)
                        {
                            try
                            {
                                entryItem.Attachments.AddFileAttachment(mapiAttachment.FileName, mapiAttachment.BinaryData);
                            }
                            catch { }
                        }
                    }
                    // Start and End are set after the attachments; an exception while copying
                    // stops the copy at that point, but the save below still runs.
                    entryItem.Start = CalenderSource.StartDate;
                    entryItem.Subject = CalenderSource.Subject;
                    entryItem.Location = CalenderSource.Location;
                    entryItem.End = CalenderSource.EndDate;
                }
                catch { }
                try
                {
                    entryItem.Save(fid);
                }
                catch (Exception) { }
            }
            catch (Exception) { }


        }
        /// <summary>
        /// Builds a plain-text EWS message with ItemClass IPM.Note from the MAPI message's subject
        /// and body and saves it into fid; every failure is ignored.
        /// </summary>
        private static void CreateEmailNote(FolderId fid, MapiMessage message)
        {
            try
            {
                EmailMessage entryItem = new EmailMessage(exservices);
                try
                {
                    entryItem.Body = new MessageBody(Microsoft.Exchange.WebServices.Data.BodyType.Text, message.Body);
                    entryItem.ItemClass = "IPM.Note";
                    entryItem.Subject = message.Subject;
                }
                catch { }
                try
                {
                    entryItem.Save(fid);
                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Same shape as CreateEmailTodo except that it takes the service as a parameter, which
        /// hides the static exservices field inside this method.
        /// </summary>
        private static void CreateEmailTask(ExchangeService exservices, FolderId fid, MapiMessage message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task entryItem = new Microsoft.Exchange.WebServices.Data.Task(exservices);
                MapiTask TaskSource = new MapiTask();
                // The cast sits outside the inner try, so a message that does not convert to a
                // task throws to the outer catch and nothing is saved, unlike the appointment
                // path.
                TaskSource = (MapiTask)message.ToMapiMessageItem();
                try
                {
                    entryItem.Body = TaskSource.Body;
                    if (TaskSource.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment mapiAttachment in TaskSource.Attachments)
                        {
                            try
                            {
                                entryItem.Attachments.AddFileAttachment(mapiAttachment.FileName, mapiAttachment.BinaryData);
                            }
                            catch { }
                        }
                    }
                    entryItem.StartDate = TaskSource.StartDate;
                    entryItem.Subject = TaskSource.Subject;
                    entryItem.DueDate = TaskSource.DueDate;
                }
                catch { }
                try
                {
                    entryItem.Save(fid);
                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Builds an EWS Task from a MAPI task (body, attachments, start date, subject, due date)
        /// using the static service and saves it into fid, ignoring failures.
        /// </summary>
        private static void CreateEmailTodo(FolderId fid, MapiMessage message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task entryItem = new Microsoft.Exchange.WebServices.Data.Task(exservices);
                MapiTask TaskSource = new MapiTask();
                TaskSource = (MapiTask)message.ToMapiMessageItem();
                try
                {
                    entryItem.Body = TaskSource.Body;
                    if (TaskSource.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment mapiAttachment in TaskSource.Attachments)
                        {
                            try
                            {
                                entryItem.Attachments.AddFileAttachment(mapiAttachment.FileName, mapiAttachment.BinaryData);
                            }
                            catch { }
                        }
                    }
                    entryItem.StartDate = TaskSource.StartDate;
                    entryItem.Subject = TaskSource.Subject;
                    entryItem.DueDate = TaskSource.DueDate;
                }
                catch { }
                try
                {
                    entryItem.Save(fid);
                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Walks a backslash-separated path down from the mailbox's message root, reusing a child
        /// folder whose display name matches each segment and creating any that are missing with
        /// the normalised folder class. It returns the last folder, or null on any error. Example:
        /// "\Mail.pst\Inbox" finds or creates "Mail.pst" under the root, then "Inbox" under it.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder CreateFolderPath(string path, string foldertypex)
        {
            try
            {
                // Splitting on Path.DirectorySeparatorChar, which is '\' on Windows, matches the
                // separators in the paths LoadData builds; the empty first segment from a leading
                // '\' is skipped further down.
                string[] pathParts = path.Split(new char[] { Path.DirectorySeparatorChar });
                // Both EWS class names and friendly names are accepted, and anything else becomes
                // IPF.Note, so foldertypex always holds one of five classes after this block.
                // Example: "Contacts" becomes "IPF.Contact".
                if (foldertypex == "IPF.Contact" || foldertypex == "Contacts")
                {
                    foldertypex = "IPF.Contact";
                }
                else if (foldertypex == "IPF.Task" || foldertypex == "Task")
                {
                    foldertypex = "IPF.Task";
                }
                else if (foldertypex == "IPF.StickyNote" || foldertypex == "StickyNotes")
                {
                    foldertypex = "IPF.StickyNote";
                }
                else if (foldertypex == "IPF.Note" || foldertypex == "Notes")
                {
                    foldertypex = "IPF.Note";
                }
                else if (foldertypex == "IPF.Appointment" || foldertypex == "Appointments")
                {
                    foldertypex = "IPF.Appointment";
                }
                else
                {
                    foldertypex = "IPF.Note";
                }

                // Starting from the message root keeps every created path alongside the user's
                // top-level folders. If exservices is null or the bind fails, the outer catch
                // returns null.
                var objParentfolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);
                foreach (var s in pathParts)
                {
                    if (!string.IsNullOrEmpty(s) && exservices != null)
                    {
                        try
                        {
                            // Only the direct children of the current folder are listed, in a
                            // single page as large as int.MaxValue allows, so the name is matched
                            // one level at a time.
                            var x = exservices.FindFolders(objParentfolder.Id, new FolderView(int.MaxValue));
                            bool folderExist = false;
                            foreach (var folder in x)
                            {
                                // Display names are compared with case-sensitive ==, and the loop
                                // does not stop on a match, so if several children share the name
                                // the last one listed becomes the parent.
                                if (folder.DisplayName == s)
                                {
                                    folderExist = true;
                                    objParentfolder = folder;
                                }
                            }
                            if (!folderExist)
                            {
                                if (foldertypex == "")
                                {
                                    if (s == "Postbox")
                                    {
                                        foldertypex = "IPF.Note";
                                    }
                                    else if (s == "Contacts")
                                    {
                                        foldertypex = "IPF.Contact";
                                    }
                                    else if(s == "StickNotes")
                                    {
                                        foldertypex = "IPF.StickyNote";
                                    }
                                    else if (s == "TASK")
                                    {
                                        foldertypex = "IPF.Task";
                                    }
                                    else if (s == "Notes")
                                    {
                                        foldertypex = "IPF.Note";
                                    }
                                    else if (s == "Calendar")
                                    {
                                        foldertypex = "IPF.Appointment";
                                    }
                                    else
                                    {
                                        foldertypex = "IPF.Note";
                                    }
                                }
                                // A missing segment is created with the class chosen above, which
                                // is applied to every folder created along the path, not only to
                                // the last one.
                                Microsoft.Exchange.WebServices.Data.Folder folder1 = new Microsoft.Exchange.WebServices.Data.Folder(exservices);
                                folder1.DisplayName = s;
                                folder1.FolderClass = foldertypex;
                                folder1.Save(objParentfolder.Id);
                                // The new folder becomes the parent for the next segment, so a
                                // missing "A\B" is created as A and then B inside it.
                                objParentfolder = folder1;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any EWS error while listing or creating shows its message and
                            // abandons the whole path, returning null instead of a partly built
                            // folder.
                            MessageBox.Show(ex.Message);
                            return null;
                        }
                    }
                }
                return objParentfolder;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Resolves a destination folder through CreateFolderPath. That method catches its own
        /// errors and returns null, so callers normally get null on failure; the Inbox bind applies
        /// only if an exception escapes it.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder GetFolder(string path, string folderClass)
        {
            try
            {
                return CreateFolderPath(path, folderClass);
            }
            catch (Exception)
            {
                return Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, WellKnownFolderName.Inbox);
            }

        }
        private bool IsEmailValid(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Both ends are exclusive: a checkDate equal to fromDate or toDate returns false.
        /// </summary>
        private bool CompareDate(DateTime checkDate, DateTime fromDate, DateTime toDate)
        {
            return fromDate < checkDate && checkDate < toDate;
        }
        /// <summary>
        /// Import worker. It disables the inputs, then for each FolderList entry whose node is
        /// checked resolves the destination folder and uploads that entry's messages. When done it
        /// re-enables the inputs, resets the progress bar, relabels the import button "Finish" and
        /// reports completion. An exception that reaches the outer catch restores the controls and
        /// shows the error instead.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            string oldPath;
            DestinationStoreName = "Monster_Key";
            try
            {
                // Runs on the worker thread, so the else branch only applies if the method is
                // called directly on the UI thread.
                if (btnCancel.InvokeRequired)
                {
                    btnCancel.Invoke((MethodInvoker)delegate ()
                    {
                        btnCancel.Enabled = false;
                        grpLogin.Enabled = false;
                        grpTree.Enabled = false;
                        folderTree.Enabled = false;
                        pnlProgress.Visible = true;
                        lblWait.Active = true;
                    });
                }
                else
                {
                    btnCancel.Enabled = false;
                    grpLogin.Enabled = false;
                    grpTree.Enabled = false;
                    folderTree.Enabled = false;
                    pnlProgress.Visible = true;
                    lblWait.Active = true;
                }

                // With an empty list the loop is skipped and the completion message is still
                // shown.
                if (FolderList.Count > 0)
                {
                    foreach (folder_tree_node fl in FolderList)
                    {
                        // PST entries can be a directory of .eml/.msg files or a single file
                        // parsed as concatenated messages; everything else is read from its
                        // rootPath file, further down.
                        if (fl.type == "PST")
                        {
                            // An entry is imported only when a node whose FullPath equals its
                            // TreePath exists and is checked, so entries without a matching node
                            // are skipped.
                            if (IsNodeChecked(fl.TreePath))
                            {
                                // The destination is the TreePath minus the directory holding the
                                // root file. Example: rootPath "C:\Data\Mail.pst" and TreePath
                                // "C:\Data\Mail.pst\Inbox" give "\Mail.pst\Inbox", so the mailbox
                                // receives a "Mail.pst" folder containing "Inbox".
                                oldPath = Path.GetDirectoryName(fl.rootPath);
                                string folderpath = fl.TreePath.Replace(oldPath, "");
                                if (folderpath == "")
                                {
                                    folderpath = Path.GetDirectoryName(fl.rootPath);
                                    folderpath = fl.TreePath.Replace(folderpath, "");
                                }
                                // A TreePath made up of nothing but the root directory falls back
                                // to the mailbox folder "Inbox".
                                if (folderpath == "")
                                {
                                    folderpath = "Inbox";
                                }
                                // Resolved once per entry; a null result makes
                                // ImportOffice365Server skip every file of this entry without a
                                // message.
                                objImportFolder = GetFolder(folderpath, "IPF.Note");
                                try
                                {
                                    List<Mime> eml = new List<Mime>();
                                    // Directory entries upload every .eml and .msg file directly
                                    // inside that folder; subfolders are not walked here, since
                                    // they appear as their own FolderList entries.
                                    if (Directory.Exists(fl.TreePath))
                                    {
                                        DirectoryInfo filedir = new DirectoryInfo(fl.TreePath);
                                        int filecount = filedir.GetFiles().Length;
                                        if (folderTree.InvokeRequired)
                                        {
                                            folderTree.Invoke((MethodInvoker)delegate ()
                                            {
                                                lblbrand.Text = "Creating Folder...";
                                                pbstatus.Style = ProgressBarStyle.Marquee;
                                            });
                                        }
                                        else
                                        {
                                            lblbrand.Text = "Creating Folder...";
                                            pbstatus.Style = ProgressBarStyle.Marquee;
                                        }
                                        if (folderTree.InvokeRequired)
                                        {
                                            folderTree.Invoke((MethodInvoker)delegate ()
                                            {
                                                // The maximum is the file count plus one, while the
                                                // bar stays in marquee style during this loop.
                                                pbstatus.Maximum = filecount + 1;
                                                lblbrand.Text = "Importing msg files from '" + folderpath + "'...";
                                            });
                                        }
                                        else
                                        {
                                            pbstatus.Maximum = filecount + 1;
                                            lblbrand.Text = "Importing msg files from '" + folderpath + "'...";
                                        }
                                        if (filecount > 0)
                                        {
                                            int counter = 0;
                                            foreach (FileInfo theFile in filedir.GetFiles())
                                            {
                                                // The counter rises for every file, not just .eml
                                                // and .msg, so other file types also use up the
                                                // limit checked below.
                                                counter += 1;
                                                string ext = theFile.Extension.ToLower();
                                                try
                                                {
                                                    if (ext == ".eml" || ext == ".msg")
                                                    {
                                                        // Outside "OSTSilent" the loop stops at the first
                                                        // .eml or .msg file once counter exceeds 30.
                                                        // Example: 50 mail files give 30 uploads, and the
                                                        // 31st file ends the loop.
                                                        if (SoftwareAs != "OSTSilent" && counter > 30)
                                                        {
                                                            break;
                                                        }
                                                        // Uploads the file itself as raw MIME into
                                                        // objImportFolder, then shows its full path as the
                                                        // status text.
                                                        ImportOffice365Server(" File Format", theFile.FullName);
                                                        if (lblstatus.InvokeRequired)
                                                        {
                                                            lblstatus.Invoke((MethodInvoker)delegate ()
                                                            {
                                                                lblbrand.Text = "Importing msg file '" + theFile.FullName + "'...";
                                                            });
                                                        }
                                                        else
                                                        {
                                                            lblbrand.Text = "Importing msg file '" + theFile.FullName + "'...";
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    // Do Nothing
                                                }
                                            }
                                        }
                                    }
                                    else if (File.Exists(fl.TreePath))
                                    {
                                        if (lblstatus.InvokeRequired)
                                        {
                                            lblstatus.Invoke((MethodInvoker)delegate ()
                                            {
                                                pbstatus.Style = ProgressBarStyle.Marquee;
                                            });
                                        }
                                        else
                                        {
                                            pbstatus.Style = ProgressBarStyle.Marquee;
                                        }
                                        // A file entry is read as text made of messages separated
                                        // by lines that start with "From ". Each message is
                                        // written to a temporary .eml file and uploaded from
                                        // there.
                                        StreamReader reader = File.OpenText(fl.TreePath);
                                        try
                                        {
                                            string StrLine = null;
                                            bool Skip = true;
                                            long strlen = 0;
                                            long filelen = 0;
                                            // Each run empties this temporary folder first,
                                            // through DeleteDirectory, which keeps the folder
                                            // itself; CreateDirectory then leaves an existing
                                            // folder in place.
                                            string tempPath = Path.GetTempPath() + "\\KMBOXTMP\\";
                                            if (Directory.Exists(tempPath))
                                            {
                                                DeleteDirectory(tempPath);
                                            }
                                            Directory.CreateDirectory(tempPath);
                                            StringBuilder mimedata = new StringBuilder();
                                            int fileCounter = 0;
                                            // Trace: Skip starts true, so the first line is always
                                            // buffered, even when it is a "From " line. Each later
                                            // "From " line flushes the buffer as one message and
                                            // is itself not buffered, because continue skips the
                                            // append below. A file of a single line is buffered
                                            // but never flushed.
                                            while (!reader.EndOfStream)
                                            {
                                                StrLine = reader.ReadLine();
                                                // The final line is added here unless it is a
                                                // separator, so the last message includes its
                                                // closing line before the end-of-stream flush below.
                                                if (reader.EndOfStream && !StrLine.StartsWith("From "))
                                                {
                                                    mimedata.AppendLine(StrLine);
                                                }
                                                if (StrLine.StartsWith("From ") || reader.EndOfStream)
                                                {
                                                    if (!Skip)
                                                    {
                                                        string mime = mimedata.ToString();
                                                        // Outside "OSTSilent", the check happens before
                                                        // writing, with fileCounter starting at 0: messages
                                                        // 0 to 30 are uploaded, so 31 in all, and reaching
                                                        // the 32nd ends the loop.
                                                        if (SoftwareAs != "OSTSilent" && fileCounter > 30)
                                                        {
                                                            break;
                                                        }
                                                        // The counter is padded to six digits, so the first
                                                        // message is written as 000000.eml and the twelfth
                                                        // as 000011.eml inside the temporary folder.
                                                        string index = fileCounter.ToString("000000");
                                                        string filename = tempPath + index + ".eml";
                                                        File.WriteAllText(filename, mime);
                                                        // Aspose loads the written file only so that its
                                                        // subject can be shown; the upload below sends the
                                                        // temporary file's raw bytes. A load failure ends
                                                        // this entry through the empty catch below.
                                                        MailMessage mailMessage = MailMessage.Load(filename);
                                                        MapiMessage.FromMailMessage(mailMessage, MapiConversionOptions.UnicodeFormat);
                                                        ImportOffice365Server(" File Format", filename);
                                                        if (lblstatus.InvokeRequired)
                                                        {
                                                            lblstatus.Invoke((MethodInvoker)delegate ()
                                                            {
                                                                lblbrand.Text = "Importing Email: " + mailMessage.Subject;
                                                            });
                                                        }
                                                        else
                                                        {
                                                            lblbrand.Text = "Importing Email: " + mailMessage.Subject;
                                                        }
                                                        strlen = strlen + mimedata.Length;
                                                        double percent = (100.0d) * strlen / filelen;
                                                        // The buffer is cleared after each flush so that the
                                                        // next message starts empty.
                                                        mimedata.Remove(0, mimedata.Length);
                                                        fileCounter++;
                                                        Skip = false;
                                                        continue;
                                                    }
                                                }
                                                mimedata.AppendLine(StrLine);
                                                Skip = false;
                                            }
                                        }
                                        finally
                                        {
                                            reader.Close();
                                        }
                                        if (lblstatus.InvokeRequired)
                                        {
                                            lblstatus.Invoke((MethodInvoker)delegate ()
                                            {
                                                pbstatus.Style = ProgressBarStyle.Blocks;
                                            });
                                        }
                                        else
                                        {
                                            pbstatus.Style = ProgressBarStyle.Blocks;
                                        }
                                    }
                                }
                                catch
                                {
                                }

                            }
                        }
                        else
                        {
                            // Non-PST entries switch the bar to marquee whether or not anything is
                            // imported, and switch it back to blocks after the entry.
                            if (lblstatus.InvokeRequired)
                            {
                                lblstatus.Invoke((MethodInvoker)delegate ()
                                {
                                    pbstatus.Style = ProgressBarStyle.Marquee;
                                });
                            }
                            else
                            {
                                pbstatus.Style = ProgressBarStyle.Marquee;
                            }
                            // Both the root file must exist and the entry's node must be checked;
                            // the messages are always read from rootPath, whatever TreePath names.
                            if (File.Exists(fl.rootPath) && IsNodeChecked(fl.TreePath))
                            {
                                string newPath = Path.GetDirectoryName(fl.rootPath);
                                string folderPath = "";
                                // The destination comes from TreePath minus the directory of
                                // rootPath, as in the PST branch, but falls back to "Messages"; a
                                // result naming an .msg or .eml file is also replaced by
                                // "Messages".
                                folderPath = fl.TreePath.Replace(newPath, "");
                                if (folderPath == "")
                                {
                                    folderPath = Path.GetDirectoryName(fl.rootPath);
                                    folderPath = fl.TreePath.Replace(folderPath, "");
                                }
                                if (folderPath == "")
                                {
                                    folderPath = "Messages";
                                }
                                if (folderPath.Contains(".msg") || folderPath.Contains(".eml"))
                                {
                                    folderPath = "Messages";
                                }
                                objImportFolder = GetFolder(folderPath, "IPF.Note");
                                // Same separator parsing as the PST file branch, but with no catch
                                // around it: an exception here leaves through finally to
                                // LoadData's outer catch, which ends the whole import with an
                                // error message.
                                StreamReader reader = File.OpenText(fl.rootPath);
                                try
                                {
                                    string StrLine = null;
                                    bool Skip = true;
                                    long strlen = 0;
                                    long filelen = 0;
                                    string tempPath = Path.GetTempPath() + "\\KMBOXTMP\\";
                                    if (Directory.Exists(tempPath))
                                    {
                                        DeleteDirectory(tempPath);
                                    }
                                    Directory.CreateDirectory(tempPath);
                                    StringBuilder mimedata = new StringBuilder();
                                    int fileCounter = 0;
                                    while (!reader.EndOfStream)
                                    {
                                        StrLine = reader.ReadLine();
                                        if (reader.EndOfStream && !StrLine.StartsWith("From "))
                                        {
                                            mimedata.AppendLine(StrLine);
                                        }
                                        if (StrLine.StartsWith("From ") || reader.EndOfStream)
                                        {
                                            if (!Skip)
                                            {
                                                MapiMessage message;
                                                string mime = mimedata.ToString();
                                                if (SoftwareAs != "OSTSilent" && fileCounter > 30)
                                                {
                                                    break;
                                                }
                                                string index = fileCounter.ToString("000000");
                                                string filename = tempPath + index + ".eml";
                                                File.WriteAllText(filename, mime);
                                                MailMessage mailMessage = MailMessage.Load(filename);
                                                message = MapiMessage.FromMailMessage(mailMessage, MapiConversionOptions.UnicodeFormat);
                                                ImportOffice365Server(" File Format", filename);
                                                if (lblstatus.InvokeRequired)
                                                {
                                                    lblstatus.Invoke((MethodInvoker)delegate ()
                                                    {
                                                        lblbrand.Text = "Importing Email: " + message.Subject;
                                                    });
                                                }
                                                else
                                                {
                                                    lblbrand.Text = "Importing Email: " + message.Subject;
                                                }
                                                strlen = strlen + mimedata.Length;
                                                double percent = (100.0d) * strlen / filelen;
                                                mimedata.Remove(0, mimedata.Length);
                                                fileCounter++;
                                                Skip = false;
                                                continue;
                                            }
                                        }
                                        mimedata.AppendLine(StrLine);
                                        Skip = false;
                                    }
                                }
                                finally
                                {
                                    reader.Close();
                                }
                            }
                            if (lblstatus.InvokeRequired)
                            {
                                lblstatus.Invoke((MethodInvoker)delegate ()
                                {
                                    pbstatus.Style = ProgressBarStyle.Blocks;
                                });
                            }
                            else
                            {
                                pbstatus.Style = ProgressBarStyle.Blocks;
                            }
                        }

                    }
                }
                // Restores the controls disabled at the start. The progress value goes back to 0
                // and the import button reads "Finish", though it still closes the form as before.
                if (btnCancel.InvokeRequired)
                {
                    btnCancel.Invoke((MethodInvoker)delegate ()
                    {
                        pnlProgress.Visible = false;
                        lblWait.Active = false;
                        btnCancel.Enabled = true;
                        folderTree.Enabled = true;
                        grpLogin.Enabled = true;
                        grpTree.Enabled = true;
                        pbstatus.Value = 0;
                        btnFinish.Text = "Finish";
                        lblbrand.Text = "Process is done";
                        MessageBox.Show("Process is done", pd.pd_title);
                    });
                }
                else
                {
                    pnlProgress.Visible = false;
                    lblWait.Active = false;
                    btnCancel.Enabled = true;
                    folderTree.Enabled = true;
                    grpLogin.Enabled = true;
                    grpTree.Enabled = true;
                    pbstatus.Value = 0;
                    btnFinish.Text = "Finish";
                    lblbrand.Text = "Process is done";
                    MessageBox.Show("Process is done", pd.pd_title);
                }
            }
            catch (Exception ex)
            {
                // Invoke is used unconditionally, which matches the usual case of running on the
                // worker thread.
                btnCancel.Invoke((MethodInvoker)delegate ()
                {
                    pnlProgress.Visible = false;
                    lblWait.Active = false;
                    btnCancel.Enabled = true;
                    folderTree.Enabled = true;
                    grpLogin.Enabled = true;
                    grpTree.Enabled = true;
                    MessageBox.Show(ex.Message, pd.pd_title);
                });
            }
        }
        /// <summary>
        /// Empties a directory recursively but leaves the directory itself in place: files first,
        /// then each subdirectory is emptied and deleted. The first error stops the cleanup
        /// silently, leaving anything not yet deleted behind.
        /// </summary>
        private void DeleteDirectory(string path)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(path);

                foreach (FileInfo file in dir.GetFiles())
                {
                    file.Delete();
                }

                foreach (DirectoryInfo dir2 in dir.GetDirectories())
                {
                    DeleteDirectory(dir2.FullName);
                    // DirectoryInfo.Delete without the recursive flag only removes an empty
                    // folder, which is why the recursive call has to empty it first.
                    dir2.Delete();
                }
            }
            catch (Exception)
            {
                //Do nothing
            }
        }
        /// <summary>
        /// Copies a node's new check state to its whole subtree, so unchecking a folder also
        /// removes all its subfolders from the import.
        /// </summary>
        private void folderTree_AfterCheck(object e, TreeViewEventArgs i)
        {
            if (i.Node.Checked)
            {
                RecursiveFormsCheck(i.Node, true);
            }
            else
            {
                RecursiveFormsCheck(i.Node, false);
            }
        }
        /// <summary>
        /// Bound to the button in the Import group, first labelled "Cancel" and relabelled "Finish"
        /// by LoadData; in both states it closes the form.
        /// </summary>
        private void StartProcess_Click(object e, EventArgs i)
        {
            Close();
        }
        /// <summary>
        /// Wired to optExchange and mirrors optOther_CheckedChanged: enables the URL and version
        /// inputs when Office 365 is not checked, and sets connectionType to "Exchange Server" on
        /// every change of this button.
        /// </summary>
        private void optOthers_CheckedChanged(object e, EventArgs i)
        {
            if (optLiveMail.Checked)
            {
                LblUrld.Enabled = false;
                txtUrl.Enabled = false;
                Label6.Enabled = false;
                cmbVersion.Enabled = false;
            }
            else
            {
                LblUrld.Enabled = true;
                txtUrl.Enabled = true;
                Label6.Enabled = true;
                cmbVersion.Enabled = true;
            }
            connectionType = "Exchange Server";
        }
        #endregion
    }
}
