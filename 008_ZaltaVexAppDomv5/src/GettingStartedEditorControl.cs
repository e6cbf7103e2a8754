/*
 * Builds a start page for the document editor with three parts: a list of recent files, a column
 * of shortcut links for start commands, and a tab control whose pages come from the application's
 * getting-started components. Initialize fills all three from DomApplication and DomSettings each
 * time the control gets a parent. The Refresh link calls UpdateFeeds on every component on a
 * background thread, then runs Initialize again on the UI thread. The two check boxes and the
 * active tab key are saved to DomSettings and restored by Initialize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Elrora.Shared;
using static Elrora.Shared.PowerTip;
using Resources = ZaltaVex.AppDom.v5.Properties.Resources;


namespace ZaltaVex.AppDom.v5
{
    public partial class GettingStartedEditorControl : BaseEditorControl, IProvideLabelFonts
    {
        /// <summary>
        /// Rebuilds the recent list whenever the recent files change. Closes this editor once any
        /// document is shown, but only while the close-after-opening option is checked.
        /// </summary>
        public GettingStartedEditorControl(DocumentEditor editor) : base(editor)
        {
            this.InitializeComponent();

            DomApplication.RecentFiles.Changed += (o, e) => this.InitializeMru();
            DomApplication.Documents.ItemShown += (o, e) =>
            {
                if (this._closeAfterOpeningOption.Checked)
                    this.Editor.Close();
            };
            this._showOnStartupOption.CheckedChanged += (o, e) => DomSettings.Dom.ShowGettingStarted = this._showOnStartupOption.Checked;
            this._closeAfterOpeningOption.CheckedChanged += (o, e) => DomSettings.Dom.CloseGettingStartedAfterOpen = this._closeAfterOpeningOption.Checked;
        }

        /// <summary>
        /// Only initializes the designer layout and wires none of the event handlers.
        /// </summary>
        public GettingStartedEditorControl() 
        {
            this.InitializeComponent();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // Initialize runs on every move to a new parent, so each rebuild must first clear what
            // the previous run added.
            if (this.Parent != null)
            {
                this.Initialize();
                if (this._tabs.ActiveTab != null)
                    this._tabs.ActiveTab.TabPage.Select();
            }
                
        }

        protected override void UpdateColors()
        {
            base.UpdateColors();

            // Note: Office-specific since the default looks odd with them.
            this._recentBar.BackColor = Office2010ColorTable.Colors.ToolbarCornerShadowLight;
            this._navSplitter.BackColor = Office2010ColorTable.Colors.ToolbarCornerShadowLight;
            this._recentLabel.ForeColor = Office2010ColorTable.Colors.RibbonGroupSeparatorDark;
            this._tabs.Appearance.BackColor = Office2010ColorTable.Colors.ToolbarCornerShadowLight;
            this._tabs.Appearance.ForeColor = Office2010ColorTable.Colors.ToolbarUnderline;
            this._tabs.ActiveTabAppearance.ForeColor = Office2010ColorTable.Colors.SelectedTabForeColor;
        }

        /// <summary>
        /// Returns a deferred query, so each enumeration reads DomApplication.Components again,
        /// ordered by Priotity.
        /// </summary>
        static IOrderedEnumerable<IGettingStartedComponent> GetGettingStartedComponents()
        {
            return DomApplication.Components.OfType<IGettingStartedComponent>().Where(x=>x != null).OrderBy(x=>x.Priotity);
        }

        private void Initialize()
        {
            var components = GetGettingStartedComponents();

            // Setting the check boxes below raises their CheckedChanged handlers, which write the
            // same values back to DomSettings.
            this.InitializeMru();
            this.InitializeShortcuts(components);
            this.InitializeTabs(components);

            this._showOnStartupOption.Checked = DomSettings.Dom.ShowGettingStarted;
            this._closeAfterOpeningOption.Checked = DomSettings.Dom.CloseGettingStartedAfterOpen;
            // Re-enables the link that the Refresh click handler disabled.
            this._refresh.Enabled = true;
        }

        private void InitializeTabs(IEnumerable<IGettingStartedComponent> components)
        {
            this._tabs.BeginUpdate();
            this._tabs.Tabs.Clear();

            var tabs = new List<IGettingStartedTab>();
            foreach (var component in components)
            {
                tabs.AddRange(component.Tabs);
            }
            // List.Sort is not stable, so tabs with equal Priority may not keep their component
            // order.
            tabs.Sort((x, y) => x.Priority.CompareTo(y.Priority));

            UltraTab tab;
            foreach (var c in tabs)
            {
                tab = this._tabs.Tabs.Add(c.Name);
                tab.Text = c.Name;
                tab.TabPage.Controls.Add(c.TabControl);
            }
                


            this._tabs.EndUpdate();

            // Restores the last tab, matched by key; Name is used as the key when each tab is
            // added. Setting ActiveTab raises ActiveTabChanged, which stores the same key again.
            if (DomSettings.Dom.LastGettingStartedTab != null)
            {
                var lastTab = this._tabs.Tabs[DomSettings.Dom.LastGettingStartedTab];
                if (lastTab != null)
                {
                    this._tabs.SelectedTab = lastTab;
                    this._tabs.ActiveTab = lastTab;
                    lastTab.TabPage.Select();
                }
                
            }
        }

        private void InitializeShortcuts(IEnumerable<IGettingStartedComponent> components)
        {
            // Removes the links from an earlier run and shrinks the panel by their heights, so the
            // height does not keep growing on repeated calls.
            foreach (var existing in this._shortcutsPanel.Controls.OfType<LinkButton>().ToList())
            {
                this._shortcutsPanel.Height -= existing.Height;
                this._shortcutsPanel.Controls.Remove(existing);
                existing.Dispose();
            }

            foreach (var component in components)
            {
                foreach (var command in component.StartCommands)
                {
                    var link = new LinkButton();
                    link.Text = command.Name;
                    link.Tag = command;
                    link.Dock = DockStyle.Top;
                    link.MinimumSize = new Size(0, 32);
                    link.AutoSize = true;
                    link.Font = SizedLabel.DetermineFont(this, SizeableFontSize.Medium, false, false, this);
                    link.Size = new Size(0, 32);
                    link.Appearance.Image = command.Icon32.ToImage();
                    link.ImageSize = new Size(24, 24);
                    link.Padding = new Size(20, 0);
            
                    // Reads the command from Tag rather than the loop variable.
                    link.Click += (o, e) => ((Command)link.Tag).Invoke();

                    this._shortcutsPanel.Controls.Add(link);
                    // The panel grows to fit each link: with two 32-pixel links it goes from its
                    // designer height of 35 to 99.
                    this._shortcutsPanel.Height += link.Height;

                    // Moving each new link to the front of the z-order makes Top docking stack the
                    // links in the order they were added.
                    link.BringToFront();

                    InfoTip.SetPowerTip(link, new PowerTipInfo(InfoTip)
                    {
                        Tip = command.ToolTip ?? command.Name,
                        Header = command.Name.Replace("&", ""),
                        Style = PowerTipStyle.RoundedCornerActualSize,
                        Image = command.ToolTipImage,
                    });

                }

            }
        }

        private void InitializeMru()
        {
            // RecentFiles.Changed can be raised off the UI thread; the rebuild is then queued onto
            // the UI thread and this call returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(this.InitializeMru));
                return;
            }

            this._recentList.ClientArea.Controls.Clear();

            string displayName;

            foreach (var path in DomApplication.RecentFiles.Reverse())
            {
                displayName = System.IO.Path.GetFileName(path);

                var link = new LinkButton();
                link.Text = displayName;
                link.Dock = DockStyle.Top;
                // The full path is kept in Tag and shown in the tooltip, while the text shows only
                // the file name.
                link.Tag = path;
                link.MinimumSize = new Size(0, 24);
                link.Padding = new Size(20, 0);
                link.UseButtonHoverStyle = true;

                link.Appearance.Image = GetIconForFile(path);


                link.Click += (o, e) =>
                {
                    var oldPath = link.Tag as string;
                    // If the file cannot be opened, entries for missing files are removed from the
                    // recent list.
                    if (!DomApplication.Open(oldPath))
                        DomApplication.RecentFiles.RemoveMissingFiles();
                };
                this._recentList.ClientArea.Controls.Add(link);

                InfoTip.SetPowerTip(link, new PowerTipInfo
                {
                    Tip = path,
                    InitialDelay = 0,
                    Style = PowerTipStyle.Balloon
                });
            }

            
        }

        /// <summary>
        /// Picks the icon of the document type registered for the file's extension, or the generic
        /// document icon when no type or type icon is found.
        /// </summary>
        private Image GetIconForFile(string path)
        {
            var ext = System.IO.Path.GetExtension(path);
            var type = DocumentType.FindByExtension(ext);
            if (type != null && type.Icon != null)
                return type.Icon.ToImage();
            else
                return Icons.GetIconAt(CommonIconIndex.Document);
        }

        private void _tabs_ActiveTabChanged(object sender, ActiveTabChangedEventArgs e)
        {
            e.Tab.TabPage.Select();

            // Stored so that InitializeTabs can reselect this tab later.
            DomSettings.Dom.LastGettingStartedTab = e.Tab.Key;
        }

        

        private void _refresh_Click(object sender, EventArgs e)
        {
            // Disabled until Initialize runs again at the end of the refresh, so a second refresh
            // cannot start while one is running.
            this._refresh.Enabled = false;

            new Thread(() =>
            {
                var components = GetGettingStartedComponents();

                foreach (var component in components)
                {
                    component.UpdateFeeds();
                }

                // Invoke blocks this thread until Initialize has rebuilt the page on the UI
                // thread.
                this.Invoke(new MethodInvoker(this.Initialize));

            })
            { 
                // As a background thread it does not keep the process alive if the application
                // exits mid-refresh.
                IsBackground = true,
                Name = "Getting Started Refresh Thread",
            }.Start();
        }
    }
}
