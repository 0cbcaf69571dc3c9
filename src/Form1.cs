using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using Aspose.Email.Storage.Pst;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using System.Data;
using System.Net;
using System.Xml.Linq;
using System.IO.Compression;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Management;
using Microsoft.Exchange.WebServices.Data;
using LumiSoft.Net.Mime;
using BrightIdeasSoftware;

namespace ValleTro
{
    public partial class Form1 : Form
    {
        string tempPath = "";
        string sourcePstPath = "";
        string activationState = LoadString(950);
        string statusValue = LoadString(962);
        string destinationStoreName = "";
        string textValue4 = "";
        string registeredKey = "";
        PersonalStorage sourcePst;
        public string fsFolderLocation { get; set; }
        public bool subFolder { get; set; }
        public string tempLocation { get; set; }
        public List<string> EMLFileList { get; set; }
        public List<folder_tree_node> FolderTreeList { get; set; }
        Mime containerMime;
        ActivationForm actFrm;
        string selectedNodePath = "";
        string textValue6 = "";
        string textValue7 = "";
        ImageList imageGroup = new ImageList();
        ImageList imageListIcons = new ImageList();
        IconListManager _iconListManager;
        string textValue8 = "";
        List<clsFolderList> folderInfos = new List<clsFolderList>();
        List<Mime> allMsgs = new List<Mime>();
        List<clsMessageHeader> MsgHeader = new List<clsMessageHeader>();
        folder_tree_node selectedFolderNode;
        public static string PdName;
        public Lisense lc = new Lisense();
        public Product pd = new Product();
        public string selection_mode { get; set; }
        Point mouseOffset;
        Point startLocation = new Point(0, 0);
        bool isMouseDown;
        FormWindowState lastWindowState = FormWindowState.Minimized;
        string productId = LoadString(976);
        string registryPath = LoadString(1028);

        private IContainer components;
        private MenuStrip menuStrip1;
        private StatusStrip statusStrip1;
        private ToolStrip toolStrip1;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton2;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton4;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton5;
        private Label label1;
        private ImageList imageList1;
        private FastObjectListView dataListView_messages;
        private OLVColumn olvColumn1;
        private OLVColumn columnHeaderIsAttachment;
        private OLVColumn columnHeader_Icon;
        private OLVColumn olvColumn4;
        private OLVColumn olvColumn5;
        private OLVColumn olvColumn6;
        private WebBrowser webBrowser1;
        private Panel panel1;
        private ListView listView1;
        private Panel panel2;
        private Panel panel3;
        private ImageList imageList2;
        private TreeView treeViewFolder;
        private ToolStripProgressBar progressBar1;
        private ToolStripStatusLabel lblNoOfMessages;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private PictureBox pictureBox1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripButton toolStripButton6;
        private ToolStripSeparator toolStripSeparator5;
        private Panel panelLoader;
        private Button button1;
        private MRG.Controls.UI.LoadingCircle loadingCircle1;
        private Label label12;

        public Form1()
        {
            InitializeComponent();
            Load_App();
        }

        private void Load_App()
        {
            columnHeaderIsAttachment.ImageKey = LoadString(1098);
            columnHeader_Icon.ImageKey = LoadString(1122);
            columnHeaderIsAttachment.ImageGetter = new ImageGetterDelegate(ImageGetter_IsAttachment);
            columnHeader_Icon.ImageGetter = new ImageGetterDelegate(ImageGetter_Status);
        }

        private void SelectedRow()
        {
            foreach (OLVListItem lvi in this.dataListView_messages.SelectedItems)
            {
                lvi.Checked = !lvi.Checked;
            }
        }

        private object ImageGetter_IsAttachment(object rowObject)
        {
            clsMessageHeader i = (clsMessageHeader)rowObject;
            try
            {
                if (i == null) return -1;
                if (i.Att) return LoadString(1098);
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        private object ImageGetter_Status(object rowObject)
        {
            clsMessageHeader i = (clsMessageHeader)rowObject;
            return LoadString(1138);
        }

        private void start_activation()
        {
            BackgroundWorker workerThread = new BackgroundWorker();
            workerThread.DoWork += app_activation;
            workerThread.RunWorkerAsync();
        }

        private void app_activation(object sender, DoWorkEventArgs e)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker methInvoker = delegate
                {
                    this.app_activation(sender, e);
                };
                this.Invoke(methInvoker);
            }
            else
            {
                if (software_activation())
                {
                    try
                    {
                        activationState = LoadString(1150);
                        PdName = pd.pd_title;
                        this.Text = PdName + LoadString(1162) + pd.pd_version;
                    }
                    catch (Exception app)
                    {
                        MessageBox.Show(app.Message, pd.pd_title);
                    }
                }
                else
                {
                    try
                    {
                        activationState = LoadString(950);
                        PdName = pd.pd_title;
                        this.Text = PdName + LoadString(1200) + pd.pd_version;
                    }
                    catch (Exception app)
                    {
                        MessageBox.Show(app.Message, pd.pd_title);
                    }
                }
            }
        }

        private void show_activation_form()
        {
            ActivationForm actFrm = null;
            if (actFrm == null)
            {
                actFrm = new ActivationForm();
                actFrm.Owner = this;
                actFrm.pd = pd;
                actFrm.StartPosition = FormStartPosition.CenterScreen;
                actFrm.FormClosed += (s, args) =>
                {
                    actFrm = null;
                };
                actFrm.ShowDialog();
            }
        }

        public bool software_activation()
        {
            String productInfo = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(LoadString(1238));
            foreach (ManagementObject queryObj in searcher.Get())
            {
                queryObj[LoadString(1300)].ToString();
            }
            string validationUrl = registryPath;
            RegistryKey lsHkey = Registry.CurrentUser.OpenSubKey(validationUrl);
            if (lsHkey == null)
            {
                if (productInfo == "")
                {
                    string lsurl = LoadString(1328) + productId;
                    var lsdata = (byte[])null;
                    try
                    {

                        using (var wb = new WebClient())
                        {
                            lsdata = wb.DownloadData(lsurl);
                        }
                    }
                    catch { }
                    if (lsdata != null)
                    {
                        productInfo = Encoding.GetEncoding(LoadString(1436)).GetString(lsdata);
                    }
                    else
                    {
                        productInfo = LoadString(1464);
                        productInfo += LoadString(1562);
                        productInfo += LoadString(1586);
                        productInfo += LoadString(1750);
                        productInfo += LoadString(1822);
                        productInfo += LoadString(1932);
                        productInfo += LoadString(2038);
                        productInfo += LoadString(2098);
                        productInfo += LoadString(2196);
                        productInfo += LoadString(2278);
                        productInfo += LoadString(2372);
                        productInfo += LoadString(2474);
                        productInfo += LoadString(2616);
                        productInfo += LoadString(2752);
                        productInfo += LoadString(2900);
                        productInfo += LoadString(3008);
                    }
                    save_product_info(productInfo);
                }
                if (productInfo != "")
                {
                    try
                    {
                        var doc = XDocument.Parse(productInfo);
                        if (doc != null)
                        {
                            foreach (var user in doc.Elements(LoadString(3032)))
                            {
                                pd.pd_title = user.Element(LoadString(3050)).Value.ToString();
                                pd.pd_version = user.Element(LoadString(3070)).Value.ToString();
                                pd.pd_buyurl = user.Element(LoadString(3094)).Value.ToString();
                                pd.pd_sales = user.Element(LoadString(3116)).Value.ToString();
                                pd.pd_support = user.Element(LoadString(3136)).Value.ToString();
                                pd.pd_helpurl = user.Element(LoadString(3160)).Value.ToString();
                                pd.pd_support_url = user.Element(LoadString(3184)).Value.ToString();
                                pd.pd_about_url = user.Element(LoadString(3216)).Value.ToString();
                                pd.pd_contact_url = user.Element(LoadString(3244)).Value.ToString();
                                pd.pd_demo_url = user.Element(LoadString(3276)).Value.ToString();
                            }
                        }
                    }
                    catch { }
                }
                return false;
            }
            string[] productValues = lsHkey.GetValueNames();
            object lsobj;
            foreach (string productKey in productValues)
            {
                lsobj = lsHkey.GetValue(productKey);
                if (productKey == LoadString(3302))
                {
                    registeredKey = lsobj.ToString();
                }
                if (productKey == LoadString(3318))
                {
                    productInfo = lsobj.ToString();
                }
            }
            if (productInfo == "")
            {
                string lsurl = LoadString(1328) + productId;
                var lsdata = (byte[])null;
                try
                {

                    using (var wb = new WebClient())
                    {
                        lsdata = wb.DownloadData(lsurl);
                    }
                }
                catch { }

                if (lsdata != null)
                {
                    productInfo = Encoding.GetEncoding(LoadString(1436)).GetString(lsdata);
                }
                else
                {
                    productInfo = LoadString(1464);
                    productInfo += LoadString(1562);
                    productInfo += LoadString(1586);
                    productInfo += LoadString(1750);
                    productInfo += LoadString(1822);
                    productInfo += LoadString(1932);
                    productInfo += LoadString(2038);
                    productInfo += LoadString(2098);
                    productInfo += LoadString(2196);
                    productInfo += LoadString(2278);
                    productInfo += LoadString(2372);
                    productInfo += LoadString(2474);
                    productInfo += LoadString(2616);
                    productInfo += LoadString(2752);
                    productInfo += LoadString(2900);
                    productInfo += LoadString(3008);
                }
                save_product_info(productInfo);
            }
            if (productInfo != "")
            {
                try
                {
                    var doc = XDocument.Parse(productInfo);
                    if (doc != null)
                    {
                        foreach (var user in doc.Elements(LoadString(3032)))
                        {
                            pd.pd_title = user.Element(LoadString(3050)).Value.ToString();
                            pd.pd_version = user.Element(LoadString(3070)).Value.ToString();
                            pd.pd_buyurl = user.Element(LoadString(3094)).Value.ToString();
                            pd.pd_sales = user.Element(LoadString(3116)).Value.ToString();
                            pd.pd_support = user.Element(LoadString(3136)).Value.ToString();
                            pd.pd_helpurl = user.Element(LoadString(3160)).Value.ToString();
                            pd.pd_support_url = user.Element(LoadString(3184)).Value.ToString();
                            pd.pd_about_url = user.Element(LoadString(3216)).Value.ToString();
                            pd.pd_contact_url = user.Element(LoadString(3244)).Value.ToString();
                            pd.pd_demo_url = user.Element(LoadString(3276)).Value.ToString();
                        }
                    }
                }
                catch { }
                return false;
            }
            return false;
        }

        private string GetMd5Hash(string str)
        {
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(str));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString(LoadString(3344)));
            }
            return sb.ToString();
        }

        private void save_product_info(string sn)
        {
            string regSubKey = registryPath;
            var regKey = Registry.CurrentUser.CreateSubKey(regSubKey);
            regKey.SetValue(LoadString(3318), sn, RegistryValueKind.String);
        }

        private void save_license_key(string sn)
        {
            string regSubKey = registryPath;
            var regKey = Registry.CurrentUser.CreateSubKey(regSubKey);
            regKey.SetValue(LoadString(3302), sn, RegistryValueKind.String);
        }

        private bool IsDateInRange(DateTime d, DateTime sDate, DateTime eDate)
        {
            return sDate <= d && d <= eDate;
        }

        private static string DecompressString(string value)
        {
            byte[] byteArray = Convert.FromBase64String(value);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                int dataLength = BitConverter.ToInt32(byteArray, 0);
                memoryStream.Write(byteArray, 4, byteArray.Length - 4);
                byte[] buffer = new byte[dataLength];
                memoryStream.Position = 0;
                using (GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    zipStream.Read(buffer, 0, buffer.Length);
                }
                return Encoding.UTF8.GetString(buffer);
            }
        }
    }
}
