/*
 * Edits a reset limit's list of target limit IDs. GetPropertyGroups replaces the LimitIds property
 * with a string grid, and column 0 of that grid hosts the limit selector as its in-cell editor.
 * Picking a limit writes its LimitId into the active cell and commits it. Cells show the target
 * limit and its ID together. OnLimitChanged remaps the grid through MapLimitIds, which depends on
 * GetPropertyGroups having already created the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

using Elrora.Shared;

using Infragistics.Win.UltraWinGrid;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    /// <summary>
    /// The Reset limit editor provides an interface to the Reset limit.
    /// </summary>
    public class ResetLimitEditor : SimpleLimitEditor
    {
        /// <summary>
        /// Serves as the in-cell editor of the ID grid; its filter admits only IResettable limits.
        /// </summary>
        private LimitSelectControl _selectLimit;
        /// <summary>
        /// Created in GetPropertyGroups rather than InitializeComponent, and null until that runs.
        /// </summary>
        private Grid _limitIdList;
        /// <summary>
        /// The grid's data source after mapping, which carries the value and summary handlers.
        /// </summary>
        private CollectionMapper _mapper;

        public ResetLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            InitializeComponent();
            _selectLimit.Filter = l => l is IResettable;
            _selectLimit.FilterMessage = "Only limits that implement IResettable (shown in bold) can be reset.";
            _selectLimit.LimitChanged += new EventHandler(OnLimitSelected);
            ContextHelp = "Reset Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Reset Limit.html";
        }

        private void InitializeComponent()
        {
            _selectLimit = new LimitSelectControl();
            this.SuspendLayout();
            // 
            // _selectLimit
            // 
            this._selectLimit.Filter = null;
            this._selectLimit.Location = new System.Drawing.Point(0, 0);
            this._selectLimit.Name = "_selectLimit";
            this._selectLimit.Size = new System.Drawing.Size(75, 23);
            this._selectLimit.TabIndex = 0;
            // 
            // ResetLimitEditor
            // 
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ResumeLayout(false);

        }

        #region _limitIds

        /// <summary>
        /// Makes column 0 editable through a ControlContainerEditor that hosts the selector, so
        /// editing a cell opens the limit picker. The selector gets the license here so it can list
        /// that license's limits.
        /// </summary>
        private void OnLimitIdsInitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            var ug = e.Layout.Bands[0].Columns[0];
            ug.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Default;
            ug.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
            var editor = new Infragistics.Win.ControlContainerEditor();
            editor.EditingControl = _selectLimit;
            ug.Editor = editor;
            editor.ApplyOwnerAppearanceToEditingControl = false;
            _selectLimit.License = Limit.License;
        }

        /// <summary>
        /// Does nothing without an active cell. Otherwise it writes the selected LimitId, or an
        /// empty string when the selection is cleared, commits the row, leaves edit mode and
        /// updates the row so the ID reaches the mapped list.
        /// </summary>
        private void OnLimitSelected(object sender, EventArgs e)
        {
            Infragistics.Win.UltraWinGrid.UltraGridCell current_cell = _limitIdList.ActiveCell;
            if (current_cell == null) return;
            _limitIdList.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.CommitRow);
            current_cell.SetValue(_selectLimit.Limit == null ? "" : _selectLimit.Limit.LimitId, true);
            _limitIdList.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.CommitRow);
            _limitIdList.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
            current_cell.Row.Update();
        }
      

        private void OnSetValue(object sender, CollectionMapperEventArgs e)
        {
        }

        /// <summary>
        /// The mapped instance is an object array whose first element is the stored ID. Empty IDs
        /// and IDs not found in the license leave the event unhandled. A found limit displays as
        /// its text followed by the ID in brackets.
        /// </summary>
        private void OnGetValue(object sender, CollectionMapperEventArgs e)
        {
            var limitId = ((object[])(object)e.Instance)[0] as string;
            if (limitId == null || limitId.Length == 0) return;
            var l = Limit.License.Limits[limitId];
            if (l == null) return;
            e.Handled = true;
            e.Value = l + " [" + limitId + "]";
        }


        #endregion

        /// <summary>
        /// LimitIds becomes the grid with NoAutoMap, so the base editor does not bind it and
        /// mapping happens in MapLimitIds. Value and ResetImmediately join it under Reset
        /// Properties in the order 10, 30, 40, and all other properties go to Other Properties.
        /// </summary>
        protected override PropertyGroup[] GetPropertyGroups()
        {
            PropertyGroup[] groups = base.GetPropertyGroups();
            var limitProps = new List<EditorProperty>();
            var resetProps = new List<EditorProperty>();

            foreach (EditorProperty ep in groups[0].Properties)
                switch (ep.Property.Name)
                {
                    case "LimitIds":
                        ep.FriendlyName = "Target Limits";
                        ep.SortOrder = 10;
                        ep.Flags |= PropertyFlags.ManualRefreshMap;
                        _limitIdList = CreateStringGridControl(ep);
                        _limitIdList.InitializeLayout += new InitializeLayoutEventHandler(OnLimitIdsInitializeLayout);
                        // Clearing the selector on each cell activation keeps a newly activated
                        // cell from starting with the previous cell's pick.
                        _limitIdList.AfterCellActivate += new EventHandler(ClearSelectLimit);
                        ep.Control = _limitIdList;
                        ep.ShowLabel = false;
                        ep.Flags |= PropertyFlags.NoAutoMap;
                        resetProps.Add(ep);
                        break;

                    case "Value":
                        ep.SortOrder = 30;
                        resetProps.Add(ep);
                        break;

                    case "ResetImmediately":
                        ep.SortOrder = 40;
                        ep.FriendlyName = "Reset immediately";
                        resetProps.Add(ep);
                        break;

                    default: limitProps.Add(ep); break;
                }

            return new PropertyGroup[]
            {
                new PropertyGroup("Reset Properties", true, resetProps.ToArray()), 
                new PropertyGroup("Other Properties", false, limitProps.ToArray()),
            };
        }

        private void ClearSelectLimit(object sender, EventArgs e)
        {
            _selectLimit.ResetSelection();
        }

        /// <summary>
        /// Lets the base editor update first, then rebinds the ID grid to the new limit's list.
        /// </summary>
        protected override void OnLimitChanged(EventArgs e)
        {
            base.OnLimitChanged(e);
            MapLimitIds();
        }

        /// <summary>
        /// Maps the grid to the LimitIds property and attaches the display handlers. Any edit, add
        /// or remove in the list raises a summary change.
        /// </summary>
        private void MapLimitIds()
        {
            MapStringGridControl(_limitIdList.Tag as EditorProperty, _limitIdList);
            _mapper = _limitIdList.DataSource as CollectionMapper;
            _mapper.GetValue += new CollectionMapperEventHandler(OnGetValue);
            _mapper.SetValue += new CollectionMapperEventHandler(OnSetValue);
            _mapper.AfterEdit += (object sender, CollectionMapperEventArgs e) => 
                { OnSummaryChanged(EventArgs.Empty);  };
            _mapper.AfterAddNew  += (object sender, CollectionMapperEventArgs e) =>
                { OnSummaryChanged(EventArgs.Empty); };
            _mapper.AfterRemove  += (object sender, CollectionMapperEventArgs e) =>
                { OnSummaryChanged(EventArgs.Empty); };
        }
    }
}
