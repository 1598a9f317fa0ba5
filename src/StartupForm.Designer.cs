using System;
using System.Drawing;
using System.Windows.Forms;
using BaseLib;

namespace vLocFormsCpp
{
	public partial class StartupForm : CfgTabBase
		{
		private PictureBox pictureBox1;
		private Button btnFileOpen;
		private Button btnDownload;
		private Button btnClear;
		private CheckBox checkBoxZoom;
		private CheckBox checkBoxCenter;
		private ColorDialog colorDialog1;
		private Button btnBackColor;
		private Brush backBrush;
		private RichTextBox richTextBox1;
		private FontDialog fontDialog1;
		private Button btnFont;

		protected bool validBmpData;
        protected Bitmap bmpData;
		protected bool renderingText;
		protected int dpiX;
		protected int dpiY;
		protected Rectangle imageRect;
		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
			{
			this.pictureBox1 = new PictureBox();
			this.btnFileOpen = new Button();
			this.btnDownload = new Button();
			this.btnClear = new Button();
			this.checkBoxZoom = new CheckBox();
			this.checkBoxCenter = new CheckBox();
			this.colorDialog1 = new ColorDialog();
			this.btnBackColor = new Button();
			this.richTextBox1 = new RichTextBox();
			this.fontDialog1 = new FontDialog();
			this.btnFont = new Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = SystemColors.Window;
			this.pictureBox1.Location = new Point( 0, 0 );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size( 320, 240 );
			this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Visible = false;
			// 
			// btnFileOpen
			// 
			this.btnFileOpen.Location = new Point( 18, 243 );
			this.btnFileOpen.Name = "btnFileOpen";
			this.btnFileOpen.Size = new Size( 80, 25 );
			this.btnFileOpen.TabIndex = 3;
			this.btnFileOpen.Text = "Open";
			this.btnFileOpen.UseVisualStyleBackColor = true;
			this.btnFileOpen.Click += new EventHandler( this.btnFileOpen_Click );
			// 
			// btnDownload
			// 
			this.btnDownload.Enabled = false;
			this.btnDownload.Location = new Point( 211, 243 );
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.Size = new Size( 80, 25 );
			this.btnDownload.TabIndex = 5;
			this.btnDownload.Text = "Download";
			this.btnDownload.UseVisualStyleBackColor = true;
			this.btnDownload.Click += new EventHandler( this.btnDownload_Click );
			// 
			// btnClear
			// 
			this.btnClear.Location = new Point( 115, 243 );
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new Size( 80, 25 );
			this.btnClear.TabIndex = 6;
			this.btnClear.Text = "Clear";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new EventHandler( this.btnClear_Click );
			// 
			// checkBoxZoom
			// 
			this.checkBoxZoom.AutoSize = true;
			this.checkBoxZoom.Checked = true;
			this.checkBoxZoom.CheckState = CheckState.Checked;
			this.checkBoxZoom.Location = new Point( 326, 12 );
			this.checkBoxZoom.Name = "checkBoxZoom";
			this.checkBoxZoom.Size = new Size( 156, 21 );
			this.checkBoxZoom.TabIndex = 7;
			this.checkBoxZoom.Text = "Scale picture to LCD";
			this.checkBoxZoom.UseVisualStyleBackColor = true;
			this.checkBoxZoom.CheckedChanged += new EventHandler( this.checkBoxZoom_CheckedChanged );
			// 
			// checkBoxCenter
			// 
			this.checkBoxCenter.AutoSize = true;
			this.checkBoxCenter.Enabled = false;
			this.checkBoxCenter.Location = new Point( 326, 39 );
			this.checkBoxCenter.Name = "checkBoxCenter";
			this.checkBoxCenter.Size = new Size( 116, 21 );
			this.checkBoxCenter.TabIndex = 8;
			this.checkBoxCenter.Text = "Center picture";
			this.checkBoxCenter.UseVisualStyleBackColor = true;
			this.checkBoxCenter.CheckedChanged += new EventHandler( this.checkBoxCenter_CheckedChanged );
			// 
			// btnBackColor
			// 
			this.btnBackColor.Location = new Point( 326, 96 );
			this.btnBackColor.Name = "btnBackColor";
			this.btnBackColor.Size = new Size( 80, 25 );
			this.btnBackColor.TabIndex = 9;
			this.btnBackColor.Text = "BG Color";
			this.btnBackColor.UseVisualStyleBackColor = true;
			this.btnBackColor.Click += new EventHandler( this.btnBackColor_Click );
			// 
			// richTextBox1
			// 
			this.richTextBox1.BorderStyle = BorderStyle.None;
			this.richTextBox1.Font = new Font( "Microsoft Sans Serif", 13.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
			this.richTextBox1.Location = new Point( 0, 0 );
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ScrollBars = RichTextBoxScrollBars.None;
			this.richTextBox1.Size = new Size( 320, 240 );
			this.richTextBox1.TabIndex = 10;
			this.richTextBox1.Text = "";
			this.richTextBox1.Visible = false;
			this.richTextBox1.Leave += new EventHandler( this.richTextBox1_Leave );
			this.richTextBox1.TextChanged += new EventHandler( this.richTextBox1_TextChanged );
			// 
			// btnFont
			// 
			this.btnFont.Location = new Point( 326, 66 );
			this.btnFont.Name = "btnFont";
			this.btnFont.Size = new Size( 80, 25 );
			this.btnFont.TabIndex = 12;
			this.btnFont.Text = "Font";
			this.btnFont.UseVisualStyleBackColor = true;
			this.btnFont.Click += new EventHandler( this.btnFont_Click );
			// 
			// StartupForm
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size( 500, 350 );
			this.Controls.Add( this.btnFont );
			this.Controls.Add( this.pictureBox1 );
			this.Controls.Add( this.btnBackColor );
			this.Controls.Add( this.checkBoxCenter );
			this.Controls.Add( this.checkBoxZoom );
			this.Controls.Add( this.btnClear );
			this.Controls.Add( this.btnDownload );
			this.Controls.Add( this.btnFileOpen );
			this.Controls.Add( this.richTextBox1 );
			this.Name = "StartupForm";
			this.Text = "StartupForm";
			this.Load += new EventHandler( this.StartupForm_Load );
			this.Paint += new PaintEventHandler( this.StartupForm_Paint );
			this.MouseClick += new MouseEventHandler( this.StartupForm_MouseClick );
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
			}
		}
	}
