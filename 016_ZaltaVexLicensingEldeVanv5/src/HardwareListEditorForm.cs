/*
 * Lets the user edit the weights of a hardware list in a grid without changing the caller's list
 * until OK is pressed. The constructor clones each entry into a working collection and binds it to
 * the grid through the collection mapper. The grid's layout handler blocks adding and deleting
 * rows, and the Type column is read-only, so only the three weights can change. The mapper's value
 * handler turns each entry's type into display text. OK copies the edited clones back into the
 * original collection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using MachineProfileEntryType = ZaltaVex.Licensing.v5.MachineProfileEntryType;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Elrora.Shared;
using System.Web;


namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class HardwareListEditorForm : BaseDialog
	{
		/// <summary>
		/// The caller's collection, which OK refills in place; Cancel leaves it unchanged.
		/// </summary>
		private ZaltaVex.Licensing.v5.MachineProfileEntryCollection _hardware;
		
		private System.Windows.Forms.Button _ok;
		private ZaltaVex.AppDom.v5.Grid _hardwareList;
		/// <summary>
		/// Maps the Type, Weight, PartialMatchWeight and FileMovedWeight properties of the cloned
		/// entries to grid columns.
		/// </summary>
		private Elrora.Shared.CollectionMapper _hardwareCollection;
		private ZaltaVex.AppDom.v5.SizeableLabel label3;
		private ZaltaVex.AppDom.v5.SizeableLabel label2;
		private ZaltaVex.AppDom.v5.SizeableLabel label7;
		private ZaltaVex.AppDom.v5.SizeableLabel label5;
		private ZaltaVex.AppDom.v5.SizeableLabel _movedLabel;
		private ZaltaVex.AppDom.v5.SizeableLabel _partialLabel;
		private ZaltaVex.AppDom.v5.SizeableLabel _weightLabel;
        private System.Windows.Forms.Button _cancel;

		public HardwareListEditorForm(MachineProfileEntryCollection hardware)
		{
			InitializeComponent();

			this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Hardware%20List%20Editor%20Form.html";

			MachineProfileEntryCollection entries =
				new MachineProfileEntryCollection();

			// A null argument falls back to the default profile's hardware list, and OK later
			// writes into that same list object.
			if (hardware == null)
				hardware = MachineProfile.GetDefaultProfile().HardwareList;
			// The grid edits clones, so cancelling discards all edits.
			foreach (MachineProfileEntry entry in hardware)
				entries.Add(entry.Clone() as MachineProfileEntry);
			_hardwareCollection.MapCollection(entries);
			_hardware = hardware;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HardwareListEditorForm));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_hardwareCollection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Type");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Weight");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PartialMatchWeight");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileMovedWeight");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty3 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty4 = new Elrora.Shared.CollectionMapper.MappedProperty();
			this._cancel = new System.Windows.Forms.Button();
			this._ok = new System.Windows.Forms.Button();
			this.label3 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.label2 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._weightLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._partialLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.label5 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._movedLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.label7 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._hardwareList = new ZaltaVex.AppDom.v5.Grid();
			this._hardwareCollection = new Elrora.Shared.CollectionMapper();
			this.Footer.SuspendLayout();
			this.Body.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._hardwareList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._hardwareCollection)).BeginInit();
			this.SuspendLayout();
			// 
			// Footer
			// 
			this.Footer.Controls.Add(this._ok);
			this.Footer.Controls.Add(this._cancel);
			this.Footer.Location = new System.Drawing.Point(0, 397);
			this.Footer.Size = new System.Drawing.Size(721, 37);
			this.Footer.Controls.SetChildIndex(this._cancel, 0);
			this.Footer.Controls.SetChildIndex(this._ok, 0);
			// 
			// Body
			// 
			this.Body.Controls.Add(this.label7);
			this.Body.Controls.Add(this.label5);
			this.Body.Controls.Add(this._movedLabel);
			this.Body.Controls.Add(this._partialLabel);
			this.Body.Controls.Add(this.label3);
			this.Body.Controls.Add(this._weightLabel);
			this.Body.Controls.Add(this.label2);
			this.Body.Controls.Add(this._hardwareList);
			this.Body.Location = new System.Drawing.Point(0, 65);
			this.Body.Size = new System.Drawing.Size(721, 332);
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.Size = new System.Drawing.Size(721, 64);
			// 
			// _cancel
			// 
			this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cancel.CausesValidation = false;
			this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cancel.Location = new System.Drawing.Point(609, 5);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(100, 25);
			this._cancel.TabIndex = 0;
			this._cancel.Text = "&Cancel";
			this._cancel.UseVisualStyleBackColor = true;
			// 
			// _ok
			// 
			this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ok.Location = new System.Drawing.Point(506, 5);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size(100, 25);
			this._ok.TabIndex = 0;
			this._ok.Text = "O&K";
			this._ok.UseVisualStyleBackColor = true;
			this._ok.Click += new System.EventHandler(this._ok_Click);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(109)))), ((int)(((byte)(114)))));
			this.label3.Light = true;
			this.label3.Location = new System.Drawing.Point(26, 101);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(338, 35);
			this.label3.TabIndex = 6;
			this.label3.Text = "The default weight if the file has not been moved and the same hardware exists.";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(12, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(352, 65);
			this.label2.TabIndex = 5;
			this.label2.Text = resources.GetString("label2.Text");
			// 
			// _weightLabel
			// 
			this._weightLabel.AutoSize = true;
			this._weightLabel.BackColor = System.Drawing.Color.Transparent;
			this._weightLabel.Bold = true;
			this._weightLabel.FontSize = Elrora.Shared.SizeableFontSize.Medium;
			this._weightLabel.Location = new System.Drawing.Point(12, 79);
			this._weightLabel.Name = "_weightLabel";
			this._weightLabel.Size = new System.Drawing.Size(57, 17);
			this._weightLabel.TabIndex = 5;
			this._weightLabel.Text = "Weight";
			// 
			// _partialLabel
			// 
			this._partialLabel.AutoSize = true;
			this._partialLabel.BackColor = System.Drawing.Color.Transparent;
			this._partialLabel.Bold = true;
			this._partialLabel.FontSize = Elrora.Shared.SizeableFontSize.Medium;
			this._partialLabel.Location = new System.Drawing.Point(12, 137);
			this._partialLabel.Name = "_partialLabel";
			this._partialLabel.Size = new System.Drawing.Size(51, 17);
			this._partialLabel.TabIndex = 5;
			this._partialLabel.Text = "Partial";
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(109)))), ((int)(((byte)(114)))));
			this.label5.Light = true;
			this.label5.Location = new System.Drawing.Point(26, 158);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(338, 67);
			this.label5.TabIndex = 6;
			this.label5.Text = resources.GetString("label5.Text");
			// 
			// _movedLabel
			// 
			this._movedLabel.AutoSize = true;
			this._movedLabel.BackColor = System.Drawing.Color.Transparent;
			this._movedLabel.Bold = true;
			this._movedLabel.FontSize = Elrora.Shared.SizeableFontSize.Medium;
			this._movedLabel.Location = new System.Drawing.Point(12, 226);
			this._movedLabel.Name = "_movedLabel";
			this._movedLabel.Size = new System.Drawing.Size(54, 17);
			this._movedLabel.TabIndex = 5;
			this._movedLabel.Text = "Moved";
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(109)))), ((int)(((byte)(114)))));
			this.label7.Light = true;
			this.label7.Location = new System.Drawing.Point(26, 250);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(338, 63);
			this.label7.TabIndex = 6;
			this.label7.Text = "The weight to use if the license file has been physically moved on the client mac" +
			"hine either because it has been edited, copied from another machine, or backed " +
			"up and restored after uninstalling.";
			// 
			// _hardwareList
			// 
			this._hardwareList.AutoDeletePrompt = null;
			this._hardwareList.DataSource = this._hardwareCollection;
			appearance1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
			this._hardwareList.DisplayLayout.Appearance = appearance1;
			ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDown;
			ultraGridColumn1.Width = 94;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn3.Header.Caption = "Partial";
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn4.Header.Caption = "Moved";
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
			this._hardwareList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this._hardwareList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this._hardwareList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
			this._hardwareList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VistaToolbar;
			appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(255)))));
			appearance8.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(237)))));
			appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
			appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this._hardwareList.DisplayLayout.Override.HeaderAppearance = appearance8;
			this._hardwareList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this._hardwareList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this._hardwareList.Location = new System.Drawing.Point(370, 12);
			this._hardwareList.Name = "_hardwareList";
			this._hardwareList.SelectedObject = null;
			this._hardwareList.Size = new System.Drawing.Size(340, 307);
			this._hardwareList.TabIndex = 0;
			this._hardwareList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._hardwareList_InitializeLayout);
			// 
			// _hardwareCollection
			// 
			this._hardwareCollection.CollectionType = typeof(ZaltaVex.Licensing.v5.MachineProfileEntry);
			this._hardwareCollection.Name = "_hardwareCollection";
			mappedProperty1.SourceProperty = "Type";
			mappedProperty2.SourceProperty = "Weight";
			mappedProperty3.SourceProperty = "PartialMatchWeight";
			mappedProperty4.SourceProperty = "FileMovedWeight";
			this._hardwareCollection.Properties.Add(mappedProperty1);
			this._hardwareCollection.Properties.Add(mappedProperty2);
			this._hardwareCollection.Properties.Add(mappedProperty3);
			this._hardwareCollection.Properties.Add(mappedProperty4);
			this._hardwareCollection.WrapperType = typeof(DataChangeWrapper);
			this._hardwareCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._hardwareCollection_GetValue);
			// 
			// HardwareListEditorForm
			// 
			this.AcceptButton = this._ok;
			this.CancelButton = this._cancel;
			this.ClientSize = new System.Drawing.Size(721, 434);
			this.Name = "HardwareListEditorForm";
			this.SubTitle = "Edit the hardware to include in activation profiles";
			this.Text = "Hardware List Editor";
			this.Title = "Hardware List Editor";
			this.Footer.ResumeLayout(false);
			this.Body.ResumeLayout(false);
			this.Body.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._hardwareList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._hardwareCollection)).EndInit();
			this.ResumeLayout(false);

		}

		private void _ok_Click(object sender, System.EventArgs e)
		{
			// The caller's collection is cleared and then refilled with the edited clones,
			// replacing its original entry objects.
			_hardware.Clear();
			MachineProfileEntryCollection collection = _hardwareCollection.MappedCollection as MachineProfileEntryCollection;
			foreach (MachineProfileEntry entry in collection)
				_hardware.Add(entry);

			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// With no add or delete allowed, the edited list keeps the same entries in the same order
		/// as the input list.
		/// </summary>
		private void _hardwareList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			e.Layout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
		}

		/// <summary>
		/// Only the Type column gets custom text, and each other property falls through to the
		/// mapper's own lookup.
		/// </summary>
		private void _hardwareCollection_GetValue(object sender, CollectionMapperEventArgs e)
		{
			if (e.Property == "Type")
			{
                MachineProfileEntry entry = e.Instance as MachineProfileEntry;
                switch (entry.Type)
                {
                    case MachineProfileEntryType.CDRom:
                        e.Value = "CD Rom";
                        break;
                    case MachineProfileEntryType.CPU:
                        e.Value = "CPU";
                        break;
                    case MachineProfileEntryType.HardDisk:
                        e.Value = "IDE";
                        break;
                    case MachineProfileEntryType.MACAddress:
                        e.Value = "MAC Address";
                        break;
                    case MachineProfileEntryType.Memory:
                        e.Value = "Memory";
                        break;
                    case MachineProfileEntryType.Motherboard:
                        e.Value = "Motherboard";
                        break;
                    case MachineProfileEntryType.SCSI:
                        e.Value = "SCSI Controller";
                        break;
                    case MachineProfileEntryType.SystemDrive:
                        e.Value = "System Drive";
                        break;
                    case MachineProfileEntryType.VideoCard:
                        e.Value = "Video Card";
                        break;
                }
				// Marks the value as supplied so the mapper does not overwrite the text with the
				// raw enum value.
				e.Handled = true;
			}
		}
	}
}
