/*
 * Holds state for folders shown in a Windows Forms TreeView. folder_tree_node ties a tree node to
 * its path, name, type and loaded messages, while clsFolderList pairs an Aspose PST FolderInfo
 * with its tree node, full path, messages and a count. Both classes keep messages twice, as Mime
 * objects and as clsMessageHeader summaries, with nothing linking the two lists. Each property
 * only stores and returns its field.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using LumiSoft.Net.Mime;

namespace ValleTro
{
    public class folder_tree_node
    {
        private string _treePath;
        private string _rootPath;
        private string _folder_name;
        private TreeNode _currentNode;
        private string _type;
        /// <summary>
        /// The class never creates either list, so calling MessageList.Add or MessageHeaderList.Add
        /// before a setter assigns a list throws NullReferenceException.
        /// </summary>
        private List<Mime> _messageList;
        private List<clsMessageHeader> _messageHeaderList;

        public string TreePath
        {
            get { return _treePath; }
            set { _treePath = value; }
        }

        public string rootPath
        {
            get { return _rootPath; }
            set { _rootPath = value; }
        }

        public string folder_name
        {
            get { return _folder_name; }
            set { _folder_name = value; }
        }

        public TreeNode currentNode
        {
            get { return _currentNode; }
            set { _currentNode = value; }
        }

        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        public List<Mime> MessageList
        {
            get { return _messageList; }
            set { _messageList = value; }
        }

        public List<clsMessageHeader> MessageHeaderList
        {
            get { return _messageHeaderList; }
            set { _messageHeaderList = value; }
        }
    }

    public class clsFolderList
    {
        /// <summary>
        /// This is the PST FolderInfo that the entry stands for, and TreeNode holds the UI node
        /// paired with it. Both start null until assigned.
        /// </summary>
        private FolderInfo _folderInfo;
        private TreeNode _treenode;
        private string _fullPath;
        private List<Mime> _messageList;
        private List<clsMessageHeader> _messageHeaderList;
        /// <summary>
        /// This count is set separately from MessageList, so it is not recomputed when that list
        /// changes and can differ from MessageList.Count.
        /// </summary>
        private int _messageCount;

        public FolderInfo folderInfo
        {
            get { return _folderInfo; }
            set { _folderInfo = value; }
        }

        public TreeNode TreeNode
        {
            get { return _treenode; }
            set { _treenode = value; }
        }

        public string FullPath
        {
            get { return _fullPath; }
            set { _fullPath = value; }
        }

        public List<Mime> MessageList
        {
            get { return _messageList; }
            set { _messageList = value; }
        }

        public List<clsMessageHeader> MessageHeaderList
        {
            get { return _messageHeaderList; }
            set { _messageHeaderList = value; }
        }

        public int messageCount
        {
            get { return _messageCount; }
            set { _messageCount = value; }
        }
    }
}
