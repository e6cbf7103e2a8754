/*
 * Shows a dialog for choosing the license key set used to sign a license. The constructor loads
 * the key manager's known keys into a grid through a collection mapper. It hides the grid when
 * there are no keys and reselects the key chosen last time, which is held in a static field shared
 * by all instances. Choosing through OK, double-click, Browse or either create button stores the
 * key in _licenseKey, exposes it through LicenseKey and updates the remembered key. Skip returns
 * the unsigned keys with DialogResult.Ignore and does not update the remembered key.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using Elrora.Shared;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class PickKeysForm : ZaltaVex.AppDom.v5.BaseDialog
    {
        /// <summary>
        /// Static, so the choice survives across dialog instances for the life of the process and
        /// the next dialog can preselect it.
        /// </summary>
        private static LicenseKey _lastSelected;
        private System.ComponentModel.IContainer components;
		private Elrora.Shared.Skinning.SkinnedPanel _keysGroup;
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Button _ok;
		private Grid _keysList;
		private Elrora.Shared.CollectionMapper _keysCollection;
		private SizeableLabel _keyTipLabel;
		private Elrora.Shared.BufferedPictureBox _keyTipIcon;
		private Elrora.Shared.BufferedPictureBox _needKeysIcon;
		private SizeableLabel _needKeysNotice;
		private Elrora.Shared.SkinnedButton _newKeys;
		private Elrora.Shared.SkinnedButton _browse;
		private Elrora.Shared.SkinnedButton _keyManager;
        private Elrora.Shared.SkinnedButton _createNewKeys;
        private System.Windows.Forms.Button _skip;
        private LicenseKey _licenseKey;

        public PickKeysForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Pick%20Keys%20Form.html";

            // The grid's DataSource is this mapper, so grid rows follow the order of the mapped
            // known keys.
            _keysCollection.MapCollection(KeyManager.GetKnownKeys());

            if (_keysCollection.Count == 0)
            {
                // Hiding the grid uncovers the notice, its icon and the create button that share
                // its panel and lie in the area the grid covers.
                _keysList.Visible = 
                    false;
            }
            else
            {
                if (_lastSelected != null)
                {
                    // Row i is read back through the mapper, and keys are matched by Location
                    // (file path) rather than by reference, since each dialog maps freshly loaded
                    // key objects. If no path matches, no row is preselected.
                    for(int i = 0; i < _keysCollection.Count; i++)
                    {
                        ZaltaVex.Licensing.Management.v5.LicenseKey key = _keysCollection.GetRealObject(_keysList.Rows[i].ListObject) as ZaltaVex.Licensing.Management.v5.LicenseKey;

                        if (key.Location == _lastSelected.Location)
                        {
                            _keysList.Rows[i].Selected = true;
                            _keysList.ActiveRow = _keysList.Rows[i];
                            break;
                        }
                    }
                }
            }
        }

        public LicenseKey LicenseKey { get { return _licenseKey; } }

        private void _newKeys_Click(object sender, System.EventArgs e)
        {
            string path = null;
                       
            LicenseKey key = KeyManager.CreateNewKeys(path);

            // When no key comes back, the dialog stays open and its state does not change.
            if (key == null) return;

            _licenseKey = key;
            _lastSelected = key;
            // Setting DialogResult on the modal form closes it.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Supplies the text for the virtual read-only "Keys" column: the file name without its
        /// extension, plus a suffix for trial keys. For example, a trial key at Keys\MyProduct.lsk
        /// shows as "MyProduct [Trial Key]".
        /// </summary>
        private void _keysCollection_GetValue(object sender, Elrora.Shared.CollectionMapperEventArgs e)
        {
            LicenseKey key = e.RootInstance as LicenseKey;

            if (e.Property == "Keys")
            {
                e.Value = Path.GetFileNameWithoutExtension(key.Location);

                if (key.IsTrialKey) e.Value += " [Trial Key]";
                e.Handled = true;
            }
        }

        private void _keysCollection_SetValue(object sender, Elrora.Shared.CollectionMapperEventArgs e)
        {
            // Marks the write as handled without storing anything, so no grid edit reaches a key
            // object.
            e.Handled = true;
        }

        /// <summary>
        /// Locks the single column, hides row selectors and makes a click select the whole row, so
        /// the grid acts as a pick list.
        /// </summary>
        private void _keysList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            ((Infragistics.Win.UltraWinGrid.UltraGridBand)(e.Layout.Bands[0])).Columns[0].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            e.Layout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            e.Layout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            e.Layout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
        }

        private void _keysList_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-click goes through the OK path only when a row is selected, so it never
            // raises the "please select" error.
            if (_keysList.Selected.Rows.Count > 0)
                _ok_Click(_ok, EventArgs.Empty);
        }

        private void _ok_Click(object sender, System.EventArgs e)
        {
            if(_keysList.Selected.Rows.Count == 0)
            {
                ShowError(_keysList, "Please select the keys you would like to use.");
                return;
            }
            
            // Only the first selected row is used.
            _licenseKey			= _keysCollection.GetRealObject(_keysList.Selected.Rows[0].ListObject) as LicenseKey;
            _lastSelected = _licenseKey;
            DialogResult = DialogResult.OK;
        }

        private void _browse_Click(object sender, System.EventArgs e)
        {
            using(OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Locate Keys";
                dialog.Filter = "License Key Files (*.lsk)|*.lsk|All Files (*.*)|*.*";

                if(dialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // The file is loaded before the import prompt. If loading or importing
                        // throws, the error is shown and the dialog stays open.
                        LicenseKey key = new LicenseKey(dialog.FileName);
                        DialogResult dialResult = MessageBoxEx.Show(this, "ImportBrowsed", "Would you like to import these keys so they are available from the list in the future?", null, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        // Cancel leaves without choosing. Yes imports the keys and then uses them;
                        // No uses them without importing.
                        if (dialResult == DialogResult.Cancel) return;

                        if (dialResult == DialogResult.Yes)
                            KeyManager.ImportKeys(dialog.FileName);

                        _licenseKey			= key;
                        _lastSelected = key;
                        DialogResult		= DialogResult.OK;
                    }
                    catch(Exception ex)
                    {
                        MessageBoxEx.ShowException(this, ex);
                    }
                }
            }
        }

        private void _skip_Click(object sender, EventArgs e)
        {
            // Ignore, not OK, tells callers that no signing keys were chosen.
            _licenseKey = (LicenseKey.UnsignedKeys as LicenseKey);
            DialogResult = DialogResult.Ignore;
        }

        private void _keyManager_Click(object sender, EventArgs e)
        {
            using(ZaltaVex.Licensing.Management.v5.KeyManagerForm form = new ZaltaVex.Licensing.Management.v5.KeyManagerForm())
                form.ShowDialog(this);

            // Remaps the list after the manager closes, so keys added or removed there show up in
            // the list.
            _keysCollection.MapCollection(KeyManager.GetKnownKeys());
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose, not from a finalizer.
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand _keysColUltraGridBand = new Infragistics.Win.UltraWinGrid.UltraGridBand("_keysCollection", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn Keys = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Keys");
            Infragistics.Win.Appearance DisplayLayoutAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ActiveCellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance HeaderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance SelectedCellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance SelectedRowAppearance = new Infragistics.Win.Appearance();
            Elrora.Shared.PowerTip.PowerTipInfo PowerTipInfo20 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.CollectionMapper.MappedProperty MappedProperty4 = new Elrora.Shared.CollectionMapper.MappedProperty();
            this._keysList = new ZaltaVex.AppDom.v5.Grid();
            this._keysCollection = new Elrora.Shared.CollectionMapper();
            this._ok = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this._browse = new Elrora.Shared.SkinnedButton();
            this._newKeys = new Elrora.Shared.SkinnedButton();
            this._keyManager = new Elrora.Shared.SkinnedButton();
            this._keysGroup = new Elrora.Shared.Skinning.SkinnedPanel();
            this._needKeysIcon = new Elrora.Shared.BufferedPictureBox();
            this._needKeysNotice = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._createNewKeys = new Elrora.Shared.SkinnedButton();
            this._keyTipLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._keyTipIcon = new Elrora.Shared.BufferedPictureBox();
            this._skip = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._keysList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._keysCollection)).BeginInit();
            this._keysGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._needKeysIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._keyTipIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Controls.Add(this._skip);
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new System.Drawing.Point(0, 363);
            this.Footer.Size = new System.Drawing.Size(571, 37);
            this.Footer.TabIndex = 0;
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            this.Footer.Controls.SetChildIndex(this._skip, 0);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._keyTipIcon);
            this.Body.Controls.Add(this._keysGroup);
            this.Body.Controls.Add(this._newKeys);
            this.Body.Controls.Add(this._keyTipLabel);
            this.Body.Controls.Add(this._keyManager);
            this.Body.Controls.Add(this._browse);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(571, 293);
            this.Body.TabIndex = 0;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(571, 64);
            // 
            // _keysList
            // 
            this._keysList.AutoDeletePrompt = null;
            this._keysList.DataSource = this._keysCollection;
            this._keysList.Location = new System.Drawing.Point(13, 14);
            this._keysList.Name = "_keysList";
            PowerTipInfo20.Control = this._keysList;
            PowerTipInfo20.Hint = null;
            PowerTipInfo20.Tip = "Select the keys you would like to use when signing the license.";
            this.InfoTip.SetPowerTip(this._keysList, PowerTipInfo20);
            this._keysList.SelectedObject = null;
            this._keysList.Size = new System.Drawing.Size(359, 248);
            this._keysList.TabIndex = 0;
            this._keysList.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this._keysList.ListMode = true;
            DisplayLayoutAppearance.BackColor = System.Drawing.Color.Transparent;
            DisplayLayoutAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
            Keys.Header.VisiblePosition = 0;
            _keysColUltraGridBand.Columns.AddRange(new object[] {
            Keys});
            this._keysList.DisplayLayout.BandsSerializer.Add(_keysColUltraGridBand);
            this._keysList.DisplayLayout.Appearance = DisplayLayoutAppearance;
            this._keysList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ActiveCellAppearance.BackColor = System.Drawing.SystemColors.Window;
            this._keysList.DisplayLayout.Override.ActiveCellAppearance = ActiveCellAppearance;
            this._keysList.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._keysList.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._keysList.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._keysList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this._keysList.DisplayLayout.Override.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)23;
            HeaderAppearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(255)))));
            HeaderAppearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(237)))));
            HeaderAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            HeaderAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
            HeaderAppearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this._keysList.DisplayLayout.Override.HeaderAppearance = HeaderAppearance;
            this._keysList.DisplayLayout.Override.HeaderStyle = (Infragistics.Win.HeaderStyle)1;
            this._keysList.DisplayLayout.Override.RowSelectorStyle = (Infragistics.Win.HeaderStyle)3;
            SelectedCellAppearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
            this._keysList.DisplayLayout.Override.SelectedCellAppearance = SelectedCellAppearance;
            SelectedRowAppearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
            SelectedRowAppearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(230)))), ((int)(((byte)(147)))));
            SelectedRowAppearance.BackGradientStyle = (Infragistics.Win.GradientStyle)14;
            SelectedRowAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(197)))), ((int)(((byte)(123)))));
            this._keysList.DisplayLayout.Override.SelectedRowAppearance = SelectedRowAppearance;
            this._keysList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._keysList_InitializeLayout);
            this._keysList.DoubleClick += new System.EventHandler(this._keysList_DoubleClick);
            // 
            // _keysCollection
            // 
            this._keysCollection.AllowEdit = false;
            this._keysCollection.AllowNew = false;
            this._keysCollection.AllowRemove = false;
            this._keysCollection.CollectionType = typeof(ZaltaVex.Licensing.Management.v5.LicenseKey);
            this._keysCollection.Name = "_keysCollection";
            MappedProperty4.IsReadOnly = true;
            MappedProperty4.Name = "Keys";
            MappedProperty4.VirtualType = "System.String";
            this._keysCollection.Properties.Add(MappedProperty4);
            this._keysCollection.WrapperType = typeof(Elrora.Shared.GenericDataChangeWrapper);
            this._keysCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._keysCollection_GetValue);
            this._keysCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._keysCollection_SetValue);
            // 
            // _ok
            // 
            this._ok.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._ok.FlatStyle = FlatStyle.System;
            this._ok.ForeColor = SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(240, 7);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 0;
            this._ok.Text = "O&K";
            this._ok.Click += new System.EventHandler(this._ok_Click);
            this._ok.UseVisualStyleBackColor = true;
            // 
            // _cancel
            // 
            this._cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._cancel.CausesValidation = false;
            this._cancel.DialogResult = DialogResult.Cancel;
            this._cancel.FlatStyle = FlatStyle.System;
            this._cancel.ForeColor = SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(458, 7);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(100, 25);
            this._cancel.TabIndex = 2;
            this._cancel.Text = "&Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _browse
            // 
            this._browse.Location = new System.Drawing.Point(34, 10);
            this._browse.Name = "_browse";
            this._browse.Size = new System.Drawing.Size(137, 25);
            this._browse.TabIndex = 1;
            this._browse.Text = "&Browse...";
            this._browse.Click += new System.EventHandler(this._browse_Click);
            this._browse.UseVisualStyleBackColor = true;
            // 
            // _newKeys
            // 
            this._newKeys.Location = new System.Drawing.Point(34, 41);
            this._newKeys.Name = "_newKeys";
            this._newKeys.Size = new System.Drawing.Size(137, 25);
            this._newKeys.TabIndex = 2;
            this._newKeys.Text = "&New Keys...";
            this._newKeys.Click += new System.EventHandler(this._newKeys_Click);
            this._newKeys.UseVisualStyleBackColor = true;
            // 
            // _keyManager
            // 
            this._keyManager.Location = new System.Drawing.Point(34, 254);
            this._keyManager.Name = "_keyManager";
            this._keyManager.Size = new System.Drawing.Size(137, 25);
            this._keyManager.TabIndex = 4;
            this._keyManager.Text = "Key Manager...";
            this._keyManager.Click += new System.EventHandler(this._keyManager_Click);
            this._keyManager.UseVisualStyleBackColor = true;
            // 
            // _keysGroup
            // 
            this._keysGroup.BackColor = System.Drawing.Color.Transparent;
            this._keysGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._keysGroup.Controls.Add(this._keysList);
            this._keysGroup.Controls.Add(this._needKeysIcon);
            this._keysGroup.Controls.Add(this._needKeysNotice);
            this._keysGroup.Controls.Add(this._createNewKeys);
            this._keysGroup.Location = new System.Drawing.Point(177, 6);
            this._keysGroup.Name = "_keysGroup";
            this._keysGroup.Size = new System.Drawing.Size(388, 280);
            this._keysGroup.TabIndex = 0;
            this._keysGroup.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            // 
            // _needKeysIcon
            // 
            this._needKeysIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._needKeysIcon.Location = new System.Drawing.Point(88, 109);
            this._needKeysIcon.Name = "_needKeysIcon";
            this._needKeysIcon.OffsetBackgroundImage = false;
            this._needKeysIcon.Size = new System.Drawing.Size(16, 16);
            this._needKeysIcon.TabIndex = 22;
            this._needKeysIcon.TabStop = false;
            // 
            // _needKeysNotice
            // 
            this._needKeysNotice.Location = new System.Drawing.Point(111, 105);
            this._needKeysNotice.Name = "_needKeysNotice";
            this._needKeysNotice.Size = new System.Drawing.Size(230, 71);
            this._needKeysNotice.TabIndex = 21;
            this._needKeysNotice.Text = "No keys have been created yet . You must create product keys before you can sign" +
                " licenses, generate serial numbers or other license codes.";
            // 
            // _createNewKeys
            // 
            this._createNewKeys.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._createNewKeys.Location = new System.Drawing.Point(197, 179);
            this._createNewKeys.Name = "_createNewKeys";
            this._createNewKeys.Size = new System.Drawing.Size(144, 25);
            this._createNewKeys.TabIndex = 0;
            this._createNewKeys.Text = "Create New Keys Now";
            this._createNewKeys.Click += new System.EventHandler(this._newKeys_Click);
            this._createNewKeys.UseVisualStyleBackColor = true;
            // 
            // _keyTipLabel
            // 
            this._keyTipLabel.BackColor = System.Drawing.Color.Transparent;
            this._keyTipLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(109)))), ((int)(((byte)(114)))));
            this._keyTipLabel.Light = true;
            this._keyTipLabel.Location = new System.Drawing.Point(34, 73);
            this._keyTipLabel.Name = "_keyTipLabel";
            this._keyTipLabel.Size = new System.Drawing.Size(137, 157);
            this._keyTipLabel.TabIndex = 3;
            this._keyTipLabel.Text = "Keys are used to lock and unlock licenses and to ensure they have not been modifi" +
                "ed. See the \"How do keys protect my software\" topic in the help for more informat" +
                "ion.";
            // 
            // _keyTipIcon
            // 
            this._keyTipIcon.BackColor = System.Drawing.Color.Transparent;
            this._keyTipIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._keyTipIcon.Image = ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Info;
            this._keyTipIcon.Location = new System.Drawing.Point(13, 75);
            this._keyTipIcon.Name = "_keyTipIcon";
            this._keyTipIcon.OffsetBackgroundImage = false;
            this._keyTipIcon.Size = new System.Drawing.Size(16, 16);
            this._keyTipIcon.TabIndex = 3;
            this._keyTipIcon.TabStop = false;
            // 
            // _skip
            // 
            this._skip.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._skip.FlatStyle = FlatStyle.System;
            this._skip.ForeColor = SystemColors.ControlText;
            this._skip.Location = new System.Drawing.Point(352, 7);
            this._skip.Name = "_skip";
            this._skip.Size = new System.Drawing.Size(100, 25);
            this._skip.TabIndex = 1;
            this._skip.Text = "&Skip";
            this._skip.Click += new System.EventHandler(this._skip_Click);
            this._skip.UseVisualStyleBackColor = true;
            // 
            // PickKeysForm
            // 
            this.AcceptButton = this._ok;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(571, 400);
            this.Name = "PickKeysForm";
            this.Text = "Pick Keys";
            this.SubTitle = "Select the keys you would like to use to sign the license";
            this.Title = "Pick Keys";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._keysList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._keysCollection)).EndInit();
            this._keysGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._needKeysIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._keyTipIcon)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
