/*
 * Provides the editor control for a license file: a grid of the file's licenses on top, and below
 * it tabs for one selected license's general settings and its tree of limits, with a help browser
 * at the side. The grid is bound through a collection mapper to the file's license list, while the
 * limit tree is rebuilt by hand from the selected license. Edits go into the document model first,
 * and LicenseFile_Changed then updates the grid rows and tree nodes, so the model stays the single
 * source. Selection passes through the document editor's SelectedLicense, which SetActiveLicense
 * and Editor_Changed keep in step. App-wide command handlers are attached in the constructor and
 * detached in Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.v5.Controls;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class AdvancedLicenseEditorControl : BaseEditorControl
	{
		private System.ComponentModel.IContainer components;
		private Panel                    _licenseShadowPanel;
		private Grid                     _licenseList;
		/// <summary>
		/// Binds LicenseFile.Licenses to the grid through the mapped properties set up in
		/// InitializeComponent, and maps grid rows back to real SecureLicense objects through
		/// GetRealObject.
		/// </summary>
		private CollectionMapper         _licenseCollection;
		private ImageList                _images;
		private Panel                    _limitHelpHost;
		private SmallIe                  _limitHelp;
		private OpaquePanel              _limitEditorHost;
		private HighlightPanel           _limitsGroup;
		private CheckBox                 _hideAdvanced;
		private OpaquePanel              _limitsGradient;
		private UltraTabControl          _newTabs;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabPageControl      _limitsTabPage;
		private OfficeCollapsibleSplitter _limitHelpSplitter;
		private OfficeCollapsibleSplitter _listSplitter;
		private OfficeCollapsibleSplitter _limitsSplitter;
		private UltraTabPageControl      _generalTabPage;
		private LicenseSettingsHostControl _generalSettings;
		private OfficeTree               _limitList;
		private RoundedPanel             _limitsHost;
		/// <summary>
		/// Set when LoadFromDocument runs while the control is hidden, so OnVisibleChanged can run
		/// the real load once it is shown.
		/// </summary>
		private bool                     _delayLoad;
		/// <summary>
		/// Created on first need and used for every limit type that has no LimitEditorAttribute.
		/// </summary>
		private LimitEditor              _defaultEditor;
		/// <summary>
		/// Reference help topic of the limit editor in use. ShowContextHelp opens it when the
		/// limits tab has focus, and falls back to a general topic when it is null.
		/// </summary>
		private string                   _referenceTopic;
		/// <summary>
		/// Cache of limit editors keyed by limit Type. It holds only editors whose CanShareEditor
		/// is true, so one instance serves every limit of that type.
		/// </summary>
		private Hashtable                _limitEditors = new Hashtable();
		private NoticePanel              _sleNotice;

		public AdvancedLicenseEditorControl(DocumentEditor editor)
			: base(editor)
		{
			InitializeComponent();

			// The shared context menus are looked up by name in the application's command table
			// and bound to the grid and the tree.
			CommandMenu contextMenu = DomApplication.Commands["LicensePackContext"] as CommandMenu;
			contextMenu.AttachContextMenu(_licenseList);

			contextMenu = DomApplication.Commands["LicenseLimitsContext"] as CommandMenu;
			contextMenu.AttachContextMenu(_limitList);
			// Before the limits menu opens, its commands are enabled or disabled to match the
			// current tree selection and the clipboard.
			contextMenu.BeforeShow += BeforeLimitsContextShown;

			// Every add-limit command in the menu and in the gallery routes to AddLimitClick.
			// LimitsChanged runs this again, so commands that appear later are also wired.
			AttachLimitHandlers();
			LicenseComponent.Instance.LimitsChanged += LicenseComponents_LimitsChanged;

			DomApplication.Commands["LicenseLimitsCustomLimit"].Click += AddNewCustomLimitClick;
			DomApplication.Commands["LicenseRemoveLimit"].Click += RemoveLimitClick;
			DomApplication.Commands["LicenseLimitMoveLeft"].Click  += MoveLimitLeft;
			DomApplication.Commands["LicenseLimitMoveRight"].Click += MoveLimitRight;
			DomApplication.Commands["LicenseLimitCut"].Click       += CutLimit;
			DomApplication.Commands["LicenseLimitCopy"].Click      += CopyLimit;
			DomApplication.Commands["LicenseLimitPaste"].Click     += PasteLimit;

			Toolbox.ApplyDefaultSettings(_limitList);

			_limitHelp.HandleCreated += _limitHelp_HandleCreated;

			// The whole control is disabled when the edition check for the advanced editor fails.
			Enabled = LicenseComponent.ConfirmEdition("advancededitor", "use the Advanced License Editor");

			_newTabs.Font = GetFont(SizeableFontSize.Large, false, true);
			_generalTabPage.Font = this.Font;
			_limitsTabPage.Font = this.Font;

			// The saved hide-advanced choice is restored before any limit editor is shown, because
			// RefreshLimitEditor copies the checkbox value to each editor.
			_hideAdvanced.Checked = Settings.LicensingEldeVan.State.HideAdvancedProperties;

			// The general settings host is built here rather than in InitializeComponent. It is
			// docked into the General tab and updates the help pane on entry, on a change of
			// selected editor, and whenever a child control added later receives focus.
			_generalSettings = new LicenseSettingsHostControl(this) { Dock=DockStyle.Fill };
			_generalTabPage.Controls.Add(_generalSettings);
			_generalSettings.Enter += (o, e) => UpdateContextHelp();
			_generalSettings.SelectedEditorChanged += (o, e) => UpdateContextHelp();
			_generalSettings.ControlAdded += (o, e) => e.Control.Enter += (co, ce) => UpdateContextHelp();

			_limitHelp.TabStop = false;
			// The tip notice is shown only while the setting that asks the user to pick an editor
			// type is still on.
			_sleNotice.Visible = Settings.LicensingEldeVan.PickEditorType;
		}

		/// <summary>
		/// Once the help browser has a native handle, the handle is registered with
		/// ErrorTips.SkipHandles. The IsHandleCreated check avoids forcing a handle when the event
		/// arrives without one.
		/// </summary>
		private void _limitHelp_HandleCreated(object sender, EventArgs e)
		{
			if (_limitHelp.IsHandleCreated)
				ErrorTips.SkipHandles.Add(_limitHelp.Handle);
		}

		private void LicenseComponents_LimitsChanged(object sender, EventArgs e)
		{
			AttachLimitHandlers();
		}

		/// <summary>
		/// Subscribes AddLimitClick to every command currently in the add-limit menu and the limits
		/// gallery. DetachLimitHandlers mirrors it and must be given the same two command lists.
		/// </summary>
		private void AttachLimitHandlers()
		{
			CommandMenu limitList = DomApplication.Commands["LicenseAddLimit"] as CommandMenu;
			foreach (Command limitCommand in limitList.Commands)
				limitCommand.Click += AddLimitClick;

			var limitGallery = DomApplication.Commands["LimitsGallery"] as CommandGallery;
			foreach (Command limitCommand in limitGallery.Commands)
				limitCommand.Click += AddLimitClick;
		}

		private void DetachLimitHandlers()
		{
			CommandMenu limitList = DomApplication.Commands["LicenseAddLimit"] as CommandMenu;
			foreach (Command limitCommand in limitList.Commands)
				limitCommand.Click -= AddLimitClick;

			var limitGallery = DomApplication.Commands["LimitsGallery"] as CommandGallery;
			foreach (Command limitCommand in limitGallery.Commands)
				limitCommand.Click -= AddLimitClick;
		}

		/// <summary>
		/// Null when the document's live data is not a LicenseFile.
		/// </summary>
		public LicenseFile LicenseFile
		{
			get { return Document.LiveData as LicenseFile; }
		}

		public LicenseDocument LicenseDocument
		{
			get { return Document as LicenseDocument; }
		}

		/// <summary>
		/// Reads the selection from the owning LicenseDocumentEditor, so the cast fails if the
		/// control is hosted by any other editor type.
		/// </summary>
		public ZaltaVex.Licensing.v5.SecureLicense ActiveLicense
		{
			get { return ((LicenseDocumentEditor)Editor).SelectedLicense; }
		}

		/// <summary>
		/// Tab colours are taken from the Office 2010 colour table each time the base class
		/// refreshes its colours.
		/// </summary>
		protected override void UpdateColors()
		{
			base.UpdateColors();

			_newTabs.Appearance.BackColor = Office2010ColorTable.Colors.ToolbarCornerShadowLight;
			_newTabs.Appearance.ForeColor = Office2010ColorTable.Colors.ToolbarUnderline;
			_newTabs.ActiveTabAppearance.ForeColor = Office2010ColorTable.Colors.SelectedTabForeColor;
			_newTabs.Appearance.BorderColor = Office2010ColorTable.Colors.ToolbarUnderline;
		}

		#region Event Handling

		/// <summary>
		/// Listens to the license file for model changes and to the editor for SelectedLicense
		/// changes. If LicenseFile is null, only the editor handler is attached.
		/// </summary>
		public override void AttachChangeHandlers()
		{
			base.AttachChangeHandlers();
			if (LicenseFile != null)
				LicenseFile.Changed += LicenseFile_Changed;
			Editor.Changed += Editor_Changed;
		}

		/// <summary>
		/// Mirrors the editor's SelectedLicense into the grid: it selects and activates the
		/// matching row, or clears the grid selection when no row matches. It then rebuilds the
		/// lower pane through SetActiveLicense.
		/// </summary>
		private void Editor_Changed(object sender, PropertyChangeEventArgs e)
		{
			if (e.Property == "SelectedLicense")
			{
				LicenseDocumentEditor editor = Editor as LicenseDocumentEditor;
				var row = editor.SelectedLicense == null ? null : GetRow(editor.SelectedLicense);
				if (row != null)
				{
					row.Selected = true;
					_licenseList.ActiveRow = row;
				}
				else
				{
					_licenseList.Selected.Rows.Clear();
					_licenseList.ActiveRow = null;
				}

				SetActiveLicense(editor.SelectedLicense);
			}
		}

		#endregion

		/// <summary>
		/// While the control is hidden, it returns success at once and leaves _delayLoad set for
		/// OnVisibleChanged. A failure while mapping the licenses is shown to the user and closes
		/// the editor. EndUpdate still runs in finally either way.
		/// </summary>
		public override bool LoadFromDocument()
		{
			if (!this.Visible)
			{
				_delayLoad = true;
				return true;
			}
			else
				_delayLoad = false;

			Editor.BeginUpdate();

			try
			{
				_licenseCollection.MapCollection(LicenseFile.Licenses);

				var editor = Editor as AdvancedLicenseDocumentEditor;
				SetActiveLicense(editor.SelectedLicense);
			}
			catch (Exception ex)
			{
				MessageBoxEx.ShowException(this, ex);
				Editor.Close();
			}
			finally
			{
				Editor.EndUpdate();
			}

			return base.LoadFromDocument();
		}

		/// <summary>
		/// Switches the general settings to throwing validation for the duration of the base check,
		/// so the first invalid value becomes a shown message and a false result. The finally block
		/// always puts logging-only validation back.
		/// </summary>
		public override bool CheckValues()
		{
			try
			{
				_generalSettings.ValidateMode = ValidateMode.Throw;
				return base.CheckValues();
			}
			catch (Exception ex)
			{
				MessageBoxEx.ShowException(this, ex);
				return false;
			}
			finally
			{
				_generalSettings.ValidateMode = ValidateMode.LogError;
			}
		}

		/// <summary>
		/// Finds the grid row that the collection mapper shows for the given license.
		/// </summary>
		protected UltraGridRow GetRow(ZaltaVex.Licensing.v5.SecureLicense license)
		{
			return _licenseList.GetRow(license, _licenseCollection);
		}

		#region Limit Methods

		/// <summary>
		/// Uses two phases. When the limit is not yet in the collection, it is only added to the
		/// model and the method returns; the tree node is built on a later call once the collection
		/// holds it, such as the one LicenseFile_Changed makes for a Limits add. On that later
		/// call, nothing happens if a node is already tagged with the limit or if the collection
		/// belongs to a license other than the active one.
		/// </summary>
		public void AddLimit(LimitCollection limits, Limit limit, bool select)
		{
			if (!limits.Contains(limit))
			{
				limits.Add(limit);
				return;
			}

			var node = FindTaggedNode(_limitList.Nodes, limit);
			if( node != null )
				return;

			if (limits.License != ActiveLicense)
				return;

			var parentNode = FindTaggedNode(_limitList.Nodes, limits.Owner);
			UltraTreeNode limitNode;
			// The node goes at the limit's index in its collection, so tree order matches
			// collection order; MoveLimitLeft relies on this. For example, an index of 2 with
			// three sibling nodes inserts at 2, while an index of 3 or more appends.
			int nodeIndex = limits.IndexOf(limit);
			TreeNodesCollection nodes;
			if (parentNode == null) nodes = _limitList.Nodes;
			else nodes = parentNode.Nodes;

			if (nodeIndex >= nodes.Count)
				limitNode = nodes.Add();
			else
				limitNode = nodes.Insert(nodeIndex);

			var attr = Attribute.GetCustomAttribute(limit.GetType(), typeof(LimitEditorAttribute), true) as LimitEditorAttribute;
			// The tree icon comes from the limit type's LimitEditorAttribute, searching base types
			// too. A generic plugin icon is used when there is no attribute or it has no 16-pixel
			// icon.
			limitNode.LeftImages.Add(((object)attr == null) || (attr.Icon16 == null) ? Icons.GetIconAt(CommonIconIndex.PluginElement) : attr.Icon16);

			limitNode.Text = limit.NameAndShortSummary();
			limitNode.Tag = limit;
			limitNode.Expanded = true;

			// Child limits are added recursively without selection and inside an editor update.
			// Each child is already in limit.Limits, so each call builds its node directly.
			if (limit.HasChildLimits)
			{
				Editor.BeginUpdate();
				foreach (ZaltaVex.Licensing.v5.Limit sublimit in limit.Limits)
					AddLimit(limit.Limits, sublimit, false);
				Editor.EndUpdate();
			}

			if (!select)
				return;

			// Selecting a new node also switches to the second tab, the Limits tab, and scrolls
			// the node into view.
			_newTabs.SelectedTab = _newTabs.Tabs[1];
			limitNode.Selected = true;
			limitNode.BringIntoView(true);
		}

		/// <summary>
		/// Searches depth-first, in tree order, for the first node whose Tag is the same object
		/// reference as the value. It returns null when no node matches.
		/// </summary>
		private UltraTreeNode FindTaggedNode(TreeNodesCollection nodes, object value)
		{
			foreach (UltraTreeNode node in nodes)
			{
				if (node.Tag == value)
					return node;
				else
				{
					var found = FindTaggedNode(node.Nodes, value);
					if (found != null)
						return found;
				}
			}

			return null;
		}

		public void AddLimit(LimitCollection limits, Limit limit)
		{
			this.AddLimit(limits, limit, false);
		}

		/// <summary>
		/// Uses the same two phases as AddLimit. A contained limit is only removed from the model,
		/// and its node is removed on a later call once the collection no longer holds it, and only
		/// for the active license.
		/// </summary>
		public void RemoveLimit(LimitCollection limits, Limit limit)
		{
			if (limits.Contains(limit))
			{
				limits.Remove(limit);
				return;
			}

			if (limits.License != ActiveLicense)
				return;

			UltraTreeNode node = FindTaggedNode(_limitList.Nodes, limit);
			if (node != null)
				node.Remove();
		}

		#endregion
		#region License Methods

		/// <summary>
		/// Adds the license only when the file does not already hold it, so a second add is
		/// ignored.
		/// </summary>
		private void AddLicense(SecureLicense lic)
		{
			if (!LicenseFile.Licenses.Contains(lic))
				LicenseFile.Licenses.Add(lic);
		}

		/// <summary>
		/// Rebuilds the lower pane only when the license already equals the editor's selection. A
		/// different license first has to pass CheckValues; on failure, the current selection is
		/// rebuilt instead. On success, it is assigned to the editor and the rebuild is left to a
		/// later call with the same license, such as the one Editor_Changed makes.
		/// </summary>
		public void SetActiveLicense(SecureLicense license)
		{
			AdvancedLicenseDocumentEditor editor = Editor as AdvancedLicenseDocumentEditor;
			if (editor.SelectedLicense != license)
			{
				if (!CheckValues())
				{
					SetActiveLicense(editor.SelectedLicense);
					return;
				}
				editor.SelectedLicense = license;
				return;
			}

			SuspendLayout();

			_limitList.Nodes.Clear();

			// A null or still-encrypted license gives the general settings nothing to edit.
			_generalSettings.License = license == null || license.IsStillEncrypted ? null : license;
			if (license == null)
				_newTabs.Visible = false;
			else
			{
				// An encrypted license keeps the tree empty and marks the first cell of the active
				// row with an error instead. The tabs keep whatever visibility they had.
				if (license.IsStillEncrypted)
					_licenseList.ShowCellError(_licenseList.ActiveRow.Cells[0], "The license is still encrypted. Click the lock icon to pick keys to unlock the license.");
				else
				{
					_newTabs.Visible = true;
					foreach (Limit limit in license.Limits)
						AddLimit(license.Limits, limit);

					// The first top-level limit becomes the active node, which opens its editor
					// through AfterSelect.
					if (_limitList.Nodes.Count > 0)
					{
						_limitList.ActiveNode = _limitList.Nodes[0];
						_limitList.ActiveNode.Selected = true;
					}
				}
			}
			ResumeLayout();
		}

		#endregion

		/// <summary>
		/// Opens help for whichever area holds focus. On the limits tab, the selected limit
		/// editor's reference topic is preferred over the tab's own topic. It always reports that
		/// help was shown.
		/// </summary>
		public override bool ShowContextHelp()
		{
			if (_limitsTabPage.ContainsFocus)
			{
				if (_referenceTopic != null)
					DomApplication.ShowHelp(_referenceTopic, Editor);
				else
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Advanced%20License%20Editor.html#limitTabToggle", Editor);
			}
			else if (_generalTabPage.ContainsFocus)
				DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Advanced%20License%20Editor.html#generalTabToggle", Editor);
			else if (_licenseList.ContainsFocus)
				DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Advanced%20License%20Editor.html#listToggle", Editor);
			else
				DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/UI/Advanced%20License%20Editor.html", Editor);

			return true;
		}

		/// <summary>
		/// Completes a load that LoadFromDocument deferred while the control was hidden.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (_delayLoad && Visible)
				LoadFromDocument();
		}

		#region Designer Events

		/// <summary>
		/// For a license that is still encrypted, every mapped column except LicenseId is shown as
		/// empty. Setting Handled keeps the mapper from reading the real property.
		/// </summary>
		private void _licenseCollection_GetValue(object sender, CollectionMapperEventArgs e)
		{
			var lic = e.RootInstance as ZaltaVex.Licensing.v5.SecureLicense;
			if (lic.IsStillEncrypted)
			{
				switch (e.Property)
				{
					case "LicenseId":
						break;
					default:
						e.Value = null;
						e.Handled = true;
						break;
				}
			}
		}

		/// <summary>
		/// The three identifier columns use the medium font's family at a fixed 10 points. The
		/// Signature column is the one whose cell button ClickCellButton handles and whose image
		/// InitializeRow sets.
		/// </summary>
		private void _licenseList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			var column = e.Layout.Bands[0].Columns["LicenseId"];
			column.CellAppearance.FontData.Name = GetFont(SizeableFontSize.Medium, true, false).FontFamily.Name;
			column.CellAppearance.FontData.SizeInPoints = 10;
			
			column = e.Layout.Bands[0].Columns["SerialNumberInfo.Prefix"];
			column.CellAppearance.FontData.Name = GetFont(SizeableFontSize.Medium, true, false).FontFamily.Name;
			column.CellAppearance.FontData.SizeInPoints = 10;
			column.Header.Caption = "Prefix";
			column.Width = 60;

			column = e.Layout.Bands[0].Columns["SerialNumber"];
			column.CellAppearance.FontData.Name = GetFont(SizeableFontSize.Medium, true, false).FontFamily.Name;
			column.CellAppearance.FontData.SizeInPoints = 10;
			column.Header.Caption = "Serial Number";

			Toolbox.AddDeleteColumn(e.Layout, false, "Signature");
		}

		/// <summary>
		/// Signs the license with both the editor and the mapper in update mode. A license that was
		/// encrypted before signing is reloaded into the lower pane. InitializeRow is called by
		/// hand afterward because it skips its work while the editor is updating.
		/// </summary>
		private void _licenseList_ClickCellButton(object sender, CellEventArgs e)
		{
			if (e.Cell.Column.Key == "Signature")
			{
				var lic = _licenseCollection.GetRealObject(e.Cell.Row.ListObject) as SecureLicense;
				if (lic != null)
				{
					Editor.BeginUpdate();
					_licenseCollection.BeginUpdate();

					var wasEncrypted = lic.IsStillEncrypted;
					KeyManager.SignLicense(lic, true);

					_licenseCollection.EndUpdate();
					Editor.EndUpdate();

					if (wasEncrypted)
						SetActiveLicense(lic);

					_licenseList_InitializeRow(_licenseList, new InitializeRowEventArgs(e.Cell.Row, true));
				}
			}
		}

		/// <summary>
		/// Sets the Signature cell image from the license state: a lock for a still-encrypted
		/// license, or else one of three images for the tri-state signature check result. New rows,
		/// and calls made during an editor update, leave the image as it is.
		/// </summary>
		private void _licenseList_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			var lic = _licenseCollection.GetRealObject(e.Row.ListObject) as SecureLicense;
			var isNew = _licenseCollection.IsNew(e.Row.ListObject);

			var cell = e.Row.Cells["Signature"];
			Image img = null;
			if (!isNew && !Editor.IsUpdating)
			{
				if (lic.IsStillEncrypted)
					img = Icons.GetIconAt(CommonIconIndex.Lock16);
				else
				{
					var valid = KeyManager.CheckSignature(lic);
					switch (valid.Value)
					{
						case TriBoolValue.True: img = Licensing.EldeVan.v5.Properties.Resources.SignatureGood; break;
						case TriBoolValue.False: img = Licensing.EldeVan.v5.Properties.Resources.SignatureInvalid; break;
						default: img = Licensing.EldeVan.v5.Properties.Resources.Signature; break;
					}
				}

				cell.Appearance.Image = img;
				cell.ButtonAppearance.Image = img;
			}
		}

		/// <summary>
		/// Keeps the view in step with model changes and ignores them while the editor is updating.
		/// Any change made outside a save drops the editor state whose keys start with __SLE, from
		/// the file and from each license, and clears the template license.
		/// </summary>
		private void LicenseFile_Changed(object sender, ChangeEventArgs e)
		{
			if (Editor.IsUpdating)
				return;

			var lic = e.CollectionItem as ZaltaVex.Licensing.v5.SecureLicense;

			if (!Editor.IsSaving && LicenseFile.EditorState["__SLE"] != null)
			{
				LicenseFile.EditorState.RemoveWithPrefix("__SLE");
				foreach (var license in LicenseFile.Licenses)
					license.EditorState.RemoveWithPrefix("__SLE");

				LicenseFile.TemplateLicense = null;
			}

			if (lic != null)
			{
				// A license added to the file is inserted into the mapper at the same index as in
				// the file, then activated with its first cell in edit mode. A removed license
				// leaves the mapper and clears the selection if it was active.
				switch (e.CollectionAction)
				{
					case CollectionChangeAction.Add:
						if (!_licenseCollection.Contains(lic))
						{
							_licenseCollection.Insert(LicenseFile.Licenses.IndexOf(lic), lic);
							int index = _licenseCollection.IndexOf(lic);
							_licenseList.Rows[index].Activate();
							if (_licenseList.ActiveRow != null)
							{
								_licenseList.ActiveRow.Cells[0].Activate();
								_licenseList.PerformAction(UltraGridAction.EnterEditMode);
							}
						}
						break;
					case CollectionChangeAction.Remove:
						_licenseCollection.Remove(lic);
						if (lic == ActiveLicense)
							((LicenseDocumentEditor)Editor).SelectedLicense = null;
						break;
				}
			}
			else
			{
				// For a change inside a license, the affected license is the changed element
				// itself or, failing that, the first entry of the bubble stack.
				lic = e.Element as ZaltaVex.Licensing.v5.SecureLicense;
				var stack = e.BubbleStack.ToArray();
				if (lic == null)
					lic = stack[0] as ZaltaVex.Licensing.v5.SecureLicense;

				// A change on a limit updates the tree only. Child adds and removes go through the
				// two-phase AddLimit and RemoveLimit, and the limit's node text is refreshed
				// either way.
				if (e.Element is Limit)
				{
					var limit = e.Element as Limit;
					switch (e.Name)
					{
						case "Limits":
							if (e.CollectionAction == CollectionChangeAction.Add)
								AddLimit(limit.Limits, e.CollectionItem as Limit, true);
							else if (e.CollectionAction == CollectionChangeAction.Remove) 
								RemoveLimit(limit.Limits, e.CollectionItem as Limit);
							break;
						default:
							break;
					}

					var node = FindTaggedNode(_limitList.Nodes, limit);
					if( node != null )
						node.Text = limit.NameAndShortSummary();

					return;
				}

				if (lic != null)
				{
					if (!Editor.IsSaving && lic.EditorState["__SLE"] != null)
					{
						foreach (var license in LicenseFile.Licenses)
							license.EditorState.RemoveWithPrefix("__SLE");

						LicenseFile.TemplateLicense = null;
					}

					switch (e.Name)
					{
						case "Prefix":
							// The license id is regenerated only for a new license, and only when
							// the bubble stack has exactly two entries.
							if (e.BubbleStack.Count != 2 || !lic.IsNew)
								break;

							LicenseDocument.GenerateLicenseId(lic);
							break;
						case "Limits":
							if (e.CollectionAction == CollectionChangeAction.Add)
								AddLimit(lic.Limits, e.CollectionItem as Limit, true);
							else if (e.CollectionAction == CollectionChangeAction.Remove)
								RemoveLimit(lic.Limits, e.CollectionItem as Limit);
							break;
						// This value is copied from the changed license to every license in the
						// file, so all of them share one setting.
						case "RequiredAdminOnFirstRun":
							foreach (var l in LicenseFile.Licenses)
								l.RequireAdminOnFirstRun = lic.RequireAdminOnFirstRun;
							break;
					}

					// After any edit to a license outside update and save, its row's signature
					// image is reset to the plain Signature image.
					if (!Editor.IsUpdating && !Editor.IsSaving)
					{
						var row = GetRow(lic);

						if (row != null)
						{
							var cell = row.Cells["Signature"];
							cell.Appearance.Image = Licensing.EldeVan.v5.Properties.Resources.Signature;
							cell.ButtonAppearance.Image = Licensing.EldeVan.v5.Properties.Resources.Signature;
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks edits made in the grid. Changing LicenseId needs confirmation, or the old value
		/// is put back. Changing the prefix of a license that is not new needs confirmation, or the
		/// edit is cancelled. Whitespace in a prefix rejects it with a reason. A missing prefix, a
		/// prefix that matches another license's without regard to case, or a prefix that fails
		/// CheckAllPrefixes only adds a hint. Errors are cleared when CheckAllPrefixes passes.
		/// </summary>
		private void _licenseCollection_Validate(object sender, CollectionMapperEventArgs e)
		{
			var lic = e.RootInstance as ZaltaVex.Licensing.v5.SecureLicense;
			switch (e.Property)
			{
				case "LicenseId":
					if (!Confirm("LicenseId", "You should not change the LicenseId. Changing the value will reset all client side validation data including time limits, activation state, etc. Are you sure you want to change the LicenseId?"))
					{
						e.Value = e.OriginalValue;
						break;
					}
					break;
				case "SerialNumberInfo.Prefix":
					if (!lic.IsNew && !Confirm("ChangePrefixExisting", "The serial number prefix should not be modified on licenses that have been given to a customer. Any existing serial numbers will no longer be usable with this license.\r\n\r\nAre you sure you want to modify the prefix?"))
					{
						e.Cancel = true;
						break;
					}

					if (e.Value == null)
					{
						e.Hint = "Product editions should have a serial number prefix.";
					}

					if (e.Value != null)
					{
						var prefix = e.Value as string;
						if (prefix.IndexOfAny(new char[]{' ', '\t'}) > -1)
						{
							e.CancelReason = "Prefixes cannot contain whitespace.";
							break;
						}
					}

					if (e.Value != null)
					{
						foreach (var l in LicenseFile.Licenses)
						{
							if (l != lic && String.Compare(l.SerialNumberInfo.Prefix, e.Value as string, true) == 0)
							{
								e.Hint = "Serial number prefixes should be unique for each license file.";
								break;
							}
						}

						if (!LicenseDocument.CheckAllPrefixes(lic, e.Value as String))
						{
							e.Hint = "Serial number prefixes should be the same length and format so that the registration form can prompt the user with a friendly mask instead of a blank field.";
							break;
						}
						else
							_licenseCollection.ClearErrors();
					}

					break;
			}
		}

		/// <summary>
		/// Makes the activated row's license the editor's selection, or null when no row is active.
		/// Mapper errors are cleared when all prefixes are consistent.
		/// </summary>
		private void _licenseList_AfterRowActivate(object sender, EventArgs e)
		{
			SecureLicense lic = null;

			if (_licenseList.ActiveRow != null)
				lic = _licenseCollection.GetRealObject(_licenseList.ActiveRow.ListObject) as ZaltaVex.Licensing.v5.SecureLicense;
			((LicenseDocumentEditor)Editor).SelectedLicense = lic;

			if (LicenseDocument.CheckAllPrefixes())
				_licenseCollection.ClearErrors();
			ErrorProvider.Clear();
		}

		/// <summary>
		/// Moves the dragged licenses to just after the row they are dropped on, or to the end.
		/// Dropping onto one of the dragged rows does nothing. For example, with five licenses and
		/// two dropped on no row, targetIndex starts at 4, the two removals leave 3 licenses, the
		/// index is clamped to 3, and the licenses are inserted at 3 and 4.
		/// </summary>
		private void _licenseList_DragDrop(object sender, DragEventArgs e)
		{
			UltraGridRow[] rows = e.Data.GetData(typeof(UltraGridRow[])) as UltraGridRow[];
			if (rows == null) return;

			var ele = _licenseList.DisplayLayout.UIElement.ElementFromPoint(_licenseList.PointToClient(new Point(e.X, e.Y)));
			var dest = ele.GetContext(typeof(UltraGridRow)) as UltraGridRow;

			foreach (var row in rows)
				if (row == dest)
					return;

			ZaltaVex.Licensing.v5.SecureLicense[] licenses = new ZaltaVex.Licensing.v5.SecureLicense[rows.Length];
			for (int i = 0; i < rows.Length; i++)
				licenses[i] = _licenseCollection.GetRealObject(rows[i].ListObject) as ZaltaVex.Licensing.v5.SecureLicense;

			int targetIndex = LicenseFile.Licenses.Count-1;
			if (dest != null)
			{
				var lic = _licenseCollection.GetRealObject(dest.ListObject) as ZaltaVex.Licensing.v5.SecureLicense;
				targetIndex = LicenseFile.Licenses.IndexOf(lic) + 1;
			}

			foreach (var lic in licenses)
				LicenseFile.Licenses.Remove(lic);
			if (targetIndex > LicenseFile.Licenses.Count)
				targetIndex = LicenseFile.Licenses.Count;
			foreach (var lic in licenses)
				LicenseFile.Licenses.Insert(targetIndex++, lic);
		}

		private void _licenseList_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetData(typeof(UltraGridRow[])) != null)
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Drag data is a copy of the selected rows. With no rows selected, the drag is cancelled.
		/// </summary>
		private void _licenseList_SelectionDrag(object sender, CancelEventArgs e)
		{
			if (_licenseList.Selected.Rows.Count > 0)
			{
				UltraGridRow[] rows = new UltraGridRow[_licenseList.Selected.Rows.Count];
				_licenseList.Selected.Rows.CopyTo(rows, 0);
				_limitList.DoDragDrop(rows, DragDropEffects.Move);
			}
			else
				e.Cancel = true;
		}

		private void _limitList_AfterSelect(object sender, SelectEventArgs e)
		{
			RefreshLimitEditor();
		}

		/// <summary>
		/// Remove, move, cut and copy need a selected limit; paste needs limit data on the license
		/// clipboard.
		/// </summary>
		private void BeforeLimitsContextShown(object sender, ControlElementEventArgs e)
		{
			DomApplication.Commands["LicenseRemoveLimit"].IsEnabled    = _limitList.SelectedNodes.Count > 0;
			DomApplication.Commands["LicenseLimitMoveLeft"].IsEnabled  = _limitList.SelectedNodes.Count > 0;
			DomApplication.Commands["LicenseLimitMoveRight"].IsEnabled = _limitList.SelectedNodes.Count > 0;
			DomApplication.Commands["LicenseLimitCut"].IsEnabled       = _limitList.SelectedNodes.Count > 0;
			DomApplication.Commands["LicenseLimitCopy"].IsEnabled      = _limitList.SelectedNodes.Count > 0;
			DomApplication.Commands["LicenseLimitPaste"].IsEnabled     = LicenseClipboard.HasLimitData;
		}

		/// <summary>
		/// Returns the first selected node's limit, or null when nothing is selected.
		/// </summary>
		private Limit GetSelectedLimit()
		{
			if (_limitList.SelectedNodes.Count == 0)
				return null;
			return _limitList.SelectedNodes[0].Tag as Limit;
		}

		/// <summary>
		/// Acts only when the command targets this control's document. The pasted limit goes right
		/// after the selected limit in that limit's own collection, or at the end of the active
		/// license's limits when nothing is selected.
		/// </summary>
		private void PasteLimit(object sender, TargetElementEventArgs e)
		{
			LicenseDocument license = e.GetTargetDocument<LicenseDocument>();
			if (license != Document)
				return;

			LicenseClipboard lc = new LicenseClipboard();
			Limit pasteLimit = lc.GetLimitFromClipboard(ActiveLicense);
			Limit limit = GetSelectedLimit();

			if (limit == null)
			{
				ActiveLicense.Limits.Add(pasteLimit);
			}
			else
			{
				limit.ParentCollection.Insert(limit.ParentCollection.IndexOf(limit) + 1, pasteLimit);
			}
		}

		private void CopyLimit(object sender, TargetElementEventArgs e)
		{
			LicenseDocument license = e.GetTargetDocument<LicenseDocument>();
			if (license != Document)
				return;

			Limit limit = GetSelectedLimit();

			LicenseClipboard lc = new LicenseClipboard();
			lc.AddToClipboard(limit);
		}

		/// <summary>
		/// Cut is a copy followed by removing the selected limit from its parent.
		/// </summary>
		private void CutLimit(object sender, TargetElementEventArgs e)
		{
			LicenseDocument license = e.GetTargetDocument<LicenseDocument>();
			if (license != Document)
				return;

			CopyLimit(sender, e);

			RemoveSelectedLimit();
		}

		/// <summary>
		/// Shows an editor only when exactly one node is selected. A newly created editor is sized,
		/// added, and then earlier children are removed from index 0 until only the new one, which
		/// was added last, is left. Zero or several selected nodes empty the host.
		/// </summary>
		private void RefreshLimitEditor()
		{
			if (_limitList.SelectedNodes.Count == 1)
			{
				var limit = _limitList.SelectedNodes[0].Tag as Limit;
				if (limit == null)
					return;

				LimitEditorAttribute attr;
				LimitEditor t = CreateEditorForLimit(limit, out attr);
				if (!_limitEditorHost.Controls.Contains(t))
				{
					t.Dock = DockStyle.Fill;
					t.SetBounds(0, 0, _limitEditorHost.Width, _limitEditorHost.Height);
					t.PerformLayout();
					_limitEditorHost.Controls.Add(t);
					while (_limitEditorHost.Controls.Count > 1)
						_limitEditorHost.Controls.RemoveAt(0);
				}

				t.ErrorTips = ErrorTips;
				t.HideAdvanced = _hideAdvanced.Checked;
				t.Limit = limit;
				t.OnActivated();

				// The editor's own reference topic takes priority over the attribute's.
				_referenceTopic = t.ReferenceHelp ?? ((attr != null) ? attr.ReferenceHelp : null);
				UpdateContextHelp();
			}
			else
			{
				_limitEditorHost.Controls.Clear();
				UpdateContextHelp();
			}
		}

		/// <summary>
		/// For a limit type with a LimitEditorAttribute, it reuses the cached shared editor or
		/// creates one from the attribute's type name, passing the document editor to its
		/// constructor. Only shareable editors are cached, so other editors are created again on
		/// every selection. Types without the attribute use the single default editor and clear the
		/// reference topic.
		/// </summary>
		private LimitEditor CreateEditorForLimit(Limit limit, out LimitEditorAttribute attr)
		{
			LimitEditor t;
			attr = Attribute.GetCustomAttribute(limit.GetType(), typeof(LimitEditorAttribute)) as LimitEditorAttribute;
			if (attr != null)
			{
				t = _limitEditors[limit.GetType()] as LimitEditor;
				if (t == null || !t.CanShareEditor)
				{
					try
					{
						var editorType = TypeHelper.FindType(attr.Type, true, "ZaltaVex.Licensing.EldeVan.v5");
						t = Activator.CreateInstance(editorType, Editor) as LimitEditor;
						if (t.CanShareEditor)
							_limitEditors[limit.GetType()] = t;
						t.SummaryChanged += OnLimitSummaryChanged;
						t.ContextHelpChanged += (o, e) => UpdateContextHelp();
					}
					catch (Exception ex)
					{
						MessageBoxEx.ShowException(ex);
					}
				}
			}
			else
			{
				if (_defaultEditor == null)
					_defaultEditor = new DefaultLimitEditor(Editor);
				t = _defaultEditor;
				_referenceTopic = null;
			}
			t.SetBounds(0, 0, _limitEditorHost.Width, _limitEditorHost.Height);

			return t;
		}

		/// <summary>
		/// Refreshes the tree text of the node that shows the editor's limit whenever the editor
		/// reports a new summary.
		/// </summary>
		private void OnLimitSummaryChanged(object sender, EventArgs e)
		{
			LimitEditor editor = sender as LimitEditor;
			UltraTreeNode node = FindTaggedNode(_limitList.Nodes, editor.Limit);
			if (node != null)
				node.Text = editor.Limit.NameAndShortSummary();
		}

		/// <summary>
		/// Chooses the help page from focus: the license list page, the selected general editor's
		/// feature page, or the limit help; anything else gets a blank page. The browser navigates
		/// only when the final address differs from its current one.
		/// </summary>
		private void UpdateContextHelp()
		{
			string help = "about:blank";
			if (_licenseList.ContainsFocus)
				help = EmbeddedContextHelp.ResolveFor<AdvancedLicenseEditorControl>("License List.html");
			else if (_newTabs.ContainsFocus)
			{
				if (_newTabs.SelectedTab.Key == "General")
					help = _generalSettings.SelectedEditor == null ? null : EmbeddedContextHelp.ResolveFor<AdvancedLicenseEditorControl>(_generalSettings.SelectedEditor.FeatureHelpUrl);
				else
					help = GetLimitContextHelp();
			}

			help = ResolveContextHelpStateOnAddress(help);
			if (_limitHelp.LocationUrl != help)  _limitHelp.Navigate(help);
		}

		/// <summary>
		/// Appends the active license's major version as a query parameter, choosing ? or &amp;
		/// depending on whether a query already exists. For example, with major version 5,
		/// page.html becomes page.html?version=5 and page.html?a=1 becomes
		/// page.html?a=1&amp;version=5. A null address stays null.
		/// </summary>
		private string ResolveContextHelpStateOnAddress(string address)
		{
			if (address == null)
				return address;

			if (ActiveLicense != null)
			{
				address += address.IndexOf('?') == -1 ? "?" : "&";
				address += "version=" + ActiveLicense.Version.Major;
			}

			return address;
		}

		/// <summary>
		/// Returns null unless exactly one limit is selected. Otherwise the attribute's context
		/// help is used first, then the hosted editor's, and failing both an inline html page is
		/// built from the limit's name and description, with a reference link when a topic exists.
		/// Building that page also updates _referenceTopic.
		/// </summary>
		private string GetLimitContextHelp()
		{
			Limit limit = _limitList.SelectedNodes.Count == 1 ? _limitList.SelectedNodes[0].Tag as Limit : null;
			if (limit == null)
				return null;

			LimitEditor t = _limitEditorHost.Controls[0] as LimitEditor;
			LimitEditorAttribute attr = Attribute.GetCustomAttribute(limit.GetType(), typeof(LimitEditorAttribute)) as LimitEditorAttribute;

			string address;
			if (attr != null && attr.ContextHelp != null)
				address = attr.ContextHelp;
			else if (t.ContextHelp != null)
				address = t.ContextHelp;
			else
			{
				StringBuilder sb = new StringBuilder();

				sb.Append("html://<body style=\"border:none;font:messagebox\"><p><b>The ");
				sb.Append(limit.Name);
				sb.Append(" Limit</b></p><p>");
				sb.Append(limit.Description);
				sb.Append("</p>");

				_referenceTopic = (attr == null || attr.ReferenceHelp == null) ? t.ReferenceHelp : attr.ReferenceHelp;
				if (_referenceTopic != null)
				{
					sb.Append("<p><a href='garrovel:DomApplication.ShowHelp( @\"");
					sb.Append(_referenceTopic);
					sb.Append("\", null )'>");
					sb.Append(limit.Name);
					sb.Append(" Limit Reference</a></p>");
				}

				address = sb.ToString();
			}

			// Inline html: pages are returned as they are. Any other address is resolved as
			// embedded help.
			if (!address.StartsWith("html:"))
				return ResolveContextAddress(t, address);

			return address;
		}

		/// <summary>
		/// Resolves the address against the editor's type first, then against this control's type.
		/// </summary>
		private string ResolveContextAddress(LimitEditor editor, string address)
		{
			address = EmbeddedContextHelp.ResolveFor(address, null, editor.GetType());
			address = EmbeddedContextHelp.ResolveFor<AdvancedLicenseEditorControl>(address, null);

			return address;
		}

		/// <summary>
		/// Acts only for this document when a license is active and the clicked element carries a
		/// LimitTemplate. The license check and the custom-limit edition check can each stop the
		/// add. A custom template's limit is loaded on first use. The new limit is a
		/// default-initialised duplicate of the template's limit, so the template itself is never
		/// added, and it goes under the selected limit or at the license's top level.
		/// </summary>
		private void AddLimitClick(object sender, TargetElementEventArgs e)
		{
			if (e.Target != Document || ActiveLicense == null)
				return;

			var cmd = e.Element.Tag as LimitTemplate;
			if (cmd != null)
			{
				var trial = LicenseComponent.GetLicense(false);
				if (trial == null)
					return;
				if (trial.Values[cmd.Name] != null)
				{
					LicenseComponent.ShowEditionNotice(trial.Values[cmd.Name], "use the " + cmd.Name + " limit");
					return;
				}

				if (cmd.CustomLimit != null && !LicenseComponent.ConfirmEdition("customlimits", "add custom limits"))
					return;

				if (cmd.Limit == null)
					cmd.LoadCustomLimit(true);

				if (cmd.Limit == null)
					return;

				var limit = LicenseDocument.CreateDefaultLimit(LicenseDocument.DuplicateLimit(cmd.Limit));

				if (_limitList.SelectedNodes.Count == 0)
					ActiveLicense.Limits.Add(limit);
				else
				{
					var parentLimit = _limitList.SelectedNodes[0].Tag as Limit;
					parentLimit.Limits.Add(limit);
				}
			}
		}

		private void RemoveLimitClick(object sender, TargetElementEventArgs e)
		{
			if (e.Target != Document || ActiveLicense == null || _limitList.SelectedNodes.Count == 0)
				return;

			RemoveSelectedLimit();
		}

		/// <summary>
		/// Requires a selected node. The limit is removed from its parent node's limit, or from the
		/// active license when the node is at the top level.
		/// </summary>
		private void RemoveSelectedLimit()
		{
			var limit = _limitList.SelectedNodes[0].Tag as Limit;
			var parentNode = _limitList.SelectedNodes[0].Parent;
			if (parentNode == null)
				ActiveLicense.Limits.Remove(limit);
			else
			{
				var parentLimit = parentNode.Tag as Limit;
				parentLimit.Limits.Remove(limit);
			}
		}

		/// <summary>
		/// Makes the selected limit the last child of the sibling just above it. The first node of
		/// a level has no such sibling and does not move.
		/// </summary>
		private void MoveLimitRight(object sender, TargetElementEventArgs e)
		{
			if (_limitList.SelectedNodes.Count == 0) return;
			UltraTreeNode selectedNode = _limitList.SelectedNodes[0];
			if (selectedNode.Index == 0) return;

			UltraTreeNode destNode;
			if (selectedNode.Parent == null)
				destNode = _limitList.Nodes[selectedNode.Index - 1];
			else
				destNode = selectedNode.Parent.Nodes[selectedNode.Index - 1];

			var limit = selectedNode.Tag as Limit;

			RemoveLimit(limit.ParentCollection, limit);
			AddLimit(((Limit)destNode.Tag).Limits, limit);
		}

		/// <summary>
		/// Moves the selected limit out of its parent to just after that parent. The parent node's
		/// index works as a collection index because tree order matches collection order. Top-level
		/// limits do not move.
		/// </summary>
		private void MoveLimitLeft(object sender, TargetElementEventArgs e)
		{
			if (_limitList.SelectedNodes.Count == 0) return;
			UltraTreeNode selectedNode = _limitList.SelectedNodes[0];

			var limit = selectedNode.Tag as Limit;

			var parentNode = selectedNode.Parent;
			if (parentNode == null)
				return;
			int idx = parentNode.Index;

			RemoveLimit(limit.ParentCollection, limit);

			if (parentNode.Parent == null)
				ActiveLicense.Limits.Insert(idx+1, limit);
			else
				((Limit)parentNode.Parent.Tag).Limits.Insert(idx+1, limit);
		}

		private void _limitList_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// The dragged limits are taken out of their collections first, then inserted after the
		/// limit under the drop point, in that limit's collection. With no such limit, destIndex is
		/// Count - 1, so the inserts land at the end of the active license's limits; for example,
		/// with three limits, destIndex is 2 and each insert goes at index 3.
		/// </summary>
		private void _limitList_DragDrop(object sender, DragEventArgs e)
		{
			SelectedNodesCollection tNodes = e.Data.GetData(typeof(SelectedNodesCollection)) as SelectedNodesCollection;
			UltraTreeNode[] nodes = RemoveLimitNodes(tNodes);
			if (nodes == null || nodes.Length == 0) return;
			UltraTreeNode dest = _limitList.GetNodeFromPoint(_limitList.PointToClient(new Point(e.X, e.Y)));

			LimitCollection destCollection = null;
			int destIndex = 0;
			if (dest != null)
			{
				var destLimit = dest.Tag as Limit;
				if (destLimit != null && destLimit.ParentCollection != null)
				{
					destIndex = destLimit.ParentCollection.IndexOf(destLimit);
					destCollection = destLimit.ParentCollection;
				}
			}

			if (destCollection == null)
			{
				destCollection = ActiveLicense.Limits;
				destIndex = destCollection.Count - 1;
			}

			foreach (var node in nodes)
				destCollection.Insert(destIndex + 1, node.Tag as Limit);
		}

		private void _limitList_SelectionDragStart(object sender, EventArgs e)
		{
			_limitList.DoDragDrop(_limitList.SelectedNodes, DragDropEffects.Move);
		}

		/// <summary>
		/// A click on empty space clears the selection. A right-click selects the node under the
		/// pointer, so the context menu acts on that node.
		/// </summary>
		private void _limitList_MouseDown(object sender, MouseEventArgs e)
		{
			UltraTreeNode n = this._limitList.GetNodeFromPoint(e.X, e.Y);
			if (n == null) { this._limitList.SelectedNodes.Clear(); return; }

			if (e.Button == MouseButtons.Right)
				n.Selected = true;
		}

		/// <summary>
		/// The selection is copied to an array before any removal, so the loop does not walk the
		/// live selection while removals change the tree. The array is returned so a drop can
		/// reinsert the same limits. Null or empty input returns null.
		/// </summary>
		private UltraTreeNode[] RemoveLimitNodes(SelectedNodesCollection nodes)
		{
			if (nodes == null || nodes.Count == 0) return null; 
			UltraTreeNode[] nodeArray = new UltraTreeNode[nodes.Count];
			nodes.CopyTo(nodeArray, 0);
			foreach (UltraTreeNode node in nodeArray)
			{
				var limit = node.Tag as Limit;
				RemoveLimit(limit.ParentCollection, limit);
			}

			return nodeArray;
		}

		/// <summary>
		/// Registers a new custom limit and, when it yields a limit, adds a default-initialised
		/// duplicate under the selected limit or at the active license's top level, selecting the
		/// new node.
		/// </summary>
		private void AddNewCustomLimitClick(object sender, TargetElementEventArgs e)
		{
			LimitTemplate limit = LicenseComponent.Instance.RegisterCustomLimit(null);

			if (limit != null)
			{
				var limits = (_limitList.SelectedNodes.Count > 0) ? (_limitList.SelectedNodes[0].Tag as Limit).Limits : ActiveLicense.Limits;

				if (limit.Limit != null)
					AddLimit(limits, LicenseDocument.CreateDefaultLimit(LicenseDocument.DuplicateLimit(limit.Limit)), true);
			}
		}

		/// <summary>
		/// The Delete key removes every selected limit, but only after the user confirms.
		/// </summary>
		private void _limitList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete)
			{
				SelectedNodesCollection nodes = _limitList.SelectedNodes;
				if (nodes.Count > 0)
				{
					if (!Confirm("DeleteLimits", "You will lose all changes to the limits. Continue?"))
						return;

					RemoveLimitNodes(nodes);
				}
			}
		}

		/// <summary>
		/// Persists the choice and applies it at once to the editor currently shown, if there is
		/// one.
		/// </summary>
		private void _hideAdvanced_CheckedChanged(object sender, EventArgs e)
		{
			Settings.LicensingEldeVan.State.HideAdvancedProperties = _hideAdvanced.Checked;

			if (!_limitEditorHost.HasChildren)
				return;

			LimitEditor editor = _limitEditorHost.Controls[0] as LimitEditor;
			if (editor != null)
				editor.HideAdvanced = _hideAdvanced.Checked;
		}

		private void _licenseList_Enter(object sender, EventArgs e)
		{
			UpdateContextHelp();
		}

		private void _newTabs_Enter(object sender, EventArgs e)
		{
			UpdateContextHelp();
		}

		private void _newTabs_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
		{
			UpdateContextHelp();
		}

		/// <summary>
		/// Makes the advanced editor the default, stops offering the choice, and hides the notice.
		/// </summary>
		private void _sleNotice_LearnMoreClicked(object sender, EventArgs e)
		{
			Settings.LicensingEldeVan.PickEditorType = false;
			Settings.LicensingEldeVan.AdvancedEditorIsDefault = true;
			_sleNotice.Hide();
		}

		/// <summary>
		/// Dismissing the notice only stops the prompt; the default editor stays as it is.
		/// </summary>
		private void _sleNotice_HideNotice(object sender, CancelEventArgs e)
		{
			Settings.LicensingEldeVan.PickEditorType = false;
		}

		#endregion

		/// <summary>
		/// The command objects are shared through DomApplication.Commands and outlive this control,
		/// so their handlers are removed here. Otherwise those subscriptions would keep the control
		/// reachable and keep sending command clicks to it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			LicenseComponent.Instance.LimitsChanged    -= LicenseComponents_LimitsChanged;
			DomApplication.Commands["LicenseLimitsCustomLimit"].Click -= AddNewCustomLimitClick;
			DomApplication.Commands["LicenseRemoveLimit"].Click   -= RemoveLimitClick;
			DomApplication.Commands["LicenseLimitMoveLeft"].Click  -= MoveLimitLeft;
			DomApplication.Commands["LicenseLimitMoveRight"].Click -= MoveLimitRight;
			_limitHelp.HandleCreated -= _limitHelp_HandleCreated;

			DetachLimitHandlers();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the child controls and their layout, appearances, tabs and collection mapper
		/// bindings, and wires the grid, tree, tab and notice events to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo5 = new Elrora.Shared.PowerTip.PowerTipInfo();
			Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo6 = new Elrora.Shared.PowerTip.PowerTipInfo();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedLicenseEditorControl));
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty3 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty4 = new Elrora.Shared.CollectionMapper.MappedProperty();
			this._licenseList = new ZaltaVex.AppDom.v5.Grid();
			this._limitList = new ZaltaVex.AppDom.v5.Controls.OfficeTree();
			this._generalTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._limitsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._limitsGradient = new ZaltaVex.AppDom.v5.Controls.OpaquePanel();
			this._limitEditorHost = new ZaltaVex.AppDom.v5.Controls.OpaquePanel();
			this._limitsSplitter = new ZaltaVex.AppDom.v5.OfficeCollapsibleSplitter();
			this._limitsGroup = new ZaltaVex.AppDom.v5.HighlightPanel();
			this._hideAdvanced = new System.Windows.Forms.CheckBox();
			this._limitsHost = new Elrora.Shared.RoundedPanel();
			this._limitHelpSplitter = new ZaltaVex.AppDom.v5.OfficeCollapsibleSplitter();
			this._limitHelpHost = new System.Windows.Forms.Panel();
			this._limitHelp = new Elrora.Shared.SmallIe();
			this._licenseShadowPanel = new System.Windows.Forms.Panel();
			this._images = new System.Windows.Forms.ImageList(this.components);
			this._listSplitter = new ZaltaVex.AppDom.v5.OfficeCollapsibleSplitter();
			this._newTabs = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this._sleNotice = new ZaltaVex.AppDom.v5.NoticePanel();
			this._licenseCollection = new Elrora.Shared.CollectionMapper();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._limitList)).BeginInit();
			this._limitsTabPage.SuspendLayout();
			this._limitsGradient.SuspendLayout();
			this._limitsGroup.SuspendLayout();
			this._limitsHost.SuspendLayout();
			this._limitHelpHost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._limitHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._newTabs)).BeginInit();
			this._newTabs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._sleNotice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseCollection)).BeginInit();
			this.SuspendLayout();
			// 
			// _licenseList
			// 
			this._licenseList.AllowDrop = true;
			this._licenseList.AutoDelete = true;
			this._licenseList.AutoDeletePrompt = null;
			this._licenseList.DataSource = this._licenseCollection;
			appearance15.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(201)))), ((int)(((byte)(219)))));
			this._licenseList.DisplayLayout.Appearance = appearance15;
			this._licenseList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
			this._licenseList.DisplayLayout.Override.ActiveCellAppearance = appearance16;
			appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
			appearance17.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(230)))), ((int)(((byte)(147)))));
			appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
			appearance17.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(197)))), ((int)(((byte)(123)))));
			this._licenseList.DisplayLayout.Override.ActiveRowAppearance = appearance17;
			this._licenseList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
			this._licenseList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(245)))), ((int)(((byte)(253)))));
			appearance18.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(229)))), ((int)(((byte)(246)))));
			appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance18.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(201)))), ((int)(((byte)(219)))));
			appearance18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
			this._licenseList.DisplayLayout.Override.HeaderAppearance = appearance18;
			this._licenseList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this._licenseList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			this._licenseList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
			this._licenseList.DisplayLayout.Override.SelectedCellAppearance = appearance19;
			appearance20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
			appearance20.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(230)))), ((int)(((byte)(147)))));
			appearance20.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance20.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(197)))), ((int)(((byte)(123)))));
			this._licenseList.DisplayLayout.Override.SelectedRowAppearance = appearance20;
			this._licenseList.DisplayLayout.Override.TemplateAddRowPrompt = "New Edition...";
			this._licenseList.Dock = System.Windows.Forms.DockStyle.Top;
			this._licenseList.F2ToEdit = true;
			this._licenseList.HideFocus = false;
			this._licenseList.Location = new System.Drawing.Point(8, 54);
			this._licenseList.Name = "_licenseList";
			this._licenseList.NewPrompt = "New Edition...";
			powerTipInfo5.Control = this._licenseList;
			powerTipInfo5.Hint = null;
			powerTipInfo5.Tip = "Collection of licenses in the license file. Generally each license represents a diff" +
    "erent edition of the product such as Trial, Professional or Enterprise.";
			this.InfoTip.SetPowerTip(this._licenseList, powerTipInfo5);
			this._licenseList.RibbonHeader = false;
			this._licenseList.SelectedObject = null;
			this._licenseList.Size = new System.Drawing.Size(992, 120);
			this._licenseList.TabIndex = 0;
			this._licenseList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._licenseList_InitializeLayout);
			this._licenseList.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._licenseList_InitializeRow);
			this._licenseList.AfterRowActivate += new System.EventHandler(this._licenseList_AfterRowActivate);
			this._licenseList.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this._licenseList_ClickCellButton);
			this._licenseList.SelectionDrag += new System.ComponentModel.CancelEventHandler(this._licenseList_SelectionDrag);
			this._licenseList.DragDrop += new System.Windows.Forms.DragEventHandler(this._licenseList_DragDrop);
			this._licenseList.DragOver += new System.Windows.Forms.DragEventHandler(this._licenseList_DragOver);
			this._licenseList.Enter += new System.EventHandler(this._licenseList_Enter);
			// 
			// _limitList
			// 
			this._limitList.AllowAutoDragScrolling = false;
			this._limitList.AllowDrop = true;
			this._limitList.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this._limitList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._limitList.HideSelection = false;
			this._limitList.ImageTransparentColor = System.Drawing.Color.Transparent;
			this._limitList.Location = new System.Drawing.Point(4, 4);
			this._limitList.Name = "_limitList";
			powerTipInfo6.Control = this._limitList;
			powerTipInfo6.Hint = null;
			powerTipInfo6.Tip = "Collection of limits to enforce on the license.";
			this.InfoTip.SetPowerTip(this._limitList, powerTipInfo6);
			this._limitList.RibbonHeader = false;
			this._limitList.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.Automatic;
			this._limitList.SettingsKey = "AdvancedLicenseEditorControl._limitList";
			this._limitList.Size = new System.Drawing.Size(244, 437);
			this._limitList.TabIndex = 0;
			this._limitList.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this._limitList_AfterSelect);
			this._limitList.SelectionDragStart += new System.EventHandler(this._limitList_SelectionDragStart);
			this._limitList.DragDrop += new System.Windows.Forms.DragEventHandler(this._limitList_DragDrop);
			this._limitList.DragOver += new System.Windows.Forms.DragEventHandler(this._limitList_DragOver);
			this._limitList.KeyDown += new System.Windows.Forms.KeyEventHandler(this._limitList_KeyDown);
			this._limitList.MouseDown += new System.Windows.Forms.MouseEventHandler(this._limitList_MouseDown);
			// 
			// _generalTabPage
			// 
			this._generalTabPage.AutoScroll = true;
			this._generalTabPage.AutoScrollMinSize = new System.Drawing.Size(707, 0);
			this._generalTabPage.Location = new System.Drawing.Point(1, 30);
			this._generalTabPage.Name = "_generalTabPage";
			this._generalTabPage.Size = new System.Drawing.Size(707, 494);
			this._generalTabPage.Enter += new System.EventHandler(this._newTabs_Enter);
			// 
			// _limitsTabPage
			// 
			this._limitsTabPage.Controls.Add(this._limitsGradient);
			this._limitsTabPage.Location = new System.Drawing.Point(-10000, -10000);
			this._limitsTabPage.Name = "_limitsTabPage";
			this._limitsTabPage.Size = new System.Drawing.Size(707, 494);
			// 
			// _limitsGradient
			// 
			this._limitsGradient.BackColor = System.Drawing.SystemColors.Window;
			this._limitsGradient.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._limitsGradient.Controls.Add(this._limitEditorHost);
			this._limitsGradient.Controls.Add(this._limitsSplitter);
			this._limitsGradient.Controls.Add(this._limitsGroup);
			this._limitsGradient.Dock = System.Windows.Forms.DockStyle.Fill;
			this._limitsGradient.ForeColor = System.Drawing.SystemColors.WindowText;
			this._limitsGradient.Location = new System.Drawing.Point(0, 0);
			this._limitsGradient.Name = "_limitsGradient";
			this._limitsGradient.Padding = new System.Windows.Forms.Padding(8, 8, 0, 8);
			this._limitsGradient.Size = new System.Drawing.Size(707, 494);
			this._limitsGradient.TabIndex = 0;
			// 
			// _limitEditorHost
			// 
			this._limitEditorHost.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._limitEditorHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this._limitEditorHost.Location = new System.Drawing.Point(276, 8);
			this._limitEditorHost.Name = "_limitEditorHost";
			this._limitEditorHost.Size = new System.Drawing.Size(431, 478);
			this._limitEditorHost.TabIndex = 4;
			// 
			// _limitsSplitter
			// 
			this._limitsSplitter.BackColor = System.Drawing.Color.Transparent;
			this._limitsSplitter.ControlToHide = this._limitsGroup;
			this._limitsSplitter.HotTrackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(216)))), ((int)(((byte)(107)))));
			this._limitsSplitter.Location = new System.Drawing.Point(268, 8);
			this._limitsSplitter.MinExtra = 200;
			this._limitsSplitter.MinSize = 200;
			this._limitsSplitter.Name = "_limitsSplitter";
			this._limitsSplitter.ShowArrows = false;
			this._limitsSplitter.ShowGripperBorder = false;
			this._limitsSplitter.Size = new System.Drawing.Size(8, 478);
			this._limitsSplitter.TabIndex = 3;
			this._limitsSplitter.TabStop = false;
			// 
			// _limitsGroup
			// 
			this._limitsGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._limitsGroup.Controls.Add(this._hideAdvanced);
			this._limitsGroup.Controls.Add(this._limitsHost);
			this._limitsGroup.Dock = System.Windows.Forms.DockStyle.Left;
			this._limitsGroup.IsLight = true;
			this._limitsGroup.Location = new System.Drawing.Point(8, 8);
			this._limitsGroup.Name = "_limitsGroup";
			this._limitsGroup.Radius = 3;
			this._limitsGroup.Size = new System.Drawing.Size(260, 478);
			this._limitsGroup.TabIndex = 2;
			// 
			// _hideAdvanced
			// 
			this._hideAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._hideAdvanced.AutoSize = true;
			this._hideAdvanced.BackColor = System.Drawing.Color.Transparent;
			this._hideAdvanced.Location = new System.Drawing.Point(6, 454);
			this._hideAdvanced.Name = "_hideAdvanced";
			this._hideAdvanced.Size = new System.Drawing.Size(171, 19);
			this._hideAdvanced.TabIndex = 0;
			this._hideAdvanced.Text = "Hide advanced properties";
			this._hideAdvanced.UseVisualStyleBackColor = false;
			this._hideAdvanced.CheckedChanged += new System.EventHandler(this._hideAdvanced_CheckedChanged);
			// 
			// _limitsHost
			// 
			this._limitsHost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._limitsHost.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._limitsHost.Controls.Add(this._limitList);
			this._limitsHost.Location = new System.Drawing.Point(4, 4);
			this._limitsHost.Name = "_limitsHost";
			this._limitsHost.Padding = new System.Windows.Forms.Padding(4);
			this._limitsHost.Radius = 2;
			this._limitsHost.Size = new System.Drawing.Size(252, 445);
			this._limitsHost.TabIndex = 1;
			// 
			// _limitHelpSplitter
			// 
			this._limitHelpSplitter.BackColor = System.Drawing.Color.Transparent;
			this._limitHelpSplitter.ControlToHide = this._limitHelpHost;
			this._limitHelpSplitter.Dock = System.Windows.Forms.DockStyle.Right;
			this._limitHelpSplitter.HotTrackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(216)))), ((int)(((byte)(107)))));
			this._limitHelpSplitter.Location = new System.Drawing.Point(717, 182);
			this._limitHelpSplitter.MinExtra = 200;
			this._limitHelpSplitter.MinSize = 200;
			this._limitHelpSplitter.Name = "_limitHelpSplitter";
			this._limitHelpSplitter.ShowGripperBorder = false;
			this._limitHelpSplitter.Size = new System.Drawing.Size(8, 525);
			this._limitHelpSplitter.TabIndex = 0;
			this._limitHelpSplitter.TabStop = false;
			// 
			// _limitHelpHost
			// 
			this._limitHelpHost.Controls.Add(this._limitHelp);
			this._limitHelpHost.Dock = System.Windows.Forms.DockStyle.Right;
			this._limitHelpHost.Location = new System.Drawing.Point(725, 182);
			this._limitHelpHost.Name = "_limitHelpHost";
			this._limitHelpHost.Size = new System.Drawing.Size(275, 525);
			this._limitHelpHost.TabIndex = 11;
			// 
			// _limitHelp
			// 
			this._limitHelp.BackColor = System.Drawing.Color.White;
			this._limitHelp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._limitHelp.Enabled = true;
			this._limitHelp.Location = new System.Drawing.Point(0, 0);
			this._limitHelp.Name = "_limitHelp";
			this._limitHelp.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_limitHelp.OcxState")));
			this._limitHelp.Size = new System.Drawing.Size(275, 525);
			this._limitHelp.TabIndex = 0;
			this._limitHelp.Text = "label1";
			// 
			// _licenseShadowPanel
			// 
			this._licenseShadowPanel.BackColor = System.Drawing.Color.Transparent;
			this._licenseShadowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._licenseShadowPanel.Location = new System.Drawing.Point(0, 151);
			this._licenseShadowPanel.Name = "_licenseShadowPanel";
			this._licenseShadowPanel.Padding = new System.Windows.Forms.Padding(1);
			this._licenseShadowPanel.Size = new System.Drawing.Size(885, 442);
			this._licenseShadowPanel.TabIndex = 1;
			// 
			// _images
			// 
			this._images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this._images.ImageSize = new System.Drawing.Size(16, 16);
			this._images.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _listSplitter
			// 
			this._listSplitter.BackColor = System.Drawing.Color.Transparent;
			this._listSplitter.Dock = System.Windows.Forms.DockStyle.Top;
			this._listSplitter.GripperSize = 0;
			this._listSplitter.HotTrackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(216)))), ((int)(((byte)(107)))));
			this._listSplitter.Location = new System.Drawing.Point(8, 174);
			this._listSplitter.MinExtra = 200;
			this._listSplitter.MinSize = 80;
			this._listSplitter.Name = "_listSplitter";
			this._listSplitter.ShowArrows = false;
			this._listSplitter.ShowGripperBorder = false;
			this._listSplitter.Size = new System.Drawing.Size(992, 8);
			this._listSplitter.TabIndex = 1;
			this._listSplitter.TabStop = false;
			// 
			// _newTabs
			// 
			appearance21.BackColor = System.Drawing.SystemColors.Window;
			this._newTabs.ActiveTabAppearance = appearance21;
			this._newTabs.AllowTabClosing = false;
			appearance22.BackColor = System.Drawing.SystemColors.Window;
			appearance22.BorderAlpha = Infragistics.Win.Alpha.Transparent;
			appearance22.BorderColor = System.Drawing.Color.Red;
			this._newTabs.Appearance = appearance22;
			appearance23.BackColor = System.Drawing.SystemColors.Window;
			this._newTabs.ClientAreaAppearance = appearance23;
			this._newTabs.Controls.Add(this.ultraTabSharedControlsPage1);
			this._newTabs.Controls.Add(this._generalTabPage);
			this._newTabs.Controls.Add(this._limitsTabPage);
			this._newTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this._newTabs.Location = new System.Drawing.Point(8, 182);
			this._newTabs.Name = "_newTabs";
			this._newTabs.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this._newTabs.Size = new System.Drawing.Size(709, 525);
			this._newTabs.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
			this._newTabs.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2012DocumentWithBorder;
			appearance24.BackColor = System.Drawing.SystemColors.Window;
			this._newTabs.TabHeaderAreaAppearance = appearance24;
			this._newTabs.TabIndex = 11;
			this._newTabs.TabPadding = new System.Drawing.Size(15, 6);
			ultraTab1.Key = "General";
			ultraTab1.TabPage = this._generalTabPage;
			ultraTab1.Text = "General Properties";
			ultraTab2.Key = "Limits";
			ultraTab2.TabPage = this._limitsTabPage;
			ultraTab2.Text = "Limits";
			this._newTabs.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
			this._newTabs.TabStop = false;
			this._newTabs.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this._newTabs.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this._newTabs_SelectedTabChanged);
			this._newTabs.Enter += new System.EventHandler(this._newTabs_Enter);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(707, 494);
			// 
			// _sleNotice
			// 
			this._sleNotice.BackColor = System.Drawing.Color.Transparent;
			this._sleNotice.Dock = System.Windows.Forms.DockStyle.Top;
			this._sleNotice.LearnMorePrompt = "Always use advanced";
			this._sleNotice.Location = new System.Drawing.Point(8, 16);
			this._sleNotice.Message = "Get them most out of ZaltaVex with the Advanced License Editor.";
			this._sleNotice.Name = "_sleNotice";
			this._sleNotice.NoticeIcon = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Info;
			this._sleNotice.Size = new System.Drawing.Size(992, 38);
			this._sleNotice.TabIndex = 12;
			this._sleNotice.Title = "Tip";
			this._sleNotice.HideNotice += new System.ComponentModel.CancelEventHandler(this._sleNotice_HideNotice);
			this._sleNotice.LearnMoreClicked += new System.EventHandler(this._sleNotice_LearnMoreClicked);
			// 
			// _licenseCollection
			// 
			this._licenseCollection.CollectionType = typeof(ZaltaVex.Licensing.v5.SecureLicense);
			this._licenseCollection.Name = "_licenseCollection";
			mappedProperty1.Name = "Edition";
			mappedProperty1.SourceProperty = "Type";
			mappedProperty2.SourceProperty = "SerialNumberInfo.Prefix";
			mappedProperty3.SourceProperty = "SerialNumber";
			mappedProperty4.SourceProperty = "LicenseId";
			this._licenseCollection.Properties.Add(mappedProperty1);
			this._licenseCollection.Properties.Add(mappedProperty2);
			this._licenseCollection.Properties.Add(mappedProperty3);
			this._licenseCollection.Properties.Add(mappedProperty4);
			this._licenseCollection.WrapperType = typeof(DataChangeWrapper);
			this._licenseCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._licenseCollection_GetValue);
			this._licenseCollection.Validate += new Elrora.Shared.CollectionMapperEventHandler(this._licenseCollection_Validate);
			// 
			// AdvancedLicenseEditorControl
			// 
			this.Controls.Add(this._newTabs);
			this.Controls.Add(this._limitHelpSplitter);
			this.Controls.Add(this._limitHelpHost);
			this.Controls.Add(this._listSplitter);
			this.Controls.Add(this._licenseList);
			this.Controls.Add(this._sleNotice);
			this.Name = "AdvancedLicenseEditorControl";
			this.Size = new System.Drawing.Size(1008, 719);
			this.Controls.SetChildIndex(this._sleNotice, 0);
			this.Controls.SetChildIndex(this._licenseList, 0);
			this.Controls.SetChildIndex(this._listSplitter, 0);
			this.Controls.SetChildIndex(this._limitHelpHost, 0);
			this.Controls.SetChildIndex(this._limitHelpSplitter, 0);
			this.Controls.SetChildIndex(this._newTabs, 0);
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._limitList)).EndInit();
			this._limitsTabPage.ResumeLayout(false);
			this._limitsGradient.ResumeLayout(false);
			this._limitsGroup.ResumeLayout(false);
			this._limitsGroup.PerformLayout();
			this._limitsHost.ResumeLayout(false);
			this._limitHelpHost.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._limitHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._newTabs)).EndInit();
			this._newTabs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._sleNotice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseCollection)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
