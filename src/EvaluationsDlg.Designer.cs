namespace ValleTro
{
	public class EvaluationsDlg : global::System.Windows.Forms.Form
	{
		private string name;

		private global::System.ComponentModel.IContainer components;

		private global::System.Windows.Forms.Label label1;

		private global::System.Windows.Forms.Label label2;

		private global::System.Windows.Forms.Label label3;

		private global::System.Windows.Forms.Label label4;

		private global::System.Windows.Forms.Button button1;

		private global::System.Windows.Forms.Button button2;

		private global::System.Windows.Forms.Button button3;

		private global::System.Windows.Forms.PictureBox pictureBox1;

		public Product pd
		{
			get;
			set;
		}

		public EvaluationsDlg()
		{
			name = Form1.PdName;
			InitializeComponent();
		}

		private void button3_Click(object sender, global::System.EventArgs e)
		{
			global::System.Windows.Forms.Application.Exit();
		}

		private void button1_Click(object sender, global::System.EventArgs e)
		{
			Close();
		}

		private void button2_Click(object sender, global::System.EventArgs e)
		{
			if (pd.pd_buyurl != "")
			{
				global::System.Diagnostics.Process.Start(pd.pd_buyurl);
			}
		}

		private void EvaluationsDlg_Load(object sender, global::System.EventArgs e)
		{
			label1.Text = label1.Text + name;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(EvaluationsDlg));
			label1 = new global::System.Windows.Forms.Label();
			label2 = new global::System.Windows.Forms.Label();
			label3 = new global::System.Windows.Forms.Label();
			label4 = new global::System.Windows.Forms.Label();
			pictureBox1 = new global::System.Windows.Forms.PictureBox();
			button3 = new global::System.Windows.Forms.Button();
			button2 = new global::System.Windows.Forms.Button();
			button1 = new global::System.Windows.Forms.Button();
			((global::System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			label1.AutoSize = true;
			label1.Font = new global::System.Drawing.Font(StringTable.LoadString(0), 12.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
			label1.Location = new global::System.Drawing.Point(22, 22);
			label1.Name = StringTable.LoadString(44);
			label1.Size = new global::System.Drawing.Size(154, 16);
			label1.TabIndex = 0;
			label1.Text = StringTable.LoadString(60);
			label2.AutoSize = true;
			label2.Font = new global::System.Drawing.Font(StringTable.LoadString(0), 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
			label2.Location = new global::System.Drawing.Point(22, 53);
			label2.Name = StringTable.LoadString(106);
			label2.Size = new global::System.Drawing.Size(557, 15);
			label2.TabIndex = 1;
			label2.Text = StringTable.LoadString(122);
			label3.AutoSize = true;
			label3.Font = new global::System.Drawing.Font(StringTable.LoadString(0), 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
			label3.Location = new global::System.Drawing.Point(22, 84);
			label3.Name = StringTable.LoadString(332);
			label3.Size = new global::System.Drawing.Size(493, 15);
			label3.TabIndex = 2;
			label3.Text = StringTable.LoadString(348);
			label4.AutoSize = true;
			label4.Font = new global::System.Drawing.Font(StringTable.LoadString(0), 11f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
			label4.Location = new global::System.Drawing.Point(96, 118);
			label4.Name = StringTable.LoadString(522);
			label4.Size = new global::System.Drawing.Size(324, 13);
			label4.TabIndex = 3;
			label4.Text = StringTable.LoadString(538);
			pictureBox1.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(StringTable.LoadString(654));
			pictureBox1.Location = new global::System.Drawing.Point(499, 3);
			pictureBox1.Name = StringTable.LoadString(692);
			pictureBox1.Size = new global::System.Drawing.Size(70, 50);
			pictureBox1.TabIndex = 7;
			pictureBox1.TabStop = false;
			button3.Image = global::ValleTro.Properties.Resources.Exit;
			button3.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			button3.Location = new global::System.Drawing.Point(370, 151);
			button3.Name = StringTable.LoadString(718);
			button3.Size = new global::System.Drawing.Size(102, 39);
			button3.TabIndex = 6;
			button3.Text = StringTable.LoadString(736);
			button3.UseVisualStyleBackColor = true;
			button3.Click += new global::System.EventHandler(button3_Click);
			button2.Image = global::ValleTro.Properties.Resources.Buy;
			button2.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			button2.Location = new global::System.Drawing.Point(235, 151);
			button2.Name = StringTable.LoadString(748);
			button2.Size = new global::System.Drawing.Size(129, 39);
			button2.TabIndex = 5;
			button2.Text = StringTable.LoadString(766);
			button2.UseVisualStyleBackColor = true;
			button2.Click += new global::System.EventHandler(button2_Click);
			button1.Image = global::ValleTro.Properties.Resources.Continue;
			button1.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			button1.Location = new global::System.Drawing.Point(50, 151);
			button1.Name = StringTable.LoadString(784);
			button1.Size = new global::System.Drawing.Size(179, 39);
			button1.TabIndex = 4;
			button1.Text = StringTable.LoadString(802);
			button1.UseVisualStyleBackColor = true;
			button1.Click += new global::System.EventHandler(button1_Click);
			AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new global::System.Drawing.Size(581, 202);
			base.Controls.Add(pictureBox1);
			base.Controls.Add(button3);
			base.Controls.Add(button2);
			base.Controls.Add(button1);
			base.Controls.Add(label4);
			base.Controls.Add(label3);
			base.Controls.Add(label2);
			base.Controls.Add(label1);
			FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
			Icon = (global::System.Drawing.Icon)componentResourceManager.GetObject(StringTable.LoadString(852));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = StringTable.LoadString(876);
			Text = StringTable.LoadString(908);
			Load += new global::System.EventHandler(EvaluationsDlg_Load);
			((global::System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
