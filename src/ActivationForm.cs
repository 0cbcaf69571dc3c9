using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValleTro
{
    public class ActivationForm : Form
    {
        private Label lblTitle;
        private Label lblKey;
        private TextBox txtKey;
        private Button btnActivate;
        private Button btnClose;
        private Label lblStatus;

        public Product pd { get; set; }

        public Lisense lc { get; set; }

        public ActivationForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.btnActivate = new Button();
            this.btnClose = new Button();
            this.lblStatus = new Label();
            this.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.lblTitle.Location = new Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new Point(20, 50);
            this.lblKey.Name = "lblKey";
            this.lblKey.Text = "Licence key:";
            this.txtKey.Location = new Point(110, 47);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(280, 20);
            this.btnActivate.Location = new Point(214, 80);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new Size(85, 28);
            this.btnActivate.Text = "Activate";
            this.btnActivate.Click += new EventHandler(this.btnActivate_Click);
            this.btnClose.Location = new Point(305, 80);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(85, 28);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.lblStatus.Location = new Point(20, 118);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(370, 40);
            this.ClientSize = new Size(410, 165);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationForm";
            this.Text = "Activation";
            this.Load += new EventHandler(this.ActivationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void ActivationForm_Load(object sender, EventArgs e)
        {
            if (pd != null)
            {
                lblTitle.Text = pd.pd_title;
            }
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            string key = txtKey.Text.Trim();
            if (key == "")
            {
                lblStatus.Text = "Please enter your licence key.";
                return;
            }
            string message;
            LicenseServer.ActivationService.Activate(Form1.LoadString(976), key, out message);
            lblStatus.Text = message;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
