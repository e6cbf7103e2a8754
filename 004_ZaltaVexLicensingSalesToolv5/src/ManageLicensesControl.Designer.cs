namespace ZaltaVex.Licensing.SalesTool.v5
{
	partial class ManageLicensesControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand _ultraGridBand_0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_licenseMapper", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn _c_license_name_0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _c_LicenseList_Keys = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Keys");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _c_LicenseRuntime_0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Licensing Runtime");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Elrora.Shared.CollectionMapper.MappedProperty _propertyMapKey_LicenseList_Name = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty _propertyMapKey_LicenseList_Keys = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty _propertyMapKey_LicenseList_RuntimeVersion = new Elrora.Shared.CollectionMapper.MappedProperty();
			this._addLicense = new Infragistics.Win.Misc.UltraButton();
			this._licenseList = new ZaltaVex.AppDom.v5.Grid();
			this._licenseMapper = new Elrora.Shared.CollectionMapper();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.Tips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseMapper)).BeginInit();
			this.SuspendLayout();
			// 
			// _addLicense
			// 
			this._addLicense.AcceptsFocus = false;
			this._addLicense.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._addLicense.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010CommandButton;
			this._addLicense.Location = new System.Drawing.Point(357, 468);
			this._addLicense.Name = "_addLicense";
			this._addLicense.Size = new System.Drawing.Size(116, 23);
			this._addLicense.TabIndex = 0;
			this._addLicense.Text = "Add a License";
			this._addLicense.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this._addLicense.Click += new System.EventHandler(this._addLicense_Click);
			// 
			// _licenseList
			// 
			this._licenseList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._licenseList.AutoDelete = true;
			this._licenseList.AutoDeletePrompt = "You will not be able to generate serial numbers, extensions or activation codes f" +
				"or this license any more. Delete anyway?";
			this._licenseList.DataSource = this._licenseMapper;
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this._licenseList.DisplayLayout.Appearance = appearance1;
			_c_license_name_0.Header.VisiblePosition = 0;
			_c_LicenseList_Keys.Header.VisiblePosition = 1;
			_c_LicenseRuntime_0.Header.VisiblePosition = 2;
			_ultraGridBand_0.Columns.AddRange(new object[] {
            _c_license_name_0,
            _c_LicenseList_Keys,
            _c_LicenseRuntime_0});
			this._licenseList.DisplayLayout.BandsSerializer.Add(_ultraGridBand_0);
			this._licenseList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this._licenseList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			this._licenseList.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this._licenseList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this._licenseList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
			this._licenseList.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			this._licenseList.DisplayLayout.MaxColScrollRegions = 1;
			this._licenseList.DisplayLayout.MaxRowScrollRegions = 1;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
			this._licenseList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
			appearance6.BackColor = System.Drawing.SystemColors.Highlight;
			appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
			this._licenseList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
			this._licenseList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this._licenseList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance7.BackColor = System.Drawing.SystemColors.Window;
			this._licenseList.DisplayLayout.Override.CardAreaAppearance = appearance7;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this._licenseList.DisplayLayout.Override.CellAppearance = appearance8;
			this._licenseList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this._licenseList.DisplayLayout.Override.CellPadding = 0;
			appearance9.BackColor = System.Drawing.SystemColors.Control;
			appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.BorderColor = System.Drawing.SystemColors.Window;
			this._licenseList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
			appearance10.TextHAlignAsString = "Left";
			this._licenseList.DisplayLayout.Override.HeaderAppearance = appearance10;
			this._licenseList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
			this._licenseList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			appearance11.BorderColor = System.Drawing.Color.Silver;
			this._licenseList.DisplayLayout.Override.RowAppearance = appearance11;
			this._licenseList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
			this._licenseList.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
			this._licenseList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this._licenseList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this._licenseList.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this._licenseList.F2ToEdit = true;
			this._licenseList.ListMode = true;
			this._licenseList.Location = new System.Drawing.Point(23, 65);
			this._licenseList.Name = "_licenseList";
			this._licenseList.SelectedObject = null;
			this._licenseList.ShowBorder = false;
			this._licenseList.Size = new System.Drawing.Size(450, 388);
			this._licenseList.TabIndex = 3;
			// 
			// _licenseMapper
			// 
			this._licenseMapper.CollectionType = typeof(ZaltaVex.Licensing.v5.LicenseFile);
			this._licenseMapper.Name = "_licenseMapper";
			_propertyMapKey_LicenseList_Name.Name = "Name";
			_propertyMapKey_LicenseList_Name.VirtualType = "System.String";
			_propertyMapKey_LicenseList_Keys.IsReadOnly = true;
			_propertyMapKey_LicenseList_Keys.Name = "Keys";
			_propertyMapKey_LicenseList_Keys.VirtualType = "System.String";
			_propertyMapKey_LicenseList_RuntimeVersion.IsReadOnly = true;
			_propertyMapKey_LicenseList_RuntimeVersion.Name = "Licensing Runtime";
			_propertyMapKey_LicenseList_RuntimeVersion.VirtualType = "System.String";
			this._licenseMapper.Properties.Add(_propertyMapKey_LicenseList_Name);
			this._licenseMapper.Properties.Add(_propertyMapKey_LicenseList_Keys);
			this._licenseMapper.Properties.Add(_propertyMapKey_LicenseList_RuntimeVersion);
			this._licenseMapper.WrapperType = typeof(ZaltaVex.Licensing.EldeVan.v5.DataChangeWrapper);
			this._licenseMapper.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._licenseMapper_GetValue);
			this._licenseMapper.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._licenseMapper_SetValue);
			this._licenseMapper.AfterRemove += new Elrora.Shared.CollectionMapperEventHandler(this._licenseMapper_AfterRemove);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Location = new System.Drawing.Point(23, 459);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(450, 1);
			this.panel1.TabIndex = 4;
			// 
			// ManageLicensesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this._addLicense);
			this.Controls.Add(this._licenseList);
			this.Name = "ManageLicensesControl";
			this.Title = "Manage Licenses";
			this.Load += new System.EventHandler(this.ManageLicensesControl_Load);
			this.Controls.SetChildIndex(this._licenseList, 0);
			this.Controls.SetChildIndex(this._addLicense, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			((System.ComponentModel.ISupportInitialize)(this.Tips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseMapper)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Infragistics.Win.Misc.UltraButton _addLicense;
		private Elrora.Shared.CollectionMapper _licenseMapper;
		private AppDom.v5.Grid _licenseList;
		private System.Windows.Forms.Panel panel1;
	}
}
