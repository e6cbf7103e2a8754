namespace ZaltaVex.Licensing.EldeVan.v5
{
	partial class SelectApplicationStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
			Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			this._gettingStartedLink = new System.Windows.Forms.LinkLabel();
			this._file = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._projectOFD = new System.Windows.Forms.OpenFileDialog();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._pathGroup = new Elrora.Shared.Skinning.SkinnedPanel();
			this.label2 = new System.Windows.Forms.Label();
			this._noticeIcon = new ZaltaVex.Licensing.v5.BufferedPictureBox();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._file)).BeginInit();
			this.panel2.SuspendLayout();
			this._pathGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._noticeIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// _gettingStartedLink
			// 
			this._gettingStartedLink.AutoSize = true;
			this._gettingStartedLink.Location = new System.Drawing.Point(38, 47);
			this._gettingStartedLink.Name = "_gettingStartedLink";
			powerTipInfo1.Control = this._gettingStartedLink;
			powerTipInfo1.Hint = null;
			powerTipInfo1.Tip = "Go to the official ASP.NET home page.";
			this.InfoTip.SetPowerTip(this._gettingStartedLink, powerTipInfo1);
			this._gettingStartedLink.Size = new System.Drawing.Size(174, 14);
			this._gettingStartedLink.TabIndex = 2;
			this._gettingStartedLink.TabStop = true;
			this._gettingStartedLink.Text = "Getting Started with ASP.NET";
			this._gettingStartedLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._gettingStartedLink_LinkClicked);
			// 
			// _file
			// 
			this._file.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			appearance18.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.FileOpen;
			appearance18.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance18.ImageVAlign = Infragistics.Win.VAlign.Middle;
			editorButton1.Appearance = appearance18;
			editorButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
			editorButton1.Width = 24;
			this._file.ButtonsLeft.Add(editorButton1);
			this._file.Location = new System.Drawing.Point(16, 77);
			this._file.Name = "_file";
			this._file.Size = new System.Drawing.Size(472, 23);
			this._file.TabIndex = 0;
			this._file.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._file_EditorButtonClick);
			// 
			// _projectOFD
			// 
			this._projectOFD.DefaultExt = "csproj";
			this._projectOFD.Filter = "Web.config Files (Web.config)|Web.config";
			this._projectOFD.Title = "Select Project";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this._gettingStartedLink);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this._noticeIcon);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 128);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(16);
			this.panel2.Size = new System.Drawing.Size(513, 124);
			this.panel2.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(38, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(415, 15);
			this.label1.TabIndex = 1;
			this.label1.Text = "ZaltaVex® License Servers require a previously configured ASP.NET Website. ";
			// 
			// _pathGroup
			// 
			this._pathGroup.Controls.Add(this.label2);
			this._pathGroup.Controls.Add(this._file);
			this._pathGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this._pathGroup.Location = new System.Drawing.Point(0, 0);
			this._pathGroup.Name = "_pathGroup";
			this._pathGroup.Size = new System.Drawing.Size(513, 128);
			this._pathGroup.TabIndex = 6;
			this._pathGroup.Text = "ASP.NET Web.config File";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(13, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(475, 30);
			this.label2.TabIndex = 1;
			this.label2.Text = "Select the location of the Web.config file of the ASP.NET website that will host " +
				"the license server.";
			// 
			// _noticeIcon
			// 
			this._noticeIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._noticeIcon.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Info;
			this._noticeIcon.Location = new System.Drawing.Point(16, 17);
			this._noticeIcon.Name = "_noticeIcon";
			this._noticeIcon.OffsetBackgroundImage = false;
			this._noticeIcon.Size = new System.Drawing.Size(16, 16);
			this._noticeIcon.TabIndex = 0;
			this._noticeIcon.TabStop = false;
			// 
			// SelectApplicationStep
			// 
			this.Controls.Add(this.panel2);
			this.Controls.Add(this._pathGroup);
			this.Name = "SelectApplicationStep";
			this.SubTitle = "Select the location of your application or config file";
			this.Title = "Select Application";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._file)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this._pathGroup.ResumeLayout(false);
			this._pathGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._noticeIcon)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.LinkLabel _gettingStartedLink;
		private ZaltaVex.AppDom.v5.OfficeTextBox _file;
		private System.Windows.Forms.OpenFileDialog _projectOFD;
		private System.Windows.Forms.Panel panel2;
		private ZaltaVex.AppDom.v5.SizeableLabel label1;
		private ZaltaVex.Licensing.v5.BufferedPictureBox _noticeIcon;
		private Elrora.Shared.Skinning.SkinnedPanel _pathGroup;
		private System.Windows.Forms.Label label2;
	}
}
