// Stand-in for Infragistics.Win.UltraWinTabControl (not the vendor's code): a tab control built
// on a Panel. Each UltraTab shows its TabPage; SharedControls move onto the selected page; the
// Wizard style shows no tab headers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle
    {
        Default,
        Wizard,
        Office2007Ribbon,
    }

    public enum ViewStyle
    {
        Standard,
        Office2007,
    }

    public class ActiveTabChangedEventArgs : EventArgs
    {
        public ActiveTabChangedEventArgs(UltraTab tab, UltraTab previousTab) { Tab = tab; PreviousActiveTab = previousTab; }
        public UltraTab Tab { get; }
        public UltraTab PreviousActiveTab { get; }
    }

    public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);

    /// <summary>The panel that holds one tab's controls.</summary>
    public class UltraTabPageControl : Panel
    {
    }

    /// <summary>The panel that holds the controls shared by every tab.</summary>
    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTab
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public UltraTabPageControl TabPage { get; set; }
        public UltraTabControl TabControl { get; internal set; }

        public int Index
        {
            get { return TabControl == null ? -1 : TabControl.Tabs.IndexOf(this); }
        }
    }

    public class UltraTabsCollection : List<UltraTab>
    {
        private readonly UltraTabControl _owner;

        internal UltraTabsCollection(UltraTabControl owner)
        {
            _owner = owner;
        }

        public new void AddRange(IEnumerable<UltraTab> tabs)
        {
            foreach (UltraTab tab in tabs)
                Add(tab);
        }

        public new void Add(UltraTab tab)
        {
            tab.TabControl = _owner;
            base.Add(tab);
            _owner.TabsChanged();
        }

        public UltraTab this[string key]
        {
            get { return Find(t => t.Key == key); }
        }

        public UltraTab Add(string key)
        {
            return Add(key, key);
        }

        public UltraTab Add(string key, string text)
        {
            UltraTab tab = new UltraTab { Key = key, Text = text, TabPage = new UltraTabPageControl() };
            _owner.Controls.Add(tab.TabPage);
            Add(tab);
            return tab;
        }
    }

    public class UltraTabControl : Panel, ISupportInitialize
    {
        private readonly UltraTabsCollection _tabs;
        private readonly FlowLayoutPanel _headers = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly List<Control> _sharedControls = new List<Control>();
        private UltraTab _selectedTab;
        private UltraTabControlStyle _style;

        public UltraTabControl()
        {
            _tabs = new UltraTabsCollection(this);
            Controls.Add(_headers);
        }

        public event EventHandler SelectedTabChanged;
        public event ActiveTabChangedEventHandler ActiveTabChanged;

        protected virtual void OnActiveTabChanged(ActiveTabChangedEventArgs e)
        {
            ActiveTabChanged?.Invoke(this, e);
        }

        public UltraTabsCollection Tabs
        {
            get { return _tabs; }
        }

        public UltraTabSharedControlsPage SharedControlsPage { get; set; }

        public List<Control> SharedControls
        {
            get { return _sharedControls; }
        }

        public ViewStyle ViewStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ActiveTabAppearance { get; set; } = new Appearance();
        public Appearance ClientAreaAppearance { get; set; } = new Appearance();
        public Appearance TabHeaderAreaAppearance { get; set; } = new Appearance();
        public Appearance SelectedTabAppearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public int MinTabWidth { get; set; }
        public UIElementButtonStyle ScrollButtonStyle { get; set; }
        public DefaultableInteger SpaceBeforeTabs { get; set; }
        public DefaultableInteger SpaceAfterTabs { get; set; }
        public Size TabPadding { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public DefaultableBoolean UseAppStyling { get; set; }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }

        public UltraTabControlStyle Style
        {
            get { return _style; }
            set { _style = value; _headers.Visible = value != UltraTabControlStyle.Wizard; }
        }

        public UltraTab ActiveTab
        {
            get { return _selectedTab; }
            set { SelectedTab = value; }
        }

        public UltraTab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (value == _selectedTab)
                    return;
                UltraTab previous = _selectedTab;
                _selectedTab = value;
                foreach (UltraTab tab in _tabs)
                    if (tab.TabPage != null)
                    {
                        tab.TabPage.Dock = DockStyle.Fill;
                        tab.TabPage.Visible = tab == value;
                    }
                if (value != null && value.TabPage != null)
                {
                    foreach (Control shared in _sharedControls)
                        value.TabPage.Controls.Add(shared);
                    value.TabPage.BringToFront();
                }
                if (SelectedTabChanged != null)
                    SelectedTabChanged(this, EventArgs.Empty);
                OnActiveTabChanged(new ActiveTabChangedEventArgs(value, previous));
            }
        }

        internal void TabsChanged()
        {
            _headers.Controls.Clear();
            foreach (UltraTab tab in _tabs)
            {
                UltraTab target = tab;
                Button header = new Button { Text = tab.Text, AutoSize = true, FlatStyle = FlatStyle.Flat };
                header.Click += (s, e) => SelectedTab = target;
                _headers.Controls.Add(header);
            }
            if (_selectedTab == null && _tabs.Count > 0)
                SelectedTab = _tabs[0];
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (SharedControlsPage != null)
                SharedControlsPage.Visible = false;
            UltraTab selected = _selectedTab ?? (_tabs.Count > 0 ? _tabs[0] : null);
            _selectedTab = null;
            SelectedTab = selected;
        }
    }
}
