namespace ZaltaVex.AppDom.v5
{
    public partial class TranslationProjectOptionsForm
    {
        private void InitializeComponent()
        {
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo2 = new Elrora.Shared.PowerTip.PowerTipInfo();
            this._targetAssemblyText = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this._strongNameKeysText = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this._cancel = new System.Windows.Forms.Button();
            this._ok = new System.Windows.Forms.Button();
            this._targetAssemblyLabel = new Elrora.Shared.ShadowLabel();
            this._strongNameKeysLabel = new Elrora.Shared.ShadowLabel();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._targetAssemblyText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._strongNameKeysText)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._ok);
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Location = new System.Drawing.Point(0, 231);
            this.Footer.Size = new System.Drawing.Size(473, 37);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._strongNameKeysText);
            this.Body.Controls.Add(this._targetAssemblyText);
            this.Body.Controls.Add(this._strongNameKeysLabel);
            this.Body.Controls.Add(this._targetAssemblyLabel);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(473, 161);
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(473, 64);
            // 
            // _targetAssemblyText
            // 
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.Image = ZaltaVex.AppDom.v5.Properties.Resources.FileOpen;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton();
            editorButton2.Appearance = appearance1;
            editorButton2.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            editorButton2.Width = 24;
            this._targetAssemblyText.ButtonsRight.Add(editorButton2);
            this._targetAssemblyText.Location = new System.Drawing.Point(11, 37);
            this._targetAssemblyText.Name = "_targetAssemblyText";
            powerTipInfo1.Control = this._targetAssemblyText;
            powerTipInfo1.Hint = null;
            powerTipInfo1.Tip = "Path to the assembly that will use the translated resources.";
            this.InfoTip.SetPowerTip(this._targetAssemblyText, powerTipInfo1);
            this._targetAssemblyText.Size = new System.Drawing.Size(450, 23);
            this._targetAssemblyText.TabIndex = 1;
            this._targetAssemblyText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._targetAssemblyText_EditorButtonClick);
            // 
            // _strongNameKeysText
            // 
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            appearance2.Image = ZaltaVex.AppDom.v5.Properties.Resources.FileOpen;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            Infragistics.Win.UltraWinEditors.EditorButton editorButton6 = new Infragistics.Win.UltraWinEditors.EditorButton();
            editorButton6.Appearance = appearance2;
            editorButton6.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            editorButton6.Width = 24;
            this._strongNameKeysText.ButtonsRight.Add(editorButton6);
            this._strongNameKeysText.Location = new System.Drawing.Point(11, 97);
            this._strongNameKeysText.Name = "_strongNameKeysText";
            powerTipInfo2.Control = this._strongNameKeysText;
            powerTipInfo2.Hint = null;
            powerTipInfo2.Tip = "Path to the strong name keys to use when signing the translated assemblies. ";
            this.InfoTip.SetPowerTip(this._strongNameKeysText, powerTipInfo2);
            this._strongNameKeysText.Size = new System.Drawing.Size(450, 23);
            this._strongNameKeysText.TabIndex = 1;
            this._strongNameKeysText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._strongNameKeysText_EditorButtonClick);
            // 
            // _cancel
            // 
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(381, 5);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(80, 27);
            this._cancel.TabIndex = 3;
            this._cancel.Text = "&Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _ok
            // 
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(295, 5);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(80, 27);
            this._ok.TabIndex = 3;
            this._ok.Text = "O&K";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _targetAssemblyLabel
            // 
            this._targetAssemblyLabel.AutoSize = true;
            this._targetAssemblyLabel.BackColor = System.Drawing.Color.Transparent;
            this._targetAssemblyLabel.Location = new System.Drawing.Point(12, 18);
            this._targetAssemblyLabel.Name = "_targetAssemblyLabel";
            this._targetAssemblyLabel.Size = new System.Drawing.Size(89, 15);
            this._targetAssemblyLabel.TabIndex = 0;
            this._targetAssemblyLabel.Text = "Target Assembly";
            // 
            // _strongNameKeysLabel
            // 
            this._strongNameKeysLabel.AutoSize = true;
            this._strongNameKeysLabel.BackColor = System.Drawing.Color.Transparent;
            this._strongNameKeysLabel.Location = new System.Drawing.Point(12, 78);
            this._strongNameKeysLabel.Name = "_strongNameKeysLabel";
            this._strongNameKeysLabel.Size = new System.Drawing.Size(99, 15);
            this._strongNameKeysLabel.TabIndex = 0;
            this._strongNameKeysLabel.Text = "Strong Name Keys";
            // 
            // TranslationProjectOptionsForm
            // 
            this.AcceptButton = this._ok;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(473, 268);
            this.Name = "TranslationProjectOptionsForm";
            this.Text = "Translation Project Options";
            this.Title = "Translation Project Options";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._targetAssemblyText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._strongNameKeysText)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button _ok;
        private ZaltaVex.AppDom.v5.OfficeTextBox _targetAssemblyText;
        private Elrora.Shared.ShadowLabel _targetAssemblyLabel;
        private ZaltaVex.AppDom.v5.OfficeTextBox _strongNameKeysText;
        private Elrora.Shared.ShadowLabel _strongNameKeysLabel;
        private System.Windows.Forms.Button _cancel;
    }
}
