// Stand-in for Infragistics.Win.UltraWinGrid (not the vendor's code): a grid over a list data
// source. Band 0 has a column per public property of the list's items; rows wrap the items.
// It is shown through a Windows Forms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum AllowAddNew { Default, No, Yes, TemplateOnBottom, TemplateOnTop }
    public enum AllowColMoving { Default, NotAllowed, WithinBand }
    public enum CellClickAction { Default, CellSelect, Edit, EditAndSelectText, RowSelect }
    public enum HeaderClickAction { Default, Select, SortMulti, SortSingle }
    public enum RowSizing { Default, AutoFree, Fixed, Free }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum SelectType { Default, None, Single, Extended }
    public enum SupportDataErrorInfo { None, RowsOnly, CellsOnly, RowsAndCells }
    public enum UltraGridAction { EnterEditMode, ExitEditMode, CommitRow, AboveCell, BelowCell, ToggleCellSel, NextCell, PrevCell }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum ColumnStyle { Default, Button, CheckBox, DisplayText, DropDown, DropDownList, DropDownValidate, Edit, EditButton, Image }
    public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy }
    public enum ViewStyle { SingleBand, MultiBand }

    public abstract class HeaderBase
    {
        public UltraGridColumn Column { get; protected set; }
    }

    public class HeaderUIElement : UIElement
    {
        public HeaderUIElement(UIElement parent, HeaderBase header) : base(parent) { Header = header; }
        public HeaderBase Header { get; }
        public override object GetContext(Type type)
        {
            if (type.IsInstanceOfType(Header)) return Header;
            if (type == typeof(RowsCollection)) return Header.Column?.Band?.Layout?.Grid?.Rows;
            return base.GetContext(type);
        }
    }

    public class ColumnHeader : HeaderBase
    {
        internal ColumnHeader(UltraGridColumn column) { Column = column; }
        public object Tag { get; set; }
        public string Caption { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public int VisiblePosition { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class UltraGridColumn
    {
        public UltraGridColumn(string key) { Key = key; Header = new ColumnHeader(this) { Caption = key }; }
        public UltraGridColumn(string key, int index, bool hidden) : this(key) { Index = index; Hidden = hidden; }
        public string Key { get; set; }
        public int Index { get; internal set; }
        public UltraGridBand Band { get; internal set; }
        public ColumnHeader Header { get; }
        public bool Hidden { get; set; }
        public int Width { get; set; } = 100;
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public Type DataType { get; set; } = typeof(object);
        public ColumnStyle Style { get; set; }
        public Activation CellActivation { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance CellButtonAppearance { get; set; } = new Appearance();
        public object ValueList { get; set; }
        public string Format { get; set; }
        public string MaskInput { get; set; }
        public bool CellMultiLine { get; set; }
        public object Tag { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public DefaultableBoolean TabStop { get; set; }
        public object DefaultCellValue { get; set; }
        public bool IsBound { get; set; }
        public int RowLayoutColumnInfoOriginX { get; set; }
        public void PerformAutoResize() { }
        public bool LockedWidth { get; set; }
    }

    public class ColumnsCollection : List<UltraGridColumn>
    {
        internal ColumnsCollection(UltraGridBand band) { _band = band; }
        private readonly UltraGridBand _band;
        public UltraGridColumn this[string key] { get { return Find(c => c.Key == key); } }
        public bool Exists(string key) { return this[key] != null; }
        public UltraGridColumn Add(string key) { return Add(key, key); }
        public UltraGridColumn Insert(int index, string key)
        {
            UltraGridColumn column = new UltraGridColumn(key) { Band = _band };
            base.Insert(index, column);
            for (int i = 0; i < Count; i++) this[i].Index = i;
            return column;
        }
        public UltraGridColumn Add(string key, string caption)
        {
            UltraGridColumn column = new UltraGridColumn(key);
            column.Header.Caption = caption;
            Add(column);
            return column;
        }
        public new void Add(UltraGridColumn column)
        {
            column.Band = _band;
            column.Index = Count;
            base.Add(column);
        }
        public void AddRange(UltraGridColumn[] columns) { foreach (UltraGridColumn c in columns) Add(c); }
        public void AddRange(object[] columns) { foreach (UltraGridColumn c in columns) Add(c); }
        public void ClearUnbound() { RemoveAll(c => !c.IsBound); }
    }

    public class UltraGridBand
    {
        public UltraGridBand(string key, int parentIndex) { Key = key; Columns = new ColumnsCollection(this); }
        public string Key { get; set; }
        public int Index { get; internal set; }
        public ColumnsCollection Columns { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public bool Hidden { get; set; }
        public bool ColHeadersVisible { get; set; } = true;
        public bool AutoPreviewEnabled { get; set; }
        public string AutoPreviewField { get; set; }
        public bool UseRowLayout { get; set; }
        public UltraGridLayout Layout { get; internal set; }
    }

    public class BandsCollection : List<UltraGridBand>
    {
        public UltraGridBand this[string key] { get { return Find(b => b.Key == key); } }
    }

    public class UltraGridOverride
    {
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
        public Appearance ActiveCellAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowCellAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance RowAlternateAppearance { get; set; } = new Appearance();
        public Appearance RowPreviewAppearance { get; set; } = new Appearance();
        public Appearance RowSelectorAppearance { get; set; } = new Appearance();
        public Appearance SelectedRowAppearance { get; set; } = new Appearance();
        public Appearance SelectedCellAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowPromptAppearance { get; set; } = new Appearance();
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance GroupByRowAppearance { get; set; } = new Appearance();
        public Appearance AddRowAppearance { get; set; } = new Appearance();
        public Appearance FixedHeaderAppearance { get; set; } = new Appearance();
        public Appearance MergedCellAppearance { get; set; } = new Appearance();
        public Appearance DataErrorCellAppearance { get; set; } = new Appearance();
        public Appearance DataErrorRowAppearance { get; set; } = new Appearance();
        public AllowAddNew AllowAddNew { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public DefaultableBoolean AllowColSizing { get; set; }
        public DefaultableBoolean AllowColSwapping { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public RowSizing RowSizing { get; set; }
        public SelectType SelectTypeRow { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SupportDataErrorInfo SupportDataErrorInfo { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public UIElementBorderStyle BorderStyleTemplateAddRow { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public int CellPadding { get; set; }
        public int CellSpacing { get; set; }
        public int DefaultRowHeight { get; set; }
        public int MinRowHeight { get; set; }
        public string TemplateAddRowPrompt { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public DefaultableBoolean ActiveAppearancesEnabled { get; set; }
        public DefaultableBoolean SelectedAppearancesEnabled { get; set; }
        public DefaultableBoolean WrapHeaderText { get; set; }
        public DefaultableBoolean RowSizingAutoMaxLines { get; set; }
        public int MaxSelectedRows { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public HeaderStyle RowSelectorStyle { get; set; }
        public int RowSelectorWidth { get; set; }
        public Appearance DataErrorRowSelectorAppearance { get; set; } = new Appearance();
        public void ResetBorderStyleRow() { BorderStyleRow = UIElementBorderStyle.Default; }
        public void ResetBorderStyleCell() { BorderStyleCell = UIElementBorderStyle.Default; }
    }

    public class UltraGridLayout
    {
        public UltraGridLayout()
        {
            Bands = new BandsCollection();
        }

        public BandsCollection Bands { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public Appearance Appearance { get; set; } = new Appearance();
        public AppearancesCollection Appearances { get; } = new AppearancesCollection();
        public Appearance CaptionAppearance { get; set; } = new Appearance();
        public Appearance GroupByBox { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle BorderStyleCaption { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public Scrollbars Scrollbars { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public int InterBandSpacing { get; set; }
        public bool TabNavigation { get; set; }
        public DefaultableBoolean UseFixedHeaders { get; set; }
        public EmbeddableElementDisplayStyle EmbeddableElementDisplayStyle { get; set; }
        public UIElement UIElement { get; } = new UIElement();
        public UltraGrid Grid { get; internal set; }
        public BandsCollection BandsSerializer { get { return Bands; } }
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; } = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
        public void Load(System.IO.Stream stream) { }
        /// <summary>Copies the layout settings of source, for the property categories given.</summary>
        public void Load(UltraGridLayout source, PropertyCategories categories) { CopyFrom(source); }
        public void CopyFrom(UltraGridLayout source)
        {
            Override.CellClickAction = source.Override.CellClickAction;
            AutoFitStyle = source.AutoFitStyle;
            Appearance = source.Appearance;
        }
    }

    public enum ScrollStyle { Deferred, Immediate }
    public enum UpdateMode { OnRowChange, OnCellChange, OnUpdate, OnValidation, OnRowChangeOrLostFocus, OnCellChangeOrLostFocus }
    [Flags] public enum PropertyCategories { None = 0, Default = 1, StyleLibraryName = 2, All = -1 }
    public enum Scrollbars { Default, None, Horizontal, Vertical, Both, Automatic }

    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }
        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ButtonAppearance { get; set; } = new Appearance();
        public Activation Activation { get; set; }
        public ColumnStyle Style { get; set; }
        public ColumnStyle StyleResolved { get { return Style == ColumnStyle.Default ? Column.Style : Style; } }
        public bool IsInEditMode { get; internal set; }
        public bool CanEnterEditMode { get { return Column.CellActivation == Activation.AllowEdit && Activation == Activation.AllowEdit; } }
        public object Tag { get; set; }
        public object ValueList { get; set; }
        public string ToolTipText { get; set; }
        public bool Selected { get; set; }
        public bool Hidden { get; set; }

        public object Value
        {
            get
            {
                object item = Row.ListObject;
                if (item == null) return null;
                PropertyDescriptor p = (Row.Grid.ItemProperties ?? TypeDescriptor.GetProperties(item))[Column.Key];
                return p == null ? Row.GetUnboundValue(Column.Key) : p.GetValue(item);
            }
            set
            {
                object item = Row.ListObject;
                PropertyDescriptor p = item == null ? null : (Row.Grid.ItemProperties ?? TypeDescriptor.GetProperties(item))[Column.Key];
                if (p == null) Row.SetUnboundValue(Column.Key, value);
                else p.SetValue(item, value);
            }
        }

        public string Text { get { return Value == null ? "" : Value.ToString(); } }
        public void Activate() { Row.Grid.ActiveCell = this; }
        public bool IgnoreRowColActivation { get; set; }
        public object EditorComponent { get; set; }
        public UIElement GetUIElement() { return new UIElement { Control = Row.Grid }; }
        public void CancelUpdate() { IsInEditMode = false; }
        public void Refresh() { }
    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly UltraGridRow _row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> _cells = new Dictionary<UltraGridColumn, UltraGridCell>();
        internal CellsCollection(UltraGridRow row) { _row = row; }
        private UltraGridBand Band { get { return _row.Band; } }

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                if (!_cells.TryGetValue(column, out UltraGridCell cell))
                    _cells[column] = cell = new UltraGridCell(_row, column);
                return cell;
            }
        }

        public UltraGridCell this[string key] { get { return this[Band.Columns[key]]; } }
        public UltraGridCell this[int index] { get { return this[Band.Columns[index]]; } }
        public int Count { get { return Band.Columns.Count; } }
        public bool Exists(string key) { return Band.Columns.Exists(key); }
        public IEnumerator<UltraGridCell> GetEnumerator() { return Band.Columns.Select(c => this[c]).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraGridRow
    {
        private readonly Dictionary<string, object> _unbound = new Dictionary<string, object>();

        internal UltraGridRow(UltraGrid grid, UltraGridBand band, object listObject, int index)
        {
            Grid = grid;
            Band = band;
            ListObject = listObject;
            Index = index;
            Cells = new CellsCollection(this);
        }

        public UltraGrid Grid { get; }
        public UltraGridBand Band { get; }
        public object ListObject { get; }
        public int Index { get; }
        public int ListIndex { get { return Index; } }
        public CellsCollection Cells { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance RowSelectorAppearance { get; set; } = new Appearance();
        public bool Hidden { get; set; }
        public bool Selected { get; set; }
        public bool IsAddRow { get { return false; } }
        public bool IsTemplateAddRow { get { return false; } }
        public bool IsDataRow { get { return true; } }
        public bool IsActiveRow { get { return Grid.ActiveRow == this; } }
        public object Tag { get; set; }
        public string Description { get; set; }
        public int Height { get; set; }
        public string DataErrorInfo { get; set; }
        public bool Update() { return true; }
        public void Refresh() { }
        public void Refresh(RefreshRow action) { }
        public bool Delete() { return Delete(true); }
        public bool Delete(bool displayPrompt)
        {
            if (Grid.DataSource is IList list && !list.IsReadOnly && !list.IsFixedSize)
            {
                list.Remove(ListObject);
                Grid.Rebind();
                return true;
            }
            return false;
        }
        public void Activate() { Grid.ActiveRow = this; }
        internal object GetUnboundValue(string key) { _unbound.TryGetValue(key, out object v); return v; }
        internal void SetUnboundValue(string key, object value) { _unbound[key] = value; }
    }

    public enum RefreshRow { RefreshDisplay, FireInitializeRow, ReloadData }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();
        internal List<UltraGridRow> List { get { return _rows; } }
        public int Count { get { return _rows.Count; } }
        public UltraGridRow this[int index] { get { return _rows[index]; } }
        public IEnumerator<UltraGridRow> GetEnumerator() { return _rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _rows.GetEnumerator(); }
        public void Refresh(RefreshRow action) { }
        public UltraGridBand Band { get; internal set; }
        public UltraGridRow[] GetFilteredInNonGroupByRows() { return _rows.Where(r => !r.Hidden).ToArray(); }
        public IEnumerable<UltraGridRow> GetRowEnumerator(GridRowType type, UltraGridBand band, UltraGridBand bands) { return _rows; }
    }

    public enum GridRowType { DataRow, GroupByRow, DataRowAndGroupByRow }

    public class SelectedRowsCollection : List<UltraGridRow> { }
    public class SelectedCellsCollection : List<UltraGridCell> { }

    public class Selected
    {
        public SelectedRowsCollection Rows { get; } = new SelectedRowsCollection();
        public SelectedCellsCollection Cells { get; } = new SelectedCellsCollection();
    }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class CancelableCellEventArgs : CancelEventArgs
    {
        public CancelableCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);

    public class DoubleClickCellEventArgs : EventArgs
    {
        public DoubleClickCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; }
    }
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
        public UltraGridRow Row { get; }
        public bool ReInitialize { get; }
    }
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class CancelableRowEventArgs : CancelEventArgs
    {
        public CancelableRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void CancelableRowEventHandler(object sender, CancelableRowEventArgs e);

    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] rows) { Rows = rows; }
        public UltraGridRow[] Rows { get; }
        public bool DisplayPromptMsg { get; set; }
    }
    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);

    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type) { Type = type; }
        public Type Type { get; }
    }
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    public class BeforeDisplayDataErrorTooltipEventArgs : CancelEventArgs
    {
        public UltraGridColumn Column { get; set; }
        public UltraGridRow Row { get; set; }
        public UltraGridCell Cell { get; set; }
        public string TooltipText { get; set; }
    }

    public class DataErrorInfo
    {
        public Exception Exception { get; set; }
        public UltraGridCell Cell { get; set; }
        public UltraGridRow Row { get; set; }
        public string ErrorText { get; set; }
    }

    public class ErrorEventArgs : EventArgs
    {
        public DataErrorInfo DataErrorInfo { get; set; } = new DataErrorInfo();
        public string ErrorText { get; set; }
        public bool Cancel { get; set; }
    }
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    public class UltraGrid : UserControl, ISupportInitialize
    {
        private readonly DataGridView _view = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AutoGenerateColumns = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        private readonly RowsCollection _rows = new RowsCollection();
        private object _dataSource;
        private UltraGridRow _activeRow;
        private UltraGridCell _activeCell;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout { Grid = this };
            Controls.Add(_view);
            _view.SelectionChanged += (s, e) =>
            {
                if (_view.CurrentRow != null && _view.CurrentRow.Index < _rows.Count)
                    ActiveRow = _rows[_view.CurrentRow.Index];
                Selected.Rows.Clear();
                Selected.Rows.AddRange(_view.SelectedRows.Cast<DataGridViewRow>().Where(r => r.Index < _rows.Count).OrderBy(r => r.Index).Select(r => _rows[r.Index]));
            };
            _view.CellDoubleClick += (s, e) => { if (ActiveCell != null) OnDoubleClickCell(new DoubleClickCellEventArgs(ActiveCell)); };
            _view.CellContentClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.RowIndex < _rows.Count && e.ColumnIndex >= 0)
                    OnClickCellButton(new CellEventArgs(_rows[e.RowIndex].Cells[(UltraGridColumn)_view.Columns[e.ColumnIndex].Tag]));
            };
        }

        public UltraGridLayout DisplayLayout { get; }
        public RowsCollection Rows { get { return _rows; } }
        public Selected Selected { get; } = new Selected();
        public DefaultableBoolean UseOsThemes { get; set; }
        public DefaultableBoolean UseAppStyling { get; set; }
        public IUIElementCreationFilter CreationFilter { get; set; }
        public object DataMember { get; set; }
        public string Text2 { get; set; }
        public bool SyncWithCurrencyManager { get; set; }
        public Infragistics.Win.UltraWinGrid.DataBindings.DataBindingsForLayout DataBindingsForLayout { get; } = new DataBindings.DataBindingsForLayout();

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (Bound != null) Bound.ListChanged -= Bound_ListChanged;
                _dataSource = value;
                if (Bound != null) Bound.ListChanged += Bound_ListChanged;
                Rebind();
            }
        }

        /// <summary>The bound list's item properties (its own, where it is an ITypedList).</summary>
        internal PropertyDescriptorCollection ItemProperties { get; private set; }

        private IBindingList Bound { get { return _dataSource as IBindingList ?? (_dataSource as IListSource)?.GetList() as IBindingList; } }

        /// <summary>Rows follow the bound list's changes; the layout is initialized once per data source.</summary>
        private void Bound_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_updates > 0 || _rebinding) return;
            _rebinding = true;
            try { RebindRows(false); } finally { _rebinding = false; }
        }

        public UltraGridRow ActiveRow
        {
            get { return _activeRow; }
            set
            {
                if (_activeRow == value) return;
                _activeRow = value;
                if (value != null && value.Index < _view.Rows.Count && _view.Rows.Count > 0)
                    _view.CurrentCell = _view.Rows[value.Index].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                OnAfterRowActivate();
            }
        }

        public UltraGridCell ActiveCell
        {
            get { return _activeCell; }
            set { _activeCell = value; if (value != null) ActiveRow = value.Row; OnAfterCellActivate(); }
        }

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event RowEventHandler AfterRowUpdate;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event EventHandler AfterRowActivate;
        public event EventHandler AfterCellActivate;
        public event EventHandler AfterExitEditMode;
        public event CellEventHandler ClickCellButton;
        public event CellEventHandler CellListSelect;
        public event CellEventHandler CellChange;
        public event CellEventHandler AfterCellUpdate;
        public event CancelableCellEventHandler BeforeCellUpdate;
        public event CancelableRowEventHandler BeforeRowUpdate;
        public event RowEventHandler AfterRowInsert;
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
        public event EventHandler AfterRowsDeleted;
        public event DoubleClickCellEventHandler DoubleClickCell;
        public event DoubleClickRowEventHandler DoubleClickRow;
        public event ErrorEventHandler Error;

        protected virtual void OnInitializeLayout(InitializeLayoutEventArgs e) { InitializeLayout?.Invoke(this, e); }
        protected virtual void OnInitializeRow(InitializeRowEventArgs e) { InitializeRow?.Invoke(this, e); }
        protected virtual void OnAfterRowUpdate(RowEventArgs e) { AfterRowUpdate?.Invoke(this, e); }
        protected virtual void OnAfterSelectChange(AfterSelectChangeEventArgs e) { AfterSelectChange?.Invoke(this, e); }
        protected virtual void OnAfterRowActivate() { AfterRowActivate?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnAfterCellActivate() { AfterCellActivate?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnAfterExitEditMode() { AfterExitEditMode?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnClickCellButton(CellEventArgs e) { ClickCellButton?.Invoke(this, e); }
        protected virtual void OnCellListSelect(CellEventArgs e) { CellListSelect?.Invoke(this, e); }
        protected virtual void OnCellChange(CellEventArgs e) { CellChange?.Invoke(this, e); }
        protected virtual void OnDoubleClickCell(DoubleClickCellEventArgs e) { DoubleClickCell?.Invoke(this, e); }
        protected virtual void OnBeforeDisplayDataErrorTooltip(BeforeDisplayDataErrorTooltipEventArgs e) { }
        protected virtual void OnError(ErrorEventArgs e) { Error?.Invoke(this, e); }

        public bool PerformAction(UltraGridAction action)
        {
            switch (action)
            {
                case UltraGridAction.EnterEditMode:
                    if (ActiveCell == null) return false;
                    ActiveCell.IsInEditMode = true;
                    return true;
                case UltraGridAction.ExitEditMode:
                    if (ActiveCell != null && ActiveCell.IsInEditMode)
                    {
                        ActiveCell.IsInEditMode = false;
                        OnAfterExitEditMode();
                    }
                    return true;
                case UltraGridAction.CommitRow:
                    if (ActiveRow != null) OnAfterRowUpdate(new RowEventArgs(ActiveRow));
                    return true;
            }
            return false;
        }

        public bool PerformAction(UltraGridAction action, bool shift, bool control) { return PerformAction(action); }
        public UpdateMode UpdateMode { get; set; }
        public void UpdateData() { PerformAction(UltraGridAction.CommitRow); }
        private int _updates;
        private bool _rebinding;
        public void BeginUpdate() { _updates++; }
        public void EndUpdate() { if (_updates > 0) _updates--; Rebind(); }
        public void BeginInit() { }
        public void EndInit() { }
        public UIElement GetUIElementFromPoint(Point point) { return null; }

        /// <summary>Rebuilds band 0, the rows and the view from the data source.</summary>
        internal void Rebind()
        {
            if (_updates > 0 || _rebinding) return;
            _rebinding = true;
            try { RebindRows(true); } finally { _rebinding = false; }
        }

        private void RebindRows(bool layout)
        {
            IList list = _dataSource as IList ?? (_dataSource as IListSource)?.GetList() ?? (_dataSource as IEnumerable)?.Cast<object>().ToList();
            if (DisplayLayout.Bands.Count == 0)
                DisplayLayout.Bands.Add(new UltraGridBand("Band 0", -1) { Layout = DisplayLayout });
            UltraGridBand band = DisplayLayout.Bands[0];
            ItemProperties = list == null ? null : ListBindingHelper.GetListItemProperties(list);
            if (ItemProperties != null)
                foreach (PropertyDescriptor p in ItemProperties)
                    if (!band.Columns.Exists(p.Name) && p.IsBrowsable)
                        band.Columns.Add(new UltraGridColumn(p.Name) { DataType = p.PropertyType, IsBound = true, Hidden = false });

            _rows.Band = band;
            _rows.List.Clear();
            if (list != null)
                for (int i = 0; i < list.Count; i++)
                    _rows.List.Add(new UltraGridRow(this, band, list[i], i));
            if (layout)
                OnInitializeLayout(new InitializeLayoutEventArgs(DisplayLayout));
            foreach (UltraGridRow row in _rows)
                OnInitializeRow(new InitializeRowEventArgs(row, false));
            RefreshView();
        }

        private void RefreshView()
        {
            UltraGridBand band = _rows.Band;
            _view.Rows.Clear();
            _view.Columns.Clear();
            if (band == null) return;
            foreach (UltraGridColumn column in band.Columns)
            {
                DataGridViewColumn c = column.Style == ColumnStyle.CheckBox ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                    : column.Style == ColumnStyle.Button || column.Style == ColumnStyle.EditButton ? new DataGridViewButtonColumn() : new DataGridViewTextBoxColumn();
                c.HeaderText = column.Header.Caption;
                c.Visible = !column.Hidden;
                c.Tag = column;
                _view.Columns.Add(c);
            }
            foreach (UltraGridRow row in _rows)
                _view.Rows.Add(band.Columns.Select(col => row.Cells[col].Value).ToArray());
        }
    }
}

namespace Infragistics.Win.UltraWinGrid.DataBindings
{
    public class DataBindingsForLayout { }
}
