/*
 * Dialog that creates a new set of signing keys from a product name and a key size of 1024, 2048
 * or 4096 bits. On OK the name is trimmed and checked. Empty names, and names whose .lsk file
 * already exists in the configured key folder, are refused with an error on the name box.
 * KeyManager then creates the keys at that path, and the result is exposed through LicenseKey.
 */
using System;
using ZaltaVex.AppDom.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class NewKeysForm : ZaltaVex.AppDom.v5.BaseDialog
	{
		private Management.v5.LicenseKey _licenseKey;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Button _ok;
		private ZaltaVex.AppDom.v5.OfficeComboBox _keySize;
		private ZaltaVex.AppDom.v5.OfficeTextBox _name;
		private ZaltaVex.AppDom.v5.SizeableLabel _keySizeLabel;
		private ZaltaVex.AppDom.v5.SizeableLabel _nameLabel;

		public NewKeysForm()
		{
			this.InitializeComponent();
            this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Create%20Keys%20Form.html";

            this._keySize.Items.Add(1024);
            this._keySize.Items.Add(2048);
            this._keySize.Items.Add(4096);
            // 1024 is the starting choice.
            this._keySize.SelectedIndex = 0;
        }

        public string SuggestedName
        {
            get { return _name.Text; }
            set { _name.Text = value; }
        }

        public int KeySize
        {
            // Returns the value of the selected item, which is one of the integers added in the
            // constructor.
            get { return (int)this._keySize.SelectedItem.DataValue; }
        }

        public Management.v5.LicenseKey LicenseKey
        {
            // Stays null unless key creation succeeds in the OK handler.
            get { return _licenseKey; }
        }

        private void _ok_Click(object sender, EventArgs e)
        {
            string name = _name.Text.Trim();
            if (name.Length == 0)
            {
                this.ShowError(this._name, "Please enter a product name.");
                return;
            }

            // For example, the name "Widget" becomes Widget.lsk inside the key folder.
            string path = System.IO.Path.Combine(Settings.LicensingEldeVan.KeyFolder, name + ".lsk");

            if (System.IO.File.Exists(path))
            {
                // Keys that already exist are never overwritten here, and the dialog stays open
                // for another name.
                this.ShowError(this._name, "Keys with that name already exist. Please enter a new name.\r\n\r\nTo replace existing keys you must use the Key Manager from the Tools menu.");
                return;
            }

            try
            {
                _licenseKey = KeyManager.CreateNewKeysAt(path, (int)this._keySize.SelectedItem.DataValue, true);
                // The result is set only after creation returns, so a failure leaves the dialog
                // open and LicenseKey unchanged.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                // The exception is shown and not rethrown, so the user can change the inputs and
                // try again.
                MessageBoxEx.ShowException(ex);
            }
        }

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
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo2 = new Elrora.Shared.PowerTip.PowerTipInfo();
            this._name = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this._keySize = new ZaltaVex.AppDom.v5.OfficeComboBox();
            this._keySizeLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._nameLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._ok = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new System.Drawing.Point(0, 179);
            this.Footer.Size = new System.Drawing.Size(337, 37);
            this.Footer.TabIndex = 1;
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._keySize);
            this.Body.Controls.Add(this._name);
            this.Body.Controls.Add(this._nameLabel);
            this.Body.Controls.Add(this._keySizeLabel);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(337, 114);
            this.Body.TabIndex = 0;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(337, 64);
            // 
            // _name
            // 
            this._name.Location = new System.Drawing.Point(12, 38);
            this._name.Name = "_name";
            powerTipInfo1.Control = this._name;
            powerTipInfo1.Hint = null;
            powerTipInfo1.Tip = "Friendly name of the keys. This is the name you will be presented with when selecting keys to sign licenses. The value has no meaning to the validating process.";
            this.InfoTip.SetPowerTip(this._name, powerTipInfo1);
            this._name.Size = new System.Drawing.Size(313, 22);
            this._name.TabIndex = 1;
            // 
            // _keySize
            // 
            this._keySize.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._keySize.Location = new System.Drawing.Point(65, 69);
            this._keySize.Name = "_keySize";
            powerTipInfo2.Control = this._keySize;
            powerTipInfo2.Hint = null;
            powerTipInfo2.Tip = "Size of the keys in bits. Larger keys are more secure but take longer to validate.";
            this.InfoTip.SetPowerTip(this._keySize, powerTipInfo2);
            this._keySize.Size = new System.Drawing.Size(77, 22);
            this._keySize.TabIndex = 2;
            // 
            // _keySizeLabel
            // 
            this._keySizeLabel.AutoSize = true;
            this._keySizeLabel.BackColor = System.Drawing.Color.Transparent;
            this._keySizeLabel.Location = new System.Drawing.Point(13, 72);
            this._keySizeLabel.Name = "_keySizeLabel";
            this._keySizeLabel.Size = new System.Drawing.Size(52, 14);
            this._keySizeLabel.TabIndex = 0;
            this._keySizeLabel.Text = "Key Size";
            // 
            // _nameLabel
            // 
            this._nameLabel.AutoSize = true;
            this._nameLabel.BackColor = System.Drawing.Color.Transparent;
            this._nameLabel.Location = new System.Drawing.Point(13, 19);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(85, 14);
            this._nameLabel.TabIndex = 0;
            this._nameLabel.Text = "Product Name";
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(120, 7);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 0;
            this._ok.Text = "O&K";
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
            this._cancel.Location = new System.Drawing.Point(226, 7);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(100, 25);
            this._cancel.TabIndex = 1;
            this._cancel.Text = "&Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // NewKeysForm
            // 
            this.AcceptButton = this._ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(337, 216);
            this.Name = "NewKeysForm";
            this.SubTitle = "Create new keys for signing licenses";
            this.Text = "Create Keys";
            this.Title = "Create Keys";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
