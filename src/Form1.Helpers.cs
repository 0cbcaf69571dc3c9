using Microsoft.Exchange.WebServices.Data;
using System;
using System.Management;
using System.Threading;
using System.Windows.Forms;

using System.Net.Mail;
using MRG.Controls.UI;

using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;

namespace ValleTro
{
    public partial class Form1 : Form
    {
        private void ApplyLicenseTitle()
        {
            if (software_activation())
            {
                try
                {
                    PdName = pd.pd_title;
                    actDays = "LICENSED_DAYS";
                    this.Text = PdName + " (LICENSED VERSION ) - Version " + pd.pd_version;

                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, pd.pd_title);
                }

            }
            else
            {
                try
                {
                    actDays = "950";
                    PdName = pd.pd_title;
                    this.Text = PdName + " (Unregistered Version ) - Version " + pd.pd_version;
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, pd.pd_title);
                }
            }

        }

        private void AssignTreeImageList()
        {
            treeViewFolder.ImageList = imageList1;
        }

        private static void Form1_FormClosed(object e, FormClosedEventArgs i)
        {
        }

        private void FinishFileTransfer()
        {
            progressBar1.Value = 0;
            treeViewFolder.ExpandAll();
            lblNoOfMessages.Visible = false;
        }

        private void LoadFolderTreeWithLoader()
        {
            Thread.Sleep(1500);
            panelLoader.Visible = true;
            loadingCircle1.Active = true;
            SetupTree();
            treeViewFolder.ExpandAll();
            panelLoader.Visible = false;
            loadingCircle1.Active = false;
        }

        private void ResetProgress()
        {
            progressBar1.Value = 0;
        }

        private void BeginTreeUpdate()
        {
            treeViewFolder.BeginUpdate();
        }

        private void EndTreeUpdate()
        {
            treeViewFolder.EndUpdate();
        }

        private void HideLoader()
        {
            panelLoader.Visible = false;
            loadingCircle1.Active = false;
            treeViewFolder.Enabled = true;
            lblNoOfMessages.Visible = false;
            progressBar1.Value = 0;
        }

        private void ShowLoader()
        {
            treeViewFolder.Enabled = false;
            lblNoOfMessages.Visible = true;
        }

        private void FinishFolderLoad()
        {
            progressBar1.Value = 0;
            treeViewFolder.ExpandAll();
            lblNoOfMessages.Visible = false;
        }

        private static void Form1_FormClosed_1(object e, FormClosedEventArgs i)
        {
        }

        private static void Form1_FormClosed_2(object e, FormClosedEventArgs i)
        {
        }

        static Form1()
        {
            PdName = "EseFileReader";
        }
    }
}
