/*
 * Edits a feature filter limit through two check-list grids. The first lists the names of a chosen
 * feature limit, and its Enabled column reads and writes bits of the edited limit's FeatureFlags.
 * The second has eight rows whose Enabled column reads and writes bits of SerialNumberFlags. Each
 * grid row is only an integer index, and the mapper GetValue/SetValue handlers turn that index
 * into a name and a flag bit on demand, so the grids keep no copy of the flags. Picking a limit in
 * the selector stores it on the edited limit and rebuilds the feature rows, and activation
 * rebuilds both lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;

using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    /// <summary>
    /// The feature filter limit editor provides an interface to the feature filter limit.
    /// </summary>
    public class FeatureFilterLimitEditor : SimpleLimitEditor
    {
        /// <summary>
        /// Picks the feature limit whose names fill the feature grid; its filter admits only
        /// FeatureLimit instances.
        /// </summary>
        private LimitSelectControl _selectLimit;
        private Grid _featureList;
        /// <summary>
        /// Rows are the integers 0 to 7, each the bit position of one serial number flag.
        /// </summary>
        private CollectionMapper _serialCollection;
        private Grid _serialList;
        /// <summary>
        /// Rows are indices into the chosen feature limit's Names list, which are also bit
        /// positions in FeatureFlags.
        /// </summary>
        private CollectionMapper _featuresCollection;

        public FeatureFilterLimitEditor(DocumentEditor documentEditor)
            : base(documentEditor)
        {
            InitializeComponent();
            ContextHelp = "Feature Filter Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Feature Filter Limit.html";
            _selectLimit.Filter = l => l is FeatureLimit;
            _selectLimit.FilterMessage = "Please select a Feature limit.";
            // Subscribed after InitializeComponent because the selector is created there.
            _selectLimit.LimitChanged += new EventHandler(OnLimitSelected);
        }

        /// <summary>
        /// Builds two mappers that each expose a virtual Name (string) and Enabled (bool) column,
        /// binds one to each grid, and routes every cell read and write through the
        /// GetValue/SetValue handlers. Only the feature grid is added to Controls here;
        /// GetPropertyGroups places both grids and the selector as editor property controls.
        /// </summary>
        private void InitializeComponent()
        {
            CollectionMapper.MappedProperty mappedProperty1 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty2 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty3 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty4 = new CollectionMapper.MappedProperty();
            this._featuresCollection = new Elrora.Shared.CollectionMapper();
            this._featureList = new ZaltaVex.AppDom.v5.Grid();
            this._selectLimit = new LimitSelectControl();
            this._serialCollection = new Elrora.Shared.CollectionMapper();
            this._serialList = new ZaltaVex.AppDom.v5.Grid();
            ((System.ComponentModel.ISupportInitialize)(this._featuresCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._featureList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._serialCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._serialList)).BeginInit();
            this.SuspendLayout();
            // 
            // _featuresCollection
            // 
            this._featuresCollection.AllowNew = false;
            this._featuresCollection.AllowRemove = false;
            this._featuresCollection.Name = "_registrationFieldsCollection";
            mappedProperty1.Name = "Name";
            mappedProperty1.VirtualType = "System.String";
            mappedProperty2.Name = "Enabled";
            mappedProperty2.VirtualType = "System.Boolean";
            this._featuresCollection.Properties.Add(mappedProperty1);
            this._featuresCollection.Properties.Add(mappedProperty2);
            this._featuresCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._featuresCollection_GetValue);
            this._featuresCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._featuresCollection_SetValue);
            this._featureList.DataSource = this._featuresCollection;
            this._featureList.Location = new System.Drawing.Point(-195, 8);
            this._featureList.Name = "_featureList";
            this._featureList.NewPrompt = "";
            this._featureList.SelectedObject = null;
            this._featureList.Size = new System.Drawing.Size(540, 100);
            this._featureList.TabIndex = 4;
            this._featureList.UseAppStyling = false;
            this._featureList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._featureList_InitializeLayout);
            // 
            // _selectLimit
            // 
            this._selectLimit.Filter = null;
            this._selectLimit.Location = new System.Drawing.Point(0, 0);
            this._selectLimit.Name = "_selectLimit";
            this._selectLimit.Size = new System.Drawing.Size(75, 23);
            this._selectLimit.TabIndex = 0;
            // 
            // _serialCollection
            // 
            this._serialCollection.AllowNew = false;
            this._serialCollection.AllowRemove = false;
            this._serialCollection.Name = "_registrationFieldsCollection";
            mappedProperty3.Name = "Name";
            mappedProperty3.VirtualType = "System.String";
            mappedProperty4.Name = "Enabled";
            mappedProperty4.VirtualType = "System.Boolean";
            this._serialCollection.Properties.Add(mappedProperty3);
            this._serialCollection.Properties.Add(mappedProperty4);
            this._serialCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._serialCollection_GetValue);
            this._serialCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._serialCollection_SetValue);
            this._serialList.DataSource = this._serialCollection;
            this._serialList.Location = new System.Drawing.Point(-195, 8);
            this._serialList.Name = "_serialList";
            this._serialList.NewPrompt = "";
            this._serialList.SelectedObject = null;
            this._serialList.Size = new System.Drawing.Size(540, 100);
            this._serialList.TabIndex = 4;
            this._serialList.UseAppStyling = false;
            this._serialList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._serialList_InitializeLayout);
            // 
            // FeatureLimitEditor
            // 
            this.Controls.Add(this._featureList);
            this.Name = "FeatureLimitEditor";
            ((System.ComponentModel.ISupportInitialize)(this._featuresCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._featureList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._serialCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._serialList)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Stores the selection on the edited limit, or null when it is not a FeatureLimit, then
        /// rebuilds the feature rows for the new limit's names. The cast assumes the edited limit
        /// is a FeatureFilterLimit.
        /// </summary>
        void OnLimitSelected(object sender, EventArgs e)
        {
            var fli = Limit as FeatureFilterLimit;
            fli.FeatureLimit = _selectLimit.Limit as FeatureLimit;
            InitializeFeatureList();
        }

        /// <summary>
        /// Runs base activation first, then hands the selector the current license (null without a
        /// limit), then refills both grids from the current limit.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();
            _selectLimit.License = Limit == null ? null : Limit.License;
            InitializeFeatureList();
            InitializeSerialList();
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            PropertyGroup[] groups = base.GetPropertyGroups();
            var features = new List<EditorProperty>();
            var others = new List<EditorProperty>();
            var serialNumberFlags = new List<EditorProperty>();
            var options = new List<EditorProperty>();

            // The selector and the feature grid share the Named Features group; sort orders 21 and
            // 22 keep the selector above the grid.
            var prop = new EditorProperty(null);
            prop.Flags = PropertyFlags.FullWidth | PropertyFlags.ExpandedFullWidth;
            prop.ShowLabel = false;
            prop.SortOrder = 21;
            prop.Control = _selectLimit;
            features.Add(prop);

            prop = new EditorProperty(null);
            prop.Flags = PropertyFlags.FullWidth | PropertyFlags.ExpandedFullWidth;
            prop.SortOrder = 22;
            prop.ShowLabel = false;
            prop.Control = _featureList;
            features.Add(prop);

            prop = new EditorProperty(null);
            prop.Flags = PropertyFlags.FullWidth | PropertyFlags.ExpandedFullWidth;
            prop.ShowLabel = false;
            prop.SortOrder = 22;
            prop.Control = _serialList;
            serialNumberFlags.Add(prop);

            // Drops the raw flag, FeatureLimit and FeatureLimitId properties because the grids and
            // the selector edit them. Inverse is relabelled, made full width and moved to Options,
            // and every other property goes to Other Properties.
            foreach (EditorProperty ep in groups[0].Properties)
                switch (ep.Property.Name)
                {
                    case "SerialNumberFlags": continue;
                    case "FeatureFlags": continue;
                    case "FeatureLimit": continue;
                    case "FeatureLimitId": continue;
                    case "Inverse":
                        options.Add(ep);
                        ep.FriendlyName = "Disable child validation when flags are enabled";
                        ep.Flags |= PropertyFlags.FullWidth;
                        ep.SortOrder = 10;
                        continue;
                    default: others.Add(ep); break;
                }

            return new PropertyGroup[] { 
                new PropertyGroup("Options",true, options.ToArray()),
                new PropertyGroup("Named Features", true, features.ToArray()), 
                new PropertyGroup("Serial Number Flags", true, serialNumberFlags.ToArray()),
                new PropertyGroup("Other Properties", false, others.ToArray()),
            };
        }

        /// <summary>
        /// Disables the grid when no feature limit is set and syncs the selector to the stored
        /// limit. It then refills one row per name index, so three names give rows 0, 1 and 2, and
        /// no feature limit gives no rows.
        /// </summary>
        private void InitializeFeatureList()
        {
            var fli = Limit as FeatureFilterLimit;
            var featureLimit = fli.FeatureLimit;
            _featureList.Enabled = featureLimit != null;
            _selectLimit.Limit = featureLimit;
            // BeginUpdate and EndUpdate bracket the clear and the refill as one batch.
            _featuresCollection.BeginUpdate();
            _featuresCollection.Clear();
            if(featureLimit != null)
                for (int i = 0; i < featureLimit.Names.Count; i++)
                    _featuresCollection.Add(i);
            _featuresCollection.EndUpdate();
        }

        /// <summary>
        /// Rows exist only when the license can unlock by serial; otherwise the grid is disabled
        /// and empty. The count is fixed at eight, covering bits 0 to 7.
        /// </summary>
        private void InitializeSerialList()
        {
            _serialList.Enabled = Limit.License.CanUnlockBySerial;
            _serialCollection.BeginUpdate();
            _serialCollection.Clear();
            if (Limit.License.CanUnlockBySerial)
                for (int i = 0; i < 8; i++)
                    _serialCollection.Add(i);
            _serialCollection.EndUpdate();
        }

        /// <summary>
        /// Makes Name read-only so that only the Enabled check box is editable.
        /// </summary>
        private void _featureList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            var nameColumn = e.Layout.Bands[0].Columns["Name"];
            nameColumn.AutoEdit = false;
            nameColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
        }

        /// <summary>
        /// Reports false, marked handled, when there is no filter limit or no feature limit.
        /// Enabled tests bit index; for example, FeatureFlags 5 (binary 101) at index 2 gives 5
        /// &amp; 4 = 4, so the check is on.
        /// </summary>
        void _featuresCollection_GetValue(object sender, CollectionMapperEventArgs e)
        {
            var efli = Limit as FeatureFilterLimit;
            if (efli == null)
            {
                e.Value = false;
                e.Handled = true;
                return;
            }

            var fli = efli.FeatureLimit;
            if (fli == null)
            {
                e.Value = false;
                e.Handled = true;
                return;
            }

            int index = (int)e.Instance;
            switch (e.Property)
            {
                case "Name": e.Value = fli.Names[index]; break;
                case "Enabled":  e.Value = (((int)efli.FeatureFlags & (1 << index)) != 0); break;
            }
        }

        /// <summary>
        /// Handles only Enabled by setting or clearing bit index. For example, clearing index 0 of
        /// flags 5 gives 5 &amp; ~1 = 4. Writes are ignored when no filter limit or feature limit
        /// exists.
        /// </summary>
        void _featuresCollection_SetValue(object sender, CollectionMapperEventArgs e)
        {
            var efli = Limit as FeatureFilterLimit;
            if (efli == null) return;

            var fli = efli.FeatureLimit;
            if (fli == null) return;

            int index = (int)e.Instance;
            switch (e.Property)
            {
                case "Enabled":  
                    if ((bool)e.Value) efli.FeatureFlags |= (FeatureFlags)(1 << index);
                    else efli.FeatureFlags &= ~(FeatureFlags)(1 << index); 
                    break;
            }
        }

        private void _serialList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            var nameColumn = e.Layout.Bands[0].Columns["Name"];
            nameColumn.AutoEdit = false;
            nameColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
        }

        /// <summary>
        /// Name comes from the license's flag names when that list is non-empty, and otherwise is
        /// "Flag" plus the index, such as Flag3. Enabled tests the same bit position in
        /// SerialNumberFlags.
        /// </summary>
        void _serialCollection_GetValue(object sender, CollectionMapperEventArgs e)
        {
            var efli = Limit as FeatureFilterLimit;
            if (efli == null)
            {
                e.Value = false;
                e.Handled = true;
                return;
            }

            int index = (int)e.Instance;
            switch (e.Property)
            {
                case "Name": 
                    e.Value = Limit.License.SerialNumberInfo.FlagNames.Count > 0 ? Limit.License.SerialNumberInfo.FlagNames[index] : "Flag" + index; 
                    break;
                case "Enabled": e.Value = (((int)efli.SerialNumberFlags & (1 << index)) != 0); break;
            }
        }

        /// <summary>
        /// Sets or clears bit index of SerialNumberFlags from the check-box value, using the same
        /// mask arithmetic as the feature handler.
        /// </summary>
        void _serialCollection_SetValue(object sender, CollectionMapperEventArgs e)
        {
            var efli = Limit as FeatureFilterLimit;
            if (efli == null) return;

            int index = (int)e.Instance;
            switch (e.Property)
            {
                case "Enabled":
                    if ((bool)e.Value) efli.SerialNumberFlags |= (SerialNumberFlags)(1 << index);
                    else efli.SerialNumberFlags &= ~(SerialNumberFlags)(1 << index);
                    break;
            }
        }
    }
}
