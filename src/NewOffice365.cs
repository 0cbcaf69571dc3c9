/*
 * Collects Office 365 or Exchange Server credentials, checks them by listing mailbox folders over
 * EWS, and then uploads mail into the mailbox. Login runs ValidateData, which calls
 * AuthenticationCheck. That method starts a thread for ConnectToExchange and pumps UI messages
 * until the thread signals completion through auth_done. A successful connection leaves a ready
 * ExchangeService in the static exservices field, which every later upload call uses. LoadData
 * then runs on a BackgroundWorker and walks FolderList. For each checked node it finds or creates
 * a matching folder path under the mailbox root, stores it in destfolder, and uploads .eml/.msg
 * files from a directory, or messages split out of an mbox-style text file. Every UI update from
 * that worker goes through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MRG;
using System.Threading;

using System.IO;


using Microsoft.Exchange.WebServices.Data;
using Aspose.Email.Mapi;

using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using MRG.Controls.UI;
using System.Net.Mail;

namespace ValleTro
{
    /// <summary>
    /// The host must assign pd, FolderList and SoftwareAs before the user clicks Login.
    /// ValidateData and LoadData read them with no null checks, and every message box caption comes
    /// from pd.pd_title.
    /// </summary>
    public class NewOffice365 : Form
    {
        /// <summary>
        /// Holds designer components such as imageListIcons so that Dispose can release them
        /// together.
        /// </summary>
        private IContainer components;
        private GroupBox grpLogin;
        private Button BtnClose;
        private Button BtnLogin;
        private Label lblPassword;
        private Label lblUserName;
        private TextBox txtPassword;
        private TextBox txtUserName;
        private Label lblStatusCaption;
        private Label lblConnectionStatus;
        private RadioButton rbOffice365;
        private RadioButton rbExchangeServer;
        private Label lblServerUrl;
        private GroupBox grpExport;
        private Label lblStatus;
        private ProgressBar progressBar;
        private ImageList imageListIcons;
        private Button BtnExportClose;
        private TextBox txtServerUrl;
        private Label lblVersion;
        private ComboBox cmbVersion;
        private PictureBox picHeader;
        private Panel pnlLoading;
        private LoadingCircle loadingCircle;
        private Label lblWait;

        // Temporary variables ...
        List<TreeNode> nlist = new List<TreeNode>();
        /// <summary>
        /// Selects the branch taken in ConnectToExchange. The constructor and
        /// rbOffice365_CheckedChanged write "Office365", while rbExchangeServer_CheckedChanged and
        /// the Exchange branch of ValidateData write "Exchange Server". Whichever write came last
        /// is the value used.
        /// </summary>
        private string email_type = "";
        /// <summary>
        /// An empty value means the last authentication succeeded. AuthenticationCheck resets it,
        /// and the auth thread sets it to " - " on failure. ValidateData tests it and appends it to
        /// the failure message.
        /// </summary>
        private string auth_error = "";
        /// <summary>
        /// The auth thread's entry point takes no parameters, so AuthenticationCheck copies the
        /// inputs into this field and the next three before it starts the thread.
        /// </summary>
        private string global_username = "";
        private string global_password = "";
        private string exchange_version = "";
        private string outlook_server_url = "";

        /// <summary>
        /// Result of the last ConnectToExchange call. It is written on the auth thread, and
        /// ValidateData judges success by auth_error rather than by this value.
        /// </summary>
        private bool complete_status = false;
        /// <summary>
        /// Declared volatile so that the polling loop in AuthenticationCheck on the UI thread sees
        /// the auth thread's final write and leaves the loop.
        /// </summary>
        private volatile bool auth_done = false;

        /// <summary>
        /// Target folder for the node LoadData is currently processing, reassigned before each
        /// node's uploads. When folder creation fails it is null, and ImportNewOffice365Server then
        /// skips every file for that node.
        /// </summary>
        private Folder destfolder;

        /// <summary>
        /// Static, so it is shared by every instance of the form and by the static item creators
        /// below. Each authentication attempt first clears it and then replaces it with a newly
        /// configured service.
        /// </summary>
        public static ExchangeService exservices = new ExchangeService();

        /// <summary>
        /// Any value other than "full" caps how many messages LoadData uploads per folder or per
        /// mbox file.
        /// </summary>
        private string _SoftwareAs;
        public string SoftwareAs
        {
            get { return _SoftwareAs; }
            set { _SoftwareAs = value; }
        }

        /// <summary>
        /// LoadData overwrites this with a fixed name at the start of each export.
        /// </summary>
        private string _DestinationStoreName;
        public string DestinationStoreName
        {
            get { return _DestinationStoreName; }
            set { _DestinationStoreName = value; }
        }

        private string _SourceOSTPath;
        public string SourceOSTPath
        {
            get { return _SourceOSTPath; }
            set { _SourceOSTPath = value; }
        }

        /// <summary>
        /// Each entry drives one step of LoadData. A node of type "folder" uses TreePath as either
        /// a directory of message files or an mbox file. Any other node uses rootPath as an mbox
        /// file. In both cases currentNode must be checked.
        /// </summary>
        private List<folder_tree_node> _FolderList;
        public List<folder_tree_node> FolderList
        {
            get { return _FolderList; }
            set { _FolderList = value; }
        }

        private List<string> _EMLFileList;
        public List<string> EMLFileList
        {
            get { return _EMLFileList; }
            set { _EMLFileList = value; }
        }

        /// <summary>
        /// Supplies pd_title, the caption of nearly every message box here. It must be set before
        /// validation or export, or those calls throw.
        /// </summary>
        private Product _pd;
        public Product pd
        {
            get { return _pd; }
            set { _pd = value; }
        }

        private string _Plan;
        public string Plan
        {
            get { return _Plan; }
            set { _Plan = value; }
        }

        private string _tempPath;
        public string tempPath
        {
            get { return _tempPath; }
            set { _tempPath = value; }
        }

        private TreeView _treeView;
        public TreeView treeView
        {
            get { return _treeView; }
            set { _treeView = value; }
        }

        private bool _subFolder;
        public bool subFolder
        {
            get { return _subFolder; }
            set { _subFolder = value; }
        }

        /// <summary>
        /// InitializeComponent must run first because it creates the controls. The later
        /// assignments repeat the field initialisers, and email_type starts as "Office365" to match
        /// the radio button that is checked by default.
        /// </summary>
        public NewOffice365()
        {
            InitializeComponent();

            nlist = new List<TreeNode>();
            email_type = "Office365";
            auth_error = "";
            global_username = "";
            global_password = "";
            exchange_version = "";
            outlook_server_url = "";
        }

        /// <summary>
        /// Releases the designer components, including the image list, when the form is disposed
        /// explicitly.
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
        /// Designer layout. The server URL and version controls start disabled because rbOffice365
        /// starts checked. The export group starts hidden until a successful login, and the status
        /// label starts with "Auth Failed." until ValidateData changes it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewOffice365));
            this.grpLogin = new System.Windows.Forms.GroupBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.cmbVersion = new System.Windows.Forms.ComboBox();
            this.txtServerUrl = new System.Windows.Forms.TextBox();
            this.lblServerUrl = new System.Windows.Forms.Label();
            this.rbExchangeServer = new System.Windows.Forms.RadioButton();
            this.rbOffice365 = new System.Windows.Forms.RadioButton();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnLogin = new System.Windows.Forms.Button();
            this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
            this.lblStatusCaption = new System.Windows.Forms.Label();
            this.lblConnectionStatus = new System.Windows.Forms.Label();
            this.grpExport = new System.Windows.Forms.GroupBox();
            this.pnlLoading = new System.Windows.Forms.Panel();
            this.loadingCircle = new MRG.Controls.UI.LoadingCircle();
            this.lblWait = new System.Windows.Forms.Label();
            this.BtnExportClose = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.grpLogin.SuspendLayout();
            this.grpExport.SuspendLayout();
            this.pnlLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // grpLogin
            // 
            this.grpLogin.Controls.Add(this.lblVersion);
            this.grpLogin.Controls.Add(this.cmbVersion);
            this.grpLogin.Controls.Add(this.txtServerUrl);
            this.grpLogin.Controls.Add(this.lblServerUrl);
            this.grpLogin.Controls.Add(this.rbExchangeServer);
            this.grpLogin.Controls.Add(this.rbOffice365);
            this.grpLogin.Controls.Add(this.txtPassword);
            this.grpLogin.Controls.Add(this.txtUserName);
            this.grpLogin.Controls.Add(this.lblPassword);
            this.grpLogin.Controls.Add(this.lblUserName);
            this.grpLogin.Controls.Add(this.BtnClose);
            this.grpLogin.Controls.Add(this.BtnLogin);
            this.grpLogin.Location = new System.Drawing.Point(12, 87);
            this.grpLogin.Name = "grpLogin";
            this.grpLogin.Size = new System.Drawing.Size(710, 246);
            this.grpLogin.TabIndex = 0;
            this.grpLogin.TabStop = false;
            this.grpLogin.Text = "Account Settings";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Enabled = false;
            this.lblVersion.Location = new System.Drawing.Point(20, 98);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(93, 13);
            this.lblVersion.TabIndex = 12;
            this.lblVersion.Text = "Exchange Version";
            // 
            // cmbVersion
            // 
            this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersion.Enabled = false;
            this.cmbVersion.FormattingEnabled = true;
            this.cmbVersion.Items.AddRange(new object[] {
            "Office 365",
            "Exchange Server 2007 SP1",
            "Exchange Server 2010",
            "Exchange Server 2010 SP1",
            "Exchange Server 2010 SP2",
            "Exchange Server 2013"});
            this.cmbVersion.Location = new System.Drawing.Point(226, 90);
            this.cmbVersion.Name = "cmbVersion";
            this.cmbVersion.Size = new System.Drawing.Size(443, 21);
            this.cmbVersion.TabIndex = 11;
            // 
            // txtServerUrl
            // 
            this.txtServerUrl.Enabled = false;
            this.txtServerUrl.Location = new System.Drawing.Point(226, 58);
            this.txtServerUrl.Name = "txtServerUrl";
            this.txtServerUrl.Size = new System.Drawing.Size(443, 20);
            this.txtServerUrl.TabIndex = 10;
            // 
            // lblServerUrl
            // 
            this.lblServerUrl.AutoSize = true;
            this.lblServerUrl.Enabled = false;
            this.lblServerUrl.Location = new System.Drawing.Point(20, 65);
            this.lblServerUrl.Name = "lblServerUrl";
            this.lblServerUrl.Size = new System.Drawing.Size(98, 13);
            this.lblServerUrl.TabIndex = 9;
            this.lblServerUrl.Text = "Exchange Server URL";
            // 
            // rbExchangeServer
            // 
            this.rbExchangeServer.AutoSize = true;
            this.rbExchangeServer.Location = new System.Drawing.Point(406, 29);
            this.rbExchangeServer.Name = "rbExchangeServer";
            this.rbExchangeServer.Size = new System.Drawing.Size(107, 17);
            this.rbExchangeServer.TabIndex = 7;
            this.rbExchangeServer.Text = "Exchange Server";
            this.rbExchangeServer.UseVisualStyleBackColor = true;
            this.rbExchangeServer.CheckedChanged += new System.EventHandler(this.rbExchangeServer_CheckedChanged);
            // 
            // rbOffice365
            // 
            this.rbOffice365.AutoSize = true;
            this.rbOffice365.Checked = true;
            this.rbOffice365.Location = new System.Drawing.Point(34, 29);
            this.rbOffice365.Name = "rbOffice365";
            this.rbOffice365.Size = new System.Drawing.Size(117, 17);
            this.rbOffice365.TabIndex = 6;
            this.rbOffice365.TabStop = true;
            this.rbOffice365.Text = "Microsoft Office 365";
            this.rbOffice365.UseVisualStyleBackColor = true;
            this.rbOffice365.CheckedChanged += new System.EventHandler(this.rbOffice365_CheckedChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(226, 158);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(443, 20);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(226, 124);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(443, 20);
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
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(20, 131);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(116, 13);
            this.lblUserName.TabIndex = 2;
            this.lblUserName.Text = "Email Address";
            // 
            // BtnClose
            // 
            this.BtnClose.Location = new System.Drawing.Point(387, 195);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(84, 32);
            this.BtnClose.TabIndex = 1;
            this.BtnClose.Text = "Close";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // BtnLogin
            // 
            this.BtnLogin.Location = new System.Drawing.Point(226, 195);
            this.BtnLogin.Name = "BtnLogin";
            this.BtnLogin.Size = new System.Drawing.Size(155, 32);
            this.BtnLogin.TabIndex = 0;
            this.BtnLogin.Text = "Login";
            this.BtnLogin.UseVisualStyleBackColor = true;
            this.BtnLogin.Click += new System.EventHandler(this.BtnLogin_Click);
            // 
            // imageListIcons
            // 
            this.imageListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcons.ImageStream")));
            this.imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListIcons.Images.SetKeyName(0, "image_0.png");
            this.imageListIcons.Images.SetKeyName(1, "image_1.png");
            this.imageListIcons.Images.SetKeyName(2, "image_2.png");
            this.imageListIcons.Images.SetKeyName(3, "image_3.png");
            this.imageListIcons.Images.SetKeyName(4, "image_4.png");
            this.imageListIcons.Images.SetKeyName(5, "image_5.png");
            this.imageListIcons.Images.SetKeyName(6, "image_6.png");
            this.imageListIcons.Images.SetKeyName(7, "image_7.png");
            this.imageListIcons.Images.SetKeyName(8, "image_8.png");
            this.imageListIcons.Images.SetKeyName(9, "image_9.png");
            this.imageListIcons.Images.SetKeyName(10, "image_10.png");
            this.imageListIcons.Images.SetKeyName(11, "image_11.png");
            // 
            // lblStatusCaption
            // 
            this.lblStatusCaption.AutoSize = true;
            this.lblStatusCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblStatusCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblStatusCaption.Location = new System.Drawing.Point(544, 61);
            this.lblStatusCaption.Name = "lblStatusCaption";
            this.lblStatusCaption.Size = new System.Drawing.Size(90, 13);
            this.lblStatusCaption.TabIndex = 3;
            this.lblStatusCaption.Text = "Connection Status:";
            // 
            // lblConnectionStatus
            // 
            this.lblConnectionStatus.AutoSize = true;
            this.lblConnectionStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConnectionStatus.ForeColor = System.Drawing.Color.Green;
            this.lblConnectionStatus.Location = new System.Drawing.Point(630, 61);
            this.lblConnectionStatus.Name = "lblConnectionStatus";
            this.lblConnectionStatus.Size = new System.Drawing.Size(92, 13);
            this.lblConnectionStatus.TabIndex = 4;
            this.lblConnectionStatus.Text = "Auth Failed.";
            // 
            // grpExport
            // 
            this.grpExport.Controls.Add(this.pnlLoading);
            this.grpExport.Controls.Add(this.BtnExportClose);
            this.grpExport.Controls.Add(this.lblStatus);
            this.grpExport.Controls.Add(this.progressBar);
            this.grpExport.Location = new System.Drawing.Point(12, 351);
            this.grpExport.Name = "grpExport";
            this.grpExport.Size = new System.Drawing.Size(710, 132);
            this.grpExport.TabIndex = 5;
            this.grpExport.TabStop = false;
            this.grpExport.Text = "Export Progress";
            this.grpExport.Visible = false;
            // 
            // pnlLoading
            // 
            this.pnlLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLoading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLoading.Controls.Add(this.loadingCircle);
            this.pnlLoading.Controls.Add(this.lblWait);
            this.pnlLoading.Location = new System.Drawing.Point(406, 78);
            this.pnlLoading.Name = "pnlLoading";
            this.pnlLoading.Size = new System.Drawing.Size(295, 39);
            this.pnlLoading.TabIndex = 13;
            this.pnlLoading.Visible = false;
            // 
            // loadingCircle
            // 
            this.loadingCircle.Active = false;
            this.loadingCircle.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.loadingCircle.InnerCircleRadius = 5;
            this.loadingCircle.Location = new System.Drawing.Point(9, 3);
            this.loadingCircle.Name = "loadingCircle";
            this.loadingCircle.NumberSpoke = 12;
            this.loadingCircle.OuterCircleRadius = 11;
            this.loadingCircle.RotationSpeed = 80;
            this.loadingCircle.Size = new System.Drawing.Size(46, 33);
            this.loadingCircle.SpokeThickness = 2;
            this.loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle.TabIndex = 15;
            this.loadingCircle.Text = "loadingCircle";
            // 
            // lblWait
            // 
            this.lblWait.AutoSize = true;
            this.lblWait.Location = new System.Drawing.Point(57, 12);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(158, 13);
            this.lblWait.TabIndex = 0;
            this.lblWait.Text = "Please wait...";
            // 
            // BtnExportClose
            // 
            this.BtnExportClose.Location = new System.Drawing.Point(291, 88);
            this.BtnExportClose.Name = "BtnExportClose";
            this.BtnExportClose.Size = new System.Drawing.Size(101, 29);
            this.BtnExportClose.TabIndex = 2;
            this.BtnExportClose.Text = "Close";
            this.BtnExportClose.UseVisualStyleBackColor = true;
            this.BtnExportClose.Click += new System.EventHandler(this.CloseBuilder_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(6, 33);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(52, 13);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Status";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(6, 49);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(695, 23);
            this.progressBar.TabIndex = 0;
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
            // NewOffice365
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 492);
            this.Controls.Add(this.picHeader);
            this.Controls.Add(this.grpExport);
            this.Controls.Add(this.lblConnectionStatus);
            this.Controls.Add(this.lblStatusCaption);
            this.Controls.Add(this.grpLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Office365";
            this.Text = "Office 365 / Exchange Server Upload";
            this.Load += new System.EventHandler(this.NewOffice365_Load);
            this.grpLogin.ResumeLayout(false);
            this.grpLogin.PerformLayout();
            this.grpExport.ResumeLayout(false);
            this.grpExport.PerformLayout();
            this.pnlLoading.ResumeLayout(false);
            this.pnlLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// FindString returns the first item that begins with the given text, or -1 if none does,
        /// which clears the selection. cmbVersion.Text therefore holds this label even in Office
        /// 365 mode, and ValidateData passes it on as the version.
        /// </summary>
        private void NewOffice365_Load(object sender, EventArgs e)
        {
            int idx = cmbVersion.FindString("Exchange Server 2010 SP2");
            cmbVersion.SelectedIndex = idx;
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Maps a version label, or failing that a server URL, to an integer code by testing the
        /// branches in order; the first match wins. For example, "Exchange Server 2010 SP1" returns
        /// 5. "Exchange Server 2016" with a URL containing "outlook.com" returns 2, because the
        /// 2013 SP1 branch tests the URL first. An unmatched label with an unmatched URL falls
        /// through to 10.
        /// </summary>
        private int getExchangeVersion(string exchange_val, string serverURL)
        {
            int version = 0;
            // ProductName is the form's application product name, so a label equal to it returns 0
            // before any other test. The URL tests further down run only when no label matched,
            // and a null serverURL would throw there.
            if (exchange_val == this.ProductName)
                version = 0;
            else if (exchange_val == "Office 365" || exchange_val == "O365")
                version = 3;
            else if (exchange_val == "Exchange Server 2007 SP1" || exchange_val == "Exchange 2007 SP1")
                version = 10;
            else if (exchange_val == "Exchange Server 2007")
                version = 9;
            else if (exchange_val == "Exchange Server 2010")
                version = 7;
            else if (exchange_val == "Exchange Server 2010 SP1")
                version = 5;
            else if (exchange_val == "Exchange Server 2010 SP2")
                version = 10;
            else if (exchange_val == "Exchange Server 2013")
                version = 4;
            else if (exchange_val == "Exchange Server 2013 SP1" || serverURL.Contains("outlook.com") || serverURL.Contains(".hotmail.com"))
                version = 2;
            else if (exchange_val == "Exchange Server 2015" || serverURL.Contains("outlook.com") || serverURL.Contains(".hotmail.com"))
                version = 1;
            else if (exchange_val == "Exchange Server 2016" || serverURL.Contains("outlook.com") || serverURL.Contains(".hotmail.com"))
                version = 8;
            else if (exchange_val == "Exchange Server 2019" || serverURL.Contains("outlook.com") || serverURL.Contains(".hotmail.com"))
                version = 6;
            else if (exchange_val == "Exchange Online")
                version = 10;
            else if (exchange_val == "Exchange Online V1" || exchange_val == "Exchange Online V1 SP1" || exchange_val == "Exchange Online V1 SP2" || serverURL.Contains("office365.com") || serverURL.Contains("outlook.office.com"))
                version = 9;
            else if (exchange_val == "Exchange Online V2")
                version = 10;
            else if (exchange_val == "Exchange Online V3")
                version = 10;
            else if (exchange_val == "Exchange Online V4")
                version = 10;
            else
                version = 10;

            // The result is one of the codes assigned in the chain above, with 10 for any label
            // that matched nothing.
            return version;
        }
        /// <summary>
        /// Checks the inputs for the selected account type, then authenticates synchronously
        /// through AuthenticationCheck. It returns true only when auth_error comes back empty, and
        /// in that case it also disables grpLogin so the settings cannot change during the export.
        /// Each failed check focuses the offending field and returns false.
        /// </summary>
        private bool ValidateData()
        {
            if (rbOffice365.Checked) //Office 365
            {
                if (string.IsNullOrEmpty(txtUserName.Text))
                {
                    MessageBox.Show("UserName Is Empty.", pd.pd_title);
                    txtUserName.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Password Is Empty.", pd.pd_title);
                    txtPassword.Focus();
                    return false;
                }

                if (txtUserName.Text.Length <= 4 || !txtUserName.Text.Contains("@") || !txtUserName.Text.Contains("."))
                {
                    MessageBox.Show("Please Enter A Valid Email Address.", pd.pd_title);
                    txtUserName.Focus();
                    return false;
                }
                // The wait cursor stays on for the whole of AuthenticationCheck, which does not
                // return until the auth thread finishes.
                this.Cursor = Cursors.WaitCursor;
                lblConnectionStatus.Visible = true;
                // The URL is passed as empty because the Office 365 branch of ConnectToExchange
                // uses a fixed endpoint and ignores the URL argument.
                AuthenticationCheck(txtUserName.Text, txtPassword.Text, cmbVersion.Text, "");
                this.Cursor = Cursors.Default;

                if (string.IsNullOrEmpty(auth_error))
                {
                    lblConnectionStatus.Text = "Connected.";
                    grpLogin.Enabled = false;
                    return true;
                }
                else
                {
                    lblConnectionStatus.Text = "Auth Failed.";
                    // auth_error holds " - " here, so it sits between the heading and the hint
                    // lines of the message.
                    MessageBox.Show("Exchange AUTHENTICATION FAILED" + auth_error + "\r\n" + "Please Check Your Username,Password" + "\r\n" + "Or Enable Less Secure App At Here 'https://myaccount.google.com/?utm_source=Help&hl=en'.", pd.pd_title);
                }
                return false;
            }
            else
            {
                //Exchange Server
                if (string.IsNullOrEmpty(txtServerUrl.Text))
                {
                    // Unlike the other checks, this one shows the box owned by the form, with its
                    // own caption instead of pd.pd_title.
                    MessageBox.Show(this, "Exchange URL Is Empty", "Missing FIELD", MessageBoxButtons.OK);
                    txtServerUrl.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(cmbVersion.Text))
                {
                    MessageBox.Show("Exchange Version Is Empty.", pd.pd_title);
                    cmbVersion.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(txtUserName.Text))
                {
                    MessageBox.Show("Exchange User Should Not Be Empty.", pd.pd_title);
                    txtUserName.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Exchange Password Should Not Be Empty.", pd.pd_title);
                    txtPassword.Focus();
                    return false;
                }

                this.Cursor = Cursors.WaitCursor;
                // Written before AuthenticationCheck so that ConnectToExchange takes the Exchange
                // Server branch, whichever radio handler ran last.
                email_type = "Exchange Server";
                // The combo text becomes exchange_version, which ConnectToExchange turns into an
                // ExchangeVersion through getExchangeServerVersion.
                AuthenticationCheck(txtUserName.Text, txtPassword.Text, cmbVersion.Text, txtServerUrl.Text);
                this.Cursor = Cursors.Default;

                if (string.IsNullOrEmpty(auth_error))
                {
                    lblConnectionStatus.Text = "Connected.";
                    grpLogin.Enabled = false;
                    return true;
                }
                else
                {
                    MessageBox.Show("Exchange AUTHENTICATION FAILED" + auth_error + "\r\n" + "Please Check Your Username,Password" + "\r\n" + "Or Enable Less Secure App At Here 'https://myaccount.google.com/?utm_source=Help&hl=en'.", pd.pd_title);
                }
                return false;
            }
        }

        /// <summary>
        /// Runs on the auth thread. It builds a fresh ExchangeService for the chosen account type
        /// and proves the credentials by listing the child folders of the message root; success is
        /// simply that call not throwing. Any exception from the probe makes the result false. If
        /// email_type matches neither branch, no service is built and the result stays false.
        /// </summary>
        private bool ConnectToExchange(string userName, string password, string serverUrl)
        {
            complete_status = false;
            try
            {
                if (email_type == "Office365")
                {
                    exservices = new ExchangeService();
                    exservices.Credentials = new WebCredentials(userName, password);
                    // Office 365 always uses this fixed EWS endpoint, whatever was typed in the
                    // server URL box.
                    exservices.Url = new Uri("https://outlook.office365.com/EWS/exchange.asmx");

                    Mailbox mailbox = new Mailbox(userName);
                    try
                    {
                        // Asks for up to int.MaxValue folders in one page. Only whether the call
                        // succeeds matters; the results are not kept.
                        FolderView folderView = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, folderView);
                        {
                            complete_status = true;
                        }
                    }
                    catch (Exception)
                    {
                        complete_status = false;
                    }
                }
                else if (email_type == "Exchange Server")
                {
                    // Uses the label from the version combo. A label that getExchangeServerVersion
                    // does not know falls back to Exchange2010_SP1.
                    ExchangeVersion exchangeVersion = getExchangeServerVersion(exchange_version);
                    exservices = new ExchangeService(exchangeVersion);
                    exservices.UseDefaultCredentials = false;
                    exservices.Credentials = new WebCredentials(userName, password);
                    // The scheme and EWS path are added around the user's text, so the box should
                    // hold only the server host name. Any scheme or path the user types is wrapped
                    // as well.
                    exservices.Url = new Uri("https://" + serverUrl + "/EWS/Exchange.asmx");
                    Mailbox mailbox = new Mailbox(userName);
                    try
                    {
                        FolderView folderView = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, folderView);
                        {
                            complete_status = true;
                        }
                    }
                    catch (Exception)
                    {
                        complete_status = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches errors from building the service or the URI, such as a host name the Uri
                // constructor rejects. The box is shown from the auth thread, not the UI thread.
                MessageBox.Show(ex.Message);
                complete_status = false;
            }
            return complete_status;
        }

        /// <summary>
        /// ValidateData both checks the inputs and authenticates. Only on success is the export
        /// panel shown and LoadData started on a BackgroundWorker. No completion handler is
        /// attached, so LoadData restores the UI itself when it finishes.
        /// </summary>
        private void BtnLogin_Click(object sender, EventArgs e)
        {
            if (ValidateData())
            {
                grpExport.Visible = true; //Exports Panel ...

                try
                {
                    System.ComponentModel.BackgroundWorker worker;
                    worker = new System.ComponentModel.BackgroundWorker();
                    worker.DoWork += new System.ComponentModel.DoWorkEventHandler(LoadData);
                    worker.RunWorkerAsync();
                }
                catch (Exception)
                { }
            }
            else
            {
                // Shown after any specific message ValidateData already displayed, so each failure
                // produces two boxes in a row.
                MessageBox.Show("Invalid Settings.", pd.pd_title);
            }
        }
        /// <summary>
        /// Hands the inputs to AuthenticationModelWorking through fields and runs it on a separate
        /// thread. Meanwhile it keeps the form responsive by calling Application.DoEvents every 100
        /// ms until auth_done becomes true. The caller is blocked until then, so ValidateData can
        /// read auth_error straight afterwards. The fields must be assigned before Start, because
        /// the thread reads them immediately.
        /// </summary>
        private void AuthenticationCheck(string user, string paswd, string version, string murl)
        {
            global_username = user;
            global_password = paswd;
            exchange_version = version;
            outlook_server_url = murl;
            complete_status = false;
            auth_error = "";
            auth_done = false;

            Thread authThread = new Thread(new ThreadStart(AuthenticationModelWorking));
            // DoEvents lets click events run during the wait, so the Login button is disabled to
            // stop a second authentication from starting inside the first.
            BtnLogin.Enabled = false;
            authThread.Start();
            while (!auth_done)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            BtnLogin.Enabled = true;
        }

        /// <summary>
        /// Thread body for AuthenticationCheck. The finally block always sets auth_done, so the
        /// polling loop ends even when ConnectToExchange throws. An exception caught here leaves
        /// auth_error empty, so the attempt then counts as a success.
        /// </summary>
        private void AuthenticationModelWorking()
        {
            try
            {
                // Clears the shared service first, so no earlier session survives if neither
                // branch of ConnectToExchange builds a new one.
                exservices = null;
                complete_status = ConnectToExchange(global_username, global_password, outlook_server_url);
                if (!complete_status)
                    auth_error = " - ";
            }
            catch
            {
                //ignored
            }
            finally
            {
                auth_done = true;
            }
        }
        #region ::Main Working On Export Settings..
        /// <summary>
        /// Converts a combo label to the EWS schema version sent with requests. It is called only
        /// from the Exchange Server branch of ConnectToExchange. "Office 365" maps to
        /// Exchange2007_SP1, and any unmatched label, including an empty one, maps to
        /// Exchange2010_SP1.
        /// </summary>
        private static ExchangeVersion getExchangeServerVersion(string versionString)
        {
            ExchangeVersion selectedVersion = ExchangeVersion.Exchange2007_SP1;
            if (versionString == "Office 365")
            {
                selectedVersion = ExchangeVersion.Exchange2007_SP1;
            }
            else if (versionString == "Exchange Server 2007 SP1")
            {
                selectedVersion = ExchangeVersion.Exchange2007_SP1;
            }
            else if (versionString == "Exchange Server 2010")
            {
                selectedVersion = ExchangeVersion.Exchange2010;
            }
            else if (versionString == "Exchange Server 2010 SP1")
            {
                selectedVersion = ExchangeVersion.Exchange2010_SP1;
            }
            else if (versionString == "Exchange Server 2010 SP2")
            {
                selectedVersion = ExchangeVersion.Exchange2010_SP2;
            }
            else if (versionString == "Exchange Server 2013")
            {
                selectedVersion = ExchangeVersion.Exchange2013;
            }
            else
            {
                selectedVersion = ExchangeVersion.Exchange2010_SP1;
            }
            return selectedVersion;
        }

        /// <summary>
        /// Enables the server URL and version fields only when Office 365 is not selected. It
        /// writes "Office365" to email_type whether the button became checked or unchecked.
        /// </summary>
        private void rbOffice365_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOffice365.Checked)
            {
                lblServerUrl.Enabled = false;
                txtServerUrl.Enabled = false;
                lblVersion.Enabled = false;
                cmbVersion.Enabled = false;
            }
            else
            {
                lblServerUrl.Enabled = true;
                txtServerUrl.Enabled = true;
                lblVersion.Enabled = true;
                cmbVersion.Enabled = true;
            }
            email_type = "Office365";
        }

        private void tv_node_close(object sender, EventArgs e)
        {
            Close();
        }

        private void tv_AfterCheck(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns false for a null node, so LoadData skips entries that have no tree node.
        /// Otherwise it returns the node's Checked value.
        /// </summary>
        private bool CheckState(TreeNode node)
        {
            bool state = false;
            if (node == null)
                return false;
            if (node.Checked)
                state = true;
            else
                state = false;
            return state;
        }
        /// <summary>
        /// Sets Checked on every descendant, depth first. The only return of true needs a child
        /// call to return true, and every other path returns false, so the result is always false
        /// and the whole subtree is always visited.
        /// </summary>
        private bool SetChildNodeCheckedState(TreeNode Node, bool check)
        {

            if (Node.Nodes.Count == 0)
                return false;

            foreach (TreeNode TN in Node.Nodes)
            {
                TN.Checked = check;
                if (SetChildNodeCheckedState(TN, check))
                    return true;
            }
            return false;
        }

        #region ::CreateFolders
        /// <summary>
        /// Uploads one message file. It reads all of the file's bytes as MIME content labelled
        /// utf-8, sets the MAPI message-flags property, and saves the item into foldid. Failures
        /// are shown in a message box and the caller continues, and on export these boxes come up
        /// on the worker thread.
        /// </summary>
        private void exchangeCreateEmail(FolderId foldid, string email_eml_file)
        {
            try
            {
                EmailMessage email = new EmailMessage(exservices);
                byte[] emailBytes = System.IO.File.ReadAllBytes(email_eml_file);
                email.MimeContent = new MimeContent("utf-8", emailBytes);

                // Setting the message flags before Save makes the stored item appear already read
                // rather than unread.
                ExtendedPropertyDefinition PR_MESSAGE_FLAGS = new ExtendedPropertyDefinition(0xE07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                email.SetExtendedProperty(PR_MESSAGE_FLAGS, 0x00000001);  // MSGFLAG_READ

                try
                {
                    // For an EmailMessage, Save stores the item in the given folder without
                    // sending it.
                    email.Save(foldid);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                email = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion
        #region ::Exchange Server Import Main Functions
        /// <summary>
        /// Upload entry point used by LoadData. It sends emlpath into the destfolder chosen for the
        /// current node, does nothing when that folder is null, and swallows anything
        /// exchangeCreateEmail lets escape.
        /// </summary>
        public void ImportNewOffice365Server(string itemType, string emlpath)
        {
            try
            {
                if (destfolder != null)
                {
                    exchangeCreateEmail(destfolder.Id, emlpath);
                }
            }
            catch { }
        }

        /// <summary>
        /// Converts a MAPI message to a MapiContact and copies names, job details, addresses, email
        /// entries, phone numbers and body onto a new EWS Contact, which it then saves. Each group
        /// of fields has its own try block, so an exception in one group drops the rest of that
        /// group but not the other groups. A failed save is ignored. It uses the static exservices,
        /// so a connection must already exist.
        /// </summary>
        private static void exchangeCreateContact(FolderId folder, MapiMessage item)
        {
            try
            {
                Contact cntxt = new Contact(exservices);
                MapiContact mc = new MapiContact();

                PhysicalAddressEntry workaddressInfo = new PhysicalAddressEntry();
                PhysicalAddressEntry homesaddressInfo = new PhysicalAddressEntry();
                PhysicalAddressEntry otheraddressInfo = new PhysicalAddressEntry();

                EmailAddress emailAddressInfo1 = new EmailAddress();
                EmailAddress emailAddressInfo2 = new EmailAddress();
                EmailAddress emailAddressInfo3 = new EmailAddress();

                // Replaces the placeholder created above. If the item is not a contact, the cast
                // throws and the outer catch shows the error, and nothing is saved.
                mc = (MapiContact)item.ToMapiMessageItem();

                string dn = mc.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(dn))
                {
                    try
                    {
                        cntxt.DisplayName = dn;
                    }
                    catch { }
                }
                try
                { //Contact Info
                    cntxt.GivenName = mc.NameInfo.GivenName;
                    cntxt.MiddleName = mc.NameInfo.MiddleName;
                    cntxt.Surname = mc.NameInfo.Surname;
                    // Sets the contact's "file as" form to surname, comma, given name.
                    cntxt.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
                }
                catch { }
                try
                {
                    //Professional Info
                    string cn = mc.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(cn))
                    {
                        cntxt.CompanyName = cn;
                    }
                    string dpn = mc.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(dpn))
                    {
                        cntxt.Department = dpn;
                    }
                    string mn = mc.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(mn))
                    {
                        cntxt.Manager = mn;
                    }
                    string ol = mc.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(ol))
                    {
                        cntxt.OfficeLocation = ol;
                    }
                    string prfn = mc.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(prfn))
                    {
                        cntxt.Profession = prfn;
                    }
                    string tt = mc.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(tt))
                    {
                        cntxt.JobTitle = tt;
                    }
                    string ass = mc.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(ass))
                    {
                        cntxt.AssistantName = ass;
                    }
                    //Personal Info
                    string bw = mc.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(bw))
                    {
                        cntxt.BusinessHomePage = bw;
                    }
                    string bs = mc.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(bs))
                    {
                        cntxt.SpouseName = bs;
                    }
                    //Home address
                    string HomeAddress = mc.PhysicalAddresses.HomeAddress.Address;
                    // Address is copied into Street first and Street is copied last, so a
                    // non-empty Street value overwrites the Address value. The work and other
                    // addresses below follow the same order.
                    if (!string.IsNullOrEmpty(HomeAddress))
                    {
                        homesaddressInfo.Street = HomeAddress;
                    }
                    string HomeAddressCity = mc.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(HomeAddressCity))
                    {
                        homesaddressInfo.City = HomeAddressCity;
                    }
                    string HomeAddressCountry = mc.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(HomeAddressCountry))
                    {
                        homesaddressInfo.CountryOrRegion = HomeAddressCountry;
                    }
                    string HomeAddressCountryCode = mc.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(HomeAddressCountryCode))
                    {
                        // The country code is appended directly to the country text. For example,
                        // Country "Canada" and CountryCode "CA" give "CanadaCA", and with no
                        // country the result is just the code.
                        homesaddressInfo.CountryOrRegion += HomeAddressCountryCode;
                    }
                    string HomeAddressPCode = mc.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(HomeAddressPCode))
                    {
                        homesaddressInfo.PostalCode = HomeAddressPCode;
                    }
                    string HomeAddressProvince = mc.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(HomeAddressProvince))
                    {
                        homesaddressInfo.State = HomeAddressProvince;
                    }
                    string HomeAddressStreet = mc.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(HomeAddressStreet))
                    {
                        homesaddressInfo.Street = HomeAddressStreet;
                    }
                    //Work info
                    string WorkAddress = mc.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(WorkAddress))
                    {
                        workaddressInfo.Street = WorkAddress;
                    }
                    string WorkAddressCity = mc.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(WorkAddressCity))
                    {
                        workaddressInfo.City = WorkAddressCity;
                    }
                    string WorkAddressCountry = mc.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(WorkAddressCountry))
                    {
                        workaddressInfo.CountryOrRegion = WorkAddressCountry;
                    }
                    string WorkAddressPCode = mc.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(WorkAddressPCode))
                    {
                        workaddressInfo.PostalCode = WorkAddressPCode;
                    }
                    string WorkAddressProvince = mc.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(WorkAddressProvince))
                    {
                        workaddressInfo.State = WorkAddressProvince;
                    }
                    string WorkAddressStreet = mc.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(WorkAddressStreet))
                    {
                        workaddressInfo.Street = WorkAddressStreet;
                    }
                    //Other Info
                    string OtherAddress = mc.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(OtherAddress))
                    {
                        otheraddressInfo.Street = OtherAddress;
                    }
                    string OtherAddressCity = mc.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(OtherAddressCity))
                    {
                       otheraddressInfo.City = OtherAddressCity;
                    }
                    string OtherAddressCountry = mc.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(OtherAddressCountry))
                    {
                        otheraddressInfo.CountryOrRegion = OtherAddressCountry;
                    }
                    string OtherAddressPCode = mc.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(OtherAddressPCode))
                    {
                        otheraddressInfo.PostalCode = OtherAddressPCode;
                    }
                    string OtherAddressProvince = mc.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(OtherAddressProvince))
                    {
                        otheraddressInfo.State = OtherAddressProvince;
                    }
                    string OtherAddressStreet = mc.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(OtherAddressStreet))
                    {
                        otheraddressInfo.Street = OtherAddressStreet;
                    }

                    // All three address entries are assigned even when no field was filled in, so
                    // the saved contact always holds a home, business and other address entry.
                    cntxt.PhysicalAddresses[PhysicalAddressKey.Home] = homesaddressInfo;
                    cntxt.PhysicalAddresses[PhysicalAddressKey.Business] = workaddressInfo;
                    cntxt.PhysicalAddresses[PhysicalAddressKey.Other] = otheraddressInfo;
                }
                catch { }
                //EmailAddress Collection
                try
                {
                    // Tracks whether the first email slot had a name or an address. An entry is
                    // written only when one of them was present, and the same applies to slots 2
                    // and 3.
                    bool isEmail1 = false;
                    string disName1 = mc.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(disName1))
                    {
                        emailAddressInfo1.Name = disName1;
                        isEmail1 = true;
                    }
                    string emailTyp1 = mc.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(emailTyp1))
                    {
                        emailAddressInfo1.Address = emailTyp1;
                        isEmail1 = true;
                    }

                    bool isEmail2 = false;
                    string disName2 = mc.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(disName2))
                    {
                        emailAddressInfo2.Name = disName2;
                        isEmail2 = true;
                    }
                    string emailTyp2 = mc.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(emailTyp2))
                    {
                        emailAddressInfo2.Address = emailTyp2;
                        isEmail2 = true;
                    }

                    bool isEmail3 = false;
                    string disName3 = mc.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(disName3))
                    {
                        emailAddressInfo3.Name = disName3;
                        isEmail3 = true;
                    }
                    string emailTyp3 = mc.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(emailTyp3))
                    {
                        emailAddressInfo3.Address = emailTyp3;
                        isEmail3 = true;
                    }

                    if (isEmail1)
                    {
                        cntxt.EmailAddresses[EmailAddressKey.EmailAddress1] = emailAddressInfo1;
                    }
                    if (isEmail2)
                    {
                        cntxt.EmailAddresses[EmailAddressKey.EmailAddress2] = emailAddressInfo2;
                    }
                    if (isEmail3)
                    {
                        cntxt.EmailAddresses[EmailAddressKey.EmailAddress3] = emailAddressInfo3;
                    }
                }
                catch { }
                //Telephone
                try
                {
                    // Only non-empty numbers are stored. Both fax numbers come from
                    // ElectronicAddresses rather than Telephones.
                    string aNum = mc.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(aNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.AssistantPhone] = aNum;
                    }
                    string bNum2 = mc.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(bNum2))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = bNum2;
                    }
                    string bNum = mc.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(bNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.BusinessPhone] = bNum;
                    }
                    string cbNum = mc.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(cbNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.Callback] = cbNum;
                    }
                    string homeFaxNum = mc.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(homeFaxNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.HomeFax] = homeFaxNum;
                    }
                    string businessFaxNum = mc.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(businessFaxNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.BusinessFax] = businessFaxNum;
                    }
                    string carNum = mc.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(carNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.CarPhone] = carNum;
                    }
                    string cnNum = mc.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(cnNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = cnNum;
                    }
                    string hNum2 = mc.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(hNum2))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.HomePhone2] = hNum2;
                    }
                    string hmNum = mc.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(hmNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.HomePhone] = hmNum;
                    }
                    string ntNum = mc.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(ntNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.Isdn] = ntNum;
                    }
                    string motNum = mc.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(motNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.MobilePhone] = motNum;
                    }
                    string othNum = mc.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(othNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.OtherTelephone] = othNum;
                    }
                    string pgrNum = mc.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(pgrNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.Pager] = pgrNum;
                    }
                    string prmyNum = mc.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(prmyNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = prmyNum;
                    }
                    string rdrNum = mc.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(rdrNum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.RadioPhone] = rdrNum;
                    }

                    string tenum = mc.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(tenum))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.Telex] = tenum;
                    }
                    string tenum1 = mc.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(tenum1))
                    {
                        cntxt.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = tenum1;
                    }
                    // Initials, nickname and body share the telephone try block, so an exception
                    // while copying any phone number also skips these three fields.
                    string initials = mc.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(initials))
                    {
                        cntxt.Initials = initials;
                    }

                    string nickName = mc.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(nickName))
                    {
                        cntxt.NickName = nickName;
                    }
                    string bdcn = mc.Body;
                    if (!string.IsNullOrEmpty(bdcn))
                    {
                        cntxt.Body = bdcn;
                    }
                }
                catch { }
                try
                {
                    cntxt.Save(folder);
                }
                catch (Exception)
                {

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Copies body, attachments, start, end, subject and location from the MAPI calendar item
        /// onto a new EWS Appointment and saves it. If the cast throws, the inner catch skips all
        /// copying and an empty appointment is still saved. Every error, including a failed save,
        /// is swallowed.
        /// </summary>
        private static void exchangeCreateAppointment(FolderId folder, MapiMessage item)
        {
            try
            {
                Appointment appc = new Appointment(exservices);
                MapiCalendar mc = new MapiCalendar();
                try
                {
                    mc = (MapiCalendar)item.ToMapiMessageItem();
                    appc.Body = mc.Body;
                    if (mc.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in mc.Attachments)
                        {
                            try
                            {
                                // Each attachment has its own try block, so one unreadable
                                // attachment does not stop the others from being added.
                                appc.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch { }
                        }
                    }
                    appc.Start = mc.StartDate;
                    appc.Subject = mc.Subject;
                    appc.Location = mc.Location;
                    appc.End = mc.EndDate;
                }
                catch { }
                try
                {
                    appc.Save(folder);
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Creates a plain-text EmailMessage from the item's body and subject, sets its ItemClass
        /// to the value below, and saves it into folder. All errors are ignored.
        /// </summary>
        private static void exchangeCreateJournal(FolderId folder, MapiMessage item)
        {
            try
            {
                EmailMessage appc = new EmailMessage(exservices);
                try
                {
                    appc.Body = new MessageBody(BodyType.Text, item.Body);
                    appc.ItemClass = "IPF.Activity";
                    appc.Subject = item.Subject;
                }
                catch { }
                try
                {
                    appc.Save(folder);
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Differs from exchangeCreateTaskMail only in taking the service as a parameter instead of
        /// using the static exservices. The cast sits outside the inner try, so a non-task item
        /// goes to the outer catch and nothing is saved.
        /// </summary>
        private static void exchangeCreateTask(ExchangeService service, FolderId folder, Aspose.Email.Mapi.MapiMessage item)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task outlookMailItem = new Microsoft.Exchange.WebServices.Data.Task(service);
                MapiTask mc = new MapiTask();
                mc = (MapiTask)item.ToMapiMessageItem();
                try
                {
                    outlookMailItem.Body = mc.Body;
                    // Attachments are added one at a time, each inside its own try block, before
                    // the dates and subject are set.
                    if (mc.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in mc.Attachments)
                        {
                            try
                            {
                                outlookMailItem.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch { }
                        }
                    }
                    outlookMailItem.StartDate = mc.StartDate;
                    outlookMailItem.Subject = mc.Subject;
                    outlookMailItem.DueDate = mc.DueDate;
                }
                catch { }
                try
                {
                    outlookMailItem.Save(folder);
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Same steps as exchangeCreateTask but bound to the static exservices. A cast failure
        /// skips the save, and any other error is ignored.
        /// </summary>
        private static void exchangeCreateTaskMail(FolderId folder, MapiMessage item)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task outlookMailItem = new Microsoft.Exchange.WebServices.Data.Task(exservices);
                MapiTask mc = new MapiTask();
                mc = (MapiTask)item.ToMapiMessageItem();
                try
                {
                    outlookMailItem.Body = mc.Body;
                    if (mc.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in mc.Attachments)
                        {
                            try
                            {

                                outlookMailItem.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch { }
                        }
                    }
                    outlookMailItem.StartDate = mc.StartDate;
                    outlookMailItem.Subject = mc.Subject;
                    outlookMailItem.DueDate = mc.DueDate;
                }
                catch { }
                try
                {
                    outlookMailItem.Save(folder);
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
            }

        }
        #endregion
        #region ::Main Code Working
        /// <summary>
        /// Resolves a path such as "Archive\Old" to a folder under the mailbox message root, one
        /// segment at a time. At each level it lists the current folder's children, and it creates
        /// the child with the normalised folder class if no display name matches. It returns the
        /// deepest folder, or null after any error.
        /// </summary>
        private Folder exchangecreateServerFolder(string serverPath, string ftype)
        {
            try
            {
                // Splits on the platform directory separator. A leading separator gives an empty
                // first segment, which the loop skips, so "\Archive\Old" and "Archive\Old" resolve
                // to the same folder.
                string[] folders = serverPath.Split(System.IO.Path.DirectorySeparatorChar);

                // Normalises the requested class, and the result is used only for folders created
                // here. LoadData always passes "IPF.Note", which falls to the final else
                // unchanged, while an empty class becomes "IPF.Note.OutlookHomepage".
                if (ftype == "IPF.Contact" || ftype == "IPF.Contact.HighScore")
                {
                    ftype = "IPF.Contact";
                }
                else if (ftype == "IPF.ProxyError" || ftype == "IPF.ProxyError.Files")
                {
                    ftype = "IPF.Files";
                }
                else if (ftype == "IPF.StoreItem.SocialActivityNotifications" || ftype == "Outlook.Panorama")
                {
                    ftype = "IPF.StoreItem.SocialActivityNotifications";
                }
                else if (ftype == "IPF.Appointment" || ftype == "IPF.Appointment.Birthday")
                {
                    ftype = "IPF.Appointment";
                }
                else if (ftype == "" || ftype == "IPF.Note.StorageNotifications")
                {
                    ftype = "IPF.Note.OutlookHomepage";
                }
                else
                {
                    ftype = "IPF.Note";
                }
                Folder exchange_destFolder = Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);
                foreach (string folderName in folders)
                {
                    if (!string.IsNullOrEmpty(folderName))
                    {
                        if (exservices != null)
                        {
                            try
                            {
                                FindFoldersResults findFolderResult = exservices.FindFolders(exchange_destFolder.Id, new FolderView(int.MaxValue));
                                bool found = false;
                                // The loop does not stop at the first match, so if several
                                // children share the name, the last one listed becomes the next
                                // parent.
                                foreach (Folder folder in findFolderResult)
                                {
                                    if (folder.DisplayName == folderName)
                                    {
                                        found = true;
                                        exchange_destFolder = folder;
                                    }
                                }
                                if (!found)
                                {
                                    Folder folder = new Folder(exservices);
                                    folder.DisplayName = folderName;
                                    folder.FolderClass = ftype;
                                    folder.Save(exchange_destFolder.Id);
                                    exchange_destFolder = folder;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Shows the error from the worker thread and returns null.
                                // destfolder then becomes null, and LoadData uploads nothing for
                                // that node.
                                MessageBox.Show(ex.Message);
                                return null;
                            }
                        }
                    }
                }
                return exchange_destFolder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// exchangecreateServerFolder catches its own exceptions and returns null, so a failed
        /// lookup returns null here. The Inbox fallback applies only if that call throws.
        /// </summary>
        private Folder createAndGetFolderOffice365(string serverPath, string ftype)
        {
            try
            {
                return exchangecreateServerFolder(serverPath, ftype);
            }
            catch (Exception)
            {
                return Folder.Bind(exservices, WellKnownFolderName.Inbox);
            }
        }

        private bool IsEmail(string email)
        {
            try
            {
                MailAddress m = new MailAddress(email);
                return m.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Both bounds are exclusive, so a targetTime equal to start or to end returns false.
        /// </summary>
        private bool DateTimeRange(DateTime targetTime, DateTime start, DateTime end)
        {
            return start < targetTime && targetTime < end;
        }
        #endregion
        #endregion
        /// <summary>
        /// BackgroundWorker body for the export. It locks the form while running, then processes
        /// each FolderList entry in order. For each checked node it sets destfolder and uploads
        /// either the message files in a directory or the messages split from an mbox-style file.
        /// Finally it restores the form and reports completion. Every control access is routed
        /// through Invoke when called off the UI thread.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            DestinationStoreName = "Exchange Upload";

            try
            {
                if (BtnClose.InvokeRequired)
                {
                    BtnClose.Invoke(new MethodInvoker(delegate
                    {
                        BtnClose.Enabled = false;
                        grpLogin.Enabled = false;
                        pnlLoading.Visible = true;
                        loadingCircle.Active = true;
                    }));
                }
                else
                {
                    BtnClose.Enabled = false;
                    grpLogin.Enabled = false;
                    pnlLoading.Visible = true;
                    loadingCircle.Active = true;
                }
                // A null FolderList throws here, and the outer catch reports the error and
                // re-enables the form.
                if (FolderList.Count > 0)
                {
                    foreach (folder_tree_node node in FolderList)
                    {
                        if (node.type == "folder")
                        {
                            if (CheckState(node.currentNode))
                            {
                                // The folder path is TreePath with the parent of rootPath removed.
                                // For example, rootPath "C:\Data\Export" and TreePath
                                // "C:\Data\Export\Inbox" give "\Export\Inbox", which creates
                                // "Export" then "Inbox" under the mailbox root. Replace removes
                                // every occurrence of the parent text, not just the first.
                                string parentDirectory = Path.GetDirectoryName(node.rootPath);

                                string folderpath = node.TreePath.Replace(parentDirectory, "");

                                if (folderpath == "")
                                {
                                    folderpath = Path.GetDirectoryName(node.rootPath);

                                    folderpath = node.TreePath.Replace(folderpath, "");
                                }
                                // When TreePath equals the parent directory, nothing is left of
                                // the path, so the messages go to a fixed top-level folder name
                                // instead.
                                if (folderpath == "")
                                {
                                    folderpath = "Imported_Outlook_Data";
                                }

                                // Set before any upload for this node. If it is null, every
                                // ImportNewOffice365Server call for the node returns without
                                // uploading.
                                destfolder = createAndGetFolderOffice365(folderpath, "IPF.Note");

                                try
                                {
                                    //Read  .eml file ...
                                    if (Directory.Exists(node.TreePath))
                                    {
                                        if (BtnLogin.InvokeRequired)
                                        {
                                            BtnLogin.Invoke(new MethodInvoker(delegate
                                            {
                                                lblStatus.Text = "Exporting File(s)";
                                                progressBar.Style = ProgressBarStyle.Marquee;
                                            }));
                                        }
                                        else
                                        {
                                            lblStatus.Text = "Exporting File(s)";
                                            progressBar.Style = ProgressBarStyle.Marquee;
                                        }
                                        System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(node.TreePath);
                                        //Get .eml File count ...
                                        int totalFile = dirInfo.GetFiles().Length;
                                        if (BtnLogin.InvokeRequired)
                                        {
                                            BtnLogin.Invoke(new MethodInvoker(delegate
                                            {
                                                progressBar.Maximum = totalFile + 1;
                                                lblStatus.Text = "Folder Path - " + folderpath + "...";
                                            }));
                                        }
                                        else
                                        {
                                            progressBar.Maximum = totalFile + 1;
                                            lblStatus.Text = "Folder Path - " + folderpath + "...";
                                        }
                                        if (totalFile > 0)
                                        {
                                            int i = 0;
                                            // i counts every file, whatever its extension, so the
                                            // limit for non-"full" builds depends on position. For
                                            // example, with 10 other files listed first, only
                                            // message files at positions 11 to 30 are uploaded
                                            // before the break at the first message file after
                                            // position 30.
                                            foreach (System.IO.FileInfo theFile in dirInfo.GetFiles())
                                            {
                                                ++i;
                                                string extension = theFile.Extension.ToLower();

                                                try
                                                {
                                                    if (extension == ".eml" || extension == ".msg")
                                                    {
                                                        if (SoftwareAs != "full" && i > 30)
                                                        {
                                                            break;
                                                        }
                                                        // .msg files are sent through the same upload path
                                                        // as .eml files, with their raw bytes treated as
                                                        // MIME content.
                                                        ImportNewOffice365Server("eml", theFile.FullName);

                                                        if (lblUserName.InvokeRequired)
                                                        {
                                                            lblUserName.Invoke(new MethodInvoker(delegate
                                                            {
                                                                lblStatus.Text = "Exporting File: " + theFile.FullName + "...";
                                                            }));
                                                        }
                                                        else
                                                        {
                                                            lblStatus.Text = "Exporting File: " + theFile.FullName + "...";
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    //ignored
                                                }
                                            }
                                        }
                                    }

                                    //MBOX file processing ...

                                    else if (System.IO.File.Exists(node.TreePath))
                                    {
                                        if (lblUserName.InvokeRequired)
                                        {
                                            lblUserName.Invoke(new MethodInvoker(delegate
                                            {
                                                progressBar.Style = ProgressBarStyle.Marquee;
                                            }));
                                        }
                                        else
                                        {
                                            progressBar.Style = ProgressBarStyle.Marquee;
                                        }
                                        // Splits the file into messages at each line starting with
                                        // "From ". The lines before a separator are written to a
                                        // numbered temp .eml file (0 becomes "00000.eml") and
                                        // uploaded. The first message keeps its own "From " line,
                                        // while later messages begin with the line after their
                                        // separator. A one-line file never flushes, because a
                                        // flush needs isFirstLine to be false.
                                        string fileName = node.TreePath;
                                        StreamReader file = System.IO.File.OpenText(fileName);
                                        try
                                        {
                                            string line = null;
                                            bool isFirstLine = true;

                                            // This local shadows the tempPath property's backing
                                            // field, so the property is not changed. The directory
                                            // is emptied and recreated for every mbox node, and
                                            // the split files stay there after the export.
                                            string _tempPath = System.IO.Path.GetTempPath() + "eml" + Path.DirectorySeparatorChar;
                                            if (System.IO.Directory.Exists(_tempPath))
                                                DeleteDirectoryContents(_tempPath);
                                            System.IO.Directory.CreateDirectory(_tempPath);

                                            StringBuilder emlContentbuffer = new StringBuilder();

                                            int snum = 0;

                                            while (!file.EndOfStream)
                                            {
                                                line = file.ReadLine();
                                                // On the last line, the line is added before the
                                                // flush below, so the final message keeps it. A
                                                // final line that itself starts with "From " only
                                                // closes the previous message and is dropped.
                                                if (file.EndOfStream && !line.StartsWith("From "))
                                                {
                                                    emlContentbuffer.AppendLine(line);
                                                }

                                                if ((line.StartsWith("From ") || file.EndOfStream) && !isFirstLine)
                                                {
                                                    string emlData = emlContentbuffer.ToString();
                                                    // The check comes before the write, so messages
                                                    // numbered 0 to 30 are uploaded and the loop stops
                                                    // when the 32nd message is reached; a non-"full"
                                                    // build uploads 31 messages per file.
                                                    if (SoftwareAs != "full" && snum > 30)
                                                    {
                                                        break;
                                                    }
                                                    string fname = snum.ToString("00000");
                                                    string emlPath = _tempPath + fname + ".eml";
                                                    System.IO.File.WriteAllText(emlPath, emlData);

                                                    // The chunk is parsed only to get the subject for
                                                    // the status line. A parse error leaves the while
                                                    // loop, the finally block closes the file, and the
                                                    // catch further down skips the rest of this file and
                                                    // moves on to the next node.
                                                    Aspose.Email.MailMessage mailMessage = Aspose.Email.MailMessage.Load(emlPath);
                                                    MapiMessage item = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);

                                                    ImportNewOffice365Server("eml", emlPath);

                                                    if (lblUserName.InvokeRequired)
                                                    {
                                                        lblUserName.Invoke(new MethodInvoker(delegate
                                                        {
                                                            lblStatus.Text = "Exporting File: " + mailMessage.Subject;
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        lblStatus.Text = "Exporting File: " + mailMessage.Subject;
                                                    }

                                                    // Clears the buffer after each flush so that the
                                                    // next message starts empty. The separator line that
                                                    // caused the flush is not added to it.
                                                    emlContentbuffer.Remove(0, emlContentbuffer.Length);
                                                    snum++;
                                                }
                                                else
                                                {
                                                    emlContentbuffer.AppendLine(line);
                                                }
                                                isFirstLine = false;
                                            }
                                        }
                                        finally
                                        {
                                            file.Close();
                                        }

                                        if (lblUserName.InvokeRequired)
                                        {
                                            lblUserName.Invoke(new MethodInvoker(delegate
                                            {
                                                progressBar.Style = ProgressBarStyle.Blocks;
                                            }));
                                        }
                                        else
                                        {
                                            progressBar.Style = ProgressBarStyle.Blocks;
                                        }
                                    }
                                }
                                catch
                                {
                                    //ignored
                                }
                            }
                        }
                        else
                        {
                            // Non-folder nodes use rootPath as an mbox-style file, split the same
                            // way as above. Unlike the folder branch, there is no catch here, so
                            // an error while reading or parsing ends the whole export in the outer
                            // catch.
                            if (lblUserName.InvokeRequired)
                            {
                                lblUserName.Invoke(new MethodInvoker(delegate
                                {
                                    progressBar.Style = ProgressBarStyle.Marquee;
                                }));
                            }
                            else
                            {
                                progressBar.Style = ProgressBarStyle.Marquee;
                            }
                            if (System.IO.File.Exists(node.rootPath))
                            {
                                if (CheckState(node.currentNode))
                                {
                                    string folderpath = Path.GetDirectoryName(node.rootPath);
                                    string folder_path_inside = "";

                                    folder_path_inside = node.TreePath.Replace(folderpath, "");
                                    if (folder_path_inside == "")
                                    {
                                        folder_path_inside = Path.GetDirectoryName(node.rootPath);

                                        folder_path_inside = node.TreePath.Replace(folder_path_inside, "");
                                    }
                                    if (folder_path_inside == "")
                                    {
                                        folder_path_inside = "Imported_Outlook_Data";
                                    }

                                    // Path fragments that look like message file names are not
                                    // used as folder names, and the messages go to the fixed
                                    // top-level folder instead.
                                    if (folder_path_inside.Contains(".eml") || folder_path_inside.Contains(".msg"))
                                    {
                                        folder_path_inside = "Imported_Outlook_Data";
                                    }
                                    destfolder = createAndGetFolderOffice365(folder_path_inside, "IPF.Note");

                                    StreamReader file = System.IO.File.OpenText(node.rootPath);
                                    try
                                    {
                                        string line = null;
                                        bool isFirstLine = true;

                                        string _tempPath = System.IO.Path.GetTempPath() + "eml" + Path.DirectorySeparatorChar;
                                        if (System.IO.Directory.Exists(_tempPath))
                                            DeleteDirectoryContents(_tempPath);
                                        System.IO.Directory.CreateDirectory(_tempPath);

                                        StringBuilder emlContentbuffer = new StringBuilder();

                                        int snum = 0;

                                        while (!file.EndOfStream)
                                        {
                                            line = file.ReadLine();
                                            if (file.EndOfStream && !line.StartsWith("From "))
                                            {
                                                emlContentbuffer.AppendLine(line);
                                            }

                                            if ((line.StartsWith("From ") || file.EndOfStream) && !isFirstLine)
                                            {
                                                string emlData = emlContentbuffer.ToString();
                                                if (SoftwareAs != "full" && snum > 30)
                                                {
                                                    break;
                                                }
                                                string fname = snum.ToString("00000");
                                                string emlPath = _tempPath + fname + ".eml";
                                                System.IO.File.WriteAllText(emlPath, emlData);

                                                // Here the subject shown comes from the converted
                                                // MapiMessage rather than from the parsed
                                                // MailMessage.
                                                Aspose.Email.MailMessage mailMessage = Aspose.Email.MailMessage.Load(emlPath);
                                                MapiMessage item = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);

                                                ImportNewOffice365Server("eml", emlPath);

                                                if (lblUserName.InvokeRequired)
                                                {
                                                    lblUserName.Invoke(new MethodInvoker(delegate
                                                    {
                                                        lblStatus.Text = "Exporting File: " + item.Subject;
                                                    }));
                                                }
                                                else
                                                {
                                                    lblStatus.Text = "Exporting File: " + item.Subject;
                                                }

                                                emlContentbuffer.Remove(0, emlContentbuffer.Length);
                                                snum++;
                                            }
                                            else
                                            {
                                                emlContentbuffer.AppendLine(line);
                                            }
                                            isFirstLine = false;
                                        }
                                    }
                                    finally
                                    {
                                        file.Close();
                                    }
                                }
                            }
                            if (lblUserName.InvokeRequired)
                            {
                                lblUserName.Invoke(new MethodInvoker(delegate
                                {
                                   progressBar.Style = ProgressBarStyle.Blocks;
                                }));
                            }
                            else
                            {
                                progressBar.Style = ProgressBarStyle.Blocks;
                            }
                        }
                    }
                }

                // Restores the form after the last node. The export button is renamed, but its
                // Click handler still closes the form.
                if (BtnClose.InvokeRequired)
                {
                    BtnClose.Invoke(new MethodInvoker(delegate
                    {
                        pnlLoading.Visible = false;
                        loadingCircle.Active = false;
                        BtnClose.Enabled = true;
                        grpLogin.Enabled = true;
                        progressBar.Value = 0;
                        BtnExportClose.Text = "START EXPORT";
                        lblStatus.Text = "Completed";
                        MessageBox.Show("Completed", pd.pd_title);
                    }));
                }
                else
                {
                    pnlLoading.Visible = false;
                    loadingCircle.Active = false;
                    BtnClose.Enabled = true;
                    grpLogin.Enabled = true;
                    progressBar.Value = 0;
                    BtnExportClose.Text = "START EXPORT";
                    lblStatus.Text = "Completed";
                    MessageBox.Show("Completed", pd.pd_title);
                }
            }
            catch (Exception ex)
            {
                // Always invoked, because this handler runs on the worker thread. It re-enables
                // the form and shows the error that stopped the export.
                BtnClose.Invoke(new MethodInvoker(delegate
                {
                    pnlLoading.Visible = false;
                    loadingCircle.Active = false;
                    BtnClose.Enabled = true;
                    grpLogin.Enabled = true;
                    MessageBox.Show(ex.Message, pd.pd_title);
                }));
            }
        }

        /// <summary>
        /// Deletes the files in the directory, then empties and removes each subdirectory depth
        /// first, keeping the directory itself. The first error stops the process silently, which
        /// can leave it partly deleted.
        /// </summary>
        private void DeleteDirectoryContents(string path)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(path);
                foreach (FileInfo file in directory.GetFiles()) file.Delete();
                foreach (DirectoryInfo subDirectory in directory.GetDirectories()) { DeleteDirectoryContents(subDirectory.FullName); subDirectory.Delete(); }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Copies a node's new check state to all of its descendants through
        /// SetChildNodeCheckedState.
        /// </summary>
        private void node_activity_action(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked)
                SetChildNodeCheckedState(e.Node, true);
            else
                SetChildNodeCheckedState(e.Node, false);
        }

        /// <summary>
        /// Handler for the Close button in the export panel; it closes the form whatever text the
        /// button shows.
        /// </summary>
        private void CloseBuilder_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Uses the same enabling rule as rbOffice365_CheckedChanged, based on whether Office 365
        /// is checked. It writes "Exchange Server" to email_type whether this button became checked
        /// or unchecked.
        /// </summary>
        private void rbExchangeServer_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOffice365.Checked)
            {
                lblServerUrl.Enabled = false;
                txtServerUrl.Enabled = false;
                lblVersion.Enabled = false;
                cmbVersion.Enabled = false;
            }
            else
            {
                lblServerUrl.Enabled = true;
                txtServerUrl.Enabled = true;
                lblVersion.Enabled = true;
                cmbVersion.Enabled = true;
            }
            email_type = "Exchange Server";
        }
    }
}
