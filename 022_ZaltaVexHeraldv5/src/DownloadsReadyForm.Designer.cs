using System.Windows.Forms;
using Elrora.Shared;
using Elrora.Shared.Skinning;

namespace ZaltaVex.Herald.v5
{
	partial class DownloadsReadyForm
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
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "ZaltaVex",
            "3.2 R3179",
            "4.0",
            "1-1-2011",
            "GA"}, -1);
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "ZaltaVex Beta",
            "4.0 R4120",
            "4.0 R4200",
            "5-6-2011",
            "BETA"}, -1);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadsReadyForm));
			this._footerHighlight = new Elrora.Shared.GradientPanel();
			this.Footer = new Elrora.Shared.GradientPanel();
			this._remindMeLater = new System.Windows.Forms.Button();
			this._removeAll = new System.Windows.Forms.Button();
			this._preferences = new System.Windows.Forms.Button();
			this._install = new System.Windows.Forms.Button();
			this._bodyPanel = new Elrora.Shared.GradientPanel();
			this._contentPanel = new Elrora.Shared.Skinning.SkinnedPanel();
			this._readyLabel = new System.Windows.Forms.Label();
			this._updatesPanel = new Elrora.Shared.RoundedPanel();
			this._updatesList = new System.Windows.Forms.ListView();
			this._productHeader = new System.Windows.Forms.ColumnHeader();
			this._versionHeader = new System.Windows.Forms.ColumnHeader();
			this._releaseDateHeader = new System.Windows.Forms.ColumnHeader();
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
			this.Footer.Controls.Add(this._remindMeLater);
			this.Footer.Controls.Add(this._removeAll);
			this.Footer.Controls.Add(this._preferences);
			this.Footer.Controls.Add(this._install);
			this.Footer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Footer.GlassAlpha = 1F;
			this.Footer.GradientAngle = 90F;
			this.Footer.GradientStyle = Elrora.Shared.GradientStyle.VerticalGlassLight;
			this.Footer.Location = new System.Drawing.Point(0, 289);
			this.Footer.Name = "Footer";
			this.Footer.Size = new System.Drawing.Size(639, 39);
			this.Footer.TabIndex = 0;
			// 
			// _remindMeLater
			// 
			this._remindMeLater.DialogResult = System.Windows.Forms.DialogResult.No;
			this._remindMeLater.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._remindMeLater.Location = new System.Drawing.Point(510, 7);
			this._remindMeLater.Name = "_remindMeLater";
			this._remindMeLater.Size = new System.Drawing.Size(120, 26);
			this._remindMeLater.TabIndex = 1;
			this._remindMeLater.Text = "&Remind Me Later";
			this._remindMeLater.UseVisualStyleBackColor = true;
			this._remindMeLater.Click += new System.EventHandler(this._remindMeLater_Click);
			// 
			// _removeAll
			// 
			this._removeAll.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._removeAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._removeAll.Location = new System.Drawing.Point(108, 7);
			this._removeAll.Name = "_removeAll";
			this._removeAll.Size = new System.Drawing.Size(95, 26);
			this._removeAll.TabIndex = 3;
			this._removeAll.Text = "Remove &All";
			this._removeAll.UseVisualStyleBackColor = true;
			// 
			// _preferences
			// 
			this._preferences.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._preferences.Location = new System.Drawing.Point(7, 7);
			this._preferences.Name = "_preferences";
			this._preferences.Size = new System.Drawing.Size(95, 26);
			this._preferences.TabIndex = 2;
			this._preferences.Text = "&Preferences";
			this._preferences.UseVisualStyleBackColor = true;
			this._preferences.Click += new System.EventHandler(this._preferences_Click);
			// 
			// _install
			// 
			this._install.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._install.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._install.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._install.Location = new System.Drawing.Point(409, 7);
			this._install.Name = "_install";
			this._install.Size = new System.Drawing.Size(95, 26);
			this._install.TabIndex = 0;
			this._install.Text = "&Install Now";
			this._install.UseVisualStyleBackColor = true;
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
			this._contentPanel.Controls.Add(this._readyLabel);
			this._contentPanel.Controls.Add(this._updatesPanel);
			this._contentPanel.Controls.Add(this._notesPanel);
			this._contentPanel.Location = new System.Drawing.Point(4, 4);
			this._contentPanel.Name = "_contentPanel";
			this._contentPanel.Size = new System.Drawing.Size(632, 281);
			this._contentPanel.TabIndex = 4;
			// 
			// _readyLabel
			// 
			this._readyLabel.AutoSize = true;
			this._readyLabel.Location = new System.Drawing.Point(20, 22);
			this._readyLabel.Name = "_readyLabel";
			this._readyLabel.Size = new System.Drawing.Size(285, 13);
			this._readyLabel.TabIndex = 4;
			this._readyLabel.Text = "The following {0} product updates are ready to be installed:";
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
			// 
			// _updatesList
			// 
			this._updatesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._updatesList.BackColor = System.Drawing.Color.White;
			this._updatesList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._updatesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._productHeader,
            this._versionHeader,
            this._releaseDateHeader});
			this._updatesList.ForeColor = System.Drawing.Color.Black;
			this._updatesList.FullRowSelect = true;
			this._updatesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._updatesList.HideSelection = false;
			listViewItem1.Checked = true;
			listViewItem1.StateImageIndex = 1;
			listViewItem2.StateImageIndex = 0;
			this._updatesList.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2});
			this._updatesList.Location = new System.Drawing.Point(2, 5);
			this._updatesList.MultiSelect = false;
			this._updatesList.Name = "_updatesList";
			this._updatesList.Size = new System.Drawing.Size(591, 92);
			this._updatesList.TabIndex = 2;
			this._updatesList.UseCompatibleStateImageBehavior = false;
			this._updatesList.View = System.Windows.Forms.View.Details;
			this._updatesList.SelectedIndexChanged += new System.EventHandler(this._updatesList_SelectedIndexChanged);
			// 
			// _productHeader
			// 
			this._productHeader.Text = "Product";
			this._productHeader.Width = 451;
			// 
			// _versionHeader
			// 
			this._versionHeader.Text = "Version";
			this._versionHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._versionHeader.Width = 70;
			// 
			// _releaseDateHeader
			// 
			this._releaseDateHeader.Text = "Date";
			this._releaseDateHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._releaseDateHeader.Width = 70;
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
			this._releaseNotesLink.Location = new System.Drawing.Point(10, 73);
			this._releaseNotesLink.Name = "_releaseNotesLink";
			this._releaseNotesLink.Size = new System.Drawing.Size(77, 13);
			this._releaseNotesLink.TabIndex = 0;
			this._releaseNotesLink.TabStop = true;
			this._releaseNotesLink.Text = "Release Notes";
			this._releaseNotesLink.Visible = false;
			this._releaseNotesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._releaseNotesLink_LinkClicked);
			// 
			// _progressTimer
			// 
			this._progressTimer.Enabled = true;
			this._progressTimer.Interval = 500;
			// 
			// DownloadsReadyForm
			// 
			this.AcceptButton = this._install;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._remindMeLater;
			this.ClientSize = new System.Drawing.Size(639, 328);
			this.Controls.Add(this._footerHighlight);
			this.Controls.Add(this.Footer);
			this.Controls.Add(this._bodyPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "DownloadsReadyForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Updates Ready";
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

		private System.Windows.Forms.Button _install;
		private ListView _updatesList;
		private ColumnHeader _productHeader;
		private ColumnHeader _versionHeader;
		private ColumnHeader _releaseDateHeader;
		private Elrora.Shared.RoundedPanel _notesPanel;
		private Label _descriptionText;
		private LinkLabel _releaseNotesLink;
		private Elrora.Shared.RoundedPanel _updatesPanel;
		private Elrora.Shared.GradientPanel _bodyPanel;
		protected Elrora.Shared.GradientPanel Footer;
		private SkinnedPanel _contentPanel;
		private GradientPanel _footerHighlight;
		private RoundedPanel _notesHeader;
		private Timer _progressTimer;
		private Button _remindMeLater;
		private Button _preferences;
		private Button _removeAll;
		private Label _readyLabel;

	}
}
