/*
 * Lets the user view, add and delete license keys held in a LicenseRepository. A CollectionMapper
 * wraps each key in LicenseKeyIChangeWrapper and feeds the grid, and the list is reloaded from the
 * repository each time the control becomes visible and after keys are added. Deleting a grid row,
 * after its prompt, fires AfterRemove, which removes the key from the repository. GetValue
 * supplies the Name and Version cells from the unwrapped key.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZaltaVex.Licensing.EldeVan.v5;
using ZaltaVex.Licensing.Management.v5;
using Infragistics.Win.Misc;
using Elrora.Shared;

#pragma warning disable 1591
namespace ZaltaVex.Licensing.SalesTool.v5
{
    public class ManageKeysControl : ApplicationMenuControl
    {
        #region Vars

        readonly LicenseRepository _licenseRepository;

        #endregion

        #region Constructors

        public ManageKeysControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the grid and mapper exist before the
        /// repository is stored.
        /// </summary>
        public ManageKeysControl(LicenseRepository licenseRepository) : this()
        {
            _licenseRepository = licenseRepository;
        }

        #endregion

        #region Methods

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                RefreshLicenseList();
        }

        private void RefreshLicenseList()
        {
            _keyMapper.MapCollection(_licenseRepository.GetKeys().ToList());
        }

        #endregion

        #region Event Handlers

        private void _keyMapper_AfterRemove(object sender, CollectionMapperEventArgs e)
        {
            _licenseRepository.RemoveKey(e.Instance as LicenseKey);
        }

        private void _addKey_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Title = "Add Keys";
                dlg.Filter = "Key Files (*.lsk)|*.lsk";
                dlg.Multiselect = true;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                // Each selected file is loaded and stored separately, named by its file name
                // without extension (for example, alpha.lsk is stored as alpha). A failure shows
                // the exception and moves on to the next file, so one bad file does not stop the
                // rest.
                foreach (var file in dlg.FileNames)
                {
                    LicenseKey lk;

                    try
                    {
                        lk = new LicenseKey(file);
                        _licenseRepository.AddKey(lk, Path.GetFileNameWithoutExtension(file));
                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.ShowException(ex);
                    }
                }
            }
            // Reloads the list even if every file failed, so the grid shows only the keys now in
            // the repository.
            RefreshLicenseList();
        }

        void _keyMapper_GetValue(object sender, CollectionMapperEventArgs e)
        {
            // Mapper rows hold wrappers, so the real object is cast back to the wrapper to reach
            // its LicenseKey.
            LicenseKey licenseKey = ((LicenseKeyIChangeWrapper) _keyMapper.GetRealObject(e.Instance)).LicenseKey;

            // Properties other than Name and Version are left unhandled, so the mapper supplies
            // their values itself.
            switch (e.Property)
            {
                case "Name":
                    e.Value = licenseKey.Name();
                    e.Handled = true;
                    break;
                case "Version":
                    e.Value = licenseKey.Version.ToString();
                    e.Handled = true;
                    break;
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton _addLicense;
        private Elrora.Shared.CollectionMapper _keyMapper;
        private ZaltaVex.AppDom.v5.Grid _licenseList;
        private System.Windows.Forms.Panel panel1;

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
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_licenseMapper", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
            this._addLicense = new Infragistics.Win.Misc.UltraButton();
            this._licenseList = new ZaltaVex.AppDom.v5.Grid();
            this._keyMapper = new Elrora.Shared.CollectionMapper();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(Tips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._licenseList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._keyMapper)).BeginInit();
            SuspendLayout();
            //
            // _addLicense
            //
            this._addLicense.AcceptsFocus = false;
            this._addLicense.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._addLicense.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this._addLicense.Location = new System.Drawing.Point(353, 468);
            this._addLicense.Name = "_addLicense";
            this._addLicense.Size = new System.Drawing.Size(116, 23);
            this._addLicense.TabIndex = 0;
            this._addLicense.Text = "Add Keys";
            this._addLicense.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this._addLicense.Click += new System.EventHandler(this._addKey_Click);
            //
            // _licenseList
            //
            this._licenseList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                               | System.Windows.Forms.AnchorStyles.Left)
                                                                              | System.Windows.Forms.AnchorStyles.Right)));
            this._licenseList.AutoDelete = true;
            this._licenseList.AutoDeletePrompt = "You will not be able to generate serial numbers, extensions or activation codes for ANY license that uses this key. Delete anyway?";
            this._licenseList.DataSource = this._keyMapper;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._licenseList.DisplayLayout.Appearance = appearance3;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridBand1.Columns.AddRange(new object[] {
                                                    ultraGridColumn1});
            this._licenseList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this._licenseList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._licenseList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this._licenseList.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this._licenseList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this._licenseList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this._licenseList.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this._licenseList.DisplayLayout.MaxColScrollRegions = 1;
            this._licenseList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this._licenseList.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._licenseList.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            this._licenseList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._licenseList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this._licenseList.DisplayLayout.Override.CardAreaAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._licenseList.DisplayLayout.Override.CellAppearance = appearance11;
            this._licenseList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this._licenseList.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this._licenseList.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Left";
            this._licenseList.DisplayLayout.Override.HeaderAppearance = appearance13;
            this._licenseList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._licenseList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this._licenseList.DisplayLayout.Override.RowAppearance = appearance14;
            this._licenseList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
            this._licenseList.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
            this._licenseList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._licenseList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._licenseList.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._licenseList.ListMode = true;
            this._licenseList.Location = new System.Drawing.Point(23, 65);
            this._licenseList.Name = "_licenseList";
            this._licenseList.SelectedObject = null;
            this._licenseList.ShowBorder = false;
            this._licenseList.Size = new System.Drawing.Size(450, 388);
            this._licenseList.TabIndex = 3;
            //
            // _keyMapper
            //
            this._keyMapper.CollectionType = typeof(ZaltaVex.Licensing.Management.v5.LicenseKey);
            this._keyMapper.Name = "_licenseMapper";
            mappedProperty1.IsReadOnly = true;
            mappedProperty1.Name = "Name";
            mappedProperty1.VirtualType = "System.String";
            this._keyMapper.Properties.Add(mappedProperty1);
            this._keyMapper.WrapperType = typeof(LicenseKeyIChangeWrapper);
            this._keyMapper.GetValue += new Elrora.Shared.CollectionMapperEventHandler(_keyMapper_GetValue);
            this._keyMapper.AfterRemove += new Elrora.Shared.CollectionMapperEventHandler(this._keyMapper_AfterRemove);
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
            // ManageKeysControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._addLicense);
            this.Controls.Add(this._licenseList);
            this.Name = "ManageKeysControl";
            Title = "Manage Keys";
            this.Controls.SetChildIndex(this._licenseList, 0);
            this.Controls.SetChildIndex(this._addLicense, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(Tips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._licenseList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._keyMapper)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
#pragma warning restore 1591
