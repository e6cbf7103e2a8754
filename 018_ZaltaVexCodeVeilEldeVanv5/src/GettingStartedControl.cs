/*
 * Shows a header strip of subscription labels and two link buttons, optionally above a feed view.
 * The Feed constructor also adds a GettingStartedFeedControl that fills the control. Both link
 * buttons run the command named by their Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.v5.GettingStarted;
using Elrora.Shared;

namespace ZaltaVex.CodeVeil.EldeVan.v5
{
    public class GettingStartedControl : UserControl
    {
        public GettingStartedControl()
        {
            InitializeComponent();
        }

        public GettingStartedControl(Feed feed)
        {
            InitializeComponent();

            FeedControl = new GettingStartedFeedControl(feed, false) { Dock = DockStyle.Fill };
            Controls.Add(FeedControl);
            FeedControl.SendToBack();
        }

        /// <summary>
        /// The sender's Tag, "MyProducts" or "MySubscription", names the command that
        /// CommandMenu.Instance looks up and executes at once.
        /// </summary>
        void OnLinkButtonClick(object sender, EventArgs e)
        {
            CommandMenu.Instance.FindCommand(((Control)sender).Tag as string).Execute();
        }

        protected override void Dispose(bool disposing)
        {
            // The component container is disposed only on an explicit dispose and when it exists.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.highlightPanel = new ZaltaVex.AppDom.v5.HighlightPanel();
            this.titleLabel = new Elrora.Shared.AppleLabel();
            this.subtitleLabel = new Elrora.Shared.AppleLabel();
            this.rightLinkButton = new ZaltaVex.AppDom.v5.LinkButton();
            this.leftLinkButton = new ZaltaVex.AppDom.v5.LinkButton();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.rightDetailLabel = new Elrora.Shared.SizedLabel();
            this.leftDetailLabel = new Elrora.Shared.SizedLabel();
            this.headerPanel.SuspendLayout();
            this.highlightPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.highlightPanel);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "wr";
            this.headerPanel.Padding = new System.Windows.Forms.Padding(12, 12, 12, 0);
            this.headerPanel.Size = new System.Drawing.Size(782, 100);
            this.headerPanel.TabIndex = 2;
            // 
            // highlightPanel
            // 
            this.highlightPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.highlightPanel.Controls.Add(this.titleLabel);
            this.highlightPanel.Controls.Add(this.subtitleLabel);
            this.highlightPanel.Controls.Add(this.rightLinkButton);
            this.highlightPanel.Controls.Add(this.leftLinkButton);
            this.highlightPanel.Controls.Add(this.logoPictureBox);
            this.highlightPanel.Controls.Add(this.rightDetailLabel);
            this.highlightPanel.Controls.Add(this.leftDetailLabel);
            this.highlightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.highlightPanel.Inflated = true;
            this.highlightPanel.Location = new System.Drawing.Point(12, 12);
            this.highlightPanel.Name = "ws";
            this.highlightPanel.Radius = 4;
            this.highlightPanel.Size = new System.Drawing.Size(758, 88);
            this.highlightPanel.TabIndex = 2;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Bold = true;
            this.titleLabel.FontSize = Elrora.Shared.SizeableFontSize.Medium;
            this.titleLabel.Location = new System.Drawing.Point(21, 14);
            this.titleLabel.Name = "wt";
            this.titleLabel.Size = new System.Drawing.Size(99, 13);
            this.titleLabel.TabIndex = 2;
            this.titleLabel.Text = "Subscription Date:";
            // 
            // subtitleLabel
            // 
            this.subtitleLabel.AutoSize = true;
            this.subtitleLabel.Bold = true;
            this.subtitleLabel.FontSize = Elrora.Shared.SizeableFontSize.Medium;
            this.subtitleLabel.Location = new System.Drawing.Point(239, 14);
            this.subtitleLabel.Name = "wx";
            this.subtitleLabel.Size = new System.Drawing.Size(113, 13);
            this.subtitleLabel.TabIndex = 2;
            this.subtitleLabel.Text = "Subscription Status:";
            // 
            // rightLinkButton
            // 
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(97)))), ((int)(((byte)(193)))));
            appearance1.TextHAlignAsString = "Left";
            this.rightLinkButton.Appearance = appearance1;
            this.rightLinkButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.rightLinkButton.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance2.FontData.UnderlineAsString = "True";
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(169)))), ((int)(((byte)(248)))));
            this.rightLinkButton.HotTrackAppearance = appearance2;
            this.rightLinkButton.Location = new System.Drawing.Point(235, 58);
            this.rightLinkButton.Name = "wy";
            this.rightLinkButton.ShowFocusRect = false;
            this.rightLinkButton.Size = new System.Drawing.Size(89, 20);
            this.rightLinkButton.TabIndex = 4;
            this.rightLinkButton.Tag = "MySubscription";
            this.rightLinkButton.Text = "My Subscription";
            this.rightLinkButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.rightLinkButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.rightLinkButton.Click += new System.EventHandler(this.OnLinkButtonClick);
            // 
            // leftLinkButton
            // 
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(97)))), ((int)(((byte)(193)))));
            appearance4.TextHAlignAsString = "Left";
            this.leftLinkButton.Appearance = appearance4;
            this.leftLinkButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.leftLinkButton.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance3.FontData.UnderlineAsString = "True";
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(169)))), ((int)(((byte)(248)))));
            this.leftLinkButton.HotTrackAppearance = appearance3;
            this.leftLinkButton.Location = new System.Drawing.Point(17, 58);
            this.leftLinkButton.Name = "wv";
            this.leftLinkButton.ShowFocusRect = false;
            this.leftLinkButton.Size = new System.Drawing.Size(75, 20);
            this.leftLinkButton.TabIndex = 4;
            this.leftLinkButton.Tag = "MyProducts";
            this.leftLinkButton.Text = "My Products";
            this.leftLinkButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.leftLinkButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.leftLinkButton.Click += new System.EventHandler(this.OnLinkButtonClick);
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = global::ZaltaVex.CodeVeil.EldeVan.v5.Assets.AppResources.Icon15;
            this.logoPictureBox.Location = new System.Drawing.Point(174, 0);
            this.logoPictureBox.Name = "ww";
            this.logoPictureBox.Size = new System.Drawing.Size(45, 88);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.logoPictureBox.TabIndex = 5;
            this.logoPictureBox.TabStop = false;
            // 
            // rightDetailLabel
            // 
            this.rightDetailLabel.FontSize = Elrora.Shared.SizeableFontSize.Medium;
            this.rightDetailLabel.Location = new System.Drawing.Point(237, 29);
            this.rightDetailLabel.Name = "wz";
            this.rightDetailLabel.Size = new System.Drawing.Size(154, 30);
            this.rightDetailLabel.TabIndex = 3;
            this.rightDetailLabel.Text = "-None-";
            // 
            // leftDetailLabel
            // 
            this.leftDetailLabel.FontSize = Elrora.Shared.SizeableFontSize.Medium;
            this.leftDetailLabel.Location = new System.Drawing.Point(19, 29);
            this.leftDetailLabel.Name = "wu";
            this.leftDetailLabel.Size = new System.Drawing.Size(154, 30);
            this.leftDetailLabel.TabIndex = 3;
            this.leftDetailLabel.Text = "-None-";
            // 
            // GettingStartedControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.headerPanel);
            this.Name = "GettingStartedControl";
            this.Size = new System.Drawing.Size(782, 380);
            this.headerPanel.ResumeLayout(false);
            this.highlightPanel.ResumeLayout(false);
            this.highlightPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Null when built by the parameterless constructor; only the Feed constructor sets it.
        /// </summary>
        internal ZaltaVex.AppDom.v5.GettingStarted.GettingStartedFeedControl FeedControl;

        internal System.ComponentModel.IContainer components;
        internal Panel headerPanel;
        internal HighlightPanel highlightPanel;
        internal Elrora.Shared.AppleLabel titleLabel;
        internal Elrora.Shared.SizedLabel leftDetailLabel;
        internal LinkButton leftLinkButton;
        internal PictureBox logoPictureBox;
        internal Elrora.Shared.AppleLabel subtitleLabel;
        internal LinkButton rightLinkButton;
        internal Elrora.Shared.SizedLabel rightDetailLabel;

        #endregion
    }
}
