/*
 * Provides the editor for a translation document: a tree of resource collections and groups built
 * from the source XML, a culture grid beneath it, and a resource grid on the right. Picking a
 * group node or a culture reloads the resource grid, and activating a row fills the hint label
 * with that entry's help text and variables. Culture rows are object arrays of name, code and
 * culture node, and resource rows are name, source text and data node. The Text column is
 * redirected through the mapper's GetValue/SetValue events to the active culture's XML. The
 * culture node for those events is cached in _translationNode, which is refreshed whenever the
 * culture selection changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using Elrora.Shared;
using Elrora.Prompto;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using System.Xml;

namespace ZaltaVex.AppDom.v5
{
	public class TranslateProjectEditorControl : BaseEditorControl
	{
    public TranslateProjectEditorControl(TranslationEditor editor) : base(editor)
    {
      InitializeComponent();
    }

    #region Component Designer generated code

    //Required by the Component Designer
    private void InitializeComponent()
    {
      UltraGridBand Band1 = new UltraGridBand("_keysCollection", -1);
      UltraGridColumn UltraGridColumn1 = new UltraGridColumn("Name");
      UltraGridColumn UltraGridColumn2 = new UltraGridColumn("Code");
      Infragistics.Win.Appearance Appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance Appearance3 = new Infragistics.Win.Appearance();
      CollectionMapper.MappedProperty MappedProperty1 = new CollectionMapper.MappedProperty();
      CollectionMapper.MappedProperty MappedProperty2 = new CollectionMapper.MappedProperty();
      UltraGridBand _Grid2_Ultragridbands = new UltraGridBand("_keysCollection", -1);
      UltraGridColumn _Grid2_Column_0 = new UltraGridColumn("Name");
      UltraGridColumn _Grid2_Column_1 = new UltraGridColumn("Text");
      CollectionMapper.MappedProperty _resourcesCollectionProperty1 = new CollectionMapper.MappedProperty();
      CollectionMapper.MappedProperty _resourcesCollectionProperty2 = new CollectionMapper.MappedProperty();

      _splitter = new OfficeCollapsibleSplitter();
      _sidePanel = new System.Windows.Forms.Panel();
      _resourcesTree = new Infragistics.Win.UltraWinTree.UltraTree();
      _cultureSplitter = new ZaltaVex.AppDom.v5.OfficeCollapsibleSplitter();
      _culturesPanel = new System.Windows.Forms.Panel();
      _cultureList = new ZaltaVex.AppDom.v5.Grid();
      _culturesCollection = new Elrora.Shared.CollectionMapper();
      _culturesHeaderPanel = new ZaltaVex.AppDom.v5.NavHeaderPanel();
      _resourcesHeaderPanel = new ZaltaVex.AppDom.v5.NavHeaderPanel();
      _resourceListPanel = new System.Windows.Forms.Panel();
      _hintSplitter = new ZaltaVex.AppDom.v5.OfficeCollapsibleSplitter();
      _hint = new System.Windows.Forms.Label();
      _resourceList = new ZaltaVex.AppDom.v5.Grid();
      _resourcesCollection = new Elrora.Shared.CollectionMapper();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
      this._sidePanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._resourcesTree)).BeginInit();
      this._culturesPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._cultureList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._culturesCollection)).BeginInit();
      this._resourceListPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._resourceList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._resourcesCollection)).BeginInit();
      this.SuspendLayout();
      // 
      // _splitter
      // 
      this._splitter.ControlToHide = this._sidePanel;
      this._splitter.Location = new System.Drawing.Point(258, 16);
      this._splitter.Name = "_splitter";
      this._splitter.Size = new System.Drawing.Size(8, 654);
      this._splitter.TabIndex = 0;
      this._splitter.TabStop = false;
      // 
      // _sidePanel
      // 
      this._sidePanel.BackColor = System.Drawing.Color.Transparent;
      this._sidePanel.Controls.Add(this._resourcesTree);
      this._sidePanel.Controls.Add(this._cultureSplitter);
      this._sidePanel.Controls.Add(this._culturesPanel);
      this._sidePanel.Controls.Add(this._resourcesHeaderPanel);
      this._sidePanel.Dock = System.Windows.Forms.DockStyle.Left;
      this._sidePanel.Location = new System.Drawing.Point(8, 16);
      this._sidePanel.Name = "_sidePanel";
      this._sidePanel.Size = new System.Drawing.Size(250, 654);
      this._sidePanel.TabIndex = 3;
      // 
      // _resourcesTree
      // 
      this._resourcesTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this._resourcesTree.Location = new System.Drawing.Point(0, 32);
      this._resourcesTree.Name = "_resourcesTree";
      this._resourcesTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
      this._resourcesTree.Size = new System.Drawing.Size(250, 433);
      this._resourcesTree.TabIndex = 0;
      this._resourcesTree.AfterSelect += new AfterNodeSelectEventHandler(this._resourcesTree_AfterSelect);
      // 
      // _cultureSplitter
      // 
      this._cultureSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._cultureSplitter.Location = new System.Drawing.Point(0, 465);
      this._cultureSplitter.Name = "_cultureSplitter";
      this._cultureSplitter.Size = new System.Drawing.Size(250, 8);
      this._cultureSplitter.TabIndex = 1;
      this._cultureSplitter.TabStop = false;
      // 
      // _culturesPanel
      // 
      this._culturesPanel.Controls.Add(this._cultureList);
      this._culturesPanel.Controls.Add(this._culturesHeaderPanel);
      this._culturesPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._culturesPanel.Location = new System.Drawing.Point(0, 473);
      this._culturesPanel.Name = "_culturesPanel";
      this._culturesPanel.Size = new System.Drawing.Size(250, 181);
      this._culturesPanel.TabIndex = 7;
      // 
      // _cultureList
      // 
      this._cultureList.DataSource = this._culturesCollection;
      Band1.Columns.AddRange(new object[] {
            UltraGridColumn1,
            UltraGridColumn2});
      UltraGridColumn1.Header.VisiblePosition = 0;
      UltraGridColumn1.Width = 144;
      UltraGridColumn2.Header.VisiblePosition = 1;
      this._cultureList.DisplayLayout.BandsSerializer.Add(Band1);
      this._cultureList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      Appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(245)))), ((int)(((byte)(209)))));
      this._cultureList.DisplayLayout.Override.SelectedCellAppearance = Appearance2;
      Appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(238)))), ((int)(((byte)(179)))));
      Appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(245)))), ((int)(((byte)(209)))));
      Appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      Appearance3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(216)))), ((int)(((byte)(107)))));
      this._cultureList.DisplayLayout.Override.SelectedRowAppearance = Appearance3;
      this._cultureList.Dock = System.Windows.Forms.DockStyle.Fill;
      this._cultureList.Font = new System.Drawing.Font("Segoe UI", 9F);
      this._cultureList.ListMode = true;
      this._cultureList.Location = new System.Drawing.Point(0, 24);
      this._cultureList.Name = "_cultureList";
      this._cultureList.SelectedObject = null;
      this._cultureList.Size = new System.Drawing.Size(250, 157);
      this._cultureList.TabIndex = 7;
      this._cultureList.InitializeLayout += new InitializeLayoutEventHandler(this._cultureList_InitializeLayout);
      this._cultureList.ClickCellButton += new CellEventHandler(this._cultureList_ClickCellButton);
      this._cultureList.AfterSelectChange += new AfterSelectChangeEventHandler(this._cultureList_AfterSelectChange);
      // 
      // _culturesCollection
      // 
      this._culturesCollection.AllowEdit = false;
      this._culturesCollection.AllowNew = false;
      this._culturesCollection.AllowRemove = false;
      this._culturesCollection.Name = "_keysCollection";
      MappedProperty1.IsReadOnly = true;
      MappedProperty1.Name = "Name";
      MappedProperty1.VirtualType = "System.String";
      MappedProperty2.Name = "Code";
      MappedProperty2.VirtualType = "System.String";
      this._culturesCollection.Properties.Add(MappedProperty1);
      this._culturesCollection.Properties.Add(MappedProperty2);
      this._culturesCollection.WrapperType = typeof(Elrora.Shared.GenericDataChangeWrapper);
      // 
      // _culturesHeaderPanel
      // 
      this._culturesHeaderPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this._culturesHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this._culturesHeaderPanel.Header = "Cultures";
      this._culturesHeaderPanel.Location = new System.Drawing.Point(0, 0);
      this._culturesHeaderPanel.Name = "_culturesHeaderPanel";
      this._culturesHeaderPanel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
      this._culturesHeaderPanel.Size = new System.Drawing.Size(250, 24);
      this._culturesHeaderPanel.TabIndex = 6;
      // 
      // _resourcesHeaderPanel
      // 
      this._resourcesHeaderPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this._resourcesHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this._resourcesHeaderPanel.Header = "Resources";
      this._resourcesHeaderPanel.Location = new System.Drawing.Point(0, 0);
      this._resourcesHeaderPanel.Name = "_resourcesHeaderPanel";
      this._resourcesHeaderPanel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
      this._resourcesHeaderPanel.Size = new System.Drawing.Size(250, 32);
      this._resourcesHeaderPanel.TabIndex = 6;
      // 
      // _resourceListPanel
      // 
      this._resourceListPanel.BackColor = System.Drawing.Color.Transparent;
      this._resourceListPanel.Controls.Add(this._hintSplitter);
      this._resourceListPanel.Controls.Add(this._resourceList);
      this._resourceListPanel.Controls.Add(this._hint);
      this._resourceListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._resourceListPanel.Location = new System.Drawing.Point(266, 16);
      this._resourceListPanel.Name = "_resourceListPanel";
      this._resourceListPanel.Size = new System.Drawing.Size(836, 654);
      this._resourceListPanel.TabIndex = 4;
      // 
      // _hintSplitter
      // 
      this._hintSplitter.ControlToHide = this._hint;
      this._hintSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._hintSplitter.Location = new System.Drawing.Point(0, 574);
      this._hintSplitter.Name = "_hintSplitter";
      this._hintSplitter.Size = new System.Drawing.Size(836, 8);
      this._hintSplitter.TabIndex = 3;
      this._hintSplitter.TabStop = false;
      // 
      // _hint
      // 
      this._hint.BackColor = System.Drawing.SystemColors.Info;
      this._hint.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._hint.ForeColor = System.Drawing.SystemColors.InfoText;
      this._hint.Location = new System.Drawing.Point(0, 582);
      this._hint.Name = "_hint";
      this._hint.Size = new System.Drawing.Size(836, 72);
      this._hint.TabIndex = 2;
      // 
      // _resourceList
      // 
      this._resourceList.DataSource = this._resourcesCollection;
      _Grid2_Ultragridbands.Columns.AddRange(new object[] {
            _Grid2_Column_0,
            _Grid2_Column_1});
      _Grid2_Column_0.Header.VisiblePosition = 0;
      _Grid2_Column_1.Header.VisiblePosition = 1;
      _Grid2_Column_1.Width = 279;
      this._resourceList.DisplayLayout.BandsSerializer.Add(_Grid2_Ultragridbands);
      this._resourceList.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
      this._resourceList.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
      this._resourceList.Dock = System.Windows.Forms.DockStyle.Fill;
      this._resourceList.Font = new System.Drawing.Font("Segoe UI", 9F);
      this._resourceList.Location = new System.Drawing.Point(0, 0);
      this._resourceList.Name = "_resourceList";
      this._resourceList.SelectedObject = null;
      this._resourceList.Size = new System.Drawing.Size(836, 582);
      this._resourceList.TabIndex = 1;
      this._resourceList.InitializeLayout += new InitializeLayoutEventHandler(this._resourceList_InitializeLayout);
      this._resourceList.AfterRowActivate += new System.EventHandler(this._resourceList_AfterRowActivate);
      // 
      // _resourcesCollection
      // 
      this._resourcesCollection.AllowNew = false;
      this._resourcesCollection.AllowRemove = false;
      this._resourcesCollection.Name = "_keysCollection";
      _resourcesCollectionProperty1.IsReadOnly = true;
      _resourcesCollectionProperty1.Name = "Name";
      _resourcesCollectionProperty1.VirtualType = "System.String";
      _resourcesCollectionProperty2.Name = "Text";
      _resourcesCollectionProperty2.VirtualType = "System.String";
      this._resourcesCollection.Properties.Add(_resourcesCollectionProperty1);
      this._resourcesCollection.Properties.Add(_resourcesCollectionProperty2);
      this._resourcesCollection.WrapperType = typeof(Elrora.Shared.GenericDataChangeWrapper);
      this._resourcesCollection.GetValue += new CollectionMapperEventHandler(this._resourcesCollection_GetValue);
      this._resourcesCollection.SetValue += new CollectionMapperEventHandler(this._resourcesCollection_SetValue);
      // 
      // TranslateProjectEditorControl
      // 
      this.Controls.Add(this._resourceListPanel);
      this.Controls.Add(this._splitter);
      this.Controls.Add(this._sidePanel);
      this.Name = "TranslateProjectEditorControl";
      this.Size = new System.Drawing.Size(1110, 682);
      this.Controls.SetChildIndex(this._sidePanel, 0);
      this.Controls.SetChildIndex(this._splitter, 0);
      this.Controls.SetChildIndex(this._resourceListPanel, 0);
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
      this._sidePanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._resourcesTree)).EndInit();
      this._culturesPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._cultureList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._culturesCollection)).EndInit();
      this._resourceListPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._resourceList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._resourcesCollection)).EndInit();
      this.ResumeLayout(false);

    }

    private OfficeCollapsibleSplitter _splitter;
    private UltraTree _resourcesTree;
    private System.Windows.Forms.Panel _sidePanel;
    private OfficeCollapsibleSplitter _cultureSplitter;
    private CollectionMapper _resourcesCollection;
    private CollectionMapper _culturesCollection;
    private NavHeaderPanel _resourcesHeaderPanel;
    private System.Windows.Forms.Panel _culturesPanel;
    private Grid _cultureList;
    private NavHeaderPanel _culturesHeaderPanel;
    private System.Windows.Forms.Panel _resourceListPanel;
    private System.Windows.Forms.Label _hint;
    private OfficeCollapsibleSplitter _hintSplitter;
    private Grid _resourceList;



    #endregion

    #region Public Properties

    /// <summary>
    /// Each culture item is an object array whose third element is the culture XmlNode. The getter
    /// returns that node for the selected row. The setter finds the item by reference equality and
    /// selects the matching row, or clears the selection if no item matches.
    /// </summary>
    public XmlNode SelectedCulture
    {
      get
      {
        if (_cultureList.SelectedRow == null) return null;
        return (((CollectionMapper)_culturesCollection).GetRealObject(_cultureList.SelectedRow.ListObject) as object[])[2] as XmlNode;
      }
      set
      {
        // i counts collection items and is used as a grid row index, which relies on the rows
        // being in the same order as the collection.
        int i = 0;

        foreach (object o in _culturesCollection)
        {
          var wrapper = ((CollectionMapper)_culturesCollection).GetRealObject(o) as object[];
          if (wrapper[2] == value)
          {
            _cultureList.SelectedRow = _cultureList.Rows[i];
            return;
          }
          i++;
        }
        _cultureList.SelectedRow = null;
      }
    }

    public TranslationDocument TranslationDocument
    {
      get { return Document as TranslationDocument; }
    }

    XmlNode _translationNode;

    /// <summary>
    /// Lazily looks up the culture node by the active row's Code cell (Cells[1]) and caches it. It
    /// stays null while no culture row is active.
    /// </summary>
    protected XmlNode TranslationNode
    {
      get
      {
        if (_translationNode == null && _cultureList.ActiveRow != null)
          _translationNode = this.TranslationDocument.GetCulture(_cultureList.ActiveRow.Cells[1].Value as string);
        return _translationNode;
      }
    }

    #endregion

    #region Base Methods

    /// <summary>
    /// Culture and resource lists are rebuilt on every load, but the tree is built only while it is
    /// still empty.
    /// </summary>
    public override bool LoadFromDocument()
    {
      var culture = this.SelectedCulture;
      this.ReloadCultures(true);

      if (_resourcesTree.Nodes.Count == 0)
        ReloadTree();

      this.ReloadList();

      return base.LoadFromDocument();
    }

    /// <summary>
    /// Clears the grid first, so a document with no cultures ends up with an empty list. Items are
    /// stored as { name, code, node }, and index 2 is what SelectedCulture and the list lookups
    /// read.
    /// </summary>
    protected void ReloadCultures(bool prompt)
    {
      _culturesCollection.Clear();

      var nodes = this.TranslationDocument.GetCultures();
      
      if (nodes == null) return;
      _culturesCollection.BeginUpdate();
      foreach (var node in nodes)
      {
        _culturesCollection.Add(new object[] { node.Attributes["name"].Value, node.Attributes["code"].Value, node });
      }
      _culturesCollection.EndUpdate();

    }
    
    /// <summary>
    /// If there is no source node, the method returns before clearing, so an existing tree is kept.
    /// </summary>
    protected void ReloadTree()
    {
      if (this.TranslationDocument.SourceNode == null)
      {
        return;
      }

      _resourcesTree.Nodes.Clear();

			foreach (XmlNode node in this.TranslationDocument.SourceNode.SelectNodes("root/collection"))
			{
        var collectionNode = new UltraTreeNode(node.Attributes["id"].Value, node.Attributes["name"].Value);
        collectionNode.Override.NodeAppearance.Image = Icons.GetIconAt(CommonIconIndex.FolderClosed);
        collectionNode.Override.ExpandedNodeAppearance.Image = Icons.GetIconAt(CommonIconIndex.FolderOpen);

				_resourcesTree.Nodes.Add(collectionNode);

        foreach (XmlNode groupNode in node.SelectNodes("group"))
				{
          // A group key joins the collection key and the group id, for example "c1" + "g2" gives
          // "c1g2", so the same group id can appear under different collections. Tag holds the
          // group node, and ReloadList uses a non-null Tag to tell groups from collections.
          var groupSubNode = new UltraTreeNode(collectionNode.Key + groupNode.Attributes["id"].Value, groupNode.Attributes["name"].Value);
          groupSubNode.Tag = groupNode;

					// The class attribute only picks the icon, and any other class leaves the node
					// without one. Each group must carry a class attribute.
					switch (groupNode.Attributes["class"].Value)
					{
            case "UI":
              groupSubNode.Override.NodeAppearance.Image = Icons.GetIconAt(CommonIconIndex.Folder);
							break;
            case "Errors":
              groupSubNode.Override.NodeAppearance.Image = Icons.GetIconAt(CommonIconIndex.Error);
							break;
            case "Messages":
              groupSubNode.Override.NodeAppearance.Image = Icons.GetIconAt(CommonIconIndex.ChatBubble);
              break;
            default:
              break;
					}
					collectionNode.Nodes.Add(groupSubNode);
				}
				
			}
    }

    /// <summary>
    /// The grid is cleared before the checks, so it shows nothing unless exactly one group node is
    /// selected and a culture row is active.
    /// </summary>
    public void ReloadList()
    {
      _resourcesCollection.Clear();
      if (_resourcesTree.SelectedNodes.Count != 1 || _resourcesTree.SelectedNodes[0].Tag == null)
        return;

      if (_cultureList.ActiveRow == null)
        return;


			var curGroup = _resourcesTree.SelectedNodes[0].Tag as XmlNode;
			// Selects the source data elements whose group attribute equals the group id. Each row
			// gets { name, source value text, node }, and the Text column is then served from the
			// culture by GetValue.
			var xPath = string.Format("root/data[@group='{0}']", curGroup.Attributes["id"].Value);
      var list = this.TranslationDocument.SourceNode.SelectNodes(xPath);
      if (list != null)
      {

        foreach (XmlNode node in list)
        {
          _resourcesCollection.Add(new object[] { node.Attributes["name"].Value, node.SelectSingleNode("value").InnerText, node });
        }
      }
    }

    #endregion


    public override bool ShowContextHelp()
    {
      DomApplication.ShowHelp("garrovel-help://DLXS/5/html/Manager/Reference/UI/Translation%20Editor.html", this.Document);
      return true;
    }


    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      // Showing the editor for a document with no cultures creates one, so the culture grid is not
      // empty on first use.
      if (this.Visible && this.TranslationDocument.GetCultures() == null)
          this.TranslationDocument.NewCulture();
    }

    #region Event Handlers
    private void _resourcesTree_AfterSelect(object sender, SelectEventArgs e)
    {
      ReloadList();
    }

		private void _cultureList_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
      // Refreshes the cached culture node before reloading the list, so that the Text cells are
      // read from the newly chosen culture.
      if (_cultureList.ActiveRow == null)
        _translationNode = null;
      else
        _translationNode = this.TranslationDocument.GetCulture(_cultureList.ActiveRow.Cells[1].Value as string);

			ReloadList();
		}

		/// <summary>
		/// Builds the hint from the trimmed help text and then one line per variable in "id - name"
		/// form, for example id "1" and name "Count" give "1 - Count". With no active row, text
		/// stays null and the label is cleared.
		/// </summary>
		private void _resourceList_AfterRowActivate(object sender, EventArgs e)
		{
      string text = null;
      if (_resourceList.ActiveRow != null)
      {
        var ele = (((CollectionMapper)_resourcesCollection).GetRealObject(_resourceList.ActiveRow.ListObject) as object[])[2] as XmlNode;
        if (ele != null)
        {
          var sb = new StringBuilder();
          
          var helpNode = ele.SelectSingleNode("help");
          if (helpNode != null)
          {
            sb.AppendLine(helpNode.InnerText.Trim());
          }

          var varNodes = ele.SelectNodes("variable");
          if (varNodes != null)
          {
            // A blank line separates the help text from the variables only when help text was
            // written.
            if (sb.Length > 0) sb.AppendLine("");
            foreach (XmlNode node in varNodes)
            {
              sb.Append(node.Attributes["id"].Value);
              sb.Append(" - ");
              sb.AppendLine(node.Attributes["name"].Value);
            }
          }
          text = sb.ToString();
        }
      }
      _hint.Text = text;
      
		}

    private void _cultureList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
    {
      // Adds the delete button column whose clicks reach _cultureList_ClickCellButton.
      Toolbox.AddDeleteColumn(e.Layout, true);
      e.Layout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      e.Layout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
    }


    private void _resourceList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
    {
      e.Layout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
      e.Layout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
      e.Layout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
      e.Layout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
      

      // The Name column is disabled and bold, so only the Text column can be edited.
      e.Layout.Bands[0].Columns[0].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
      e.Layout.Bands[0].Columns[0].CellAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
    }

    private void _resourcesCollection_GetValue(object sender, CollectionMapperEventArgs e)
    {
      switch (e.Property)
      {
        case "Text":
          var node = TranslationNode.SelectSingleNode(string.Format("root/data[@name='{0}']/value", ((object[])(e.Instance))[0]));
          if (node != null)
          {
            e.Value = node.InnerText;
            e.Handled = true;
          }
          break;
        default:
          break;
      }
    }

		/// <summary>
		/// An edited Text either overwrites the existing culture value or appends a new data
		/// element named after the row with a value child under the culture's root element. Both
		/// paths mark the document dirty. The culture node must contain a root element for the
		/// append path.
		/// </summary>
		private void _resourcesCollection_SetValue(object sender, CollectionMapperEventArgs e)
    {
      var instance = e.Instance as object[];

			switch (e.Property)
			{
				case "Text":
          var root = TranslationNode.SelectSingleNode("root");
          var node = TranslationNode.SelectSingleNode(string.Format("root/data[@name='{0}']/value", instance[0]));
          if (node == null)
          {
            var dataNode = TranslationNode.OwnerDocument.CreateElement("data");
            var attr = TranslationNode.OwnerDocument.CreateAttribute("name");
            attr.Value = instance[0] as string;
            dataNode.Attributes.Append(attr);
            node = TranslationNode.OwnerDocument.CreateElement("value");
            node.InnerText = e.Value as string;
            dataNode.AppendChild(node);
            root.AppendChild(dataNode);
            
          }
          else
          {
            node.InnerText = e.Value as string;
          }
          this.Document.IsDirty = true;
					break;
				default:
					break;
			}
		}

    private void _cultureList_ClickCellButton(object sender, CellEventArgs e)
    {
      // The culture is removed by its Code cell (Cells[1]) only after the user confirms.
      if (Confirm("M_DeleteCulture", "Are you sure you want to remove the selected cultre and all translated text?"))
        this.TranslationDocument.RemoveCulture(e.Cell.Row.Cells[1].Value as string);
    }
		
		#endregion



	}
}
