using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Paravit;
namespace ValleTro
{
    public partial class Form1 : Form
    {
        private void FolderTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            t8pCvBJNh3.Invoke(new MethodInvoker(BeginTreeUpdate));
            if (e.Node.Checked)
                SetTreeChildState(e.Node, true);
            else
                SetTreeChildState(e.Node, false);
            t8pCvBJNh3.Invoke(new MethodInvoker(EndTreeUpdate));
        }

        private void FolderWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            TreeNode node = null;
            MethodInvoker lbltriggerChecked = delegate
            {
                this.fYdCp9nHoT.Text = ("Loading..");
                this.fYdCp9nHoT.Refresh();
                this.p64CnlTYWZ.Visible = true;
                this.NQ6CFmSqp1.Active = true;
                this.t8pCvBJNh3.Enabled = false;
                node = this.t8pCvBJNh3.SelectedNode;
                this.l5oCLWfrW9.ClearObjects();
            };

            if (this.t8pCvBJNh3.InvokeRequired)
            {
                this.t8pCvBJNh3.Invoke(lbltriggerChecked);
            }
            else
            {
                this.fYdCp9nHoT.Text = ("Loading..");
                this.fYdCp9nHoT.Refresh();
                this.p64CnlTYWZ.Visible = true;
                this.NQ6CFmSqp1.Active = true;
                this.t8pCvBJNh3.Enabled = false;
                node = this.t8pCvBJNh3.SelectedNode;
                this.l5oCLWfrW9.ClearObjects();
            }
            uZJWE9fae2 = null;
            REFW2W7Lm0 = "";
            string nodePath = node.FullPath;
            foreach (folder_tree_node item in FolderTreeList)
            {
                if (item.currentNode == node)
                {
                    uZJWE9fae2 = item;
                    break;
                }
            }
            getDir(uZJWE9fae2);

            if (this.t8pCvBJNh3.InvokeRequired)
            {
                this.t8pCvBJNh3.Invoke(new MethodInvoker(HideLoader));
            }
            else
            {
                this.p64CnlTYWZ.Visible = false;
                this.NQ6CFmSqp1.Active = false;
                this.t8pCvBJNh3.Enabled = true;
            }
        }
    }
}
