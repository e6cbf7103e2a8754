/*
 * A Windows Forms dialog that lists the license signing keys returned by KeyManager.GetKnownKeys
 * and lets the user create, import, upgrade, export, back up, restore and delete them. A
 * CollectionMapper wraps the key list and gives the grid one read-only "Installed Keys" column,
 * whose text the GetValue handler builds from each key's file location. Handlers that can change
 * the key set finish by calling MapCollection with a fresh GetKnownKeys result, so the grid is
 * rebuilt rather than edited row by row. Selected grid rows are turned back into LicenseKey
 * objects through GetRealObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.v5.Storage;
using Infragistics.Win.UltraWinGrid;

namespace ZaltaVex.Licensing.EldeVan.v5
{
#pragma warning disable 1591
	public class KeyManagerForm : ZaltaVex.AppDom.v5.BaseDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _close;
		private ZaltaVex.AppDom.v5.Grid _keysList;
		private Elrora.Shared.CollectionMapper _keysCollection;
		private SkinnedButton _upgradeKey;
		private SkinnedButton _export;
		private SkinnedButton _newKeys;
		private SkinnedButton _backupAll;
		private SkinnedButton _restoreKeys;
		private Elrora.Shared.Skinning.SkinnedPanel skinnedPanel1;

		public KeyManagerForm()
		{
			InitializeComponent();
			this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Key%20Manager%20Form.html";
			// This runs after InitializeComponent, which creates _keysCollection and wires its
			// GetValue and SetValue events.
			_keysCollection.MapCollection(KeyManager.GetKnownKeys());
		}

		#region Key Mapping

		/// <summary>
		/// Builds the display text for the virtual "Installed Keys" column from the key's file name
		/// without extension. For example, a key stored as Main.lsk shows as "Main", or as "Main
		/// [Trial Key]" for a trial key. Other property names are left unhandled.
		/// </summary>
		private void _keysCollection_GetValue(object sender, CollectionMapperEventArgs e)
		{
			LicenseKey key = e.RootInstance as LicenseKey;

			if (e.Property == "Installed Keys")
			{
				e.Value = Path.GetFileNameWithoutExtension(key.Location);

				if(key.IsTrialKey)
					e.Value = e.Value + " [Trial Key]";

				e.Handled = true;
			}
		}

		/// <summary>
		/// Every write is marked handled without storing anything, so no edit reaches a LicenseKey.
		/// The mapped property is also read-only, and the grid disallows updates.
		/// </summary>
		private void _keysCollection_SetValue(object sender, CollectionMapperEventArgs e)
		{
			e.Handled = true;
		}

		#endregion

		/// <summary>
		/// Disabling column 0 and using row-select clicks makes a click select the whole row, which
		/// the Upgrade and Export buttons read through SelectedRow. Cell-button clicks are handled
		/// by _keysList_ClickCellButton.
		/// </summary>
		private void _keysList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			UltraGridBand band = e.Layout.Bands[0];
			band.Columns[0].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;

			e.Layout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
			e.Layout.Override.AllowAddNew = AllowAddNew.No;

			Toolbox.AddDeleteColumn(e.Layout, true);
		}

		private void _newKeys_Click(object sender, EventArgs e)
		{
			KeyManager.CreateNewKeys(null);
			_keysCollection.MapCollection(KeyManager.GetKnownKeys());
		}

		private void _browse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Title = "Locate Keys";
				ofd.Filter = "License Key Files (*.lsk)|*.lsk|All Files (*.*)|*.*";

				if (ofd.ShowDialog(this) == DialogResult.OK)
				{
					// The LicenseKey constructor runs first, so a file it cannot load throws
					// before ImportKeys is called. The catch shows the error and leaves the grid
					// unchanged.
					try
					{
						//Test the key
						new LicenseKey(ofd.FileName);

						//Import it
						KeyManager.ImportKeys(ofd.FileName);
						_keysCollection.MapCollection(KeyManager.GetKnownKeys());
					}
					catch(Exception ex)
					{
						MessageBoxEx.ShowException(this, ex);
					}
				}
			}
		}

		private void _upgradeKey_Click(object sender, EventArgs e)
		{
			if (_keysList.SelectedRow == null)
			{
				ShowError(_keysList, "Please select the keys you would like to upgrade.");
				return;
			}

			LicenseKey key = _keysCollection.GetRealObject(_keysList.SelectedRow.ListObject) as LicenseKey;

			// Only trial keys go on to CreateNewKeysAt, which is given the trial key's file name
			// without extension as the name for the new keys.
			if (!key.IsTrialKey)
			{
				ShowError(_keysList, "That key has already been upgraded");
				return;
			}

			KeyManager.CreateNewKeysAt(Path.GetFileNameWithoutExtension(key.Location), 1024, true);
			_keysCollection.MapCollection(KeyManager.GetKnownKeys());
		}

		private void _export_Click(object sender, EventArgs e)
		{
			if (_keysList.SelectedRow == null)
			{
				ShowError(_keysList, "Please select the keys you would like to export.");
				return;
			}

			LicenseKey key = _keysCollection.GetRealObject(_keysList.SelectedRow.ListObject) as LicenseKey;

			// Three radio buttons are added as custom controls, and their Checked state is read
			// after the dialog closes. If none is checked, OK falls through every branch below and
			// nothing is written.
			MessageBoxEx messageBox = new MessageBoxEx(null, "How would you like to export the keys?", "Export Keys", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxExOptions.None, null);

			RadioButton cs = new RadioButton();
			cs.Text = "C# ZaltaVexKeys.cs file";
			messageBox.AddCustomControl(cs);

			RadioButton vb = new RadioButton();
			vb.Text = "Visual Basic ZaltaVexKeys.vb file";
			messageBox.AddCustomControl(vb);

			RadioButton full = new RadioButton();
			// In a WinForms label, "&&" shows one ampersand because a single & marks a mnemonic.
			full.Text = "Public && Private key for installation on a license server";
			full.Width = 400;
			messageBox.AddCustomControl(full);

			if (messageBox.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					string sLocation = null;

					// The C# and Visual Basic branches differ only in the default file name and
					// the flag passed to MakeZaltaVexKeys (false for .cs, true for .vb). A
					// cancelled save dialog gives null, and nothing is written.
					if (cs.Checked)
					{
						sLocation = GetSaveLocation("ZaltaVexKeys.cs", "ZaltaVexKeys.cs|ZaltaVexKeys.cs");

						if (sLocation != null)
						{
							using (StreamWriter sw = new StreamWriter(sLocation, false, Encoding.UTF8))
							{
								sw.Write(KeyManager.MakeZaltaVexKeys(key, false));
								sw.Flush();
								sw.Close();
							}
						}
					}
					else if (vb.Checked)
					{
						sLocation = GetSaveLocation("ZaltaVexKeys.vb", "ZaltaVexKeys.vb|ZaltaVexKeys.vb");

						if (sLocation != null)
						{
							using (StreamWriter sw = new StreamWriter(sLocation, false, Encoding.UTF8))
							{
								sw.Write(KeyManager.MakeZaltaVexKeys(key, true));
								sw.Flush();
								sw.Close();
							}
						}
					}
					else if (full.Checked)
					{
						sLocation = GetSaveLocation(Path.GetFileName(key.Location), "License Signing Keys (*.lsk)|*.lsk|All Files (*.*)|*.*");

						if (sLocation != null)
						{
							// full.Checked is always true inside this branch, so Export always
							// receives true here. FileMode.Create overwrites an existing file.
							byte[] bKey = key.Export(full.Checked);

							using (Stream s = File.Open(sLocation, FileMode.Create))
							{
								s.Write(bKey, 0, bKey.Length);
								s.Flush();
								s.Close();
							}
						}
					}
				}
				catch(Exception ex)
				{
					MessageBoxEx.ShowException(ex);
				}
			}
		}

		/// <summary>
		/// Returns the path the user picked, or null when the user cancels.
		/// </summary>
		private string GetSaveLocation(string filename, string filter)
		{
			using (SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.FileName = filename;
				sfd.Filter = filter;

				if (sfd.ShowDialog(this) == DialogResult.OK)
					return sfd.FileName;
			}

			return null;
		}

		private void _backupAll_Click(object sender, EventArgs e)
		{
			// The boolean result of BackupKeys is ignored here, unlike in the delete handler.
			KeyManager.BackupKeys(KeyManager.GetKnownKeys(), null, null);
		}

		private void _restoreKeys_Click(object sender, EventArgs e)
		{
			KeyManager.RestoreKeys(null, null, false);
			_keysCollection.MapCollection(KeyManager.GetKnownKeys());
		}

		/// <summary>
		/// Retry stands for "Backup Then Delete": if that backup returns false, the key is kept.
		/// Cancel returns at once. Any other result, including Yes, falls through to deletion.
		/// </summary>
		private void _keysList_ClickCellButton(object sender, CellEventArgs e)
		{
			LicenseKey key = _keysCollection.GetRealObject(e.Cell.Row.ListObject) as LicenseKey;

			MessageBoxEx mb = new MessageBoxEx("DeleteKeys", "If you delete keys that have already been used to sign a license you will no longer have access to that license nor the ability to generate serial numbers, activation codes, extension, etc.\r\n\r\nAre you sure you want to delete the keys?", "Confirm?");
			mb.SetIcon(MessageBoxIcon.Exclamation);
			mb.AddButton("&Delete", DialogResult.Yes, false, false);
			mb.AddButton("&Backup Then Delete", DialogResult.Retry, true, false);
			mb.AddButton("&Cancel", DialogResult.Cancel, false, true);
			mb.SetOptions(MessageBoxExOptions.HighlightButtons);

			DialogResult result = mb.ShowDialogEx(this);

			switch (result)
			{
				case DialogResult.Retry:
					if (KeyManager.BackupKeys(new LicenseKey[] { key }, null, null) == false)
						return;
					break;

				case DialogResult.Cancel:
					return;
			}

			try
			{
				// Only the key's file is removed. If the delete fails, the error is shown and the
				// grid is still remapped below.
				File.Delete(key.Location);
			}
			catch(Exception ex)
			{
				MessageBoxEx.ShowException(ex);
			}

			_keysCollection.MapCollection(KeyManager.GetKnownKeys());
		}

		#region Designer Code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Binds _keysList to _keysCollection, whose single mapped property, "Installed Keys", is a
		/// read-only string over LicenseKey items. _close returns OK and is also the CancelButton,
		/// so Escape closes the dialog.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand11 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_keysCollection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Installed Keys");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
			this._keysList = new ZaltaVex.AppDom.v5.Grid();
			this._keysCollection = new Elrora.Shared.CollectionMapper();
			this._upgradeKey = new Elrora.Shared.SkinnedButton();
			this._close = new System.Windows.Forms.Button();
			this._export = new Elrora.Shared.SkinnedButton();
			this._newKeys = new Elrora.Shared.SkinnedButton();
			this.skinnedPanel1 = new Elrora.Shared.Skinning.SkinnedPanel();
			this._backupAll = new Elrora.Shared.SkinnedButton();
			this._browse = new Elrora.Shared.SkinnedButton();
			this._restoreKeys = new Elrora.Shared.SkinnedButton();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			this.Footer.SuspendLayout();
			this.Body.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._keysList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._keysCollection)).BeginInit();
			this.skinnedPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Footer
			// 
			this.Footer.Controls.Add(this._close);
			this.Footer.Location = new System.Drawing.Point(0, 359);
			this.Footer.Size = new System.Drawing.Size(571, 37);
			this.Footer.TabIndex = 1;
			this.Footer.Controls.SetChildIndex(this._close, 0);
			// 
			// Body
			// 
			this.Body.Controls.Add(this._restoreKeys);
			this.Body.Controls.Add(this._backupAll);
			this.Body.Controls.Add(this._browse);
			this.Body.Controls.Add(this._upgradeKey);
			this.Body.Controls.Add(this._export);
			this.Body.Controls.Add(this.skinnedPanel1);
			this.Body.Controls.Add(this._newKeys);
			this.Body.Location = new System.Drawing.Point(0, 65);
			this.Body.Size = new System.Drawing.Size(571, 289);
			this.Body.TabIndex = 0;
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.Size = new System.Drawing.Size(571, 64);
			// 
			// _keysList
			// 
			this._keysList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._keysList.AutoDeletePrompt = null;
			this._keysList.DataSource = this._keysCollection;
			appearance4.BackColor = System.Drawing.Color.Transparent;
			appearance4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
			this._keysList.DisplayLayout.Appearance = appearance4;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridBand11.Columns.AddRange(new object[] {
            ultraGridColumn3});
			this._keysList.DisplayLayout.BandsSerializer.Add(ultraGridBand11);
			this._keysList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			this._keysList.DisplayLayout.Override.ActiveCellAppearance = appearance1;
			this._keysList.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this._keysList.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this._keysList.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this._keysList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
			this._keysList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
			appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(255)))));
			appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(237)))));
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
			appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this._keysList.DisplayLayout.Override.HeaderAppearance = appearance2;
			this._keysList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			this._keysList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
			this._keysList.DisplayLayout.Override.SelectedCellAppearance = appearance3;
			appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
			appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(230)))), ((int)(((byte)(147)))));
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop50;
			appearance5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(197)))), ((int)(((byte)(123)))));
			this._keysList.DisplayLayout.Override.SelectedRowAppearance = appearance5;
			this._keysList.ListMode = true;
			this._keysList.Location = new System.Drawing.Point(13, 14);
			this._keysList.Name = "_keysList";
			powerTipInfo1.Control = this._keysList;
			powerTipInfo1.Hint = null;
			powerTipInfo1.Tip = "Select the keys you would like to use when signing the license.";
			this.InfoTip.SetPowerTip(this._keysList, powerTipInfo1);
			this._keysList.SelectedObject = null;
			this._keysList.Size = new System.Drawing.Size(386, 251);
			this._keysList.TabIndex = 0;
			this._keysList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._keysList_InitializeLayout);
			this._keysList.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this._keysList_ClickCellButton);
			// 
			// _keysCollection
			// 
			this._keysCollection.AllowEdit = false;
			this._keysCollection.AllowNew = false;
			this._keysCollection.AllowRemove = false;
			this._keysCollection.CollectionType = typeof(ZaltaVex.Licensing.Management.v5.LicenseKey);
			this._keysCollection.Name = "_keysCollection";
			mappedProperty1.IsReadOnly = true;
			mappedProperty1.Name = "Installed Keys";
			mappedProperty1.VirtualType = "System.String";
			this._keysCollection.Properties.Add(mappedProperty1);
			this._keysCollection.WrapperType = typeof(Elrora.Shared.GenericDataChangeWrapper);
			this._keysCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._keysCollection_GetValue);
			this._keysCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._keysCollection_SetValue);
			// 
			// _upgradeKey
			// 
			this._upgradeKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._upgradeKey.ForeColor = System.Drawing.SystemColors.ControlText;
			this._upgradeKey.Location = new System.Drawing.Point(12, 124);
			this._upgradeKey.Name = "_upgradeKey";
			this._upgradeKey.Size = new System.Drawing.Size(132, 25);
			this._upgradeKey.TabIndex = 3;
			this._upgradeKey.Text = "Upgrade";
			this._upgradeKey.UseVisualStyleBackColor = true;
			this._upgradeKey.Click += new System.EventHandler(this._upgradeKey_Click);
			// 
			// _close
			// 
			this._close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._close.CausesValidation = false;
			this._close.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._close.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._close.ForeColor = System.Drawing.SystemColors.ControlText;
			this._close.Location = new System.Drawing.Point(458, 7);
			this._close.Name = "_close";
			this._close.Size = new System.Drawing.Size(100, 25);
			this._close.TabIndex = 0;
			this._close.Text = "&Close";
			this._close.UseVisualStyleBackColor = true;
			// 
			// _export
			// 
			this._export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._export.ForeColor = System.Drawing.SystemColors.ControlText;
			this._export.Location = new System.Drawing.Point(11, 93);
			this._export.Name = "_export";
			this._export.Size = new System.Drawing.Size(132, 25);
			this._export.TabIndex = 2;
			this._export.Text = "Export";
			this._export.UseVisualStyleBackColor = true;
			this._export.Click += new System.EventHandler(this._export_Click);
			// 
			// _newKeys
			// 
			this._newKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._newKeys.ForeColor = System.Drawing.SystemColors.ControlText;
			this._newKeys.Location = new System.Drawing.Point(12, 14);
			this._newKeys.Name = "_newKeys";
			this._newKeys.Size = new System.Drawing.Size(132, 25);
			this._newKeys.TabIndex = 0;
			this._newKeys.Text = "&New Keys";
			this._newKeys.UseVisualStyleBackColor = true;
			this._newKeys.Click += new System.EventHandler(this._newKeys_Click);
			// 
			// skinnedPanel1
			// 
			this.skinnedPanel1.BackColor = System.Drawing.Color.Transparent;
			this.skinnedPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.skinnedPanel1.Controls.Add(this._keysList);
			this.skinnedPanel1.Location = new System.Drawing.Point(150, 6);
			this.skinnedPanel1.Name = "skinnedPanel1";
			this.skinnedPanel1.Size = new System.Drawing.Size(415, 282);
			this.skinnedPanel1.TabIndex = 6;
			// 
			// _backupAll
			// 
			this._backupAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._backupAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this._backupAll.Location = new System.Drawing.Point(11, 212);
			this._backupAll.Name = "_backupAll";
			this._backupAll.Size = new System.Drawing.Size(132, 25);
			this._backupAll.TabIndex = 4;
			this._backupAll.Text = "Backup All Keys";
			this._backupAll.UseVisualStyleBackColor = true;
			this._backupAll.Click += new System.EventHandler(this._backupAll_Click);
			// 
			// _browse
			// 
			this._browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._browse.ForeColor = System.Drawing.SystemColors.ControlText;
			this._browse.Location = new System.Drawing.Point(12, 45);
			this._browse.Name = "_browse";
			this._browse.Size = new System.Drawing.Size(132, 25);
			this._browse.TabIndex = 1;
			this._browse.Text = "&Browse";
			this._browse.UseVisualStyleBackColor = true;
			this._browse.Click += new System.EventHandler(this._browse_Click);
			// 
			// _restoreKeys
			// 
			this._restoreKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._restoreKeys.ForeColor = System.Drawing.SystemColors.ControlText;
			this._restoreKeys.Location = new System.Drawing.Point(11, 243);
			this._restoreKeys.Name = "_restoreKeys";
			this._restoreKeys.Size = new System.Drawing.Size(132, 25);
			this._restoreKeys.TabIndex = 5;
			this._restoreKeys.Text = "Restore Keys";
			this._restoreKeys.UseVisualStyleBackColor = true;
			this._restoreKeys.Click += new System.EventHandler(this._restoreKeys_Click);
			// 
			// KeyManagerForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.CancelButton = this._close;
			this.ClientSize = new System.Drawing.Size(571, 396);
			this.Name = "KeyManagerForm";
			this.SubTitle = "Manage license signing keys";
			this.Text = "Key Manager";
			this.Title = "Key Manager";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			this.Footer.ResumeLayout(false);
			this.Body.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._keysList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._keysCollection)).EndInit();
			this.skinnedPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        /// <summary>
        /// This button is created and positioned in InitializeComponent and wired there to
        /// _browse_Click.
        /// </summary>
        private SkinnedButton _browse;
        #endregion

    }
#pragma warning restore 1591
}
