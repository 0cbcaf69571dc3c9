/*
 * Handles two folder-tree events. A checkbox change passes the node's new checked state to
 * SetTreeChildState, between BeginTreeUpdate and EndTreeUpdate. A BackgroundWorker job shows the
 * loading panel, locks the tree, finds the folder_tree_node for the selected node and loads it
 * with getDir, then hides the panel.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using LumiSoft.Net;
namespace ValleTro
{
    public partial class Form1 : Form
    {
        private void FolderTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Invoke runs BeginTreeUpdate and EndTreeUpdate directly when the event is raised on
            // the UI thread.
            treeViewFolder.Invoke(new MethodInvoker(BeginTreeUpdate));
            if (e.Node.Checked)
                SetTreeChildState(e.Node, true);
            else
                SetTreeChildState(e.Node, false);
            treeViewFolder.Invoke(new MethodInvoker(EndTreeUpdate));
        }

        private void FolderWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            TreeNode node = null;
            // node is assigned inside the delegate. Invoke waits for it to finish, so node is set
            // before it is read below. Disabling the tree keeps the selection from changing while
            // the folder loads.
            MethodInvoker beginLoading = delegate
            {
                this.label12.Text = "Loading..";
                this.label12.Refresh();
                this.panelLoader.Visible = true;
                this.loadingCircle1.Active = true;
                this.treeViewFolder.Enabled = false;
                node = this.treeViewFolder.SelectedNode;
                this.dataListView_messages.ClearObjects();
            };

            if (this.treeViewFolder.InvokeRequired)
            {
                this.treeViewFolder.Invoke(beginLoading);
            }
            else
            {
                this.label12.Text = "Loading..";
                this.label12.Refresh();
                this.panelLoader.Visible = true;
                this.loadingCircle1.Active = true;
                this.treeViewFolder.Enabled = false;
                node = this.treeViewFolder.SelectedNode;
                this.dataListView_messages.ClearObjects();
            }
            selectedFolderNode = null;
            textValue4 = "";
            string nodePath = node.FullPath;
            // Entries are matched by TreeNode reference. If none matches, selectedFolderNode stays
            // null and getDir is called with null.
            foreach (folder_tree_node item in FolderTreeList)
            {
                if (item.currentNode == node)
                {
                    selectedFolderNode = item;
                    break;
                }
            }
            getDir(selectedFolderNode);

            if (this.treeViewFolder.InvokeRequired)
            {
                this.treeViewFolder.Invoke(new MethodInvoker(HideLoader));
            }
            else
            {
                this.panelLoader.Visible = false;
                this.loadingCircle1.Active = false;
                this.treeViewFolder.Enabled = true;
            }
        }
    }
}
