/*
 * Edits a FeatureLimit by adding a grid of named, toggleable options on top of the inherited
 * extension and other property groups. The grid is bound to a CollectionMapper whose rows are
 * plain integer indices into limit.Names. Its GetValue, SetValue and Validate handlers translate
 * each index into a name and a bit of limit.Features. Whenever the limit changes, the rows are
 * rebuilt. Subclasses can change the wording through OptionName and the grid behaviour through the
 * two virtual grid hooks.
 */
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class FeatureLimitEditor : ExtendableLimitEditor
    {
        public FeatureLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            InitializeComponent();
            this.ContextHelp = "Feature Limit.html";
            this.ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Feature Limit.html";
        }

        /// <summary>
        /// Grid that shows one row per option; GetPropertyGroups embeds it in the first property
        /// group.
        /// </summary>
        private ZaltaVex.AppDom.v5.Grid _featureList;
        /// <summary>
        /// Row source for the grid; each row object is an int index, not a data item.
        /// </summary>
        private CollectionMapper _featuresCollection;

        private void InitializeComponent()
        {
            var nameProp = new CollectionMapper.MappedProperty();
            var enabledProp = new CollectionMapper.MappedProperty();

            this._featuresCollection = new CollectionMapper();
            this._featureList = new ZaltaVex.AppDom.v5.Grid();

            ((ISupportInitialize)this._featuresCollection).BeginInit();
            ((ISupportInitialize)this._featureList).BeginInit();

            this.SuspendLayout();

            // _featuresCollection
            // 
            this._featuresCollection.AllowNew = false;
            this._featuresCollection.AllowRemove = false;
            this._featuresCollection.Name = "_registrationFieldsCollection";

            // nameProp
            // 
            nameProp.Name = "Name";
            nameProp.VirtualType = "System.String";
            // 
            // enabledProp
            // 
            enabledProp.Name = "Enabled";
            enabledProp.VirtualType = "System.Boolean";

            this._featuresCollection.Properties.Add(nameProp);
            this._featuresCollection.Properties.Add(enabledProp);
            this._featuresCollection.Validate += _registrationFieldsCollection_Validate;
            this._featuresCollection.GetValue += _registrationFieldsCollection_GetValue;
            this._featuresCollection.SetValue += _registrationFieldsCollection_SetValue;

            // _featureList
            // 
            this._featureList.DataSource = this._featuresCollection;
            this._featureList.Location = new System.Drawing.Point(-195, 8);
            this._featureList.Name = "_featureList";
            this._featureList.NewPrompt = "";
            this._featureList.SelectedObject = null;
            this._featureList.Size = new System.Drawing.Size(540, 200);
            this._featureList.TabIndex = 4;
            this._featureList.UseAppStyling = false;
            this._featureList.InitializeLayout += this.InitializFeatureListLayout;
            this._featureList.InitializeRow += _featureList_InitializeRow;
            this._featureList.ClickCellButton += this.FeatureListClickCellButton;

            this.Controls.Add(this._featureList);

            this.Name = "FeatureLimitEditor";
            ((ISupportInitialize)this._featuresCollection).EndInit();
            ((ISupportInitialize)this._featureList).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Used in group titles, field labels, default names and validation messages;
        /// TypeLimitEditor overrides it with "Type".
        /// </summary>
        public virtual string OptionName => "Feature";

        /// <summary>
        /// Rearranges the base groups into three: the option grid, a filtered Extensions group, and
        /// Other Properties without Names and Features.
        /// </summary>
        protected override ZaltaVex.AppDom.v5.PropertyGroup[] GetPropertyGroups()
        {
            var properties = base.GetPropertyGroups();
            var featureList = new List<EditorProperty>();

            var extensionProperties = new List<EditorProperty>();

            // A property with no backing property (null) that hosts the grid control itself, full
            // width and without a label.
            var featureListProp = new EditorProperty(null)
            {
                Flags = PropertyFlags.FullWidth | PropertyFlags.ExpandedFullWidth,
                ShowLabel = false,
                SortOrder = 1,
                Control = this._featureList,
            };

            // Docking is cleared and a fixed height is set so the grid sizes as an embedded
            // property control.
            this._featureList.Dock = DockStyle.None;
            this._featureList.Height = 150;
            featureList.Add(featureListProp);

            var limit = this.GetLimitProperties();
            var defaultProperties = new List<EditorProperty>();
            // properties[1] is the base Other Properties group.
            foreach (var prop in properties[1].Properties)
            {
                switch (prop.Property.Name)
                {
                    // Names and Features are dropped from Other Properties because the grid
                    // already edits both.
                    case nameof(FeatureLimit.Names):
                    case nameof(FeatureLimit.Features):
                        continue;
                    default:
                        defaultProperties.Add(prop);
                        break;
                }
            }
            // properties[0] is the base Extensions group; it is relabelled and filtered here.
            foreach (var prop in properties[0].Properties)
            {
                switch (prop.Property.Name)
                {
                    case nameof(FeatureLimit.CanExtend):
                        prop.FriendlyName = this.OptionName + "s can be enabled by the license server";
                        extensionProperties.Add(prop);
                        // SortOrder 10 and 11 keep the by-code option directly under the server
                        // option; Padding indents it as a sub-choice.
                        prop.SortOrder = 10;
                        break;
                    case nameof(FeatureLimit.CanExtendByCode):
                        prop.FriendlyName = "...and by code or serial number";
                        extensionProperties.Add(prop);
                        prop.SortOrder = 11;
                        prop.Padding = 10;
                        break;
                    // These four extension properties are left out of every returned group, so
                    // this editor never shows them.
                    case nameof(FeatureLimit.ExtensionAmount):
                    case nameof(FeatureLimit.IsSubscription):
                    case nameof(FeatureLimit.AutoExtend):
                    case nameof(FeatureLimit.UseExtensionForm):
                        break;
                    default:
                        extensionProperties.Add(prop);
                        break;
                }
            }

            return new PropertyGroup[]
            {
                new PropertyGroup("Authorized " + this.OptionName + "s", true, featureList.ToArray()),
                new PropertyGroup("Extensions", true, extensionProperties.ToArray()),
                new PropertyGroup("Other Properties", false, defaultProperties.ToArray()),
            };
        }    

        /// <summary>
        /// The base handler runs first, then the grid rows are rebuilt for the new limit.
        /// </summary>
        protected override void OnLimitChanged(EventArgs e)
        {
            base.OnLimitChanged(e);

            this.MapFeaturesCollection();
        }

        /// <summary>
        /// Replaces every row with the indices 0..Names.Count-1; for three names the rows are 0, 1
        /// and 2. BeginUpdate and EndUpdate bracket the Clear and Add calls so the grid refreshes
        /// once.
        /// </summary>
        private void MapFeaturesCollection()
        {
            this._featuresCollection.BeginUpdate();
            this._featuresCollection.Clear();

            var limit = this.Limit as ZaltaVex.Licensing.v5.FeatureLimit;

            for (var i = 0; i < limit.Names.Count; i++)
                this._featuresCollection.Add(i);

            this._featuresCollection.EndUpdate();
        }

        /// <summary>
        /// Empty hook; TypeLimitEditor overrides it to add a browse button to the Name column.
        /// </summary>
        protected virtual void InitializFeatureListLayout(object sender, InitializeLayoutEventArgs e)
        {

        }

        /// <summary>
        /// Empty hook; TypeLimitEditor overrides it to open a type picker.
        /// </summary>
        protected virtual void FeatureListClickCellButton(object sender, CellEventArgs e)
        {
        }

        private void _featureList_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Rows at index 27 and above are shaded beige.
            if (e.Row.Index >= 27)
                e.Row.Appearance.BackColor = Color.Beige;
        }

        /// <summary>
        /// Supplies cell values. A row's Enabled state is bit `index` of Features: for index 3, the
        /// mask 1 &lt;&lt; 3 = 8 is tested. With no FeatureLimit loaded, the cell reads false and
        /// the event is marked handled.
        /// </summary>
        private void _registrationFieldsCollection_GetValue(object sender, CollectionMapperEventArgs e)
        {
            var limit = this.Limit as FeatureLimit;
            if (limit == null)
            {
                e.Value = false;
                e.Handled = true;
                return;
            }

            var index = (int)e.Instance;
            switch (e.Property)
            {
                case "Name":
                    e.Value = limit.Names[index];
                    break;
                case "Enabled":
                    e.Value = ((int)limit.Features & (1 << index)) != 0;
                    break;
            }
        }

        /// <summary>
        /// Writes edits straight into the live limit. Name replaces the entry in Names; Enabled
        /// sets or clears bit `index` of Features, leaving the other bits unchanged.
        /// </summary>
        private void _registrationFieldsCollection_SetValue(object sender, CollectionMapperEventArgs e)
        {
            var limit = this.Limit as FeatureLimit;
            if (limit == null) return;

            var index = (int)e.Instance;
            switch (e.Property)
            {
                case "Name":
                    limit.Names[index] = e.Value as string;
                    break;
                case "Enabled":
                    if ((bool)e.Value)
                        limit.Features |= (FeatureFlags)(1 << index);
                    else
                        limit.Features &= ~(FeatureFlags)(1 << index);
                    break;
            }
        }

        /// <summary>
        /// Only Name is checked. A null or blank name becomes OptionName plus the row index, such
        /// as "Feature2" for row 2. A name that matches any other row's name, ignoring case, sets
        /// CancelReason.
        /// </summary>
        private void _registrationFieldsCollection_Validate(object sender, CollectionMapperEventArgs e)
        {
            var limit = this.Limit as FeatureLimit;
            switch (e.Property)
            {
                case "Name":
                    var index = (int)e.Instance;
                    if (e.Value == null || ((string)e.Value).Trim().Length == 0)
                        e.Value = OptionName + index;
                    for (var i = 0; i < limit.Names.Count; i++)
                        if (i != index && string.Compare(e.Value as string, limit.Names[i], true) == 0)
                        {
                            e.CancelReason = OptionName + " names must be unique";
                            break;
                        }
                    break;
            }
        }
    }
}
