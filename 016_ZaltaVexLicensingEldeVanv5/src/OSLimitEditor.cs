/*
 * Edits an OS limit through two grids, one for the allowed and one for the restricted operating
 * system list, each bound to a CollectionMapper over OSRecord items. InitializeComponent builds
 * both grids and mappers with the same eight columns. Home, Pro, 32-bit and 64-bit are virtual
 * Boolean columns that the shared GetValue and SetValue handlers translate to and from single
 * flags in the record's Edition. Whenever the limit changes, MapOSCollections rebinds each mapper
 * to the matching list of the new limit. GetPropertyGroups gives each grid its own group and puts
 * the limit's remaining properties in a third.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Elrora.Shared;

    using ZaltaVex.AppDom.v5;
    using ZaltaVex.Licensing.v5;

    #endregion

    public class OSLimitEditor : SimpleLimitEditor
    {
        #region Fields (4) 

        /// <summary>
        /// Grid and mapper pairs: _allowedList shows _allowedCollection and _restrictedList shows
        /// _restrictedCollection, and both pairs use the same event handlers.
        /// </summary>
        private ZaltaVex.AppDom.v5.Grid _allowedList;
        private CollectionMapper _allowedCollection;
        private CollectionMapper _restrictedCollection;

        private ZaltaVex.AppDom.v5.Grid _restrictedList;
        #endregion Fields 

        #region Constructors (1) 

        public OSLimitEditor(DocumentEditor documentEditor)
            : base(documentEditor)
        {
            // Creates the grids and mappers that GetPropertyGroups and MapOSCollections read from
            // these fields.
            this.InitializeComponent();

            base.ContextHelp = "OS Limit.html";
            base.ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/OS Limit.html";
        }

        #endregion Constructors 

        #region Methods (7) 

        /// <summary>
        /// Builds two grids with identical columns and row colors. Each mapper maps Product,
        /// Edition and Version to the OSRecord properties of those names and Service Pack to
        /// ServicePack. It also adds four Boolean columns that have a name and type but no source
        /// property, so their values pass through the GetValue and SetValue handlers.
        /// </summary>
        private void InitializeComponent()
        {

            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("collectionMapper1", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Product");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Edition");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Home");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Pro");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("32-bit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("64-bit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Version");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Service Pack");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();

            CollectionMapper.MappedProperty mappedProperty1 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty2 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty3 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty4 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty5 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty6 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty7 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty8 = new CollectionMapper.MappedProperty();

            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("collectionMapper1", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Product");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Edition");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Home");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Pro");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("32-bit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("64-bit");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Version");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Service Pack");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            CollectionMapper.MappedProperty mappedProperty9 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty10 = new CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty11 = new Elrora.Shared.CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty12 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty13 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty14 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty15 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty16 = new CollectionMapper.MappedProperty();

            this._allowedList = new ZaltaVex.AppDom.v5.Grid();
            this._allowedCollection = new Elrora.Shared.CollectionMapper();
            this._restrictedList = new ZaltaVex.AppDom.v5.Grid();
            this._restrictedCollection = new Elrora.Shared.CollectionMapper();
            ((System.ComponentModel.ISupportInitialize)(this._allowedList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._allowedCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._restrictedList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._restrictedCollection)).BeginInit();
            this.SuspendLayout();


            this._allowedList.AutoDelete = true;
            this._allowedList.DataSource = this._allowedCollection;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 145;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 162;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8});
            this._allowedList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            this._allowedList.DisplayLayout.Override.ActiveCellAppearance = appearance1;
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            appearance2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this._allowedList.DisplayLayout.Override.ActiveRowAppearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            this._allowedList.DisplayLayout.Override.SelectedCellAppearance = appearance3;
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            appearance4.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            appearance4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this._allowedList.DisplayLayout.Override.SelectedRowAppearance = appearance4;
            this._allowedList.Location = new System.Drawing.Point(-172, 30);
            this._allowedList.Name = "_allowedList";
            this._allowedList.Size = new System.Drawing.Size(550, 120);
            this._allowedList.TabIndex = 0;
            this._allowedList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._allowedList_InitializeLayout);


            this._allowedCollection.CollectionType = typeof(ZaltaVex.Licensing.v5.OSRecord);
            this._allowedCollection.Name = "collectionMapper1";
            mappedProperty1.SourceProperty = "Product";
            mappedProperty2.SourceProperty = "Edition";
            mappedProperty3.Name = "Home";
            mappedProperty3.VirtualType = "System.Boolean";
            mappedProperty4.Name = "Pro";
            mappedProperty4.VirtualType = "System.Boolean";
            mappedProperty5.Name = "32-bit";
            mappedProperty5.VirtualType = "System.Boolean";
            mappedProperty6.Name = "64-bit";
            mappedProperty6.VirtualType = "System.Boolean";
            mappedProperty7.SourceProperty = "Version";
            mappedProperty7.VirtualType = "System.String";
            mappedProperty8.Name = "Service Pack";
            mappedProperty8.SourceProperty = "ServicePack";
            this._allowedCollection.Properties.AddRange(new Elrora.Shared.CollectionMapper.MappedProperty[] {
            mappedProperty1,
            mappedProperty2,
            mappedProperty3,
            mappedProperty4,
            mappedProperty5,
            mappedProperty6,
            mappedProperty7,
            mappedProperty8});
            this._allowedCollection.WrapperType = typeof(DataChangeWrapper);
            this._allowedCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._allowedCollection_GetValue);
            this._allowedCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._allowedCollection_SetValue);


            this._restrictedList.AutoDelete = true;
            this._restrictedList.DataSource = this._restrictedCollection;
            ultraGridColumn9.Header.VisiblePosition = 0;
            ultraGridColumn9.Width = 145;
            ultraGridColumn10.Header.VisiblePosition = 1;
            ultraGridColumn10.Width = 162;
            ultraGridColumn11.Header.VisiblePosition = 2;
            ultraGridColumn12.Header.VisiblePosition = 3;
            ultraGridColumn13.Header.VisiblePosition = 4;
            ultraGridColumn14.Header.VisiblePosition = 5;
            ultraGridColumn15.Header.VisiblePosition = 6;
            ultraGridColumn16.Header.VisiblePosition = 7;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16});
            this._restrictedList.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this._restrictedList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            appearance6.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            appearance6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this._restrictedList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this._restrictedList.DisplayLayout.Override.SelectedCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            appearance8.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            appearance8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this._restrictedList.DisplayLayout.Override.SelectedRowAppearance = appearance8;
            this._restrictedList.Location = new System.Drawing.Point(-172, 27);
            this._restrictedList.Name = "_restrictedList";
            this._restrictedList.Size = new System.Drawing.Size(550, 120);
            this._restrictedList.TabIndex = 0;
            this._restrictedList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._allowedList_InitializeLayout);
            this._restrictedCollection.CollectionType = typeof(ZaltaVex.Licensing.v5.OSRecord);
            this._restrictedCollection.Name = "collectionMapper1";
            mappedProperty9.SourceProperty = "Product";
            mappedProperty10.SourceProperty = "Edition";
            mappedProperty11.Name = "Home";
            mappedProperty11.VirtualType = "System.Boolean";
            mappedProperty12.Name = "Pro";
            mappedProperty12.VirtualType = "System.Boolean";
            mappedProperty13.Name = "32-bit";
            mappedProperty13.VirtualType = "System.Boolean";
            mappedProperty14.Name = "64-bit";
            mappedProperty14.VirtualType = "System.Boolean";
            mappedProperty15.SourceProperty = "Version";
            mappedProperty15.VirtualType = "System.String";
            mappedProperty16.Name = "Service Pack";
            mappedProperty16.SourceProperty = "ServicePack";
            this._restrictedCollection.Properties.AddRange(new Elrora.Shared.CollectionMapper.MappedProperty[] {
            mappedProperty9,
            mappedProperty10,
            mappedProperty11,
            mappedProperty12,
            mappedProperty13,
            mappedProperty14,
            mappedProperty15,
            mappedProperty16});
            this._restrictedCollection.WrapperType = typeof(DataChangeWrapper);
            this._restrictedCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._allowedCollection_GetValue);
            this._restrictedCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._allowedCollection_SetValue);


            this.Controls.Add(this._restrictedList);
            this.Controls.Add(this._allowedList);
            this.Name = "OSLimitEditor";
            ((System.ComponentModel.ISupportInitialize)(this._allowedList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._allowedCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._restrictedList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._restrictedCollection)).EndInit();
            this.ResumeLayout(false);

        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> group1AllowedProperties = new List<EditorProperty>();
            List<EditorProperty> group2RestrictedProperties = new List<EditorProperty>();
            List<EditorProperty> group3AllProperties = new List<EditorProperty>();

            // An EditorProperty built on null has no limit property behind it; it only places the
            // grid across the full width of its group.
            EditorProperty property = new EditorProperty(null);

            property.Control = this._allowedList;
            property.Flags |= PropertyFlags.FullWidth | PropertyFlags.ExpandedFullWidth;

            group1AllowedProperties.Add(property);

            property = new EditorProperty(null);

            property.Control = this._restrictedList;
            property.Flags |= PropertyFlags.FullWidth | PropertyFlags.ExpandedFullWidth;

            group2RestrictedProperties.Add(property);

            // AllowedOSList and RestrictedOSList are left out because the grids already edit them;
            // every other limit property goes to the third group.
            foreach (EditorProperty limitProperty in this.GetLimitProperties())
            {
                switch (limitProperty.Property.Name)
                {
                    case "RestrictedOSList":
                    case "AllowedOSList":
                        break;
                    default:
                        group3AllProperties.Add(limitProperty);
                        break;
                }
            }

            // The restricted group comes before the allowed group in the returned array.
            return new PropertyGroup[]
            {
                new PropertyGroup("Restricted Operating Systems", true, group2RestrictedProperties.ToArray()),
                new PropertyGroup("Allowed Operating Systems", true, group1AllowedProperties.ToArray()),
                new PropertyGroup("Other Properties", false, group3AllProperties.ToArray())
            };
        }

        protected override void OnLimitChanged(EventArgs e)
        {
            base.OnLimitChanged(e);

            // Rebinds both grids to the new limit's lists, so they stop showing the records of the
            // previous limit.
            this.MapOSCollections();
        }

        private void MapOSCollections()
        {
            // The cast assumes this editor is only given an OSLimit; any other limit type throws
            // InvalidCastException.
            OSLimit limit = (OSLimit)this.Limit;

            _allowedCollection.MapCollection(limit.AllowedOSList);
            _restrictedCollection.MapCollection(limit.RestrictedOSList);
        }

        /// <summary>
        /// Writes a grid edit back into the OSRecord. Each Boolean column sets or clears one
        /// OSEditions flag and leaves the others alone: with Edition holding Home and Win32,
        /// unticking 32-bit ANDs with ~Win32 and leaves just Home. The columns converted here are
        /// marked Handled; Product, Edition and Service Pack match no case.
        /// </summary>
        private void _allowedCollection_SetValue(object sender, CollectionMapperEventArgs e)
        {
            ZaltaVex.Licensing.v5.OSRecord record = e.Instance as ZaltaVex.Licensing.v5.OSRecord;

            switch (e.Property)
            {
                case "Home":
                    if ((Boolean)e.Value)
                    {
                        record.Edition |= OSEditions.Home;
                    }
                    else
                    {
                        record.Edition &= ~OSEditions.Home;
                    }

                    e.Handled = true;
                    break;
                case "Pro":
                    if ((Boolean)e.Value)
                    {
                        record.Edition |= OSEditions.Pro;
                    }
                    else
                    {
                        record.Edition &= ~OSEditions.Pro;
                    }

                    e.Handled = true;
                    break;
                case "32-bit":
                    if ((Boolean)e.Value)
                    {
                        record.Edition |= OSEditions.Win32;
                    }
                    else
                    {
                        record.Edition &= ~OSEditions.Win32;
                    }

                    e.Handled = true;
                    break;
                case "64-bit":
                    if ((Boolean)e.Value)
                    {
                        record.Edition |= OSEditions.Win64;
                    }
                    else
                    {
                        record.Edition &= ~OSEditions.Win64;
                    }

                    e.Handled = true;
                    break;
                case "Version":
                    string value_ = e.Value as string;

                    if (value_ != null)
                    {
                        // Text with a dot goes to the Version string parser, so "6.1" gives 6.1;
                        // text without one, such as "6", is read as an integer and becomes 6.0.
                        // Text that is not a valid number makes Int32.Parse or the Version
                        // constructor throw.
                        if (value_.IndexOf('.') > -1)
                        {
                            record.Version = new Version(value_);
                        }
                        else
                        {
                            record.Version = new Version(Int32.Parse(value_), 0);
                        }
                    }
                    else
                    {
                        // The as cast gives null for any value that is not a string, including
                        // null itself, and that clears the version.
                        record.Version = null;
                    }

                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Supplies the four Boolean columns by testing one flag each in Edition. For example,
        /// Edition holding Pro and Win64 reads as Home false, Pro true, 32-bit false and 64-bit
        /// true. For any other column, e.Value is left untouched.
        /// </summary>
        private void _allowedCollection_GetValue(object sender, CollectionMapperEventArgs e)
        {
            ZaltaVex.Licensing.v5.OSRecord record = e.Instance as ZaltaVex.Licensing.v5.OSRecord;

            switch (e.Property)
            {
                case "Home":
                    e.Value = ((record.Edition & OSEditions.Home) != 0);
                    break;
                case "Pro":
                    e.Value = ((record.Edition & OSEditions.Pro) != 0);
                    break;
                case "32-bit":
                    e.Value = ((record.Edition & OSEditions.Win32) != 0);
                    break;
                case "64-bit":
                    e.Value = ((record.Edition & OSEditions.Win64) != 0);
                    break;
            }
        }

        /// <summary>
        /// Both grids use this handler. It fills the value list of the first band's second column,
        /// Edition, with five OSEditions choices, three of them with their own display text.
        /// </summary>
        private void _allowedList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            Infragistics.Win.UltraWinGrid.UltraGridColumn editionColumn = e.Layout.Bands[0].Columns[1];
            Infragistics.Win.ValueList editionList = (editionColumn.ValueList as Infragistics.Win.ValueList);

            // Clearing first stops the list from collecting duplicate items each time a layout is
            // initialized.
            editionList.ValueListItems.Clear();
            editionList.ValueListItems.Add(OSEditions.Workstation);
            editionList.ValueListItems.Add(OSEditions.Server);
            editionList.ValueListItems.Add(OSEditions.MediaCenter, "Media Center");
            editionList.ValueListItems.Add(OSEditions.TabletPC, "Tablet PC");
            editionList.ValueListItems.Add(OSEditions.DomainController, "Domain Controller");
        }

        #endregion Methods 
    }
}
