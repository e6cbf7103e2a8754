// Stand-in for Infragistics.Win.UltraWinDock and UltraWinTabbedMdi (not the vendor's code):
// docked panes are panels docked to the host form's sides, with a splitter; floating panes are
// tool forms; MDI children stay standard MDI windows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public enum DockedLocation { DockedLeft, DockedRight, DockedTop, DockedBottom, Floating }
    public enum CaptionStyle { Default, SmallOffice2007, VisualStudio2005 }
    public enum DragWindowStyle { Default, SolidRectangleOutline, LayeredWindow }
    public enum WindowStyle { Default, VisualStudio2005WithVSShadows, Office2007 }
    public enum PaneDoubleClickAction { Default, None, ToggleDockState }

    /// <summary>Something that takes a share of a form's docking space.</summary>
    public interface IDockingArea
    {
        int PriorityLevel { get; }
    }

    public class PaneSettings
    {
        public Appearance TabAppearance { get; set; } = new Appearance();
        public Appearance CaptionAppearance { get; set; } = new Appearance();
        public Appearance ActiveCaptionAppearance { get; set; } = new Appearance();
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowResize { get; set; }
        public DefaultableBoolean AllowDockAsTab { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowClose { get; set; }
        public DefaultableBoolean AllowPin { get; set; }
        public PaneDoubleClickAction DoubleClickAction { get; set; }
    }

    public abstract class DockablePaneBase
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public PaneSettings Settings { get; } = new PaneSettings();
    }

    public class DockablePanesCollection : List<DockablePaneBase>
    {
    }

    /// <summary>A pane holding one control.</summary>
    public class DockableControlPane : DockablePaneBase
    {
        private readonly Panel _panel = new Panel();
        private Form _float;

        public DockableControlPane(string key, string text, Control control)
        {
            Key = key;
            Text = text;
            Control = control;
            control.Dock = DockStyle.Fill;
            _panel.Controls.Add(control);
        }

        public Control Control { get; }
        public Size FlyoutSize { get; set; }
        public Rectangle OriginalControlBounds { get; set; }
        public bool Pinned { get; set; } = true;
        public bool Closed { get; private set; }
        public bool IsActive { get { return Control.ContainsFocus; } }
        internal Panel Panel { get { return _panel; } }
        internal UltraDockManager Manager { get; set; }

        public void Show()
        {
            Closed = false;
            if (_float != null) _float.Show();
            _panel.Visible = true;
            Manager?.RaiseToggle(this);
        }

        public void Close()
        {
            Closed = true;
            _float?.Hide();
            _panel.Visible = false;
            Manager?.RaiseToggle(this);
        }

        public void Pin() { Pinned = true; }
        public void Unpin() { Pinned = false; }

        public void Float(bool show, Rectangle bounds)
        {
            if (_float == null)
            {
                _float = new Form { Text = Text, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, Bounds = bounds };
                _float.FormClosing += (s, e) => { e.Cancel = true; Close(); };
            }
            _panel.Dock = DockStyle.Fill;
            _float.Controls.Add(_panel);
            if (show) { Closed = false; _float.Show(); }
        }

        public void Activate() { Control.Focus(); }
    }

    /// <summary>One docked area: its panes share a side of the host.</summary>
    public class DockAreaPane : DockablePaneBase
    {
        public DockAreaPane(DockedLocation location) { DockedLocation = location; }
        public DockAreaPane(DockedLocation location, string key) : this(location) { Key = key; }
        public DockedLocation DockedLocation { get; set; }
        public DockablePanesCollection Panes { get; } = new DockablePanesCollection();
        public Size Size { get; set; }
    }

    public class DockAreasCollection : List<DockAreaPane>
    {
        private readonly UltraDockManager _manager;
        internal DockAreasCollection(UltraDockManager manager) { _manager = manager; }
        public new void Add(DockAreaPane area) { base.Add(area); _manager.Attach(area); }
        public void Remove(string key)
        {
            foreach (DockAreaPane area in this.ToList())
                foreach (DockableControlPane pane in area.Panes.OfType<DockableControlPane>().ToList())
                    if (pane.Key == key)
                    {
                        pane.Panel.Parent?.Controls.Remove(pane.Panel);
                        area.Panes.Remove(pane);
                        if (area.Panes.Count == 0) base.Remove(area);
                    }
        }
    }

    public class PaneEventArgs : EventArgs
    {
        public PaneEventArgs(DockablePaneBase pane) { Pane = pane; }
        public DockablePaneBase Pane { get; }
    }
    public delegate void PaneEventHandler(object sender, PaneEventArgs e);

    public class ControlPaneEventArgs : EventArgs
    {
        public ControlPaneEventArgs(DockableControlPane pane) { Pane = pane; }
        public DockableControlPane Pane { get; }
    }
    public delegate void ControlPaneEventHandler(object sender, ControlPaneEventArgs e);

    public class PaneButtonEventArgs : EventArgs
    {
        public PaneButtonEventArgs(DockablePaneBase pane) { Pane = pane; }
        public DockablePaneBase Pane { get; }
        public PaneButton Button { get; set; }
    }
    public enum PaneButton { Close, Pin, Menu, Maximize }
    public delegate void PaneButtonEventHandler(object sender, PaneButtonEventArgs e);

    public class UltraDockManager : Component, ISupportInitialize
    {
        public UltraDockManager() { DockAreas = new DockAreasCollection(this); }
        public UltraDockManager(IContainer container) : this() { container?.Add(this); }

        public DockAreasCollection DockAreas { get; }
        public Control HostControl { get; set; }
        public PaneSettings DefaultPaneSettings { get; } = new PaneSettings();
        public bool AnimationEnabled { get; set; }
        public int AutoHideDelay { get; set; }
        public UIElementBorderStyle BorderStyleSplitterBars { get; set; }
        public UIElementButtonStyle CaptionButtonStyle { get; set; }
        public CaptionStyle CaptionStyle { get; set; }
        public double DragWindowOpacity { get; set; }
        public DragWindowStyle DragWindowStyle { get; set; }
        public Infragistics.Win.UltraWinTabs.TabStyle UnpinnedTabStyle { get; set; }
        public WindowStyle WindowStyle { get; set; }
        public DefaultableBoolean ShowCloseButton { get; set; }
        public DefaultableBoolean ShowPinButton { get; set; }
        public ImageList ImageList { get; set; }

        public event PaneEventHandler AfterToggleDockState;
        public event ControlPaneEventHandler PaneActivate;
        public event ControlPaneEventHandler PaneDeactivate;
        public event PaneButtonEventHandler AfterPaneButtonClick;

        public DockablePaneBase PaneFromKey(string key)
        {
            return DockAreas.SelectMany(a => a.Panes).FirstOrDefault(p => p.Key == key);
        }

        internal void RaiseToggle(DockableControlPane pane) { AfterToggleDockState?.Invoke(this, new PaneEventArgs(pane)); }

        internal void Attach(DockAreaPane area)
        {
            foreach (DockableControlPane pane in area.Panes.OfType<DockableControlPane>())
            {
                pane.Manager = this;
                pane.Control.Enter += (s, e) => PaneActivate?.Invoke(this, new ControlPaneEventArgs(pane));
                pane.Control.Leave += (s, e) => PaneDeactivate?.Invoke(this, new ControlPaneEventArgs(pane));
                if (HostControl == null)
                    continue;
                Panel panel = pane.Panel;
                DockStyle dock = area.DockedLocation == DockedLocation.DockedLeft ? DockStyle.Left : area.DockedLocation == DockedLocation.DockedTop ? DockStyle.Top
                    : area.DockedLocation == DockedLocation.DockedBottom ? DockStyle.Bottom : DockStyle.Right;
                panel.Dock = dock;
                panel.Size = area.Size.IsEmpty ? new Size(200, 150) : area.Size;
                HostControl.Controls.Add(new Splitter { Dock = dock });
                HostControl.Controls.Add(panel);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UnpinnedTabArea : Panel
    {
        public UltraDockManager Owner { get; set; }
    }

    public class AutoHideControl : Panel
    {
        public UltraDockManager Owner { get; set; }
    }
}

namespace Infragistics.Win.UltraWinTabbedMdi
{
    public enum MdiClientBorderStyle { None, FrameRaised, Inset }
    public enum ViewStyle { Standard, IDEAssistant, Office2007, VisualStudio2005 }

    public class Margins
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
    }

    public class TabGroupSettings
    {
        public Infragistics.Win.UltraWinTabs.TabCloseButtonLocation CloseButtonLocation { get; set; }
        public DefaultableInteger SpaceBeforeTabs { get; set; }
        public Margins TabAreaMargins { get; } = new Margins();
        public Infragistics.Win.UltraWinTabs.TabOrientation TabOrientation { get; set; }
        public Infragistics.Win.UltraWinTabs.TabStyle TabStyle { get; set; }
        public Appearance TabAreaAppearance { get; set; } = new Appearance();
    }

    public class TabSettings
    {
        public DefaultableBoolean AllowClose { get; set; }
        public Appearance TabAppearance { get; set; } = new Appearance();
        public Appearance SelectedTabAppearance { get; set; } = new Appearance();
        public Appearance HotTrackTabAppearance { get; set; } = new Appearance();
    }

    /// <summary>Keeps the MDI parent's children as standard MDI windows.</summary>
    public class UltraTabbedMdiManager : Component, ISupportInitialize
    {
        public UltraTabbedMdiManager() { }
        public UltraTabbedMdiManager(IContainer container) : this() { container?.Add(this); }
        public Form MdiParent { get; set; }
        public MdiClientBorderStyle BorderStyle { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public TabGroupSettings TabGroupSettings { get; } = new TabGroupSettings();
        public TabSettings TabSettings { get; } = new TabSettings();
        public Appearance Appearance { get; set; } = new Appearance();
        public DefaultableBoolean UseAppStyling { get; set; }
        public bool Enabled { get; set; } = true;
        public void BeginInit() { }
        public void EndInit() { }
    }
}
