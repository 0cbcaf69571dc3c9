using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace ValleTro
{
    partial class Form1
    {
        private string actDays;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem softwareInfoMenuItem;
        private ToolStripMenuItem purchaseMenuItem;

        public static string LoadString(int id)
        {
            return StringTable.LoadString(id);
        }

        private void GetInit_TreefromDB()
        {
            FolderTreeList = new List<folder_tree_node>();
            EMLFileList = new List<string>();
            AssignTreeImageList();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new MenuStrip();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripMenuItem();
            this.toolStripMenuItem6 = new ToolStripMenuItem();
            this.helpMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem7 = new ToolStripMenuItem();
            this.toolStripMenuItem8 = new ToolStripMenuItem();
            this.aboutMenuItem = new ToolStripMenuItem();
            this.softwareInfoMenuItem = new ToolStripMenuItem();
            this.purchaseMenuItem = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripButton4 = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripButton5 = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButton6 = new ToolStripButton();
            this.statusStrip1 = new StatusStrip();
            this.progressBar1 = new ToolStripProgressBar();
            this.lblNoOfMessages = new ToolStripStatusLabel();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.label1 = new Label();
            this.treeViewFolder = new TreeView();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripMenuItem9 = new ToolStripMenuItem();
            this.imageList1 = new ImageList(this.components);
            this.panelLoader = new Panel();
            this.loadingCircle1 = new MRG.Controls.UI.LoadingCircle();
            this.label12 = new Label();
            this.dataListView_messages = new FastObjectListView();
            this.columnHeaderIsAttachment = new OLVColumn();
            this.olvColumn1 = new OLVColumn();
            this.olvColumn4 = new OLVColumn();
            this.olvColumn5 = new OLVColumn();
            this.olvColumn6 = new OLVColumn();
            this.columnHeader_Icon = new OLVColumn();
            this.imageList2 = new ImageList(this.components);
            this.panel1 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.button1 = new Button();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.panel2 = new Panel();
            this.listView1 = new ListView();
            this.panel3 = new Panel();
            this.webBrowser1 = new WebBrowser();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panelLoader.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.helpMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "&File";
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "&Open EML Folder / Files...";
            this.toolStripMenuItem2.Click += new EventHandler(this.btnBrowse_Click);
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "&Save Checked Folders...";
            this.toolStripMenuItem3.Click += new EventHandler(this.SaveAllToFolder_Click);
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Text = "E&xit";
            this.toolStripMenuItem4.Click += new EventHandler(this.ExitMenuItem_Click);
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Text = "&Activation";
            this.toolStripMenuItem5.Click += new EventHandler(this.Activation_Click);
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Text = "&Buy";
            this.toolStripMenuItem6.Click += new EventHandler(this.バイToolStripMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.aboutMenuItem,
            this.softwareInfoMenuItem,
            this.purchaseMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Text = "&Help";
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Text = "Help";
            this.toolStripMenuItem7.Click += new EventHandler(this.HelpMenuItem_Click);
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Text = "Support";
            this.toolStripMenuItem8.Click += new EventHandler(this.SupportMenuItem_Click);
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Text = "About";
            this.aboutMenuItem.Click += new EventHandler(this.AboutMenuItem_Click);
            this.softwareInfoMenuItem.Name = "softwareInfoMenuItem";
            this.softwareInfoMenuItem.Text = "Software Info";
            this.softwareInfoMenuItem.Click += new EventHandler(this.SoftwareInfo_Click);
            this.purchaseMenuItem.Name = "purchaseMenuItem";
            this.purchaseMenuItem.Text = "Purchase";
            this.purchaseMenuItem.Click += new EventHandler(this.Purchase_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator1,
            this.toolStripButton2,
            this.toolStripSeparator2,
            this.toolStripButton3,
            this.toolStripSeparator3,
            this.toolStripButton4,
            this.toolStripSeparator4,
            this.toolStripButton5,
            this.toolStripSeparator5,
            this.toolStripButton6});
            this.toolStrip1.Location = new Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(1000, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Text = "Open";
            this.toolStripButton1.Click += new EventHandler(this.btnBrowse_Click);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Text = "Save PST / MSG / EML / EMLX / HTML";
            this.toolStripButton2.Click += new EventHandler(this.SaveToPst_Click);
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Text = "Office 365 / Exchange";
            this.toolStripButton3.Click += new EventHandler(this.SaveToOffice365_Click);
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Text = "Activation";
            this.toolStripButton4.Click += new EventHandler(this.Activation_Click);
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Text = "Buy";
            this.toolStripButton5.Click += new EventHandler(this.BuyButton_Click);
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Text = "Support";
            this.toolStripButton6.Click += new EventHandler(this.SupportButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.progressBar1,
            this.lblNoOfMessages});
            this.statusStrip1.Location = new Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(1000, 22);
            this.statusStrip1.TabIndex = 3;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(200, 16);
            this.lblNoOfMessages.Name = "lblNoOfMessages";
            this.lblNoOfMessages.Size = new Size(0, 17);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 49);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.panelLoader);
            this.splitContainer1.Panel1.Controls.Add(this.treeViewFolder);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new Size(1000, 629);
            this.splitContainer1.SplitterDistance = 280;
            this.splitContainer1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Top;
            this.label1.Name = "label1";
            this.label1.Size = new Size(280, 20);
            this.label1.Text = "Folders";
            // 
            // treeViewFolder
            // 
            this.treeViewFolder.CheckBoxes = true;
            this.treeViewFolder.ContextMenuStrip = this.contextMenuStrip1;
            this.treeViewFolder.Dock = DockStyle.Fill;
            this.treeViewFolder.HideSelection = false;
            this.treeViewFolder.Name = "treeViewFolder";
            this.treeViewFolder.PathSeparator = Path.DirectorySeparatorChar.ToString();
            this.treeViewFolder.TabIndex = 0;
            this.treeViewFolder.AfterCheck += new TreeViewEventHandler(this.FolderTree_AfterCheck);
            this.treeViewFolder.AfterSelect += new TreeViewEventHandler(this.TreeView_AfterSelect);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem9});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Text = "Save Checked Folders...";
            this.toolStripMenuItem9.Click += new EventHandler(this.SaveToPst_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            for (int i = 0; i <= 10; i++)
            {
                this.imageList1.Images.Add(new Bitmap(16, 16));
            }
            // 
            // panelLoader
            // 
            this.panelLoader.Anchor = AnchorStyles.None;
            this.panelLoader.Controls.Add(this.loadingCircle1);
            this.panelLoader.Location = new Point(110, 280);
            this.panelLoader.Name = "panelLoader";
            this.panelLoader.Size = new Size(60, 60);
            this.panelLoader.Visible = false;
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.BackColor = Color.Transparent;
            this.loadingCircle1.Color = Color.DarkGray;
            this.loadingCircle1.Dock = DockStyle.Fill;
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.RotationSpeed = 80;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.dataListView_messages);
            this.splitContainer2.Panel1.Controls.Add(this.label12);
            this.splitContainer2.Panel2.Controls.Add(this.panel3);
            this.splitContainer2.Panel2.Controls.Add(this.panel2);
            this.splitContainer2.Panel2.Controls.Add(this.panel1);
            this.splitContainer2.Size = new Size(716, 629);
            this.splitContainer2.SplitterDistance = 250;
            // 
            // label12
            // 
            this.label12.Dock = DockStyle.Top;
            this.label12.Name = "label12";
            this.label12.Size = new Size(716, 20);
            this.label12.Text = "Total Messages: 0 Message(s)";
            // 
            // dataListView_messages
            // 
            this.dataListView_messages.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderIsAttachment,
            this.olvColumn1,
            this.olvColumn4,
            this.olvColumn5,
            this.olvColumn6,
            this.columnHeader_Icon});
            this.dataListView_messages.Dock = DockStyle.Fill;
            this.dataListView_messages.FullRowSelect = true;
            this.dataListView_messages.HideSelection = false;
            this.dataListView_messages.MultiSelect = false;
            this.dataListView_messages.Name = "dataListView_messages";
            this.dataListView_messages.SmallImageList = this.imageList2;
            this.dataListView_messages.View = View.Details;
            this.dataListView_messages.SelectedIndexChanged += new EventHandler(this.MessageSelect);
            this.columnHeaderIsAttachment.AspectName = "Att";
            this.columnHeaderIsAttachment.Text = "Attachment";
            this.columnHeaderIsAttachment.Width = 70;
            this.olvColumn1.AspectName = "From";
            this.olvColumn1.Text = "From";
            this.olvColumn1.Width = 180;
            this.olvColumn4.AspectName = "Subject";
            this.olvColumn4.Text = "Subject";
            this.olvColumn4.Width = 240;
            this.olvColumn5.AspectName = "Date";
            this.olvColumn5.Text = "Date";
            this.olvColumn5.Width = 130;
            this.olvColumn6.AspectName = "szTo";
            this.olvColumn6.Text = "To";
            this.olvColumn6.Width = 150;
            this.columnHeader_Icon.Text = "";
            this.columnHeader_Icon.Width = 24;
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList2.ImageSize = new Size(16, 16);
            this.imageList2.Images.Add(LoadString(1098), new Bitmap(16, 16));
            this.imageList2.Images.Add(LoadString(1122), new Bitmap(16, 16));
            this.imageList2.Images.Add(LoadString(1138), new Bitmap(16, 16));
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(716, 100);
            this.pictureBox1.Location = new Point(650, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(32, 32);
            this.pictureBox1.TabStop = false;
            this.button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button1.Location = new Point(640, 70);
            this.button1.Name = "button1";
            this.button1.Size = new Size(70, 24);
            this.button1.Text = "Close";
            this.button1.Click += new EventHandler(this.pic_close_Click);
            this.label2.Location = new Point(6, 4);
            this.label2.Size = new Size(60, 18);
            this.label2.Text = "From:";
            this.label3.Location = new Point(70, 4);
            this.label3.Name = "label3";
            this.label3.Size = new Size(560, 18);
            this.label4.Location = new Point(6, 22);
            this.label4.Size = new Size(60, 18);
            this.label4.Text = "Subject:";
            this.label5.Location = new Point(70, 22);
            this.label5.Name = "label5";
            this.label5.Size = new Size(560, 18);
            this.label6.Location = new Point(6, 40);
            this.label6.Size = new Size(60, 18);
            this.label6.Text = "Date:";
            this.label7.Location = new Point(70, 40);
            this.label7.Name = "label7";
            this.label7.Size = new Size(560, 18);
            this.label8.Location = new Point(6, 58);
            this.label8.Size = new Size(60, 18);
            this.label8.Text = "To:";
            this.label9.Location = new Point(70, 58);
            this.label9.Name = "label9";
            this.label9.Size = new Size(560, 18);
            this.label10.Location = new Point(6, 76);
            this.label10.Size = new Size(60, 18);
            this.label10.Text = "Cc:";
            this.label11.Location = new Point(70, 76);
            this.label11.Name = "label11";
            this.label11.Size = new Size(560, 18);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listView1);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(716, 60);
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.Name = "listView1";
            this.listView1.View = View.List;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.webBrowser1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Name = "panel3";
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Name = "webBrowser1";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ValleTro";
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelLoader.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
