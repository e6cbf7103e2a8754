using System;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinTree;
using ZaltaVex.AppDom.v5;
using Elrora.Shared.Skinning;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    partial class GenerateExtensionForm: BaseDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.Button _ok;

        private SkinnedPanel _dataGroup;
        private LicenseCodeTextBox _serialNumberText;

        private SizeableLabel _serialNumberLabel;
        private SizeableLabel _limitCodeLabel;
        private OfficeDateTimePicker _codeExpiresSelect;
        private SizeableLabel _codeExpiresLabel;
        private SkinnedPanel _resultGroup;
        private TextBox _resultText;
        private OfficeTextBox _limitCodeText;
        private GroupBox _initialGroup1;
        private CheckBox _connectToServer;
        private RadioButton _addOption;
        private RadioButton _absoluteOption;
        private LimitExtensionControl _selectLimit1;
        private CheckBox _threeXCode;
        private NoticePanel _noKeysPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo2 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo3 = new Elrora.Shared.PowerTip.PowerTipInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateExtensionForm));
            this._codeExpiresSelect = new ZaltaVex.AppDom.v5.OfficeDateTimePicker();
            this._limitCodeText = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this._serialNumberText = new ZaltaVex.Licensing.v5.LicenseCodeTextBox();
            this._connectToServer = new System.Windows.Forms.CheckBox();
            this._absoluteOption = new System.Windows.Forms.RadioButton();
            this._addOption = new System.Windows.Forms.RadioButton();
            this._threeXCode = new System.Windows.Forms.CheckBox();
            this._ok = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this._dataGroup = new Elrora.Shared.Skinning.SkinnedPanel();
            this._initialGroup1 = new System.Windows.Forms.GroupBox();
            this._selectLimit1 = new ZaltaVex.Licensing.EldeVan.v5.LimitExtensionControl();
            this._serialNumberLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._codeExpiresLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._limitCodeLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._resultGroup = new Elrora.Shared.Skinning.SkinnedPanel();
            this._resultText = new System.Windows.Forms.TextBox();
            this._noKeysPanel = new ZaltaVex.AppDom.v5.NoticePanel();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._codeExpiresSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._limitCodeText)).BeginInit();
            this._dataGroup.SuspendLayout();
            this._initialGroup1.SuspendLayout();
            this._resultGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._noKeysPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._connectToServer);
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new System.Drawing.Point(0, 345);
            this.Footer.Size = new System.Drawing.Size(452, 37);
            this.Footer.TabIndex = 1;
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            this.Footer.Controls.SetChildIndex(this._connectToServer, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._noKeysPanel);
            this.Body.Controls.Add(this._resultGroup);
            this.Body.Controls.Add(this._dataGroup);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(452, 280);
            this.Body.TabIndex = 0;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(452, 64);
            // 
            // _codeExpiresSelect
            // 
            this._codeExpiresSelect.Location = new System.Drawing.Point(96, 107);
            this._codeExpiresSelect.Name = "_codeExpiresSelect";
            powerTipInfo1.Control = this._codeExpiresSelect;
            powerTipInfo1.Hint = null;
            powerTipInfo1.Tip = "The date when the code can no longer be used to extend the license. ";
            this.InfoTip.SetPowerTip(this._codeExpiresSelect, powerTipInfo1);
            this._codeExpiresSelect.Size = new System.Drawing.Size(158, 23);
            this._codeExpiresSelect.TabIndex = 8;
            // 
            // _limitCodeText
            // 
            this._limitCodeText.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._limitCodeText.Location = new System.Drawing.Point(96, 78);
            this._limitCodeText.Name = "_limitCodeText";
            powerTipInfo2.Control = this._limitCodeText;
            powerTipInfo2.Hint = null;
            powerTipInfo2.Tip = "The limit code is generated on the client machine and is displayed in the limit ex" +
                    "tension dialog.";
            this.InfoTip.SetPowerTip(this._limitCodeText, powerTipInfo2);
            this._limitCodeText.Size = new System.Drawing.Size(109, 23);
            this._limitCodeText.TabIndex = 19;
            this._limitCodeText.TextChanged += new System.EventHandler(this._limitCodeText_TextChanged);
            // 
            // _serialNumberText
            // 
            this._serialNumberText.CharacterSet = null;
            this._serialNumberText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this._serialNumberText.Location = new System.Drawing.Point(18, 39);
            this._serialNumberText.Mask = null;
            this._serialNumberText.Name = "_serialNumberText";
            powerTipInfo3.Control = this._serialNumberText;
            powerTipInfo3.Hint = null;
            powerTipInfo3.Tip = "The serial number of the license to extend.";
            this.InfoTip.SetPowerTip(this._serialNumberText, powerTipInfo3);
            this._serialNumberText.Prompt = null;
            this._serialNumberText.Size = new System.Drawing.Size(409, 22);
            this._serialNumberText.TabIndex = 1;
            // 
            // _connectToServer
            // 
            this._connectToServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._connectToServer.AutoSize = true;
            this._connectToServer.BackColor = System.Drawing.Color.Transparent;
            this._connectToServer.Location = new System.Drawing.Point(66, 10);
            this._connectToServer.Name = "_connectToServer";
            this._connectToServer.Size = new System.Drawing.Size(171, 19);
            this._connectToServer.TabIndex = 10;
            this._connectToServer.Text = "Connect to license server";
            this._connectToServer.UseVisualStyleBackColor = true;
            // 
            // _absoluteOption
            // 
            this._absoluteOption.AutoSize = true;
            this._absoluteOption.Location = new System.Drawing.Point(151, 139);
            this._absoluteOption.Name = "_absoluteOption";
            this._absoluteOption.Size = new System.Drawing.Size(79, 19);
            this._absoluteOption.TabIndex = 19;
            this._absoluteOption.Text = "&Absolute";
            this._absoluteOption.UseVisualStyleBackColor = true;
            // 
            // _addOption
            // 
            this._addOption.AutoSize = true;
            this._addOption.Checked = true;
            this._addOption.Location = new System.Drawing.Point(98, 139);
            this._addOption.Name = "_addOption";
            this._addOption.Size = new System.Drawing.Size(53, 19);
            this._addOption.TabIndex = 19;
            this._addOption.TabStop = true;
            this._addOption.Text = "A&dd";
            this._addOption.UseVisualStyleBackColor = true;
            // 
            // _threeXCode
            // 
            this._threeXCode.AutoSize = true;
            this._threeXCode.Location = new System.Drawing.Point(211, 81);
            this._threeXCode.Name = "_threeXCode";
            this._threeXCode.Size = new System.Drawing.Size(49, 19);
            this._threeXCode.TabIndex = 21;
            this._threeXCode.Text = "3.x";
            this._threeXCode.UseVisualStyleBackColor = true;
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(239, 7);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 0;
            this._ok.Text = "&Generate";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.CausesValidation = false;
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(345, 7);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(100, 25);
            this._cancel.TabIndex = 1;
            this._cancel.Text = "&Close";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _dataGroup
            // 
            this._dataGroup.BackColor = System.Drawing.Color.Transparent;
            this._dataGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._dataGroup.Controls.Add(this._threeXCode);
            this._dataGroup.Controls.Add(this._addOption);
            this._dataGroup.Controls.Add(this._absoluteOption);
            this._dataGroup.Controls.Add(this._initialGroup1);
            this._dataGroup.Controls.Add(this._codeExpiresSelect);
            this._dataGroup.Controls.Add(this._limitCodeText);
            this._dataGroup.Controls.Add(this._serialNumberText);
            this._dataGroup.Controls.Add(this._serialNumberLabel);
            this._dataGroup.Controls.Add(this._codeExpiresLabel);
            this._dataGroup.Controls.Add(this._limitCodeLabel);
            this._dataGroup.Location = new System.Drawing.Point(2, 5);
            this._dataGroup.Name = "_dataGroup";
            this._dataGroup.Size = new System.Drawing.Size(450, 178);
            this._dataGroup.TabIndex = 18;
            // 
            // _initialGroup1
            // 
            this._initialGroup1.Controls.Add(this._selectLimit1);
            this._initialGroup1.Location = new System.Drawing.Point(269, 68);
            this._initialGroup1.Name = "_initialGroup1";
            this._initialGroup1.Size = new System.Drawing.Size(157, 87);
            this._initialGroup1.TabIndex = 20;
            this._initialGroup1.TabStop = false;
            this._initialGroup1.Text = "Extension";
            // 
            // _selectLimit1
            // 
            this._selectLimit1.FilterMessage = "{0} is not allowed.";
            this._selectLimit1.Location = new System.Drawing.Point(6, 19);
            this._selectLimit1.Name = "_selectLimit1";
            this._selectLimit1.Size = new System.Drawing.Size(144, 62);
            this._selectLimit1.TabIndex = 18;
            this._selectLimit1.StateUpdated += new System.EventHandler(this._selectLimit1_StateUpdated);
            // 
            // _serialNumberLabel
            // 
            this._serialNumberLabel.AutoSize = true;
            this._serialNumberLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._serialNumberLabel.Location = new System.Drawing.Point(19, 20);
            this._serialNumberLabel.Name = "_serialNumberLabel";
            this._serialNumberLabel.Size = new System.Drawing.Size(73, 13);
            this._serialNumberLabel.TabIndex = 0;
            this._serialNumberLabel.Text = "Serial Number";
            // 
            // _codeExpiresLabel
            // 
            this._codeExpiresLabel.AutoSize = true;
            this._codeExpiresLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._codeExpiresLabel.Location = new System.Drawing.Point(19, 111);
            this._codeExpiresLabel.Name = "_codeExpiresLabel";
            this._codeExpiresLabel.Size = new System.Drawing.Size(69, 13);
            this._codeExpiresLabel.TabIndex = 0;
            this._codeExpiresLabel.Text = "Code Expires";
            // 
            // _limitCodeLabel
            // 
            this._limitCodeLabel.AutoSize = true;
            this._limitCodeLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._limitCodeLabel.Location = new System.Drawing.Point(19, 81);
            this._limitCodeLabel.Name = "_limitCodeLabel";
            this._limitCodeLabel.Size = new System.Drawing.Size(56, 13);
            this._limitCodeLabel.TabIndex = 0;
            this._limitCodeLabel.Text = "Limit Code";
            // 
            // _resultGroup
            // 
            this._resultGroup.BackColor = System.Drawing.Color.Transparent;
            this._resultGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._resultGroup.Controls.Add(this._resultText);
            this._resultGroup.Location = new System.Drawing.Point(2, 181);
            this._resultGroup.Name = "_resultGroup";
            this._resultGroup.Size = new System.Drawing.Size(450, 92);
            this._resultGroup.TabIndex = 24;
            this._resultGroup.Text = "Result";
            // 
            // _resultText
            // 
            this._resultText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._resultText.BackColor = System.Drawing.SystemColors.Window;
            this._resultText.Location = new System.Drawing.Point(20, 36);
            this._resultText.Name = "_resultText";
            this._resultText.ReadOnly = true;
            this._resultText.Size = new System.Drawing.Size(403, 22);
            this._resultText.TabIndex = 19;
            // 
            // _noKeysPanel
            // 
            this._noKeysPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._noKeysPanel.IsImportant = true;
            this._noKeysPanel.LearnMorePrompt = "Pick Keys";
            this._noKeysPanel.Location = new System.Drawing.Point(0, 243);
            this._noKeysPanel.Message = "The license has not been signed.";
            this._noKeysPanel.Name = "_noKeysPanel";
            this._noKeysPanel.NoticeIcon = ((System.Drawing.Image)(resources.GetObject("_noKeysPanel.NoticeIcon")));
            this._noKeysPanel.Size = new System.Drawing.Size(449, 38);
            this._noKeysPanel.TabIndex = 26;
            this._noKeysPanel.Title = "Notice";
            this._noKeysPanel.LearnMoreClicked += new System.EventHandler(this._pickKeys_Click);
            // 
            // GenerateExtensionForm
            // 
            this.AcceptButton = this._ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(452, 382);
            this.Name = "GenerateExtensionForm";
            this.SubTitle = "Generate an extension code to renew or extend a license";
            this.Text = "Generate Extension Code";
            this.Title = "Generate Extension Code";
            this.Footer.ResumeLayout(false);
            this.Footer.PerformLayout();
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._codeExpiresSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._limitCodeText)).EndInit();
            this._dataGroup.ResumeLayout(false);
            this._dataGroup.PerformLayout();
            this._initialGroup1.ResumeLayout(false);
            this._resultGroup.ResumeLayout(false);
            this._resultGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._noKeysPanel)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
