// Stand-in for Infragistics.Win.UltraWinEditors and UltraWinMaskedEdit (not the vendor's code):
// text, number, date and combo editors built on Windows Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(string key) { Key = key; }
        public string Key { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementButtonStyle ButtonStyle { get; set; }
        public int Width { get; set; }
    }

    public class EditorButtonsCollection : List<EditorButton>
    {
        public event EditorButtonEventHandler ItemAdding;
        public new void Add(EditorButton button) { ItemAdding?.Invoke(this, new EditorButtonEventArgs(button, null)); base.Add(button); }
        public EditorButton Add(string key) { EditorButton b = new EditorButton(key); Add(b); return b; }
        public EditorButton this[string key] { get { return Find(b => b.Key == key); } }
    }

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButton button, object context) { Button = button; Context = context; }
        public EditorButton Button { get; }
        public object Context { get; }
    }

    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

    /// <summary>Shared base of the editors: a panel holding one inner control and buttons.</summary>
    public abstract class UltraEditorBase : UserControl, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public DefaultableBoolean UseAppStyling { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();
        public EditorButtonsCollection ButtonsLeft { get; } = new EditorButtonsCollection();
        public event EditorButtonEventHandler EditorButtonClick;
        protected virtual void OnEditorButtonClick(EditorButtonEventArgs e) { EditorButtonClick?.Invoke(this, e); }
        public event EventHandler ValueChanged;
        protected virtual void OnValueChanged(EventArgs args) { ValueChanged?.Invoke(this, args); }
    }

    public class UltraTextEditor : UltraEditorBase
    {
        private readonly TextBox _box = new TextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None };

        public UltraTextEditor()
        {
            Height = 21;
            Controls.Add(_box);
            _box.TextChanged += (s, e) => { OnTextChanged(e); OnValueChanged(e); };
        }

        public override string Text { get { return _box.Text; } set { _box.Text = value; } }
        public object Value { get { return _box.Text; } set { _box.Text = value == null ? "" : value.ToString(); } }
        public bool Multiline { get { return _box.Multiline; } set { _box.Multiline = value; } }
        public bool ReadOnly { get { return _box.ReadOnly; } set { _box.ReadOnly = value; } }
        public char PasswordChar { get { return _box.PasswordChar; } set { _box.PasswordChar = value; } }
        public int MaxLength { get { return _box.MaxLength; } set { _box.MaxLength = value; } }
        public ScrollBars Scrollbars { get { return _box.ScrollBars; } set { _box.ScrollBars = value; } }
        public bool AcceptsReturn { get { return _box.AcceptsReturn; } set { _box.AcceptsReturn = value; } }
        public bool WordWrap { get { return _box.WordWrap; } set { _box.WordWrap = value; } }
        public string SelectedText { get { return _box.SelectedText; } set { _box.SelectedText = value; } }
        public int SelectionStart { get { return _box.SelectionStart; } set { _box.SelectionStart = value; } }
        public int SelectionLength { get { return _box.SelectionLength; } set { _box.SelectionLength = value; } }
        public HorizontalAlignment TextAlign { get { return _box.TextAlign; } set { _box.TextAlign = value; } }
        public void SelectAll() { _box.SelectAll(); }
        public TextBox TextBox { get { return _box; } }
    }

    public class UltraNumericEditor : UltraEditorBase
    {
        private readonly NumericUpDown _box = new NumericUpDown { Dock = DockStyle.Fill, Minimum = decimal.MinValue, Maximum = decimal.MaxValue };

        public UltraNumericEditor()
        {
            Height = 21;
            Controls.Add(_box);
            _box.ValueChanged += (s, e) => OnValueChanged(e);
        }

        public object Value { get { return (int)_box.Value; } set { _box.Value = value == null ? 0 : Convert.ToDecimal(value); } }
        public object MinValue { get { return _box.Minimum; } set { _box.Minimum = Convert.ToDecimal(value); } }
        public object MaxValue { get { return _box.Maximum; } set { _box.Maximum = Convert.ToDecimal(value); } }
        public bool Nullable { get; set; }
        public string MaskInput { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
        public char PromptChar { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
        public bool ReadOnly { get { return _box.ReadOnly; } set { _box.ReadOnly = value; } }
    }

    public class UltraDateTimeEditor : UltraEditorBase
    {
        private readonly DateTimePicker _box = new DateTimePicker { Dock = DockStyle.Fill };

        public UltraDateTimeEditor()
        {
            Height = 21;
            Controls.Add(_box);
            _box.ValueChanged += (s, e) => OnValueChanged(e);
        }

        public object Value { get { return _box.Value; } set { if (value is DateTime d) _box.Value = d; } }
        public DateTime DateTime { get { return _box.Value; } set { _box.Value = value; } }
        public string FormatString { get { return _box.CustomFormat; } set { _box.Format = DateTimePickerFormat.Custom; _box.CustomFormat = value; } }
        public string MaskInput { get; set; }
        public DateTime MinDate { get { return _box.MinDate; } set { _box.MinDate = value; } }
        public DateTime MaxDate { get { return _box.MaxDate; } set { _box.MaxDate = value; } }
        public InvalidTextBehavior InvalidTextBehavior { get; set; }
        public AutoFillDate AutoFillDate { get; set; }
        public AutoFillTime AutoFillTime { get; set; }
        public char PromptChar { get; set; }
        public bool ReadOnly { get; set; }
    }

    public enum DropDownStyle { Default, DropDown, DropDownList }
    public enum InvalidTextBehavior { Default, RevertToDefault, DisplayErrorMessage, RetainValue }
    public enum AutoFillDate { None, Now, MonthAndYear, Year }
    public enum AutoFillTime { None, Now, BeginningOfHour, Midnight }

    public class UltraComboEditor : UltraEditorBase
    {
        private readonly ComboBox _box = new ComboBox { Dock = DockStyle.Fill };
        private readonly ValueListItemsCollection _items = new ValueListItemsCollection();

        public UltraComboEditor()
        {
            Height = 21;
            Controls.Add(_box);
            _box.SelectedIndexChanged += (s, e) => { OnSelectionChanged(e); OnValueChanged(e); };
            _box.DropDown += (s, e) => { _box.Items.Clear(); _box.Items.AddRange(_items.ToArray()); };
        }

        public ValueListItemsCollection Items { get { return _items; } }
        public bool DroppedDown { get { return _box.DroppedDown; } set { _box.DroppedDown = value; } }
        public override string Text { get { return _box.Text; } set { _box.Text = value; } }
        public event EventHandler SelectionChanged;
        protected virtual void OnSelectionChanged(EventArgs args) { SelectionChanged?.Invoke(this, args); }

        public DropDownStyle DropDownStyle
        {
            get { return _box.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
            set { _box.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public ValueListItem SelectedItem
        {
            get { return _box.SelectedItem as ValueListItem; }
            set { Sync(); _box.SelectedItem = value; }
        }

        public int SelectedIndex
        {
            get { return _box.SelectedIndex; }
            set { Sync(); _box.SelectedIndex = value; }
        }

        public object Value
        {
            get { return SelectedItem == null ? null : SelectedItem.DataValue; }
            set { SelectedItem = _items.Find(i => Equals(i.DataValue, value)); }
        }

        private void Sync()
        {
            if (_box.Items.Count != _items.Count)
            {
                _box.Items.Clear();
                _box.Items.AddRange(_items.ToArray());
            }
        }
    }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskMode { Raw, IncludeLiterals, IncludePromptChars, IncludeBoth }
}
