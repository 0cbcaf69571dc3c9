/*
 * Collects input settings for a later conversion step: either a source folder with an optional
 * subfolder flag, or a hand-picked list of EML files, plus a temporary folder. The caller may
 * preset the public properties before showing the form; the load handler fills in defaults and
 * mirrors them into the controls. The click handlers keep those properties in step with the user's
 * choices, so the caller reads them back after the form closes with OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ValleTro
{
    public partial class BrowseFileDialog : Form
    {

        #region Properties
        public string fsFolderLocation { get; set; }

        public string tempLocation { get; set; }

        public List<string> EMLFileList { get; set; }
        
        public string selection_mode { get; set; }

        public bool subFolder { get; set; }
        #endregion
        /// <summary>
        /// To initialize BrowseFileDialog class
        /// </summary>
        public BrowseFileDialog()
        {
            InitializeComponent();         
        }
        #region Events on form load,button click

        private void BrowseFileDialog_Load(object sender, EventArgs e)
        {
            // Load always starts with folder browsing enabled and file browsing disabled, whatever
            // mode the caller passed in; only the mode handlers below switch the buttons.
            btnFileBrowse.Enabled = false;
            btnFSFolderBrowse.Enabled = true;
            tbFolderLocation.Text = fsFolderLocation;

            {
                // A null or empty mode falls back to folder selection. Any other unrecognised
                // string selects the file radio button.
                if (String.IsNullOrEmpty(selection_mode))
                {
                    selection_mode = "Forensic System";
                }
                if (selection_mode == "Forensic System")
                {
                    rbFolderSelection.Checked = true;
                }
                else
                {
                    rbFileSelection.Checked = true;
                }

                // Reset on every load, so a false value set by the caller does not survive; only
                // the checkbox handler can clear it.
                subFolder = true;
                if (String.IsNullOrEmpty(tempLocation))
                {
                    tempLocation = Path.GetTempPath();
                }
                tbTempLocation.Text = tempLocation;
                // The list must exist before file browsing adds to it. A preset list is kept, and
                // its count is shown.
                if (EMLFileList == null)
                {
                    EMLFileList = new List<string>();
                }
                else
                {
                    lblFilesSelected.Text = "EML Files Selected : " + EMLFileList.Count.ToString();
                }
            }
        }

        private void btbCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Works from the radio state, not from which button was pressed, so this handler and
            // the next give the same result for the same radio state.
            if (rbFolderSelection.Checked == true)
            {
                btnFileBrowse.Enabled = false;
                btnFSFolderBrowse.Enabled = true;
                ckSubFolders.Enabled = true;
                selection_mode = "Forensic System";
            }
            else
            {
                btnFileBrowse.Enabled = true;
                btnFSFolderBrowse.Enabled = false;
                selection_mode = "File System";
                ckSubFolders.Enabled = false;
            }
        }

        private void btnNone_Click(object sender, EventArgs e)
        {
            if (rbFileSelection.Checked == true)
            {
                btnFileBrowse.Enabled = true;
                btnFSFolderBrowse.Enabled = false;
                selection_mode = "File System";
                ckSubFolders.Enabled = false;
            }
            else
            {
                btnFileBrowse.Enabled = false;
                btnFSFolderBrowse.Enabled = true;
                selection_mode = "Forensic System";
                ckSubFolders.Enabled = true;
            }
        }

        private void btnFSFolderBrowse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            DialogResult result = fbd.ShowDialog();
            if (result == DialogResult.OK)
            {
                fsFolderLocation = fbd.SelectedPath;
                tbFolderLocation.Text = fsFolderLocation;
            }
        }

        private void btnTempFolder_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            DialogResult result = fbd.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                tempLocation = fbd.SelectedPath;
                tbTempLocation.Text = tempLocation;
            }
        }

        private void btnFileBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "EML Files(*.EML)|*.EML";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            ofd.Multiselect = true;
            ofd.Title = "Select Eml File to Convert";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                foreach (string selectedEMLFile in ofd.FileNames)
                {
                    // Duplicates stay out of the list, but every picked name is still appended to
                    // the text box. Picking a.eml twice leaves one entry and shows "a.eml;a.eml;".
                    if (!CheckEmlFileExist(selectedEMLFile))
                    {
                        EMLFileList.Add(selectedEMLFile);
                    }
                    // Names are appended after whatever text is already there, including an
                    // earlier folder path.
                    tbFolderLocation.Text = tbFolderLocation.Text + Path.GetFileName(selectedEMLFile) + ";";
                }
            }
            // Runs even when the picker is cancelled, so the label always shows the current list
            // size.
            lblFilesSelected.Text = "EML Files Selected : " + EMLFileList.Count.ToString();
        }

        /// <summary>
        /// Linear scan with exact, case-sensitive comparison, so "A.EML" and "a.eml" count as
        /// different files.
        /// </summary>
        private bool CheckEmlFileExist(string e)
        {
            bool status = false;
            foreach (string s in EMLFileList)
            {
                if (s == e)
                {
                    status = true;
                    break;
                }
            }
            return status;
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // For a form shown with ShowDialog, setting DialogResult closes it, and the caller
            // then sees OK. Cancel uses Close, which returns Cancel instead.
            this.DialogResult = DialogResult.OK;
        }

        private void ckSubFolders_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the flag equal to the checkbox state after load has reset it to true.
            if (ckSubFolders.Checked == true)
            {
                subFolder = true;
            }
            else
            {
                subFolder = false;
            }
        }
        #endregion
    }
}
