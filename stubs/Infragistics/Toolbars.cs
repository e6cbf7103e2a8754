// Stand-in for Infragistics.Win.UltraWinToolbars (not the vendor's code): a toolbars manager
// whose tools are shown as Windows Forms ToolStrip items in its top dock area. Tools of the
// same key share one SharedProps, as the manager's tool list defines them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Top, Bottom, Left, Right, Floating }
    public enum FileMenuStyle { None, ApplicationMenu2010, ViewMenu }
    public enum GrabHandleStyle { Default, None, Flat, Standard }
    public enum LabelMenuDisplayStyle { SameAsToolDisplay, Header }
    public enum ProgressBarToolStyle { Continuous, Segmented }
    [Flags] public enum RuntimeCustomizationOptions { None = 0, All = -1 }
    public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, TextOnly, TextOnlyAlways, ImageAndText, DefaultForToolType }
    public enum ToolTipDisplayStyle { Standard, StandardBalloon, None }
    public enum ToolbarStyle { Default, Office2003, Office2007, Office2010, VisualStudio2008 }

    public class AppearancesHolder
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance AppearanceOnMenu { get; set; } = new Appearance();
        public Appearance AppearanceOnToolbar { get; set; } = new Appearance();
        public Appearance AppearanceOnRibbonGroup { get; set; } = new Appearance();
    }

    /// <summary>The properties that every instance of a tool key shares.</summary>
    public class SharedProps
    {
        private bool _visible = true;
        private bool _enabled = true;
        internal event EventHandler Changed;

        public string Caption { get; set; }
        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
        public string Category { get; set; }
        public string DescriptionOnMenu { get; set; }
        public int Priority { get; set; }
        public bool ShowInCustomizer { get; set; } = true;
        public int MergeOrder { get; set; }
        public Shortcut Shortcut { get; set; }
        public bool Spring { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
        public object Tag { get; set; }
        public bool Visible { get { return _visible; } set { _visible = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    public class InstanceProps
    {
        public bool IsFirstInGroup { get; set; }
        public bool Visible { get; set; } = true;
        public string Caption { get; set; }
        public int Width { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
    }

    public enum RibbonToolSize { Default, Normal, Large, ImageOnly }

    public abstract class ToolBase
    {
        private SharedProps _shared = new SharedProps();

        protected ToolBase(string key) { Key = key; }

        public string Key { get; }
        public object Tag { get; set; }
        public SharedProps SharedProps { get { return _shared; } }
        public SharedProps SharedPropsInternal { get { return _shared; } }
        public InstanceProps InstanceProps { get; } = new InstanceProps();
        public UltraToolbarsManager ToolbarsManager { get; internal set; }
        public bool EnabledResolved { get { return _shared.Enabled; } }
        public bool VisibleResolved { get { return _shared.Visible && InstanceProps.Visible; } }
        public RibbonGroup OwningRibbonGroup { get; internal set; }
        public bool OwnerIsRibbonGroup { get { return OwningRibbonGroup != null; } }
        public int WidthResolved { get { return _shared.Width > 0 ? _shared.Width : 80; } }
        public Rectangle Bounds { get; internal set; }
        internal virtual void Share(ToolBase definition) { _shared = definition._shared; }

        /// <summary>A new instance of this tool, sharing its properties.</summary>
        internal ToolBase CreateInstance()
        {
            ToolBase tool = (ToolBase)Activator.CreateInstance(GetType(), Key);
            tool.Share(this);
            tool.ToolbarsManager = ToolbarsManager;
            return tool;
        }
        internal abstract ToolStripItem CreateItem();
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
        internal override ToolStripItem CreateItem() { return new ToolStripButton(); }
    }

    public class StateButtonTool : ButtonTool
    {
        public StateButtonTool(string key) : base(key) { }
        public bool Checked { get; set; }
        public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }
        internal override ToolStripItem CreateItem() { return new ToolStripButton { CheckOnClick = true }; }
    }

    public enum StateButtonMenuDisplayStyle { DisplayCheckmark, DisplayToolImage }
    public enum ItemStyle { Button, RadioButton, StateButton }
    public enum ShowGalleryItemText { Always, Never, InPreviewOnly, InDropDownOnly }
    public enum RibbonGroupLayoutAlignment { Near, Center }

    public class LabelTool : ToolBase
    {
        public LabelTool(string key) : base(key) { }
        internal override ToolStripItem CreateItem() { return new ToolStripLabel(); }
    }

    public class TextBoxTool : ToolBase
    {
        private string _text = "";
        public TextBoxTool(string key) : base(key) { }
        internal ToolStripTextBox Box { get; private set; }
        public int SelectionStart { get { return Box == null ? 0 : Box.SelectionStart; } set { if (Box != null) Box.SelectionStart = value; } }
        public int SelectionLength { get { return Box == null ? 0 : Box.SelectionLength; } set { if (Box != null) Box.SelectionLength = value; } }
        public event ToolEventHandler ToolValueChanged;
        internal void RaiseValueChanged() { ToolValueChanged?.Invoke(this, new ToolEventArgs(this)); }
        public string Text { get { return Box == null ? _text : Box.Text; } set { _text = value ?? ""; if (Box != null) Box.Text = _text; } }
        internal override ToolStripItem CreateItem() { Box = new ToolStripTextBox { Text = _text }; Box.TextChanged += (s, e) => RaiseValueChanged(); return Box; }
    }

    public class ProgressBarTool : ToolBase
    {
        private int _value;
        public ProgressBarTool(string key) : base(key) { }
        internal ToolStripProgressBar Bar { get; private set; }
        public ProgressBarToolStyle Style { get; set; }
        public UIElementBorderStyle ProgressBorderStyle { get; set; }
        public int MinValue { get; set; }
        public int MaxValue { get; set; } = 100;
        public int Maximum { get { return MaxValue; } set { MaxValue = value; if (Bar != null) Bar.Maximum = value; } }
        public int Value { get { return ProgressValue; } set { ProgressValue = value; } }
        public int ProgressValue { get { return _value; } set { _value = value; if (Bar != null) Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, value)); } }
        internal override ToolStripItem CreateItem() { Bar = new ToolStripProgressBar { Minimum = MinValue, Maximum = MaxValue }; return Bar; }
    }

    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(() => ToolbarsManager); }
        public ToolsCollection Tools { get; private set; }
        internal override void Share(ToolBase definition) { base.Share(definition); if (definition is PopupMenuTool popup) Tools = popup.Tools; }
        public DefaultableBoolean AllowTearaway { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public PopupMenuSettings Settings { get; } = new PopupMenuSettings();
        public bool IsOpen { get; internal set; }
        internal override ToolStripItem CreateItem()
        {
            ToolStripDropDownButton button = new ToolStripDropDownButton();
            foreach (ToolBase tool in Tools)
            {
                ToolBase current = tool;
                ToolStripItem item = new ToolStripMenuItem(tool.SharedProps.Caption ?? tool.Key);
                item.Click += (s, e) => ToolbarsManager?.Click(current);
                button.DropDownItems.Add(item);
            }
            return button;
        }
    }

    public class PopupMenuSettings
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public DefaultableBoolean ShowSideStrip { get; set; }
    }

    public enum DropDownArrowStyle { Default, None, Standard, Segmented }

    public class ListToolItem
    {
        public int Index { get; internal set; }
        public ListToolItem(string key, string text) { Key = key; Text = text; }
        public string Key { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public bool Checked { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class ListToolItemsCollection : List<ListToolItem>
    {
        public ListToolItem Add(string key, string text) { ListToolItem item = new ListToolItem(key, text) { Index = Count }; Add(item); return item; }
        public ListToolItem this[string key] { get { return Find(i => i.Key == key); } }
    }

    public class ListTool : ToolBase
    {
        public ListTool(string key) : base(key) { }
        public ListToolItemsCollection ListToolItems { get; } = new ListToolItemsCollection();
        public int SelectedItemIndex { get; set; } = -1;
        public bool DisplayCheckmark { get; set; }
        public ListToolItem SelectedItem { get { return SelectedItemIndex >= 0 && SelectedItemIndex < ListToolItems.Count ? ListToolItems[SelectedItemIndex] : null; } }
        internal override ToolStripItem CreateItem() { return new ToolStripLabel(); }
    }

    public class MdiWindowListTool : ToolBase
    {
        public MdiWindowListTool(string key) : base(key) { }
        public MdiWindowListCommands DisplayArrangeIconsCommand { get; set; }
        internal override ToolStripItem CreateItem() { return new ToolStripLabel(); }
    }

    public enum MdiWindowListCommands { Default, Hidden, Visible }

    public class ControlContainerTool : ToolBase
    {
        public ControlContainerTool(string key) : base(key) { }
        public Control Control { get; set; }
        public bool CanSetWidth { get; set; }
        internal override ToolStripItem CreateItem() { return Control == null ? (ToolStripItem)new ToolStripLabel() : new ToolStripControlHost(Control); }
    }

    public class GalleryToolItem
    {
        public GalleryToolItem(string key) { Key = key; }
        public GalleryToolItem(string key, string title, string description) : this(key) { Title = title; Description = description; }
        public string Key { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
        public AppearancesHolder Settings { get; } = new AppearancesHolder();
    }

    public class GalleryToolItemGroup
    {
        public GalleryToolItemGroup(string key) { Key = key; }
        public string Key { get; }
        public string Text { get; set; }
        public KeyList Items { get; } = new KeyList();
    }

    /// <summary>Item keys of a gallery group.</summary>
    public class KeyList : List<string> { }

    public class GalleryToolItemGroupsCollection : List<GalleryToolItemGroup>
    {
        public int IndexOf(string key) { return FindIndex(g => g.Key == key); }
        public GalleryToolItemGroup Add(string key) { GalleryToolItemGroup g = new GalleryToolItemGroup(key); Add(g); return g; }
    }

    public class GalleryItemSettings
    {
        public TextPlacement TextPlacement { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();
    }

    public class GalleryToolItemsCollection : List<GalleryToolItem>
    {
        public int IndexOf(string key) { return FindIndex(i => i.Key == key); }
        public GalleryToolItem Insert(int index, string key) { GalleryToolItem item = new GalleryToolItem(key); if (index < 0 || index > Count) Add(item); else Insert(index, item); return item; }
        public GalleryToolItem this[string key] { get { return Find(i => i.Key == key); } }
        public GalleryToolItem Add(string key) { GalleryToolItem item = new GalleryToolItem(key); Add(item); return item; }
    }

    public class GalleryToolItemEventArgs : EventArgs
    {
        public GalleryToolItemEventArgs(PopupGalleryTool tool, GalleryToolItem item) { Tool = tool; Item = item; }
        public PopupGalleryTool Tool { get; }
        public GalleryToolItem Item { get; }
    }

    public delegate void GalleryToolItemEventHandler(object sender, GalleryToolItemEventArgs e);

    public class PopupGalleryTool : ToolBase
    {
        public PopupGalleryTool(string key) : base(key) { Tools = new ToolsCollection(() => ToolbarsManager); }
        public GalleryToolItemsCollection Items { get; } = new GalleryToolItemsCollection();
        public GalleryToolItemGroupsCollection Groups { get; } = new GalleryToolItemGroupsCollection();
        public GalleryItemSettings ItemSettings { get; } = new GalleryItemSettings();
        public Margins ItemPadding { get; } = new Margins();
        public ShowGalleryItemText ShowItemText { get; set; }
        public ItemStyle ItemStyle { get; set; }
        public bool UseLargeImagesInItems { get; set; }
        public bool ShowPreviewInRibbon { get; set; }
        public bool AllowResizeDropDown { get; set; }
        public Size ItemSizeInPreview { get; set; }
        public ToolsCollection Tools { get; private set; }
        internal override void Share(ToolBase definition) { base.Share(definition); if (definition is PopupGalleryTool gallery) Tools = gallery.Tools; }
        public int MinDropDownColumns { get; set; }
        public int MaxDropDownColumns { get; set; }
        public int PreferredDropDownColumns { get; set; }
        public Size ItemSizeInDropDown { get; set; } = new Size(64, 64);
        public event GalleryToolItemEventHandler GalleryToolItemClick;
        public void ResetMinDropDownColumns() { MinDropDownColumns = 0; }
        internal void Click(GalleryToolItem item) { GalleryToolItemClick?.Invoke(this, new GalleryToolItemEventArgs(this, item)); }
        internal override ToolStripItem CreateItem()
        {
            ToolStripDropDownButton button = new ToolStripDropDownButton();
            foreach (GalleryToolItem item in Items)
            {
                GalleryToolItem current = item;
                button.DropDownItems.Add(item.Title ?? item.Key, null, (s, e) => Click(current));
            }
            return button;
        }
    }

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);

    public class ToolDropdownEventArgs : EventArgs
    {
        public ToolDropdownEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }
    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

    public class Margins
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
    }

    public class BeforeToolDropdownEventArgs : CancelEventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool) { Tool = tool; }
        public Control SourceControl { get; set; }
        public ToolBase Tool { get; }
    }
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

    public class ToolKeyEventArgs : KeyEventArgs
    {
        public ToolKeyEventArgs(ToolBase tool, Keys keyData) : base(keyData) { Tool = tool; }
        public ToolBase Tool { get; }
    }
    public delegate void ToolKeyEventHandler(object sender, ToolKeyEventArgs e);

    public class RibbonGroup
    {
        public RibbonGroup(string key) : this(key, key) { }
        public RibbonGroup(string key, string caption) { Key = key; Caption = caption; Tools = new ToolsCollection(() => Tab?.Ribbon?.Manager); }
        public string Key { get; }
        public string Caption { get; set; }
        public ToolsCollection Tools { get; }
        public RibbonTab Tab { get; internal set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public RibbonGroupSettings Settings { get; } = new RibbonGroupSettings();
        public RibbonGroupLayoutAlignment LayoutAlignment { get; set; }
        public RibbonGroupCollection ParentCollection { get { return Tab == null ? null : Tab.Groups; } }
    }

    public class RibbonGroupSettings
    {
        public DefaultableBoolean ShowToolTips { get; set; }
        public Appearance CaptionAppearance { get; set; } = new Appearance();
        public Appearance Appearance { get; set; } = new Appearance();
        public DefaultableBoolean ShowCaption { get; set; }
        public DefaultableBoolean CanCollapse { get; set; }
    }

    public class RibbonGroupCollection : List<RibbonGroup>
    {
        private readonly RibbonTab _tab;
        internal RibbonGroupCollection(RibbonTab tab) { _tab = tab; }
        public int IndexOf(string key) { return FindIndex(g => g.Key == key); }
        public RibbonGroup this[string key] { get { return Find(g => g.Key == key); } }
        public bool Exists(string key) { return this[key] != null; }
        public new void Add(RibbonGroup group) { group.Tab = _tab; base.Add(group); }
        public RibbonGroup Add(string key, string caption) { RibbonGroup group = new RibbonGroup(key, caption); Add(group); return group; }
        public new void Insert(int index, RibbonGroup group) { group.Tab = _tab; base.Insert(index, group); }
    }

    public class RibbonTab
    {
        public RibbonTab(string key) : this(key, key) { }
        public RibbonTab(string key, string caption) { Key = key; Caption = caption; Groups = new RibbonGroupCollection(this); }
        public string Key { get; }
        public string Caption { get; set; }
        public RibbonGroupCollection Groups { get; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public ContextualTabGroup ContextualTabGroup { get; set; }
        public Ribbon Ribbon { get; internal set; }
        public UIElement UIElement { get; } = new UIElement();
    }

    public class RibbonTabCollection : List<RibbonTab>
    {
        private readonly Ribbon _ribbon;
        internal RibbonTabCollection(Ribbon ribbon) { _ribbon = ribbon; }
        public RibbonTab this[string key] { get { return Find(t => t.Key == key); } }
        public bool Exists(string key) { return this[key] != null; }
        public new void Add(RibbonTab tab) { tab.Ribbon = _ribbon; base.Add(tab); }
        public RibbonTab Add(string key, string caption) { RibbonTab tab = new RibbonTab(key, caption); Add(tab); return tab; }
        public new void Insert(int index, RibbonTab tab) { tab.Ribbon = _ribbon; base.Insert(index, tab); }
    }

    public class ContextualTabGroup
    {
        public ContextualTabGroup(string key) : this(key, key) { }
        public ContextualTabGroup(string key, string caption) { Key = key; Caption = caption; }
        public string Key { get; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public Color BaseColor { get; set; }
        public RibbonTabCollection Tabs { get; } = new RibbonTabCollection(null);
    }

    public class ContextualTabGroupCollection : List<ContextualTabGroup>
    {
        public int IndexOf(string key) { return FindIndex(g => g.Key == key); }
        public ContextualTabGroup Add(string key) { return Add(key, key); }
        public ContextualTabGroup this[string key] { get { return Find(g => g.Key == key); } }
        public bool Exists(string key) { return this[key] != null; }
        public ContextualTabGroup Add(string key, string caption) { ContextualTabGroup g = new ContextualTabGroup(key, caption); Add(g); return g; }
    }

    /// <summary>A part of the application menu: its tools and their settings.</summary>
    public class ToolArea
    {
        internal ToolArea(Func<UltraToolbarsManager> owner) { Tools = new ToolsCollection(owner); }
        public ToolsCollection Tools { get; }
        public ToolbarSettings Settings { get; } = new ToolbarSettings();
    }

    public class ApplicationMenu
    {
        internal ApplicationMenu(Func<UltraToolbarsManager> owner)
        {
            ToolAreaLeft = new ToolArea(owner);
            ToolAreaRight = new ToolArea(owner);
            FooterToolbar = new ToolArea(owner);
        }
        public ToolArea ToolAreaLeft { get; }
        public ToolArea ToolAreaRight { get; }
        public ToolArea FooterToolbar { get; }
    }

    public class ApplicationMenu2010
    {
        internal ApplicationMenu2010(Func<UltraToolbarsManager> owner) { NavigationMenu = new ToolArea(owner); }
        public ToolArea NavigationMenu { get; }
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class QuickAccessToolbar
    {
        internal QuickAccessToolbar(Func<UltraToolbarsManager> owner) { Tools = new ToolsCollection(owner); }
        public ToolsCollection Tools { get; }
        public bool Visible { get; set; }
    }

    public class Ribbon
    {
        public Ribbon() : this(null) { }
        internal Ribbon(UltraToolbarsManager manager)
        {
            Manager = manager;
            Tabs = new RibbonTabCollection(this);
            TabItemToolbar = new ToolArea(() => Manager);
            QuickAccessToolbar = new QuickAccessToolbar(() => Manager);
            ApplicationMenu = new ApplicationMenu(() => Manager);
            ApplicationMenu2010 = new ApplicationMenu2010(() => Manager);
        }
        internal UltraToolbarsManager Manager { get; }
        public bool Visible { get; set; }
        public RibbonTabCollection Tabs { get; }
        public RibbonTab SelectedTab { get; set; }
        public ContextualTabGroupCollection ContextualTabGroups { get; } = new ContextualTabGroupCollection();
        public RibbonGroupSettings GroupSettings { get; } = new RibbonGroupSettings();
        public bool IsMinimized { get; set; }
        public ToolArea TabItemToolbar { get; }
        public QuickAccessToolbar QuickAccessToolbar { get; }
        public FileMenuStyle FileMenuStyle { get; set; }
        public ApplicationMenu ApplicationMenu { get; }
        public ApplicationMenu2010 ApplicationMenu2010 { get; }
        public string Caption { get; set; }
    }

    public class ToolsCollection : List<ToolBase>
    {
        public int IndexOf(string key) { return FindIndex(t => t.Key == key); }
        public void Remove(string key) { int i = IndexOf(key); if (i >= 0) RemoveAt(i); }
        private readonly UltraToolbarsManager _manager;
        private readonly Func<UltraToolbarsManager> _owner;
        internal ToolsCollection(UltraToolbarsManager manager) { _manager = manager; }
        internal ToolsCollection(Func<UltraToolbarsManager> owner) { _owner = owner; }
        private UltraToolbarsManager Owner { get { return _manager ?? _owner?.Invoke(); } }
        public ToolBase this[string key] { get { return Find(t => t.Key == key); } }
        public bool Exists(string key) { return this[key] != null; }
        public new void AddRange(IEnumerable<ToolBase> tools) { foreach (ToolBase tool in tools) Add(tool); }
        public new void Add(ToolBase tool)
        {
            UltraToolbarsManager owner = Owner;
            if (owner != null)
                tool.ToolbarsManager = owner;
            base.Add(tool);
        }
        public ToolBase InsertTool(int index, string key)
        {
            ToolBase definition = Owner?.Tools[key];
            ToolBase tool = definition != null ? definition.CreateInstance() : new ButtonTool(key);
            Insert(index, tool);
            return tool;
        }

        public ToolBase AddTool(string key)
        {
            ToolBase definition = Owner?.Tools[key];
            ToolBase tool = definition != null ? definition.CreateInstance() : new ButtonTool(key);
            Add(tool);
            return tool;
        }
    }

    public class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean FillEntireRow { get; set; }
        public DefaultableBoolean ShowToolTips { get; set; }
        public GrabHandleStyle GrabHandleStyle { get; set; }
        public UIElementBorderStyle BorderStyleDocked { get; set; }
        public Appearance DockedAppearance { get; set; } = new Appearance();
        public Appearance ToolAppearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance PressedAppearance { get; set; } = new Appearance();
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
        public LabelMenuDisplayStyle LabelDisplayStyle { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }
    }

    public class UltraToolbar
    {
        public UltraToolbar(string key) { Key = key; NonInheritedTools = new ToolsCollection(() => Manager); Tools = NonInheritedTools; }
        internal UltraToolbarsManager Manager { get; set; }
        public string Key { get; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public DockedPosition DockedPosition { get; set; }
        public ToolsCollection NonInheritedTools { get; }
        public ToolsCollection Tools { get; }
        public ToolbarSettings Settings { get; } = new ToolbarSettings();
        public bool IsMainMenuBar { get; set; }
        public bool ShowInToolbarList { get; set; } = true;
        public object Tag { get; set; }
    }

    public class ToolbarsCollection : List<UltraToolbar>
    {
        private readonly UltraToolbarsManager _manager;
        internal ToolbarsCollection(UltraToolbarsManager manager) { _manager = manager; }
        public new void Add(UltraToolbar toolbar) { toolbar.Manager = _manager; base.Add(toolbar); }
        public new void AddRange(IEnumerable<UltraToolbar> toolbars) { foreach (UltraToolbar t in toolbars) Add(t); }
        public int IndexOf(string key) { return FindIndex(t => t.Key == key); }
        public UltraToolbar AddToolbar(string key) { UltraToolbar toolbar = new UltraToolbar(key) { Text = key }; Add(toolbar); return toolbar; }
        public UltraToolbar this[string key] { get { return Find(t => t.Key == key); } }
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) { Tool = tool; ListToolItem = listToolItem; }
        public ToolBase Tool { get; }
        public ListToolItem ListToolItem { get; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly List<UltraToolbarsDockArea> _dockAreas = new List<UltraToolbarsDockArea>();

        public UltraToolbarsManager() { Tools = new ToolsCollection(this); Toolbars = new ToolbarsCollection(this); Ribbon = new Ribbon(this); }
        public UltraToolbarsManager(IContainer container) : this() { container?.Add(this); }

        public ToolsCollection Tools { get; }
        public ToolbarsCollection Toolbars { get; }
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        public Control DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public ToolbarStyle Style { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public int DesignerFlags { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        public bool ShowShortcutsInToolTips { get; set; }
        public ToolTipDisplayStyle ToolTipDisplayStyle { get; set; }
        public ImageList ImageListSmall { get; set; }
        public ImageList ImageListLarge { get; set; }
        public DefaultableBoolean UseAppStyling { get; set; }
        public bool UseFlatMode { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public AppearancesCollection Appearances { get; } = new AppearancesCollection();
        public Ribbon Ribbon { get; }
        public bool ShowToolTips { get; set; } = true;
        public DefaultableBoolean ShowMenuShadows { get; set; }
        public bool Office2007UICompatibility { get; set; }
        public bool MdiMergeable { get; set; }
        public bool LockToolbars { get; set; }
        private readonly Dictionary<Control, string> _contextMenus = new Dictionary<Control, string>();
        /// <summary>Shows the popup menu tool of that key when the control is right-clicked.</summary>
        public void SetContextMenuUltra(Control control, string key)
        {
            _contextMenus[control] = key;
            ToolBase tool = Tools[key];
            ContextMenuStrip menu = new ContextMenuStrip();
            if (tool is PopupMenuTool popup)
                foreach (ToolBase item in popup.Tools)
                {
                    ToolBase current = item;
                    menu.Items.Add(item.SharedProps.Caption ?? item.Key, null, (s, e) => Click(current));
                }
            control.ContextMenuStrip = menu;
        }
        public void BeginUpdate() { }
        public void EndUpdate() { Refresh(); }

        public event ToolClickEventHandler ToolClick;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        public event ToolDropdownEventHandler AfterToolCloseup;
        public event ToolKeyEventHandler ToolKeyDown;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        /// <summary>Raises the drop-down events around opening a tool's list.</summary>
        internal void Dropdown(ToolBase tool)
        {
            var before = new BeforeToolDropdownEventArgs(tool);
            BeforeToolDropdown?.Invoke(this, before);
            if (!before.Cancel)
                AfterToolCloseup?.Invoke(this, new ToolDropdownEventArgs(tool));
        }

        internal void KeyDown(ToolBase tool, Keys keys) { ToolKeyDown?.Invoke(this, new ToolKeyEventArgs(tool, keys)); }
        protected virtual void OnToolClick(ToolClickEventArgs e) { ToolClick?.Invoke(this, e); }

        /// <summary>Raises ToolClick for the tool, as a click on it does.</summary>
        public void PerformClick(ToolBase tool) { OnToolClick(new ToolClickEventArgs(tool, null)); }

        internal void Register(UltraToolbarsDockArea area) { if (!_dockAreas.Contains(area)) _dockAreas.Add(area); Refresh(); }

        public void BeginInit() { }
        public void EndInit() { Refresh(); }

        /// <summary>Rebuilds the tool strips of the dock areas.</summary>
        public void Refresh()
        {
            foreach (UltraToolbar toolbar in Toolbars)
                foreach (ToolBase tool in toolbar.NonInheritedTools)
                {
                    tool.ToolbarsManager = this;
                    ToolBase definition = Tools[tool.Key];
                    if (definition != null && definition != tool) tool.Share(definition);
                }
            foreach (UltraToolbarsDockArea area in _dockAreas)
                area.Rebuild(Toolbars.Where(t => t.DockedPosition == area.DockedPosition && t.Visible), area.DockedPosition == DockedPosition.Top && Ribbon.Visible ? Ribbon : null);
        }

        internal void Click(ToolBase tool) { OnToolClick(new ToolClickEventArgs(tool, null)); }
    }

    public class UltraToolbarsDockAreaUIElement : UIElement { }
    public class RibbonTabAreaUIElement : UIElement { }
    public class RibbonAreaUIElement : UIElement { }
    public class ApplicationMenuControlUIElement : UIElement { }

    public class UltraToolbarsDockArea : Panel
    {
        public int InitialResizeAreaExtent { get; set; }
        private UltraToolbarsManager _manager;
        private DockedPosition _position;

        public UltraToolbarsDockArea() { AutoSize = true; }

        public DockedPosition DockedPosition
        {
            get { return _position; }
            set
            {
                _position = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return _manager; }
            set { _manager = value; value?.Register(this); }
        }

        /// <summary>
        /// Shows the toolbars as tool strips and, in the top area, the ribbon as tabs whose pages
        /// hold a strip of each group's tools.
        /// </summary>
        internal void Rebuild(IEnumerable<UltraToolbar> toolbars, Ribbon ribbon)
        {
            Controls.Clear();
            foreach (UltraToolbar toolbar in toolbars.Reverse())
                Controls.Add(MakeStrip(toolbar.Text, toolbar.NonInheritedTools));
            if (ribbon != null)
            {
                TabControl tabs = new TabControl { Dock = DockStyle.Top, Height = 64 };
                foreach (RibbonTab tab in ribbon.Tabs.Where(t => t.Visible && (t.ContextualTabGroup == null || t.ContextualTabGroup.Visible)))
                {
                    TabPage page = new TabPage(tab.Caption ?? tab.Key) { Tag = tab };
                    ToolStrip strip = MakeStrip(tab.Caption, tab.Groups.Where(g => g.Visible).SelectMany((g, i) => i == 0 ? g.Tools : new ToolBase[] { null }.Concat(g.Tools)));
                    page.Controls.Add(strip);
                    tabs.TabPages.Add(page);
                    if (tab == ribbon.SelectedTab)
                        tabs.SelectedTab = page;
                }
                tabs.SelectedIndexChanged += (s, e) => { if (tabs.SelectedTab != null) ribbon.SelectedTab = (RibbonTab)tabs.SelectedTab.Tag; };
                Controls.Add(tabs);
            }
        }

        /// <summary>A tool strip of the tools; a null tool is a separator.</summary>
        private ToolStrip MakeStrip(string text, IEnumerable<ToolBase> tools)
        {
                ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Text = text };
                foreach (ToolBase tool in tools)
                {
                    if (tool == null)
                    {
                        strip.Items.Add(new ToolStripSeparator());
                        continue;
                    }
                    ToolBase current = tool;
                    ToolStripItem item = tool.CreateItem();
                    SharedProps props = tool.SharedProps;
                    Action sync = () =>
                    {
                        item.Text = props.Caption ?? tool.Key;
                        item.ToolTipText = props.ToolTipText;
                        item.Visible = props.Visible && tool.InstanceProps.Visible;
                        item.Enabled = props.Enabled;
                        item.Image = props.AppearancesSmall.Appearance.Image as Image;
                        if (props.DisplayStyle == ToolDisplayStyle.ImageOnlyOnToolbars && item.Image != null) item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    };
                    sync();
                    props.Changed += (s, e) => sync();
                    item.Click += (s, e) => _manager?.Click(current);
                    strip.Items.Add(item);
                }
                return strip;
        }
    }
}
