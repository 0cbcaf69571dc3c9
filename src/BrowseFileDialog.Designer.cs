using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValleTro
{
    partial class BrowseFileDialog
    {
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.Label label1;
        private global::System.Windows.Forms.TextBox tbFolderLocation;
        private global::System.Windows.Forms.Button btnFileBrowse;
        private global::System.Windows.Forms.Button btnFSFolderBrowse;
        private global::System.Windows.Forms.Label label2;
        private global::System.Windows.Forms.TextBox tbTempLocation;
        private global::System.Windows.Forms.Button btnTempFolder;
        private global::System.Windows.Forms.Button btnDone;
        private global::System.Windows.Forms.Button btnCancel;
        private global::System.Windows.Forms.Label label3;
        private global::System.Windows.Forms.RadioButton rbFileSelection;
        private global::System.Windows.Forms.RadioButton rbFolderSelection;
        private global::System.Windows.Forms.Label lblFilesSelected;
        private global::System.Windows.Forms.CheckBox ckSubFolders;
        private global::System.Windows.Forms.PictureBox pictureBox1;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseFileDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.tbFolderLocation = new System.Windows.Forms.TextBox();
            this.btnFileBrowse = new System.Windows.Forms.Button();
            this.btnFSFolderBrowse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbTempLocation = new System.Windows.Forms.TextBox();
            this.btnTempFolder = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.rbFileSelection = new System.Windows.Forms.RadioButton();
            this.rbFolderSelection = new System.Windows.Forms.RadioButton();
            this.lblFilesSelected = new System.Windows.Forms.Label();
            this.ckSubFolders = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(30, 106);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "EML File(s) Location";
            // 
            // tbFolderLocation
            // 
            this.tbFolderLocation.Enabled = false;
            this.tbFolderLocation.Location = new System.Drawing.Point(33, 124);
            this.tbFolderLocation.Multiline = true;
            this.tbFolderLocation.Name = "tbFolderLocation";
            this.tbFolderLocation.Size = new System.Drawing.Size(376, 27);
            this.tbFolderLocation.TabIndex = 3;
            // 
            // btnFileBrowse
            // 
            this.btnFileBrowse.Location = new System.Drawing.Point(508, 124);
            this.btnFileBrowse.Name = "btnFileBrowse";
            this.btnFileBrowse.Size = new System.Drawing.Size(105, 28);
            this.btnFileBrowse.TabIndex = 4;
            this.btnFileBrowse.Text = "Add Files";
            this.btnFileBrowse.UseVisualStyleBackColor = true;
            this.btnFileBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            // 
            // btnFSFolderBrowse
            // 
            this.btnFSFolderBrowse.Location = new System.Drawing.Point(415, 124);
            this.btnFSFolderBrowse.Name = "btnFSFolderBrowse";
            this.btnFSFolderBrowse.Size = new System.Drawing.Size(87, 28);
            this.btnFSFolderBrowse.TabIndex = 5;
            this.btnFSFolderBrowse.Text = "Folder Browse";
            this.btnFSFolderBrowse.UseVisualStyleBackColor = true;
            this.btnFSFolderBrowse.Click += new System.EventHandler(this.btnFSFolderBrowse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(30, 174);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Temporary File(s) Location";
            // 
            // tbTempLocation
            // 
            this.tbTempLocation.Enabled = false;
            this.tbTempLocation.Location = new System.Drawing.Point(33, 190);
            this.tbTempLocation.Multiline = true;
            this.tbTempLocation.Name = "tbTempLocation";
            this.tbTempLocation.Size = new System.Drawing.Size(376, 27);
            this.tbTempLocation.TabIndex = 7;
            // 
            // btnTempFolder
            // 
            this.btnTempFolder.Location = new System.Drawing.Point(415, 188);
            this.btnTempFolder.Name = "btnTempFolder";
            this.btnTempFolder.Size = new System.Drawing.Size(105, 30);
            this.btnTempFolder.TabIndex = 8;
            this.btnTempFolder.Text = "Browse / Create";
            this.btnTempFolder.UseVisualStyleBackColor = true;
            this.btnTempFolder.Click += new System.EventHandler(this.btnTempFolder_Click);
            // 
            // btnDone
            // 
            this.btnDone.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDone.Location = new System.Drawing.Point(218, 230);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(124, 32);
            this.btnDone.TabIndex = 9;
            this.btnDone.Text = "Okay.....";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(348, 230);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btbCancel_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(30, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Selection Type";
            // 
            // rbFileSelection
            // 
            this.rbFileSelection.AutoSize = true;
            this.rbFileSelection.BackColor = System.Drawing.Color.Transparent;
            this.rbFileSelection.Location = new System.Drawing.Point(380, 81);
            this.rbFileSelection.Name = "rbFileSelection";
            this.rbFileSelection.Size = new System.Drawing.Size(88, 17);
            this.rbFileSelection.TabIndex = 12;
            this.rbFileSelection.Text = "File Selection";
            this.rbFileSelection.UseVisualStyleBackColor = false;
            this.rbFileSelection.CheckedChanged += new System.EventHandler(this.btnNone_Click);
            // 
            // rbFolderSelection
            // 
            this.rbFolderSelection.AutoSize = true;
            this.rbFolderSelection.BackColor = System.Drawing.Color.Transparent;
            this.rbFolderSelection.Checked = true;
            this.rbFolderSelection.Location = new System.Drawing.Point(168, 81);
            this.rbFolderSelection.Name = "rbFolderSelection";
            this.rbFolderSelection.Size = new System.Drawing.Size(101, 17);
            this.rbFolderSelection.TabIndex = 13;
            this.rbFolderSelection.TabStop = true;
            this.rbFolderSelection.Text = "Folder Selection";
            this.rbFolderSelection.UseVisualStyleBackColor = false;
            this.rbFolderSelection.CheckedChanged += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // lblFilesSelected
            // 
            this.lblFilesSelected.AutoSize = true;
            this.lblFilesSelected.Location = new System.Drawing.Point(39, 240);
            this.lblFilesSelected.Name = "lblFilesSelected";
            this.lblFilesSelected.Size = new System.Drawing.Size(0, 13);
            this.lblFilesSelected.TabIndex = 14;
            // 
            // ckSubFolders
            // 
            this.ckSubFolders.AutoSize = true;
            this.ckSubFolders.BackColor = System.Drawing.Color.Transparent;
            this.ckSubFolders.Checked = true;
            this.ckSubFolders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckSubFolders.Location = new System.Drawing.Point(33, 154);
            this.ckSubFolders.Name = "ckSubFolders";
            this.ckSubFolders.Size = new System.Drawing.Size(176, 17);
            this.ckSubFolders.TabIndex = 15;
            this.ckSubFolders.Text = "Include Sub-Folders For File Scan";
            this.ckSubFolders.UseVisualStyleBackColor = false;
            this.ckSubFolders.CheckedChanged += new System.EventHandler(this.ckSubFolders_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(628, 70);
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            // 
            // BrowseFileDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(625, 268);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ckSubFolders);
            this.Controls.Add(this.lblFilesSelected);
            this.Controls.Add(this.rbFolderSelection);
            this.Controls.Add(this.rbFileSelection);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnTempFolder);
            this.Controls.Add(this.tbTempLocation);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnFSFolderBrowse);
            this.Controls.Add(this.btnFileBrowse);
            this.Controls.Add(this.tbFolderLocation);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrowseFileDialog";
            this.Text = "Select EML File(s)";
            this.Load += new System.EventHandler(this.BrowseFileDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
