/*
 * Shows an upgrade notice with the caller's message, the current license edition and serial
 * number, and two actions. The purchase link opens a URL whose query carries the serial number.
 * The enter-upgrade link runs registration and closes the dialog with OK only when registration
 * succeeds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5 {
  public class EditionNoticeForm : BaseDialog {
    public EditionNoticeForm(String message) {
      InitializeComponent();
      // Set after InitializeComponent so it replaces the designer font.
      this._noticeText.Font = this.GetFont(SizeableFontSize.Body, false, false);
      _noticeText.Text = message;
      SecureLicense license = LicenseComponent.GetLicense(false);
      // With no license this shows "Unlicensed Edition" and leaves the second line empty.
      _currentLabel.Text = String.Format("You currently have the {0}.\r\n{1}", license == null?"Unlicensed Edition":license.Type, license == null?"":license.SerialNumber);
      // With no license the serial part is empty, since C# concatenates null as an empty string.
      _purchaseLink.Url = "http://goto.vendor.example/upgrade?sn=" + (license == null?null:license.SerialNumber);
    }

    private void _purchaseLink_Click(object sender, EventArgs e) {
      // The cast relies on this handler being wired only to ShadowLabel controls; the designer
      // attaches it to _purchaseLink.
      SharedToolbox.OpenUrl(((ShadowLabel) sender).Url, true);
    }

    private void _enterUpgradeLink_Click(object sender, EventArgs e) {
      // When registration returns false the dialog stays open, so the user can still pick another
      // action.
      if (LicenseComponent.Instance.RegisterZaltaVexLicensing()) base.DialogResult = DialogResult.OK;
    }

    #region · Designer code ·
    private System.ComponentModel.IContainer components;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent() {
      this._ok = new System.Windows.Forms.Button();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this._noticeText = new Elrora.Shared.ShadowLabel();
      this._currentLabel = new Elrora.Shared.ShadowLabel();
      this._purchaseLink = new Elrora.Shared.ShadowLabel();
      this._enterUpgradeLink = new Elrora.Shared.ShadowLabel();
      this.Footer.SuspendLayout();
      this.Body.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // Footer
      // 
      this.Footer.Controls.Add(this._ok);
      this.Footer.Location = new System.Drawing.Point(0, 294);
      this.Footer.Size = new System.Drawing.Size(535, 37);
      this.Footer.TabIndex = 1;
      this.Footer.Controls.SetChildIndex(this._ok, 0);
      // 
      // Body
      // 
      this.Body.Controls.Add(this._enterUpgradeLink);
      this.Body.Controls.Add(this._purchaseLink);
      this.Body.Controls.Add(this._currentLabel);
      this.Body.Controls.Add(this._noticeText);
      this.Body.Controls.Add(this.pictureBox1);
      this.Body.Location = new System.Drawing.Point(0, 65);
      this.Body.Size = new System.Drawing.Size(535, 229);
      this.Body.TabIndex = 0;
      // 
      // HeaderPanel
      // 
      this.HeaderPanel.Size = new System.Drawing.Size(535, 64);
      // 
      // _ok
      // 
      this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._ok.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
      this._ok.Location = new System.Drawing.Point(423, 6);
      this._ok.Name = "_ok";
      this._ok.Size = new System.Drawing.Size(100, 25);
      this._ok.TabIndex = 0;
      this._ok.Text = "O&K";
      this._ok.UseVisualStyleBackColor = true;
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox1.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.EditionPlackard;
      this.pictureBox1.Location = new System.Drawing.Point(17, 16);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(155, 157);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.pictureBox1.TabIndex = 0;
      this.pictureBox1.TabStop = false;
      // 
      // _noticeText
      // 
      this._noticeText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this._noticeText.BackColor = System.Drawing.Color.Transparent;
      this._noticeText.Location = new System.Drawing.Point(185, 20);
      this._noticeText.Name = "_noticeText";
      this._noticeText.Size = new System.Drawing.Size(331, 88);
      this._noticeText.TabIndex = 2;
      this._noticeText.Text = "YOu must have the Developer Edition...";
      // 
      // _currentLabel
      // 
      this._currentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this._currentLabel.BackColor = System.Drawing.Color.Transparent;
      this._currentLabel.Location = new System.Drawing.Point(208, 101);
      this._currentLabel.Name = "_currentLabel";
      this._currentLabel.Size = new System.Drawing.Size(308, 40);
      this._currentLabel.TabIndex = 2;
      this._currentLabel.Text = "You currently have the Developer Edtion.";
      // 
      // _purchaseLink
      // 
      this._purchaseLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this._purchaseLink.BackColor = System.Drawing.Color.Transparent;
      this._purchaseLink.Location = new System.Drawing.Point(208, 159);
      this._purchaseLink.Name = "_purchaseLink";
      this._purchaseLink.Size = new System.Drawing.Size(134, 43);
      this._purchaseLink.TabIndex = 2;
      this._purchaseLink.Text = "Purchase upgrade online";
      this._purchaseLink.Url = "#";
      this._purchaseLink.Click += new System.EventHandler(this._purchaseLink_Click);
      // 
      // _enterUpgradeLink
      // 
      this._enterUpgradeLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this._enterUpgradeLink.BackColor = System.Drawing.Color.Transparent;
      this._enterUpgradeLink.Location = new System.Drawing.Point(208, 185);
      this._enterUpgradeLink.Name = "_enterUpgradeLink";
      this._enterUpgradeLink.Size = new System.Drawing.Size(157, 30);
      this._enterUpgradeLink.TabIndex = 2;
      this._enterUpgradeLink.Text = "Enter upgrade serial number";
      this._enterUpgradeLink.Url = "#";
      this._enterUpgradeLink.Click += new System.EventHandler(this._enterUpgradeLink_Click);
      // 
      // EditionNoticeForm
      // 
      this.AcceptButton = this._ok;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.ClientSize = new System.Drawing.Size(535, 331);
      this.Name = "EditionNoticeForm";
      this.SubTitle = "An upgrade is required to continue";
      this.Text = "Upgrade Required";
      this.Title = "Upgrade Required";
      this.Footer.ResumeLayout(false);
      this.Body.ResumeLayout(false);
      this.Body.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);

    }

    private Button _ok;
    private PictureBox pictureBox1;
    private ShadowLabel _purchaseLink;
    private ShadowLabel _currentLabel;
    private ShadowLabel _noticeText;
    #endregion
    private ShadowLabel _enterUpgradeLink;
  }
}
