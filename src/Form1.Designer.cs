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
        private static FormClosedEventHandler MX9CTgLM25;
        private string actDays;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem softwareInfoMenuItem;
        private ToolStripMenuItem purchaseMenuItem;

        public static string LoadString(int id)
        {
            return vMy507uYHC9teP8TWN.GPVALcSSGFau40AJDi.twOLnQTa3g(id);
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
            this.uJrWXPrFsC = new System.ComponentModel.Container();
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
            this.t68CjgX4mU = new StatusStrip();
            this.iDNCA2kUHc = new ToolStripProgressBar();
            this.GOSCaV7200 = new ToolStripStatusLabel();
            this.capCM2XuVn = new SplitContainer();
            this.esJCcM2sUu = new SplitContainer();
            this.label1 = new Label();
            this.t8pCvBJNh3 = new TreeView();
            this.contextMenuStrip1 = new ContextMenuStrip(this.uJrWXPrFsC);
            this.toolStripMenuItem9 = new ToolStripMenuItem();
            this.imageList1 = new ImageList(this.uJrWXPrFsC);
            this.p64CnlTYWZ = new Panel();
            this.NQ6CFmSqp1 = new MRG.Controls.UI.LoadingCircle();
            this.fYdCp9nHoT = new Label();
            this.l5oCLWfrW9 = new FastObjectListView();
            this.columnHeaderIsAttachment = new OLVColumn();
            this.olvColumn1 = new OLVColumn();
            this.olvColumn4 = new OLVColumn();
            this.olvColumn5 = new OLVColumn();
            this.olvColumn6 = new OLVColumn();
            this.columnHeader_Icon = new OLVColumn();
            this.imageList2 = new ImageList(this.uJrWXPrFsC);
            this.panel1 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.button1 = new Button();
            this.label2 = new Label();
            this.lqnCBWLGS2 = new Label();
            this.label4 = new Label();
            this.f23CP5Q7cN = new Label();
            this.label6 = new Label();
            this.Or8CfLpnC6 = new Label();
            this.label8 = new Label();
            this.xPNCZCV9li = new Label();
            this.label10 = new Label();
            this.SDZCtLfXWX = new Label();
            this.panel2 = new Panel();
            this.eEJCqGC0Dh = new ListView();
            this.panel3 = new Panel();
            this.pjcC4Z7YIi = new WebBrowser();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.t68CjgX4mU.SuspendLayout();
            this.capCM2XuVn.Panel1.SuspendLayout();
            this.capCM2XuVn.Panel2.SuspendLayout();
            this.capCM2XuVn.SuspendLayout();
            this.esJCcM2sUu.Panel1.SuspendLayout();
            this.esJCcM2sUu.Panel2.SuspendLayout();
            this.esJCcM2sUu.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.p64CnlTYWZ.SuspendLayout();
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
            // t68CjgX4mU
            // 
            this.t68CjgX4mU.Items.AddRange(new ToolStripItem[] {
            this.iDNCA2kUHc,
            this.GOSCaV7200});
            this.t68CjgX4mU.Location = new Point(0, 678);
            this.t68CjgX4mU.Name = "t68CjgX4mU";
            this.t68CjgX4mU.Size = new Size(1000, 22);
            this.t68CjgX4mU.TabIndex = 3;
            this.iDNCA2kUHc.Name = "iDNCA2kUHc";
            this.iDNCA2kUHc.Size = new Size(200, 16);
            this.GOSCaV7200.Name = "GOSCaV7200";
            this.GOSCaV7200.Size = new Size(0, 17);
            // 
            // capCM2XuVn
            // 
            this.capCM2XuVn.Dock = DockStyle.Fill;
            this.capCM2XuVn.Location = new Point(0, 49);
            this.capCM2XuVn.Name = "capCM2XuVn";
            this.capCM2XuVn.Panel1.Controls.Add(this.p64CnlTYWZ);
            this.capCM2XuVn.Panel1.Controls.Add(this.t8pCvBJNh3);
            this.capCM2XuVn.Panel1.Controls.Add(this.label1);
            this.capCM2XuVn.Panel2.Controls.Add(this.esJCcM2sUu);
            this.capCM2XuVn.Size = new Size(1000, 629);
            this.capCM2XuVn.SplitterDistance = 280;
            this.capCM2XuVn.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Top;
            this.label1.Name = "label1";
            this.label1.Size = new Size(280, 20);
            this.label1.Text = "Folders";
            // 
            // t8pCvBJNh3
            // 
            this.t8pCvBJNh3.CheckBoxes = true;
            this.t8pCvBJNh3.ContextMenuStrip = this.contextMenuStrip1;
            this.t8pCvBJNh3.Dock = DockStyle.Fill;
            this.t8pCvBJNh3.HideSelection = false;
            this.t8pCvBJNh3.Name = "t8pCvBJNh3";
            this.t8pCvBJNh3.PathSeparator = Path.DirectorySeparatorChar.ToString();
            this.t8pCvBJNh3.TabIndex = 0;
            this.t8pCvBJNh3.AfterCheck += new TreeViewEventHandler(this.FolderTree_AfterCheck);
            this.t8pCvBJNh3.AfterSelect += new TreeViewEventHandler(this.TreeVIEW_AfterDoubleClick);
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
            // p64CnlTYWZ
            // 
            this.p64CnlTYWZ.Anchor = AnchorStyles.None;
            this.p64CnlTYWZ.Controls.Add(this.NQ6CFmSqp1);
            this.p64CnlTYWZ.Location = new Point(110, 280);
            this.p64CnlTYWZ.Name = "p64CnlTYWZ";
            this.p64CnlTYWZ.Size = new Size(60, 60);
            this.p64CnlTYWZ.Visible = false;
            // 
            // NQ6CFmSqp1
            // 
            this.NQ6CFmSqp1.Active = false;
            this.NQ6CFmSqp1.BackColor = Color.Transparent;
            this.NQ6CFmSqp1.Color = Color.DarkGray;
            this.NQ6CFmSqp1.Dock = DockStyle.Fill;
            this.NQ6CFmSqp1.Name = "NQ6CFmSqp1";
            this.NQ6CFmSqp1.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.NQ6CFmSqp1.RotationSpeed = 80;
            // 
            // esJCcM2sUu
            // 
            this.esJCcM2sUu.Dock = DockStyle.Fill;
            this.esJCcM2sUu.Name = "esJCcM2sUu";
            this.esJCcM2sUu.Orientation = Orientation.Horizontal;
            this.esJCcM2sUu.Panel1.Controls.Add(this.l5oCLWfrW9);
            this.esJCcM2sUu.Panel1.Controls.Add(this.fYdCp9nHoT);
            this.esJCcM2sUu.Panel2.Controls.Add(this.panel3);
            this.esJCcM2sUu.Panel2.Controls.Add(this.panel2);
            this.esJCcM2sUu.Panel2.Controls.Add(this.panel1);
            this.esJCcM2sUu.Size = new Size(716, 629);
            this.esJCcM2sUu.SplitterDistance = 250;
            // 
            // fYdCp9nHoT
            // 
            this.fYdCp9nHoT.Dock = DockStyle.Top;
            this.fYdCp9nHoT.Name = "fYdCp9nHoT";
            this.fYdCp9nHoT.Size = new Size(716, 20);
            this.fYdCp9nHoT.Text = "Total Messages: 0 Message(s)";
            // 
            // l5oCLWfrW9
            // 
            this.l5oCLWfrW9.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderIsAttachment,
            this.olvColumn1,
            this.olvColumn4,
            this.olvColumn5,
            this.olvColumn6,
            this.columnHeader_Icon});
            this.l5oCLWfrW9.Dock = DockStyle.Fill;
            this.l5oCLWfrW9.FullRowSelect = true;
            this.l5oCLWfrW9.HideSelection = false;
            this.l5oCLWfrW9.MultiSelect = false;
            this.l5oCLWfrW9.Name = "l5oCLWfrW9";
            this.l5oCLWfrW9.SmallImageList = this.imageList2;
            this.l5oCLWfrW9.View = View.Details;
            this.l5oCLWfrW9.SelectedIndexChanged += new EventHandler(this.MessageSelect);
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
            this.panel1.Controls.Add(this.lqnCBWLGS2);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.f23CP5Q7cN);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.Or8CfLpnC6);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.xPNCZCV9li);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.SDZCtLfXWX);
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
            this.lqnCBWLGS2.Location = new Point(70, 4);
            this.lqnCBWLGS2.Name = "lqnCBWLGS2";
            this.lqnCBWLGS2.Size = new Size(560, 18);
            this.label4.Location = new Point(6, 22);
            this.label4.Size = new Size(60, 18);
            this.label4.Text = "Subject:";
            this.f23CP5Q7cN.Location = new Point(70, 22);
            this.f23CP5Q7cN.Name = "f23CP5Q7cN";
            this.f23CP5Q7cN.Size = new Size(560, 18);
            this.label6.Location = new Point(6, 40);
            this.label6.Size = new Size(60, 18);
            this.label6.Text = "Date:";
            this.Or8CfLpnC6.Location = new Point(70, 40);
            this.Or8CfLpnC6.Name = "Or8CfLpnC6";
            this.Or8CfLpnC6.Size = new Size(560, 18);
            this.label8.Location = new Point(6, 58);
            this.label8.Size = new Size(60, 18);
            this.label8.Text = "To:";
            this.xPNCZCV9li.Location = new Point(70, 58);
            this.xPNCZCV9li.Name = "xPNCZCV9li";
            this.xPNCZCV9li.Size = new Size(560, 18);
            this.label10.Location = new Point(6, 76);
            this.label10.Size = new Size(60, 18);
            this.label10.Text = "Cc:";
            this.SDZCtLfXWX.Location = new Point(70, 76);
            this.SDZCtLfXWX.Name = "SDZCtLfXWX";
            this.SDZCtLfXWX.Size = new Size(560, 18);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.eEJCqGC0Dh);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(716, 60);
            this.eEJCqGC0Dh.Dock = DockStyle.Fill;
            this.eEJCqGC0Dh.Name = "eEJCqGC0Dh";
            this.eEJCqGC0Dh.View = View.List;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pjcC4Z7YIi);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Name = "panel3";
            this.pjcC4Z7YIi.Dock = DockStyle.Fill;
            this.pjcC4Z7YIi.Name = "pjcC4Z7YIi";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.capCM2XuVn);
            this.Controls.Add(this.t68CjgX4mU);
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
            this.t68CjgX4mU.ResumeLayout(false);
            this.t68CjgX4mU.PerformLayout();
            this.capCM2XuVn.Panel1.ResumeLayout(false);
            this.capCM2XuVn.Panel2.ResumeLayout(false);
            this.capCM2XuVn.ResumeLayout(false);
            this.esJCcM2sUu.Panel1.ResumeLayout(false);
            this.esJCcM2sUu.Panel2.ResumeLayout(false);
            this.esJCcM2sUu.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.p64CnlTYWZ.ResumeLayout(false);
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
