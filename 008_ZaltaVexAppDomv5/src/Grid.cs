/*
 * Extends the UltraGrid control with keyboard, mouse, focus and error handling for editing lists
 * of objects. SetActiveRowAppearance recolors the active and selected rows from Office 2010 theme
 * colors whenever focus, selection or edit mode changes. UpdateThemeColors restyles headers and
 * borders when options change, when the layout is built or when an appearance switch is set. When
 * the DataSource is a CollectionMapper, row list objects are translated through it for selection,
 * deletion and button-cell locking. Exceptions raised in key, click and cell handlers go to
 * ShowCellError, which finds the nearest parent implementing IErrorAndTips and shows the message
 * as a PowerTip or through that container's ShowError.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Elrora.Shared;
using System.IO;
using System.ComponentModel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using GradientStyle = Infragistics.Win.GradientStyle;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
namespace ZaltaVex.AppDom.v5
{
    /// <summary>
    /// Behavior is switched by the boolean properties below. Some are read on every event, but the
    /// ListMode column activations and AutoEnums are applied only in OnInitializeLayout, so
    /// changing those later affects only the next layout.
    /// </summary>
    public class Grid : UltraGrid
    {
        /// <summary>
        /// Kept in a field as well as in the layout so that OnInitializeLayout can copy it onto a
        /// freshly built layout.
        /// </summary>
        string _newPrompt;
        bool _autoDelete;
        bool _autoReinitializeRow;
        bool _listMode;
        bool _f2ToEdit;
        
        /// <summary>
        /// True only while OnKeyDown runs, so OnAfterCellActivate can tell a keyboard activation
        /// from a mouse one.
        /// </summary>
        bool _byKey;

        /// <summary>
        /// With the default true, an unfocused grid paints its active and selected rows in a flat
        /// gray instead of the highlight gradient.
        /// </summary>
        bool _hideFocus = true;

        public Grid()
        {
            // Theme colors are recomputed whenever the application options change.
            // UpdateThemeColors returns early while the grid has no parent, is hidden or is in
            // design mode.
            DomApplication.OptionsChanged += (sender, e) => UpdateThemeColors();
        }

        [DefaultValue(true), Category("Behavior")]
        public bool HideFocus
        {
            get { return _hideFocus; }
            // Repaints right away with the current focus state, so the new setting shows without
            // waiting for a focus change.
            set { _hideFocus = value; SetActiveRowAppearance(this.Focused); }
        }

        [DefaultValue(null)]
        public string NewPrompt
        {
            get { return _newPrompt; }
            // Writes straight into the current layout too, because OnInitializeLayout only copies
            // the field when a layout is built.
            set { _newPrompt = value; this.DisplayLayout.Override.TemplateAddRowPrompt = value; }
        }

        /// <summary>
        /// When true, InitializeButtonOnlyCells locks default-styled cells in Button columns for
        /// rows that the CollectionMapper does not report as new.
        /// </summary>
        bool _autoEnableButtonOnlyCells = true;
        [DefaultValue(true)]
        public bool AutoEnableButtonOnlyCells
        {
            get { return _autoEnableButtonOnlyCells; }
            set { _autoEnableButtonOnlyCells = value; }
        }

        /// <summary>
        /// Enables both the Delete key and a column keyed "Delete", and both lead to DoAutoDelete.
        /// OnInitializeLayout adds that column when the band lacks one.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoDelete
        {
            get { return _autoDelete; }
            set { _autoDelete = value; }
        }

        /// <summary>
        /// Confirmation text for DoAutoDelete. When null, a built-in warning is used instead.
        /// </summary>
        public string AutoDeletePrompt { get; set; }

        /// <summary>
        /// When true, a row is passed back through OnInitializeRow after a cell button click or a
        /// drop-down pick, so its button-only cells are evaluated again.
        /// </summary>
        [DefaultValue(false), Category("Behavior")]
        public bool AutoReinitializeRow
        {
            get { return _autoReinitializeRow; }
            set { _autoReinitializeRow = value; }
        }

        /// <summary>
        /// Row-oriented mode. Clicks select whole rows and only checkbox columns start out
        /// editable. Other cells become editable only for a moment, through
        /// EnterEditModeInListMode.
        /// </summary>
        [DefaultValue(false)]
        public bool ListMode
        {
            get { return _listMode; }
            set
            {
                _listMode = value;
                // Uses ContainsFocus rather than Focused, so the grid still counts as focused
                // while a child editor control holds the focus.
                SetActiveRowAppearance(this.ContainsFocus);
            }
        }

        /// <summary>
        /// When true, OnKeyDown returns before the grid's own key handling and tries to enter edit
        /// mode instead.
        /// </summary>
        [DefaultValue(false)]
        public bool F2ToEdit
        {
            get { return _f2ToEdit; }
            set { _f2ToEdit = value; }
        }

        /// <summary>
        /// Reports only the first selected row. The setter clears the whole selection and also
        /// moves ActiveRow, so assigning null leaves no row selected and none active.
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public UltraGridRow SelectedRow
        {
            get
            {
                if (this.Selected == null || this.Selected.Rows.Count == 0)
                    return null;

                return this.Selected.Rows[0];
            }
            set
            {
                this.Selected.Rows.Clear();

                if (value != null)
                    value.Selected = true;

                this.ActiveRow = value;
            }
        }

        /// <summary>
        /// Read from ActiveRow, not from the selection. With a CollectionMapper source, the row's
        /// ListObject is passed through GetRealObject before it is returned.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                if (this.ActiveRow == null)
                    return null;

                var mapper = DataSource as CollectionMapper;
                if (mapper != null)
                    return mapper.GetRealObject(ActiveRow.ListObject);

                return this.ActiveRow.ListObject;
            }
            // Rows are matched by reference. With a mapper, an object that matches no row clears
            // the selection, because GetRow returns null. Without a mapper, only top-level Rows
            // are scanned, and an object that matches nothing leaves the selection unchanged.
            set
            {
                if (value == null)
                {
                    SelectedRow = null;
                    return;
                }

                var mapper = DataSource as CollectionMapper;
                if (mapper != null)
                {
                    SelectedRow = GetRow(value, mapper);
                    return;
                }

                foreach (var row in this.Rows)
                {
                    if (row.ListObject == value)
                    {
                        this.SelectedRow = row;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// When true, each enum-typed column in the first band becomes a drop-down list of its enum
        /// values during OnInitializeLayout.
        /// </summary>
        bool _autoEnums = true;
        [DefaultValue(true)]
        public bool AutoEnums
        {
            get { return _autoEnums; }
            set { _autoEnums = value; }
        }

        /// <summary>
        /// Setting this reruns UpdateThemeColors at once. That call still does nothing while the
        /// grid is hidden or has no parent.
        /// </summary>
        bool _ribbonHeader = true;
        [DefaultValue(true), Category("Appearance")]
        public bool RibbonHeader
        {
            get { return _ribbonHeader; }
            set
            {
                _ribbonHeader = value;
                UpdateThemeColors();
            }
        }

        /// <summary>
        /// Setting this reruns UpdateThemeColors at once, which switches the grid, row and cell
        /// borders together.
        /// </summary>
        bool _showBorder = true;
        [DefaultValue(true), Category("Appearance")]
        public bool ShowBorder
        {
            get { return _showBorder; }
            set
            {
                _showBorder = value;
                UpdateThemeColors();
            }
        }


        /// <summary>
        /// Returns the nearest ancestor that implements IErrorAndTips, or null when there is none.
        /// The grid itself is not checked.
        /// </summary>
        public IErrorAndTips FindErrorContainer()
        {
            for (var parent = this.Parent; parent != null; parent = parent.Parent)
            {
                var c = parent as IErrorAndTips;
                if (c != null)
                    return c;
            }

            return null;
        }

        /// <summary>
        /// Chooses between two palettes. With HideFocus on and no focus, the active and selected
        /// row and cell appearances get the flat TabSelectedBackColor. Otherwise they get a
        /// vertical gradient from ButtonHighlightGradientLight to highColor. BeginUpdate and
        /// EndUpdate bracket the many property writes.
        /// </summary>
        public void SetActiveRowAppearance(bool focused)
        {
            if (this.DesignMode)
                return;
            
            this.BeginUpdate();

            if (_hideFocus && !focused)
            {
                var hideColor = Infragistics.Win.Office2010ColorTable.Colors.TabSelectedBackColor;

                // Clears every ActiveRowAppearance property first, so nothing set by the other
                // palette survives apart from the values written below.
                this.DisplayLayout.Override.ActiveRowAppearance.Reset();

                // selected cell, gray
                this.DisplayLayout.Override.SelectedCellAppearance.BackColor = hideColor;
                // Color.Empty drops the highlight border used by the focused palette.
                this.DisplayLayout.Override.SelectedCellAppearance.BorderColor = Color.Empty;
                this.DisplayLayout.Override.SelectedCellAppearance.BackGradientStyle = GradientStyle.None;
                
                // selected row
                this.DisplayLayout.Override.SelectedRowAppearance.BackColor2 = Color.Empty;
                this.DisplayLayout.Override.SelectedRowAppearance.BackColor = hideColor;
                this.DisplayLayout.Override.SelectedRowAppearance.BorderColor = Color.Empty;
                this.DisplayLayout.Override.SelectedRowAppearance.BackGradientStyle = GradientStyle.None;

                // active row, gray
                this.DisplayLayout.Override.ActiveRowAppearance.BackColor2 = Color.Empty;
                this.DisplayLayout.Override.ActiveRowAppearance.BackColor = hideColor;
                this.DisplayLayout.Override.ActiveRowAppearance.BorderColor = Color.Empty;
                this.DisplayLayout.Override.ActiveRowAppearance.BackGradientStyle = GradientStyle.None;

                // active cell, gray
                this.DisplayLayout.Override.ActiveCellAppearance.BackColor2 = Color.Empty;
                this.DisplayLayout.Override.ActiveCellAppearance.BackColor = hideColor;
                this.DisplayLayout.Override.ActiveCellAppearance.BorderColor = Color.Empty;
                this.DisplayLayout.Override.ActiveCellAppearance.BackGradientStyle = GradientStyle.None;
            }
            else
            {
                Color lowestColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonHighlightGradientDark;

                // Maps each channel c to c/3 + 170 with integer division, which gives a pale tint
                // between 170 and 255 that can never exceed 255. For example, (255, 189, 105)
                // becomes (255, 233, 205).
                Color lowColor = Color.FromArgb((lowestColor.R / 3) + 170, (lowestColor.G / 3) + 170, (lowestColor.B / 3) + 170);

                Color highColor;
                // A focused grid ends its gradient in the darker theme color. An unfocused one
                // ends it in the pale tint, giving a weaker highlight.
                if (focused)
                    highColor = lowestColor;
                else
                {
                    // Clears the active row's look before it is rebuilt below, or before it is
                    // left reset in list mode.
                    this.DisplayLayout.Override.ActiveRowAppearance.Reset();

                    highColor = lowColor;
                }

                if (this.DisplayLayout == null)
                    return;

                // we can't just reset this, otherwise border colors... SynchWithCurrencyManager?
                this.DisplayLayout.Override.SelectedCellAppearance.BackColor = lowColor;
                // The selected cell gets the pale tint with the highlight border, whatever the
                // focus state.
                this.DisplayLayout.Override.SelectedCellAppearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonHighlightBorderColor;
                
                this.DisplayLayout.Override.SelectedRowAppearance.BackColor2 = highColor;
                this.DisplayLayout.Override.SelectedRowAppearance.BackColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonHighlightGradientLight;
                this.DisplayLayout.Override.SelectedRowAppearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonHighlightBorderColor;
                this.DisplayLayout.Override.SelectedRowAppearance.BackGradientStyle = GradientStyle.Vertical;

                // In list mode the active row gets no special look, so only the selected-row
                // gradient marks the row. ActiveCellAppearance is not written in this branch.
                if (_listMode)
                    this.DisplayLayout.Override.ActiveRowAppearance.Reset();
                else
                {
                    this.DisplayLayout.Override.ActiveCellAppearance.BackColor = lowColor;
                    this.DisplayLayout.Override.ActiveCellAppearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonHighlightBorderColor;

                    this.DisplayLayout.Override.ActiveRowAppearance.BackColor2 = highColor;
                    this.DisplayLayout.Override.ActiveRowAppearance.BackColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonHighlightGradientLight;
                    this.DisplayLayout.Override.ActiveRowAppearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.ButtonHighlightBorderColor;
                    this.DisplayLayout.Override.ActiveRowAppearance.BackGradientStyle = GradientStyle.Vertical;                
                }
            }

            this.EndUpdate();
        }

        /// <summary>
        /// Switches to the focused palette before the base focus handling runs.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            SetActiveRowAppearance(true);

            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(EventArgs e)
        {
            // winforms issue: child controls take focus
            if (!this.ContainsFocus)
                SetActiveRowAppearance(false);

            base.OnLostFocus(e);
        }

        /// <summary>
        /// Writes the active row's pending values to the data source, then leaves edit mode. The
        /// previously active cell is assigned again, so the cursor stays where it was.
        /// </summary>
        public void Commit()
        {
            if (this.ActiveRow != null )
                this.ActiveRow.Update();

            var cell = this.ActiveCell;
            this.PerformAction(UltraGridAction.ExitEditMode);
            if (cell != null)
                this.ActiveCell = cell;
        }

        /// <summary>
        /// Any exception from key handling is shown as a tip on the active cell and is not
        /// rethrown. The finally block clears _byKey on every exit, including the early returns.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                _byKey = true;

                // Tab moves vertically: Tab goes to the cell below and Shift+Tab to the cell
                // above. Edit mode is then entered again, and the base key handling is skipped.
                if (e.KeyCode == Keys.Tab)
                {
                    this.PerformAction(UltraGridAction.ExitEditMode, false, false);
                    if (e.Shift)
                        this.PerformAction(UltraGridAction.AboveCell, false, false);
                    else
                        this.PerformAction(UltraGridAction.BelowCell, false, false);
                    e.Handled = true;

                    this.PerformAction(UltraGridAction.EnterEditMode, false, false);
                    return;
                }
                else if (e.KeyCode == Keys.Return)
                {
                    // Return commits the row. SuppressKeyPress stops the key press, but execution
                    // still falls through to the F2ToEdit block or to base.OnKeyDown.
                    Commit();
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.Space && this.ActiveCell != null && this.ActiveCell.Style == ColumnStyle.Default && this.ActiveCell.Column.Style == ColumnStyle.Button)
                {
                    // Space on a button-column cell whose own style is Default takes the same path
                    // as a click, including auto delete and AutoReinitializeRow.
                    OnClickCellButton(new CellEventArgs(this.ActiveCell));
                    e.Handled = true;
                    return;
                }
                else if (e.KeyCode == Keys.Delete && _autoDelete && (this.ActiveCell == null || !this.ActiveCell.IsInEditMode))
                {
                    // Runs only when no cell is being edited, so Delete inside an editor still
                    // edits the text.
                    DoAutoDelete(this.ActiveRow);
                    return;
                }

                // In this mode every key that reaches here returns without calling base.OnKeyDown,
                // so the grid's built-in key handling never runs.
                if (_f2ToEdit)
                {
                    // Edit mode is started for any key, not only F2, in two cases. The first is
                    // when the active cell is not already editing. The second is list mode with an
                    // active row, unless the key is Escape or Delete. For example, in list mode
                    // with no active cell, F2 leads to EnterEditModeInListMode.
                    if ((this.ActiveCell != null && !this.ActiveCell.IsInEditMode) ||
                        ( (_listMode && this.ActiveRow != null)
                        && (e.KeyData != Keys.Escape && e.KeyData != Keys.Delete)
                        ))
                    {
                        // Falls back to list-mode editing when the active cell cannot enter edit
                        // mode. EnterEditModeInListMode does nothing outside list mode.
                        if (this.ActiveCell != null && this.ActiveCell.CanEnterEditMode)
                            this.PerformAction(UltraGridAction.EnterEditMode);
                        else
                            EnterEditModeInListMode();
                    }

                    // Only F2 is marked as handled. Other keys are left unhandled.
                    if (e.KeyData == Keys.F2)
                        e.Handled = true;
                    return;
                }

                base.OnKeyDown(e);
            }
            catch (Exception ex)
            {
                // No tip is shown when the exception occurs with no active cell.
                if (this.ActiveCell != null)
                    ShowCellError(this.ActiveCell, ex.Message);
            }
            finally
            {
                _byKey = false;
            }
        }

        /// <summary>
        /// A double click opens the editor on an editable cell that is not already editing.
        /// Otherwise, in F2ToEdit list mode, it unlocks the first cell of the active row.
        /// </summary>
        protected override void OnDoubleClickCell(DoubleClickCellEventArgs e)
        {
            if (this.ActiveCell != null && !this.ActiveCell.IsInEditMode && this.ActiveCell.CanEnterEditMode)
                this.PerformAction(UltraGridAction.EnterEditMode);
            else
                if (_f2ToEdit && _listMode && this.ActiveRow != null)
                    EnterEditModeInListMode();

            base.OnDoubleClickCell(e);
        }
     
        /// <summary>
        /// Changes CellActivation for the whole first column, not only this cell.
        /// OnAfterExitEditMode sets it back to NoEdit unless the column is a checkbox column. It
        /// expects an active row with at least one cell.
        /// </summary>
        private void EnterEditModeInListMode()
        {
            if (_listMode)
            {
                this.ActiveRow.Cells[0].Column.CellActivation = Activation.AllowEdit;
                this.ActiveCell = this.ActiveRow.Cells[0];

                this.PerformAction(UltraGridAction.EnterEditMode);
            }
        }

        /// <summary>
        /// Configures the new layout before base.OnInitializeLayout runs. The delete column is
        /// added after the base call.
        /// </summary>
        protected override void OnInitializeLayout(InitializeLayoutEventArgs e)
        {
            if (!this.DesignMode)
            {
                // Shared defaults go first, so every setting below overrides them.
                Toolbox.ApplyDefaultSettings(this);

                // Applies the palette for the current focus state to the new layout.
                SetActiveRowAppearance(this.Focused);
                this.UseOsThemes = DefaultableBoolean.True;

                this.DisplayLayout.Override.TemplateAddRowPrompt = _newPrompt;
                
                this.DisplayLayout.Override.RowPreviewAppearance.BackColor = ImageEffects.CreateAdjustedColor(SystemColors.Window, -5);
   
                UpdateThemeColors();

                // List mode makes only checkbox columns editable and turns on row selection,
                // add-new and the removal of row selectors.
                if (_listMode)
                {
                    // only the checkbox should be editable.

                    foreach (var c in this.DisplayLayout.Bands[0].Columns)
                    {
                        if (c.Style == ColumnStyle.CheckBox)
                            c.CellActivation = Activation.AllowEdit;
                        else
                            c.CellActivation = Activation.NoEdit;
                    }

                    // clicking selects the whole row
                    this.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;

                    // allow addnew
                    this.DisplayLayout.Override.AllowAddNew = AllowAddNew.Yes;

                    // Row selectors are hidden because a click already selects the whole row.
                    this.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
                }

                // In every mode, checkbox columns stay editable so they can be toggled directly.
                foreach (var c in this.DisplayLayout.Bands[0].Columns)
                {
                    if (c.Style == ColumnStyle.CheckBox)
                        c.CellActivation = Activation.AllowEdit;
                }

                // if we're editied cell by cell (F2 to edit), setting this to no-edit just confuses the heck out of things
                if (_f2ToEdit && this.DisplayLayout.Override.CellClickAction != CellClickAction.RowSelect)
                    this.DisplayLayout.Override.CellClickAction = CellClickAction.CellSelect;

                // Replaces any style on enum columns. Each item stores the enum value itself as
                // its data value, so the bound property receives the enum. Its display text is
                // produced by MakeFriendlyName.
                if (_autoEnums)
                {
                    foreach (var c in e.Layout.Bands[0].Columns)
                    {
                        // Columns with no DataType are skipped.
                        if (c.DataType != null && c.DataType.IsEnum)
                        {
                            c.Style = ColumnStyle.DropDownList;

                            var vl = new ValueList();
                            foreach (var value in Enum.GetValues(c.DataType))
                                vl.ValueListItems.Add(value, Elrora.Shared.Toolbox.MakeFriendlyName(value.ToString(), true));
                            c.ValueList = vl;
                        }
                    }
                }
            }
                      
            base.OnInitializeLayout(e);

            // Added only when no column keyed "Delete" exists, so building the layout again adds
            // no duplicate. OnClickCellButton recognizes the column by that same key.
            if (!this.DesignMode)
                if (_autoDelete && !e.Layout.Bands[0].Columns.Exists("Delete"))
                    Toolbox.AddDeleteColumn(e.Layout, true);

        }

        /// <summary>
        /// Restyles headers, row selectors and borders from the Office 2010 color table. While the
        /// grid has no parent or is hidden it returns with no effect, and a later call must apply
        /// the colors: layout initialization, an options change, or setting RibbonHeader or
        /// ShowBorder.
        /// </summary>
        private void UpdateThemeColors()
        {
            if (this.Parent == null || !this.Visible || this.DesignMode)
                return;

            if (this.DisplayLayout == null)
                return;

            this.BeginUpdate();

            this.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.General;

            // darker border colors. (otherwise, they're the same color as the grid backcolor)
            this.DisplayLayout.Override.CellAppearance.BorderColor = ImageEffects.CreateAdjustedColor(Infragistics.Win.Office2010ColorTable.Colors.ToolbarGradientDark, 15);
            // Row borders use the same adjusted color as cell borders.
            this.DisplayLayout.Override.RowAppearance.BorderColor = ImageEffects.CreateAdjustedColor(Infragistics.Win.Office2010ColorTable.Colors.ToolbarGradientDark, 15);

            // The ribbon header uses a vertical gradient from ToolBorder to ToolbarGradientLight
            // with solid header borders.
            if ( _ribbonHeader )
            {
                this.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
                this.DisplayLayout.Override.HeaderAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                this.DisplayLayout.Override.HeaderAppearance.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.ToolbarGradientLight;
                this.DisplayLayout.Override.HeaderAppearance.BackColor = Infragistics.Win.Office2010ColorTable.Colors.ToolBorder;
                this.DisplayLayout.Override.HeaderAppearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.ToolbarGradientDark;
                this.DisplayLayout.Override.HeaderAppearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
                this.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.Solid;
                // header gets a ribbon gradient

                this.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;

                // The grid's outer border takes the editor border color in this style.
                this.DisplayLayout.Appearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.EditorBorder;

            }
            else
            {
                // The plain header uses the editor hot-track gradient and the tab border color for
                // both the header and the grid border.
                this.DisplayLayout.Override.HeaderStyle = HeaderStyle.Standard;                
                this.DisplayLayout.Override.RowSelectorStyle = HeaderStyle.Standard;

                this.DisplayLayout.Override.HeaderAppearance.BackColor2 = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
                this.DisplayLayout.Override.HeaderAppearance.BackColor = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;
                this.DisplayLayout.Override.HeaderAppearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;

                this.DisplayLayout.Override.HeaderAppearance.BorderColor = Office2010ColorTable.Colors.TabSelectedBorderColor;
                this.DisplayLayout.Appearance.BorderColor = Office2010ColorTable.Colors.TabSelectedBorderColor;
   
                // vertical isn't as un-paintable as horizontals...
                this.DisplayLayout.Override.HeaderAppearance.BackGradientStyle = GradientStyle.Vertical;

                this.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.Solid;
            }

            // Row selectors share the light toolbar color in both header styles.
            this.DisplayLayout.Override.RowSelectorAppearance.BackColor = Infragistics.Win.Office2010ColorTable.Colors.ToolbarGradientLight;

            // Hiding the border also removes row and cell borders. Showing it resets both back to
            // the grid defaults in the block below, so switching back does not leave them at None.
            if (_showBorder)
            {
                this.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            }
            else
            {
                this.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
                this.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
                this.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            }

            if ( _showBorder )
            {
                this.DisplayLayout.Override.ResetBorderStyleRow();
                this.DisplayLayout.Override.ResetBorderStyleCell();
            }
            this.EndUpdate();
        }

        /// <summary>
        /// Also called directly by OnClickCellButton and OnCellListSelect when AutoReinitializeRow
        /// is set.
        /// </summary>
        protected override void OnInitializeRow(InitializeRowEventArgs e)
        {
            InitializeButtonOnlyCells(e.Row);
            
            base.OnInitializeRow(e);
        }

        /// <summary>
        /// After a row update, a row that is no longer new has its button cells locked.
        /// </summary>
        protected override void OnAfterRowUpdate(RowEventArgs e)
        {
            InitializeButtonOnlyCells(e.Row);
            base.OnAfterRowUpdate(e);
        }

        /// <summary>
        /// Acts only when the switch is on and the source is a CollectionMapper. For rows the
        /// mapper does not report as new, default-styled cells in Button columns become NoEdit and
        /// ignore row and column activation. Cells already Disabled are left alone. New rows are
        /// not changed, and nothing here enables a cell again.
        /// </summary>
        private void InitializeButtonOnlyCells(UltraGridRow row)
        {
            if (_autoEnableButtonOnlyCells)
            {
                var mapper = DataSource as CollectionMapper;
                if (mapper != null)
                {
                    bool isNew = mapper.IsNew(row.ListObject);

                    if (!isNew)
                        foreach (var button in row.Cells)
                        {
                            if (button.Style == ColumnStyle.Default && button.Column.Style == ColumnStyle.Button)
                                if (button.Activation != Activation.Disabled)
                                {
                                    button.Activation = Activation.NoEdit;
                                    button.IgnoreRowColActivation = true;
                                }
                        }
                }
            }
        }

        /// <summary>
        /// Restores the palette after editing. In list mode it then undoes EnterEditModeInListMode:
        /// the edited column goes back to NoEdit, and the row becomes active and selected with no
        /// active cell.
        /// </summary>
        protected override void OnAfterExitEditMode()
        {
            SetActiveRowAppearance(this.ContainsFocus);

            if (_listMode)
            {
                var cell = this.ActiveCell;
                if (cell != null)
                {
                    // Checkbox columns stay editable, matching OnInitializeLayout.
                    if (cell.Column.Style != ColumnStyle.CheckBox)
                    {
                        cell.Column.CellActivation = Activation.NoEdit;
                        this.ActiveRow = cell.Row;
                        this.SelectedRow = cell.Row;
                        this.ActiveCell = null;
                    }
                }
            }

            base.OnAfterExitEditMode();
        }

        protected override void OnAfterSelectChange(AfterSelectChangeEventArgs e)
        {
            // The palette is reapplied after each selection change, using ContainsFocus so a child
            // editor still counts as focus.
            SetActiveRowAppearance(this.ContainsFocus);

            base.OnAfterSelectChange(e);
        }

        /// <summary>
        /// Moving to another row closes any open error tip, so a message from the previous row does
        /// not stay on screen.
        /// </summary>
        protected override void OnAfterRowActivate()
        {
            IErrorAndTips errorTips;
            Elrora.Shared.PowerTip cellTips;

            ResolveErrorAndTips(out errorTips, out cellTips);
            if ( cellTips != null )
                cellTips.CloseNotice();

            base.OnAfterRowActivate();
        }

        /// <summary>
        /// Exceptions from the delete or from the base handlers are shown as a tip on the clicked
        /// cell. The delete runs before the base handlers, so ClickCellButton subscribers still run
        /// for a Delete click.
        /// </summary>
        protected override void OnClickCellButton(CellEventArgs e)
        {
            try
            {
                if (_autoDelete && e.Cell.Column.Key == "Delete")
                    DoAutoDelete(e.Cell.Row);

                base.OnClickCellButton(e);

                if (_autoReinitializeRow)
                    OnInitializeRow(new InitializeRowEventArgs(e.Cell.Row, true));
            }
            catch (Exception ex)
            {
                ShowCellError(e.Cell, ex.Message);
            }
        }

        /// <summary>
        /// Without a CollectionMapper source nothing is removed, but edit mode is still exited.
        /// With one, the row's ListObject is passed to mapper.Remove only when the user answers
        /// Yes.
        /// </summary>
        private void DoAutoDelete(UltraGridRow row)
        {
            var mapper = this.DataSource as CollectionMapper;
            if (mapper != null)
                if (MessageBoxEx.Show(this, AutoDeletePrompt ?? "You will lose all changes if you continue. Delete anyway?", null, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    mapper.Remove(row.ListObject);

            PerformAction(UltraGridAction.ExitEditMode);
        }

        /// <summary>
        /// Commits the row as soon as a drop-down value is picked, before the base handlers run, so
        /// the new value is written without leaving the cell.
        /// </summary>
        protected override void OnCellListSelect(CellEventArgs e)
        {
            try
            {
                e.Cell.Row.Update();
                base.OnCellListSelect(e);
                
                if (_autoReinitializeRow)
                    OnInitializeRow(new InitializeRowEventArgs(e.Cell.Row, true));
            }
            catch (Exception ex)
            {
                ShowCellError(e.Cell, ex.Message);
            }
        }

        protected override void OnBeforeDisplayDataErrorTooltip(BeforeDisplayDataErrorTooltipEventArgs e)
        {
            // The grid's own data-error tooltip is cancelled only when ShowCellError found a
            // container to show the message. With no column, the default tooltip is left as it is.
            if ( e.Column != null )
                e.Cancel |= ShowCellError(e.Row.Cells[e.Column.Index],e.TooltipText);

            base.OnBeforeDisplayDataErrorTooltip(e);
        }

        /// <summary>
        /// A PowerTip is found only for BaseDialog or BaseEditorControl containers. Any other
        /// IErrorAndTips yields a null tip, and ShowCellError then falls back to the container's
        /// ShowError.
        /// </summary>
        protected void ResolveErrorAndTips(out IErrorAndTips container, out Elrora.Shared.PowerTip errorTips)
        {
            container = this.FindErrorContainer();

            errorTips = null;
            if ( container is BaseDialog )
                errorTips = ((BaseDialog)container).ErrorTips;
            else if ( container is BaseEditorControl)
                errorTips = ((BaseEditorControl)container).ErrorTips;
        }

        /// <summary>
        /// Returns true when a container was found, false otherwise. With a PowerTip, a null error
        /// closes the tip; any other message goes through SR.GetString and is shown below the
        /// cell's on-screen rectangle. Without a PowerTip, the container's ShowError receives the
        /// cell's control. With no container, the cell's pending edit is cancelled.
        /// </summary>
        public bool ShowCellError(UltraGridCell cell, string error)
        {
            IErrorAndTips errorContainer;
            Elrora.Shared.PowerTip errorTips;

            ResolveErrorAndTips(out errorContainer, out errorTips);

            if (errorContainer != null)
            {
                if (errorTips != null)
                {
                    if (error == null)
                        errorTips.CloseNotice();
                    else
                    {
                        var uiElement = cell.GetUIElement();

                        // For example, a ClipRect at (40, 60) with height 20 places the tip at
                        // (40, 80), just under the cell. A cell that is not displayed puts the tip
                        // at the grid's bottom edge.
                        Point p = Point.Empty;
                        if (uiElement != null)
                        {
                            p.X += uiElement.ClipRect.X;
                            p.Y += uiElement.ClipRect.Y + uiElement.ClipRect.Height;
                        }
                        else
                            p.Y = this.Height;

                        if (error != null)
                            error = SR.GetString(error);

                        errorTips.ShowNotice(this, PowerTipAlignment.BottomLeftOverControl, error, null, null, p);
                    }
                }
                else
                {
                    var c = cell.EditorComponent as Control;
                    // Uses the editor control only while it is visible. Otherwise it uses the
                    // control that owns the cell's UI element.
                    if (c == null || !c.Visible)
                        c = cell.GetUIElement().Control;
                    errorContainer.ShowError(c, error);
                }

                return true;
            }

            // no container, no reason to keep display it
            cell.CancelUpdate();

            return false;
        }

        /// <summary>
        /// A checkbox change is committed at once, so the bound value updates without leaving the
        /// cell. StyleResolved also covers checkbox styling inherited from the column.
        /// </summary>
        protected override void OnCellChange(CellEventArgs e)
        {
            try
            {
                base.OnCellChange(e);

                if (e.Cell.StyleResolved == ColumnStyle.CheckBox)
                    e.Cell.Row.Update();
            }
            catch (Exception ex)
            {
                ShowCellError(e.Cell, ex.Message);
            }
        }

        /// <summary>
        /// In list mode, a mouse activation of a checkbox cell flips its value and leaves edit
        /// mode, so one click toggles it. _byKey keeps keyboard navigation onto the cell from
        /// toggling it.
        /// </summary>
        protected override void OnAfterCellActivate()
        {
            base.OnAfterCellActivate();
            try
            {
                var cell = this.ActiveCell;
                if (cell != null)
                {
                    if (!_byKey && _listMode && cell.StyleResolved == ColumnStyle.CheckBox)
                    {
                        cell.Value = !(bool)cell.Value;
                        this.PerformAction(UltraGridAction.ExitEditMode);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowCellError(this.ActiveCell, ex.Message);
            }
        }

        /// <summary>
        /// Handled here only for a CollectionMapper source with a ElroraException. Cell errors
        /// become tips, and row-level errors are cancelled without a message. Everything else gets
        /// the grid's default handling.
        /// </summary>
        protected override void OnError(Infragistics.Win.UltraWinGrid.ErrorEventArgs e)
        {
            var mapper = this.DataSource as CollectionMapper;
            if ( mapper != null && e.DataErrorInfo.Exception is ElroraException)
            {
                // Cancel is raised only when ShowCellError found a container. The |= keeps a
                // Cancel that was already set.
                if (e.DataErrorInfo.Cell != null)
                    e.Cancel |= ShowCellError(e.DataErrorInfo.Cell, e.DataErrorInfo.Exception.Message);
                else
                    e.Cancel = true;
            }

            base.OnError(e);
        }

        /// <summary>
        /// A right click makes the row under the pointer active, or clears ActiveRow when the
        /// pointer is not over a cell, so later right-click handling sees the clicked row. A left
        /// click outside every cell leaves edit mode.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);

            var hit = this.DisplayLayout.UIElement.ElementFromPoint(p);
            // GetContext looks up the cell that owns the element under the pointer, and yields
            // null for headers or empty space.
            var c = hit.GetContext(typeof(UltraGridCell)) as UltraGridCell;

            if (e.Button == MouseButtons.Right)
            {
                if (c != null)
                    this.ActiveRow = c.Row;
                else
                    this.ActiveRow = null;
            }
            else if (e.Button == MouseButtons.Left && c == null)
                PerformAction(UltraGridAction.ExitEditMode);

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Compares mapped objects by reference against top-level Rows only, and returns null when
        /// none match. A null mapper falls back to the DataSource's CollectionMapper.
        /// ArgumentNullException is thrown when there is none or when realObject is null.
        /// </summary>
        public UltraGridRow GetRow(object realObject, CollectionMapper mapper)
        {
            if (realObject == null)
                throw new ArgumentNullException("realObject");

            if (mapper == null)
                mapper = this.DataSource as CollectionMapper;

            if (mapper == null)
                throw new ArgumentNullException("mapper");

            foreach (var row in this.Rows)
            {
                var candidate = mapper.GetRealObject(row.ListObject);
                if (candidate == realObject)
                    return row;
            }

            return null;
        }
        /// <summary>
        /// Always uses the DataSource's CollectionMapper.
        /// </summary>
        public UltraGridRow GetRow(object realObject)
        {
            return GetRow(realObject, null);
        }
    }

}
