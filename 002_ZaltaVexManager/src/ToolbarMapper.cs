/*
 * Mirrors a command model of commands and command bars into an Infragistics UltraToolbarsManager,
 * building toolbars, ribbon tabs, ribbon groups, menus, galleries and other tools, and keeps them
 * in step as the model raises change events. After construction, AttachEvents must be called. It
 * subscribes to the model's collection and item events, turns off the manager's own tooltips in
 * favour of a PowerTip, and then creates tools for the existing commands and a toolbar or tab for
 * each bar. Model handlers that may run off the UI thread re-post themselves to the host control
 * before touching any tool. User actions flow back the other way: clicks, text edits, key presses
 * and dropdowns find the command stored in the tool's SharedProps.Tag and call into it, while
 * mouse-enter events, a timer and reflection over UI elements drive the tip display and F1 help.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Manager
{
    /// <summary>
    /// One instance binds one manager and host to one pair of model collections; besides the
    /// mapping state, it holds tip state (_element, _tipShown, _elementLeft, _tipTimer) that the
    /// mouse handlers and the timer tick share.
    /// </summary>
    public class ToolbarMapper
    {
        /// <summary>
        /// Replaces the manager's built-in tooltips; created in the constructor and used by every
        /// mouse, click and dropdown handler, most of which call CloseTip first.
        /// </summary>
        PowerTip _tips = null;
        UltraToolbarsManager _manager = null;
        Control _host = null;
        ZaltaVex.AppDom.v5.CommandCollection _commands = null;
        ZaltaVex.AppDom.v5.CommandBarCollection _commandBars = null;
        /// <summary>
        /// When set, this element is passed as the target of clicks and text commits instead of
        /// Document.Active; null means the active document is used.
        /// </summary>
        ZaltaVex.AppDom.v5.Element _targetElement = null;
        /// <summary>
        /// Set by the tip timer to the command of the last tip shown that has an F1 help topic, and
        /// cleared when a tip without a topic is shown, so F1 always refers to the tip most
        /// recently displayed.
        /// </summary>
        ZaltaVex.AppDom.v5.Command _f1HelpCommand;
        /// <summary>
        /// Held in a field so that AddCommandBar subscribes, and CommandBars_Changed unsubscribes,
        /// the same delegate instance on each bar's Commands collection.
        /// </summary>
        ListEventHandler<ZaltaVex.AppDom.v5.Element> _commandBarCommandsHandler;
        /// <summary>
        /// Forms other than the main form whose HelpRequested and KeyDown events have already been
        /// hooked for F1 help, so that each form is hooked only once.
        /// </summary>
        ArrayList _attachedForms = new ArrayList();

        #region Constructor

        /// <summary>
        /// Only stores the collections and sets up the tip; no model events are hooked and no tools
        /// are created until AttachEvents runs. Either collection may be null, and AttachEvents
        /// checks for that.
        /// </summary>
        public ToolbarMapper(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager, Control host, ZaltaVex.AppDom.v5.CommandCollection commands, ZaltaVex.AppDom.v5.CommandBarCollection commandBars)
        {
            _manager = manager;
            _host = host;
            _commandBars = commandBars;
            _commands = commands;

            // Set up Tips
            _tips = new PowerTip();
            // The PowerTip needs a host form; if the host is not yet placed on one, the form is
            // supplied later from host_ParentChanged.
            _tips.InterceptContainer = host;

            Form form = host.FindForm();
            if (form == null)
                host.ParentChanged += host_ParentChanged;
            else
                _tips.SupplyForm(form);

            // The delays are in milliseconds. InitialDelay also becomes the hover timer's
            // interval, and ReshowDelay is the window in which moving to another tool shows its
            // tip at once.
            _tips.InitialDelay = 900;
            _tips.AutoPopDelay = 20000;
            _tips.ReshowDelay = 300;
            _tips.Style = PowerTipStyle.Gradient;
            _tips.UseFading = true;
            _tips.ShowArrow = false;

            // The anonymous handler cannot be unsubscribed, so the tip colours follow option
            // changes for as long as the application-level event holds this instance.
            DomApplication.OptionsChanged += delegate(object sender, EventArgs e) { UpdateColors(); };
            UpdateColors();

            // Created here so the same instance is available to AddCommandBar when AttachEvents
            // runs.
            _commandBarCommandsHandler = CommandBarCommands_Changed;
        }

        /// <summary>
        /// Waits until the host is inside a form, then hands that form to the tip and unsubscribes
        /// so the form is supplied only once; parent changes that still leave the host without a
        /// form keep the handler attached.
        /// </summary>
        private void host_ParentChanged(object sender, EventArgs e)
        {
            Form form = ((Control)sender).FindForm();
            if (form != null)
            {
                _tips.SupplyForm(form);
                ((Control)sender).ParentChanged -= host_ParentChanged;
            }
        }
        #endregion

        #region Properties
        public UltraToolbarsManager Manager
        {
            get { return _manager; }
        }

        public Control Host
        {
            get { return _host; }
        }

        public ZaltaVex.AppDom.v5.CommandCollection Commands
        {
            get { return _commands; }
        }

        public ZaltaVex.AppDom.v5.CommandBarCollection CommandBars
        {
            get { return _commandBars; }
        }

        /// <summary>
        /// Read when a tool is clicked, a gallery item is clicked or text is committed; a value set
        /// here replaces Document.Active as the event target.
        /// </summary>
        public ZaltaVex.AppDom.v5.Element TargetElement
        {
            get { return _targetElement; }
            set { _targetElement = value; }
        }

        /// <summary>
        /// Null unless the tip shown last had an F1 help topic.
        /// </summary>
        public ZaltaVex.AppDom.v5.Command F1HelpCommand
        {
            get { return _f1HelpCommand; }
        }

        public bool IsTipVisible
        {
            get { return _tips.IsTipVisible; }
        }
        #endregion

        #region AttachEvents
        /// <summary>
        /// Call once after construction. Events are hooked before the initial population, so
        /// changes raised by the model while tools are being built reach the handlers. Commands are
        /// added before bars so that, in most cases, the root tools already exist when bars insert
        /// instances of them.
        /// </summary>
        public void AttachEvents()
        {
            if (_commands != null)
            {
                _commands.Changed += Commands_Changed;
                _commands.ItemVisibleChanged += Commands_ItemVisibleChanged;
                _commands.ItemSelectedChanged += Commands_ItemSelectedChanged;
                _commands.ItemChanged += Commands_ItemChanged;
                _commands.ItemEnabledChanged += Commands_ItemEnabledChanged;
                // Both collections feed the same Updating and Updated handlers, so a batch from
                // either one is wrapped in the manager's BeginUpdate and EndUpdate.
                _commands.Updating += Commands_Updating;
                _commands.Updated += Commands_Updated;
            }

            if (_commandBars != null)
            {
                _commandBars.Changed += CommandBars_Changed;
                _commandBars.ItemVisibleChanged += CommandBars_ItemVisibleChanged;
                _commandBars.ItemChanged += CommandBars_ItemChanged;
                _commandBars.ItemShown += CommandBars_ItemShown;
                _commandBars.Updating += Commands_Updating;
                _commandBars.Updated += Commands_Updated;
            }

            // The manager's own tooltips are turned off, here and again at the end of this method,
            // because tips are drawn by the PowerTip from the mouse-enter handlers.
            _manager.ShowToolTips = false;
            _manager.Ribbon.GroupSettings.ShowToolTips = DefaultableBoolean.False;

            _manager.MouseEnterElement += manager_MouseEnterElement;
            _manager.MouseLeaveElement += manager_MouseLeaveElement;

            _manager.ToolClick += _manager_ToolClick;
            _manager.BeforeToolDropdown += _manager_BeforeToolDropdown;
            _manager.AfterToolCloseup += _manager_AfterToolCloseup;

            if (_commands != null)
            {
                // AddCommand is told to auto-add to the main toolbar, but it only does so when no
                // command-bar collection was given.
                foreach (ZaltaVex.AppDom.v5.Command cmd in _commands)
                    AddCommand(cmd, true);
            }

            if (_commandBars != null)
            {
                foreach (ZaltaVex.AppDom.v5.CommandBar bar in _commandBars)
                    AddCommandBar(bar);
            }

            _manager.ToolKeyDown += _manager_ToolKeyDown;
            _manager.ShowToolTips = false;
        }

        /// <summary>
        /// Handles property changes on command bars. Only IsEnabled on a bar that is shown as a
        /// ribbon tab is acted on, by recomputing the enabled state of each tool in each of the
        /// tab's groups.
        /// </summary>
        private void CommandBars_ItemChanged(object sender, ZaltaVex.AppDom.v5.PropertyChangeEventArgs e)
        {
            // Model events may be raised on a worker thread; BeginInvoke queues the same call on
            // the host's UI thread and returns at once, so the handler body always runs on the
            // thread that owns the controls.
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    CommandBars_ItemChanged(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.CommandBar bar = e.Element as ZaltaVex.AppDom.v5.CommandBar;

            RibbonTab tab = FindTab(bar);
            if (tab != null)
            {
                switch (e.Property)
                {
                    case "IsEnabled":
                        foreach (RibbonGroup grp in tab.Groups)
                            EnableGroup(bar, grp);
                        break;
                }
            }
        }

        /// <summary>
        /// A tool in a ribbon group ends up enabled only when its command, the bar and the group
        /// are all enabled; for example, a disabled group disables all of its tools even if each
        /// command is enabled. The group's Tag holds the CommandGroup set by AddGroupToTab.
        /// </summary>
        private static void EnableGroup(ZaltaVex.AppDom.v5.CommandBar bar, RibbonGroup group)
        {
            ZaltaVex.AppDom.v5.CommandGroup cmdGroup = group.Tag as ZaltaVex.AppDom.v5.CommandGroup;

            foreach (ToolBase t in group.Tools)
                t.SharedProps.Enabled = ((ZaltaVex.AppDom.v5.Command)t.Tag).IsEnabled && bar.IsEnabled && cmdGroup.IsEnabled;
        }

        /// <summary>
        /// When a bar that is a ribbon tab is shown, the tab is made visible and selected; bars
        /// that are not tabs, or tabs while the ribbon is hidden, are ignored.
        /// </summary>
        private void CommandBars_ItemShown(object sender, ZaltaVex.AppDom.v5.ElementEventArgs e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    CommandBars_ItemShown(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.CommandBar bar = e.Element as ZaltaVex.AppDom.v5.CommandBar;

            RibbonTab tab = FindTab(bar);
            if (tab != null)
            {
                tab.Visible = true;
                _manager.Ribbon.SelectedTab = tab;
            }
        }

        /// <summary>
        /// Matches the ribbon tab whose key equals the bar's CommandBarId. Returns null for bars
        /// that are not tabs and whenever the ribbon is hidden, so callers then treat the bar as an
        /// ordinary toolbar.
        /// </summary>
        private RibbonTab FindTab(ZaltaVex.AppDom.v5.CommandBar bar)
        {
            if (bar.IsTab && _manager.Ribbon.Visible)
            {
                foreach (RibbonTab tab in _manager.Ribbon.Tabs)
                {
                    if (tab.Key == bar.CommandBarId)
                        return tab;
                }
            }
            return null;
        }

        /// <summary>
        /// A tab bar toggles its ribbon tab; any other bar toggles the toolbar keyed by its
        /// CommandBarId, and nothing happens if no such toolbar exists.
        /// </summary>
        private void CommandBars_ItemVisibleChanged(object sender, ZaltaVex.AppDom.v5.ElementEventArgs e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    CommandBars_ItemVisibleChanged(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.CommandBar bar = e.Element as ZaltaVex.AppDom.v5.CommandBar;

            RibbonTab tab = FindTab(bar);
            if (tab != null)
            {
                tab.Visible = bar.IsVisible;
                return;
            }

            int ix = _manager.Toolbars.IndexOf(bar.CommandBarId);
            if (ix == -1)
                return;

            UltraToolbar toolbar = _manager.Toolbars[ix];
            if (toolbar != null)
                toolbar.Visible = bar.IsVisible;
        }

        /// <summary>
        /// Keeps the manager's toolbars in step with the bar collection. Refresh is not supported
        /// and throws; Add builds the bar; Remove deletes the toolbar with the bar's id and
        /// detaches the bar's command handler.
        /// </summary>
        private void CommandBars_Changed(object sender, ListEventArgs<ZaltaVex.AppDom.v5.Element> e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    CommandBars_Changed(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.CommandBar bar = e.Element as ZaltaVex.AppDom.v5.CommandBar;

            switch (e.Action)
            {
                case CollectionChangeAction.Refresh:
                    throw new NotSupportedException();

                case CollectionChangeAction.Add:
                    AddCommandBar(bar);
                    return;

                case CollectionChangeAction.Remove:
                    // Only toolbars are removed here; a ribbon tab built for a removed bar is left
                    // in place.
                    UltraToolbar toolbar = _manager.Toolbars[bar.CommandBarId];
                    if (toolbar != null)
                        _manager.Toolbars.Remove(toolbar);
                    bar.Commands.Changed -= _commandBarCommandsHandler;
                    break;
            }
        }

        /// <summary>
        /// Convenience overload for callers that need neither the rewritten name nor the remapped
        /// flag.
        /// </summary>
        private ToolsCollection GetNamedTools(string name)
        {
            bool remapped;

            return GetNamedTools(ref name, out remapped);
        }

        /// <summary>
        /// Resolves a bar id to the tool collection its commands go into. Ids starting with '#'
        /// name ribbon areas: while the ribbon is visible the matching ribbon collection is
        /// returned and remapped is set to true; otherwise name is rewritten to a fallback toolbar
        /// key and looked up like any other id. For example, "#Start" with the ribbon hidden
        /// becomes "File", which yields that toolbar's tools, or null if no "File" toolbar exists.
        /// </summary>
        private ToolsCollection GetNamedTools(ref string name, out bool remapped)
        {
            remapped = false;
            switch (name)
            {
                case "#QuickLaunch":
                    if (_manager.Ribbon.Visible)
                    {
                        remapped = true;
                        return _manager.Ribbon.QuickAccessToolbar.Tools;
                    }
                    name = "Standard";
                    break;
                case "#StartFooter":
                    if (_manager.Ribbon.Visible)
                    {
                        remapped = true;
                        return _manager.Ribbon.ApplicationMenu.FooterToolbar.Tools;
                    }
                    else
                        name = "File";
                    break;
                case "#Start":
                    if (_manager.Ribbon.Visible)
                    {
                        remapped = true;
                        return _manager.Ribbon.ApplicationMenu2010.NavigationMenu.Tools;
                    }
                    else
                        name = "File";
                    break;
                case "#StartDocuments":
                    if (_manager.Ribbon.Visible)
                    {
                        remapped = true;
                        return _manager.Ribbon.ApplicationMenu.ToolAreaRight.Tools;
                    }
                    else
                        name = "File";
                    break;
                case "#TabbedTools":
                    if (_manager.Ribbon.Visible)
                    {
                        remapped = true;
                        return _manager.Ribbon.TabItemToolbar.Tools;
                    }
                    else
                        name = "Standard";
                    break;
            }

            // Any other id, or a rewritten fallback, is looked up by key among the manager's
            // toolbars; null means the toolbar does not exist yet.
            int ix = _manager.Toolbars.IndexOf(name);
            if (ix > -1)
                return _manager.Toolbars[ix].Tools;

            return null;
        }

        /// <summary>
        /// Builds the UI for one bar. If GetNamedTools finds an existing collection, the bar's
        /// commands are inserted into it. Otherwise a ribbon tab or a new toolbar is created.
        /// Because name may have been rewritten, a hidden-ribbon "#Start" bar creates a toolbar
        /// keyed "File" rather than "#Start". The bar's Commands collection is watched in every
        /// case.
        /// </summary>
        private void AddCommandBar(ZaltaVex.AppDom.v5.CommandBar bar)
        {
            bool remapped = false;
            string name = bar.CommandBarId;
            ToolsCollection tools = GetNamedTools(ref name, out remapped);

            if (remapped == false && tools == null)
            {
                // Tab
                if (bar.IsTab)
                {
                    // Tab key and caption come from the bar, and the Tag points back to it.
                    RibbonTab tab = new RibbonTab(bar.CommandBarId, bar.Name);
                    tab.Tag = bar;
                    _manager.Ribbon.Tabs.Add(tab);
                    tab.Visible = bar.IsVisible;

                    // Add subsequent groups
                    foreach (ZaltaVex.AppDom.v5.Command cmd in bar.Commands)
                    {
                        ZaltaVex.AppDom.v5.CommandGroup grp = cmd as ZaltaVex.AppDom.v5.CommandGroup;
                        if (grp != null)
                            AddGroupToTab(grp, tab, false);
                    }

                    // A tab tied to document types starts hidden in the model.
                    if (bar.DocumentTypes.Count != 0)
                        bar.IsVisible = false;

                    // Tabs that share a ContextId are collected under one contextual tab group,
                    // created on first use with the id as its caption and left hidden.
                    if (bar.ContextId != null)
                    {
                        int ix = _manager.Ribbon.ContextualTabGroups.IndexOf(bar.ContextId);

                        ContextualTabGroup ctg;
                        if (ix == -1)
                        {
                            ctg = _manager.Ribbon.ContextualTabGroups.Add(bar.ContextId);
                            ctg.Caption = bar.ContextId;
                            ctg.Visible = false;
                        }
                        else
                        {
                            ctg = _manager.Ribbon.ContextualTabGroups[ix];
                        }

                        ctg.Tabs.Add(tab);
                    }
                }
                else
                {
                    // Toolbar
                    UltraToolbar toolbar = null;

                    toolbar = _manager.Toolbars.AddToolbar(name);
                    toolbar.Text = bar.Name;
                    tools = toolbar.Tools;

                    // A main menu bar is docked in row 0 and its visibility is not taken from the
                    // model; other toolbars follow bar.IsVisible. A non-zero StartRow then
                    // overrides the docked row, including for the main menu.
                    if (bar.IsMainMenu)
                    {
                        toolbar.IsMainMenuBar = true;
                        toolbar.DockedRow = 0;
                    }
                    else
                        toolbar.Visible = bar.IsVisible;

                    if (bar.StartRow != 0)
                        toolbar.DockedRow = bar.StartRow;

                    if (bar.FillRow)
                        toolbar.Settings.FillEntireRow = DefaultableBoolean.True;
                }
            }

            // Tab bars leave tools null here, so this only fills toolbars and remapped ribbon
            // areas.
            if (tools != null)
            {
                foreach (ZaltaVex.AppDom.v5.Command cmd in bar.Commands)
                    AddCommandToTools(cmd, tools);
            }

            bar.Commands.Changed += _commandBarCommandsHandler;
        }

        /// <summary>
        /// Reacts to commands being added to or removed from a non-tab bar by adding or removing
        /// the matching tool instance in that bar's collection. Changes on tab bars are ignored
        /// here; group contents are tracked by GroupCommands_Changed.
        /// </summary>
        private void CommandBarCommands_Changed(object sender, ListEventArgs<ZaltaVex.AppDom.v5.Element> e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    CommandBarCommands_Changed(sender, e);
                }));
                return;
            }

            // The sender is the bar's Commands collection; its Parent is the bar itself.
            ZaltaVex.AppDom.v5.CommandBar bar = (sender as ZaltaVex.AppDom.v5.ElementCollection).Parent as ZaltaVex.AppDom.v5.CommandBar;
            ZaltaVex.AppDom.v5.Command cmd = e.Element as ZaltaVex.AppDom.v5.Command;

            if (bar.IsTab == false)
            {
                ToolsCollection tools = GetNamedTools(bar.CommandBarId);

                switch (e.Action)
                {
                    case CollectionChangeAction.Remove:
                        // Removal goes by the root tool registered under the command's id.
                        tools.Remove(_manager.Tools[cmd.CommandId]);
                        break;

                    case CollectionChangeAction.Add:
                        AddCommandToTools(cmd, tools);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds one gallery item per command id, skipping ids that already exist. Items stay
        /// ordered by the commands' SortOrder, and the item's Tag holds the command for clicks and
        /// tips.
        /// </summary>
        private void AddCommandToGallery(ZaltaVex.AppDom.v5.Command cmd, PopupGalleryTool gallery)
        {
            ZaltaVex.AppDom.v5.CommandGalleryItem gi = cmd as ZaltaVex.AppDom.v5.CommandGalleryItem;

            if (gallery.Items.IndexOf(cmd.CommandId) != -1)
                return;

            int ix;
            // Finds the first item with a greater SortOrder. For existing orders 10, 20, 30 and a
            // new command with 20, the loop stops at index 2, so the new item goes after the
            // existing 20 and equal orders keep insertion order.
            for (ix = 0; ix < gallery.Items.Count; ix++)
            {
                ZaltaVex.AppDom.v5.Command cmdExisting = gallery.Items[ix].Tag as ZaltaVex.AppDom.v5.Command;
                if (cmdExisting.SortOrder > cmd.SortOrder)
                    break;
            }

            GalleryToolItem item = gallery.Items.Insert(ix, cmd.CommandId);
            item.Tag = cmd;
            // When the gallery item has no image of its own, the largest set icon is used: Icon32,
            // then Icon24, then Icon.
            if (gi.Image == null)
            {
                if (cmd.Icon32 != null && cmd.Icon32.IsSet)
                    item.Settings.Appearance.Image = cmd.Icon32.Value;
                else if (cmd.Icon24 != null && cmd.Icon24.IsSet)
                    item.Settings.Appearance.Image = cmd.Icon24.Value;
                else if (cmd.Icon != null && cmd.Icon.IsSet)
                    item.Settings.Appearance.Image = cmd.Icon.Value;
            }

            item.Title = cmd.Name;

            // Items with a Group name are also listed in a gallery group of that name, created on
            // first use with the name as its text.
            if (gi.Group != null)
            {
                int iy = gallery.Groups.IndexOf(gi.Group);
                GalleryToolItemGroup grp;
                if (iy == -1)
                {
                    grp = gallery.Groups.Add(gi.Group);
                    grp.Text = gi.Group;
                }
                else
                {
                    grp = gallery.Groups[iy];
                }

                if (grp.Items.IndexOf(cmd.CommandId) == -1)
                    grp.Items.Add(cmd.CommandId);
            }
        }

        /// <summary>
        /// Places an instance of a command's tool into one tool collection, in SortOrder position.
        /// The root tool is created in the manager first if missing, without auto-adding it to the
        /// main toolbar. Ids already in the collection are skipped, which makes repeated calls for
        /// the same command and collection harmless.
        /// </summary>
        private void AddCommandToTools(ZaltaVex.AppDom.v5.Command cmd, ToolsCollection tools)
        {
            if (tools.IndexOf(cmd.CommandId) != -1)
                return;

            int ix = _manager.Tools.IndexOf(cmd.CommandId);
            if (ix == -1)
                AddCommand(cmd, false);

            for (ix = 0; ix < tools.Count; ix++)
            {
                // Position is found by the SortOrder of the commands already in the collection, in
                // the same way as for gallery items, so equal orders keep insertion order.
                ZaltaVex.AppDom.v5.Command cmdExisting = tools[ix].SharedProps.Tag as ZaltaVex.AppDom.v5.Command;
                if (cmdExisting.SortOrder > cmd.SortOrder)
                    break;
            }

            try
            {
                // InsertTool places an instance of the root tool registered under this key;
                // BeginAGroup and ShowLarge are instance settings, so they only affect this
                // placement.
                ToolBase tool = tools.InsertTool(ix, cmd.CommandId);
                if (cmd.BeginAGroup)
                    tool.InstanceProps.IsFirstInGroup = true;

                if (cmd.ShowLarge)
                    tool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

                ZaltaVex.AppDom.v5.CommandMenu menu = cmd as ZaltaVex.AppDom.v5.CommandMenu;
                // Menu commands also fill the inserted menu's own Tools, recursing through nested
                // menus.
                if (menu != null)
                {
                    PopupMenuTool menuTool = tool as PopupMenuTool;
                    foreach (ZaltaVex.AppDom.v5.Command sub in menu.Commands)
                        AddCommandToTools(sub, menuTool.Tools);
                }
            }
            catch (Exception e)
            {
                MessageBoxEx.ShowException(e);
            }
        }

        /// <summary>
        /// Finds or creates the ribbon group for a command group on a tab, then fills it. A new
        /// group is inserted only if addOk is true or the group has no document, document-editor or
        /// document-type restriction; otherwise it stays detached from the tab and its commands are
        /// not added. The Changed subscription is made in both cases.
        /// </summary>
        private void AddGroupToTab(ZaltaVex.AppDom.v5.CommandGroup group, RibbonTab tab, bool addOk)
        {
            int ix = tab.Groups.IndexOf(group.CommandId);
            RibbonGroup rGroup = null;

            if (ix == -1)
            {
                rGroup = new RibbonGroup(group.CommandId, group.Name);
                rGroup.Tag = group;
                rGroup.LayoutAlignment = RibbonGroupLayoutAlignment.Center;
                if (addOk ||
                    (group.DocumentEditors.Count == 0 &&
                    group.Documents.Count == 0 &&
                    group.DocumentTypes.Count == 0 &&
                    rGroup.Visible))
                {
                    // Groups are ordered by the SortOrder of the CommandGroup held in each group's
                    // Tag.
                    for (ix = 0; ix < tab.Groups.Count; ix++)
                    {
                        if (((ZaltaVex.AppDom.v5.Command)tab.Groups[ix].Tag).SortOrder > group.SortOrder)
                            break;
                    }
                    tab.Groups.Insert(ix, rGroup);
                }
            }
            else
            {
                rGroup = tab.Groups[ix];
            }

            // A null ParentCollection means the group was never inserted into the tab, so there is
            // nowhere to show its tools.
            if (rGroup.ParentCollection != null)
            {
                foreach (ZaltaVex.AppDom.v5.Command cmd in group.Commands)
                    AddCommandToTools(cmd, rGroup.Tools);
            }

            group.Commands.Changed += GroupCommands_Changed;
        }

        /// <summary>
        /// Adds or removes tools in a ribbon group when its command group's contents change; groups
        /// that are not on any tab are ignored.
        /// </summary>
        private void GroupCommands_Changed(object sender, ListEventArgs<ZaltaVex.AppDom.v5.Element> e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    GroupCommands_Changed(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.CommandGroup grp = (sender as ZaltaVex.AppDom.v5.ElementCollection).Parent as ZaltaVex.AppDom.v5.CommandGroup;
            ZaltaVex.AppDom.v5.Command cmd = e.Element as ZaltaVex.AppDom.v5.Command;

            RibbonGroup rGroup = FindGroup(grp);
            if (rGroup == null)
                return;

            switch (e.Action)
            {
                case CollectionChangeAction.Remove:
                    rGroup.Tools.Remove(_manager.Tools[cmd.CommandId]);
                    break;

                case CollectionChangeAction.Add:
                    AddCommandToTools(cmd, rGroup.Tools);
                    break;
            }
        }

        /// <summary>
        /// Searches every tab and returns the first ribbon group whose key equals the group's
        /// CommandId, or null.
        /// </summary>
        private RibbonGroup FindGroup(ZaltaVex.AppDom.v5.CommandGroup group)
        {
            foreach (RibbonTab tab in _manager.Ribbon.Tabs)
            {
                foreach (RibbonGroup g in tab.Groups)
                {
                    if (g.Key == group.CommandId)
                        return g;
                }
            }
            return null;
        }


        /// <summary>
        /// Closes a batch begun by Commands_Updating so the manager applies the accumulated changes
        /// together. Neither handler is marshalled to the UI thread.
        /// </summary>
        void Commands_Updated(object sender, EventArgs e)
        {
            _manager.EndUpdate();
        }

        void Commands_Updating(object sender, EventArgs e)
        {
            _manager.BeginUpdate();
        }

        /// <summary>
        /// Copies one changed command property to the root tool. Commands without a registered
        /// tool, such as groups and gallery items, are ignored, as are properties not listed here.
        /// </summary>
        private void Commands_ItemChanged(object sender, ZaltaVex.AppDom.v5.PropertyChangeEventArgs e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    Commands_ItemChanged(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.Command cmd = e.Element as ZaltaVex.AppDom.v5.Command;

            int ix = _manager.Tools.IndexOf(cmd.CommandId);
            if (ix == -1)
                return;

            ToolBase tool = _manager.Tools[ix];

            switch (e.Property)
            {
                case "Name":
                    tool.SharedProps.Caption = cmd.Name;
                    return;

                case "ToolTip":
                    tool.SharedProps.ToolTipText = cmd.ToolTip;
                    break;

                case "Values":
                    AddListValues(cmd, tool);
                    break;

                // Follows the model's selected value only while the list has a current selection
                // that differs from it; a null value clears the selection, otherwise the item
                // keyed by the value is selected.
                case "SelectedValue":
                    {
                        ZaltaVex.AppDom.v5.CommandList list = cmd as ZaltaVex.AppDom.v5.CommandList;
                        ListTool listTool = tool as ListTool;
                        if (listTool.SelectedItem != null && listTool.SelectedItem.Key != list.SelectedValue)
                        {
                            if (list.SelectedValue == null)
                                listTool.SelectedItemIndex = -1;
                            else
                                listTool.SelectedItemIndex = listTool.ListToolItems[list.SelectedValue].Index;
                        }
                    }
                    break;

                case "ShowSelection":
                    {
                        ZaltaVex.AppDom.v5.CommandList list = cmd as ZaltaVex.AppDom.v5.CommandList;
                        ListTool listTool = tool as ListTool;
                        listTool.DisplayCheckmark = list.ShowSelection;
                    }
                    break;

                // Pushes model text into the text box tool; text_ToolValueChanged carries edits
                // the other way.
                case "Text":
                    {
                        ZaltaVex.AppDom.v5.CommandTextBox text = cmd as ZaltaVex.AppDom.v5.CommandTextBox;
                        if (text != null)
                        {
                            TextBoxTool textTool = tool as TextBoxTool;
                            textTool.Text = text.Text;
                        }
                    }
                    break;

                case "Icon":
                case "Icon32":
                    UpdateCommandIcons(tool, cmd);
                    break;
            }
        }

        /// <summary>
        /// Marshals itself to the UI thread like the event handlers. The small image is set only
        /// when an Icon object exists, while the large image is always replaced with LargestIcon.
        /// </summary>
        private void UpdateCommandIcons(ToolBase tool, ZaltaVex.AppDom.v5.Command cmd)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    UpdateCommandIcons(tool, cmd);
                }));
                return;
            }
            if(cmd.Icon != null)
                tool.SharedProps.AppearancesSmall.Appearance.Image = cmd.Icon.Value;
            tool.SharedProps.AppearancesLarge.Appearance.Image = cmd.LargestIcon;
        }

        /// <summary>
        /// Rebuilds the list items from the command's values, with each value as both key and text.
        /// Duplicate values are not filtered out.
        /// </summary>
        private void AddListValues(ZaltaVex.AppDom.v5.Command cmd, ToolBase tool)
        {
            ZaltaVex.AppDom.v5.CommandList list = cmd as ZaltaVex.AppDom.v5.CommandList;
            ListTool listTool = tool as ListTool;
            listTool.ListToolItems.Clear();

            foreach (string value in list.Values)
            {
                ListToolItem item = listTool.ListToolItems.Add(value, value);
                if (value == list.SelectedValue)
                {
                    // The selection is set inside an update batch of both the command list and the
                    // manager, and the checkmark display follows ShowSelection.
                    list.BeginUpdate();
                    _manager.BeginUpdate();
                    listTool.SelectedItemIndex = item.Index;
                    _manager.EndUpdate();
                    list.EndUpdate();
                }
            }

            listTool.DisplayCheckmark = list.ShowSelection;
        }

        /// <summary>
        /// Reflects a command's selected state. Options update their state button, control commands
        /// give focus to their control, and text boxes select all their text when selected and drop
        /// the selection when deselected.
        /// </summary>
        private void Commands_ItemSelectedChanged(object sender, ZaltaVex.AppDom.v5.ElementEventArgs e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    Commands_ItemSelectedChanged(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.Command cmd = e.Element as ZaltaVex.AppDom.v5.Command;

            ZaltaVex.AppDom.v5.CommandOption option = e.Element as ZaltaVex.AppDom.v5.CommandOption;
            ZaltaVex.AppDom.v5.CommandControl control = e.Element as ZaltaVex.AppDom.v5.CommandControl;
            ZaltaVex.AppDom.v5.CommandTextBox text = e.Element as ZaltaVex.AppDom.v5.CommandTextBox;

            // The tool is taken from the command's Tag when it holds a ToolBase, otherwise from
            // the manager by command id.
            ToolBase tool = cmd.Tag as ToolBase;
            if(tool == null)
                tool = _manager.Tools[cmd.CommandId];

            if (option != null)
            {
                StateButtonTool butt = tool as StateButtonTool;

                // Checked is only written when it differs.
                if (butt.Checked != cmd.IsSelected)
                    butt.Checked = cmd.IsSelected;
            }
            else if (control != null)
            {
                if (control.Control != null)
                    control.Control.Select();
            }
            else if (text != null)
            {
                TextBoxTool textTool = tool as TextBoxTool;
                if (cmd.IsSelected)
                {
                    // All text is selected only when nothing is selected yet, so an existing user
                    // selection is kept.
                    if (textTool.SelectionLength == 0)
                    {
                        textTool.SelectionStart = 0;
                        textTool.SelectionLength = textTool.Text.Length;
                    }
                }
                else
                {
                    if(textTool.SelectionLength > 0)
                        textTool.SelectionLength = 0;
                }
            }
        }

        /// <summary>
        /// Copies a command's enabled state to its root tool. This overwrites the combined command,
        /// bar and group state that EnableGroup computes for ribbon tools.
        /// </summary>
        private void Commands_ItemEnabledChanged(object sender, ZaltaVex.AppDom.v5.ElementEventArgs e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    Commands_ItemEnabledChanged(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.Command cmd = e.Element as ZaltaVex.AppDom.v5.Command;

            int ix = _manager.Tools.IndexOf(cmd.CommandId);
            if (ix == -1)
                return;

            ToolBase tool = _manager.Tools[ix];
            if(tool != null)
                tool.SharedProps.Enabled = cmd.IsEnabled;
        }

        /// <summary>
        /// Groups are shown or hidden by removing or adding their ribbon group; other commands set
        /// their root tool's Visible, which applies wherever the tool is placed.
        /// </summary>
        private void Commands_ItemVisibleChanged(object sender, ZaltaVex.AppDom.v5.ElementEventArgs e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    Commands_ItemVisibleChanged(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.Command cmd = e.Element as ZaltaVex.AppDom.v5.Command;
            ZaltaVex.AppDom.v5.CommandGroup grp = e.Element as ZaltaVex.AppDom.v5.CommandGroup;

            // Is it a group?
            if (grp != null)
            {
                RibbonGroup rGroup = FindGroup(grp);
                if (rGroup != null)
                {
                    if (grp.IsVisible == false)
                        rGroup.Tab.Groups.Remove(rGroup);
                }
                else if (grp.IsVisible)
                {
                    // look for tabs containing this group
                    foreach (ZaltaVex.AppDom.v5.CommandBar bar in DomApplication.CommandBars)
                    {
                        if (!bar.IsTab)
                            continue;

                        if (bar.Commands.Contains(grp))
                            AddGroupToTab(grp, _manager.Ribbon.Tabs[bar.CommandBarId], true);
                    }
                }
            }
            else
            {
                int ix = _manager.Tools.IndexOf(cmd.CommandId);
                if (ix == -1)
                    return;

                ToolBase tool = _manager.Tools[ix];
                if (tool != null)
                    tool.SharedProps.Visible = cmd.IsVisible;
            }
        }

        /// <summary>
        /// Keeps root tools in step with the command collection. Refresh is not supported and
        /// throws; Add registers the command with auto-add requested; Remove deletes the tool by
        /// id.
        /// </summary>
        private void Commands_Changed(object sender, ListEventArgs<ZaltaVex.AppDom.v5.Element> e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    Commands_Changed(sender, e);
                }));
                return;
            }
            ZaltaVex.AppDom.v5.Command cmd = e.Element as ZaltaVex.AppDom.v5.Command;

            switch (e.Action)
            {
                case CollectionChangeAction.Refresh:
                    throw new NotSupportedException();

                case CollectionChangeAction.Add:
                    AddCommand(cmd, true);
                    return;


                case CollectionChangeAction.Remove:
                    // Gallery items have no root tool, so their removal is applied to the items of
                    // every gallery tool the manager holds.
                    if (cmd is ZaltaVex.AppDom.v5.CommandGalleryItem)
                    {
                        foreach (Infragistics.Win.UltraWinToolbars.ToolBase tool in _manager.Tools)
                        {
                            PopupGalleryTool gallery = tool as PopupGalleryTool;
                            if (gallery != null)
                            {
                                int ix = gallery.Items.IndexOf(cmd.CommandId);
                                if (ix != -1)
                                    gallery.Items.RemoveAt(ix);
                            }
                        }
                    }
                    else
                    {
                        int ix = _manager.Tools.IndexOf(cmd.CommandId);
                        if (ix != -1)
                            _manager.Tools.RemoveAt(ix);
                    }
                    return;
            }
        }

        /// <summary>
        /// Creates the root tool for a command and registers it in the manager, or returns the
        /// existing tool after rebinding its Tag to this command object. Groups and gallery items
        /// get no root tool and return null. The tool type is chosen by command subtype in a fixed
        /// order: menu, list, option, control, label, text box, gallery, the "[[WindowList]]" id,
        /// then a plain button.
        /// </summary>
        private ToolBase AddCommand(ZaltaVex.AppDom.v5.Command cmd, bool autoAddToMainToolbar)
        {
            if (cmd is ZaltaVex.AppDom.v5.CommandGroup || cmd is ZaltaVex.AppDom.v5.CommandGalleryItem)
                return null;

            ToolBase tool;

            int ix = _manager.Tools.IndexOf(cmd.CommandId);
            if (ix != -1)
            {
                tool = _manager.Tools[ix];
                tool.SharedProps.Tag = cmd;
                return tool;
            }

            PopupMenuTool menu = null;
            PopupGalleryTool gallery = null;

            ZaltaVex.AppDom.v5.CommandMenu cmdMenu = cmd as ZaltaVex.AppDom.v5.CommandMenu;
            ZaltaVex.AppDom.v5.CommandList cmdList = cmd as ZaltaVex.AppDom.v5.CommandList;
            ZaltaVex.AppDom.v5.CommandOption cmdOption = cmd as ZaltaVex.AppDom.v5.CommandOption;
            ZaltaVex.AppDom.v5.CommandControl cmdControl = cmd as ZaltaVex.AppDom.v5.CommandControl;
            ZaltaVex.AppDom.v5.CommandLabel cmdLabel = cmd as ZaltaVex.AppDom.v5.CommandLabel;
            ZaltaVex.AppDom.v5.CommandTextBox cmdText = cmd as ZaltaVex.AppDom.v5.CommandTextBox;
            ZaltaVex.AppDom.v5.CommandGallery cmdGallery = cmd as ZaltaVex.AppDom.v5.CommandGallery;

            if (cmdMenu != null)
            {
                // A clickable menu gets a segmented dropdown arrow, so one part of the button
                // clicks and the other opens the menu.
                menu = new PopupMenuTool(cmd.CommandId);
                if (cmdMenu.CanClick)
                    menu.DropDownArrowStyle = DropDownArrowStyle.Segmented;

                // Later changes to the menu's commands go to MenuCommands_Changed, and the
                // context-menu request is forwarded to the manager.
                cmdMenu.Commands.Changed += MenuCommands_Changed;

                cmdMenu.AttachingContextMenu += cmdMenu_AttachingContextMenu;

                tool = menu;
            }
            else if (cmdList != null)
            {
                ListTool list = new ListTool(cmd.CommandId);
                AddListValues(cmd, list);
                tool = list;
            }
            else if (cmdOption != null)
            {
                StateButtonTool butt = new StateButtonTool(cmd.CommandId);
                // When the command has no icon value, the state button's menu display style is set
                // to DisplayToolImage.
                if (cmd.Icon == null || cmd.Icon.Value == null)
                    butt.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
                butt.Checked = cmd.IsSelected;
                tool = butt;
            }
            else if (cmdControl != null)
            {
                ControlContainerTool cont = new ControlContainerTool(cmd.CommandId);
                cont.Control = cmdControl.Control;
                // A spring control can be widened by the manager to fill the free space on its
                // row.
                if (((ZaltaVex.AppDom.v5.Command)cmdControl).Spring)
                {
                    cont.CanSetWidth = true;
                    cont.SharedProps.Spring = true;
                }
                tool = cont;
            }
            else if (cmdLabel != null)
            {
                LabelTool label = new LabelTool(cmd.CommandId);
                label.SharedProps.Caption = cmdLabel.Text;
                if (cmdLabel.Width != 0)
                    label.SharedProps.Width = cmdLabel.Width;
                tool = label;
            }
            else if (cmdText != null)
            {
                TextBoxTool text = new TextBoxTool(cmd.CommandId);
                text.Text = cmdText.Text;
                // A spring text box fills the free width; otherwise its width comes from the
                // command.
                if (((ZaltaVex.AppDom.v5.Command)cmdText).Spring)
                {
                    text.SharedProps.Spring = true;
                }
                else
                {
                    text.SharedProps.Width = cmdText.Width;
                }
                // Edits typed into the box are written back to the command by
                // text_ToolValueChanged.
                text.ToolValueChanged += text_ToolValueChanged;
                tool = text;
            }
            else if (cmdGallery != null)
            {
                gallery = new PopupGalleryTool(cmd.CommandId);
                gallery.ShowPreviewInRibbon = cmdGallery.ShowPreview;
                // Selectable galleries use radio-button items so one item shows as chosen; others
                // behave as plain buttons.
                gallery.ItemStyle = cmdGallery.CanSelect ? ItemStyle.RadioButton : ItemStyle.Button;
                gallery.UseLargeImagesInItems = ((ZaltaVex.AppDom.v5.Command)cmdGallery).ShowLarge;
                gallery.AllowResizeDropDown = true;

                gallery.ItemSizeInPreview = cmdGallery.PreviewItemSize;
                gallery.ItemSizeInDropDown = cmdGallery.ItemSize;
                gallery.ItemSettings.Appearance.BackColor = Color.White;
                gallery.ItemPadding.Left = 3;
                gallery.ItemPadding.Right = 3;
                gallery.ItemPadding.Bottom = 0;
                gallery.ItemPadding.Top = 0;

                gallery.SharedProps.AppearancesLarge.AppearanceOnRibbonGroup.Image = cmdGallery.LargestIcon;
                gallery.SharedProps.AppearancesSmall.AppearanceOnRibbonGroup.Image = cmdGallery.Icon.ToImage();
                gallery.SharedProps.AppearancesSmall.Appearance.Image = cmdGallery.Icon.ToImage();
                gallery.SharedProps.AppearancesSmall.AppearanceOnMenu.Image = cmdGallery.Icon.ToImage(); 
                gallery.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = cmdGallery.Icon.ToImage();

                // Maps the command's text alignment to the item text placement; top and bottom
                // values also set horizontal alignment, middle values set only the placement, and
                // any value not listed keeps the defaults.
                switch (cmdGallery.TextAlign)
                {
                    case ContentAlignment.BottomCenter:
                        gallery.ItemSettings.TextPlacement = Infragistics.Win.TextPlacement.Below;
                        gallery.ItemSettings.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        break;

                    case ContentAlignment.BottomLeft:
                        gallery.ItemSettings.TextPlacement = Infragistics.Win.TextPlacement.Below;
                        gallery.ItemSettings.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                        break;

                    case ContentAlignment.BottomRight:
                        gallery.ItemSettings.TextPlacement = Infragistics.Win.TextPlacement.Below;
                        gallery.ItemSettings.Appearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;

                    case ContentAlignment.TopCenter:
                        gallery.ItemSettings.TextPlacement = Infragistics.Win.TextPlacement.Above;
                        gallery.ItemSettings.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        break;

                    case ContentAlignment.TopLeft:
                        gallery.ItemSettings.TextPlacement = Infragistics.Win.TextPlacement.Above;
                        gallery.ItemSettings.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                        break;

                    case ContentAlignment.TopRight:
                        gallery.ItemSettings.TextPlacement = Infragistics.Win.TextPlacement.Above;
                        gallery.ItemSettings.Appearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;

                    case ContentAlignment.MiddleLeft:
                        gallery.ItemSettings.TextPlacement = Infragistics.Win.TextPlacement.Left;
                        break;

                    case ContentAlignment.MiddleRight:
                        gallery.ItemSettings.TextPlacement = Infragistics.Win.TextPlacement.Right;
                        break;

                    case ContentAlignment.MiddleCenter:
                        gallery.ItemSettings.TextPlacement = Infragistics.Win.TextPlacement.Over;
                        break;
                }
                if (cmdGallery.ShowTextInList == false)
                    gallery.ShowItemText = ShowGalleryItemText.Never;
                else if (cmdGallery.ShowTextInPreview)
                    gallery.ShowItemText = ShowGalleryItemText.InPreviewOnly;
                else
                    gallery.ShowItemText = ShowGalleryItemText.InDropDownOnly;

                gallery.ShowItemText = ShowGalleryItemText.InPreviewOnly;


                tool = gallery;

                // Items are added to the gallery before the gallery itself is registered, while
                // context commands are only added to gallery.Tools after registration, further
                // below.
                foreach (ZaltaVex.AppDom.v5.Command item in cmdGallery.Commands)
                    AddCommandToGallery(item, gallery);

                // Item changes go to GalleryCommands_Changed, while context-command changes share
                // MenuCommands_Changed, which knows how to find a gallery parent.
                cmdGallery.Commands.Changed += GalleryCommands_Changed;
                cmdGallery.ContextCommands.Changed += MenuCommands_Changed;

                // Item clicks are handled separately from ToolClick by GalleryToolItemClick.
                gallery.GalleryToolItemClick += GalleryToolItemClick;
            }
            else if (cmd.CommandId == "[[WindowList]]")
            {
                MdiWindowListTool wnd = new MdiWindowListTool(cmd.CommandId);
                wnd.SharedProps.ShowInCustomizer = false;
                tool = wnd;
            }
            else
            {
                ButtonTool button = new ButtonTool(cmd.CommandId);
                tool = button;
                if (cmd.ShowLarge)
                    tool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
            }

            // MergeOrder and Priority both come from SortOrder, and the Tag links the tool back to
            // its command for clicks, tips and sorting.
            tool.SharedProps.Category = cmd.CommandCategory;
            tool.SharedProps.Caption = cmd.Name;
            tool.SharedProps.Shortcut = cmd.KeyboardShortcut;
            tool.SharedProps.MergeOrder = cmd.SortOrder;
            tool.SharedProps.Priority = cmd.SortOrder;
            tool.SharedProps.Enabled = cmd.IsEnabled;
            tool.SharedProps.Visible = cmd.IsVisible;
            tool.SharedProps.Tag = cmd;

            tool.SharedProps.Spring = cmd.Spring ;

            // Same image rules as UpdateCommandIcons: small only when an Icon object exists, large
            // always from LargestIcon.
            if(cmd.Icon != null)
                tool.SharedProps.AppearancesSmall.Appearance.Image = cmd.Icon.Value;
            tool.SharedProps.AppearancesLarge.Appearance.Image = cmd.LargestIcon;

            _manager.Tools.Add(tool);

            // Child entries of menus and galleries are filled only after the parent tool is
            // registered in the manager.
            if (menu != null)
            {
                foreach (ZaltaVex.AppDom.v5.Command item in cmdMenu.Commands)
                    AddCommandToTools(item, menu.Tools);
            }
            else if (gallery != null)
            {
                foreach (ZaltaVex.AppDom.v5.Command item in cmdGallery.ContextCommands)
                    AddCommandToTools(item, gallery.Tools);
            }
            // With a command-bar collection present, placement is left to the bars, so the
            // main-toolbar shortcut below runs only when the mapper was built without one.
            if (_commandBars != null)
                return tool;

            // Add main menu items to MainMenuBar immediately
            if (autoAddToMainToolbar)
            {
                // Uses the first toolbar as the main toolbar, makes it visible and places the
                // command on it.
                UltraToolbar main = _manager.Toolbars[0];
                main.Visible = true;
                AddCommandToTools(cmd, main.Tools);
            }

            return tool;
        }

        /// <summary>
        /// Adds or removes entries in a menu's tools, or in a gallery's context tools, when the
        /// watched collection changes. If the collection's Parent is not a menu, it is taken to be
        /// a gallery's ContextCommands.
        /// </summary>
        private void MenuCommands_Changed(object sender, ListEventArgs<ZaltaVex.AppDom.v5.Element> e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    MenuCommands_Changed(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.CommandMenu menu = (sender as ZaltaVex.AppDom.v5.ElementCollection).Parent as ZaltaVex.AppDom.v5.CommandMenu;
            ZaltaVex.AppDom.v5.Command cmd = e.Element as ZaltaVex.AppDom.v5.Command;

            ToolsCollection col;
            if (menu == null)
            {
                ZaltaVex.AppDom.v5.CommandGallery gallery = ((ZaltaVex.AppDom.v5.CommandCollection)sender).Parent as ZaltaVex.AppDom.v5.CommandGallery;
                PopupGalleryTool tool = _manager.Tools[gallery.CommandId] as PopupGalleryTool;
                col = tool.Tools;
            }
            else
            {
                PopupMenuTool tool = _manager.Tools[menu.CommandId] as PopupMenuTool;
                col = tool.Tools;
            }

            switch (e.Action)
            {
                case CollectionChangeAction.Remove:
                    col.Remove(_manager.Tools[cmd.CommandId]);
                    break;

                case CollectionChangeAction.Add:
                    AddCommandToTools(cmd, col);
                    break;
            }
        }

        /// <summary>
        /// Keeps a gallery tool's items and groups in step with its gallery item commands. Refresh
        /// throws, and an Add for a gallery with no tool yet creates that tool first.
        /// </summary>
        private void GalleryCommands_Changed(object sender, ListEventArgs<ZaltaVex.AppDom.v5.Element> e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    GalleryCommands_Changed(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.CommandGalleryItem gi = e.Element as ZaltaVex.AppDom.v5.CommandGalleryItem;
            ZaltaVex.AppDom.v5.CommandGallery gallery = (sender as ZaltaVex.AppDom.v5.CommandCollection).Parent as ZaltaVex.AppDom.v5.CommandGallery;

            PopupGalleryTool gal = _manager.Tools[gallery.CommandId] as PopupGalleryTool;

            switch (e.Action)
            {
                case CollectionChangeAction.Refresh:
                    throw new NotSupportedException();

                case CollectionChangeAction.Add:
                    if (gal == null)
                        gal = AddCommand(gallery, false) as PopupGalleryTool;
                    AddCommandToGallery(gi, gal);
                    break;

                // After removing the item, it is also removed from its named group, and a group
                // left with no items is deleted. An exception from the group removal is ignored,
                // so the item stays removed from the gallery.
                case CollectionChangeAction.Remove:
                    if (gal != null)
                    {
                        int ix = gal.Items.IndexOf(gi.CommandId);
                        if (ix != -1)
                        {
                            gal.Items.RemoveAt(ix);
                            if (gi.Group != null)
                            {
                                ix = gal.Groups.IndexOf(gi.Group);
                                if (ix != -1)
                                {
                                    var grp = gal.Groups[ix];
                                    int iy = grp.Items.IndexOf(gi.CommandId);
                                    if (iy != -1)
                                    {
                                        try
                                        {
                                            grp.Items.Remove(gi.CommandId);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    if (grp.Items.Count == 0)
                                        gal.Groups.Remove(grp);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the text box tool's current text back to its command; tools whose Tag is not a
        /// text box command are ignored.
        /// </summary>
        void text_ToolValueChanged(object sender, ToolEventArgs e)
        {
            if (_host.InvokeRequired)
            {
                _host.BeginInvoke(new MethodInvoker(delegate()
                {
                    text_ToolValueChanged(sender, e);
                }));
                return;
            }

            ZaltaVex.AppDom.v5.CommandTextBox cmd = e.Tool.SharedProps.Tag as ZaltaVex.AppDom.v5.CommandTextBox;
            if (cmd != null)
                cmd.Text = ((TextBoxTool)e.Tool).Text;
        }

        /// <summary>
        /// Registers the menu's root tool, by command id, as the manager's context menu for the
        /// control the model supplies.
        /// </summary>
        void cmdMenu_AttachingContextMenu(object sender, ZaltaVex.AppDom.v5.ControlEventArgs e)
        {
            ZaltaVex.AppDom.v5.Command cmd = e.Element as ZaltaVex.AppDom.v5.Command;
            _manager.SetContextMenuUltra(e.Control, cmd.CommandId);
        }

        /// <summary>
        /// Ignores clicks while the active document is updating. Otherwise it closes the tip, finds
        /// the command from the item's Tag or by looking its key up among the application's
        /// commands and caching the result, and raises the command's click with the target element
        /// or the active document.
        /// </summary>
        void GalleryToolItemClick(object sender, GalleryToolItemEventArgs e)
        {
            if (DomApplication.ActiveDocument != null && DomApplication.ActiveDocument.IsUpdating)
                return;

            _tips.CloseTip();

            ZaltaVex.AppDom.v5.Command cmd = e.Item.Tag as ZaltaVex.AppDom.v5.Command;
            if (cmd == null)
            {
                cmd = DomApplication.Commands[e.Item.Key];
                e.Item.Tag = cmd;
            }

            if (cmd != null)
                cmd.OnClick(new ZaltaVex.AppDom.v5.TargetElementEventArgs(cmd, _targetElement ?? ZaltaVex.AppDom.v5.Document.Active));
        }

        /// <summary>
        /// Handles clicks on every tool the same way as gallery items. Before OnClick, a list
        /// command takes the clicked item's key as its selected value, and an option command takes
        /// the button's new checked state, so the click handler sees the updated model.
        /// </summary>
        void _manager_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (DomApplication.ActiveDocument != null && DomApplication.ActiveDocument.IsUpdating)
                return;

            _tips.CloseTip();

            ZaltaVex.AppDom.v5.Command cmd = e.Tool.SharedProps.Tag as ZaltaVex.AppDom.v5.Command;
            if (cmd == null)
            {
                cmd = DomApplication.Commands[e.Tool.Key];
                e.Tool.SharedProps.Tag = cmd;
            }

            if (cmd != null)
            {
                if (cmd is ZaltaVex.AppDom.v5.CommandList)
                    ((ZaltaVex.AppDom.v5.CommandList)cmd).SelectedValue = e.ListToolItem.Key;
                else if (cmd is ZaltaVex.AppDom.v5.CommandOption)
                {
                    ((ZaltaVex.AppDom.v5.CommandOption)cmd).IsSelected = ((StateButtonTool)e.Tool).Checked;
                }

                cmd.OnClick(new ZaltaVex.AppDom.v5.TargetElementEventArgs(cmd, _targetElement ?? ZaltaVex.AppDom.v5.Document.Active));
            }
        }

        /// <summary>
        /// Lets a menu command run its before-show logic with the control it opens from, and sizes
        /// gallery dropdowns before they open.
        /// </summary>
        void _manager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            _tips.CloseTip();

            ZaltaVex.AppDom.v5.Command cmd = e.Tool.SharedProps.Tag as ZaltaVex.AppDom.v5.Command;
            if (cmd == null)
            {
                cmd = DomApplication.Commands[e.Tool.Key];
                e.Tool.SharedProps.Tag = cmd;
            }

            if (cmd != null)
            {
                ZaltaVex.AppDom.v5.CommandMenu menu = cmd as ZaltaVex.AppDom.v5.CommandMenu;
                if (menu != null)
                    menu.InvokeBeforeShow(e.SourceControl);

                ZaltaVex.AppDom.v5.CommandGallery gallery = cmd as ZaltaVex.AppDom.v5.CommandGallery;
                if (gallery != null)
                {
                    PopupGalleryTool tool = e.Tool as PopupGalleryTool;
                    // A gallery narrower than 300 pixels gets at least 300 / item width columns
                    // using integer division, for example 6 columns for 48-pixel items. Wider
                    // galleries get columns to fill their width, for example floor(400 / 64) = 6.
                    if (tool.WidthResolved < 300)
                    {
                        tool.MinDropDownColumns = 300 / tool.ItemSizeInDropDown.Width;
                        tool.PreferredDropDownColumns = tool.MinDropDownColumns;
                    }
                    else
                    {
                        tool.MaxDropDownColumns = Int32.MaxValue;
                        tool.ResetMinDropDownColumns();
                        tool.PreferredDropDownColumns = (int)Math.Floor((double)tool.WidthResolved / tool.ItemSizeInDropDown.Width);
                    }
                }
            }
        }


        /// <summary>
        /// Enter in a text box tool commits its text to the command with the usual target element;
        /// other keys and tools are ignored.
        /// </summary>
        void _manager_ToolKeyDown(object sender, ToolKeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ZaltaVex.AppDom.v5.CommandTextBox cmd = e.Tool.SharedProps.Tag as ZaltaVex.AppDom.v5.CommandTextBox;
                if (cmd != null)
                    cmd.OnTextCommitted(new ZaltaVex.AppDom.v5.TargetElementEventArgs(cmd, _targetElement ?? ZaltaVex.AppDom.v5.Document.Active));
            }
        }

        void _manager_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            _tips.CloseTip();
        }
        #endregion

        #region RemoveOrphanedTools
        /// <summary>
        /// Removes tools and toolbars whose Tag is unset and whose key matches no command or bar in
        /// the application, and binds the Tag for those that do match. The index is stepped back
        /// after each removal so the entry that moves into the freed slot is still checked.
        /// </summary>
        public void RemoveOrphanedTools()
        {
            for (int ix = 0; ix < _manager.Tools.Count; ix++)
            {
                ToolBase tb = _manager.Tools[ix];
                if (tb.SharedProps.Tag == null)
                {
                    ZaltaVex.AppDom.v5.Command cmd = DomApplication.Commands[tb.Key];
                    if (cmd == null)
                    {
                        _manager.Tools.RemoveAt(ix);
                        ix--;
                        continue;
                    }
                    tb.SharedProps.Tag = cmd;
                }
            }

            for (int ix = 0; ix < _manager.Toolbars.Count; ix++)
            {
                UltraToolbar tb = _manager.Toolbars[ix];
                if (tb.Tag == null)
                {
                    ZaltaVex.AppDom.v5.CommandBar bar = DomApplication.CommandBars[tb.Key];
                    if (bar == null)
                    {
                        _manager.Toolbars.RemoveAt(ix);
                        ix--;
                        continue;
                    }
                    tb.Tag = bar;
                }
            }
        }
        #endregion

        #region MouseOver/Enter Element
        /// <summary>
        /// Stops a pending tip, records when the current element was left for the reshow check, and
        /// closes the tip when the mouse leaves a dock area or the application menu.
        /// </summary>
        private void manager_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            if (_tipTimer != null)
                _tipTimer.Stop();

            if (e.Element == _element)
            {
                _element = null;
                _elementLeft = DateTime.Now;
            }
            if (e.Element is UltraToolbarsDockAreaUIElement || e.Element is ApplicationMenuControlUIElement)
            {
                _tips.CloseTip();
                return;
            }
        }

        /// <summary>
        /// Created on first mouse-enter; a Windows Forms timer, so its Tick runs on the UI thread.
        /// </summary>
        Timer _tipTimer;
        DateTime _elementLeft;

        /// <summary>
        /// Shows tips for galleries, custom controls, and toolbar icons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void manager_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            // The interval is reset on each entry below, depending on whether the element is a
            // gallery item.
            if (_tipTimer == null)
            {
                _tipTimer = new System.Windows.Forms.Timer();
                _tipTimer.Interval = _tips.InitialDelay;
                _tipTimer.Tick += _tipTimer_Tick;
            }

            UIElement element = e.Element;
            // Text and image parts of a tool are replaced by their parent, so moving between the
            // icon and caption of one tool counts as the same element.
            for (; element.Parent != null && (element is ImageAndTextUIElement.ImageAndTextDependentTextUIElement || element is ImageAndTextUIElement.ImageAndTextDependentImageUIElement); 
                element = element.Parent) ;

            if (element == _element)
                return;

            // If a tip was showing and the mouse reaches a new element within ReshowDelay (300 ms)
            // of leaving the last one, the new tip is shown at once by calling the tick handler
            // directly.
            if (_tipShown)
            {
                if ((DateTime.Now - _elementLeft).TotalMilliseconds < _tips.ReshowDelay)
                {
                    _element = element;
                    _tipTimer_Tick(_tipTimer, EventArgs.Empty);
                    return;
                }
            }

            UIElement elem = e.Element;
            // Looks upward for a gallery item element. Popup gallery items become the tracked
            // element and use a shorter 500 ms delay; all others use the normalized element and
            // the full initial delay.
            for (; !(elem is GalleryPreviewItemUIElement) && !(elem is PopupGalleryItemUIElement) && elem.Parent != null; elem = elem.Parent) ;

            if (elem is PopupGalleryItemUIElement)
            {
                if (elem == _element)
                    return;

                _element = elem;
                _tipTimer.Interval = 500;
            }
            else
            {
                _tipTimer.Interval = _tips.InitialDelay;
                _element = element;
            }

            _tips.CloseTip();
            _tipTimer.Start();
            
            // Cleared after the timer starts, so the next tip is treated as a fresh one unless the
            // reshow path runs.
            _tipShown = false;
        }

        /// <summary>
        /// The element whose tip is pending or showing; null after the mouse leaves it, which makes
        /// a later tick do nothing.
        /// </summary>
        UIElement _element = null;
        bool _tipShown = false;

        /// <summary>
        /// Builds and shows the tip for _element. It first finds the tool or gallery item behind
        /// the element and a screen position for the tip, then assembles the text, title, disabled
        /// explanation, F1 footer and shortcut, and finally sets _tipShown.
        /// </summary>
        private void _tipTimer_Tick(object sender, EventArgs e)
        {
            _tipTimer.Stop();
            _tips.CloseTip();

            if (_element == null) return;

            System.Drawing.Point toolLocation = System.Drawing.Point.Empty;
            System.Drawing.Point popupLocation = System.Drawing.Point.Empty;

            // Fallback position at the bottom-left of the element's clip rectangle, used with the
            // element's control when no tool position is found.
            popupLocation.X += _element.ClipRect.X;
            popupLocation.Y += _element.ClipRect.Y + _element.ClipRect.Height;

            ToolBase tool = null;
            ZaltaVex.AppDom.v5.Command cmd = null;
            Shortcut shortcut = Shortcut.None;
            bool fromMenu = false;
            bool commandDisabled = false;
            UIElement elem = _element;
            Control ctl;

            // Get the form and add a KeyEventHandler if needed
            if ((ctl = elem.Control) != null)
            {
                Form frm = ctl.FindForm();
                // Forms other than the main form are hooked for F1 once, so help also works while
                // tips are shown over floating or popup forms.
                if (frm != MainForm.TheForm && _attachedForms.Contains(frm) == false)
                {
                    frm.HelpRequested += frm_HelpRequested;
                    frm.KeyDown += frm_KeyDown;
                    _attachedForms.Add(frm);
                }
            }

            // find the first item that might have a power tip through its Tool or Item property
            while (elem != null)
            {
                System.Reflection.PropertyInfo pi;
                object mItem;

                if ((pi = elem.GetType().GetProperty("Tool", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)) != null)
                {
                    tool = pi.GetValue(elem, null) as ToolBase;
                }
                else if ((pi = elem.GetType().GetProperty("MenuItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)) != null &&
                    (mItem = pi.GetValue(elem, null)) != null &&
                    (pi = mItem.GetType().GetProperty("Tool", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)) != null)
                {
                    tool = pi.GetValue(mItem, null) as ToolBase;
                    fromMenu = true;
                }

                if (tool != null)
                {
                    PopupMenuTool menuTool = tool as PopupMenuTool;
                    if (menuTool != null)
                    {
                        if (tool.OwnerIsRibbonGroup)
                            fromMenu = true;
                        // No tip is shown over a popup menu tool whose menu is already open.
                        if (menuTool.IsOpen)
                            return;
                    }

                    cmd = tool.SharedProps.Tag as ZaltaVex.AppDom.v5.Command;

                    // Menu entries get the tip 8 pixels to the right of the tool, ribbon tools get
                    // it 4 pixels below the ribbon's tab area, and other tools get it 8 pixels
                    // below the tool.
                    if (fromMenu && !tool.OwnerIsRibbonGroup)
                    {
                        toolLocation = new System.Drawing.Point(tool.Bounds.Right + 8, tool.Bounds.Y);
                    }
                    else if (tool.OwnerIsRibbonGroup)
                    {
                        // place the tip below the ribbon's tab area
                        UIElement tabArea = tool.OwningRibbonGroup.Tab.UIElement;
                        for (; tabArea != null && !(tabArea is RibbonTabAreaUIElement) && tabArea.Parent != null; tabArea = tabArea.Parent) ;
                        if (tabArea != null)
                            toolLocation = new System.Drawing.Point(tool.Bounds.X, _element.Control.PointToScreen(tabArea.ClipRect.Location).Y + tabArea.ClipRect.Height + 4);
                    }
                    else
                    {
                        toolLocation = new System.Drawing.Point(tool.Bounds.X, tool.Bounds.Bottom + 8);
                    }

                    break;
                }

                // A gallery item is found through a public Item property of type GalleryToolItem.
                // Its gallery comes from a non-public GalleryTool property, and the item counts as
                // disabled when that gallery is not enabled.
                if ((pi = elem.GetType().GetProperty("Item", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)) != null &&
                    pi.PropertyType == typeof(GalleryToolItem))
                {
                    // gallery item
                    GalleryToolItem galleryItem = pi.GetValue(elem, null) as GalleryToolItem;
                    cmd = galleryItem.Tag as ZaltaVex.AppDom.v5.Command;

                    PopupGalleryTool galleryTool = elem.GetType().InvokeMember(
                        "GalleryTool",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Instance,
                        null, elem, null) as PopupGalleryTool;

                    if (galleryTool.EnabledResolved == false)
                        commandDisabled = true;

                    // go back up to the preview item if it was a gallery item element
                    while (!(elem is GalleryPreviewItemUIElement) && !(elem is PopupGalleryItemUIElement) && elem.Parent != null)
                        elem = elem.Parent;

                    // Gallery tips go 5 pixels below the item, converted to screen coordinates.
                    toolLocation = _element.Control.PointToScreen(new System.Drawing.Point(elem.ClipRect.X, elem.ClipRect.Bottom + 5));

                    // For preview items shown in the ribbon, the tip is moved up to 4 pixels below
                    // the ribbon area element.
                    if (elem is GalleryPreviewItemUIElement)
                    {
                        // find the first item below the Quick Access Toolbar to adjust the tool's position a little higher
                        UIElement testElem = elem.Parent;
                        for (; testElem.Parent != null && !(testElem is RibbonAreaUIElement); testElem = testElem.Parent);
                        if (testElem != null)
                        {
                            System.Drawing.Point testLocation = testElem.Control.PointToScreen(new System.Drawing.Point(testElem.ClipRect.X, testElem.ClipRect.Bottom + 4));
                            toolLocation.Y = testLocation.Y;
                        }
                    }

                    break;
                }


                elem = elem.Parent;
            }


            if (cmd != null)
            {
                if (tool != null && tool.EnabledResolved == false)
                    commandDisabled = true;

                string toolTip = null;
                string title = null;
                string escapedHack = null;
                string mnemonicExplanation = null;
                System.Drawing.Image toolTipImage = cmd.ToolTipImage;

                ZaltaVex.AppDom.v5.CommandGalleryItem gi = cmd as ZaltaVex.AppDom.v5.CommandGalleryItem;
                // Gallery items use their tooltip or, failing that, their description, titled with
                // their name. Commands with a tooltip are titled with their name.
                if (gi != null)
                {
                    toolTip = gi.ToolTip ?? gi.Description;
                    title = gi.Name;
                }
                else if (cmd.ToolTip == null)
                {
                    // Menu entries and large tools already show their caption, so a tooltip-less
                    // command shows no tip there; on small toolbar buttons the name becomes the
                    // tip text.
                    if (fromMenu || cmd.ShowLarge)
                        return;

                    // This is currently the only way to show text on small toolbar buttons
                    toolTip = cmd.Name;
                }
                else
                {
                    title = cmd.Name;
                    toolTip = cmd.ToolTip;
                }

                // find the DisableHelp property in the command or parent
                if (commandDisabled)
                {
                    ZaltaVex.AppDom.v5.Command disableCmd = cmd;
                    while ((disableCmd != null) && (disableCmd.DisableHelp == null))
                    {
                        object parent = disableCmd.Parent;
                        if (parent is ZaltaVex.AppDom.v5.Command)
                            disableCmd = parent as ZaltaVex.AppDom.v5.Command;
                        else if (parent is ZaltaVex.AppDom.v5.CommandCollection)
                            disableCmd = (parent as ZaltaVex.AppDom.v5.CommandCollection).Parent as ZaltaVex.AppDom.v5.Command;
                    }

                    if (disableCmd != null && disableCmd.DisableHelp != null)
                        escapedHack = disableCmd.DisableHelp;
                }

                if (cmd.ResolvedF1HelpTopic != null)
                {
                    // Appending to a null string yields just the footer text. The command is
                    // remembered for F1 only while its tip is the one shown last.
                    mnemonicExplanation += "Press F1 for more help.";
                    _f1HelpCommand = cmd;
                }
                else
                    _f1HelpCommand = null;

                shortcut = cmd.KeyboardShortcut;
                if (shortcut != Shortcut.None)
                {
                    // The modifier bits of Shortcut match those of Keys, and the low byte is the
                    // key. Ins, Del and F1 to F12 are shown by enum name; any other key is shown
                    // as the character with that code, so Ctrl+S renders as "Save (Ctrl+S)".
                    string alt = (shortcut & (Shortcut)Keys.Alt) != 0 ? "Alt+" : "";
                    string ctrl = (shortcut & (Shortcut)Keys.Control) != 0 ? "Ctrl+" : "";
                    string shft = (shortcut & (Shortcut)Keys.Shift) != 0 ? "Shift+" : "";
                    string key = null;
                    Shortcut keyPart = shortcut & (Shortcut)0xFF;
                    switch (keyPart)
                    {
                        case Shortcut.Ins:
                        case Shortcut.Del:
                        case Shortcut.F1:
                        case Shortcut.F2:
                        case Shortcut.F3:
                        case Shortcut.F4:
                        case Shortcut.F5:
                        case Shortcut.F6:
                        case Shortcut.F7:
                        case Shortcut.F8:
                        case Shortcut.F9:
                        case Shortcut.F10:
                        case Shortcut.F11:
                        case Shortcut.F12:
                            key = keyPart.ToString();
                            break;

                        default:
                            key = new string((char)((int)shortcut & 0xFF), 1);
                            break;
                    }

                    toolTip = string.Format("{0} ({1}{2}{3}{4})", toolTip, alt, ctrl, shft, key);
                }

                // Mnemonic ampersands and a trailing ellipsis are stripped from text and title, so
                // "&Open..." becomes "Open".
                toolTip = toolTip.Replace("&", "");
                if (toolTip.EndsWith("..."))
                    toolTip = toolTip.Substring(0, toolTip.Length - "...".Length);

                if (title != null)
                {
                    title = title.Replace("&", "");
                    if (title.EndsWith("..."))
                        title = title.Substring(0, title.Length - "...".Length);
                }

                if (mnemonicExplanation != null)
                    _tips.StandardFooterIcon = PowerTipIcon.WarningInfo;
                else
                    _tips.StandardFooterIcon = PowerTipIcon.Information;

                // Tips with an image use the wider fixed width.
                if (toolTipImage == null)
                    _tips.FixedWidth = 210;
                else
                    _tips.FixedWidth = 318;

                // With a tool position, the tip is shown at that location with no control;
                // otherwise it is shown against the element's control at the fallback location.
                // The last argument tells ShowTip whether a tip was already showing.
                if (toolLocation != System.Drawing.Point.Empty)
                    _tips.ShowTip(null, PowerTipAlignment.BelowLeft, toolTip, title, mnemonicExplanation, escapedHack, toolTipImage, toolLocation, _tipShown);
                else
                    _tips.ShowTip(_element.Control, PowerTipAlignment.TopLeft, toolTip, title, mnemonicExplanation, escapedHack, toolTipImage, popupLocation, _tipShown);

                _tipShown = true;
            }
        }

        /// <summary>
        /// Only a bare F1 counts; KeyData is compared as a whole, so F1 with any modifier is
        /// ignored.
        /// </summary>
        void frm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F1)
            {
                ShowHelpForCurrentTip();
            }
        }

        /// <summary>
        /// Help requests already handled elsewhere are left alone; the request is marked handled
        /// only if help was actually shown.
        /// </summary>
        void frm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            if (hlpevent.Handled == false)
                hlpevent.Handled = ShowHelpForCurrentTip();
        }

        /// <summary>
        /// Opens help for the command of the most recent tip, re-reading its topic; returns false
        /// when that tip had no topic or no tip has been shown.
        /// </summary>
        public bool ShowHelpForCurrentTip()
        {
            if (_f1HelpCommand != null)
            {
                string topic = _f1HelpCommand.ResolvedF1HelpTopic;
                if (topic != null)
                {
                    DomApplication.ShowHelp(topic, _f1HelpCommand);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region UpdateColor
        /// <summary>
        /// Copies the current tooltip colours from the Office 2010 colour table into the tip; runs
        /// at construction and on each options change.
        /// </summary>
        private void UpdateColors()
        {
            _tips.Color = Office2010ColorTable.Colors.ToolTipGradientDark;
            _tips.GradientColor = Office2010ColorTable.Colors.ToolTipGradientLight;
            _tips.ForeColor = Office2010ColorTable.Colors.ToolTipForecolor;
            _tips.BorderColor = Office2010ColorTable.Colors.ToolTipBorder;
        }
        #endregion
    }
}
