/*
 * Converts the mail items listed in FolderList into either one PST store or separate message files
 * inside an output folder. The dialog runs on the UI thread and does the work on a
 * BackgroundWorker. The browse button sets archiveAllMessagesPath, the radio buttons set
 * currentFileType, and the convert button starts LoadData, which walks each checked
 * folder_tree_node and loads messages from single files or by splitting a text file into chunks at
 * separator lines. In the PST branch, CreatePST, AddFolder and initFolder run in that order to
 * open f_storage and pick curr_folder before any message is added, and ReleaseStore disposes the
 * store afterwards. CancelSave is the only signal from the UI to the worker: the cancel button and
 * form closing set it, and every loop in LoadData polls it.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mime.Enum;
using LumiSoft.Net.Mime;
using Microsoft.Win32;
using MRG.Controls.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace ValleTro
{
	/// <summary>
	/// The controls are built in InitializeComponent; the remaining fields carry the settings and
	/// state that LoadData reads on the worker thread while the UI-thread handlers write them.
	/// </summary>
	public class SaveDataNew : Form
	{
		/// <summary>
		/// Container that owns imageList1, because the image list is constructed with it; Dispose
		/// releases it together with the form.
		/// </summary>
		private IContainer components;
		private TextBox txtPSTPath;
		private GroupBox gbDestinationStoreName;
		private GroupBox gbArchiveFolderToSave;
		private LinkLabel llBrowseSaveData;
		private Button btnBrowseSaveData;
		private Button btnConvert;
		private Button btnCancel;
		private LinkLabel llWebsite;
		private ProgressBar progBPST;
		private Label lblNoOfItemsLeft;
		private FolderBrowserDialog saveArchiveDialog;
		private LinkLabel lnkHelp;
		private StatusStrip statusStrip1;
		private ImageList imageList1;
		/// <summary>
		/// The six radio buttons sit in gbDestinationStoreName, so checking one unchecks the
		/// others; each one's CheckedChanged handler writes a different string-table entry into
		/// currentFileType.
		/// </summary>
		private RadioButton rb_MBOX;
		private RadioButton rb_IMAP;
		private RadioButton rb_EMLX;
		private RadioButton rb_msg;
		private RadioButton rb_EML;
		private LinkLabel llArchiveAllMessages;
		private RadioButton rb_PDF;
		private Label lblfiletype;
		/// <summary>
		/// Enabled only while chkHTMLTOTEXT is checked, through chkHTMLTOTEXT_CheckedChanged; it
		/// starts disabled with its first item as text.
		/// </summary>
		private ComboBox cmbfiletype;
		private CheckBox chkHTMLTOTEXT;
		private GroupBox gbPSTname;
		private GroupBox groupBox1;
		private CheckBox chkIncrement;
		private Label lbl_End;
		private Label lbl_Start;
		private DateTimePicker dtp_StartDate;
		private DateTimePicker dtp_EndDate;
		/// <summary>
		/// Hidden at start; LoadData shows it and starts loadingCircle2 when a run begins, and
		/// hides it again on completion or on an unexpected exception.
		/// </summary>
		private Panel pnlLoading;
		private LoadingCircle loadingCircle2;
		private Label lblMessage;
		/// <summary>
		/// Output-format key that LoadData compares against string-table entries to choose a
		/// branch. Entry 14810 selects the PST branch and is the default, set by the constructor,
		/// the Load handler and rb_EML, which starts checked.
		/// </summary>
		private string currentFileType;
		/// <summary>
		/// Root output folder; only btnBrowseSaveData_Click sets it, always to a new timestamped
		/// subfolder. While it is null or empty, btnConvert_Click refuses to start a run.
		/// </summary>
		private string archiveAllMessagesPath;
		private Mime currentMime;
		private Thread workerThread;
		private ThreadStart workerThreadStart;
		private PersonalStorage sourceStorage;
		/// <summary>
		/// PST store opened by CreatePST and written through AddFolder, initFolder and LoadData;
		/// ReleaseStore disposes it but does not clear the field.
		/// </summary>
		private PersonalStorage f_storage;
		/// <summary>
		/// Folder that LoadData adds messages to in the PST branch; initFolder replaces it each
		/// time it resolves a path.
		/// </summary>
		private FolderInfo curr_folder;
		private string rootProductFolder;
		private int itemCount;
		private string existingDestinationStoreName;
		private string convertto;
		/// <summary>
		/// Cancellation flag, 0 or 1, shared across threads: btnConvert_Click resets it to 0, the
		/// cancel button and FormClosing set it to 1, and the loops in LoadData stop when they see
		/// 1.
		/// </summary>
		private int CancelSave;
		private int percentage;
		private string statusText;
		private StreamWriter logWriter;
		/// <summary>
		/// True between MouseDown and MouseUp on the top panel handlers; while true, MouseMove
		/// drags the form.
		/// </summary>
		private bool MouseCaptured;
		private Point lastLocation;
		/// <summary>
		/// Offset of the mouse inside the panel at the moment it was pressed, subtracted from the
		/// screen position so the form keeps the same grip point while dragged.
		/// </summary>
		private Point Coordinates;
		private List<TreeNode> rd_nodes;
		private TreeView _treeView;
		/// <summary>
		/// Compared against string-table entry 1150. When it differs, btnConvert_Click asks for
		/// confirmation and LoadData stops each folder or text file after a fixed item count.
		/// </summary>
		private string SoftwareAs1;
		private string DestinationStoreName1;
		private string SourceOSTPath1;
		/// <summary>
		/// Work list for LoadData; each node's type, checked state, rootPath and TreePath decide
		/// what is read and where it goes. It must be set before Convert is clicked, because
		/// LoadData reads Count directly.
		/// </summary>
		private List<folder_tree_node> FolderList1;
		private List<string> EMLFileList1;
		private Product pd1;
		private bool includesuFolder;
		private string tempPath1;

		/// <summary>
		/// Releases the designer container, and with it the image list, before the base Form
		/// disposal; components is null only if InitializeComponent never ran.
		/// </summary>
		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds and lays out every control with names and captions from StringTable, and wires
        /// the handlers: six CheckedChanged handlers, browse, convert, cancel, the HTML-to-text
        /// checkbox, Load and FormClosing. It also fixes the starting state: rb_EML checked,
        /// file-type controls disabled, and the loading panel hidden.
        /// </summary>
        [DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SaveDataNew));
			this.txtPSTPath = new TextBox();
			this.gbDestinationStoreName = new GroupBox();
			this.rb_PDF = new RadioButton();
			this.rb_MBOX = new RadioButton();
			this.rb_IMAP = new RadioButton();
			this.rb_EMLX = new RadioButton();
			this.rb_EML = new RadioButton();
			this.rb_msg = new RadioButton();
			this.chkHTMLTOTEXT = new CheckBox();
			this.lblfiletype = new Label();
			this.cmbfiletype = new ComboBox();
			this.gbArchiveFolderToSave = new GroupBox();
			this.btnBrowseSaveData = new Button();
			this.llBrowseSaveData = new LinkLabel();
			this.btnConvert = new Button();
			this.btnCancel = new Button();
			this.llWebsite = new LinkLabel();
			this.progBPST = new ProgressBar();
			this.lblNoOfItemsLeft = new Label();
			this.saveArchiveDialog = new FolderBrowserDialog();
			this.lnkHelp = new LinkLabel();
			this.imageList1 = new ImageList(this.components);
			this.statusStrip1 = new StatusStrip();
			this.llArchiveAllMessages = new LinkLabel();
			this.gbPSTname = new GroupBox();
			this.groupBox1 = new GroupBox();
			this.chkIncrement = new CheckBox();
			this.lbl_Start = new Label();
			this.lbl_End = new Label();
			this.dtp_StartDate = new DateTimePicker();
			this.dtp_EndDate = new DateTimePicker();
			this.pnlLoading = new Panel();
			this.loadingCircle2 = new LoadingCircle();
			this.lblMessage = new Label();
			this.gbDestinationStoreName.SuspendLayout();
			this.gbArchiveFolderToSave.SuspendLayout();
			this.gbPSTname.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.pnlLoading.SuspendLayout();
			base.SuspendLayout();
			this.txtPSTPath.Enabled = false;
			this.txtPSTPath.Location = new Point(11, 14);
			this.txtPSTPath.Multiline = true;
			this.txtPSTPath.Name = StringTable.LoadString(13620);
			this.txtPSTPath.Size = new System.Drawing.Size(481, 24);
			this.txtPSTPath.TabIndex = 5;
			this.gbDestinationStoreName.Controls.Add(this.rb_PDF);
			this.gbDestinationStoreName.Controls.Add(this.rb_MBOX);
			this.gbDestinationStoreName.Controls.Add(this.rb_IMAP);
			this.gbDestinationStoreName.Controls.Add(this.rb_EMLX);
			this.gbDestinationStoreName.Controls.Add(this.rb_EML);
			this.gbDestinationStoreName.Controls.Add(this.rb_msg);
			this.gbDestinationStoreName.Location = new Point(12, 96);
			this.gbDestinationStoreName.Name = StringTable.LoadString(13640);
			this.gbDestinationStoreName.Size = new System.Drawing.Size(606, 117);
			this.gbDestinationStoreName.TabIndex = 7;
			this.gbDestinationStoreName.TabStop = false;
			this.rb_PDF.AutoSize = true;
			this.rb_PDF.Location = new Point(323, 84);
			this.rb_PDF.Name = StringTable.LoadString(13662);
			this.rb_PDF.Size = new System.Drawing.Size(86, 17);
			this.rb_PDF.TabIndex = 10;
			this.rb_PDF.TabStop = true;
			this.rb_PDF.Text = StringTable.LoadString(13690);
			this.rb_PDF.UseVisualStyleBackColor = true;
			this.rb_PDF.CheckedChanged += new EventHandler(this.rb_PDF_CheckedChanged);
			this.rb_MBOX.AutoSize = true;
			this.rb_MBOX.Location = new Point(29, 84);
			this.rb_MBOX.Name = StringTable.LoadString(13716);
			this.rb_MBOX.Size = new System.Drawing.Size(94, 17);
			this.rb_MBOX.TabIndex = 5;
			this.rb_MBOX.TabStop = true;
			this.rb_MBOX.Text = StringTable.LoadString(13744);
			this.rb_MBOX.UseVisualStyleBackColor = true;
			this.rb_MBOX.CheckedChanged += new EventHandler(this.rb_MBOX_CheckedChanged);
			this.rb_IMAP.AutoSize = true;
			this.rb_IMAP.Location = new Point(320, 20);
			this.rb_IMAP.Name = StringTable.LoadString(13772);
			this.rb_IMAP.Size = new System.Drawing.Size(95, 17);
			this.rb_IMAP.TabIndex = 4;
			this.rb_IMAP.TabStop = true;
			this.rb_IMAP.Text = StringTable.LoadString(13800);
			this.rb_IMAP.UseVisualStyleBackColor = true;
			this.rb_IMAP.CheckedChanged += new EventHandler(this.rb_IMAP_CheckedChanged);
			this.rb_EMLX.AutoSize = true;
			this.rb_EMLX.Location = new Point(29, 50);
			this.rb_EMLX.Name = StringTable.LoadString(13828);
			this.rb_EMLX.Size = new System.Drawing.Size(89, 17);
			this.rb_EMLX.TabIndex = 3;
			this.rb_EMLX.TabStop = true;
			this.rb_EMLX.Text = StringTable.LoadString(13856);
			this.rb_EMLX.UseVisualStyleBackColor = true;
			this.rb_EMLX.CheckedChanged += new EventHandler(this.rb_EMLX_CheckedChanged);
			this.rb_EML.AutoSize = true;
			this.rb_EML.Checked = true;
			this.rb_EML.Location = new Point(29, 19);
			this.rb_EML.Name = StringTable.LoadString(13882);
			this.rb_EML.Size = new System.Drawing.Size(86, 17);
			this.rb_EML.TabIndex = 1;
			this.rb_EML.TabStop = true;
			this.rb_EML.Text = StringTable.LoadString(13910);
			this.rb_EML.UseVisualStyleBackColor = true;
			this.rb_EML.CheckedChanged += new EventHandler(this.rb_EML_CheckedChanged);
			this.rb_msg.AutoSize = true;
			this.rb_msg.Location = new Point(321, 50);
			this.rb_msg.Name = StringTable.LoadString(13936);
			this.rb_msg.Size = new System.Drawing.Size(87, 17);
			this.rb_msg.TabIndex = 2;
			this.rb_msg.TabStop = true;
			this.rb_msg.Text = StringTable.LoadString(13964);
			this.rb_msg.UseVisualStyleBackColor = true;
			this.rb_msg.CheckedChanged += new EventHandler(this.rb_msg_CheckedChanged);
			this.chkHTMLTOTEXT.AutoSize = true;
			this.chkHTMLTOTEXT.Location = new Point(6, 0);
			this.chkHTMLTOTEXT.Name = StringTable.LoadString(13990);
			this.chkHTMLTOTEXT.Size = new System.Drawing.Size(70, 17);
			this.chkHTMLTOTEXT.TabIndex = 11;
			this.chkHTMLTOTEXT.Text = StringTable.LoadString(14020);
			this.chkHTMLTOTEXT.UseVisualStyleBackColor = true;
			this.chkHTMLTOTEXT.CheckedChanged += new EventHandler(this.chkHTMLTOTEXT_CheckedChanged);
			this.lblfiletype.AutoSize = true;
			this.lblfiletype.Enabled = false;
			this.lblfiletype.Location = new Point(170, 22);
			this.lblfiletype.Name = StringTable.LoadString(106);
			this.lblfiletype.Size = new System.Drawing.Size(45, 13);
			this.lblfiletype.TabIndex = 9;
			this.lblfiletype.Text = StringTable.LoadString(14042);
			this.cmbfiletype.Enabled = false;
			this.cmbfiletype.FormattingEnabled = true;
			this.cmbfiletype.Items.AddRange(new object[]
			{
				StringTable.LoadString(14064),
				StringTable.LoadString(14074),
				StringTable.LoadString(14084),
				StringTable.LoadString(14094),
				StringTable.LoadString(14104),
				StringTable.LoadString(14114)
			});
			this.cmbfiletype.Location = new Point(288, 19);
			this.cmbfiletype.Name = StringTable.LoadString(14126);
			this.cmbfiletype.Size = new System.Drawing.Size(121, 21);
			this.cmbfiletype.TabIndex = 8;
			this.cmbfiletype.Text = StringTable.LoadString(14064);
			this.gbArchiveFolderToSave.Controls.Add(this.btnBrowseSaveData);
			this.gbArchiveFolderToSave.Controls.Add(this.txtPSTPath);
			this.gbArchiveFolderToSave.Location = new Point(15, 28);
			this.gbArchiveFolderToSave.Name = StringTable.LoadString(14148);
			this.gbArchiveFolderToSave.Size = new System.Drawing.Size(602, 47);
			this.gbArchiveFolderToSave.TabIndex = 12;
			this.gbArchiveFolderToSave.TabStop = false;
			this.btnBrowseSaveData.Location = new Point(498, 14);
			this.btnBrowseSaveData.Name = StringTable.LoadString(784);
			this.btnBrowseSaveData.Size = new System.Drawing.Size(75, 27);
			this.btnBrowseSaveData.TabIndex = 6;
			this.btnBrowseSaveData.Text = StringTable.LoadString(14170);
			this.btnBrowseSaveData.UseVisualStyleBackColor = true;
			this.btnBrowseSaveData.Click += new EventHandler(this.btnBrowseSaveData_Click);
			this.llBrowseSaveData.AutoSize = true;
			this.llBrowseSaveData.LinkBehavior = LinkBehavior.NeverUnderline;
			this.llBrowseSaveData.Location = new Point(12, 9);
			this.llBrowseSaveData.Name = StringTable.LoadString(14186);
			this.llBrowseSaveData.Size = new System.Drawing.Size(119, 13);
			this.llBrowseSaveData.TabIndex = 13;
			this.llBrowseSaveData.TabStop = true;
			this.llBrowseSaveData.Text = StringTable.LoadString(14210);
			this.btnConvert.Location = new Point(139, 488);
			this.btnConvert.Name = StringTable.LoadString(748);
			this.btnConvert.Size = new System.Drawing.Size(120, 32);
			this.btnConvert.TabIndex = 14;
			this.btnConvert.Text = StringTable.LoadString(14260);
			this.btnConvert.UseVisualStyleBackColor = true;
			this.btnConvert.Click += new EventHandler(this.btnConvert_Click);
			this.btnCancel.Location = new Point(265, 488);
			this.btnCancel.Name = StringTable.LoadString(718);
			this.btnCancel.Size = new System.Drawing.Size(85, 32);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = StringTable.LoadString(14286);
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.llWebsite.AutoSize = true;
			this.llWebsite.LinkBehavior = LinkBehavior.NeverUnderline;
			this.llWebsite.Location = new Point(9, 350);
			this.llWebsite.Name = StringTable.LoadString(14302);
			this.llWebsite.Size = new System.Drawing.Size(40, 13);
			this.llWebsite.TabIndex = 16;
			this.llWebsite.TabStop = true;
			this.llWebsite.Text = StringTable.LoadString(14326);
			this.progBPST.Location = new Point(9, 461);
			this.progBPST.Name = StringTable.LoadString(11172);
			this.progBPST.Size = new System.Drawing.Size(611, 18);
			this.progBPST.TabIndex = 17;
			this.lblNoOfItemsLeft.Font = new Font(StringTable.LoadString(14344), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblNoOfItemsLeft.Location = new Point(9, 403);
			this.lblNoOfItemsLeft.Name = StringTable.LoadString(44);
			this.lblNoOfItemsLeft.Size = new System.Drawing.Size(608, 49);
			this.lblNoOfItemsLeft.TabIndex = 18;
			this.lnkHelp.LinkBehavior = LinkBehavior.NeverUnderline;
			this.lnkHelp.Location = new Point(9, 371);
			this.lnkHelp.Name = StringTable.LoadString(14356);
			this.lnkHelp.Size = new System.Drawing.Size(611, 23);
			this.lnkHelp.TabIndex = 19;
			this.lnkHelp.TabStop = true;
			this.lnkHelp.Text = StringTable.LoadString(14380);
			this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.LoadString(11354));
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, StringTable.LoadString(14390));
			this.imageList1.Images.SetKeyName(1, StringTable.LoadString(11464));
			this.imageList1.Images.SetKeyName(2, StringTable.LoadString(11492));
			this.imageList1.Images.SetKeyName(3, StringTable.LoadString(11520));
			this.imageList1.Images.SetKeyName(4, StringTable.LoadString(11546));
			this.imageList1.Images.SetKeyName(5, StringTable.LoadString(11568));
			this.imageList1.Images.SetKeyName(6, StringTable.LoadString(11590));
			this.imageList1.Images.SetKeyName(7, StringTable.LoadString(11616));
			this.imageList1.Images.SetKeyName(8, StringTable.LoadString(11644));
			this.imageList1.Images.SetKeyName(9, StringTable.LoadString(11666));
			this.imageList1.Images.SetKeyName(10, StringTable.LoadString(11402));
			this.imageList1.Images.SetKeyName(11, StringTable.LoadString(11686));
			this.statusStrip1.Location = new Point(0, 532);
			this.statusStrip1.Name = StringTable.LoadString(11144);
			this.statusStrip1.Size = new System.Drawing.Size(624, 22);
			this.statusStrip1.TabIndex = 21;
			this.statusStrip1.Text = StringTable.LoadString(11144);
			this.llArchiveAllMessages.AutoSize = true;
			this.llArchiveAllMessages.LinkBehavior = LinkBehavior.NeverUnderline;
			this.llArchiveAllMessages.Location = new Point(12, 78);
			this.llArchiveAllMessages.Name = StringTable.LoadString(14410);
			this.llArchiveAllMessages.Size = new System.Drawing.Size(82, 13);
			this.llArchiveAllMessages.TabIndex = 23;
			this.llArchiveAllMessages.TabStop = true;
			this.llArchiveAllMessages.Text = StringTable.LoadString(14434);
			this.gbPSTname.Controls.Add(this.cmbfiletype);
			this.gbPSTname.Controls.Add(this.chkHTMLTOTEXT);
			this.gbPSTname.Controls.Add(this.lblfiletype);
			this.gbPSTname.Location = new Point(12, 225);
			this.gbPSTname.Name = StringTable.LoadString(14470);
			this.gbPSTname.Size = new System.Drawing.Size(605, 51);
			this.gbPSTname.TabIndex = 24;
			this.gbPSTname.TabStop = false;
			this.groupBox1.Controls.Add(this.chkIncrement);
			this.groupBox1.Controls.Add(this.lbl_End);
			this.groupBox1.Controls.Add(this.lbl_Start);
			this.groupBox1.Controls.Add(this.dtp_StartDate);
			this.groupBox1.Controls.Add(this.dtp_EndDate);
			this.groupBox1.FlatStyle = FlatStyle.Flat;
			this.groupBox1.Location = new Point(12, 282);
			this.groupBox1.Name = StringTable.LoadString(14492);
			this.groupBox1.Size = new System.Drawing.Size(605, 64);
			this.groupBox1.TabIndex = 30;
			this.groupBox1.TabStop = false;
			this.chkIncrement.AutoSize = true;
			this.chkIncrement.Location = new Point(7, 0);
			this.chkIncrement.Name = StringTable.LoadString(14514);
			this.chkIncrement.Size = new System.Drawing.Size(108, 17);
			this.chkIncrement.TabIndex = 4;
			this.chkIncrement.Text = StringTable.LoadString(14536);
			this.chkIncrement.UseVisualStyleBackColor = true;
			this.lbl_End.AutoSize = true;
			this.lbl_End.Location = new Point(317, 32);
			this.lbl_End.Name = StringTable.LoadString(12212);
			this.lbl_End.Size = new System.Drawing.Size(52, 13);
			this.lbl_End.TabIndex = 3;
			this.lbl_End.Text = StringTable.LoadString(14574);
			this.lbl_Start.AutoSize = true;
			this.lbl_Start.Location = new Point(42, 29);
			this.lbl_Start.Name = StringTable.LoadString(522);
			this.lbl_Start.Size = new System.Drawing.Size(55, 13);
			this.lbl_Start.TabIndex = 2;
			this.lbl_Start.Text = StringTable.LoadString(14594);
			this.dtp_StartDate.Location = new Point(405, 29);
			this.dtp_StartDate.Name = StringTable.LoadString(14618);
			this.dtp_StartDate.Size = new System.Drawing.Size(185, 20);
			this.dtp_StartDate.TabIndex = 1;
			this.dtp_EndDate.Location = new Point(110, 29);
			this.dtp_EndDate.Name = StringTable.LoadString(14652);
			this.dtp_EndDate.Size = new System.Drawing.Size(183, 20);
			this.dtp_EndDate.TabIndex = 0;
			this.pnlLoading.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pnlLoading.BorderStyle = BorderStyle.FixedSingle;
			this.pnlLoading.Controls.Add(this.loadingCircle2);
			this.pnlLoading.Controls.Add(this.lblMessage);
			this.pnlLoading.Location = new Point(365, 485);
			this.pnlLoading.Name = StringTable.LoadString(11868);
			this.pnlLoading.Size = new System.Drawing.Size(255, 39);
			this.pnlLoading.TabIndex = 31;
			this.pnlLoading.Visible = false;
			this.loadingCircle2.Active = false;
			this.loadingCircle2.BackColor = Color.Transparent;
			this.loadingCircle2.Color = Color.DarkGray;
			this.loadingCircle2.ForeColor = SystemColors.HotTrack;
			this.loadingCircle2.InnerCircleRadius = 5;
			this.loadingCircle2.Location = new Point(9, 3);
			this.loadingCircle2.Name = StringTable.LoadString(11954);
			this.loadingCircle2.NumberSpoke = 12;
			this.loadingCircle2.OuterCircleRadius = 11;
			this.loadingCircle2.RotationSpeed = 80;
			this.loadingCircle2.Size = new System.Drawing.Size(46, 33);
			this.loadingCircle2.SpokeThickness = 2;
			this.loadingCircle2.StylePreset = LoadingCircle.StylePresets.MacOSX;
			this.loadingCircle2.TabIndex = 15;
			this.loadingCircle2.Text = StringTable.LoadString(11954);
			this.lblMessage.AutoSize = true;
			this.lblMessage.Location = new Point(57, 12);
			this.lblMessage.Name = StringTable.LoadString(11984);
			this.lblMessage.Size = new System.Drawing.Size(158, 13);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = StringTable.LoadString(14686);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(243, 243, 243);
			base.ClientSize = new System.Drawing.Size(624, 554);
			base.Controls.Add(this.pnlLoading);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.gbPSTname);
			base.Controls.Add(this.llArchiveAllMessages);
			base.Controls.Add(this.statusStrip1);
			base.Controls.Add(this.lnkHelp);
			base.Controls.Add(this.lblNoOfItemsLeft);
			base.Controls.Add(this.progBPST);
			base.Controls.Add(this.llWebsite);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnConvert);
			base.Controls.Add(this.llBrowseSaveData);
			base.Controls.Add(this.gbArchiveFolderToSave);
			base.Controls.Add(this.gbDestinationStoreName);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon =(Icon)resources.GetObject(StringTable.LoadString(852));
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = StringTable.LoadString(14754);
			base.SizeGripStyle = SizeGripStyle.Show;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = StringTable.LoadString(14780);
			base.Load += new EventHandler(this.SaveDataNew_Load);
			base.FormClosing += new FormClosingEventHandler(this.SaveDataNew_FormClosing);
			this.gbDestinationStoreName.ResumeLayout(false);
			this.gbDestinationStoreName.PerformLayout();
			this.gbArchiveFolderToSave.ResumeLayout(false);
			this.gbArchiveFolderToSave.PerformLayout();
			this.gbPSTname.ResumeLayout(false);
			this.gbPSTname.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.pnlLoading.ResumeLayout(false);
			this.pnlLoading.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public TreeView treeView
		{
			get
			{
				return this._treeView;
			}
			set
			{
				this._treeView = value;
			}
		}

		/// <summary>
		/// Backing value for the entry-1150 comparison in btnConvert_Click and LoadData; a caller
		/// sets it before showing the form.
		/// </summary>
		public string SoftwareAs
		{
			get
			{
				return this.SoftwareAs1;
			}
			set
			{
				this.SoftwareAs1 = value;
			}
		}

		/// <summary>
		/// LoadData overwrites this with string-table entry 15140 at the start of every run, so
		/// that value, not one set by the caller, names the PST file and its store.
		/// </summary>
		public string DestinationStoreName
		{
			get
			{
				return this.DestinationStoreName1;
			}
			set
			{
				this.DestinationStoreName1 = value;
			}
		}

		public string SourceOSTPath
		{
			get
			{
				return this.SourceOSTPath1;
			}
			set
			{
				this.SourceOSTPath1 = value;
			}
		}

		/// <summary>
		/// Read only by LoadData. An empty list makes a run go straight to the completion message;
		/// a null list throws into LoadData's outer catch.
		/// </summary>
		public List<folder_tree_node> FolderList
		{
			get
			{
				return this.FolderList1;
			}
			set
			{
				this.FolderList1 = value;
			}
		}

		public List<string> EMLFileList
		{
			get
			{
				return this.EMLFileList1;
			}
			set
			{
				this.EMLFileList1 = value;
			}
		}

		/// <summary>
		/// Supplies pd_title, the caption of every message box here, so it must be set before any
		/// button is used.
		/// </summary>
		public Product pd
		{
			get
			{
				return this.pd1;
			}
			set
			{
				this.pd1 = value;
			}
		}

		public bool subFolder
		{
			get
			{
				return this.includesuFolder;
			}
			set
			{
				this.includesuFolder = value;
			}
		}

		public string tempPath
		{
			get
			{
				return this.tempPath1;
			}
			set
			{
				this.tempPath1 = value;
			}
		}

		/// <summary>
		/// Sets the default format and the drag origin before InitializeComponent, so the fields
		/// are valid even before the Load event runs.
		/// </summary>
		public SaveDataNew()
		{
			// Entry 14810 is the PST-branch key; SaveDataNew_Load and rb_EML_CheckedChanged write
			// the same value, so the default and the initially checked radio button agree.
			this.currentFileType = StringTable.LoadString(14810);
			this.rootProductFolder = "";
			this.Coordinates = new Point(0, 0);
			this.rd_nodes = new List<TreeNode>();
			this.InitializeComponent();
		}

		/// <summary>
		/// Starts a drag: remembers where inside the panel the mouse went down, in that control's
		/// client coordinates.
		/// </summary>
		private void pnlTop_MouseDown(object sender, MouseEventArgs e)
		{
			this.MouseCaptured = true;
			this.Coordinates = new Point(e.X, e.Y);
		}

		/// <summary>
		/// Ends the drag, so later MouseMove events no longer move the form.
		/// </summary>
		private void pnlTop_MouseUp(object sender, MouseEventArgs e)
		{
			this.MouseCaptured = false;
		}

		/// <summary>
		/// Moves the form so the point grabbed at MouseDown stays under the cursor.
		/// </summary>
		private void pnlTop_MouseMove(object sender, MouseEventArgs e)
		{
			if (this.MouseCaptured)
			{
				Point mousePos = base.PointToScreen(e.Location);
				// Example: grabbed at (10, 5) in the panel, with the cursor now at screen (300,
				// 200), the form's top-left moves to (290, 195).
				base.Location = new Point(mousePos.X - this.Coordinates.X, mousePos.Y - this.Coordinates.Y);
			}
		}

		/// <summary>
		/// Reports whether a COM type can be created by ProgID. It tries entry 14820 first, and if
		/// that is not registered, tries a versioned ProgID built from the highest numeric subkey
		/// found under a current-user registry key. Any exception along the way leaves the result
		/// false.
		/// </summary>
		private bool check_interop()
		{
			Type officeType = null;
			try
			{
				// The false argument makes an unknown ProgID return null instead of throwing, so
				// the registry fallback runs.
				officeType = Type.GetTypeFromProgID(StringTable.LoadString(14820), false);
				if (officeType == null)
				{
					RegistryKey rKey = null;
					try
					{
						// Opened read-only; a missing key gives null and skips the fallback
						// entirely.
						rKey = Registry.CurrentUser.OpenSubKey(StringTable.LoadString(14862), false);
						if (rKey != null)
						{
							double HighestVersion = 0.0;
							string[] subKeyNames = rKey.GetSubKeyNames();
							for (int i = 0; i < subKeyNames.Length; i++)
							{
								double KeyVersion = 0.0;
								// Invariant-culture parsing so subkey names read the same under
								// any locale; a name that fails to parse leaves KeyVersion at 0,
								// so it can never become the highest. Example: subkeys "15.0",
								// "16.0" and a non-numeric one give 16.
								double.TryParse(subKeyNames[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out KeyVersion);
								if (KeyVersion > HighestVersion)
								{
									HighestVersion = KeyVersion;
								}
							}
							rKey.Close();
							// Zero means no subkey parsed as a positive number, so there is no
							// versioned ProgID to try.
							if (HighestVersion != 0.0)
							{
								// The version is turned back into text with the current culture,
								// and occurrences of entry 9788 are replaced by entry 14960 before
								// it is appended to the prefix from entry 14916.
								officeType = Type.GetTypeFromProgID(StringTable.LoadString(14916) + HighestVersion.ToString().Replace(StringTable.LoadString(9788), StringTable.LoadString(14960)), false);
							}
						}
					}
					catch
					{
						// Closes the key on the failure path as well, since the normal path closes
						// it only after the loop finishes.
						if (rKey != null)
						{
							rKey.Close();
						}
					}
				}
			}
			catch
			{
			}
			// True only when one of the two lookups produced a type.
			return !(officeType == null);
		}

		/// <summary>
		/// The same button starts a run or closes the form, decided by whether its caption still
		/// equals entry 14260, the caption set in InitializeComponent.
		/// </summary>
		private void btnConvert_Click(object sender, EventArgs e)
		{
			try
			{
				// Cleared before anything else, so a cancel from an earlier run cannot stop the
				// next one at its first check.
				this.CancelSave = 0;
				if (this.btnConvert.Text == StringTable.LoadString(14260))
				{
					try
					{
						// No output folder yet: show a message and do nothing else; the user has
						// to browse first.
						if (string.IsNullOrEmpty(this.archiveAllMessagesPath))
						{
							MessageBox.Show(StringTable.LoadString(14966), this.pd.pd_title);
						}
						else
						{
							// Only when SoftwareAs differs from entry 1150 is the user asked to
							// confirm; answering No returns without starting any work.
							if (this.SoftwareAs != StringTable.LoadString(1150))
							{
								DialogResult mr = MessageBox.Show(StringTable.LoadString(15034), this.pd.pd_title, MessageBoxButtons.YesNo);
								if (mr == DialogResult.No)
								{
									return;
								}
							}
							// LoadData runs on a thread-pool thread, so the UI stays responsive;
							// every control update in LoadData is therefore routed through Invoke.
							// No completion or error handlers are attached, so LoadData reports
							// its own results.
							BackgroundWorker wrkConvert = new BackgroundWorker();
							wrkConvert.DoWork += this.LoadData;
							wrkConvert.RunWorkerAsync();
						}
					}
					catch (Exception)
					{
					}
				}
				else
				{
					// Any other caption means the button is not in its start state, and clicking
					// it closes the dialog.
					base.Close();
				}
			}
			catch (Exception ex2)
			{
				// Errors raised before the worker starts end up here; the inner catch already
				// swallows failures in the start path itself.
				MessageBox.Show(ex2.Message, this.pd.pd_title);
			}
		}

		/// <summary>
		/// Null-tolerant test of a tree node's check box: null gives false, otherwise the node's
		/// Checked value.
		/// </summary>
		private bool IsChecked(TreeNode rcheckedNode)
		{
			bool checkedornot = false;
			if (rcheckedNode == null)
			{
				return false;
			}
			if (rcheckedNode.Checked)
			{
				checkedornot = true;
			}
			else
			{
				checkedornot = false;
			}
			return checkedornot;
		}

		/// <summary>
		/// Sets every descendant of treeNode to nodeChecked, depth-first. The only return values
		/// are false (for a node without children) and whatever a child call returns, so the result
		/// is false on every path and the loop always visits all descendants.
		/// </summary>
		private bool CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
		{
			// A leaf has nothing to change; this is also the base case that ends the recursion.
			if (treeNode.Nodes.Count == 0)
			{
				return false;
			}
			foreach(TreeNode node in treeNode.Nodes)
			{
                // Set the node's checked state on the depending value and call this function recursively.
                node.Checked = nodeChecked;
				if (this.CheckAllChildNodes(node, nodeChecked))
				{
                    return true;
				}
            }
            return false;
		}

        /// <summary>
        /// Empties a folder recursively: files first, then each subfolder is emptied and removed.
        /// The folder passed in is kept. The first exception at any depth stops that level
        /// silently.
        /// </summary>
        private void DeleteAllFiles(string folder)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(folder);
                // Files at this level go first, so the folder holds only subfolders when the loop
                // below runs.
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo dir in di.GetDirectories())
                {
                    // Recursing before dir.Delete matters: Delete without the recursive flag only
                    // succeeds on an empty directory.
                    this.DeleteAllFiles(dir.FullName);
                    dir.Delete();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Worker-thread body of a conversion run. Each checked node in FolderList is processed
        /// either into the PST store (format key 14810) or into one file per message (the five keys
        /// in the second branch). The method then restores the UI and releases the store.
        /// Cancellation is checked per node, per file and per line.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Fixes the store name for this run; getPSTPath and CreatePST below both read it.
            this.DestinationStoreName = StringTable.LoadString(15140);
            try
            {
                // On the BackgroundWorker thread InvokeRequired is true once the handle exists, so
                // the switch to the busy state runs on the UI thread.
                if (this.btnConvert.InvokeRequired)
                {
                    this.btnConvert.Invoke((MethodInvoker)delegate ()
                    {
                        this.btnConvert.Enabled = false;
                        this.pnlLoading.Visible = true;
                        this.loadingCircle2.Active = true;
                    });
                }
                else
                {
                    this.btnConvert.Enabled = false;
                    this.pnlLoading.Visible = true;
                    this.loadingCircle2.Active = true;
                }

                // An empty list skips all conversion and falls through to the completion message.
                if (this.FolderList.Count > 0)
                {
                    // PST branch: a single store receives the messages from every checked node.
                    if (this.currentFileType == StringTable.LoadString(14810))
                    {
                        // Opening the store must come first, because AddFolder and initFolder
                        // below read f_storage. getPSTPath picks a name that does not clash with
                        // an existing file.
                        this.CreatePST(this.getPSTPath(this.rootProductFolder), this.DestinationStoreName);
                        foreach (folder_tree_node node in this.FolderList)
                        {
                            // Checked once per node; the inner loops check again, so a cancel
                            // takes effect within one item.
                            if (this.CancelSave == 1)
                            {
                                break;
                            }
                            // Nodes of type entry 9626 are read through TreePath, which may be a
                            // directory or a file. All other nodes go to the else branch, which
                            // reads rootPath as a file.
                            if (node.type == StringTable.LoadString(9626))
                            {
                                // Unchecked or missing tree nodes are skipped with no progress
                                // update.
                                if (this.IsChecked(node.currentNode))
                                {
                                    string destinationpath = "";
                                    string SelectedFoldertobeArchivedPath = "";

                                    // The PST folder path is TreePath with the parent directory of
                                    // rootPath stripped out. Example: rootPath C:\Mail\Archive and
                                    // TreePath C:\Mail\Archive\Inbox give \Archive\Inbox.
                                    SelectedFoldertobeArchivedPath = Path.GetDirectoryName(node.rootPath);
                                    destinationpath = node.TreePath.Replace(SelectedFoldertobeArchivedPath, "");
                                    if (destinationpath == "")
                                    {
                                        destinationpath = Path.GetDirectoryName(node.rootPath);
                                        destinationpath = node.TreePath.Replace(destinationpath, "");
                                    }
                                    // TreePath was exactly the parent directory, so entry 15170 is
                                    // used as the folder name instead of an empty path.
                                    if (destinationpath == "")
                                    {
                                        destinationpath = StringTable.LoadString(15170);
                                    }
                                    // AddFolder creates any missing parts with folder type entry
                                    // 15200. initFolder then walks the same path and sets
                                    // curr_folder; because everything now exists, it only locates
                                    // folders and creates none.
                                    this.AddFolder(destinationpath, StringTable.LoadString(15200));
                                    this.initFolder(destinationpath);
                                    try
                                    {
                                        // A directory is converted file by file; a plain file is
                                        // split into messages further down.
                                        if (Directory.Exists(node.TreePath))
                                        {
                                            DirectoryInfo di = new DirectoryInfo(node.TreePath);
                                            // Counts every file, whatever its extension; this
                                            // count drives the progress bar and the status text.
                                            int filecount = di.GetFiles().Length;
                                            if (this.lnkHelp.InvokeRequired == true)
                                            {
                                                this.lnkHelp.Invoke((MethodInvoker)delegate ()
                                                {
                                                    this.lnkHelp.Text = StringTable.LoadString(15220);
                                                });
                                            }
                                            else
                                            {
                                                this.lnkHelp.Text = StringTable.LoadString(15220);
                                            }

                                            if (this.lnkHelp.InvokeRequired == true)
                                            {
                                                this.lnkHelp.Invoke((MethodInvoker)delegate ()
                                                {
                                                    // Maximum is filecount + 1, so a value of i, which
                                                    // is at most filecount, stays in range.
                                                    this.progBPST.Maximum = filecount + 1;
                                                    this.lnkHelp.Text = StringTable.LoadString(9920) + destinationpath + StringTable.LoadString(9848);
                                                });
                                            }
                                            else
                                            {
                                                this.progBPST.Maximum = filecount + 1;
                                                this.lnkHelp.Text = StringTable.LoadString(9920) + destinationpath + StringTable.LoadString(9848);
                                            }
                                            // An empty directory leaves the PST folder created but
                                            // adds no messages.
                                            if (filecount > 0)
                                            {
                                                int i = 0;
                                                int counter = filecount;
                                                // The listing is taken again here; files added or
                                                // removed since the count can make i differ from
                                                // counter.
                                                foreach (FileInfo theFile in di.GetFiles())
                                                {
                                                    if (this.CancelSave == 1)
                                                    {
                                                        break;
                                                    }
                                                    // i counts every file, matching or not, so both the
                                                    // progress value and the 30-file cap use the
                                                    // position in the listing.
                                                    i++;
                                                    string extension = theFile.Extension.ToLower();
                                                    try
                                                    {

                                                        // Only files whose lower-cased extension equals
                                                        // entry 9642 or entry 9774 are loaded; others
                                                        // advance the counter only.
                                                        if (extension == StringTable.LoadString(9642) || extension == StringTable.LoadString(9774))
                                                        {
                                                            if (this.SoftwareAs != StringTable.LoadString(1150))
                                                            {
                                                                // The cap is on listing position: with SoftwareAs
                                                                // differing from entry 1150, the first matching file
                                                                // at position 31 or later ends this directory.
                                                                // Example: in a folder of 50 matching files, files 1
                                                                // to 30 are converted.
                                                                if (i > 30)
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                            MailMessage mailMessage;
                                                            if (extension == StringTable.LoadString(9642))
                                                            {
                                                                mailMessage = MailMessage.Load(theFile.FullName);
                                                            }
                                                            else
                                                            {
                                                                mailMessage = MailMessage.Load(theFile.FullName);
                                                            }
                                                            // Converted to MAPI with Unicode options, the form
                                                            // AddMessage needs to store the message in the PST
                                                            // folder.
                                                            MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailMessage, MapiConversionOptions.UnicodeFormat);

                                                            // curr_folder was set by initFolder for this node,
                                                            // so the message lands in the folder derived from
                                                            // its path.
                                                            this.curr_folder.AddMessage(mapiMessage);
                                                            if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                                            {
                                                                this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                                {
                                                                    this.progBPST.Value = i;
                                                                    this.lblNoOfItemsLeft.Text = StringTable.LoadString(15270) + i + StringTable.LoadString(9768) + counter + StringTable.LoadString(9836) + theFile.FullName.ToString() + StringTable.LoadString(9848);
                                                                });
                                                            }
                                                            else
                                                            {
                                                                this.progBPST.Value = i;
                                                                this.lblNoOfItemsLeft.Text = StringTable.LoadString(15270) + i + StringTable.LoadString(9768) + counter + StringTable.LoadString(9836) + theFile.FullName.ToString() + StringTable.LoadString(9848);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failing file is reported and skipped; the loop
                                                        // continues with the next file.
                                                        MessageBox.Show(ex.Message);
                                                    }
                                                }
                                            }
                                        }
                                        else if (File.Exists(node.TreePath))
                                        {
                                            // A file node is read as one text file that holds many
                                            // messages; the marquee style shows activity because
                                            // the message count is unknown in advance.
                                            if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                            {
                                                this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                {
                                                    this.progBPST.Style = ProgressBarStyle.Marquee;
                                                });
                                            }
                                            else
                                            {
                                                this.progBPST.Style = ProgressBarStyle.Marquee;
                                            }
                                            // Read line by line; a finally block closes the reader
                                            // even if a chunk fails to load.
                                            StreamReader sr = File.OpenText(node.TreePath);
                                            try
                                            {

                                                string read = null;
                                                bool isFirst = true;
                                                // Scratch folder under the system temp path for one
                                                // file per message. It is emptied and recreated for
                                                // each source file, so chunk names restart at 0
                                                // without mixing with earlier files.
                                                string tpath = Path.GetTempPath() + StringTable.LoadString(10160);
                                                if (Directory.Exists(tpath))
                                                {
                                                    this.DeleteAllFiles(tpath);
                                                }
                                                Directory.CreateDirectory(tpath);
                                                var sb = new StringBuilder();
                                                int j = 0;
                                                // Stops at end of input or as soon as a cancel is
                                                // seen; on cancel the partly filled buffer is
                                                // dropped.
                                                while (!sr.EndOfStream && this.CancelSave == 0)
                                                {
                                                    read = sr.ReadLine();
                                                    // When this is the last line and not a separator, it
                                                    // is added now, because the flush below runs for the
                                                    // end of stream and its continue skips the usual
                                                    // append.
                                                    if (sr.EndOfStream && !read.StartsWith(StringTable.LoadString(10176)))
                                                    {
                                                        sb.AppendLine(read);
                                                    }
                                                    // A separator line (lines starting with entry 10176)
                                                    // or the end of input closes the buffered message.
                                                    // Example: lines S, a, S, b give one message at the
                                                    // second S and another when the stream ends.
                                                    if (read.StartsWith(StringTable.LoadString(10176)) || sr.EndOfStream)
                                                    {
                                                        // isFirst stays true until the first line is
                                                        // buffered, so a separator on line one starts a
                                                        // message instead of flushing an empty buffer.
                                                        if (!isFirst)
                                                        {
                                                            string s = sb.ToString();
                                                            if (this.SoftwareAs != StringTable.LoadString(1150))
                                                            {
                                                                // Checked before writing, so with the cap active,
                                                                // chunks 0 through 30 are stored (31 messages) and j
                                                                // = 31 ends the file.
                                                                if (j > 30)
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                            // The chunk index, formatted with entry 10190, plus
                                                            // the entry-9642 extension names the temp file,
                                                            // which is reloaded through MailMessage.Load so each
                                                            // chunk is parsed like a standalone message file.
                                                            string iStr = j.ToString(StringTable.LoadString(10190));
                                                            string path = tpath + iStr + StringTable.LoadString(9642);
                                                            File.WriteAllText(path, s);
                                                            MailMessage mailMessage = MailMessage.Load(path);
                                                            MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailMessage, MapiConversionOptions.UnicodeFormat);

                                                            this.curr_folder.AddMessage(mapiMessage);
                                                            if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                                            {
                                                                this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                                {
                                                                    this.lblNoOfItemsLeft.Text = StringTable.LoadString(15366) + mapiMessage.Subject;
                                                                });
                                                            }
                                                            else
                                                            {
                                                                this.lblNoOfItemsLeft.Text = StringTable.LoadString(15304) + mapiMessage.Subject;
                                                            }
                                                            // Clears the buffer for the next message; continue
                                                            // then skips the append at the bottom of the loop
                                                            // for this line.
                                                            sb.Remove(0, sb.Length);
                                                            j++;
                                                            continue;
                                                        }
                                                    }
                                                    sb.AppendLine(read);
                                                    isFirst = false;
                                                }
                                            }
                                            finally
                                            {
                                                // Releases the source file whether the loop ended
                                                // normally, by cancel, by cap or by exception; an
                                                // exception then reaches the catch for this node and
                                                // the next node continues.
                                                sr.Close();
                                            }
                                            // Switches back to the block style so the next
                                            // directory node shows counted progress.
                                            if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                            {
                                                this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                {
                                                    this.progBPST.Style = ProgressBarStyle.Blocks;
                                                });
                                            }
                                            else
                                            {
                                                this.progBPST.Style = ProgressBarStyle.Blocks;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                            else
                            {
                                // Non-directory node types: marquee style while rootPath is read
                                // as a multi-message text file, reset to blocks after the node
                                // whether or not it was processed.
                                if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                {
                                    this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                    {
                                        this.progBPST.Style = ProgressBarStyle.Marquee;
                                    });
                                }
                                else
                                {
                                    this.progBPST.Style = ProgressBarStyle.Marquee;
                                }
                                // Both conditions are required; a missing rootPath file or an
                                // unchecked node skips straight to the style reset.
                                if (File.Exists(node.rootPath))
                                {
                                    if (this.IsChecked(node.currentNode))
                                    {
                                        string destinationpath = "";
                                        string SelectedFoldertobeArchivedPath = "";

                                        SelectedFoldertobeArchivedPath = Path.GetDirectoryName(node.rootPath);
                                        destinationpath = "";
                                        destinationpath = node.TreePath.Replace(SelectedFoldertobeArchivedPath, "");
                                        if (destinationpath == "")
                                        {
                                            destinationpath = Path.GetDirectoryName(node.rootPath);
                                            destinationpath = node.TreePath.Replace(destinationpath, "");
                                        }
                                        if (destinationpath == "")
                                        {
                                            destinationpath = StringTable.LoadString(15342);
                                        }
                                        // If the derived path contains either extension accepted
                                        // in the directory branch (entries 9642 or 9774), entry
                                        // 15342 is used as the folder name instead.
                                        if(destinationpath.Contains(StringTable.LoadString(9642)) || destinationpath.Contains(StringTable.LoadString(9774)))
                                        {
                                            destinationpath = StringTable.LoadString(15342);
                                        }
                                        // Same order as the directory branch: create the path with
                                        // type entry 15200, then let initFolder point curr_folder
                                        // at it.
                                        this.AddFolder(destinationpath, StringTable.LoadString(15200));
                                        this.initFolder(destinationpath);

                                        // Same chunking as the TreePath file case above, with
                                        // rootPath as the source; an exception here is not caught
                                        // inside this branch and ends the run in the outer catch.
                                        StreamReader sr = File.OpenText(node.rootPath);
                                        try
                                        {

                                            string read = null;
                                            bool isFirst = true;
                                            string tpath = Path.GetTempPath() + StringTable.LoadString(10160);
                                            if (Directory.Exists(tpath))
                                            {
                                                this.DeleteAllFiles(tpath);
                                            }
                                            Directory.CreateDirectory(tpath);
                                            var sb = new StringBuilder();
                                            int j = 0;
                                            while (!sr.EndOfStream && this.CancelSave == 0)
                                            {
                                                read = sr.ReadLine();
                                                if (sr.EndOfStream && !read.StartsWith(StringTable.LoadString(10176)))
                                                {
                                                    sb.AppendLine(read);
                                                }
                                                if (read.StartsWith(StringTable.LoadString(10176)) || sr.EndOfStream)
                                                {
                                                    if (!isFirst)
                                                    {
                                                        string s = sb.ToString();
                                                        if (this.SoftwareAs != StringTable.LoadString(1150))
                                                        {
                                                            if (j > 30)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        string iStr = j.ToString(StringTable.LoadString(10190));
                                                        string path = tpath + iStr + StringTable.LoadString(9642);
                                                        File.WriteAllText(path, s);
                                                        MailMessage mailMessage = MailMessage.Load(path);
                                                        MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailMessage, MapiConversionOptions.UnicodeFormat);

                                                        this.curr_folder.AddMessage(mapiMessage);
                                                        if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                                        {
                                                            this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                            {
                                                                this.lblNoOfItemsLeft.Text = StringTable.LoadString(15366) + mapiMessage.Subject;
                                                            });
                                                        }
                                                        else
                                                        {
                                                            this.lblNoOfItemsLeft.Text = StringTable.LoadString(15366) + mapiMessage.Subject;
                                                        }
                                                        sb.Remove(0, sb.Length);
                                                        j++;
                                                        continue;
                                                    }
                                                }
                                                sb.AppendLine(read);
                                                isFirst = false;
                                            }
                                        }
                                        finally
                                        {
                                            sr.Close();
                                        }
                                    }
                                }
                                // Restores the block style for every non-9626 node, including
                                // skipped ones.
                                if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                {
                                    this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                    {
                                        this.progBPST.Style = ProgressBarStyle.Blocks;
                                    });
                                }
                                else
                                {
                                    this.progBPST.Style = ProgressBarStyle.Blocks;
                                }
                            }
                        }
                    }
                    else if (this.currentFileType == StringTable.LoadString(15402) || this.currentFileType == StringTable.LoadString(15412) || this.currentFileType == StringTable.LoadString(15422) || this.currentFileType == StringTable.LoadString(9654) || this.currentFileType == StringTable.LoadString(15434))
                    {
                        // File-output branch: each message becomes its own file under
                        // archiveAllMessagesPath, grouped in one subfolder per node. f_storage is
                        // not used here.
                        foreach (folder_tree_node node in this.FolderList)
                        {
                            if (this.CancelSave == 1)
                            {
                                break;
                            }
                            // Node handling mirrors the PST branch: type-9626 nodes use TreePath
                            // as a directory or file, and other nodes read rootPath as a text
                            // file.
                            if (node.type == StringTable.LoadString(9626))
                            {
                                if (this.IsChecked(node.currentNode))
                                {
                                    string destinationpath = "";
                                    string SelectedFoldertobeArchivedPath = "";

                                    SelectedFoldertobeArchivedPath = Path.GetDirectoryName(node.rootPath);
                                    destinationpath = node.TreePath.Replace(SelectedFoldertobeArchivedPath, "");
                                    if (destinationpath == "")
                                    {
                                        destinationpath = Path.GetDirectoryName(node.rootPath);
                                        destinationpath = node.TreePath.Replace(destinationpath, "");
                                    }
                                    if (destinationpath == "")
                                    {
                                        destinationpath = StringTable.LoadString(15170);
                                    }
                                    // The derived path is flattened into one folder name:
                                    // RemoveSeparators removes every occurrence of entries 9602
                                    // and 3408, and the result is appended to the output root
                                    // after entry 15444.
                                    string destinationDirectory = this.archiveAllMessagesPath + StringTable.LoadString(15444) + this.RemoveSeparators(destinationpath);
                                    // Every occurrence of entry 15450 in the full path becomes
                                    // entry 15444; the rootPath branch below builds its folder
                                    // without this step.
                                    destinationDirectory = destinationDirectory.Replace(StringTable.LoadString(15450), StringTable.LoadString(15444));
                                    // No effect when the folder already exists, so several nodes
                                    // that map to the same name share one folder.
                                    Directory.CreateDirectory(destinationDirectory);
                                    try
                                    {
                                        if (Directory.Exists(node.TreePath))
                                        {
                                            DirectoryInfo di = new DirectoryInfo(node.TreePath);
                                            int filecount = di.GetFiles().Length;
                                            if (this.lnkHelp.InvokeRequired == true)
                                            {
                                                this.lnkHelp.Invoke((MethodInvoker)delegate ()
                                                {
                                                    this.lnkHelp.Text = StringTable.LoadString(15220);
                                                });

                                            }
                                            else
                                            {
                                                this.lnkHelp.Text = StringTable.LoadString(15220);
                                            }

                                            if (this.lnkHelp.InvokeRequired == true)
                                            {
                                                this.lnkHelp.Invoke((MethodInvoker)delegate ()
                                                {
                                                    this.progBPST.Maximum = filecount + 1;
                                                    this.lnkHelp.Text = StringTable.LoadString(9920) + destinationpath + StringTable.LoadString(9848);
                                                });
                                            }
                                            else
                                            {
                                                this.progBPST.Maximum = filecount + 1;
                                                this.lnkHelp.Text = StringTable.LoadString(9920) + destinationpath + StringTable.LoadString(9848);
                                            }

                                            if (filecount > 0)
                                            {
                                                int i = 0;
                                                int counter = filecount;
                                                // Same per-file loop as the PST branch; the
                                                // difference is that each message is saved to disk
                                                // under a name built from its subject.
                                                foreach (FileInfo theFile in di.GetFiles())
                                                {
                                                    if (this.CancelSave == 1)
                                                    {
                                                        break;
                                                    }
                                                    i++;
                                                    string extension = theFile.Extension.ToLower();
                                                    try
                                                    {
                                                        // Same extension filter and 30-file cap as in the
                                                        // PST branch; i also counts skipped files.
                                                        if (extension == StringTable.LoadString(9642) || extension == StringTable.LoadString(9774))
                                                        {
                                                            if (this.SoftwareAs != StringTable.LoadString(1150))
                                                            {
                                                                if (i > 30)
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                            MailMessage mailMessage;
                                                            if (extension == StringTable.LoadString(9642))
                                                            {
                                                                mailMessage = MailMessage.Load(theFile.FullName);
                                                            }
                                                            else
                                                            {
                                                                mailMessage = MailMessage.Load(theFile.FullName);
                                                            }
                                                            MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailMessage, MapiConversionOptions.UnicodeFormat);
                                                            // The file name comes from the subject: entries
                                                            // 9602, 15444, 15458 and 9768 are replaced with
                                                            // entry 3408, and entries 15464 and 15470 are
                                                            // removed.
                                                            string filename = mapiMessage.Subject;
                                                            filename = filename.Replace(StringTable.LoadString(9602), StringTable.LoadString(3408));
                                                            filename = filename.Replace(StringTable.LoadString(15444), StringTable.LoadString(3408));
                                                            filename = filename.Replace(StringTable.LoadString(15458), StringTable.LoadString(3408));
                                                            filename = filename.Replace(StringTable.LoadString(9768), StringTable.LoadString(3408));
                                                            filename = filename.Replace(StringTable.LoadString(15464), "");
                                                            filename = filename.Replace(StringTable.LoadString(15470), "");
                                                            // Whatever the replacements left, characters the OS
                                                            // rejects in file names are then removed.
                                                            filename = RemoveInvalidCharacters(filename);
                                                            // Avoids overwriting: while a file with this name
                                                            // and any of the four output extensions exists, "
                                                            // (i)" is appended. Example: with i = 3 and Report.*
                                                            // already present, the name becomes "Report (3)",
                                                            // and "Report (3) (3)" if that exists too.
                                                            while (new[] { StringTable.LoadString(15476), StringTable.LoadString(9774), StringTable.LoadString(9642), StringTable.LoadString(15488) }.Any(ext => File.Exists(destinationDirectory + StringTable.LoadString(15444) + filename + ext)))
                                                            {
                                                                filename = filename + " (" + i + ")";
                                                            }
                                                            // The extension and the library save type both
                                                            // follow currentFileType; a key with no matching
                                                            // case here saves nothing for the message.
                                                            try
                                                            {
                                                                // Entry 15402 uses the default single-argument Save
                                                                // with the entry-15476 extension.
                                                                if (this.currentFileType == StringTable.LoadString(15402))
                                                                {
                                                                    mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(15476));
                                                                }
                                                                else if (this.currentFileType == StringTable.LoadString(9654))
                                                                {
                                                                    // Entry 9654 saves with
                                                                    // MailMessageSaveType.EmlxFormat, entry 15434 with
                                                                    // EmlFormat, and entry 15422 with HtmlFormat, each
                                                                    // with its own extension entry.
                                                                    mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(9774), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                                }
                                                                else if (this.currentFileType == StringTable.LoadString(15434))
                                                                {
                                                                    mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(9642), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlFormat));
                                                                }
                                                                else if (this.currentFileType == StringTable.LoadString(15422))
                                                                {
                                                                    mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(15488), SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                                                                }
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // A save failure is reported, but the progress
                                                                // update below still runs for the file.
                                                                MessageBox.Show(ex.Message);
                                                            }
                                                            // The progress value i is at most filecount, below
                                                            // the Maximum of filecount + 1 set for this
                                                            // directory.
                                                            if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                                            {
                                                                this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                                {
                                                                    this.progBPST.Value = i;
                                                                    this.lblNoOfItemsLeft.Text = StringTable.LoadString(15270) + i + StringTable.LoadString(9768) + counter + StringTable.LoadString(9836) + theFile.FullName.ToString() + StringTable.LoadString(9848);
                                                                });
                                                            }
                                                            else
                                                            {
                                                                this.progBPST.Value = i;
                                                                this.lblNoOfItemsLeft.Text = StringTable.LoadString(15270) + i + StringTable.LoadString(9768) + counter + StringTable.LoadString(9836) + theFile.FullName.ToString() + StringTable.LoadString(9848);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        MessageBox.Show(ex.Message);
                                                    }
                                                }
                                            }
                                        }
                                        else if (File.Exists(node.TreePath))
                                        {
                                            if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                            {
                                                this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                {
                                                    this.progBPST.Style = ProgressBarStyle.Marquee;
                                                });
                                            }
                                            else
                                            {
                                                this.progBPST.Style = ProgressBarStyle.Marquee;
                                            }
                                            // Same chunking as in the PST branch; each chunk is
                                            // parsed from a temp file and then saved as its own
                                            // output file.
                                            StreamReader sr = File.OpenText(node.TreePath);
                                            try
                                            {

                                                string read = null;
                                                bool isFirst = true;
                                                string tpath = Path.GetTempPath() + StringTable.LoadString(10160);
                                                if (Directory.Exists(tpath))
                                                {
                                                    this.DeleteAllFiles(tpath);
                                                }
                                                Directory.CreateDirectory(tpath);
                                                var sb = new StringBuilder();
                                                int j = 0;
                                                while (!sr.EndOfStream && this.CancelSave == 0)
                                                {
                                                    read = sr.ReadLine();
                                                    if (sr.EndOfStream && !read.StartsWith(StringTable.LoadString(10176)))
                                                    {
                                                        sb.AppendLine(read);
                                                    }
                                                    if (read.StartsWith(StringTable.LoadString(10176)) || sr.EndOfStream)
                                                    {
                                                        if (!isFirst)
                                                        {
                                                            string s = sb.ToString();
                                                            if (this.SoftwareAs != StringTable.LoadString(1150))
                                                            {
                                                                if (j > 30)
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                            string iStr = j.ToString(StringTable.LoadString(10190));
                                                            string path = tpath + iStr + StringTable.LoadString(9642);
                                                            File.WriteAllText(path, s);
                                                            MailMessage mailMessage = MailMessage.Load(path);
                                                            MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailMessage, MapiConversionOptions.UnicodeFormat);
                                                            // Same subject-to-name cleanup as the directory case
                                                            // above.
                                                            string filename = mapiMessage.Subject;
                                                            filename = filename.Replace(StringTable.LoadString(9602), StringTable.LoadString(3408));
                                                            filename = filename.Replace(StringTable.LoadString(15444), StringTable.LoadString(3408));
                                                            filename = filename.Replace(StringTable.LoadString(15458), StringTable.LoadString(3408));
                                                            filename = filename.Replace(StringTable.LoadString(9768), StringTable.LoadString(3408));
                                                            filename = filename.Replace(StringTable.LoadString(15464), "");
                                                            filename = filename.Replace(StringTable.LoadString(15470), "");
                                                            filename = RemoveInvalidCharacters(filename);
                                                            // Here the collision suffix uses the chunk index j.
                                                            // Example: a second chunk (j = 1) whose subject
                                                            // matches an existing file gets " (1)".
                                                            while (new[] { StringTable.LoadString(15476), StringTable.LoadString(9774), StringTable.LoadString(9642), StringTable.LoadString(15488) }.Any(ext => File.Exists(destinationDirectory + StringTable.LoadString(15444) + filename + ext)))
                                                            {
                                                                filename = filename + " (" + j + ")";
                                                            }
                                                            try
                                                            {
                                                                if (this.currentFileType == StringTable.LoadString(15402))
                                                                {
                                                                    mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(15476));
                                                                }
                                                                else if (this.currentFileType == StringTable.LoadString(9654))
                                                                {
                                                                    mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(9774), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                                }
                                                                else if (this.currentFileType == StringTable.LoadString(15434))
                                                                {
                                                                    mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(9642), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlFormat));
                                                                }
                                                                else if (this.currentFileType == StringTable.LoadString(15422))
                                                                {
                                                                    mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(15488), SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                                                                }
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                MessageBox.Show(ex.Message);
                                                            }
                                                            if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                                            {
                                                                this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                                {
                                                                    this.lblNoOfItemsLeft.Text = StringTable.LoadString(15366) + mapiMessage.Subject;
                                                                });
                                                            }
                                                            else
                                                            {
                                                                this.lblNoOfItemsLeft.Text = StringTable.LoadString(15304) + mapiMessage.Subject;
                                                            }
                                                            sb.Remove(0, sb.Length);
                                                            j++;
                                                            continue;
                                                        }
                                                    }
                                                    sb.AppendLine(read);
                                                    isFirst = false;
                                                }
                                            }
                                            finally
                                            {
                                                sr.Close();
                                            }
                                            if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                            {
                                                this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                {
                                                    this.progBPST.Style = ProgressBarStyle.Blocks;
                                                });
                                            }
                                            else
                                            {
                                                this.progBPST.Style = ProgressBarStyle.Blocks;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                            else
                            {
                                // Marquee style while the rootPath file of a non-9626 node is
                                // split into messages; block style is restored after the node.
                                if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                {
                                    this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                    {
                                        this.progBPST.Style = ProgressBarStyle.Marquee;
                                    });
                                }
                                else
                                {
                                    this.progBPST.Style = ProgressBarStyle.Marquee;
                                }
                                if (File.Exists(node.rootPath))
                                {
                                    if (this.IsChecked(node.currentNode))
                                    {
                                        string destinationpath = "";
                                        string SelectedFoldertobeArchivedPath = "";

                                        SelectedFoldertobeArchivedPath = Path.GetDirectoryName(node.rootPath);
                                        destinationpath = node.TreePath.Replace(SelectedFoldertobeArchivedPath, "");
                                        if (destinationpath == "")
                                        {
                                            destinationpath = Path.GetDirectoryName(node.rootPath);
                                            destinationpath = node.TreePath.Replace(destinationpath, "");
                                        }
                                        if (destinationpath == "")
                                        {
                                            destinationpath = StringTable.LoadString(15342);
                                        }
                                        // As in the PST branch, a path containing either accepted
                                        // extension falls back to entry 15342.
                                        if (destinationpath.Contains(StringTable.LoadString(9642)) || destinationpath.Contains(StringTable.LoadString(9774)))
                                        {
                                            destinationpath = StringTable.LoadString(15342);
                                        }
                                        // Built like the directory case but without the
                                        // entry-15450 replacement.
                                        string destinationDirectory = this.archiveAllMessagesPath + StringTable.LoadString(15444) + this.RemoveSeparators(destinationpath);
                                        Directory.CreateDirectory(destinationDirectory);

                                        // An exception while splitting this file leaves the
                                        // per-node loop and goes to the outer catch, which ends
                                        // the run.
                                        StreamReader sr = File.OpenText(node.rootPath);
                                        try
                                        {

                                            string read = null;
                                            bool isFirst = true;
                                            string tpath = Path.GetTempPath() + StringTable.LoadString(10160);
                                            if (Directory.Exists(tpath))
                                            {
                                                this.DeleteAllFiles(tpath);
                                            }
                                            Directory.CreateDirectory(tpath);
                                            var sb = new StringBuilder();
                                            int j = 0;
                                            while (!sr.EndOfStream && this.CancelSave == 0)
                                            {
                                                read = sr.ReadLine();
                                                if (sr.EndOfStream && !read.StartsWith(StringTable.LoadString(10176)))
                                                {
                                                    sb.AppendLine(read);
                                                }
                                                if (read.StartsWith(StringTable.LoadString(10176)) || sr.EndOfStream)
                                                {
                                                    if (!isFirst)
                                                    {
                                                        string s = sb.ToString();
                                                        if (this.SoftwareAs != StringTable.LoadString(1150))
                                                        {
                                                            if (j > 30)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        string iStr = j.ToString(StringTable.LoadString(10190));
                                                        string path = tpath + iStr + StringTable.LoadString(9642);
                                                        File.WriteAllText(path, s);
                                                        MailMessage mailMessage = MailMessage.Load(path);
                                                        MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailMessage, MapiConversionOptions.UnicodeFormat);
                                                        string filename = mapiMessage.Subject;
                                                        filename = filename.Replace(StringTable.LoadString(9602), StringTable.LoadString(3408));
                                                        filename = filename.Replace(StringTable.LoadString(15444), StringTable.LoadString(3408));
                                                        filename = filename.Replace(StringTable.LoadString(15458), StringTable.LoadString(3408));
                                                        filename = filename.Replace(StringTable.LoadString(9768), StringTable.LoadString(3408));
                                                        filename = filename.Replace(StringTable.LoadString(15464), "");
                                                        filename = filename.Replace(StringTable.LoadString(15470), "");
                                                        filename = RemoveInvalidCharacters(filename);
                                                        while (new[] { StringTable.LoadString(15476), StringTable.LoadString(9774), StringTable.LoadString(9642), StringTable.LoadString(15488) }.Any(ext => File.Exists(destinationDirectory + StringTable.LoadString(15444) + filename + ext)))
                                                        {
                                                            filename = filename + " (" + j + ")";
                                                        }
                                                        try
                                                        {
                                                            if (this.currentFileType == StringTable.LoadString(15402))
                                                            {
                                                                mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(15476));
                                                            }
                                                            else if (this.currentFileType == StringTable.LoadString(9654))
                                                            {
                                                                mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(9774), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                            }
                                                            else if (this.currentFileType == StringTable.LoadString(15434))
                                                            {
                                                                mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(9642), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlFormat));
                                                            }
                                                            else if (this.currentFileType == StringTable.LoadString(15422))
                                                            {
                                                                mapiMessage.Save(destinationDirectory + StringTable.LoadString(15444) + filename + StringTable.LoadString(15488), SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            MessageBox.Show(ex.Message);
                                                        }
                                                        if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                                        {
                                                            this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                                            {
                                                                this.lblNoOfItemsLeft.Text = StringTable.LoadString(15366) + mapiMessage.Subject;
                                                            });
                                                        }
                                                        else
                                                        {
                                                            this.lblNoOfItemsLeft.Text = StringTable.LoadString(15366) + mapiMessage.Subject;
                                                        }
                                                        sb.Remove(0, sb.Length);
                                                        j++;
                                                        continue;
                                                    }
                                                }
                                                sb.AppendLine(read);
                                                isFirst = false;
                                            }
                                        }
                                        finally
                                        {
                                            sr.Close();
                                        }
                                    }
                                }
                                if (this.lblNoOfItemsLeft.InvokeRequired == true)
                                {
                                    this.lblNoOfItemsLeft.Invoke((MethodInvoker)delegate ()
                                    {
                                        this.progBPST.Style = ProgressBarStyle.Blocks;
                                    });
                                }
                                else
                                {
                                    this.progBPST.Style = ProgressBarStyle.Blocks;
                                }
                            }
                        }
                    }
                }

                // On cancel the store is released and the method returns without the completion
                // message or UI reset; both cancel paths close the form.
                if (this.CancelSave == 1)
                {
                    this.ReleaseStore();
                    return;
                }
                // Back on the UI thread: the busy indicator is hidden, the button re-enabled,
                // progress and help text reset, and the completion text entry 15502 shown.
                if (this.btnConvert.InvokeRequired)
                {
                    this.btnConvert.Invoke((MethodInvoker)delegate ()
                    {
                        this.pnlLoading.Visible = false;
                        this.loadingCircle2.Active = false;
                        this.btnConvert.Enabled = true;
                        this.progBPST.Value = 0;
                        this.lnkHelp.Text = "";
                        this.lblNoOfItemsLeft.Text = StringTable.LoadString(15502);
                        MessageBox.Show(StringTable.LoadString(15502), this.pd.pd_title);
                    });
                }
                else
                {
                    this.pnlLoading.Visible = false;
                    this.loadingCircle2.Active = false;
                    this.btnConvert.Enabled = true;
                    this.progBPST.Value = 0;
                    this.lnkHelp.Text = "";
                    this.lblNoOfItemsLeft.Text = StringTable.LoadString(15502);
                    MessageBox.Show(StringTable.LoadString(15502), this.pd.pd_title);
                }
                // Disposes the PST in the PST branch. In the file branch f_storage may be null or
                // already disposed, which ReleaseStore absorbs.
                this.ReleaseStore();
            }
            catch (Exception ex)
            {
                // An unhandled failure ends the run: the store is released first, then the UI is
                // restored and the error shown on the UI thread.
                this.ReleaseStore();
                // Invoke is called unconditionally because this catch runs on the worker thread.
                this.btnConvert.Invoke((MethodInvoker)delegate ()
                {
                    this.pnlLoading.Visible = false;
                    this.loadingCircle2.Active = false;
                    this.btnConvert.Enabled = true;
                    MessageBox.Show(ex.Message, this.pd.pd_title);
                });
            }
        }

		/// <summary>
		/// Removes every character that Path.GetInvalidFileNameChars lists. Example on Windows:
		/// "a/b:c?" becomes "abc".
		/// </summary>
		private static string RemoveInvalidCharacters(string filename)
		{
			char[] invalidChars = Path.GetInvalidFileNameChars();
			// Folds over the invalid characters, removing each one in turn from the string
			// produced by the previous step.
			return invalidChars.Aggregate(filename, (string current, char c) => current.Replace(c.ToString(), string.Empty));
		}

		/// <summary>
		/// Strips every occurrence of entries 9602 and 3408, so a path-like string becomes a single
		/// folder-name segment.
		/// </summary>
		private string RemoveSeparators(string e)
		{
			e = e.Replace(StringTable.LoadString(9602), "");
			return e.Replace(StringTable.LoadString(3408), string.Empty);
		}

		/// <summary>
		/// Writes the whole array to _FileName, creating or truncating it; returns true on success.
		/// Any exception is written to the console with format entry 10300 and gives false.
		/// </summary>
		public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
		{
			try
			{
				// FileMode.Create replaces an existing file's contents instead of appending.
				FileStream _FileStream = new FileStream(_FileName, FileMode.Create, FileAccess.Write);
				_FileStream.Write(_ByteArray, 0, _ByteArray.Length);
				_FileStream.Close();
				return true;
			}
			catch (Exception _Exception)
			{
				Console.WriteLine(StringTable.LoadString(10300), _Exception.ToString());
			}
			return false;
		}

		/// <summary>
		/// Walks FolderPath one part at a time from the PST root, descending into the subfolder
		/// whose DisplayName matches exactly and creating it when absent. The folder reached
		/// becomes curr_folder, and its full path is returned.
		/// </summary>
		public string initFolder(string FolderPath)
		{
			try
			{
				// Splits on the platform separator, so a path such as \Archive\Inbox yields an
				// empty first part, which is looked up and added like any other name.
				string[] FolderParts = FolderPath.Split(new char[]
				{
					Path.DirectorySeparatorChar
				});
				// A null f_storage throws here; the outer catch swallows it and curr_folder keeps
				// its previous value.
				FolderInfo oWork = this.f_storage.RootFolder;
				foreach (string FolderName in FolderParts)
				{
					if (this.f_storage != null)
					{
						try
						{
							IEnumerable<FolderInfo> oInbox = oWork.EnumerateFolders();
							bool found = false;
							// The loop does not stop at the first match, so if several subfolders
							// share the name, the last one enumerated is used.
							foreach (FolderInfo eachobj in oInbox)
							{
								if (eachobj.DisplayName == FolderName)
								{
									found = true;
									oWork = eachobj;
								}
							}
							if (!found)
							{
								// Created without a folder type, unlike AddFolder; in LoadData,
								// AddFolder has always created the path first.
								oWork = oWork.AddSubFolder(FolderName);
							}
						}
						catch
						{
						}
					}
				}
				// Set only after the whole walk, so a part that fails inside the inner try leaves
				// oWork at the parent and the remaining parts are created beneath it.
				this.curr_folder = oWork;
			}
			catch
			{
			}
			// Runs outside the try: if curr_folder was never set, this throws to the caller.
			return this.curr_folder.RetrieveFullPath();
		}

		/// <summary>
		/// Opens the PST at Path into f_storage, creating it in Unicode format when absent. When a
		/// store name is given, it also renames the store and adds the standard predefined folders.
		/// </summary>
		public void CreatePST(string Path, string PSTStoreName)
		{
			// Only a missing file leads to a new store; an existing file is reopened, so messages
			// from this run are added to what it already holds.
			if (!File.Exists(Path))
			{
				this.f_storage = PersonalStorage.Create(Path, FileFormatVersion.Unicode);
			}
			else
			{
				this.f_storage = PersonalStorage.FromFile(Path, true);
			}

            // An empty name leaves the store's display name and folders untouched.
            if (PSTStoreName != "")
			{
				this.f_storage.Store.ChangeDisplayName(PSTStoreName);
				// One try covers all seven folders, so the first failure skips the ones after it.
				try
				{
					this.f_storage.CreatePredefinedFolder(StringTable.LoadString(3786), StandardIpmFolder.Appointments);
					this.f_storage.CreatePredefinedFolder(StringTable.LoadString(3714), StandardIpmFolder.Contacts);
					this.f_storage.CreatePredefinedFolder(StringTable.LoadString(3952), StandardIpmFolder.Journal);
					this.f_storage.CreatePredefinedFolder(StringTable.LoadString(3662), StandardIpmFolder.Inbox);
					this.f_storage.CreatePredefinedFolder(StringTable.LoadString(15598), StandardIpmFolder.Outbox);
					this.f_storage.CreatePredefinedFolder(StringTable.LoadString(3574), StandardIpmFolder.SentItems);
					this.f_storage.CreatePredefinedFolder(StringTable.LoadString(3698), StandardIpmFolder.Tasks);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Disposes the PST store and swallows any error, including a null or already disposed
		/// store, so every exit path of LoadData can call it.
		/// </summary>
		public void ReleaseStore()
		{
			try
			{
				this.f_storage.Dispose();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Ensures every part of folderPath exists under the PST root, creating missing parts with
		/// a folder type. Known type aliases are first mapped to canonical entries. An empty type
		/// is inferred from the name of the first missing part. Returns the root's full path, not
		/// the created folder's.
		/// </summary>
		public string AddFolder(string folderPath, string FolderType)
		{
			string[] FolderParts = folderPath.Split(new char[]
			{
				Path.DirectorySeparatorChar
			});
			// Each pair of accepted spellings maps to one type entry; any other value passes
			// through unchanged.
			if (FolderType == StringTable.LoadString(15614) || FolderType == StringTable.LoadString(15640))
			{
				FolderType = StringTable.LoadString(3806);
			}
			else if (FolderType == StringTable.LoadString(15660) || FolderType == StringTable.LoadString(15680))
			{
				FolderType = StringTable.LoadString(15698);
			}
			else if (FolderType == StringTable.LoadString(4066) || FolderType == StringTable.LoadString(15726))
			{
				FolderType = StringTable.LoadString(4078);
			}
			else if (FolderType == StringTable.LoadString(3874) || FolderType == StringTable.LoadString(15738))
			{
				FolderType = StringTable.LoadString(3888);
			}
			else if (FolderType == StringTable.LoadString(15750) || FolderType == StringTable.LoadString(15768))
			{
				FolderType = StringTable.LoadString(3734);
			}
			// Walks from the root on every call, so calling again with the same path creates
			// nothing new.
			FolderInfo oWork = this.f_storage.RootFolder;
			foreach (string FolderName in FolderParts)
			{
				if (this.f_storage != null)
				{
					try
					{
						IEnumerable<FolderInfo> oInbox = oWork.EnumerateFolders();
						bool found = false;
						// As in initFolder, the last subfolder with a matching display name wins.
						foreach (FolderInfo eachobj in oInbox)
						{
							if (eachobj.DisplayName == FolderName)
							{
								found = true;
								oWork = eachobj;
							}
						}
						if (!found)
						{
							// Once inferred, FolderType stays set, so deeper missing parts reuse
							// the type chosen for the first one. Example: an empty type with a
							// first part matching entry 3714 gives every new part type entry 3734.
							if (FolderType == "")
							{
								if (FolderName == StringTable.LoadString(3662))
								{
									FolderType = StringTable.LoadString(15200);
								}
								else if (FolderName == StringTable.LoadString(3714))
								{
									FolderType = StringTable.LoadString(3734);
								}
								else if (FolderName == StringTable.LoadString(3786))
								{
									FolderType = StringTable.LoadString(3806);
								}
								else if (FolderName == StringTable.LoadString(3952))
								{
									FolderType = StringTable.LoadString(15698);
								}
								else if (FolderName == StringTable.LoadString(3874))
								{
									FolderType = StringTable.LoadString(3888);
								}
								else if (FolderName == StringTable.LoadString(15786))
								{
									FolderType = StringTable.LoadString(4078);
								}
								else
								{
									FolderType = StringTable.LoadString(15200);
								}
							}
							// Missing parts are created here; a failure for one part is swallowed
							// and the next part is attached to the last folder reached.
							oWork = oWork.AddSubFolder(FolderName, FolderType);
						}
					}
					catch
					{
					}
				}
			}
			// The root's path, not the path of the folder just created; callers needing the target
			// use initFolder.
			return this.f_storage.RootFolder.RetrieveFullPath();
		}

		/// <summary>
		/// Builds a MIME message with the LumiSoft library from flat strings (recipient lists,
		/// date, subject, attachment list and body) and writes it to fileName. Each section has its
		/// own swallowing try, so a bad section is skipped and the rest is still written. The
		/// return value is always fileName, even when writing failed.
		/// </summary>
		private string SaveMimeMessage(string fileName, string text, string body, string fileType, string attach, string from, string to, string cc, string Bcc, string Date, string Sub)
		{
			string retStr = "";

			try
			{
				Mime mimeMessage = new Mime();
				MimeEntity mime = mimeMessage.MainEntity;
				// To is always assigned, even when empty; From, Cc and Bcc are created only when
				// their strings are non-empty.
				mime.To = new AddressList();
				to = to.Trim();
				string[] segment;
				if (to != "")
				{
					try
					{
						// Recipients are split on the regex in entry 9788. Each non-empty piece is
						// split again on entry 15800: one part is a bare address, and two or more
						// parts give an address and a display name.
						segment = Regex.Split(to, StringTable.LoadString(9788));
						foreach (string i in segment)
						{
							if (i != "")
							{
								// Regex.Split treats the entry as a pattern, so regex
								// metacharacters in it act as operators, not literals.
								string[] parts = Regex.Split(i, StringTable.LoadString(15800));
								int iLen = 0;
								string smail = "";
								string sname = "";
								iLen = parts.Length;
								// A single part is added as a bare address with no display name.
								if (iLen == 1)
								{
									mime.To.Add(new MailboxAddress(i));
								}
								else
								{
									// Only the first two parts are used; any further parts from
									// the split are ignored.
									if (iLen > 1)
									{
										smail = parts[0];
										sname = parts[1];
										sname = sname.Replace(StringTable.LoadString(15806), StringTable.LoadString(3408));
									}
									// Equal address and name mean no real display name, so the
									// address is added alone.
									if (smail == sname)
									{
										mime.To.Add(new MailboxAddress(smail));
									}
									else
									{
										mime.To.Add(new MailboxAddress(smail, sname));
									}
								}
							}
						}
					}
					catch
					{
					}
				}
				// Same parsing as To; an exception partway through keeps the addresses already
				// added.
				if (from != "")
				{
					try
					{
						mime.From = new AddressList();
						from = from.Trim();
						string[] segment2 = Regex.Split(from, StringTable.LoadString(9788));
						foreach (string v in segment2)
						{
							if (v != "")
							{
								string[] parts2 = Regex.Split(v, StringTable.LoadString(15800));
								int iLen2 = 0;
								iLen2 = parts2.Length;
								if (iLen2 == 1)
								{
									mime.From.Add(new MailboxAddress(v));
								}
								else
								{
									string smail2 = "";
									string sname2 = "";
									if (iLen2 > 1)
									{
										smail2 = parts2[0];
										sname2 = parts2[1];
										sname2 = sname2.Replace(StringTable.LoadString(15806), StringTable.LoadString(3408));
									}
									if (smail2 == sname2)
									{
										mime.From.Add(new MailboxAddress(smail2));
									}
									else
									{
										mime.From.Add(new MailboxAddress(smail2, sname2));
									}
								}
							}
						}
					}
					catch
					{
					}
				}
				// Cc uses the same split and address or name rules as To.
				if (cc != "")
				{
					try
					{
						mime.Cc = new AddressList();
						cc = cc.Trim();
						string[] segment3 = Regex.Split(cc, StringTable.LoadString(9788));
						foreach (string u in segment3)
						{
							if (u != "")
							{
								string[] parts3 = Regex.Split(u, StringTable.LoadString(15800));
								int iLen3 = 0;
								iLen3 = parts3.Length;
								if (iLen3 == 1)
								{
									mime.Cc.Add(new MailboxAddress(u));
								}
								else
								{
									string smail3 = "";
									string sname3 = "";
									if (iLen3 > 1)
									{
										smail3 = parts3[0];
										sname3 = parts3[1];
										sname3 = sname3.Replace(StringTable.LoadString(15806), StringTable.LoadString(3408));
									}
									if (smail3 == sname3)
									{
										mime.Cc.Add(new MailboxAddress(smail3));
									}
									else
									{
										mime.Cc.Add(new MailboxAddress(smail3, sname3));
									}
								}
							}
						}
					}
					catch
					{
					}
				}
				// Bcc is parsed the same way as the other recipient lists.
				if (Bcc != "")
				{
					try
					{
						mime.Bcc = new AddressList();
                        Bcc = Bcc.Trim();
						string[] segment4 = Regex.Split(Bcc, StringTable.LoadString(9788));
						foreach (string w in segment4)
						{
							if (w != "")
							{
								string[] parts4 = Regex.Split(w, StringTable.LoadString(15800));
								int iLen4 = 0;
								iLen4 = parts4.Length;
								if (iLen4 == 1)
								{
									mime.Bcc.Add(new MailboxAddress(w));
								}
								else
								{
									string smail4 = "";
									string sname4 = "";
									if (iLen4 > 1)
									{
										smail4 = parts4[0];
										sname4 = parts4[1];
										sname4 = sname4.Replace(StringTable.LoadString(15806), StringTable.LoadString(3408));
									}
									if (smail4 == sname4)
									{
										mime.Bcc.Add(new MailboxAddress(smail4));
									}
									else
									{
										mime.Bcc.Add(new MailboxAddress(smail4, sname4));
									}
								}
							}
						}
					}
					catch
					{
					}
				}
                if (Date != null && Date != "")
                {
                    try
                    {
                        // Parsed with the current culture; text that does not parse leaves the
                        // date header unset.
                        mime.Date = DateTime.Parse(Date);
                    }
                    catch { }
                }
				// Null leaves the subject unset, while an empty string is assigned as an empty
				// subject.
				if (Sub != null)
				{
					mime.Subject = Sub;
				}
				try
				{
					// The main entity becomes multipart/mixed, so each attachment and the body
					// below are added as child parts.
					mime.ContentType = MediaType_enum.Multipart_mixed;
					if (attach != "")
					{
						// Attachment paths are split on the regex in entry 15812; each non-empty
						// path is read from disk into a base64 application/octet-stream attachment
						// named after its file name.
						string[] files = Regex.Split(attach, StringTable.LoadString(15812));
						foreach (string j in files)
						{
							if (j != "")
							{
								// Only the file name, without the directory, is placed in the
								// attachment's disposition.
								retStr = Path.GetFileName(j);
								MimeEntity attachmentEntity = mime.ChildEntities.Add();
								attachmentEntity.ContentType = MediaType_enum.Application_octet_stream;
								attachmentEntity.ContentDisposition = ContentDisposition_enum.Attachment;
								attachmentEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
								attachmentEntity.ContentDisposition_FileName = retStr;
								// Reads the file now; a missing file throws, and the shared catch
								// then skips this and all later attachments.
								attachmentEntity.DataFromFile(j);
							}
						}
					}
				}
				catch
				{
				}
				try
				{
					// The body part is added after the attachments, so it comes last among the
					// child entities.
					MimeEntity eBody = mime.ChildEntities.Add();
					// Entry 15818 gives a text/plain body and entry 15422 text/html, both
					// quoted-printable and inline; any other fileType leaves an empty child part.
					if (fileType == StringTable.LoadString(15818))
					{
						eBody.ContentType = MediaType_enum.Text_plain;
						eBody.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
						eBody.ContentDisposition = ContentDisposition_enum.Inline;
						eBody.DataText = body;
					}
					else if (fileType == StringTable.LoadString(15422))
					{
						eBody.ContentType = MediaType_enum.Text_html;
						eBody.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
						eBody.ContentDisposition = ContentDisposition_enum.Inline;
						eBody.DataText = body;
					}
				}
				catch
				{
				}
				// Serializes the whole message to the file; a failure is swallowed by the outer
				// catch.
				mimeMessage.ToFile(fileName);
			}
			catch
			{
			}
			// Returned whether or not the write succeeded, so callers cannot tell from this value.
			return fileName;
		}

		/// <summary>
		/// Reads a file one character at a time and drops every NUL character. Example: the
		/// characters a, NUL, b give "ab".
		/// </summary>
		private static string ReadFileText(string path)
		{
			StreamReader reader;
			string buffer = "";
			int temp = 0;
			// UTF-8 by default, with byte-order-mark detection switching to the encoding the file
			// declares.
			reader = new StreamReader(path, Encoding.UTF8, true);
			char x;

			// The do-while reads once before testing EndOfStream.
			do
			{
				x = (char)reader.Read();
				// Characters with code 0 are skipped; all others are appended one at a time by
				// string concatenation.
				if (Convert.ToInt32(x) != 0)
				{
					buffer += x;
				}
				temp++;
			} while (!reader.EndOfStream);

			reader.Close();
			reader.Dispose();
			return buffer;
		}

		/// <summary>
		/// Converts HTML to plain text with a fixed sequence of string-table patterns: three
		/// literal replacements, then case-insensitive regex replacements, then a loop that
		/// collapses repeated runs. Order matters because each step works on the previous step's
		/// output.
		/// </summary>
		public static string ConvertHtmlToText(string source)
		{
			// Literal replacements run before any regex, so the patterns below never see the text
			// these remove or replace.
			string result = source.Replace(StringTable.LoadString(15828), StringTable.LoadString(3408));
			result = result.Replace(StringTable.LoadString(15834), StringTable.LoadString(3408));
			result = result.Replace(StringTable.LoadString(10368), string.Empty);
			// From here each step is a regex replacement, so the entries are patterns, and
			// replacement entries may use group references.
			result = Regex.Replace(result, StringTable.LoadString(15840), StringTable.LoadString(3408));
			result = Regex.Replace(result, StringTable.LoadString(15852), StringTable.LoadString(15890), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(15906), StringTable.LoadString(15956), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(15974), string.Empty, RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16016), StringTable.LoadString(16058), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16078), StringTable.LoadString(16132), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16154), string.Empty, RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16204), StringTable.LoadString(16244), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16262), StringTable.LoadString(16314), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16334), string.Empty, RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16380), StringTable.LoadString(10368), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16414), StringTable.LoadString(16442), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16450), StringTable.LoadString(16442), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16478), StringTable.LoadString(16514), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16526), StringTable.LoadString(16514), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16560), StringTable.LoadString(16592), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16600), string.Empty, RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16618), StringTable.LoadString(3408), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16634), StringTable.LoadString(16650), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16660), StringTable.LoadString(15800), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16680), StringTable.LoadString(15806), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16700), StringTable.LoadString(16718), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16730), StringTable.LoadString(9768), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(15800), StringTable.LoadString(15800), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(15806), StringTable.LoadString(15806), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16748), StringTable.LoadString(16764), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16774), StringTable.LoadString(16788), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16798), string.Empty, RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16822), StringTable.LoadString(16592), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16846), StringTable.LoadString(16870), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16878), StringTable.LoadString(16902), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16910), StringTable.LoadString(16934), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16942), StringTable.LoadString(16592), RegexOptions.IgnoreCase);
			result = Regex.Replace(result, StringTable.LoadString(16966), StringTable.LoadString(16934), RegexOptions.IgnoreCase);
			// Two growing search strings for the final loop: pattern starts as entry 16984 and
			// value as entry 16994.
			string pattern = StringTable.LoadString(16984);
			string value = StringTable.LoadString(16994);
			// The loop bound re-reads result.Length each pass, so shrinking text also shortens the
			// loop. Each pass replaces both search strings, then lengthens pattern by entry 15828
			// and value by entry 10368, so longer runs are tried in later passes.
			for (int i = 0; i < result.Length; i++)
			{
				result = result.Replace(pattern, StringTable.LoadString(16592));
				result = result.Replace(value, StringTable.LoadString(17008));
				pattern += StringTable.LoadString(15828);
				value += StringTable.LoadString(10368);
			}
			return result;
		}

		/// <summary>
		/// Replaces every match of the regex in entry 17020 with entry 3408; RegexOptions.Compiled
		/// with the static call lets the compiled pattern be cached and reused.
		/// </summary>
		public string RemoveSpecialCharacters(string str)
		{
			return Regex.Replace(str, StringTable.LoadString(17020), StringTable.LoadString(3408), RegexOptions.Compiled);
		}

		/// <summary>
		/// Decodes base64 text into bytes and reads them as UTF-8. Example: "aGk=" gives "hi".
		/// Input that is not valid base64 throws FormatException.
		/// </summary>
		private string Base64Decode(string base64EncodedData)
		{
			byte[] base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
			return Encoding.UTF8.GetString(base64EncodedBytes);
		}

		/// <summary>
		/// Returns the first element of an object[] as a string, or entry 17054 for null.
		/// </summary>
		private static string GetFirstValue(object val)
		{
			// Null is the only input handled without an exception.
			if (val == null)
			{
				return StringTable.LoadString(17054);
			}
			val.GetType();
			// A value that is not an object[] throws InvalidCastException, an empty array throws
			// IndexOutOfRangeException, and a null first element throws NullReferenceException.
			return ((object[])val)[0].ToString();
		}

		/// <summary>
		/// Depth-first search in pre-order for the first node whose FullPath equals path, including
		/// nested levels; returns null when none matches.
		/// </summary>
		public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
		{
			TreeNode FoundNode = null;

			foreach (TreeNode node in nodes)
			{
				// FullPath joins ancestor texts with the TreeView's PathSeparator, so path must
				// use that same separator.
				if (node.FullPath == path)
				{
					return node;
				}

				// Only nodes with children are searched; FoundNode keeps the result of the last
				// search, which the next check reads.
				if (node.Nodes.Count > 0)
				{
					FoundNode = this.GetNodeFromPath(node.Nodes, path);
				}

				if (FoundNode != null)
				{
					return FoundNode;
				}
			}

			return null;
		}

		/// <summary>
		/// Lets the user choose the output root, then creates a new timestamped subfolder under it
		/// and shows that subfolder in txtPSTPath. Each successful browse creates a new folder.
		/// </summary>
		private void btnBrowseSaveData_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			DialogResult result = folderDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				// Cancelling the dialog leaves the previous path, or none, unchanged.
				this.archiveAllMessagesPath = folderDialog.SelectedPath;
				// The current time, formatted with the current culture, is turned into a
				// folder-name fragment: entries 9602, 9788 and 15444 are removed, and entries 9768
				// and 14960 become entry 9608.
				string NowString = DateTime.Now.ToString();
				NowString = NowString.Replace(StringTable.LoadString(9602), "");
				NowString = NowString.Replace(StringTable.LoadString(9788), "");
				NowString = NowString.Replace(StringTable.LoadString(15444), "");
				NowString = NowString.Replace(StringTable.LoadString(9768), StringTable.LoadString(9608));
				NowString = NowString.Replace(StringTable.LoadString(14960), StringTable.LoadString(9608));
				// The final path ends with entry 15444; LoadData and getPSTPath add another entry
				// 15444 before their own names.
				this.archiveAllMessagesPath = this.archiveAllMessagesPath + StringTable.LoadString(17066) + NowString + StringTable.LoadString(15444);
				// Created right away, so the output folder exists even if no run follows.
				Directory.CreateDirectory(this.archiveAllMessagesPath);
				this.txtPSTPath.Text = this.archiveAllMessagesPath;
			}
		}

		/// <summary>
		/// Builds the PST file path: output root, entry 15444, DestinationStoreName and the
		/// entry-17088 extension. If that file exists, a compact timestamp is inserted before the
		/// extension.
		/// </summary>
		public string getPSTPath(string SelectedFolder)
		{
			string PSTPath = this.archiveAllMessagesPath + StringTable.LoadString(15444) + this.DestinationStoreName + StringTable.LoadString(17088);
			// The timestamp has entries 9602, 15444, 9768 and 15458 removed, so it is safe inside
			// a file name; it is not checked for an existing file a second time.
			if (File.Exists(PSTPath))
			{
				string nowstr = DateTime.Now.ToString();
				nowstr = nowstr.Replace(StringTable.LoadString(9602), "");
				nowstr = nowstr.Replace(StringTable.LoadString(15444), "");
				nowstr = nowstr.Replace(StringTable.LoadString(9768), "");
				nowstr = nowstr.Replace(StringTable.LoadString(15458), "");
				PSTPath = this.archiveAllMessagesPath + StringTable.LoadString(15444) + this.DestinationStoreName + nowstr + StringTable.LoadString(17088);
			}
			return PSTPath;
		}

		/// <summary>
		/// Asks for confirmation, then signals the worker to stop and closes the dialog.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult ret = MessageBox.Show(StringTable.LoadString(17100), this.pd.pd_title, MessageBoxButtons.YesNo);
			if (ret == DialogResult.Yes)
			{
				// Set before closing so LoadData's loops stop at their next check; LoadData then
				// releases the store and returns.
				this.CancelSave = 1;
				// The thread check sits in a try, so any exception there still lets the form
				// close.
				try
				{
					if (this.workerThread.ThreadState == System.Threading.ThreadState.Running && this.workerThread != null)
					{
						this.workerThread.Suspend();
						this.workerThreadStart = null;
					}
				}
				catch { }
				// Closing raises FormClosing, which sets CancelSave again; that does no harm
				// because the value is already 1.
				this.Close();
			}
		}

		/// <summary>
		/// Any close, including the title-bar button, sets CancelSave so a running LoadData stops;
		/// the close itself is never cancelled.
		/// </summary>
		private void SaveDataNew_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.CancelSave = 1;
			try
			{
				if (this.workerThread.ThreadState == System.Threading.ThreadState.Running && this.workerThread != null)
				{
					this.workerThread.Suspend();
					this.workerThreadStart = null;
				}
			}
			catch { }
        }

		/// <summary>
		/// Maps a folder name, or a substring of the store path, to an index into imageList1 for
		/// the folder icon. Tests run in order and the first match wins; anything unmatched gets
		/// 10.
		/// </summary>
		private int GetImageIndex(string str, string pstpath)
		{
			int selidx = 0;
			// The application's product name gets icon 0.
			if (str == base.ProductName)
			{
				selidx = 0;
			}
			else if (str == StringTable.LoadString(3518) || str == StringTable.LoadString(3532))
			{
				selidx = 3;
			}
			else if (str == StringTable.LoadString(3562) || str == StringTable.LoadString(3574))
			{
				selidx = 10;
			}
			else if (str == StringTable.LoadString(3598))
			{
				selidx = 9;
			}
			else if (str == StringTable.LoadString(3642))
			{
				selidx = 7;
			}
			else if (str == StringTable.LoadString(3662))
			{
				selidx = 5;
			}
			else if (str == StringTable.LoadString(3676))
			{
				selidx = 10;
			}
			else if (str == StringTable.LoadString(3698))
			{
				selidx = 4;
			}
			else if (str == StringTable.LoadString(3714) || pstpath.Contains(StringTable.LoadString(3734)) || pstpath.Contains(StringTable.LoadString(3760)))
			{
				// Name and path tests are combined, so a path containing entry 3734 gives 2 even
				// when str matches none of the earlier names.
				selidx = 2;
			}
			else if (str == StringTable.LoadString(3786) || pstpath.Contains(StringTable.LoadString(3806)) || pstpath.Contains(StringTable.LoadString(3840)))
			{
				selidx = 1;
			}
			else if (str == StringTable.LoadString(3874) || pstpath.Contains(StringTable.LoadString(3888)) || pstpath.Contains(StringTable.LoadString(3920)))
			{
				selidx = 8;
			}
			else if (str == StringTable.LoadString(3952) || pstpath.Contains(StringTable.LoadString(3970)) || pstpath.Contains(StringTable.LoadString(3996)))
			{
				selidx = 6;
			}
			else if (str == StringTable.LoadString(4022))
			{
				selidx = 10;
			}
			else if (str == StringTable.LoadString(4032) || str == StringTable.LoadString(4050) || str == StringTable.LoadString(4066) || pstpath.Contains(StringTable.LoadString(4078)) || pstpath.Contains(StringTable.LoadString(4098)))
			{
				selidx = 9;
			}
			else if (str == StringTable.LoadString(4118))
			{
				selidx = 10;
			}
			else if (str == StringTable.LoadString(4138))
			{
				selidx = 10;
			}
			else if (str == StringTable.LoadString(4162))
			{
				selidx = 10;
			}
			else
			{
				// Fallback icon 10, also used by several named cases above.
				selidx = 10;
			}
			return selidx;
		}

		/// <summary>
		/// Closes the dialog without touching CancelSave directly; FormClosing sets it.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Resets the format key to the PST default when the form loads, matching rb_EML, which
		/// InitializeComponent leaves checked.
		/// </summary>
		private void SaveDataNew_Load(object sender, EventArgs e)
		{
			this.currentFileType = StringTable.LoadString(14810);
		}

		/// <summary>
		/// The handler ignores Checked, so it also runs when this button is unchecked;
		/// currentFileType ends up with whatever the last-raised handler wrote.
		/// </summary>
		private void rb_EML_CheckedChanged(object sender, EventArgs e)
		{
			this.currentFileType = StringTable.LoadString(14810);
		}

		/// <summary>
		/// Entry 15434 makes LoadData save each message with MailMessageSaveType.EmlFormat and the
		/// entry-9642 extension.
		/// </summary>
		private void rb_msg_CheckedChanged(object sender, EventArgs e)
		{
			this.currentFileType = StringTable.LoadString(15434);
		}

		/// <summary>
		/// Entry 9654 makes LoadData save each message with MailMessageSaveType.EmlxFormat and the
		/// entry-9774 extension.
		/// </summary>
		private void rb_MBOX_CheckedChanged(object sender, EventArgs e)
		{
			this.currentFileType = StringTable.LoadString(9654);
		}

		/// <summary>
		/// Entry 15402 makes LoadData use the single-argument MapiMessage.Save with the entry-15476
		/// extension.
		/// </summary>
		private void rb_EMLX_CheckedChanged(object sender, EventArgs e)
		{
			this.currentFileType = StringTable.LoadString(15402);
		}

		/// <summary>
		/// Entry 15422 makes LoadData save each message with MailMessageSaveType.HtmlFormat and the
		/// entry-15488 extension.
		/// </summary>
		private void rb_IMAP_CheckedChanged(object sender, EventArgs e)
		{
			this.currentFileType = StringTable.LoadString(15422);
		}

		/// <summary>
		/// Sets entry 15818, the same value SaveMimeMessage compares to choose a text/plain body.
		/// </summary>
		private void rbText_CheckedChanged(object sender, EventArgs e)
		{
			this.currentFileType = StringTable.LoadString(15818);
		}

		/// <summary>
		/// Writes entry 15402, so LoadData takes the single-argument Save case for this button.
		/// </summary>
		private void rb_PDF_CheckedChanged(object sender, EventArgs e)
		{
			this.currentFileType = StringTable.LoadString(15402);
		}

		/// <summary>
		/// The file-type combo box is usable only while the checkbox is checked; unchecking
		/// disables it again without changing its selection.
		/// </summary>
		private void chkHTMLTOTEXT_CheckedChanged(object sender, EventArgs e)
		{
			if (this.chkHTMLTOTEXT.Checked)
			{
				this.cmbfiletype.Enabled = true;
			}
			else
			{
				this.cmbfiletype.Enabled = false;
			}
		}
	}
}
