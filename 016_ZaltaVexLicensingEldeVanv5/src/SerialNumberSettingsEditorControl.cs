/*
 * Edits a license's serial number settings. A checkbox toggles serial unlocking, and an options
 * panel binds algorithm, character set, seed range and step to License.SerialNumberInfo through
 * the inherited Mapper. Mapper_Format and Mapper_Parse convert the algorithm between the stored
 * number and the combo box item, because the combo maps SelectedItem. UpdateFromLicense enables
 * the options panel only while CanUnlockBySerial is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.EldeVan.v5.Wizards;
using Infragistics.Win.UltraWinEditors;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class SerialNumberSettingsEditorControl : LicenseSettingsEditorControl
	{
		private System.ComponentModel.IContainer components;

		public SerialNumberSettingsEditorControl()
		{
			InitializeComponent();
		}

		public override string FeatureHelpUrl { get { return "Serial%20Numbers.html"; } }

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Font sizing runs only once the control has a parent, and is skipped in the designer.
			if (Parent != null && !DesignMode)
			{
				_characterSetText.Font = SizedLabel.DetermineFont(_characterSetText, SizeableFontSize.S10, true, false);
			}
		}

		private void _characterSetText_EditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			switch (e.Button.Key)
			{
				case "Edit":
					// The dialog gets the SerialNumberInfo object itself, and the using block
					// disposes the form once ShowDialog returns.
					using (CharacterSetEditorForm frm = new CharacterSetEditorForm(License.SerialNumberInfo))
						frm.ShowDialog(this);
					break;
				case "Delete":
					// Resets the set to a fixed built-in character string on the license object;
					// Mapper.Bind then reloads the text box, which the direct assignment would not
					// update.
					License.SerialNumberInfo.CharacterSet = "U9VWT2FG3Q7RS0AC1DEYMNX6P8HJ4KL5";
					Mapper.Bind(_characterSetText);
					break;
			}
		}

		protected override void UpdateFromLicense()
		{
			base.UpdateFromLicense();
			// The base call can run with no license, so stop before dereferencing it.
			if (License == null) return;

			this._serialNumberOptionsPanel.Enabled = License.CanUnlockBySerial;
			this._unlockOption.Text = String.Format("Require a serial number to use the '{0}' edition", License.Type);
		}

		private void _flags_Click(object sender, EventArgs e)
		{
			using (FlagsEditorForm frm = new FlagsEditorForm(License))
				frm.ShowDialog(this);
		}

		private void Mapper_Format(object sender, DataEventArgs e)
		{
			if (e.Property == "SerialNumberInfo.Algorithm")
				e.Value = ultraComboEditor1.Items.ValueList.FindByDataValue((int)e.Value);
		}

		private void Mapper_Parse(object sender, DataEventArgs e)
		{
			if (e.Property == "SerialNumberInfo.Algorithm")
				e.Value = ((Infragistics.Win.ValueListItem)e.Value).DataValue;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Elrora.Shared.ObjectMapper.MapInfo mapInfo1 = new Elrora.Shared.ObjectMapper.MapInfo();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Elrora.Shared.ObjectMapper.MapInfo mapInfo2 = new Elrora.Shared.ObjectMapper.MapInfo();
			Elrora.Shared.ObjectMapper.MapInfo mapInfo3 = new Elrora.Shared.ObjectMapper.MapInfo();
			Elrora.Shared.ObjectMapper.MapInfo mapInfo4 = new Elrora.Shared.ObjectMapper.MapInfo();
			Elrora.Shared.ObjectMapper.MapInfo mapInfo5 = new Elrora.Shared.ObjectMapper.MapInfo();
			Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("Edit");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Elrora.Shared.ObjectMapper.MapInfo mapInfo6 = new Elrora.Shared.ObjectMapper.MapInfo();
			this._unlockOption = new ZaltaVex.AppDom.v5.Controls.OfficeInheritedTriStateCheckBox();
			this.ultraComboEditor1 = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this.label1 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._serialNumberOptionsPanel = new System.Windows.Forms.Panel();
			this._seedPanel = new ZaltaVex.AppDom.v5.HighlightPanel();
			this.sizeableLabel3 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.ultraNumericEditor1 = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
			this.sizeableLabel4 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.ultraNumericEditor2 = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
			this.sizeableLabel5 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.ultraNumericEditor3 = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
			this._characterSetText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._flags = new Elrora.Shared.SkinnedButton();
			this.sizeableLabel1 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.sizeableLabel2 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.ControlSettingsHost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
			this._serialNumberOptionsPanel.SuspendLayout();
			this._seedPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._characterSetText)).BeginInit();
			this.SuspendLayout();
			// 
			// OptionsHeader
			// 
			this.OptionsHeader.Header = "Serial Numbers";
			this.OptionsHeader.RoundBottom = false;
			this.OptionsHeader.Size = new System.Drawing.Size(691, 29);
			// 
			// ControlSettingsHost
			// 
			this.ControlSettingsHost.Controls.Add(this._serialNumberOptionsPanel);
			this.ControlSettingsHost.Controls.Add(this._unlockOption);
			this.ControlSettingsHost.Location = new System.Drawing.Point(18, 48);
			this.ControlSettingsHost.Size = new System.Drawing.Size(671, 127);
			// 
			// Mapper
			// 
			this.Mapper.Format += new Elrora.Shared.DataHandler(this.Mapper_Format);
			this.Mapper.Parse += new Elrora.Shared.DataHandler(this.Mapper_Parse);
			// 
			// _unlockOption
			// 
			this._unlockOption.AutoSize = true;
			this._unlockOption.Bold = true;
			this._unlockOption.Location = new System.Drawing.Point(3, 3);
			this._unlockOption.Name = "_unlockOption";
			mapInfo1.ControlProperty = "Checked";
			mapInfo1.SourceProperty = "CanUnlockBySerial";
			this.Mapper.SetObjectMapping(this._unlockOption, mapInfo1);
			this._unlockOption.Size = new System.Drawing.Size(275, 15);
			this._unlockOption.TabIndex = 0;
			this._unlockOption.TabStop = true;
			this._unlockOption.Text = "Require a serial number to use this license";
			// 
			// ultraComboEditor1
			// 
			this.ultraComboEditor1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			valueListItem1.DataValue = 0;
			valueListItem1.DisplayText = "Default";
			valueListItem2.DataValue = 5;
			valueListItem2.DisplayText = "Serial Number";
			valueListItem3.DataValue = 6;
			valueListItem3.DisplayText = "Activation Code";
			valueListItem4.DataValue = 7;
			valueListItem4.DisplayText = "Simple";
			valueListItem5.DataValue = 8;
			valueListItem5.DisplayText = "Basic";
			valueListItem6.DataValue = 9;
			valueListItem6.DisplayText = "Advanced";
			this.ultraComboEditor1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6});
			this.ultraComboEditor1.Location = new System.Drawing.Point(220, 4);
			this.ultraComboEditor1.Name = "ultraComboEditor1";
			mapInfo2.ControlProperty = "SelectedItem";
			mapInfo2.SourceProperty = "SerialNumberInfo.Algorithm";
			this.Mapper.SetObjectMapping(this.ultraComboEditor1, mapInfo2);
			this.ultraComboEditor1.Size = new System.Drawing.Size(144, 23);
			this.ultraComboEditor1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(17, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(167, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Generate serial numbers using the";
			// 
			// _serialNumberOptionsPanel
			// 
			this._serialNumberOptionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._serialNumberOptionsPanel.Controls.Add(this._seedPanel);
			this._serialNumberOptionsPanel.Controls.Add(this._characterSetText);
			this._serialNumberOptionsPanel.Controls.Add(this._flags);
			this._serialNumberOptionsPanel.Controls.Add(this.sizeableLabel1);
			this._serialNumberOptionsPanel.Controls.Add(this.sizeableLabel2);
			this._serialNumberOptionsPanel.Controls.Add(this.label1);
			this._serialNumberOptionsPanel.Controls.Add(this.ultraComboEditor1);
			this._serialNumberOptionsPanel.Location = new System.Drawing.Point(0, 21);
			this._serialNumberOptionsPanel.Name = "_serialNumberOptionsPanel";
			this._serialNumberOptionsPanel.Size = new System.Drawing.Size(671, 106);
			this._serialNumberOptionsPanel.TabIndex = 16;
			// 
			// _seedPanel
			// 
			this._seedPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._seedPanel.Controls.Add(this.sizeableLabel3);
			this._seedPanel.Controls.Add(this.ultraNumericEditor1);
			this._seedPanel.Controls.Add(this.sizeableLabel4);
			this._seedPanel.Controls.Add(this.ultraNumericEditor2);
			this._seedPanel.Controls.Add(this.sizeableLabel5);
			this._seedPanel.Controls.Add(this.ultraNumericEditor3);
			this._seedPanel.IsLight = true;
			this._seedPanel.Location = new System.Drawing.Point(465, 0);
			this._seedPanel.Name = "_seedPanel";
			this._seedPanel.Padding = new System.Windows.Forms.Padding(4);
			this._seedPanel.Radius = 3;
			this._seedPanel.Size = new System.Drawing.Size(184, 102);
			this._seedPanel.TabIndex = 18;
			this._seedPanel.Text = "Seeds";
			// 
			// sizeableLabel3
			// 
			this.sizeableLabel3.AutoSize = true;
			this.sizeableLabel3.Location = new System.Drawing.Point(66, 15);
			this.sizeableLabel3.Name = "sizeableLabel3";
			this.sizeableLabel3.Size = new System.Drawing.Size(24, 13);
			this.sizeableLabel3.TabIndex = 0;
			this.sizeableLabel3.Text = "Min";
			// 
			// ultraNumericEditor1
			// 
			this.ultraNumericEditor1.Location = new System.Drawing.Point(92, 11);
			this.ultraNumericEditor1.Name = "ultraNumericEditor1";
			mapInfo3.SourceProperty = "SerialNumberInfo.MinSeed";
			this.Mapper.SetObjectMapping(this.ultraNumericEditor1, mapInfo3);
			this.ultraNumericEditor1.Size = new System.Drawing.Size(80, 23);
			this.ultraNumericEditor1.TabIndex = 1;
			// 
			// sizeableLabel4
			// 
			this.sizeableLabel4.AutoSize = true;
			this.sizeableLabel4.Location = new System.Drawing.Point(63, 43);
			this.sizeableLabel4.Name = "sizeableLabel4";
			this.sizeableLabel4.Size = new System.Drawing.Size(27, 13);
			this.sizeableLabel4.TabIndex = 2;
			this.sizeableLabel4.Text = "Max";
			// 
			// ultraNumericEditor2
			// 
			this.ultraNumericEditor2.Location = new System.Drawing.Point(92, 39);
			this.ultraNumericEditor2.Name = "ultraNumericEditor2";
			mapInfo4.SourceProperty = "SerialNumberInfo.MaxSeed";
			this.Mapper.SetObjectMapping(this.ultraNumericEditor2, mapInfo4);
			this.ultraNumericEditor2.Size = new System.Drawing.Size(80, 23);
			this.ultraNumericEditor2.TabIndex = 3;
			// 
			// sizeableLabel5
			// 
			this.sizeableLabel5.AutoSize = true;
			this.sizeableLabel5.Location = new System.Drawing.Point(62, 73);
			this.sizeableLabel5.Name = "sizeableLabel5";
			this.sizeableLabel5.Size = new System.Drawing.Size(28, 13);
			this.sizeableLabel5.TabIndex = 4;
			this.sizeableLabel5.Text = "Skip";
			// 
			// ultraNumericEditor3
			// 
			this.ultraNumericEditor3.Location = new System.Drawing.Point(92, 69);
			this.ultraNumericEditor3.Name = "ultraNumericEditor3";
			mapInfo5.SourceProperty = "SerialNumberInfo.Step";
			this.Mapper.SetObjectMapping(this.ultraNumericEditor3, mapInfo5);
			this.ultraNumericEditor3.Size = new System.Drawing.Size(80, 23);
			this.ultraNumericEditor3.TabIndex = 5;
			// 
			// _characterSetText
			// 
			appearance15.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.PropertySheet;
			appearance15.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance15.ImageVAlign = Infragistics.Win.VAlign.Middle;
			editorButton1.Appearance = appearance15;
			editorButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
			editorButton1.Key = "Edit";
			editorButton1.Width = 24;
			this._characterSetText.ButtonsLeft.Add(editorButton1);
			appearance16.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.BorderErase;
			appearance16.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance16.ImageVAlign = Infragistics.Win.VAlign.Middle;
			editorButton2.Appearance = appearance16;
			editorButton2.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
			editorButton2.Key = "Delete";
			editorButton2.Text = "";
			editorButton2.Width = 24;
			this._characterSetText.ButtonsRight.Add(editorButton2);
			this._characterSetText.Location = new System.Drawing.Point(161, 36);
			this._characterSetText.Name = "_characterSetText";
			mapInfo6.SourceProperty = "SerialNumberInfo.CharacterSet";
			this.Mapper.SetObjectMapping(this._characterSetText, mapInfo6);
			this._characterSetText.Size = new System.Drawing.Size(292, 23);
			this._characterSetText.TabIndex = 3;
			this._characterSetText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._characterSetText_EditorButtonClick);
			// 
			// _flags
			// 
			this._flags.Location = new System.Drawing.Point(20, 72);
			this._flags.Name = "_flags";
			this._flags.Size = new System.Drawing.Size(120, 23);
			this._flags.TabIndex = 4;
			this._flags.Text = "Named &Flags...";
			this._flags.UseVisualStyleBackColor = true;
			this._flags.Click += new System.EventHandler(this._flags_Click);
			// 
			// sizeableLabel1
			// 
			this.sizeableLabel1.AutoSize = true;
			this.sizeableLabel1.Location = new System.Drawing.Point(370, 8);
			this.sizeableLabel1.Name = "sizeableLabel1";
			this.sizeableLabel1.Size = new System.Drawing.Size(49, 13);
			this.sizeableLabel1.TabIndex = 15;
			this.sizeableLabel1.Text = "algorithm";
			// 
			// sizeableLabel2
			// 
			this.sizeableLabel2.AutoSize = true;
			this.sizeableLabel2.Location = new System.Drawing.Point(17, 40);
			this.sizeableLabel2.Name = "sizeableLabel2";
			this.sizeableLabel2.Size = new System.Drawing.Size(117, 13);
			this.sizeableLabel2.TabIndex = 2;
			this.sizeableLabel2.Text = "And use the characters";
			// 
			// SerialNumberSettingsEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.IsImportant = true;
			this.Name = "SerialNumberSettingsEditorControl";
			this.Size = new System.Drawing.Size(707, 193);
			this.Title = "Serial Numbers";
			this.Controls.SetChildIndex(this.OptionsHeader, 0);
			this.Controls.SetChildIndex(this.ControlSettingsHost, 0);
			this.ControlSettingsHost.ResumeLayout(false);
			this.ControlSettingsHost.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
			this._serialNumberOptionsPanel.ResumeLayout(false);
			this._serialNumberOptionsPanel.PerformLayout();
			this._seedPanel.ResumeLayout(false);
			this._seedPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._characterSetText)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private ZaltaVex.AppDom.v5.OfficeComboBox ultraComboEditor1;
        private System.Windows.Forms.Panel _serialNumberOptionsPanel;
        private global::ZaltaVex.AppDom.v5.Controls.OfficeInheritedTriStateCheckBox _unlockOption;
        private SizeableLabel sizeableLabel1;
        private SizeableLabel label1;
		private Elrora.Shared.SkinnedButton _flags;
		private SizeableLabel sizeableLabel2;
		private OfficeTextBox _characterSetText;
		private HighlightPanel _seedPanel;
		private SizeableLabel sizeableLabel3;
		private SizeableLabel sizeableLabel4;
		private SizeableLabel sizeableLabel5;
		private OfficeNumericEditor ultraNumericEditor1;
		private OfficeNumericEditor ultraNumericEditor2;
		private OfficeNumericEditor ultraNumericEditor3;	
    }
}
