namespace ZaltaVex.AppDom.v5
{
    partial class GettingStartedEditorControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this._logoPanel = new System.Windows.Forms.Panel();
            this._nav = new System.Windows.Forms.Panel();
            this._recentPanel = new System.Windows.Forms.Panel();
            this._recentLabel = new SizeableLabel();
            this._showOnStartupOption = new System.Windows.Forms.CheckBox();
            this._closeAfterOpeningOption = new System.Windows.Forms.CheckBox();
            this._recentList = new Infragistics.Win.Misc.UltraPanel();
            this._recentBar = new System.Windows.Forms.Panel();
            this._shortcutsPanel = new System.Windows.Forms.Panel();
            this._navSplitter = new System.Windows.Forms.Panel();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this._tabs = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this._refresh = new LinkButton();
            this._bottomPadding = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            this._nav.SuspendLayout();
            this._recentPanel.SuspendLayout();
            this._recentList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tabs)).BeginInit();
            this._tabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // _logoPanel
            // 
            this._logoPanel.BackColor = System.Drawing.SystemColors.Window;
            this._logoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._logoPanel.Location = new System.Drawing.Point(8, 16);
            this._logoPanel.Name = "_logoPanel";
            this._logoPanel.Size = new System.Drawing.Size(784, 15);
            this._logoPanel.TabIndex = 1;
            // 
            // _nav
            // 
            this._nav.BackColor = System.Drawing.SystemColors.Window;
            this._nav.Controls.Add(this._recentPanel);
            this._nav.Controls.Add(this._shortcutsPanel);
            this._nav.Dock = System.Windows.Forms.DockStyle.Left;
            this._nav.Location = new System.Drawing.Point(8, 31);
            this._nav.Name = "_nav";
            this._nav.Size = new System.Drawing.Size(300, 542);
            this._nav.TabIndex = 2;
            // 
            // _recentPanel
            // 
            this._recentPanel.Controls.Add(this._recentLabel);
            this._recentPanel.Controls.Add(this._showOnStartupOption);
            this._recentPanel.Controls.Add(this._closeAfterOpeningOption);
            this._recentPanel.Controls.Add(this._recentList);
            this._recentPanel.Controls.Add(this._recentBar);
            this._recentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._recentPanel.Location = new System.Drawing.Point(0, 35);
            this._recentPanel.Name = "_recentPanel";
            this._recentPanel.Size = new System.Drawing.Size(300, 507);
            this._recentPanel.TabIndex = 1;
            // 
            // _recentLabel
            // 
            this._recentLabel.AutoSize = true;
            this._recentLabel.FontSize = Elrora.Shared.SizeableFontSize.Medium;
            this._recentLabel.Location = new System.Drawing.Point(11, 3);
            this._recentLabel.Name = "_recentLabel";
            this._recentLabel.Size = new System.Drawing.Size(83, 16);
            this._recentLabel.TabIndex = 0;
            this._recentLabel.Text = "Recent Files";
            // 
            // _showOnStartupOption
            // 
            this._showOnStartupOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._showOnStartupOption.AutoSize = true;
            this._showOnStartupOption.Checked = true;
            this._showOnStartupOption.CheckState = System.Windows.Forms.CheckState.Checked;
            this._showOnStartupOption.Location = new System.Drawing.Point(12, 490);
            this._showOnStartupOption.Name = "_showOnStartupOption";
            this._showOnStartupOption.Size = new System.Drawing.Size(118, 18);
            this._showOnStartupOption.TabIndex = 2;
            this._showOnStartupOption.Text = "Show on startup";
            this._showOnStartupOption.UseVisualStyleBackColor = true;
            // 
            // _closeAfterOpeningOption
            // 
            this._closeAfterOpeningOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._closeAfterOpeningOption.AutoSize = true;
            this._closeAfterOpeningOption.Checked = true;
            this._closeAfterOpeningOption.CheckState = System.Windows.Forms.CheckState.Checked;
            this._closeAfterOpeningOption.Location = new System.Drawing.Point(12, 473);
            this._closeAfterOpeningOption.Name = "_closeAfterOpeningOption";
            this._closeAfterOpeningOption.Size = new System.Drawing.Size(161, 18);
            this._closeAfterOpeningOption.TabIndex = 1;
            this._closeAfterOpeningOption.Text = "Close after opening a file";
            this._closeAfterOpeningOption.UseVisualStyleBackColor = true;
            // 
            // _recentList
            // 
            this._recentList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._recentList.AutoScroll = true;
            this._recentList.Location = new System.Drawing.Point(14, 35);
            this._recentList.Name = "_recentList";
            scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2010;
            this._recentList.ScrollBarLook = scrollBarLook1;
            this._recentList.Size = new System.Drawing.Size(275, 432);
            this._recentList.TabIndex = 0;
            // 
            // _recentBar
            // 
            this._recentBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._recentBar.BackColor = System.Drawing.Color.Black;
            this._recentBar.Location = new System.Drawing.Point(91, 12);
            this._recentBar.Name = "_recentBar";
            this._recentBar.Size = new System.Drawing.Size(198, 1);
            this._recentBar.TabIndex = 1;
            // 
            // _shortcutsPanel
            // 
            this._shortcutsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._shortcutsPanel.Location = new System.Drawing.Point(0, 0);
            this._shortcutsPanel.Name = "_shortcutsPanel";
            this._shortcutsPanel.Padding = new System.Windows.Forms.Padding(14, 12, 12, 12);
            this._shortcutsPanel.Size = new System.Drawing.Size(300, 35);
            this._shortcutsPanel.TabIndex = 0;
            // 
            // _navSplitter
            // 
            this._navSplitter.BackColor = System.Drawing.Color.Black;
            this._navSplitter.Dock = System.Windows.Forms.DockStyle.Left;
            this._navSplitter.Location = new System.Drawing.Point(308, 31);
            this._navSplitter.Name = "_navSplitter";
            this._navSplitter.Size = new System.Drawing.Size(1, 542);
            this._navSplitter.TabIndex = 3;
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(13, 32);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(473, 475);
            // 
            // _tabs
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            this._tabs.ActiveTabAppearance = appearance1;
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance2.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            appearance2.FontData.SizeInPoints = 11F;
            this._tabs.Appearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            this._tabs.ClientAreaAppearance = appearance3;
            this._tabs.Controls.Add(this.ultraTabSharedControlsPage1);
            this._tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabs.Location = new System.Drawing.Point(309, 31);
            this._tabs.MinTabWidth = 80;
            this._tabs.Name = "_tabs";
            this._tabs.ScrollButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010ScrollbarButton;
            this._tabs.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this._tabs.Size = new System.Drawing.Size(483, 542);
            this._tabs.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            this._tabs.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            this._tabs.TabHeaderAreaAppearance = appearance4;
            this._tabs.TabIndex = 0;
            this._tabs.TabPadding = new System.Drawing.Size(8, 3);
            this._tabs.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this._tabs.ActiveTabChanged += new Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventHandler(this._tabs_ActiveTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(481, 521);
            // 
            // _refresh
            // 
            this._refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.BorderColor = System.Drawing.Color.Transparent;
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(97)))), ((int)(((byte)(193)))));
            appearance5.Image = Properties.Resources.Refresh;
            appearance5.TextHAlignAsString = "Left";
            this._refresh.Appearance = appearance5;
            this._refresh.AutoSize = true;
            this._refresh.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            this._refresh.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance6.FontData.UnderlineAsString = "True";
            appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(169)))), ((int)(((byte)(248)))));
            this._refresh.HotTrackAppearance = appearance6;
            this._refresh.Location = new System.Drawing.Point(714, 547);
            this._refresh.Name = "_refresh";
            this._refresh.ShowOutline = false;
            this._refresh.Size = new System.Drawing.Size(66, 20);
            this._refresh.TabIndex = 0;
            this._refresh.Text = "Refresh";
            this._refresh.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this._refresh.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this._refresh.Click += new System.EventHandler(this._refresh_Click);
            // 
            // _bottomPadding
            // 
            this._bottomPadding.BackColor = System.Drawing.SystemColors.Window;
            this._bottomPadding.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottomPadding.Location = new System.Drawing.Point(8, 573);
            this._bottomPadding.Name = "_bottomPadding";
            this._bottomPadding.Size = new System.Drawing.Size(784, 15);
            this._bottomPadding.TabIndex = 6;
            // 
            // GettingStartedEditorControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this._refresh);
            this.Controls.Add(this._tabs);
            this.Controls.Add(this._navSplitter);
            this.Controls.Add(this._nav);
            this.Controls.Add(this._logoPanel);
            this.Controls.Add(this._bottomPadding);
            this.Name = "GettingStartedEditorControl";
            this.Size = new System.Drawing.Size(800, 600);
            this.Controls.SetChildIndex(this._bottomPadding, 0);
            this.Controls.SetChildIndex(this._logoPanel, 0);
            this.Controls.SetChildIndex(this._nav, 0);
            this.Controls.SetChildIndex(this._navSplitter, 0);
            this.Controls.SetChildIndex(this._tabs, 0);
            this.Controls.SetChildIndex(this._refresh, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            this._nav.ResumeLayout(false);
            this._recentPanel.ResumeLayout(false);
            this._recentPanel.PerformLayout();
            this._recentList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._tabs)).EndInit();
            this._tabs.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel _logoPanel;
        private System.Windows.Forms.Panel _nav;
        private System.Windows.Forms.Panel _recentPanel;
        private System.Windows.Forms.Panel _shortcutsPanel;
        private System.Windows.Forms.Panel _navSplitter;
        private System.Windows.Forms.Panel _recentBar;
        private SizeableLabel _recentLabel;
        private Infragistics.Win.Misc.UltraPanel _recentList;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private System.Windows.Forms.CheckBox _showOnStartupOption;
        private System.Windows.Forms.CheckBox _closeAfterOpeningOption;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl _tabs;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private System.Windows.Forms.Panel _bottomPadding;
        private LinkButton _refresh;
    }
}
