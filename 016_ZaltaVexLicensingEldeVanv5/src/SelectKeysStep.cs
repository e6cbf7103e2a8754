/*
 * Wizard page where the user either names new license keys or picks keys already known to the key
 * manager. Each time the page is shown, the known keys are mapped into a read-only grid whose
 * Product column is taken from each key file's name, and the new-keys name defaults to the
 * assembly name in shared wizard data. On commit the input is validated. New keys, or a trial key
 * the user chooses to replace, store a name under NEWKEYS and insert a Create Keys stage with a
 * CreateKeysTask into this step's group. Any chosen existing key is stored under KEYS.
 */
using System;
using ZaltaVex.AppDom.Wizards.v5;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class SelectKeysStep : StandardStep
	{
		/// <summary>
		/// Wraps LicenseKey objects for the grid; Product is a read-only virtual string column
		/// whose value comes from _keysCollection_GetValue.
		/// </summary>
		private CollectionMapper _keysCollection;
		private Grid _keysList;
		private RadioButton _newKeysOption;
		private Panel _newKeysPathHost;
		private RadioButton _existingKeysOption;
		private OfficeTextBox _newKeysNameText;

		private System.ComponentModel.IContainer components;

		public SelectKeysStep() {
			InitializeComponent();
			this.Title = "License Keys";
			this.SubTitle = "Select the keys to use to protect the project and sign licenses";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			Infragistics.Win.Appearance _keysList_DisplayLayout_Appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _keysList_DisplayLayout_Override_ActiveCellAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _keysList_DisplayLayout_Override_SelectedCellAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _keysList_DisplayLayout_Override_SelectedRowAppearance = new Infragistics.Win.Appearance();
			Elrora.Shared.PowerTip.PowerTipInfo _widgetPowerTipInfo2 = new Elrora.Shared.PowerTip.PowerTipInfo();
			Elrora.Shared.PowerTip.PowerTipInfo _widgetPowerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty3 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty4 = new Elrora.Shared.CollectionMapper.MappedProperty();
			this._keysList = new ZaltaVex.AppDom.v5.Grid();
			this._newKeysNameText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._newKeysOption = new System.Windows.Forms.RadioButton();
			this._existingKeysOption = new System.Windows.Forms.RadioButton();
			this._newKeysPathHost = new System.Windows.Forms.Panel();
			this._keysCollection = new Elrora.Shared.CollectionMapper();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._keysList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._newKeysNameText)).BeginInit();
			this._newKeysPathHost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._keysCollection)).BeginInit();
			this.SuspendLayout();
			// 
			// _keysList
			// 
			this._keysList.AutoDeletePrompt = null;
			_keysList_DisplayLayout_Appearance.BackColor = System.Drawing.Color.Transparent;
			this._keysList.DisplayLayout.Appearance = _keysList_DisplayLayout_Appearance;
			_keysList_DisplayLayout_Override_ActiveCellAppearance.BackColor = System.Drawing.SystemColors.Window;
			this._keysList.DisplayLayout.Override.ActiveCellAppearance = _keysList_DisplayLayout_Override_ActiveCellAppearance;
			this._keysList.DisplayLayout.Override.AllowAddNew = ((Infragistics.Win.UltraWinGrid.AllowAddNew)(Infragistics.Win.UltraWinGrid.AllowAddNew.No));
			this._keysList.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this._keysList.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			_keysList_DisplayLayout_Override_SelectedCellAppearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
			this._keysList.DisplayLayout.Override.SelectedCellAppearance = _keysList_DisplayLayout_Override_SelectedCellAppearance;
			_keysList_DisplayLayout_Override_SelectedRowAppearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
			_keysList_DisplayLayout_Override_SelectedRowAppearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(230)))), ((int)(((byte)(147)))));
			_keysList_DisplayLayout_Override_SelectedRowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			_keysList_DisplayLayout_Override_SelectedRowAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(197)))), ((int)(((byte)(123)))));
			this._keysList.DisplayLayout.Override.SelectedRowAppearance = _keysList_DisplayLayout_Override_SelectedRowAppearance;
			this._keysList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._keysList.ListMode = true;
			this._keysList.Location = new System.Drawing.Point(0, 88);
			this._keysList.Name = "_keysList";
			_widgetPowerTipInfo2.Control = this._keysList;
			_widgetPowerTipInfo2.Hint = null;
			_widgetPowerTipInfo2.Tip = "Select the keys you would like to use when signing the license.";
			this.InfoTip.SetPowerTip(this._keysList, _widgetPowerTipInfo2);
			this._keysList.SelectedObject = null;
			this._keysList.Size = new System.Drawing.Size(513, 164);
			this._keysList.TabIndex = 1;
			this._keysList.AfterSelectChange+=new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(_keysList_AfterSelectChange);
			// 
			// _newKeysNameText
			// 
			this._newKeysNameText.Dock = System.Windows.Forms.DockStyle.Fill;
			this._newKeysNameText.Location = new System.Drawing.Point(15, 0);
			this._newKeysNameText.Name = "_newKeysNameText";
			_widgetPowerTipInfo1.Control = this._newKeysNameText;
			_widgetPowerTipInfo1.Hint = null;
			_widgetPowerTipInfo1.Tip = "Enter a name for the new keys. The name should be the name of the product to make" +
				" it easy to select when signing licenses and creating license codes.";
			this.InfoTip.SetPowerTip(this._newKeysNameText, _widgetPowerTipInfo1);
			this._newKeysNameText.Size = new System.Drawing.Size(498, 23);
			this._newKeysNameText.TabIndex = 0;
			// 
			// _newKeysOption
			// 
			this._newKeysOption.Checked = true;
			this._newKeysOption.Dock = System.Windows.Forms.DockStyle.Top;
			this._newKeysOption.Location = new System.Drawing.Point(0, 0);
			this._newKeysOption.Name = "_newKeysOption";
			this._newKeysOption.Size = new System.Drawing.Size(513, 24);
			this._newKeysOption.TabIndex = 2;
			this._newKeysOption.TabStop = true;
			this._newKeysOption.Text = "Create new keys";
			this._newKeysOption.UseVisualStyleBackColor = true;
			// 
			// _existingKeysOption
			// 
			this._existingKeysOption.Dock = System.Windows.Forms.DockStyle.Top;
			this._existingKeysOption.Location = new System.Drawing.Point(0, 64);
			this._existingKeysOption.Name = "_existingKeysOption";
			this._existingKeysOption.Size = new System.Drawing.Size(513, 24);
			this._existingKeysOption.TabIndex = 4;
			this._existingKeysOption.Text = "Use existing keys";
			this._existingKeysOption.UseVisualStyleBackColor = true;
			// 
			// _newKeysPathHost
			// 
			this._newKeysPathHost.Controls.Add(this._newKeysNameText);
			this._newKeysPathHost.Dock = System.Windows.Forms.DockStyle.Top;
			this._newKeysPathHost.Location = new System.Drawing.Point(0, 24);
			this._newKeysPathHost.Name = "_newKeysPathHost";
			this._newKeysPathHost.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this._newKeysPathHost.Size = new System.Drawing.Size(513, 40);
			this._newKeysPathHost.TabIndex = 3;
			// 
			// _keysCollection
			// 
			this._keysCollection.AllowEdit = false;
			this._keysCollection.AllowNew = false;
			this._keysCollection.AllowRemove = false;
			this._keysCollection.CollectionType = typeof(ZaltaVex.Licensing.Management.v5.LicenseKey);
			this._keysCollection.Name = "_keysCollection";
			mappedProperty3.IsReadOnly = true;
			mappedProperty3.Name = "Product";
			mappedProperty3.VirtualType = "System.String";
			mappedProperty4.SourceProperty = "Version";
			this._keysCollection.Properties.Add(mappedProperty3);
			this._keysCollection.Properties.Add(mappedProperty4);
			this._keysCollection.WrapperType = typeof(Elrora.Shared.GenericDataChangeWrapper);
			this._keysCollection.GetValue+=new Elrora.Shared.CollectionMapperEventHandler(_keysCollection_GetValue);
			this._keysCollection.SetValue+=new Elrora.Shared.CollectionMapperEventHandler(_keysCollection_SetValue);
			// 
			// SelectKeysStep
			// 
			this.Controls.Add(this._keysList);
			this.Controls.Add(this._existingKeysOption);
			this.Controls.Add(this._newKeysPathHost);
			this.Controls.Add(this._newKeysOption);
			this.Name = "SelectKeysStep";
			this.SubTitle = "Select the location of your project";
			this.Title = "Select Project";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._keysList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._newKeysNameText)).EndInit();
			this._newKeysPathHost.ResumeLayout(false);
			this._newKeysPathHost.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._keysCollection)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Control Events
		/// <summary>
		/// Fills in only the virtual Product column, using the key file name without folder or
		/// extension; for example, a Location of C:\Keys\Widget.keys gives Widget. Other properties
		/// are left unhandled for the mapper.
		/// </summary>
		private void _keysCollection_GetValue(object sender, CollectionMapperEventArgs e) {
			var key = e.RootInstance as LicenseKey;

			if (e.Property == "Product") {
				e.Value = Path.GetFileNameWithoutExtension(key.Location);
				e.Handled = true;
			}
		}
		/// <summary>
		/// Marks every write as handled and stores nothing.
		/// </summary>
		private void _keysCollection_SetValue(object sender, CollectionMapperEventArgs e) {
			e.Handled = true;
		}
		#endregion

		/// <summary>
		/// Remaps the known keys every time the page is shown and resets the choice to new keys,
		/// but keeps any name already in the text box.
		/// </summary>
		protected override void OnShowStep(EventArgs e) {
			base.OnShowStep(e);
			this._keysCollection.MapCollection(KeyManager.GetKnownKeys());
			this._keysList.DataSource = this._keysCollection;
			this._newKeysOption.Checked = true;
			if (this._newKeysNameText.Text.Length == 0) {
				this._newKeysNameText.Text = WizardData.SharedData["AssemblyName"] as string;
			}
		}


		/// <summary>
		/// Checks run in order and stop at the first failure by cancelling the commit: an empty or
		/// whitespace name, then a name whose keys already exist, then the existing-keys option
		/// with no row selected.
		/// </summary>
		protected override void OnCommitStep(System.ComponentModel.CancelEventArgs e) {
			base.OnCommitStep(e);

			if (_newKeysOption.Checked) {
				if (_newKeysNameText.Text.Trim().Length == 0) {
					this.ShowError(_newKeysNameText, "Please enter a name for the new keys.");
					e.Cancel = true;
					return;
				}

				if (KeyManager.KeysExist(_newKeysNameText.Text.Trim())) {
					this.ShowError(_newKeysNameText, "Keys with that name already exist. Use the list below to select existing keys. To overwrite existing keys, close this wizard and use the Key Manager from the Tools menu.");
					e.Cancel = true;
					return;
				}
			}

			if (this._existingKeysOption.Checked && this._keysList.SelectedRow == null) {
				this.ShowError(_keysList, "Please select the existing license to use.");
				e.Cancel = true;
				return;
			}

			Stage stage;
			if (_newKeysOption.Checked) {
				WizardData.SharedData["NEWKEYS"] = this._newKeysNameText.Text;

				//Insert create keys step
				stage = Group.Stages.Insert("Create", "Create Keys");
				stage.Tasks.Add("CreateKeys", new CreateKeysTask());
				// Returns before KEYS is set, so the new-keys path records only NEWKEYS.
				return;
			}

			var key = _keysCollection.GetRealObject(_keysList.SelectedRow.ListObject) as LicenseKey;
			// Trial keys, except those named ZaltaVex Samples, offer replacement keys under the
			// same file name; with either answer, the key is still stored under KEYS below.
			if (key.IsTrialKey && key.Name != "ZaltaVex Samples") {
				if (MessageBoxEx.Show(this, "These keys were created with the evaluation version. Would you like to create your own unique private keys?", null, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					WizardData.SharedData["NEWKEYS"] = Path.GetFileNameWithoutExtension(key.Location);
					//Insert create keys step
					stage = Group.Stages.Insert("Create", "Create Keys");
					stage.Tasks.Add("CreateKeys", new CreateKeysTask());
				}
			}

			WizardData.SharedData["KEYS"] = key;
		}

		#region Generic Event Handlers
		/// <summary>
		/// Selecting any grid row switches the radio choice to existing keys.
		/// </summary>
		private void _keysList_AfterSelectChange(object sender, AfterSelectChangeEventArgs e) {
			if (this._keysList.SelectedRow != null)
				this._existingKeysOption.Checked = true;
		}
		#endregion


	}
}
