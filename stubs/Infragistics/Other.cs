// Stand-ins for smaller Infragistics namespaces (not the vendor's code): scroll bar looks,
// status bar, progress bar, tree, tool tips and gauges, built on Windows Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
    public enum ScrollBarViewStyle { Default, Office2007, Office2010 }

    public class ScrollBarLook
    {
        public ScrollBarViewStyle ViewStyle { get; set; }
        public int MinimumThumbHeight { get; set; }
        public int MinimumThumbWidth { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
    }
}

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode { Fixed, Automatic, Spring, Adjustable }
    public enum PanelStyle { Text, ProgressBar, ControlContainer, Date, Time }
    public enum ViewStyle { Standard, Office2007, VisualStudio2005 }

    public class UltraStatusPanel
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public PanelStyle Style { get; set; }
        public PanelSizingMode SizingMode { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
        public Appearance Appearance { get; set; } = new Appearance();
        public ProgressBarInfo ProgressBarInfo { get; } = new ProgressBarInfo();
        public Control Control { get; set; }
    }

    public class ProgressBarInfo
    {
        public Infragistics.Win.UltraWinProgressBar.ProgressBarStyle Style { get; set; }
        public Appearance FillAppearance { get; set; } = new Appearance();
        public int Value { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
    }

    public class StatusPanelsCollection : List<UltraStatusPanel>
    {
        public UltraStatusPanel this[string key] { get { return Find(p => p.Key == key); } }
        public new void AddRange(IEnumerable<UltraStatusPanel> panels) { base.AddRange(panels); }
    }

    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public StatusPanelsCollection Panels { get; } = new StatusPanelsCollection();
        public ViewStyle ViewStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance PanelAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle2 { get; set; }
        public UIElementBorderStyle BorderStylePanel { get; set; }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
    }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    public enum ProgressBarStyle { Continuous, Segmented, SegmentedPartial }

    public class UltraProgressBar : ProgressBar, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public new ProgressBarStyle Style { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance FillAppearance { get; set; } = new Appearance();
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public void IncrementValue(int amount) { Value = Math.Max(Minimum, Math.Min(Maximum, Value + amount)); }
        public UIElementBorderStyle BorderStyle { get; set; }
        public string Text2 { get; set; }
        public int Minimum2 { get { return Minimum; } }
    }
}

namespace Infragistics.Win.UltraWinTree
{
    public enum UltraTreeDisplayStyle { Standard, Office2007, WindowsVista }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnDisplay, CheckOnExpand }
    public enum NodeStyle { Default, Standard, CheckBox, OptionButton }
    public enum HideSelection { Default, True, False }

    public class Override
    {
        public Appearance NodeAppearance { get; set; } = new Appearance();
        public Appearance SelectedNodeAppearance { get; set; } = new Appearance();
        public Appearance ExpandedNodeAppearance { get; set; } = new Appearance();
        public Appearance ActiveNodeAppearance { get; set; } = new Appearance();
        public Appearance HotTrackingNodeAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyleNode { get; set; }
        public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
        public DefaultableBoolean HotTracking { get; set; }
        public NodeStyle NodeStyle { get; set; }
        public int ItemHeight { get; set; }
        public DefaultableBoolean ShowEditorButtons { get; set; }
        public DefaultableBoolean TipStyleNode { get; set; }
        public SelectType SelectionType { get; set; }
        public DefaultableBoolean LabelEdit { get; set; }
    }

    public enum SelectType { Default, None, Single, Extended }

    public class UltraTreeNode
    {
        private readonly TreeNode _node;

        public UltraTreeNode() : this(null, null) { }
        public UltraTreeNode(string key) : this(key, key) { }
        public UltraTreeNode(string key, string text)
        {
            _node = new TreeNode(text ?? "") { Name = key ?? "", Tag = this };
            Nodes = new TreeNodesCollection(_node.Nodes, this);
        }

        internal TreeNode Node { get { return _node; } }
        public string Key { get { return _node.Name; } set { _node.Name = value; } }
        public string Text { get { return _node.Text; } set { _node.Text = value; } }
        public object Tag { get; set; }
        public TreeNodesCollection Nodes { get; }
        public UltraTreeNode Parent { get { return _node.Parent == null ? null : (UltraTreeNode)_node.Parent.Tag; } }
        public bool Expanded { get { return _node.IsExpanded; } set { if (value) _node.Expand(); else _node.Collapse(); } }
        public bool Selected { get { return _node.IsSelected; } set { if (value && _node.TreeView != null) _node.TreeView.SelectedNode = _node; } }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public CheckState CheckedState { get { return _node.Checked ? CheckState.Checked : CheckState.Unchecked; } set { _node.Checked = value == CheckState.Checked; } }
        public Override Override { get; } = new Override();
        public NodeAppearanceHolder LeftImages { get; } = new NodeAppearanceHolder();
        public int Index { get { return _node.Index; } }
        public void BringIntoView() { _node.EnsureVisible(); }
        public void ExpandAll() { _node.ExpandAll(); }
        public void Remove() { _node.Remove(); }
    }

    public class NodeAppearanceHolder : List<object> { }

    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection _nodes;
        internal TreeNodesCollection(TreeNodeCollection nodes, UltraTreeNode parent) { _nodes = nodes; }
        public int Count { get { return _nodes.Count; } }
        public UltraTreeNode this[int index] { get { return (UltraTreeNode)_nodes[index].Tag; } }
        public UltraTreeNode this[string key] { get { TreeNode n = _nodes[key]; return n == null ? null : (UltraTreeNode)n.Tag; } }
        public UltraTreeNode Add(UltraTreeNode node) { _nodes.Add(node.Node); return node; }
        public UltraTreeNode Add(string key, string text) { return Add(new UltraTreeNode(key, text)); }
        public UltraTreeNode Add(string text) { return Add(new UltraTreeNode(null, text)); }
        public void AddRange(UltraTreeNode[] nodes) { foreach (UltraTreeNode n in nodes) Add(n); }
        public void Remove(UltraTreeNode node) { _nodes.Remove(node.Node); }
        public void Clear() { _nodes.Clear(); }
        public bool Exists(string key) { return _nodes.ContainsKey(key); }
        public IEnumerator<UltraTreeNode> GetEnumerator() { return _nodes.Cast<TreeNode>().Select(n => (UltraTreeNode)n.Tag).GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectedNodesCollection : List<UltraTreeNode> { }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection nodes) { NewSelections = nodes; }
        public SelectedNodesCollection NewSelections { get; }
    }

    public class BeforeSelectEventArgs : CancelEventArgs
    {
        public BeforeSelectEventArgs(SelectedNodesCollection nodes) { NewSelections = nodes; }
        public SelectedNodesCollection NewSelections { get; }
    }

    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);

    public class ColumnSettings
    {
        public HeaderStyle HeaderStyle { get; set; }
        public UIElementBorderStyle BorderStyleColumnHeader { get; set; }
        public Appearance ColumnHeaderAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
    }

    public class UltraTree : UserControl, ISupportInitialize
    {
        public ColumnSettings ColumnSettings { get; } = new ColumnSettings();
        private readonly TreeView _view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };

        public UltraTree()
        {
            Controls.Add(_view);
            Nodes = new TreeNodesCollection(_view.Nodes, null);
            _view.BeforeSelect += (s, e) =>
            {
                var args = new BeforeSelectEventArgs(new SelectedNodesCollection { (UltraTreeNode)e.Node.Tag });
                OnBeforeSelect(args);
                e.Cancel = args.Cancel;
            };
            _view.AfterSelect += (s, e) => OnAfterSelect(new SelectEventArgs(SelectedNodes));
        }

        public TreeNodesCollection Nodes { get; }
        public Override Override { get; } = new Override();
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraTreeDisplayStyle DisplayStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; } = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
        public bool HideSelection { get { return _view.HideSelection; } set { _view.HideSelection = value; } }
        public bool FullRowSelect { get { return _view.FullRowSelect; } set { _view.FullRowSelect = value; } }
        public DefaultableBoolean ShowLines { get; set; }
        public bool ShowRootLines { get { return _view.ShowRootLines; } set { _view.ShowRootLines = value; } }
        public int Indent { get { return _view.Indent; } set { _view.Indent = value; } }
        public ImageList ImageList { get { return _view.ImageList; } set { _view.ImageList = value; } }
        public DefaultableBoolean UseOsThemes { get; set; }
        public DefaultableBoolean UseAppStyling { get; set; }
        public string SettingsKey { get; set; }

        public UltraTreeNode ActiveNode
        {
            get { return _view.SelectedNode == null ? null : (UltraTreeNode)_view.SelectedNode.Tag; }
            set { _view.SelectedNode = value == null ? null : value.Node; }
        }

        public SelectedNodesCollection SelectedNodes
        {
            get { var c = new SelectedNodesCollection(); if (ActiveNode != null) c.Add(ActiveNode); return c; }
        }

        public event AfterNodeSelectEventHandler AfterSelect;
        public event BeforeNodeSelectEventHandler BeforeSelect;
        protected virtual void OnAfterSelect(SelectEventArgs e) { AfterSelect?.Invoke(this, e); }
        protected virtual void OnBeforeSelect(BeforeSelectEventArgs e) { BeforeSelect?.Invoke(this, e); }

        public UltraTreeNode GetNodeFromPoint(Point point)
        {
            TreeNode n = _view.GetNodeAt(point);
            return n == null ? null : (UltraTreeNode)n.Tag;
        }

        public void BeginUpdate() { _view.BeginUpdate(); }
        public void EndUpdate() { _view.EndUpdate(); }
        public void BeginInit() { }
        public void EndInit() { }
        public void ExpandAll() { _view.ExpandAll(); }
        public void CollapseAll() { _view.CollapseAll(); }
    }
}

namespace Infragistics.Win.SuperToolTip
{
}

namespace Infragistics.Win.UltraWinToolTip
{
}

namespace Infragistics.Win.Gauge
{
}

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabCloseButtonLocation { None, Tab, HeaderArea, Right }
    public enum TabOrientation { Default, TopLeft, VerticalLeftFacingRight }
    public enum TabStyle { Default, VisualStudio2005SolutionExplorer, Office2007Ribbon }
}

namespace Infragistics
{
}
