namespace NewsPaper
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnMake;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnForeColor;
		private System.Windows.Forms.Button btnBackColor;
		private System.Windows.Forms.Label lblDpi;
		private BrameRel.Control.SliderBox sldDpi;
		private System.Windows.Forms.Label lblDots;
		private BrameRel.Control.SliderBox sldDots;
		private System.Windows.Forms.Label lblMaxDot;
		private BrameRel.Control.SliderBox sldMaxDot;
		private System.Windows.Forms.Label lblMinDot;
		private BrameRel.Control.SliderBox sldMinDot;
		private System.Windows.Forms.Label lblDensity;
		private BrameRel.Control.SliderBox sldDensity;
		private System.Windows.Forms.Label lblPosX;
		private BrameRel.Control.SliderBox sldPosX;
		private System.Windows.Forms.Label lblPosY;
		private BrameRel.Control.SliderBox sldPosY;
		private System.Windows.Forms.Label lblQuality;
		private BrameRel.Control.SliderBox sldQuality;
		private System.Windows.Forms.CheckBox chkAntiAlias;
		private System.Windows.Forms.CheckBox chkBipolar;
		private System.Windows.Forms.CheckBox chkInterlace;
		private System.Windows.Forms.Label lblTiff;
		private System.Windows.Forms.ComboBox cmbTiff;
		private System.Windows.Forms.SplitContainer splitPictures;
		private System.Windows.Forms.PictureBox picGray;
		private System.Windows.Forms.PictureBox picResult;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar pgbStatus;
		private System.Windows.Forms.OpenFileDialog dlgOpen;
		private System.Windows.Forms.SaveFileDialog dlgSave;
		private System.Windows.Forms.ColorDialog dlgForeColor;
		private System.Windows.Forms.ColorDialog dlgBackColor;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnMake = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnForeColor = new System.Windows.Forms.Button();
			this.btnBackColor = new System.Windows.Forms.Button();
			this.lblDpi = new System.Windows.Forms.Label();
			this.sldDpi = new BrameRel.Control.SliderBox();
			this.lblDots = new System.Windows.Forms.Label();
			this.sldDots = new BrameRel.Control.SliderBox();
			this.lblMaxDot = new System.Windows.Forms.Label();
			this.sldMaxDot = new BrameRel.Control.SliderBox();
			this.lblMinDot = new System.Windows.Forms.Label();
			this.sldMinDot = new BrameRel.Control.SliderBox();
			this.lblDensity = new System.Windows.Forms.Label();
			this.sldDensity = new BrameRel.Control.SliderBox();
			this.lblPosX = new System.Windows.Forms.Label();
			this.sldPosX = new BrameRel.Control.SliderBox();
			this.lblPosY = new System.Windows.Forms.Label();
			this.sldPosY = new BrameRel.Control.SliderBox();
			this.lblQuality = new System.Windows.Forms.Label();
			this.sldQuality = new BrameRel.Control.SliderBox();
			this.chkAntiAlias = new System.Windows.Forms.CheckBox();
			this.chkBipolar = new System.Windows.Forms.CheckBox();
			this.chkInterlace = new System.Windows.Forms.CheckBox();
			this.lblTiff = new System.Windows.Forms.Label();
			this.cmbTiff = new System.Windows.Forms.ComboBox();
			this.splitPictures = new System.Windows.Forms.SplitContainer();
			this.picGray = new System.Windows.Forms.PictureBox();
			this.picResult = new System.Windows.Forms.PictureBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pgbStatus = new System.Windows.Forms.ProgressBar();
			this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
			this.dlgSave = new System.Windows.Forms.SaveFileDialog();
			this.dlgForeColor = new System.Windows.Forms.ColorDialog();
			this.dlgBackColor = new System.Windows.Forms.ColorDialog();
			this.splitPictures.Panel1.SuspendLayout();
			this.splitPictures.Panel2.SuspendLayout();
			this.splitPictures.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(12, 12);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(75, 23);
			this.btnOpen.TabIndex = 0;
			this.btnOpen.Text = "Open...";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnMake
			// 
			this.btnMake.Location = new System.Drawing.Point(93, 12);
			this.btnMake.Name = "btnMake";
			this.btnMake.Size = new System.Drawing.Size(75, 23);
			this.btnMake.TabIndex = 1;
			this.btnMake.Text = "Make";
			this.btnMake.Click += new System.EventHandler(this.btnMake_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(174, 12);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(12, 41);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save...";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(93, 41);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnForeColor
			// 
			this.btnForeColor.Location = new System.Drawing.Point(12, 70);
			this.btnForeColor.Name = "btnForeColor";
			this.btnForeColor.Size = new System.Drawing.Size(108, 23);
			this.btnForeColor.TabIndex = 5;
			this.btnForeColor.Text = "Foreground...";
			this.btnForeColor.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// btnBackColor
			// 
			this.btnBackColor.Location = new System.Drawing.Point(126, 70);
			this.btnBackColor.Name = "btnBackColor";
			this.btnBackColor.Size = new System.Drawing.Size(108, 23);
			this.btnBackColor.TabIndex = 6;
			this.btnBackColor.Text = "Background...";
			this.btnBackColor.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// lblDpi
			// 
			this.lblDpi.Location = new System.Drawing.Point(12, 108);
			this.lblDpi.Name = "lblDpi";
			this.lblDpi.Size = new System.Drawing.Size(75, 12);
			this.lblDpi.TabIndex = 7;
			this.lblDpi.Text = "DPI";
			// 
			// sldDpi
			// 
			this.sldDpi.Location = new System.Drawing.Point(90, 105);
			this.sldDpi.Name = "sldDpi";
			this.sldDpi.Size = new System.Drawing.Size(170, 19);
			this.sldDpi.TabIndex = 8;
			this.sldDpi.Maximum = 2400;
			this.sldDpi.Minimum = 1;
			this.sldDpi.Value = 96;
			// 
			// lblDots
			// 
			this.lblDots.Location = new System.Drawing.Point(12, 133);
			this.lblDots.Name = "lblDots";
			this.lblDots.Size = new System.Drawing.Size(75, 12);
			this.lblDots.TabIndex = 9;
			this.lblDots.Text = "Lines/inch";
			// 
			// sldDots
			// 
			this.sldDots.Location = new System.Drawing.Point(90, 130);
			this.sldDots.Name = "sldDots";
			this.sldDots.Size = new System.Drawing.Size(170, 19);
			this.sldDots.TabIndex = 10;
			this.sldDots.Maximum = 300;
			this.sldDots.Minimum = 1;
			this.sldDots.Value = 10;
			// 
			// lblMaxDot
			// 
			this.lblMaxDot.Location = new System.Drawing.Point(12, 158);
			this.lblMaxDot.Name = "lblMaxDot";
			this.lblMaxDot.Size = new System.Drawing.Size(75, 12);
			this.lblMaxDot.TabIndex = 11;
			this.lblMaxDot.Text = "Max dot %";
			// 
			// sldMaxDot
			// 
			this.sldMaxDot.Location = new System.Drawing.Point(90, 155);
			this.sldMaxDot.Name = "sldMaxDot";
			this.sldMaxDot.Size = new System.Drawing.Size(170, 19);
			this.sldMaxDot.TabIndex = 12;
			this.sldMaxDot.Maximum = 200;
			this.sldMaxDot.Minimum = 0;
			this.sldMaxDot.Value = 100;
			// 
			// lblMinDot
			// 
			this.lblMinDot.Location = new System.Drawing.Point(12, 183);
			this.lblMinDot.Name = "lblMinDot";
			this.lblMinDot.Size = new System.Drawing.Size(75, 12);
			this.lblMinDot.TabIndex = 13;
			this.lblMinDot.Text = "Min dot %";
			// 
			// sldMinDot
			// 
			this.sldMinDot.Location = new System.Drawing.Point(90, 180);
			this.sldMinDot.Name = "sldMinDot";
			this.sldMinDot.Size = new System.Drawing.Size(170, 19);
			this.sldMinDot.TabIndex = 14;
			this.sldMinDot.Maximum = 200;
			this.sldMinDot.Minimum = 0;
			this.sldMinDot.Value = 0;
			// 
			// lblDensity
			// 
			this.lblDensity.Location = new System.Drawing.Point(12, 208);
			this.lblDensity.Name = "lblDensity";
			this.lblDensity.Size = new System.Drawing.Size(75, 12);
			this.lblDensity.TabIndex = 15;
			this.lblDensity.Text = "Density";
			// 
			// sldDensity
			// 
			this.sldDensity.Location = new System.Drawing.Point(90, 205);
			this.sldDensity.Name = "sldDensity";
			this.sldDensity.Size = new System.Drawing.Size(170, 19);
			this.sldDensity.TabIndex = 16;
			this.sldDensity.Maximum = 255;
			this.sldDensity.Minimum = -255;
			this.sldDensity.Value = 0;
			// 
			// lblPosX
			// 
			this.lblPosX.Location = new System.Drawing.Point(12, 233);
			this.lblPosX.Name = "lblPosX";
			this.lblPosX.Size = new System.Drawing.Size(75, 12);
			this.lblPosX.TabIndex = 17;
			this.lblPosX.Text = "Position X";
			// 
			// sldPosX
			// 
			this.sldPosX.Location = new System.Drawing.Point(90, 230);
			this.sldPosX.Name = "sldPosX";
			this.sldPosX.Size = new System.Drawing.Size(170, 19);
			this.sldPosX.TabIndex = 18;
			this.sldPosX.Maximum = 100;
			this.sldPosX.Minimum = 0;
			this.sldPosX.Value = 0;
			// 
			// lblPosY
			// 
			this.lblPosY.Location = new System.Drawing.Point(12, 258);
			this.lblPosY.Name = "lblPosY";
			this.lblPosY.Size = new System.Drawing.Size(75, 12);
			this.lblPosY.TabIndex = 19;
			this.lblPosY.Text = "Position Y";
			// 
			// sldPosY
			// 
			this.sldPosY.Location = new System.Drawing.Point(90, 255);
			this.sldPosY.Name = "sldPosY";
			this.sldPosY.Size = new System.Drawing.Size(170, 19);
			this.sldPosY.TabIndex = 20;
			this.sldPosY.Maximum = 100;
			this.sldPosY.Minimum = 0;
			this.sldPosY.Value = 0;
			// 
			// lblQuality
			// 
			this.lblQuality.Location = new System.Drawing.Point(12, 323);
			this.lblQuality.Name = "lblQuality";
			this.lblQuality.Size = new System.Drawing.Size(75, 12);
			this.lblQuality.TabIndex = 21;
			this.lblQuality.Text = "Quality";
			// 
			// sldQuality
			// 
			this.sldQuality.Location = new System.Drawing.Point(90, 320);
			this.sldQuality.Name = "sldQuality";
			this.sldQuality.Size = new System.Drawing.Size(170, 19);
			this.sldQuality.TabIndex = 22;
			this.sldQuality.Maximum = 100;
			this.sldQuality.Minimum = 1;
			this.sldQuality.Value = 90;
			// 
			// chkAntiAlias
			// 
			this.chkAntiAlias.Location = new System.Drawing.Point(12, 283);
			this.chkAntiAlias.Name = "chkAntiAlias";
			this.chkAntiAlias.Size = new System.Drawing.Size(100, 16);
			this.chkAntiAlias.TabIndex = 23;
			this.chkAntiAlias.Text = "Anti-alias";
			// 
			// chkBipolar
			// 
			this.chkBipolar.Location = new System.Drawing.Point(126, 283);
			this.chkBipolar.Name = "chkBipolar";
			this.chkBipolar.Size = new System.Drawing.Size(100, 16);
			this.chkBipolar.TabIndex = 24;
			this.chkBipolar.Text = "Bipolar";
			// 
			// chkInterlace
			// 
			this.chkInterlace.Location = new System.Drawing.Point(12, 345);
			this.chkInterlace.Name = "chkInterlace";
			this.chkInterlace.Size = new System.Drawing.Size(100, 16);
			this.chkInterlace.TabIndex = 25;
			this.chkInterlace.Text = "Interlace";
			// 
			// lblTiff
			// 
			this.lblTiff.Location = new System.Drawing.Point(12, 373);
			this.lblTiff.Name = "lblTiff";
			this.lblTiff.Size = new System.Drawing.Size(75, 12);
			this.lblTiff.TabIndex = 26;
			this.lblTiff.Text = "TIFF";
			// 
			// cmbTiff
			// 
			this.cmbTiff.Location = new System.Drawing.Point(90, 370);
			this.cmbTiff.Name = "cmbTiff";
			this.cmbTiff.Size = new System.Drawing.Size(170, 20);
			this.cmbTiff.TabIndex = 27;
			this.cmbTiff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// splitPictures
			// 
			this.splitPictures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.splitPictures.Location = new System.Drawing.Point(272, 12);
			this.splitPictures.Name = "splitPictures";
			this.splitPictures.Size = new System.Drawing.Size(600, 520);
			this.splitPictures.TabIndex = 28;
			this.splitPictures.SplitterDistance = 300;
			this.splitPictures.Panel1.Controls.Add(this.picGray);
			this.splitPictures.Panel2.Controls.Add(this.picResult);
			// 
			// picGray
			// 
			this.picGray.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picGray.Name = "picGray";
			this.picGray.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picGray.TabStop = false;
			// 
			// picResult
			// 
			this.picResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picResult.Name = "picResult";
			this.picResult.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picResult.TabStop = false;
			// 
			// lblStatus
			// 
			this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblStatus.Location = new System.Drawing.Point(12, 542);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(250, 12);
			this.lblStatus.TabIndex = 29;
			// 
			// pgbStatus
			// 
			this.pgbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pgbStatus.Location = new System.Drawing.Point(272, 538);
			this.pgbStatus.Name = "pgbStatus";
			this.pgbStatus.Size = new System.Drawing.Size(600, 19);
			this.pgbStatus.TabIndex = 30;
			// 
			// dlgOpen
			// 
			this.dlgOpen.Filter = "Pictures|*.bmp;*.gif;*.png;*.jpg;*.jpeg;*.tif;*.tiff|BMP|*.bmp|GIF|*.gif|PNG|*.png|JPEG|*.jpg;*.jpeg|TIFF|*.tif;*.tiff|All files|*.*";
			// 
			// dlgSave
			// 
			this.dlgSave.Filter = "BMP|*.bmp|GIF|*.gif|PNG|*.png|JPEG|*.jpg;*.jpeg|TIFF|*.tif;*.tiff|HD Photo|*.hdp;*.wdp";
			// 
			// dlgForeColor
			// 
			this.dlgForeColor.Color = System.Drawing.Color.Black;
			// 
			// dlgBackColor
			// 
			this.dlgBackColor.Color = System.Drawing.Color.White;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 566);
			this.Controls.Add(this.btnOpen);
			this.Controls.Add(this.btnMake);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnForeColor);
			this.Controls.Add(this.btnBackColor);
			this.Controls.Add(this.lblDpi);
			this.Controls.Add(this.sldDpi);
			this.Controls.Add(this.lblDots);
			this.Controls.Add(this.sldDots);
			this.Controls.Add(this.lblMaxDot);
			this.Controls.Add(this.sldMaxDot);
			this.Controls.Add(this.lblMinDot);
			this.Controls.Add(this.sldMinDot);
			this.Controls.Add(this.lblDensity);
			this.Controls.Add(this.sldDensity);
			this.Controls.Add(this.lblPosX);
			this.Controls.Add(this.sldPosX);
			this.Controls.Add(this.lblPosY);
			this.Controls.Add(this.sldPosY);
			this.Controls.Add(this.lblQuality);
			this.Controls.Add(this.sldQuality);
			this.Controls.Add(this.chkAntiAlias);
			this.Controls.Add(this.chkBipolar);
			this.Controls.Add(this.chkInterlace);
			this.Controls.Add(this.lblTiff);
			this.Controls.Add(this.cmbTiff);
			this.Controls.Add(this.splitPictures);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.pgbStatus);
			this.Name = "MainForm";
			this.Text = "NewsPaper";
			this.splitPictures.Panel1.ResumeLayout(false);
			this.splitPictures.Panel2.ResumeLayout(false);
			this.splitPictures.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
