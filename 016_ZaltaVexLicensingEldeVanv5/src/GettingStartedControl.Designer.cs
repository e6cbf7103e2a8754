namespace ZaltaVex.Licensing.EldeVan.v5
{
    partial class GettingStartedControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel _actionsPanel;
		private ZaltaVex.AppDom.v5.HighlightPanel _actions;
		private Elrora.Shared.AppleLabel _protectProjectLabel;
		private Elrora.Shared.SizedLabel _protectDescriptionLabel;
		private AppDom.v5.LinkButton _startWizard;
		private System.Windows.Forms.PictureBox _nextArrow2;
		private Elrora.Shared.AppleLabel _customizeLabel;
		private Elrora.Shared.AppleLabel _issueSerialNumbersLabel;
		private AppDom.v5.LinkButton _generateSerialNumbers;
		private AppDom.v5.LinkButton _openLicense;
		private System.Windows.Forms.PictureBox _nextArrow;
		private Elrora.Shared.SizedLabel _issueDescriptionLabel;
		private Elrora.Shared.SizedLabel _customizeDescriptionLabel;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			this._actionsPanel = new System.Windows.Forms.Panel();
			this._actions = new ZaltaVex.AppDom.v5.HighlightPanel();
			this._protectProjectLabel = new Elrora.Shared.AppleLabel();
			this._customizeLabel = new Elrora.Shared.AppleLabel();
			this._issueSerialNumbersLabel = new Elrora.Shared.AppleLabel();
			this._generateSerialNumbers = new AppDom.v5.LinkButton();
			this._openLicense = new AppDom.v5.LinkButton();
			this._startWizard = new AppDom.v5.LinkButton();
			this._nextArrow = new System.Windows.Forms.PictureBox();
			this._nextArrow2 = new System.Windows.Forms.PictureBox();
			this._issueDescriptionLabel = new Elrora.Shared.SizedLabel();
			this._customizeDescriptionLabel = new Elrora.Shared.SizedLabel();
			this._protectDescriptionLabel = new Elrora.Shared.SizedLabel();
			this._actionsPanel.SuspendLayout();
			this._actions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._nextArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nextArrow2)).BeginInit();
			this.SuspendLayout();
			// 
			// _actionsPanel
			// 
			this._actionsPanel.Controls.Add(this._actions);
			this._actionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._actionsPanel.Location = new System.Drawing.Point(0, 0);
			this._actionsPanel.Name = "_actionsPanel";
			this._actionsPanel.Padding = new System.Windows.Forms.Padding(12, 12, 12, 0);
			this._actionsPanel.Size = new System.Drawing.Size(782, 100);
			this._actionsPanel.TabIndex = 2;
			// 
			// _actions
			// 
			this._actions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._actions.Controls.Add(this._protectProjectLabel);
			this._actions.Controls.Add(this._customizeLabel);
			this._actions.Controls.Add(this._issueSerialNumbersLabel);
			this._actions.Controls.Add(this._generateSerialNumbers);
			this._actions.Controls.Add(this._openLicense);
			this._actions.Controls.Add(this._startWizard);
			this._actions.Controls.Add(this._nextArrow);
			this._actions.Controls.Add(this._nextArrow2);
			this._actions.Controls.Add(this._issueDescriptionLabel);
			this._actions.Controls.Add(this._customizeDescriptionLabel);
			this._actions.Controls.Add(this._protectDescriptionLabel);
			this._actions.Dock = System.Windows.Forms.DockStyle.Fill;
			this._actions.IsLight = true;
			this._actions.Location = new System.Drawing.Point(12, 12);
			this._actions.Name = "_actions";
			this._actions.Radius = 4;
			this._actions.Size = new System.Drawing.Size(758, 88);
			this._actions.TabIndex = 2;
			// 
			// _protectProjectLabel
			// 
			this._protectProjectLabel.AutoSize = true;
			this._protectProjectLabel.Bold = true;
			this._protectProjectLabel.FontSize = Elrora.Shared.SizeableFontSize.Larger;
			this._protectProjectLabel.Location = new System.Drawing.Point(21, 14);
			this._protectProjectLabel.Name = "_protectProjectLabel";
			this._protectProjectLabel.Size = new System.Drawing.Size(136, 13);
			this._protectProjectLabel.TabIndex = 2;
			this._protectProjectLabel.Text = "Protect VS.NET Project";
			// 
			// _customizeLabel
			// 
			this._customizeLabel.AutoSize = true;
			this._customizeLabel.Bold = true;
			this._customizeLabel.FontSize = Elrora.Shared.SizeableFontSize.Larger;
			this._customizeLabel.Location = new System.Drawing.Point(239, 14);
			this._customizeLabel.Name = "_customizeLabel";
			this._customizeLabel.Size = new System.Drawing.Size(111, 13);
			this._customizeLabel.TabIndex = 2;
			this._customizeLabel.Text = "Customize License";
			// 
			// _issueSerialNumbersLabel
			// 
			this._issueSerialNumbersLabel.AutoSize = true;
			this._issueSerialNumbersLabel.Bold = true;
			this._issueSerialNumbersLabel.FontSize = Elrora.Shared.SizeableFontSize.Larger;
			this._issueSerialNumbersLabel.Location = new System.Drawing.Point(453, 14);
			this._issueSerialNumbersLabel.Name = "_issueSerialNumbersLabel";
			this._issueSerialNumbersLabel.Size = new System.Drawing.Size(125, 13);
			this._issueSerialNumbersLabel.TabIndex = 2;
			this._issueSerialNumbersLabel.Text = "Issue Serial Numbers";
			// 
			// _generateSerialNumbers
			// 
			appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(97)))), ((int)(((byte)(193)))));
			appearance5.TextHAlignAsString = "Left";
			this._generateSerialNumbers.Appearance = appearance5;
			this._generateSerialNumbers.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this._generateSerialNumbers.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance6.FontData.UnderlineAsString = "True";
			appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(169)))), ((int)(((byte)(248)))));
			this._generateSerialNumbers.HotTrackAppearance = appearance6;
			this._generateSerialNumbers.Location = new System.Drawing.Point(449, 58);
			this._generateSerialNumbers.Name = "_generateSerialNumbers";
			this._generateSerialNumbers.ShowOutline = false;
			this._generateSerialNumbers.Size = new System.Drawing.Size(142, 20);
			this._generateSerialNumbers.TabIndex = 4;
			this._generateSerialNumbers.Tag = "LicenseGenerateSerials";
			this._generateSerialNumbers.Text = "Generate Serial Numbers";
			this._generateSerialNumbers.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this._generateSerialNumbers.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this._generateSerialNumbers.Click += new System.EventHandler(this._action_Clicked);
			// 
			// _openLicense
			// 
			appearance7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(97)))), ((int)(((byte)(193)))));
			appearance7.TextHAlignAsString = "Left";
			this._openLicense.Appearance = appearance7;
			this._openLicense.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this._openLicense.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance8.FontData.UnderlineAsString = "True";
			appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(169)))), ((int)(((byte)(248)))));
			this._openLicense.HotTrackAppearance = appearance8;
			this._openLicense.Location = new System.Drawing.Point(235, 58);
			this._openLicense.Name = "_openLicense";
			this._openLicense.ShowOutline = false;
			this._openLicense.Size = new System.Drawing.Size(85, 20);
			this._openLicense.TabIndex = 4;
			this._openLicense.Tag = "FileOpen";
			this._openLicense.Text = "Open License";
			this._openLicense.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this._openLicense.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this._openLicense.Click += new System.EventHandler(this._action_Clicked);
			// 
			// _startWizard
			// 
			appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(97)))), ((int)(((byte)(193)))));
			appearance9.TextHAlignAsString = "Left";
			this._startWizard.Appearance = appearance9;
			this._startWizard.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this._startWizard.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance10.FontData.UnderlineAsString = "True";
			appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(169)))), ((int)(((byte)(248)))));
			this._startWizard.HotTrackAppearance = appearance10;
			this._startWizard.Location = new System.Drawing.Point(17, 58);
			this._startWizard.Name = "_startWizard";
			this._startWizard.ShowOutline = false;
			this._startWizard.Size = new System.Drawing.Size(79, 20);
			this._startWizard.TabIndex = 4;
			this._startWizard.Tag = "LicenseProjectWizard";
			this._startWizard.Text = "Start Wizard";
			this._startWizard.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this._startWizard.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this._startWizard.Click += new System.EventHandler(this._action_Clicked);
			// 
			// _nextArrow
			// 
			this._nextArrow.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Getting_Started_Progress;
			this._nextArrow.Location = new System.Drawing.Point(392, 0);
			this._nextArrow.Name = "_nextArrow";
			this._nextArrow.Size = new System.Drawing.Size(45, 88);
			this._nextArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._nextArrow.TabIndex = 5;
			this._nextArrow.TabStop = false;
			// 
			// _nextArrow2
			// 
			this._nextArrow2.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Getting_Started_Progress;
			this._nextArrow2.Location = new System.Drawing.Point(174, 0);
			this._nextArrow2.Name = "_nextArrow2";
			this._nextArrow2.Size = new System.Drawing.Size(45, 88);
			this._nextArrow2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._nextArrow2.TabIndex = 5;
			this._nextArrow2.TabStop = false;
			// 
			// _issueDescriptionLabel
			// 
			this._issueDescriptionLabel.FontSize = Elrora.Shared.SizeableFontSize.Larger;
			this._issueDescriptionLabel.Location = new System.Drawing.Point(451, 29);
			this._issueDescriptionLabel.Name = "_issueDescriptionLabel";
			this._issueDescriptionLabel.Size = new System.Drawing.Size(154, 30);
			this._issueDescriptionLabel.TabIndex = 3;
			this._issueDescriptionLabel.Text = "Generate serial numbers to unlock the software.";
			// 
			// _customizeDescriptionLabel
			// 
			this._customizeDescriptionLabel.FontSize = Elrora.Shared.SizeableFontSize.Larger;
			this._customizeDescriptionLabel.Location = new System.Drawing.Point(237, 29);
			this._customizeDescriptionLabel.Name = "_customizeDescriptionLabel";
			this._customizeDescriptionLabel.Size = new System.Drawing.Size(154, 30);
			this._customizeDescriptionLabel.TabIndex = 3;
			this._customizeDescriptionLabel.Text = "Modify the default runtime.lic to suit your business rules.";
			// 
			// _protectDescriptionLabel
			// 
			this._protectDescriptionLabel.FontSize = Elrora.Shared.SizeableFontSize.Larger;
			this._protectDescriptionLabel.Location = new System.Drawing.Point(19, 29);
			this._protectDescriptionLabel.Name = "_protectDescriptionLabel";
			this._protectDescriptionLabel.Size = new System.Drawing.Size(154, 30);
			this._protectDescriptionLabel.TabIndex = 3;
			this._protectDescriptionLabel.Text = "Add copy protection to your Visual Studio project.";
			// 
			// GettingStartedControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this._actionsPanel);
			this.Name = "GettingStartedControl";
			this.Size = new System.Drawing.Size(782, 380);
			this._actionsPanel.ResumeLayout(false);
			this._actions.ResumeLayout(false);
			this._actions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._nextArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nextArrow2)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion
    }
}
