/*
 * Lets a user pick a known license key and an expiry date, turn them into a developer-mode code,
 * and save that code as a pair of .REG files. The constructor fills the key list and sets a
 * default expiry. Choosing a key enables Generate. Generate puts the code in the read-only result
 * box and enables Save. Save writes an enabling file plus a matching disabling file beside it, so
 * it depends on text that Generate produced.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinGrid;

using Elrora.Shared.PowerTip;
using Elrora.Shared.Skinning;

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class GenerateDeveloperModeKeyForm : BaseDialog
    {
        /// <summary>
        /// {0} receives the generated code, giving a registry import that sets DeveloperMode under
        /// the current user's key.
        /// </summary>
        private const string CreateREGTemplate = "Windows Registry Editor Version 5.00\r\n" +
            "\r\n" +
            "[HKEY_CURRENT_USER\\Software\\ELRORA INC\\ZaltaVex\\v4.0]\r\n" +
            "\"DeveloperMode\"=\"{0}\"\r\n";

        /// <summary>
        /// In a .REG file, the "=-" value syntax deletes DeveloperMode, which undoes the enabling
        /// file.
        /// </summary>
        private const string DeleteREGTemplate = "Windows Registry Editor Version 5.00\r\n" +
            "\r\n" +
            "[HKEY_CURRENT_USER\\Software\\ELRORA INC\\ZaltaVex\\v4.0]\r\n" +
            "\"DeveloperMode\"=-\r\n";

        OfficeDateTimePicker _expiresSelect;
        SizeableLabel sizeableLabel1;
        OfficeComboBox _licenseKeysSelect;
        SizeableLabel _keysLabel;
        SkinnedPanel _resultGroup;
        TextBox _resultText;
        Button _cancel;
        Button _ok;
        private Button _save;

        public GenerateDeveloperModeKeyForm()
            : base()
        {
            this.InitializeComponent();

            this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Generate%20Developer%20Mode%20Key%20Form.html";

            foreach (ZaltaVex.Licensing.Management.v5.LicenseKey key in KeyManager.GetKnownKeys())
                _licenseKeysSelect.Items.Add(key);

            // The default expiry is midnight three days after today's UTC date, not three days
            // from the current time.
            _expiresSelect.Value = DateTime.UtcNow.Date.AddDays(3);
            // Generate stays disabled until a key is selected in the list.
            _ok.Enabled = false;
        }

        private void InitializeComponent()
        {
            PowerTipInfo powerTipInfo1 = new PowerTipInfo();
            PowerTipInfo powerTipInfo2 = new PowerTipInfo();
            PowerTipInfo powerTipInfo3 = new PowerTipInfo();
            this._licenseKeysSelect = new ZaltaVex.AppDom.v5.OfficeComboBox();
            this._expiresSelect = new ZaltaVex.AppDom.v5.OfficeDateTimePicker();
            this._save = new System.Windows.Forms.Button();
            this._keysLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this.sizeableLabel1 = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._resultGroup = new Elrora.Shared.Skinning.SkinnedPanel();
            this._resultText = new System.Windows.Forms.TextBox();
            this._cancel = new System.Windows.Forms.Button();
            this._ok = new System.Windows.Forms.Button();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._licenseKeysSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._expiresSelect)).BeginInit();
            this._resultGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Controls.Add(this._ok);
            this.Footer.Controls.Add(this._save);
            this.Footer.Location = new System.Drawing.Point(0, 247);
            this.Footer.Size = new System.Drawing.Size(396, 37);
            this.Footer.Controls.SetChildIndex(this._save, 0);
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._resultGroup);
            this.Body.Controls.Add(this._expiresSelect);
            this.Body.Controls.Add(this._licenseKeysSelect);
            this.Body.Controls.Add(this.sizeableLabel1);
            this.Body.Controls.Add(this._keysLabel);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(396, 182);
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(396, 64);
            // 
            // _licenseKeysSelect
            // 
            this._licenseKeysSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            powerTipInfo1.Control = this._licenseKeysSelect;
            powerTipInfo1.Hint = null;
            powerTipInfo1.Tip = "The license keys for the product to enable developer mode on.";
            this.InfoTip.SetPowerTip(this._licenseKeysSelect, powerTipInfo1);
            this._licenseKeysSelect.Location = new System.Drawing.Point(122, 13);
            this._licenseKeysSelect.Name = "_licenseKeysSelect";
            this._licenseKeysSelect.Size = new System.Drawing.Size(258, 23);
            this._licenseKeysSelect.TabIndex = 6;
            this._licenseKeysSelect.SelectionChanged += new System.EventHandler(this._licenseKeysSelect_SelectedIndexChanged);
            // 
            // _expiresSelect
            // 
            powerTipInfo2.Control = this._expiresSelect;
            powerTipInfo2.Hint = null;
            powerTipInfo2.Tip = "Date when the code expires.";
            this.InfoTip.SetPowerTip(this._expiresSelect, powerTipInfo2);
            this._expiresSelect.Location = new System.Drawing.Point(122, 44);
            this._expiresSelect.Name = "_expiresSelect";
            this._expiresSelect.Size = new System.Drawing.Size(258, 23);
            this._expiresSelect.TabIndex = 7;
            // 
            // _save
            // 
            this._save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._save.Enabled = false;
            this._save.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._save.ForeColor = System.Drawing.SystemColors.ControlText;
            this._save.Location = new System.Drawing.Point(178, 6);
            this._save.Name = "_save";
            powerTipInfo3.Control = this._save;
            powerTipInfo3.Hint = null;
            powerTipInfo3.Tip = "Save as a .REG file that users can simply double-click to enable.";
            this.InfoTip.SetPowerTip(this._save, powerTipInfo3);
            this._save.Size = new System.Drawing.Size(100, 25);
            this._save.TabIndex = 3;
            this._save.Text = "&Save";
            this._save.UseVisualStyleBackColor = true;
            this._save.Click += new System.EventHandler(this._save_Click);
            // 
            // _keysLabel
            // 
            this._keysLabel.AutoSize = true;
            this._keysLabel.BackColor = System.Drawing.Color.Transparent;
            this._keysLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._keysLabel.Location = new System.Drawing.Point(13, 16);
            this._keysLabel.Name = "_keysLabel";
            this._keysLabel.Size = new System.Drawing.Size(76, 14);
            this._keysLabel.TabIndex = 5;
            this._keysLabel.Text = "License Keys";
            // 
            // sizeableLabel1
            // 
            this.sizeableLabel1.AutoSize = true;
            this.sizeableLabel1.BackColor = System.Drawing.Color.Transparent;
            this.sizeableLabel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.sizeableLabel1.Location = new System.Drawing.Point(13, 50);
            this.sizeableLabel1.Name = "sizeableLabel1";
            this.sizeableLabel1.Size = new System.Drawing.Size(45, 14);
            this.sizeableLabel1.TabIndex = 5;
            this.sizeableLabel1.Text = "Expires";
            // 
            // _resultGroup
            // 
            this._resultGroup.BackColor = System.Drawing.Color.Transparent;
            this._resultGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._resultGroup.Controls.Add(this._resultText);
            this._resultGroup.Location = new System.Drawing.Point(8, 82);
            this._resultGroup.Name = "_resultGroup";
            this._resultGroup.Size = new System.Drawing.Size(381, 88);
            this._resultGroup.TabIndex = 8;
            this._resultGroup.Text = "Result";
            // 
            // _resultText
            // 
            this._resultText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._resultText.BackColor = System.Drawing.SystemColors.Window;
            this._resultText.Location = new System.Drawing.Point(16, 38);
            this._resultText.Name = "_resultText";
            this._resultText.ReadOnly = true;
            this._resultText.Size = new System.Drawing.Size(345, 22);
            this._resultText.TabIndex = 0;
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.CausesValidation = false;
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(284, 6);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(100, 25);
            this._cancel.TabIndex = 4;
            this._cancel.Text = "&Close";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(72, 6);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 3;
            this._ok.Text = "&Generate";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // GenerateDeveloperModeKeyForm
            // 
            this.AcceptButton = this._ok;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(396, 284);
            this.Name = "GenerateDeveloperModeKeyForm";
            this.SubTitle = "Generate a key to enable developer mode without recompiling";
            this.Text = "Generate Developer Mode Key";
            this.Title = "Generate Developer Mode Key";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._licenseKeysSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._expiresSelect)).EndInit();
            this._resultGroup.ResumeLayout(false);
            this._resultGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        private void _licenseKeysSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex -1 means nothing is selected, so Generate is clickable only while a
            // key is chosen.
            _ok.Enabled = _licenseKeysSelect.SelectedIndex != -1;
        }

        private void _ok_Click(object sender, EventArgs e)
        {
            if (_licenseKeysSelect.SelectedItem == null)
                return;

            // DataValue holds the LicenseKey object added to the list in the constructor.
            ZaltaVex.Licensing.Management.v5.LicenseKey key = _licenseKeysSelect.SelectedItem.DataValue as ZaltaVex.Licensing.Management.v5.LicenseKey;

            _resultText.Text = key.MakeDeveloperModeCode(_expiresSelect.DateTime);
            _save.Enabled = true;
        }

        private void _save_Click(object sender, EventArgs e)
        {
            // There is nothing to save until Generate has produced a code.
            if (_resultText.Text.Length == 0)
                return;

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = "Save Developer Mode .REG shortcuts";
                dlg.FileName = "Enable Developer Mode.reg";
                dlg.Filter = ".REG files (*.reg)|*.reg|All Files (*.*)|*.*";

                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                using (StreamWriter writer = new StreamWriter(dlg.FileName, false))
                {
                    writer.Write(CreateREGTemplate, _resultText.Text);
                    writer.Flush();
                }

                // The disabling file name comes from the chosen name: "Enable Developer Mode.reg"
                // becomes "Disable Developer Mode.reg", and "keys.reg" becomes "keys
                // (Disable).reg".
                string inverse = Path.GetFileName(dlg.FileName);
                if (inverse.IndexOf("Enable") >= 0)
                    inverse = inverse.Replace("Enable", "Disable");
                else
                    inverse = Path.GetFileNameWithoutExtension(inverse) + " (Disable).reg";

                // The disabling file goes in the same folder as the enabling one and overwrites
                // any existing file of that name.
                using (StreamWriter writer = new StreamWriter(Path.Combine(Path.GetDirectoryName(dlg.FileName), inverse)))
                {
                    writer.Write(DeleteREGTemplate);
                    writer.Flush();
                }


            }
        }
    }
}
