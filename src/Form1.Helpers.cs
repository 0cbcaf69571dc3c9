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
            t8pCvBJNh3.ImageList = imageList1;
        }

        private static void Form1_FormClosed(object e, FormClosedEventArgs i)
        {
        }

        private void FinishFileTransfer()
        {
            iDNCA2kUHc.Value = 0;
            t8pCvBJNh3.ExpandAll();
            GOSCaV7200.Visible = false;
        }

        private void LoadFolderTreeWithLoader()
        {
            Thread.Sleep(1500);
            p64CnlTYWZ.Visible = true;
            NQ6CFmSqp1.Active = true;
            SetupTree();
            t8pCvBJNh3.ExpandAll();
            p64CnlTYWZ.Visible = false;
            NQ6CFmSqp1.Active = false;
        }

        private void ResetProgress()
        {
            iDNCA2kUHc.Value = 0;
        }

        private void BeginTreeUpdate()
        {
            t8pCvBJNh3.BeginUpdate();
        }

        private void EndTreeUpdate()
        {
            t8pCvBJNh3.EndUpdate();
        }

        private void HideLoader()
        {
            p64CnlTYWZ.Visible = false;
            NQ6CFmSqp1.Active = false;
            t8pCvBJNh3.Enabled = true;
            GOSCaV7200.Visible = false;
            iDNCA2kUHc.Value = 0;
        }

        private void ShowLoader()
        {
            t8pCvBJNh3.Enabled = false;
            GOSCaV7200.Visible = true;
        }

        private void FinishFolderLoad()
        {
            iDNCA2kUHc.Value = 0;
            t8pCvBJNh3.ExpandAll();
            GOSCaV7200.Visible = false;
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
