namespace ValleTro
{
    partial class SaveData
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveData));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NameSucceeedCheckbox = new System.Windows.Forms.CheckBox();
            this.msg_rb = new System.Windows.Forms.RadioButton();
            this.outlook_eml_rb = new System.Windows.Forms.RadioButton();
            this.outlook_html_rb = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxStandart = new System.Windows.Forms.ComboBox();
            this.outlook_msg_rb = new System.Windows.Forms.RadioButton();
            this.outlook_pst_rb = new System.Windows.Forms.RadioButton();
            this.outlook_expso_rb = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.log_progressbar = new System.Windows.Forms.ProgressBar();
            this.log_label = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.currentFolder = new System.Windows.Forms.LinkLabel();
            this.folderTreeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.process_panel = new System.Windows.Forms.Panel();
            this.loadingCircle1 = new MRG.Controls.UI.LoadingCircle();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.process_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(11, 14);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(304, 24);
            this.textBox1.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.NameSucceeedCheckbox);
            this.groupBox1.Controls.Add(this.msg_rb);
            this.groupBox1.Controls.Add(this.outlook_eml_rb);
            this.groupBox1.Controls.Add(this.outlook_html_rb);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxStandart);
            this.groupBox1.Controls.Add(this.outlook_msg_rb);
            this.groupBox1.Controls.Add(this.outlook_pst_rb);
            this.groupBox1.Controls.Add(this.outlook_expso_rb);
            this.groupBox1.Location = new System.Drawing.Point(211, 96);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(407, 159);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // NameSucceeedCheckbox
            // 
            this.NameSucceeedCheckbox.AutoSize = true;
            this.NameSucceeedCheckbox.Location = new System.Drawing.Point(122, 22);
            this.NameSucceeedCheckbox.Name = "NameSucceeedCheckbox";
            this.NameSucceeedCheckbox.Size = new System.Drawing.Size(70, 17);
            this.NameSucceeedCheckbox.TabIndex = 11;
            this.NameSucceeedCheckbox.Text = "Localize";
            this.NameSucceeedCheckbox.UseVisualStyleBackColor = true;
            this.NameSucceeedCheckbox.CheckedChanged += new System.EventHandler(this.SucceeedCheckbox_CheckStateChanged);
            // 
            // msg_rb
            // 
            this.msg_rb.AutoSize = true;
            this.msg_rb.Location = new System.Drawing.Point(11, 122);
            this.msg_rb.Name = "msg_rb";
            this.msg_rb.Size = new System.Drawing.Size(86, 17);
            this.msg_rb.TabIndex = 10;
            this.msg_rb.TabStop = true;
            this.msg_rb.Text = "Outlook MSG";
            this.msg_rb.UseVisualStyleBackColor = true;
            this.msg_rb.CheckedChanged += new System.EventHandler(this.MsgRadioButton_CheckedChanged_1);
            // 
            // outlook_eml_rb
            // 
            this.outlook_eml_rb.AutoSize = true;
            this.outlook_eml_rb.Location = new System.Drawing.Point(11, 92);
            this.outlook_eml_rb.Name = "outlook_eml_rb";
            this.outlook_eml_rb.Size = new System.Drawing.Size(94, 17);
            this.outlook_eml_rb.TabIndex = 5;
            this.outlook_eml_rb.TabStop = true;
            this.outlook_eml_rb.Text = "EMLX";
            this.outlook_eml_rb.UseVisualStyleBackColor = true;
            this.outlook_eml_rb.CheckedChanged += new System.EventHandler(this.outlook_eml_rb_CheckedChanged);
            // 
            // outlook_html_rb
            // 
            this.outlook_html_rb.AutoSize = true;
            this.outlook_html_rb.Location = new System.Drawing.Point(218, 59);
            this.outlook_html_rb.Name = "outlook_html_rb";
            this.outlook_html_rb.Size = new System.Drawing.Size(95, 17);
            this.outlook_html_rb.TabIndex = 4;
            this.outlook_html_rb.TabStop = true;
            this.outlook_html_rb.Text = "HTML";
            this.outlook_html_rb.UseVisualStyleBackColor = true;
            this.outlook_html_rb.CheckedChanged += new System.EventHandler(this.outlook_html_rb_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(215, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Culture";
            // 
            // comboBoxStandart
            // 
            this.comboBoxStandart.Enabled = false;
            this.comboBoxStandart.FormattingEnabled = true;
            this.comboBoxStandart.Items.AddRange(new object[] {
            "English (United States)",
            "German (Germany)",
            "Spanish (Spain)",
            "French (France)",
            "Korean (Korean)",
            "Russian (Russian)"});
            this.comboBoxStandart.Location = new System.Drawing.Point(266, 18);
            this.comboBoxStandart.Name = "comboBoxStandart";
            this.comboBoxStandart.Size = new System.Drawing.Size(121, 21);
            this.comboBoxStandart.TabIndex = 8;
            this.comboBoxStandart.Text = "English (United States)";
            // 
            // outlook_msg_rb
            // 
            this.outlook_msg_rb.AutoSize = true;
            this.outlook_msg_rb.Location = new System.Drawing.Point(11, 59);
            this.outlook_msg_rb.Name = "outlook_msg_rb";
            this.outlook_msg_rb.Size = new System.Drawing.Size(89, 17);
            this.outlook_msg_rb.TabIndex = 3;
            this.outlook_msg_rb.TabStop = true;
            this.outlook_msg_rb.Text = "MSG";
            this.outlook_msg_rb.UseVisualStyleBackColor = true;
            this.outlook_msg_rb.CheckedChanged += new System.EventHandler(this.toolStrip_rb_CheckedChanged);
            // 
            // outlook_pst_rb
            // 
            this.outlook_pst_rb.AutoSize = true;
            this.outlook_pst_rb.Checked = true;
            this.outlook_pst_rb.Location = new System.Drawing.Point(11, 20);
            this.outlook_pst_rb.Name = "outlook_pst_rb";
            this.outlook_pst_rb.Size = new System.Drawing.Size(86, 17);
            this.outlook_pst_rb.TabIndex = 1;
            this.outlook_pst_rb.TabStop = true;
            this.outlook_pst_rb.Text = "PST";
            this.outlook_pst_rb.UseVisualStyleBackColor = true;
            this.outlook_pst_rb.CheckedChanged += new System.EventHandler(this.outlook_pst_rb_CheckedChanged);
            // 
            // outlook_expso_rb
            // 
            this.outlook_expso_rb.AutoSize = true;
            this.outlook_expso_rb.Location = new System.Drawing.Point(218, 92);
            this.outlook_expso_rb.Name = "outlook_expso_rb";
            this.outlook_expso_rb.Size = new System.Drawing.Size(87, 17);
            this.outlook_expso_rb.TabIndex = 2;
            this.outlook_expso_rb.TabStop = true;
            this.outlook_expso_rb.Text = "EML";
            this.outlook_expso_rb.UseVisualStyleBackColor = true;
            this.outlook_expso_rb.CheckedChanged += new System.EventHandler(this.outlook_expso_rb_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button3);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Location = new System.Drawing.Point(211, 28);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(406, 47);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(321, 13);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 27);
            this.button3.TabIndex = 6;
            this.button3.Text = "Browse...";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.Location = new System.Drawing.Point(209, 13);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(119, 13);
            this.linkLabel1.TabIndex = 13;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Destination folder";
            // 
            // Cancel_button
            // 
            this.Cancel_button.Location = new System.Drawing.Point(210, 390);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(120, 32);
            this.Cancel_button.TabIndex = 14;
            this.Cancel_button.Text = "Convert";
            this.Cancel_button.UseVisualStyleBackColor = true;
            this.Cancel_button.Click += new System.EventHandler(this.OnClickCancelButton);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(336, 390);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 32);
            this.button1.TabIndex = 15;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel2.Location = new System.Drawing.Point(211, 258);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(40, 13);
            this.linkLabel2.TabIndex = 16;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Status";
            // 
            // log_progressbar
            // 
            this.log_progressbar.Location = new System.Drawing.Point(214, 366);
            this.log_progressbar.Name = "log_progressbar";
            this.log_progressbar.Size = new System.Drawing.Size(409, 18);
            this.log_progressbar.TabIndex = 17;
            // 
            // log_label
            // 
            this.log_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.log_label.Location = new System.Drawing.Point(214, 311);
            this.log_label.Name = "log_label";
            this.log_label.Size = new System.Drawing.Size(406, 49);
            this.log_label.TabIndex = 18;
            // 
            // currentFolder
            // 
            this.currentFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.currentFolder.Location = new System.Drawing.Point(217, 279);
            this.currentFolder.Name = "currentFolder";
            this.currentFolder.Size = new System.Drawing.Size(398, 23);
            this.currentFolder.TabIndex = 19;
            this.currentFolder.TabStop = true;
            this.currentFolder.Text = "Folder :";
            // 
            // folderTreeView
            // 
            this.folderTreeView.CheckBoxes = true;
            this.folderTreeView.FullRowSelect = true;
            this.folderTreeView.HideSelection = false;
            this.folderTreeView.ImageIndex = 0;
            this.folderTreeView.ImageList = this.imageList1;
            this.folderTreeView.Location = new System.Drawing.Point(3, 3);
            this.folderTreeView.Name = "folderTreeView";
            this.folderTreeView.SelectedImageIndex = 0;
            this.folderTreeView.Size = new System.Drawing.Size(198, 458);
            this.folderTreeView.TabIndex = 20;
            this.folderTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "image0.png");
            this.imageList1.Images.SetKeyName(1, "image1.png");
            this.imageList1.Images.SetKeyName(2, "image2.png");
            this.imageList1.Images.SetKeyName(3, "image3.png");
            this.imageList1.Images.SetKeyName(4, "image4.png");
            this.imageList1.Images.SetKeyName(5, "image5.png");
            this.imageList1.Images.SetKeyName(6, "image6.png");
            this.imageList1.Images.SetKeyName(7, "image7.png");
            this.imageList1.Images.SetKeyName(8, "image8.png");
            this.imageList1.Images.SetKeyName(9, "image9.png");
            this.imageList1.Images.SetKeyName(10, "image10.png");
            this.imageList1.Images.SetKeyName(11, "image11.png");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 466);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(624, 22);
            this.statusStrip1.TabIndex = 21;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel1.Location = new System.Drawing.Point(204, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 463);
            this.panel1.TabIndex = 22;
            // 
            // linkLabel3
            // 
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel3.Location = new System.Drawing.Point(211, 80);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(82, 13);
            this.linkLabel3.TabIndex = 23;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "Save as";
            // 
            // process_panel
            // 
            this.process_panel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.process_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.process_panel.Controls.Add(this.loadingCircle1);
            this.process_panel.Controls.Add(this.label2);
            this.process_panel.Location = new System.Drawing.Point(211, 424);
            this.process_panel.Name = "process_panel";
            this.process_panel.Size = new System.Drawing.Size(406, 39);
            this.process_panel.TabIndex = 24;
            this.process_panel.Visible = false;
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle1.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.loadingCircle1.InnerCircleRadius = 5;
            this.loadingCircle1.Location = new System.Drawing.Point(9, 3);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 12;
            this.loadingCircle1.OuterCircleRadius = 11;
            this.loadingCircle1.RotationSpeed = 80;
            this.loadingCircle1.Size = new System.Drawing.Size(46, 33);
            this.loadingCircle1.SpokeThickness = 2;
            this.loadingCircle1.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.TabIndex = 15;
            this.loadingCircle1.Text = "loadingCircle1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(57, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(158, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Converting, please wait...";
            // 
            // SaveData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(624, 488);
            this.Controls.Add(this.process_panel);
            this.Controls.Add(this.linkLabel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.folderTreeView);
            this.Controls.Add(this.currentFolder);
            this.Controls.Add(this.log_label);
            this.Controls.Add(this.log_progressbar);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Cancel_button);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveData";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Data";
            this.Load += new System.EventHandler(this.SaveData_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveData_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.process_panel.ResumeLayout(false);
            this.process_panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button Cancel_button;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.ProgressBar log_progressbar;
        private System.Windows.Forms.Label log_label;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.LinkLabel currentFolder;
        private System.Windows.Forms.TreeView folderTreeView;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.RadioButton outlook_eml_rb;
        private System.Windows.Forms.RadioButton outlook_html_rb;
        private System.Windows.Forms.RadioButton outlook_msg_rb;
        private System.Windows.Forms.RadioButton outlook_expso_rb;
        private System.Windows.Forms.RadioButton outlook_pst_rb;
        private System.Windows.Forms.LinkLabel linkLabel3;
        private System.Windows.Forms.RadioButton msg_rb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxStandart;
        private System.Windows.Forms.CheckBox NameSucceeedCheckbox;
        private System.Windows.Forms.Panel process_panel;
        private MRG.Controls.UI.LoadingCircle loadingCircle1;
        private System.Windows.Forms.Label label2;
    }
}
