/*
 * Builds the folder tree in treeViewFolder from one of two sources: a disk directory, where files
 * are listed only if a line starts with "From ", or the folders of a PST file opened with
 * Aspose.Email. Each node added is also recorded in a side list: FolderTreeList for disk entries
 * and folderInfos for PST folders. Disk loading runs through LoadFolderTreeData and SetupTree into
 * PopulateTreeViewFolder, then recurses with PopulateTreeView. PST loading recurses through
 * LoadPSTFolders and AddSubFolders. Most tree edits go through Invoke when called off the UI
 * thread. The Aspose license is rebuilt from an embedded string with the AES helpers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Aspose.Email;
using System.Management;
using System.Security.Cryptography;

using MRG.Controls.UI;


namespace ValleTro
{
    public partial class Form1 : Form
    {
        #region "Encrypt"

        /// <summary>
        /// Encrypts the UTF-16 bytes of PlainText with AES and returns the result as Base64. The
        /// key and IV come from a fixed password and salt, so AESKeyDecryption can reverse it only
        /// while both methods keep identical values.
        /// </summary>
        private static string AESKeyEncryption(string PlainText)
        {
            // Must match the password in AESKeyDecryption byte for byte, or decryption fails.
            string pass = "<encryption-password>";

            // Encoding.Unicode is UTF-16 little-endian, so "ab" becomes 4 bytes. The decryptor
            // must decode with the same encoding.
            byte[] text = System.Text.Encoding.Unicode.GetBytes(PlainText);
            // Aes.Create defaults to CBC mode with PKCS7 padding, so the ciphertext length rounds
            // up to a multiple of 16. For example, 4 plaintext bytes become 16 ciphertext bytes.
            using (Aes encryptor = Aes.Create())
            {
                //32 bytes (256 bits) for the key param (input:Password , salt:Saltkey)
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(pass, Encoding.ASCII.GetBytes("<salt-placeholder>"));
                // Key and IV are read one after the other from the same PBKDF2 stream. The first
                // 32 bytes form the key and the next 16 form the IV, so the order of these two
                // calls matters.
                encryptor.Key = pdb.GetBytes(32);
                //16 bytes (128 bits) for the IV (initialization vector):
                encryptor.IV = pdb.GetBytes(16);
                // The ciphertext collects in this memory buffer.
                using (MemoryStream ms = new MemoryStream())
                {
                    // In write mode, the CryptoStream encrypts whatever is written into it and
                    // passes the result on to ms.
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        // The whole plaintext is written in one call.
                        cs.Write(text, 0, text.Length);
                        // Closing flushes the final padded block into ms. Reading ms before this
                        // would lose the last block.
                        cs.Close();
                    }
                    // MemoryStream.ToArray still works after the CryptoStream has closed the
                    // underlying stream.
                    PlainText = Convert.ToBase64String(ms.ToArray());
                }
            }
            // The parameter is reused to hold the Base64 result.
            return PlainText;
        }


        //Decrypt Input send by Encrypted Function
        private static string AESKeyDecryption(string CipherText)
        {
            // Must equal the password in AESKeyEncryption.
            string pass = "<encryption-password>";

            // Base64 text that has passed through form or URL decoding can have '+' turned into
            // spaces. This restores them before decoding; Base64 itself never contains spaces.
            CipherText = CipherText.Replace(" ", "+");
            // Throws FormatException if the text is not valid Base64.
            byte[] cipherBytes = Convert.FromBase64String(CipherText);
            // Repeats the encryptor's setup so both sides get the same key and IV.
            using (Aes encryptor = Aes.Create())
            {
                // Same salt and the default iteration count as encryption, so the derived bytes
                // are identical.
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(pass, Encoding.ASCII.GetBytes("<salt-placeholder>"));
                // The first 32 derived bytes are the key.
                encryptor.Key = pdb.GetBytes(32);
                // The next 16 bytes are the IV, read in the same order as in encryption.
                encryptor.IV = pdb.GetBytes(16);
                // Collects the decrypted bytes.
                using (MemoryStream ms = new MemoryStream())
                {
                    // Decryption also uses write mode: ciphertext goes in and plaintext lands in
                    // ms.
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        // With a wrong key or damaged data, the padding check fails on close and
                        // throws a CryptographicException.
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        // Closing strips the PKCS7 padding and writes the last plaintext block.
                        cs.Close();
                    }
                    // Decodes as UTF-16 to match the encoding used in AESKeyEncryption.
                    CipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            // Returns the plaintext.
            return CipherText;
        }
        #endregion

        /// <summary>
        /// Recursively sets Checked on every descendant of node, depth first. A leaf returns false
        /// at once. Every other path also ends in return false, so the loop never exits early and
        /// the whole subtree is visited.
        /// </summary>
        private bool SetTreeChildState(TreeNode node, bool vBool)
        {
            // A node with no children has nothing to set.
            if (node.Nodes.Count == 0)
            {
                // A leaf has nothing to change.
                return false;

            }
            else
            {
                // Each child is set before its own children are visited.
                foreach (TreeNode child in node.Nodes)
                {
                    // Assigned to every child regardless of its current state.
                    child.Checked = vBool;

                    // The recursive call covers the child's subtree.
                    if (SetTreeChildState(child, vBool))
                        return true;
                }
                // Reached after all children have been handled.
                return false;
            }
        }

        #region "CheckPSTConfig"

        /// <summary>
        /// Builds the tree, prepares the icon lists and license, then shows the evaluation dialog
        /// modally. Because ShowDialog blocks inside Load, the main form appears only after that
        /// dialog closes.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Load runs on the UI thread, so Invoke runs the delegate at once. SetupTree then does
            // nothing while fsFolderLocation is empty.
            treeViewFolder.Invoke((MethodInvoker)delegate { LoadFolderTreeData(sender, null); });

            // Any failure while setting up the icon lists is swallowed, leaving the list view
            // without images.
            try
            {
                // ColorDepth is set on both lists before ImageSize.
                imageGroup.ColorDepth = ColorDepth.Depth32Bit;
                imageListIcons.ColorDepth = ColorDepth.Depth32Bit;
                imageGroup.ImageSize = new Size(16, 16);
                imageListIcons.ImageSize = new Size(16, 16);
                // _iconListManager is given both image lists.
                _iconListManager = new IconListManager(imageGroup, imageListIcons);
                // imageGroup provides the small icons and imageListIcons the large ones.
                listView1.SmallImageList = imageGroup;
                listView1.LargeImageList = imageListIcons;
            }
            catch
            {
            }

            // The temp path returned here ends with a separator. btnBrowse_Click later replaces it
            // with the user's chosen location.
            tempPath = Path.GetTempPath();

            // Called after the icon lists are set up.
            GetInit_TreefromDB();

            start_activation();

            // Done before the dialog so the license is in place before any PST is opened.
            SetAsposeLicense();

            // The dialog is owned by this form and receives the pd object.
            EvaluationsDlg __Evaluations = new EvaluationsDlg();
            __Evaluations.Owner = this;
            __Evaluations.pd = pd;

            __Evaluations.StartPosition = FormStartPosition.CenterParent;
            // The handler is attached before ShowDialog so it fires when the dialog closes.
            __Evaluations.FormClosed += new FormClosedEventHandler(Form1_FormClosed_2);
            // Blocks here until the dialog is closed.
            __Evaluations.ShowDialog();
        }
        #endregion

        #region "Window Close"
        /// <summary>
        /// Closes the main form.
        /// </summary>
        private void pic_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region "LoadKMBOXPST"

        /// <summary>
        /// Meant as a DoWork handler: it opens sourcePstPath and adds a root node named after the
        /// path. It then walks the PST's folders recursively, adding one node per folder. Tree
        /// edits are marshalled with Invoke when needed. If the file does not exist, it skips
        /// straight to the finishing step and still reports success.
        /// </summary>
        private void LoadPSTFolders(object sender, DoWorkEventArgs e)
        {
            // Stays null if the file is missing. Only the finishing code runs in that case.
            TreeNode rootNode = null;
            if (File.Exists(sourcePstPath))
            {
                // Placeholder value; each folder overwrites it with GetFolderImageIndex.
                int imageIndex = 10;
                // Called from a worker thread, the node must be created on the thread that owns
                // the tree.
                if (treeViewFolder.InvokeRequired)
                {
                    treeViewFolder.Invoke((MethodInvoker)delegate
                    {
                        // Invoke waits for the delegate, so rootNode is set before it is used
                        // below.
                        rootNode = treeViewFolder.Nodes.Add(sourcePstPath);
                    });
                }
                else
                {
                    rootNode = treeViewFolder.Nodes.Add(sourcePstPath);
                }

                // Failure to open or read the PST is reported and ends the method before the
                // finishing step runs.
                try
                {
                    // Reapplied before each open so Aspose.Email has a license before
                    // PersonalStorage is used.
                    SetAsposeLicense();
                    // The PST is held in the sourcePst field only while this using block runs; it
                    // is disposed when the block ends.
                    using (sourcePst = PersonalStorage.FromFile(sourcePstPath))
                    {
                        // Only direct children of the root folder; AddSubFolders handles deeper
                        // levels.
                        FolderInfoCollection folders = sourcePst.RootFolder.GetSubFolders();
                        // Each top-level folder is handled in its own try, so one bad folder does
                        // not stop its siblings.
                        foreach (FolderInfo folderInfo in folders)
                        {
                            // Catches errors for this one folder.
                            try
                            {
                                // Filled inside addNode.
                                TreeNode tempNode = null;
                                // Read once and used for both the label and the record.
                                int countmessage = folderInfo.ContentCount;

                                // DisplayName is used as both the node key and the node text.
                                MethodInvoker addNode = delegate
                                {
                                    // The icon is chosen from the folder's name and container
                                    // class.
                                    imageIndex = GetFolderImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
                                    // The node key and text are both the display name.
                                    tempNode = rootNode.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
                                    // Empty folders keep a plain name. A folder holding 5 items
                                    // shows its name followed by 5 between the fixed prefix and
                                    // suffix.
                                    if (countmessage != 0)
                                    {
                                        // The count becomes part of the node text and therefore of
                                        // its FullPath.
                                        tempNode.Text = tempNode.Text + "<count-prefix>" + countmessage.ToString() + "<count-suffix>";
                                    }
                                };

                                // Invoke is synchronous, so tempNode is set before the record
                                // below reads it.
                                if (treeViewFolder.InvokeRequired)
                                    treeViewFolder.Invoke(addNode);
                                else
                                    addNode();

                                // Links the PST folder to its tree node and stored path for later
                                // lookup.
                                clsFolderList folder = new clsFolderList();
                                folder.folderInfo = folderInfo;
                                folder.TreeNode = tempNode;
                                // FullPath joins the texts from the root down, using the tree's
                                // separator. It therefore includes the PST path and any count
                                // text.
                                folder.FullPath = tempNode.FullPath;
                                // Stores the same count shown in the label.
                                folder.messageCount = countmessage;
                                // Stored before recursing, so a parent's record precedes its
                                // children's.
                                folderInfos.Add(folder);

                                // Recurses into this folder's children under the new node.
                                AddSubFolders(sourcePst, folderInfo, tempNode);
                            }
                            catch (Exception ex)
                            {
                                // The error is shown and the loop moves on to the next folder.
                                MessageBox.Show(folderInfo.DisplayName + ": " + ex.Message, pd.pd_title);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reports the file-level failure.
                    MessageBox.Show(sourcePstPath + ": " + ex.Message, pd.pd_title);
                    // Returns before the progress reset and expand.
                    return;
                }
            }

            // Resets the progress bar, expands every node and hides the message-count label.
            MethodInvoker finish = delegate
            {
                progressBar1.Value = 0;
                treeViewFolder.ExpandAll();
                lblNoOfMessages.Visible = false;
            };

            // Marshalled the same way as the node additions.
            if (treeViewFolder.InvokeRequired)
                treeViewFolder.Invoke(finish);
            else
                finish();

            // Shown even when the file did not exist and no nodes were added.
            MessageBox.Show("Folder Tree has been loaded successfully.", pd.pd_title);
        }

        /// <summary>
        /// Adds the children of parentFolder under node and recurses into each, recording every
        /// folder in folderInfos. It follows the same per-folder pattern as LoadPSTFolders, so the
        /// recursion depth equals the PST folder nesting.
        /// </summary>
        private void AddSubFolders(PersonalStorage pst, FolderInfo parentFolder, TreeNode node)
        {
            // This outer catch only handles GetSubFolders failing on the parent.
            try
            {
                // Placeholder; each child overwrites it.
                int imageIndex = 10;
                // Reads the parent folder's children.
                FolderInfoCollection folders = parentFolder.GetSubFolders();
                // Each child has its own try so siblings continue after an error.
                foreach (FolderInfo folderInfo in folders)
                {
                    // Catches errors for this child only.
                    try
                    {
                        // Set inside addNode.
                        TreeNode tempNode = null;
                        // Read once per child.
                        int countmessage = folderInfo.ContentCount;

                        // Runs on the UI thread when marshalled.
                        MethodInvoker addNode = delegate
                        {
                            // Icon chosen from name and container class.
                            imageIndex = GetFolderImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
                            // Added under the node passed in, so the tree mirrors the PST
                            // hierarchy.
                            tempNode = node.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
                            // Same count labelling as the top level.
                            if (countmessage != 0)
                            {
                                // The count text becomes part of FullPath.
                                tempNode.Text = tempNode.Text + "<count-prefix>" + countmessage.ToString() + "<count-suffix>";
                            }
                        };

                        // Synchronous, so tempNode is ready for the record.
                        if (treeViewFolder.InvokeRequired)
                            treeViewFolder.Invoke(addNode);
                        else
                            addNode();

                        // Same record shape as for top-level folders.
                        clsFolderList folder = new clsFolderList();
                        folder.folderInfo = folderInfo;
                        folder.TreeNode = tempNode;
                        // FullPath is read after the node has been attached to the tree.
                        folder.FullPath = tempNode.FullPath;
                        // Stores the count shown in the label.
                        folder.messageCount = countmessage;
                        // Parent records precede their children's.
                        folderInfos.Add(folder);

                        // Depth-first recursion into this child.
                        AddSubFolders(pst, folderInfo, tempNode);
                    }
                    catch (Exception ex)
                    {
                        // Error for a single child; its siblings still load.
                        MessageBox.Show(folderInfo.DisplayName + ": " + ex.Message, pd.pd_title);
                    }
                }
            }
            catch (Exception ex)
            {
                // Listing this parent's children failed, so the whole level is skipped.
                MessageBox.Show(parentFolder.DisplayName + ": " + ex.Message, pd.pd_title);
            }
        }

        /// <summary>
        /// Picks an icon index from a PST folder's name and container class. Branches are tested in
        /// order and the first match wins. Names must match exactly and case-sensitively; container
        /// classes match by ordinal substring. Anything unmatched gets 10.
        /// </summary>
        private int GetFolderImageIndex(string displayName, string containerClass)
        {
            // Every branch overwrites this.
            int imageIndex = 0;
            // A folder named exactly like the application's ProductName gets index 0.
            if (displayName == this.ProductName)
            {
                imageIndex = 0;
            }
            else if (displayName == "<folder-name-1>" || displayName == "<folder-name-2>")
            {
                imageIndex = 3;
            }
            else if (displayName == "<folder-name-3>" || displayName == "<folder-name-4>")
            {
                imageIndex = 10;
            }
            else if (displayName == "<folder-name-5>")
            {
                imageIndex = 9;
            }
            else if (displayName == "<folder-name-6>")
            {
                imageIndex = 7;
            }
            else if (displayName == "<folder-name-7>")
            {
                imageIndex = 5;
            }
            else if (displayName == "<folder-name-8>")
            {
                imageIndex = 10;
            }
            else if (displayName == "<folder-name-9>")
            {
                imageIndex = 4;
            }
            else if (displayName == "<folder-name-10>" || containerClass.Contains("<container-class-1>") || containerClass.Contains("<container-class-2>"))
            {
                imageIndex = 2;
            }
            else if (displayName == "<folder-name-11>" || containerClass.Contains("<container-class-3>") || containerClass.Contains("<container-class-4>"))
            {
                imageIndex = 1;
            }
            else if (displayName == "<folder-name-12>" || containerClass.Contains("<container-class-5>") || containerClass.Contains("<container-class-6>"))
            {
                imageIndex = 8;
            }
            else if (displayName == "<folder-name-13>" || containerClass.Contains("<container-class-7>") || containerClass.Contains("<container-class-8>"))
            {
                imageIndex = 6;
            }
            else if (displayName == "<folder-name-14>")
            {
                imageIndex = 10;
            }
            else if (displayName == "<folder-name-15>" || displayName == "<folder-name-16>" || displayName == "<folder-name-17>" || containerClass.Contains("<container-class-9>") || containerClass.Contains("<container-class-10>"))
            {
                imageIndex = 9;
            }
            else if (displayName == "<folder-name-18>")
            {
                imageIndex = 10;
            }
            else if (displayName == "<folder-name-19>")
            {
                imageIndex = 10;
            }
            else if (displayName == "<folder-name-20>")
            {
                imageIndex = 10;
            }
            else
            {
                // Default for folders no branch recognises.
                imageIndex = 10;
            }
            return imageIndex;
        }

        /// <summary>
        /// Rebuilds the Aspose.Email license from an embedded string by AES-decrypting it,
        /// decompressing it to XML and passing it as a stream. Any failure in these steps is
        /// swallowed, leaving the license as it was.
        /// </summary>
        private void SetAsposeLicense()
        {
            try
            {
                string licenseText = "<encrypted-license-placeholder>";
                Aspose.Email.License license = new Aspose.Email.License();
                // Expects the Base64 produced by AESKeyEncryption; the result is the compressed
                // text.
                licenseText = AESKeyDecryption(licenseText);
                // The decompressed text is the license XML.
                string licenseXml = DecompressString(licenseText);
                // The XML is UTF-8 encoded into a memory stream.
                Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(licenseXml));
                stream.Seek(0L, SeekOrigin.Begin);
                // Reads the license XML from the stream.
                license.SetLicense(stream);
                stream.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the loader panel and spinner, runs SetupTree, expands the tree, then hides the
        /// loader. Called off the UI thread, it runs the same steps on the UI thread through Invoke
        /// and returns, so the body always executes on the thread that owns the controls.
        /// </summary>
        public void LoadFolderTreeData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // splitContainer1 shares the tree's UI thread.
            if (splitContainer1.InvokeRequired)
            {
                // Invoke blocks the worker until the UI work finishes.
                splitContainer1.Invoke((MethodInvoker)delegate
                {
                    panelLoader.Visible = true;
                    loadingCircle1.Active = true;
                    SetupTree();
                    treeViewFolder.ExpandAll();
                    panelLoader.Visible = false;
                    loadingCircle1.Active = false;
                });
                // Prevents running the steps a second time on the worker thread.
                return;
            }

            // Same sequence, run directly on the UI thread.
            panelLoader.Visible = true;
            loadingCircle1.Active = true;
            SetupTree();
            treeViewFolder.ExpandAll();
            panelLoader.Visible = false;
            loadingCircle1.Active = false;
        }

        /// <summary>
        /// Opens BrowseFileDialog pre-filled with the current choices and copies the results back
        /// only on OK. It then loads the tree in one of two ways depending on selection_mode.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog starts from the form's current values.
                BrowseFileDialog frm = new BrowseFileDialog();
                frm.fsFolderLocation = fsFolderLocation;
                frm.tempLocation = tempLocation;
                frm.EMLFileList = EMLFileList;
                frm.selection_mode = selection_mode;
                frm.StartPosition = FormStartPosition.CenterScreen;
                // The handler runs as the dialog closes, before ShowDialog returns.
                frm.FormClosed += delegate
                {
                    // Cancel or close leaves every field unchanged.
                    if (frm.DialogResult != DialogResult.OK)
                    {
                        return;
                    }
                    fsFolderLocation = frm.fsFolderLocation;
                    tempLocation = frm.tempLocation;
                    EMLFileList = frm.EMLFileList;
                    selection_mode = frm.selection_mode;
                    subFolder = frm.subFolder;
                    // Trims any trailing separators and then adds exactly one. For example, a
                    // location ending in two backslashes becomes one ending in a single backslash.
                    tempPath = tempLocation.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    // Exact, case-sensitive comparison with the mode string.
                    if (selection_mode == "File System")
                    {
                        // This mode loads on a background thread through TreeData_LoadCompleted.
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.DoWork += TreeData_LoadCompleted;
                        worker.RunWorkerAsync();
                    }
                    else
                    {
                        // Any other mode loads synchronously on the UI thread.
                        LoadFolderTreeData(this, null);
                    }
                };

                // Modal; the FormClosed handler above runs before this returns.
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                // Shows only the exception message.
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Starts a fresh FolderTreeList and populates the tree from fsFolderLocation. It does
        /// nothing when no location is set, so Form1_Load's early call is harmless. Errors rethrown
        /// from population are shown instead of propagating.
        /// </summary>
        private void SetupTree()
        {
            try
            {
                // Null or empty location means nothing to load.
                if (!string.IsNullOrEmpty(fsFolderLocation))
                {
                    // Replaced on every load, so entries from an earlier tree are dropped.
                    FolderTreeList = new List<folder_tree_node>();
                    PopulateTreeViewFolder(fsFolderLocation);
                    // Shown only when population did not throw.
                    MessageBox.Show("Folder Tree has been loaded successfully.", pd.pd_title);
                }
            }
            catch (Exception ex)
            {
                // Shows the exception message and returns.
                MessageBox.Show(ex.Message, pd.pd_title);
            }
        }

        /// <summary>
        /// Returns true as soon as any line starts with the five characters "From ", the mbox
        /// message separator. The check is case-sensitive. "From x" matches, while "From: x" does
        /// not because its fifth character is a colon. A file with no such line is read to the end.
        /// Any I/O error returns false.
        /// </summary>
        private bool IsValidEMLFormat(string filename)
        {
            try
            {
                String line;
                using (StreamReader sr = File.OpenText(filename))
                {
                    if (sr != null)
                    {
                        while (!sr.EndOfStream)
                        {
                            line = sr.ReadLine();
                            // Lines of four characters or fewer are skipped, so Substring never
                            // runs past the end of a short line.
                            if (line.Length > 4)
                                if (line.Substring(0, 5) == "From ")
                                {
                                    sr.Close();
                                    return true;
                                }

                        }
                        // Reached after the whole file has been read without a match.
                        return false;
                    }
                    else
                        return false;
                }
            }
            catch (Exception)
            {
                // Unreadable or missing files count as not matching.
                return false;
            }
        }


        /// <summary>
        /// Clears the tree and adds folderpath as a checked root. It then adds each qualifying file
        /// directly under the root and, when subFolder is set, recurses into subdirectories. Each
        /// added node is recorded in FolderTreeList. Any exception is rethrown to SetupTree.
        /// </summary>
        private void PopulateTreeViewFolder(string folderpath)
        {
            try
            {
                TreeNode node1 = null;

                MethodInvoker addRoot = delegate
                {
                    // The tree is cleared before the new root is added.
                    treeViewFolder.Nodes.Clear();
                    // The root text is the full directory path. With the default backslash
                    // separator, a child's FullPath therefore rebuilds the file's real path.
                    node1 = treeViewFolder.Nodes.Add(folderpath);
                    node1.Checked = true;
                };

                // Synchronous, so node1 is set before the root record is built.
                if (splitContainer1.InvokeRequired)
                    splitContainer1.Invoke(addRoot);
                else
                    addRoot();

                // Pauses the calling thread for half a second.
                Thread.Sleep(500);

                // The root's record stores folderpath for both rootPath and TreePath.
                folder_tree_node fno = new folder_tree_node();
                fno.rootPath = folderpath;
                fno.TreePath = folderpath;
                fno.currentNode = node1;
                fno.type = "folder";
                FolderTreeList.Add(fno);

                DirectoryInfo directory = new DirectoryInfo(folderpath);

                // Only files directly in folderpath; subdirectories are handled by
                // PopulateTreeView.
                foreach (FileInfo theFile in directory.GetFiles())
                {
                    string fileext = theFile.Extension;
                    // Exact, case-sensitive extension tests: ".BAK" is skipped but ".bak" is still
                    // scanned. The content check runs only after both extension tests pass.
                    if (fileext != ".xls" && fileext != ".BAK" && IsValidEMLFormat(theFile.FullName))
                    {
                        MethodInvoker addFile = delegate
                        {
                            // File nodes use the email icon and the file name as both key and
                            // text.
                            TreeNode node2 = node1.Nodes.Add(theFile.Name, theFile.Name, (int)TreeviewIconEnum.email, (int)TreeviewIconEnum.email);
                            node2.Checked = true;

                            folder_tree_node eno = new folder_tree_node();
                            eno.rootPath = this.fsFolderLocation;
                            // For a root of C:\Mail and file a.eml, TreePath is C:\Mail\a.eml.
                            eno.TreePath = node2.FullPath;
                            // File entries are also given the type "folder".
                            eno.type = "folder";
                            eno.currentNode = node2;
                            FolderTreeList.Add(eno);
                            // Refresh repaints the label immediately.
                            this.label12.Text = "Process...";
                            this.label12.Refresh();
                        };

                        if (splitContainer1.InvokeRequired)
                            splitContainer1.Invoke(addFile);
                        else
                            addFile();
                    }
                }

                // Subdirectories are added only when the browse dialog set subFolder.
                if (subFolder)
                {
                    PopulateTreeView(folderpath, node1);
                }

                // Expands and selects the new root, and clears the message count.
                MethodInvoker finish = delegate
                {
                    // node1 is null only if the root could not be created.
                    if (node1 != null)
                    {
                        node1.ExpandAll();
                        this.treeViewFolder.SelectedNode = node1;
                    }
                    lblNoOfMessages.Text = "";
                };

                if (splitContainer1.InvokeRequired)
                    splitContainer1.Invoke(finish);
                else
                    finish();
            }
            catch (Exception)
            {
                // Rethrows so SetupTree can show the message.
                throw;
            }
        }

        /// <summary>
        /// Adds each subdirectory of directoryValue under parentNode, lists its qualifying files
        /// and recurses depth first. Directory nodes are added without Invoke, so this must run on
        /// the thread that owns the tree. An access-denied error adds an "Access Denied" node and
        /// continues; other exceptions propagate to the caller.
        /// </summary>
        public void PopulateTreeView(string directoryValue, TreeNode parentNode)
        {
            try
            {
                // Throws UnauthorizedAccessException if this directory cannot be listed; the outer
                // catch handles it.
                string[] directoryArray = Directory.GetDirectories(directoryValue);
                if (directoryArray.Length != 0)
                {
                    foreach (string directory in directoryArray)
                    {
                        try
                        {
                            // Takes the text after the last separator. For C:\Mail\Inbox the
                            // result is Inbox.
                            string directoryName = directory.Substring(directory.LastIndexOf(Path.DirectorySeparatorChar) + 1, directory.Length - (directory.LastIndexOf(Path.DirectorySeparatorChar) + 1));

                            TreeNode myNode = new TreeNode(directoryName);
                            // Directory nodes get the closed-folder icon in all three image slots.
                            myNode.ImageIndex = (int)TreeviewIconEnum.Folder_Closed;
                            myNode.StateImageIndex = (int)TreeviewIconEnum.Folder_Closed;
                            myNode.SelectedImageIndex = (int)TreeviewIconEnum.Folder_Closed;
                            myNode.Checked = true;

                            // The node must be attached before FullPath is read below, because
                            // FullPath requires the node to be inside a TreeView.
                            parentNode.Nodes.Add(myNode);

                            folder_tree_node fn = new folder_tree_node();
                            fn.rootPath = fsFolderLocation;
                            // With the full-path root, this equals the directory's real path.
                            fn.TreePath = myNode.FullPath;
                            fn.currentNode = myNode;
                            fn.folder_name = directoryName;
                            fn.type = "folder";
                            FolderTreeList.Add(fn);


                            // Only this directory's own files are listed; deeper levels come from
                            // the recursive call.
                            DirectoryInfo directoryTemp = new DirectoryInfo(directory);

                            foreach (FileInfo theFile in directoryTemp.GetFiles())
                            {
                                string fileext = theFile.Extension;
                                // Same extension and content filters as at the root.
                                if (fileext != ".xls" && fileext != ".BAK" && IsValidEMLFormat(theFile.FullName))
                                {
                                    MethodInvoker addFile = delegate
                                    {
                                        // Adds the file under the directory node.
                                        TreeNode node2 = myNode.Nodes.Add(theFile.Name, theFile.Name, (int)TreeviewIconEnum.email, (int)TreeviewIconEnum.email);
                                        node2.Checked = true;

                                        folder_tree_node fn1 = new folder_tree_node();
                                        fn1.rootPath = fsFolderLocation;
                                        fn1.TreePath = node2.FullPath;
                                        fn1.type = "folder";
                                        fn1.currentNode = node2;
                                        FolderTreeList.Add(fn1);
                                        this.label12.Text = "Process...";
                                        this.label12.Refresh();
                                    };

                                    if (splitContainer1.InvokeRequired)
                                        splitContainer1.Invoke(addFile);
                                    else
                                        addFile();
                                }
                            }

                            // Depth-first recursion; this subdirectory's files are added before
                            // its own subdirectories.
                            PopulateTreeView(directory, myNode);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // Marks the unreadable subdirectory and continues with its siblings.
                            // The marker node gets no FolderTreeList entry.
                            parentNode.Nodes.Add("Access Denied");
                        }

                    }

                }
            }
            catch (UnauthorizedAccessException)
            {
                // Listing directoryValue itself was denied, so a single marker node replaces its
                // children.
                parentNode.Nodes.Add("Access Denied");
            }

        }

        #endregion

    }


}
