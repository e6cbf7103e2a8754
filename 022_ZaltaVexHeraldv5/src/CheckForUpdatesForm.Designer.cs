namespace ZaltaVex.Herald.v5
{
	partial class CheckForUpdatesForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "ZaltaVex",
            "3.2 R3179",
            "4.0",
            "1-1-2011",
            "GA"}, -1);
			System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "ZaltaVex Beta",
            "4.0 R4120",
            "4.0 R4200",
            "5-6-2011",
            "BETA"}, -1);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckForUpdatesForm));
			this._download = new System.Windows.Forms.Button();
			this._close = new System.Windows.Forms.Button();
			this._footerHighlight = new Elrora.Shared.GradientPanel();
			this.Footer = new Elrora.Shared.GradientPanel();
			this._preferences = new System.Windows.Forms.Button();
			this._downloadAndInstall = new System.Windows.Forms.Button();
			this._bodyPanel = new Elrora.Shared.GradientPanel();
			this._contentPanel = new Elrora.Shared.Skinning.SkinnedPanel();
			this._checkingProgress = new System.Windows.Forms.ProgressBar();
			this._statusLabel = new System.Windows.Forms.Label();
			this._updatesPanel = new Elrora.Shared.RoundedPanel();
			this._updatesList = new System.Windows.Forms.ListView();
			this._productHeader = new System.Windows.Forms.ColumnHeader();
			this._currentVersionHeader = new System.Windows.Forms.ColumnHeader();
			this._versionHeader = new System.Windows.Forms.ColumnHeader();
			this._releaseDateHeader = new System.Windows.Forms.ColumnHeader();
			this._typeHeader = new System.Windows.Forms.ColumnHeader();
			this._notesPanel = new Elrora.Shared.RoundedPanel();
			this._notesHeader = new Elrora.Shared.RoundedPanel();
			this._descriptionText = new System.Windows.Forms.Label();
			this._releaseNotesLink = new System.Windows.Forms.LinkLabel();
			this._progressTimer = new System.Windows.Forms.Timer(this.components);
			this.Footer.SuspendLayout();
			this._bodyPanel.SuspendLayout();
			this._contentPanel.SuspendLayout();
			this._updatesPanel.SuspendLayout();
			this._notesPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _download
			// 
			this._download.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._download.Enabled = false;
			this._download.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._download.Location = new System.Drawing.Point(420, 7);
			this._download.Name = "_download";
			this._download.Size = new System.Drawing.Size(95, 26);
			this._download.TabIndex = 1;
			this._download.Text = "&Download";
			this._download.UseVisualStyleBackColor = true;
			this._download.Click += new System.EventHandler(this._download_Click);
			// 
			// _close
			// 
			this._close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._close.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._close.Location = new System.Drawing.Point(534, 7);
			this._close.Name = "_close";
			this._close.Size = new System.Drawing.Size(95, 26);
			this._close.TabIndex = 2;
			this._close.Text = "&Close";
			this._close.UseVisualStyleBackColor = true;
			this._close.Click += new System.EventHandler(this._close_Click);
			// 
			// _footerHighlight
			// 
			this._footerHighlight.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this._footerHighlight.BackColor2 = System.Drawing.Color.White;
			this._footerHighlight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._footerHighlight.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._footerHighlight.GradientAngle = -90F;
			this._footerHighlight.Location = new System.Drawing.Point(0, 286);
			this._footerHighlight.Name = "_footerHighlight";
			this._footerHighlight.Size = new System.Drawing.Size(639, 3);
			this._footerHighlight.TabIndex = 22;
			// 
			// Footer
			// 
			this.Footer.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.Footer.BackColor2 = System.Drawing.SystemColors.ActiveCaption;
			this.Footer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Footer.Controls.Add(this._preferences);
			this.Footer.Controls.Add(this._downloadAndInstall);
			this.Footer.Controls.Add(this._download);
			this.Footer.Controls.Add(this._close);
			this.Footer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Footer.GlassAlpha = 1F;
			this.Footer.GradientAngle = 90;
			this.Footer.GradientStyle = Elrora.Shared.GradientStyle.LeftToRight;
			this.Footer.Location = new System.Drawing.Point(0, 289);
			this.Footer.Name = "Footer";
			this.Footer.Size = new System.Drawing.Size(639, 39);
			this.Footer.TabIndex = 0;
			// 
			// _preferences
			// 
			this._preferences.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._preferences.Location = new System.Drawing.Point(7, 7);
			this._preferences.Name = "_preferences";
			this._preferences.Size = new System.Drawing.Size(95, 26);
			this._preferences.TabIndex = 3;
			this._preferences.Text = "&Preferences";
			this._preferences.UseVisualStyleBackColor = true;
			this._preferences.Click += new System.EventHandler(this._preferences_Click);
			// 
			// _downloadAndInstall
			// 
			this._downloadAndInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._downloadAndInstall.Enabled = false;
			this._downloadAndInstall.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._downloadAndInstall.Location = new System.Drawing.Point(279, 7);
			this._downloadAndInstall.Name = "_downloadAndInstall";
			this._downloadAndInstall.Size = new System.Drawing.Size(135, 26);
			this._downloadAndInstall.TabIndex = 0;
			this._downloadAndInstall.Text = "Download && &Install";
			this._downloadAndInstall.UseVisualStyleBackColor = true;
			this._downloadAndInstall.Click += new System.EventHandler(this._downloadAndInstall_Click);
			// 
			// _bodyPanel
			// 
			this._bodyPanel.BackColor2 = System.Drawing.SystemColors.ControlDark;
			this._bodyPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._bodyPanel.Controls.Add(this._contentPanel);
			this._bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._bodyPanel.GlassCoverage = 0.4F;
			this._bodyPanel.GradientAngle = -90F;
			this._bodyPanel.Location = new System.Drawing.Point(0, 0);
			this._bodyPanel.Name = "_bodyPanel";
			this._bodyPanel.Size = new System.Drawing.Size(639, 328);
			this._bodyPanel.TabIndex = 4;
			// 
			// _contentPanel
			// 
			this._contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._contentPanel.BackColor = System.Drawing.Color.Transparent;
			this._contentPanel.Controls.Add(this._checkingProgress);
			this._contentPanel.Controls.Add(this._statusLabel);
			this._contentPanel.Controls.Add(this._updatesPanel);
			this._contentPanel.Controls.Add(this._notesPanel);
			this._contentPanel.Location = new System.Drawing.Point(4, 4);
			this._contentPanel.Name = "_contentPanel";
			this._contentPanel.Size = new System.Drawing.Size(632, 281);
			this._contentPanel.TabIndex = 4;
			// 
			// _checkingProgress
			// 
			this._checkingProgress.Location = new System.Drawing.Point(23, 46);
			this._checkingProgress.Name = "_checkingProgress";
			this._checkingProgress.Size = new System.Drawing.Size(168, 20);
			this._checkingProgress.TabIndex = 4;
			// 
			// _statusLabel
			// 
			this._statusLabel.AutoSize = true;
			this._statusLabel.Location = new System.Drawing.Point(20, 22);
			this._statusLabel.Name = "_statusLabel";
			this._statusLabel.Size = new System.Drawing.Size(282, 13);
			this._statusLabel.TabIndex = 4;
			this._statusLabel.Text = "The following {0} product updates are ready to be installed";
			// 
			// _updatesPanel
			// 
			this._updatesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._updatesPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._updatesPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this._updatesPanel.Controls.Add(this._updatesList);
			this._updatesPanel.ForeColor = System.Drawing.Color.Black;
			this._updatesPanel.Location = new System.Drawing.Point(17, 52);
			this._updatesPanel.Name = "_updatesPanel";
			this._updatesPanel.PanelColor = System.Drawing.Color.White;
			this._updatesPanel.ShowBorder = true;
			this._updatesPanel.Size = new System.Drawing.Size(594, 102);
			this._updatesPanel.TabIndex = 3;
			this._updatesPanel.Visible = false;
			// 
			// _updatesList
			// 
			this._updatesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._updatesList.BackColor = System.Drawing.Color.White;
			this._updatesList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._updatesList.CheckBoxes = true;
			this._updatesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._productHeader,
            this._currentVersionHeader,
            this._versionHeader,
            this._releaseDateHeader,
            this._typeHeader});
			this._updatesList.ForeColor = System.Drawing.Color.Black;
			this._updatesList.FullRowSelect = true;
			this._updatesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._updatesList.HideSelection = false;
			listViewItem3.Checked = true;
			listViewItem3.StateImageIndex = 1;
			listViewItem4.StateImageIndex = 0;
			this._updatesList.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem3,
            listViewItem4});
			this._updatesList.Location = new System.Drawing.Point(2, 5);
			this._updatesList.MultiSelect = false;
			this._updatesList.Name = "_updatesList";
			this._updatesList.Size = new System.Drawing.Size(591, 92);
			this._updatesList.TabIndex = 2;
			this._updatesList.UseCompatibleStateImageBehavior = false;
			this._updatesList.View = System.Windows.Forms.View.Details;
			this._updatesList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._updatesList_ItemChecked);
			this._updatesList.SelectedIndexChanged += new System.EventHandler(this._updatesList_SelectedIndexChanged);
			// 
			// _productHeader
			// 
			this._productHeader.Text = "Product";
			this._productHeader.Width = 321;
			// 
			// _currentVersionHeader
			// 
			this._currentVersionHeader.Text = "Current";
			this._currentVersionHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._currentVersionHeader.Width = 70;
			// 
			// _versionHeader
			// 
			this._versionHeader.Text = "New";
			this._versionHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._versionHeader.Width = 70;
			// 
			// _releaseDateHeader
			// 
			this._releaseDateHeader.Text = "Date";
			this._releaseDateHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._releaseDateHeader.Width = 70;
			// 
			// _typeHeader
			// 
			this._typeHeader.Text = "Type";
			// 
			// _notesPanel
			// 
			this._notesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._notesPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._notesPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this._notesPanel.Controls.Add(this._notesHeader);
			this._notesPanel.Controls.Add(this._descriptionText);
			this._notesPanel.Controls.Add(this._releaseNotesLink);
			this._notesPanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(56)))), ((int)(((byte)(79)))));
			this._notesPanel.Location = new System.Drawing.Point(17, 160);
			this._notesPanel.Name = "_notesPanel";
			this._notesPanel.PanelColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this._notesPanel.Size = new System.Drawing.Size(594, 98);
			this._notesPanel.TabIndex = 3;
			this._notesPanel.Visible = false;
			// 
			// _notesHeader
			// 
			this._notesHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._notesHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this._notesHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this._notesHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(108)))), ((int)(((byte)(125)))));
			this._notesHeader.Location = new System.Drawing.Point(0, 0);
			this._notesHeader.Name = "_notesHeader";
			this._notesHeader.PanelColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(209)))));
			this._notesHeader.RoundBottom = false;
			this._notesHeader.Size = new System.Drawing.Size(594, 10);
			this._notesHeader.TabIndex = 4;
			// 
			// _descriptionText
			// 
			this._descriptionText.Location = new System.Drawing.Point(10, 19);
			this._descriptionText.Name = "_descriptionText";
			this._descriptionText.Size = new System.Drawing.Size(569, 52);
			this._descriptionText.TabIndex = 0;
			// 
			// _releaseNotesLink
			// 
			this._releaseNotesLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._releaseNotesLink.AutoSize = true;
			this._releaseNotesLink.LinkColor = System.Drawing.Color.SteelBlue;
			this._releaseNotesLink.Location = new System.Drawing.Point(11, 73);
			this._releaseNotesLink.Name = "_releaseNotesLink";
			this._releaseNotesLink.Size = new System.Drawing.Size(77, 13);
			this._releaseNotesLink.TabIndex = 0;
			this._releaseNotesLink.TabStop = true;
			this._releaseNotesLink.Text = "Release Notes";
			this._releaseNotesLink.Visible = false;
			this._releaseNotesLink.Click += new System.EventHandler(this._releaseNotesLink_Click);
			// 
			// _progressTimer
			// 
			this._progressTimer.Enabled = true;
			this._progressTimer.Interval = 500;
			this._progressTimer.Tick += new System.EventHandler(this._progressTimer_Tick);
			// 
			// CheckForUpdatesForm
			// 
			this.AcceptButton = this._downloadAndInstall;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._close;
			this.ClientSize = new System.Drawing.Size(639, 328);
			this.Controls.Add(this._footerHighlight);
			this.Controls.Add(this.Footer);
			this.Controls.Add(this._bodyPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "CheckForUpdatesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Checking Updates";
			this.Footer.ResumeLayout(false);
			this._bodyPanel.ResumeLayout(false);
			this._contentPanel.ResumeLayout(false);
			this._contentPanel.PerformLayout();
			this._updatesPanel.ResumeLayout(false);
			this._notesPanel.ResumeLayout(false);
			this._notesPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.Button _download;
		private System.Windows.Forms.Button _close;
		private System.Windows.Forms.Button _preferences;
		private System.Windows.Forms.ListView _updatesList;
		private System.Windows.Forms.ColumnHeader _productHeader;
		private System.Windows.Forms.ColumnHeader _currentVersionHeader;
		private System.Windows.Forms.ColumnHeader _versionHeader;
		private System.Windows.Forms.ColumnHeader _releaseDateHeader;
		private Elrora.Shared.RoundedPanel _notesPanel;
		private System.Windows.Forms.Label _descriptionText;
		private System.Windows.Forms.LinkLabel _releaseNotesLink;
		private Elrora.Shared.RoundedPanel _updatesPanel;
		private Elrora.Shared.GradientPanel _bodyPanel;
		protected Elrora.Shared.GradientPanel Footer;
		private Elrora.Shared.Skinning.SkinnedPanel _contentPanel;
		private Elrora.Shared.GradientPanel _footerHighlight;
		private System.Windows.Forms.ColumnHeader _typeHeader;
		private Elrora.Shared.RoundedPanel _notesHeader;
		private System.Windows.Forms.Button _downloadAndInstall;
		private System.Windows.Forms.ProgressBar _checkingProgress;
		private System.Windows.Forms.Timer _progressTimer;
		private System.Windows.Forms.Label _statusLabel;
	}
}
