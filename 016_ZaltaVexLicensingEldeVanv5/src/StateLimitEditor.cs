/*
 * Edits a state limit that sits under a parent limit and offers the parent's validation states as
 * drop-down choices for its States list. GetPropertyGroups adds a warning panel when there is no
 * parent limit or the parent has no validation states. In those cases it also leaves the States
 * grid and MultiStatesMustAllMatch out of the page. The grid is disposed and rebuilt on every
 * GetPropertyGroups call. OnLimitChanged refreshes the drop-down values and remaps the grid only
 * while that grid exists, is not disposed and the editor has a parent.
 */
using System;
using System.Collections.Generic;

using Infragistics.Win.UltraWinGrid;


using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    /// <summary>
    /// The State limit editor provides an interface to the State limit.
    /// </summary>
    public class StateLimitEditor : SimpleLimitEditor
    {
        /// <summary>
        /// Rebuilt by each GetPropertyGroups call and null until then.
        /// </summary>
        private Grid _statesGrid;
        /// <summary>
        /// The States editor property that MapStatesGrid binds the grid to.
        /// </summary>
        private EditorProperty _statesProperty;

        public StateLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            ContextHelp = "State Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/State Limit.html";
        }

        /// <summary>
        /// Skips the refresh when the grid was never built, has been disposed, or the editor is not
        /// parented.
        /// </summary>
        protected override void OnLimitChanged(EventArgs e)
        {
            base.OnLimitChanged (e);
            if (_statesGrid == null || _statesGrid.IsDisposed || this.Parent == null) 
                return;
 
            UpdateValidationStates();
            MapStatesGrid();
        }


        /// <summary>
        /// True when there is no limit or no parent collection. False when the owner is not a Limit
        /// or has no validation states.
        /// </summary>
        public override bool CanShareEditor
        {
            get
            {
                if (Limit == null || Limit.ParentCollection == null) return true;
                var parent = Limit.ParentCollection.Owner as Limit;
                if (parent == null || parent.ValidationStates == null) return false;
                return true;
            }
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            PropertyGroup[] groups = base.GetPropertyGroups();
            var limitProps = new List<EditorProperty>();
            var stateProps = new List<EditorProperty>();

            // Reads ParentCollection without a null check, so the limit must already belong to a
            // collection.
            var parent = Limit.ParentCollection.Owner as Limit;
            if (parent == null)
            {
                 var panel = new HeaderPanel
                 {
                    Header = "The state limit cannot be added to the root of the limit tree.",
                    Height = 64, 
                     IsLight = true
                };
                var mp = new EditorProperty(null);
                mp.Control = panel;
                mp.Flags = PropertyFlags.FullWidth;
                limitProps.Add(mp);
            }
            else if (parent.ValidationStates == null)
            {
                // Sort order -100 and no label put this warning at the top of Other Properties.
                HeaderPanel warningPanel = new HeaderPanel();
                warningPanel.Header = string.Format("The parent {0} limit does not support multiple validation states. ", parent.Name);
                warningPanel.Height = 64;
                warningPanel.IsLight = true;

                EditorProperty ep1 = new EditorProperty(null);
                ep1.Control = warningPanel;
                ep1.Flags = PropertyFlags.FullWidth;
                ep1.SortOrder = -100;
                ep1.ShowLabel = false;

                limitProps.Add(ep1);
            }

            // Disposes the previous grid so that only the newly built one stays alive.
            if (_statesGrid != null) _statesGrid.Dispose();
            _statesGrid = null;
            foreach (EditorProperty ep in groups[0].Properties)
                switch (ep.Property.Name)
                {
                    // The grid is always built and mapped, but it joins State Properties only when
                    // the parent has validation states.
                    case "States":
                        _statesGrid = CreateStringGridControl(ep);
                        _statesGrid.Height = 90;
                        _statesProperty = ep;
                        // Called before the control is assigned; it relies on _statesProperty
                        // having been set just above.
                        MapStatesGrid();
                        ep.Control = _statesGrid;
                        ep.ShowLabel = false;
                        ep.Flags |= PropertyFlags.NoAutoMap | PropertyFlags.ManualRefreshMap;
                        ep.SortOrder = 10;
                        if(parent != null && parent.ValidationStates != null) 
                            stateProps.Add(ep);
                        break;

                    case "MultiStatesMustAllMatch":
                        ep.SortOrder = 20;
                        ep.FriendlyName = "All states must be present when multiple are provided";
                        ep.Flags |= PropertyFlags.FullWidth;
                        if(parent != null && parent.ValidationStates != null) 
                            stateProps.Add(ep);
                        break;

                    default: limitProps.Add(ep); break;
                }

            return new PropertyGroup[]
            {
                new PropertyGroup("State Properties", true, stateProps.ToArray()),
                new PropertyGroup("Other Properties", false, limitProps.ToArray()),
            };
        }

        /// <summary>
        /// Returns early when a band exists with no columns yet. Otherwise it turns column 0 into a
        /// drop-down list whose items are the parent's validation states, and stops before
        /// assigning a list when the owner is not a limit or has no states. Any
        /// ArgumentOutOfRangeException raised while reading the band or column is caught and
        /// ignored.
        /// </summary>
        private void UpdateValidationStates()
        {
            if (_statesGrid.DisplayLayout.Bands.Count > 0 && _statesGrid.DisplayLayout.Bands[0].Columns.Count == 0) 
                return;

            try
            {
                var col = _statesGrid.DisplayLayout.Bands[0].Columns[0];
                col.Style = ColumnStyle.DropDownList;
                var values = new Infragistics.Win.ValueList();
                var l = Limit.ParentCollection.Owner as Limit;
                if (l == null || l.ValidationStates == null) return;
                foreach (string s in l.ValidationStates)
                    values.ValueListItems.Add(s);
                col.ValueList = values;
            }
            catch (ArgumentOutOfRangeException) { } 
        }

        /// <summary>
        /// Binds the grid to the States property, then raises a summary change after any edit, add
        /// or remove in the mapped list.
        /// </summary>
        private void MapStatesGrid()
        {
            MapStringGridControl(_statesProperty, _statesGrid);
            Elrora.Shared.CollectionMapper cm = _statesGrid.DataSource as Elrora.Shared.CollectionMapper;
            cm.AfterEdit += (object sender, Elrora.Shared.CollectionMapperEventArgs e) => 
                { OnSummaryChanged(EventArgs.Empty);  };
            cm.AfterAddNew  += (object sender, Elrora.Shared.CollectionMapperEventArgs e) =>
                { OnSummaryChanged(EventArgs.Empty); };
            cm.AfterRemove  += (object sender, Elrora.Shared.CollectionMapperEventArgs e) =>
                { OnSummaryChanged(EventArgs.Empty); };
        }
    }
}
