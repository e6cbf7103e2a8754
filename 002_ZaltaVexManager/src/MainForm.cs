/*
 * Hosts the application's main MDI window and ties it to the DomApplication model. Events on the
 * document and editor collections open, show, activate and close DocumentForm children, and
 * tool-window events create docked panes in the dock manager and keep them in sync. Startup runs
 * from OnLoad into StartApplication, which attaches the model handlers, registers the default
 * commands and bars, loads components, and then tells the model that the UI is loaded and started.
 * The first idle pass after that triggers a single lazy init. Ribbon tab visibility is recomputed
 * by ResolveVisibleTabs whenever the active document, editor or context group changes, and the tab
 * last used for a document is kept in a dictionary keyed by document. File dialogs, recent files,
 * help addresses and the saved window position are also served through model events handled here.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Elrora.Shared;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;

using ZaltaVex.AppDom.v5;


using Toolbox = ZaltaVex.AppDom.v5.Toolbox;
namespace ZaltaVex.Manager
{
	/// <summary>
	/// Main MDI container for every document form; its one instance is published through TheForm
	/// and DomApplication.MainForm while the constructor runs.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region Construction/Destruction
		/// <summary>
		/// Base window title; UpdateTitle puts the active document name in front of it, e.g. a
		/// document named Report gives "Report - ZaltaVex Software Protection System".
		/// </summary>
		const string DPSTitle = "ZaltaVex Software Protection System";
		
		/// <summary>
		/// MDI client area, captured in OnControlAdded when IsMdiContainer creates it; new
		/// DocumentForm instances take its size, and UpdateColors checks it for null before
		/// recolouring it.
		/// </summary>
		private System.Windows.Forms.MdiClient _mdiClient;
		/// <summary>
		/// Fill-docked panel that marks the empty state; Documents_ItemShown hides it and
		/// Documents_ItemClosed shows it again once MdiChildren is empty.
		/// </summary>
		private DimpledPanel _emptyPanel;
		/// <summary>
		/// Singleton backing field, assigned in the constructor, so the most recently constructed
		/// form is the one returned by TheForm.
		/// </summary>
		private static MainForm          _mainForm;

		/// <summary>
		/// Created together with _statusChangedHandler on the first Documents_Changed call and then
		/// reused, so the same delegate instances can be detached from each document on Remove.
		/// </summary>
		private AppDom.v5.ProgressEventHandler _progressHandler = null;
		private AppDom.v5.StringEventHandler   _statusChangedHandler = null;
		/// <summary>
		/// Built once in the constructor and shared by every document, so Documents_Changed can
		/// detach it with -= when the document leaves the list.
		/// </summary>
		private readonly Elrora.Shared.ListEventHandler<AppDom.v5.Element>  _editorsChangedHandler = null;

		/// <summary>
		/// Document that was active before the selection moved to no document; its selected ribbon
		/// tab is stored under it at that moment.
		/// </summary>
		private AppDom.v5.Document _lastActiveDocument = null;
		/// <summary>
		/// Ribbon tab last selected for each document, restored by ResolveVisibleTabs when that
		/// document becomes active again; a document's entry is dropped when it closes.
		/// </summary>
		private readonly Dictionary<Document,RibbonTab> _lastSelectedTabs = new Dictionary<Document,RibbonTab>();

		//Store the form's state.
		private bool _started = false;
		/// <summary>
		/// Set when F1 is handled in ProcessCmdKey, so the HelpRequested that can follow is skipped
		/// instead of showing help twice.
		/// </summary>
		private bool _handledHelp = false;
		/// <summary>
		/// Makes Application_Idle ignore its first call.
		/// </summary>
		private bool _firstTimeActivation = true;
		/// <summary>
		/// Guards DomApplication.LazyInit so it runs once.
		/// </summary>
		private bool _lazyInit = false;

		// Implements function calls to AppDom for toolbars and menus
		private ToolbarMapper _mapper;

		// The Constructor
		public MainForm()
		{
			SplashForm.SetLoadStatus("Starting...");

			// The singleton and the model's host reference are set before InitializeComponent, so
			// both already point at this form while the designer code runs.
			_mainForm = this;
			AppDom.v5.DomApplication.MainForm = this;

			// Automatic scaling is turned off, so the designer sizes and any restored bounds are
			// used as plain pixels.
			this.AutoScaleMode = AutoScaleMode.None;

			InitializeComponent();
			// One shared editors-list handler, attached to every document's Editors collection in
			// Documents_Changed.
			_editorsChangedHandler = new ListEventHandler<AppDom.v5.Element>(Editors_Changed);

			_emptyPanel = new DimpledPanel();
			_emptyPanel.Dock = DockStyle.Fill;

			this.Controls.Add(_emptyPanel);

			// Applies the colour scheme from settings at construction;
			// DomApplication_OptionsChanged applies it again whenever options change.
			UpdateColors();
		}
		#endregion // Construction/Destruction
		#region Singleton
		public static MainForm TheForm
		{
			get { return _mainForm; }
		}
		#endregion // Singleton

		protected override CreateParams CreateParams
		{
			get
			{
				// Starts from the base creation parameters and only ORs in one extended style, so
				// the styles set by the form and designer are kept.
				CreateParams cp = base.CreateParams;

				cp.ExStyle |= 0x10; // WS_EX_ACCEPTFILES

				return cp;
			}
		}
		#region Main Form event handlers
		/// <summary>
		/// Uses "name - title" when the model has an active document, and the bare title when it
		/// has none.
		/// </summary>
		private void UpdateTitle()
		{
			if (AppDom.v5.DomApplication.ActiveDocument != null)
			{
				this.Text = string.Format("{0} - {1}", AppDom.v5.DomApplication.ActiveDocument.Name, MainForm.DPSTitle);
			}
			else
				this.Text = MainForm.DPSTitle;
		}

		/// <summary>
		/// Keeps per-document subscriptions in step with the documents list. Add attaches status,
		/// progress and editor-list handlers plus Changed on each editor already present; Remove
		/// detaches the same set. Any other action is ignored.
		/// </summary>
		private void Documents_Changed(object sender, Elrora.Shared.ListEventArgs<AppDom.v5.Element> e)
		{
			// Both handlers are created in the same branch, so a null _progressHandler means
			// neither exists yet.
			if (_progressHandler == null)
			{
				_progressHandler = new AppDom.v5.ProgressEventHandler(Document_ProgressChanged);
				_statusChangedHandler = new AppDom.v5.StringEventHandler(Document_StatusChanged);
			}

			Document doc = e.Element as Document;

			if (e.Action == CollectionChangeAction.Add) 
			{
				doc.StatusChanged += _statusChangedHandler;
				doc.ProgressChanged += _progressHandler;

				doc.Editors.Changed += _editorsChangedHandler;

				// Editors that already exist when the document is added raise no Editors.Changed,
				// so they are wired here; editors added later are wired by Editors_Changed.
				foreach (DocumentEditor de in doc.Editors)
				{
					de.Changed += new PropertyChangeEventHandler(editor_Changed);
				}
			}
			else if (e.Action == CollectionChangeAction.Remove)
			{
				doc.StatusChanged -= _statusChangedHandler;
				doc.ProgressChanged -= _progressHandler;

				doc.Editors.Changed -= _editorsChangedHandler;

				foreach (DocumentEditor de in doc.Editors)
				{
					// Removing a newly built delegate detaches the earlier one because delegates
					// with the same target and method compare equal.
					de.Changed -= new PropertyChangeEventHandler(editor_Changed);
				}
			}
		}

		/// <summary>
		/// Mirrors the selected document's progress in the Progress panel of the status bar; events
		/// from documents that are not selected are ignored.
		/// </summary>
		private void Document_ProgressChanged(object sender, AppDom.v5.ProgressEventArgs e)
		{
			Document doc = sender as Document;
			if (doc.IsSelected == false) 
				return;

			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel panel = _status.Panels["Progress"];

			// Any Value of zero or less hides the bar and leaves the range untouched, e.g. Minimum
			// 0, Maximum 100, Value 0.
			if (e.Value <= 0) 
			{
				panel.Visible = false;
				return;
			}

			// The range is applied before the real Value, with Value first reset to the new
			// Minimum; e.g. Minimum 0, Maximum 50, Value 20 ends with the bar 40 percent full.
			panel.ProgressBarInfo.Minimum = e.Minimum;
			panel.ProgressBarInfo.Value = e.Minimum;
			panel.ProgressBarInfo.Maximum = e.Maximum;
			panel.ProgressBarInfo.Value = e.Value;

			if (e.Minimum == 0 && e.Maximum == 0 && e.Value == 0) {
				panel.Visible = false;
				return;
			}

			panel.Visible = true;
		}

		/// <summary>
		/// Copies the selected document's status text to the Status panel; other documents' status
		/// is dropped.
		/// </summary>
		private void Document_StatusChanged(object sender, AppDom.v5.StringEventArgs e)
		{
			Document doc = sender as Document;
			if (doc.IsSelected == false) 
				return;

			_status.Panels["Status"].Text = e.Value;
		}

		/// <summary>
		/// Reacts only to the IsVisible property of an editor. Hiding closes every form bound to
		/// that editor; showing creates one unless a form for it already exists. Ribbon tabs are
		/// then recomputed for the editor's document.
		/// </summary>
		private void editor_Changed(object sender, AppDom.v5.PropertyChangeEventArgs e)
		{
			DocumentEditor editor = e.Element as DocumentEditor;

			switch (e.Property)
			{
				case "IsVisible":
				{
					if (editor.IsVisible == false)
					{
						// The hard cast relies on every MDI child being a DocumentForm.
						foreach (Form iform in MdiChildren)
						{
							DocumentForm form = (DocumentForm)iform;
							if (form.Editor == editor)
								form.Close();
						}
					}
					else
					{
						foreach (Form iform in MdiChildren)
						{
							DocumentForm form = (DocumentForm)iform;
							// A form for the editor already exists, so the method returns here
							// without creating another one and without recomputing tabs.
							if (form.Editor == editor)
								return;
						}
						// New forms start at the MDI client's current size and become children of
						// this form before they are shown.
						DocumentForm newForm = new DocumentForm(editor.Document, editor, _mdiClient.Size);
						newForm.MdiParent = this;
						newForm.Show();
					}
					ResolveVisibleTabs(editor.Document, editor);

					break;
				}
			}
		}

		/// <summary>
		/// Handles the Editors list of every document. An added editor gets its Changed handler
		/// and, if it is already visible, a form at once. A removed editor is detached and the
		/// first form bound to it is closed.
		/// </summary>
		private void Editors_Changed( object sender, ListEventArgs<AppDom.v5.Element> e )
		{
			DocumentEditor editor = e.Element as DocumentEditor;

			if (e.Action == CollectionChangeAction.Add) 
			{
				editor.Changed += new PropertyChangeEventHandler(editor_Changed);
				if (editor.IsVisible) 
				{
					DocumentForm newForm = new DocumentForm(editor.Document, editor, _mdiClient.Size);
					newForm.MdiParent = this;
					newForm.Show();
				}
			}
			else if (e.Action == CollectionChangeAction.Remove) 
			{
				editor.Changed -= new PropertyChangeEventHandler(editor_Changed);
				foreach (Form iform in MdiChildren)
				{
					DocumentForm form = (DocumentForm)iform;
					if (form.Editor == editor)
					{
						form.Close();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Asks the user whether to save a dirty document; the Yes/No/Cancel answer goes back to
		/// the model through e.DialogResult.
		/// </summary>
		private void Documents_ItemQueryClose(object sender, AppDom.v5.DialogEventArgs e)
		{
			Document doc = e.Element as Document;
			e.DialogResult = MessageBoxEx.Show(this, SR.GetString("M_DocumentDirty", doc.Name), SR.GetString("M_SaveCaption"),
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk); 
		}

		/// <summary>
		/// Runs when the selected document changes. Clears the status text and progress bar, then
		/// shows the active document's form and recomputes ribbon tabs. When nothing is active it
		/// stores the last document's tab and hides every contextual group and every tab tied to
		/// document types. The title is updated in both cases.
		/// </summary>
		private void Documents_ItemSelectedChanged(object sender, AppDom.v5.ElementEventArgs e)
		{
			_status.Panels["Status"].Text = null;
			_status.Panels["Progress"].Visible = false;

			//Show the selected document in case it is currently hidden
			Document doc = AppDom.v5.DomApplication.ActiveDocument; 
			if (doc != null) 
			{
				DocumentEditor editor = doc.ActiveEditor;
				// Shows the first form of the document whose editor is the active editor; when the
				// document has no active editor, its first form of any kind is shown.
				foreach (Form iform in MdiChildren)
				{
					DocumentForm form = (DocumentForm)iform;
					if (form.Document == doc)
					{
						if (editor == null || form.Editor == editor)
						{
							form.Show();
							break;
						}
					}
				}

				// With no active editor, the first editor stands in, or null when there are none,
				// so the tab rules still get the editor most likely on screen.
				if (doc.ActiveEditor == null)
					editor = (doc.Editors.Count > 0 ? doc.Editors[0] as DocumentEditor : null);
				else
					editor = doc.ActiveEditor;

				ResolveVisibleTabs(doc, editor);

				// Kept so the tab selected for this document can be stored when the selection
				// later becomes empty.
				_lastActiveDocument = doc;
			}
			else
			{
				// The tab is stored only on the change to no active document; switching straight
				// from one document to another stores nothing.
				if (_lastActiveDocument != null)
					_lastSelectedTabs[_lastActiveDocument] = _mergedToolbars.Ribbon.SelectedTab;

				foreach (Infragistics.Win.UltraWinToolbars.ContextualTabGroup tabGroup in _mergedToolbars.Ribbon.ContextualTabGroups)
					tabGroup.Visible = false;

				foreach (RibbonTab tab in _mergedToolbars.Ribbon.Tabs)
				{
					CommandBar bar = tab.Tag as CommandBar;
					// Every ribbon tab's Tag is expected to hold its CommandBar; bars that list
					// document types belong to documents and are hidden when none is active.
					if (bar.DocumentTypes.Count > 0) 
						tab.Visible = false;
				}
			}

			UpdateTitle();
		}

		/// <summary>
		/// Sets each ribbon tab's visibility from its CommandBar rules, then picks the tab to
		/// select and toggles the contextual groups. The rules run in order and later ones override
		/// earlier ones: the context test, then the document-type test, then the editor-type test
		/// on tabs still visible.
		/// </summary>
		void ResolveVisibleTabs(Document active, DocumentEditor editor)
		{
			RibbonTab firstAvailableTab = null;

			foreach (RibbonTab tab in _mergedToolbars.Ribbon.Tabs)
			{
				// Becomes true only when a type test passed for this tab, marking it as specific
				// to the current document; only such tabs can become firstAvailableTab.
				bool hideIndependentBar = false;

				CommandBar bar = tab.Tag as CommandBar;

				if (bar.ContextId != null) 
					tab.Visible = bar.ShouldShowContextBar(active, editor);
				if (bar.DocumentTypes.Count > 0)
				{
					// A bar that lists document types is shown only when an active document's type
					// is in its list; with no active document it is hidden, even if the context
					// test above showed it.
					tab.Visible = active != null && bar.DocumentTypes.Contains(active.DocumentType);
					hideIndependentBar = tab.Visible;
				}
				// The editor test runs only on tabs that are still visible, so a tab hidden by an
				// earlier rule stays hidden; e.g. a visible tab whose bar lists a different editor
				// type is hidden here.
				if (bar.DocumentEditors.Count > 0 && tab.Visible)
				{
					tab.Visible = editor != null && bar.DocumentEditors.Contains(editor.GetType());
					hideIndependentBar = tab.Visible;
				}

				//we just made the first available tab equal to this one
				if (tab.Visible && firstAvailableTab == null && hideIndependentBar)
					firstAvailableTab = tab;
			}

			// The tab remembered for this document wins over the first document-specific tab; with
			// neither, the current selection is left as it is.
			RibbonTab previousTab;
			if (active != null && _lastSelectedTabs.TryGetValue(active, out previousTab))
				_mergedToolbars.Ribbon.SelectedTab = previousTab;
			else if (firstAvailableTab != null)
				_mergedToolbars.Ribbon.SelectedTab = firstAvailableTab;

			// A group is changed only when its visibility differs from the wanted one, and a group
			// that has just become visible selects its first tab, overriding the selection made
			// above.
			foreach (ContextualTabGroup group in _mergedToolbars.Ribbon.ContextualTabGroups) 
			{
				bool visible = DomApplication.ShouldShowContextGroup(group.Caption, active, editor);
				if (group.Visible != visible) 
				{
					group.Visible = visible;
					if (visible)
						_mergedToolbars.Ribbon.SelectedTab = group.Tabs[0];
				}
			}
		}

		/// <summary>
		/// Handles a closed element. A document closes all of its forms and loses its remembered
		/// tab; an editor closes the first form bound to it. If no MDI child is left afterwards,
		/// the empty panel comes back and CloseContext is hidden.
		/// </summary>
		private void Documents_ItemClosed(object sender, AppDom.v5.ElementEventArgs e)
		{
			_status.Panels["Status"].Text = null;
			_status.Panels["Progress"].Visible = false;

			// if it was a document
			Document doc = e.Element as Document;
			if (doc != null)
			{
				// MdiChildren is read again on each pass, and the loop relies on Close removing
				// the form at once; stepping i back revisits the slot. E.g. with children A and B
				// of the document and C of another, closing A at 0 moves B to 0, so B is checked
				// next.
				for (int i=0; i<this.MdiChildren.Length; i++)
				{
					DocumentForm form = this.MdiChildren[i] as DocumentForm;
					if (form != null)
					{
						//remove all views to the document
						if (form.Document == doc)
						{
							form.Close();
							i--;
						}
					}
				}

				if (_lastSelectedTabs.ContainsKey(doc))
					_lastSelectedTabs.Remove(doc);

			}
			else // if it was an editor
			{
				DocumentEditor editor = e.Element as DocumentEditor;
				if (editor != null)
				{
					for (int i=0; i<this.MdiChildren.Length; i++)
					{
						DocumentForm form = this.MdiChildren[i] as DocumentForm;
						if (form != null)
						{
							//remove the view if it is a view to that editor
							if (form.Editor == editor)
							{
								form.Close();
								break;
							}
						}
					}
				}
			}

			// if that was the last form, we need to show the empty state panel
			if (this.MdiChildren.Length == 0)
			{
				_emptyPanel.Visible = true;
				AppDom.v5.DomApplication.Commands["CloseContext"].IsVisible = false;
			}
		}

		/// <summary>
		/// Handles a shown document that is visible. An existing form for it is reused; otherwise a
		/// form is built on its first editor, with an editor created through the model if it has
		/// none. The form is brought to the front, the empty panel is hidden and CloseContext is
		/// made visible.
		/// </summary>
		private void Documents_ItemShown(object sender, AppDom.v5.ElementEventArgs e)
		{
			// if it was a document
			Document doc = e.Element as Document;
			if (doc != null && doc.IsVisible)
			{
				DocumentForm form = null;
				foreach (Form iform in MdiChildren)
				{
					DocumentForm diform = iform as DocumentForm;
					if (diform != null &&  diform.Document == doc)
					{
						form = diform;
						break;
					}
				}

				if (form == null)
				{
					if (doc.Editors.Count == 0)
					{
						//if we have no editors, that means it hasn't been visualized.
						//we must create an editor for it.
						AppDom.v5.DomApplication.NewEditor(doc);
					}

					//if we couldn't create an editor, it means there is no default editor
					//and the user cancelled the editor selection process
					if (doc.Editors.Count == 0)
					{
						// No editor could be made, so the document is taken out of the list
						// instead of being shown.
						AppDom.v5.DomApplication.Documents.Remove(doc);
						return;
					}

					// Kept so ResolveVisibleTabs below uses the same editor the new form is built
					// on.
					AppDom.v5.Element firstEditor = doc.Editors[0];
					form = new DocumentForm(doc, doc.Editors[0] as AppDom.v5.DocumentEditor, _mdiClient.Size);
					
					//double check that they didn't do something fun like close the document AFTER we
					//said it was okay to show it
					if (form.Document.IsClosed) 
					{
						// The document closed while its form was being built, so that form is
						// closed and the document is removed instead of being shown.
						form.Close();
						AppDom.v5.DomApplication.Documents.Remove(form.Document);
						return;
					}

					form.MdiParent = this;
					form.Show();

					// The main title follows the form's text, so a change to the form's caption
					// updates the window title.
					form.TextChanged += new EventHandler(form_TextChanged);

					ResolveVisibleTabs(doc, firstEditor as AppDom.v5.DocumentEditor);
				}

				// Runs for found and new forms alike, so showing a document that is already open
				// brings its form forward.
				form.BringToFront();
				
				//Hide the empty panel because we have 1 or more documents visible
				_emptyPanel.Visible = false;
				AppDom.v5.DomApplication.Commands["CloseContext"].IsVisible = true;
			}
		}

		private void form_TextChanged(object sender, EventArgs e)
		{
			UpdateTitle();
		}
		#endregion // Main Form event handlers
		#region AppDom event handlers
		/// <summary>
		/// Handles the model's request for a new document. e.Value names a document type; without
		/// one, the only registered type is used, or the user picks one in NewDocumentForm. A
		/// cancelled pick, or InitializeDefaults returning false, stops before the document is
		/// added.
		/// </summary>
		private void DomApplication_NewDocument(object sender, StringEventArgs e)
		{
			DocumentType documentType = null;

			if (e.Value == null)
			{
				if (AppDom.v5.DomApplication.DocumentTypes.Count == 1)
					documentType = AppDom.v5.DomApplication.DocumentTypes[0];
				else
				{
					using (NewDocumentForm form = new NewDocumentForm())
					{
						if (form.ShowDialog(this) == DialogResult.OK)
						{
							documentType = form.DocumentType;
						}
					}
				}
			}
			else
			{
				documentType = AppDom.v5.DomApplication.DocumentTypes[e.Value];
			}

			if (documentType == null)
				return;

			// The document class is created by reflection from the type's runtime class, with the
			// DocumentType itself as the single constructor argument.
			Document doc = Activator.CreateInstance(documentType.DocumentRuntimeType, documentType) as Document;
			//it is possible that a user cancels the New file process, and we know to abort
			if (doc.InitializeDefaults()== false)
				return;

			// The new document joins the model's list before Show is called on it.
			AppDom.v5.DomApplication.Documents.Add(doc);

			doc.Show();
		}

		/// <summary>
		/// Help goes in priority order: the help for an open toolbar tip, then the active editor's
		/// context help, then the contents page. The method returns true on every path, so callers
		/// treat help as handled.
		/// </summary>
		internal bool ShowHelp()
		{
			if (_mapper.IsTipVisible)
			{
				if (_mapper.ShowHelpForCurrentTip())
					return true;
			}
			else if (Document.Active != null && Document.Active.ActiveEditor != null && Document.Active.ActiveEditor.ShowContextHelp())
				return true;
				
			AppDom.v5.DomApplication.ShowHelp("[[TOC]]", null);
			return true;
		}

		/// <summary>
		/// F1 is caught here before any control sees it, and the flag marks it so OnHelpRequested
		/// skips the request that follows.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				_handledHelp = true;				
				return ShowHelp();
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// The flag is consumed by one skipped request after F1; any other help request runs
		/// ShowHelp.
		/// </summary>
		protected override void OnHelpRequested(System.Windows.Forms.HelpEventArgs hevent)
		{
			if (_handledHelp) 
			{
				_handledHelp = false;
				return;
			}

			hevent.Handled = ShowHelp();
			if (!hevent.Handled)
			{
				base.OnHelpRequested (hevent);
			}
		}

		/// <summary>
		/// Keeps the MdiClient that the form adds when IsMdiContainer is set in
		/// InitializeComponent.
		/// </summary>
		protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
		{
			base.OnControlAdded (e);

			if (e.Control is MdiClient)
				_mdiClient = e.Control as MdiClient;
		}

		/// <summary>
		/// Startup runs only on the first load. Saved bounds are restored if settings allow it and
		/// the saved top-left corner lies in some screen's working area; the ribbon's minimized
		/// state is restored under the same settings checks. Messages are pumped, then
		/// StartApplication runs.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			if (!_started)
			{
				_started = true;

				//if they didn't want us to force the reset, and client had a position that is valid ... restore from our saved position
				if (Settings.Manager.State.Bounds != Rectangle.Empty && !Settings.Manager.State.Reset && Settings.Manager.SavePosition == true)
				{
					bool deferSetBounds = false;
					// The bounds are used if any monitor's working area contains the saved
					// top-left point; a location outside every working area keeps the default
					// start position.
					foreach (Screen screen in Screen.AllScreens)
					{
						Rectangle r = screen.WorkingArea;

						// if the main form is starting on this monitor, then position it right
						if (r.Contains(Settings.Manager.State.Bounds.Location))
							deferSetBounds = true;
					}

					// if we were going to position properly, then set the initial location
					if (deferSetBounds)
					{
						this.StartPosition = FormStartPosition.Manual;
						this.Bounds = Settings.Manager.State.Bounds;
					}

					// The ribbon state is restored even when the saved position was not applied.
					_mergedToolbars.Ribbon.IsMinimized = Settings.Manager.State.RibbonMinimized;
				}

				// Pumps pending messages so the new position and size take effect before the
				// slower startup below.
				Application.DoEvents();

				//continue starting after the form is sized correctly
				StartApplication();
			}
		}
		/// <summary>
		/// Startup order: model handlers are attached before components load, so elements that
		/// components add come through them; the mapper and default commands exist before
		/// LoadComponents; the toolbar update batch closes after NotifyUILoaded and the mapper's
		/// cleanup; NotifyStarted comes after that; window state and the idle handler come last.
		/// </summary>
		private void StartApplication()
		{
			this.SuspendLayout();

			UpdateTitle();

			SplashForm.SetLoadStatus("Attaching Events...");

			DomApplication.CreateNewDocument += new StringEventHandler(DomApplication_NewDocument);

			DomApplication.Documents.ItemShown += new ElementEventHandler(Documents_ItemShown);
			DomApplication.Documents.ItemClosed += new ElementEventHandler(Documents_ItemClosed);
			DomApplication.Documents.ItemSelectedChanged +=new ElementEventHandler(Documents_ItemSelectedChanged);
			DomApplication.Documents.ItemQueryClose +=new DialogEventHandler(Documents_ItemQueryClose);

			DomApplication.Documents.Changed += new Elrora.Shared.ListEventHandler<Element>(Documents_Changed);

			DomApplication.ToolWindows.Changed += new Elrora.Shared.ListEventHandler<Element>(ToolWindows_Changed);
			DomApplication.ToolWindows.ItemVisibleChanged += new ElementEventHandler(ToolWindows_ItemVisibleChanged);
			DomApplication.ToolWindows.ItemShown += new ElementEventHandler(ToolWindows_ItemShown);
			DomApplication.ToolWindows.ItemClosed += new ElementEventHandler(ToolWindows_ItemClosed);
			DomApplication.ToolWindows.ItemChanged += new PropertyChangeEventHandler(ToolWindows_ItemChanged);

			DomApplication.QuerySaveFilePath += new FileEventHandler(DomApplication_QuerySaveFilePath);
			DomApplication.QueryOpenFilePath += new FileEventHandler(DomApplication_QueryOpenFilePath);
			DomApplication.Saved += new FileEventHandler(DomApplication_Saved);
			DomApplication.Opened +=new FileEventHandler(DomApplication_Opened);
			DomApplication.ContextGroupUpdateRequested +=new EventHandler(DomApplication_ContextGroupUpdateRequested);

			_dockManager.AfterToggleDockState +=new PaneEventHandler(_dockManager_AfterToggleDockState);
			_dockManager.PaneActivate +=new ControlPaneEventHandler(_dockManager_PaneActivate);
			_dockManager.PaneDeactivate +=new ControlPaneEventHandler(_dockManager_PaneDeactivate);
			_dockManager.AfterPaneButtonClick +=new PaneButtonEventHandler(_dockManager_AfterPaneButtonClick);

			DomApplication.Quitting +=new EventHandler(DomApplication_Quitting);
			// Adds a Manager option set with General, Startup and Components pages each time the
			// model builds its option sets.
			DomApplication.BuildOptionSets +=((o, e) => {
				OptionSet manager = new OptionSet("Manager", null);
				manager.SubOptions.Add(new OptionSet("General", new GeneralOptionEditor()));
				manager.SubOptions.Add(new OptionSet("Startup", new StartupOptionEditor()));
				manager.SubOptions.Add(new OptionSet("Components", new ComponentOptionEditor()));
				DomApplication.OptionSets.Add(manager);
			});
			DomApplication.EditingOptions +=new StringEventHandler(DomApplication_EditingOptions);
			DomApplication.OptionsChanged += new EventHandler(DomApplication_OptionsChanged);

			DomApplication.RecentFiles.Changed +=new ListEventHandler<string>(RecentFiles_Changed);

			DomApplication.HelpRequested +=new AppDom.v5.HelpEventHandler(DomApplication_HelpRequested);
			DomApplication.ResolvingHelp +=new AppDom.v5.HelpEventHandler(DomApplication_ResolvingHelp);
			
			SplashForm.SetLoadStatus("Initializing Environment...");
			_mergedToolbars.BeginUpdate();

			// Both custom schemes are registered with SmallIe before any component is loaded.
			SmallIe.RegisterCustomProtocol("garrovel-help", new HelpCustomProtocol());
			SmallIe.RegisterCustomProtocol("garrovel-http", new ExternalCustomProtocol());

			ResourceUtility.GetEmbeddedText("Resources.Html.SelectTask.html", typeof(ZaltaVex.Manager.Program));

			// The mapper is built on the ribbon manager and on the model's Commands and
			// CommandBars before BuildDefaultCommands and the components fill those collections.
			_mapper = new ToolbarMapper(_mergedToolbars, this, AppDom.v5.DomApplication.Commands, AppDom.v5.DomApplication.CommandBars);

			BuildDefaultCommands();
			
			SplashForm.SetLoadStatus("Loading Components...");

			// Failures come back as an array instead of being thrown, and null means none. License
			// exceptions are skipped silently; every other one is shown and passed to
			// ExceptionManager, and the loop goes on with the rest.
			Exception[] exceptions = AppDom.v5.DomApplication.LoadComponents();
			if (exceptions != null)
			{
				foreach (Exception e in exceptions)
				{
					if (e is LicenseException)
						continue;
					
					MessageBoxEx.ShowException( this, SR.GetString("M_ErrorLoadingComponent"), e, "M_ErrorLoadingComponent" );
					ExceptionManager.Process(e, true);
				}
			}

			// create the new UI based off the command bars and commands previously created by components
			AppDom.v5.DomApplication.NotifyUILoaded();

			// attach events and removed items that we're not configured for visibility
			_mapper.AttachEvents();

			_mapper.RemoveOrphanedTools();

			// Ends the BeginUpdate batch opened before component loading.
			_mergedToolbars.EndUpdate();

			SplashForm.SetLoadStatus("Cleaning Up...");

			// notify components of UI being visible.
			AppDom.v5.DomApplication.NotifyStarted();

			// Window state is restored under the same conditions as the bounds in OnLoad, after
			// the UI is built; a saved Maximized state comes back here.
			if (Settings.Manager.State.Bounds != Rectangle.Empty && !Settings.Manager.State.Reset && Settings.Manager.SavePosition == true)
			{
				WindowState = Settings.Manager.State.WindowState;
			}

			this.ResumeLayout();

			Activate();

			// The idle handler skips one pass, runs DomApplication.LazyInit on the next and then
			// detaches itself.
			Application.Idle += new EventHandler(Application_Idle);

			SplashForm.SetLoadStatus("Finished.");

			if (DomSettings.Dom.ShowGettingStarted) 
				GettingStartedComponent.Show();

			// Fills the Recent menu from the current list; RecentFiles_Changed rebuilds it after
			// each change.
			RefreshMruList();
		}

		void RecentFiles_Changed(object sender, Elrora.Shared.ListEventArgs<string> e)
		{
			RefreshMruList();
		}

		/// <summary>
		/// Rebuilds the Recent submenu. Entry i uses the command with id "FileMRU" plus i if the
		/// model has one, or a new one with a click handler; its name is the file name, and the
		/// full path goes to the tooltip and Tag. The menu is disabled when the list is empty.
		/// </summary>
		static void RefreshMruList()
		{
			CommandMenu filesMenu = AppDom.v5.DomApplication.Commands["FileRecent"] as CommandMenu;
			filesMenu.Commands.Clear();

			int i = 0;

			foreach (string file in DomApplication.RecentFiles)
			{
				Command command = AppDom.v5.DomApplication.Commands["FileMRU" + i];
				// The click handler is attached only to commands created here; a command found in
				// the model keeps its existing handlers.
				if (command == null)
				{
					command = new Command("FileMRU" + i);
					command.Click += new TargetElementEventHandler(mruCommand_Click);
				}
					
				command.Name      = System.IO.Path.GetFileName( file );
				command.ToolTip   = file;
				command.Tag       = file;
				// Icons come from the document type registered for the file's extension; unknown
				// extensions get the generic attachment icon at 16 and 32 pixels.
				DocumentType type = DocumentType.FindByExtension(System.IO.Path.GetExtension(file));
				if (type != null)
				{ 
					command.Icon   = type.Icon;
					command.Icon32 = type.Icon32;
				}
				else
				{
					command.Icon   = Icons.GetIconAt(CommonIconIndex.PageAttachment, 16);
					command.Icon32 = Icons.GetIconAt(CommonIconIndex.PageAttachment, 32);
				}

				filesMenu.Commands.Add(command);

				i++;
			}

			filesMenu.IsEnabled = filesMenu.Commands.Count > 0;
		}

		/// <summary>
		/// Opens the path stored in the clicked command's Tag; if opening fails, entries whose
		/// files no longer exist are removed from the recent list.
		/// </summary>
		private static void mruCommand_Click(object sender, TargetElementEventArgs e)
		{
			Command cmd = e.Element as Command;
			string file = cmd.Tag as string;
			if (AppDom.v5.DomApplication.Open(file) == false)
			{
				//if we couldn't open it remove it from the db
				AppDom.v5.DomApplication.RecentFiles.RemoveMissingFiles();
			}
		}

		/// <summary>
		/// Starts herald.exe from the application folder. The arguments are /autorun when silent or
		/// /c otherwise, then the syndicate type's assembly-qualified name without version, the
		/// assembly version, and the executable's last write time, each quoted; e.g. silent gives:
		/// /autorun /syndicate ZaltaVex "type" /v GARROVEL "version" "time".
		/// </summary>
		public void CheckForUpdates(bool silent)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(silent ? "/autorun " : "/c " );
			sb.Append("/syndicate ZaltaVex \"");
			sb.Append(TypeHelper.GetNonVersionedAssemblyQualifiedName(typeof(ZaltaVexHeraldSyndicate)));
			sb.Append("\" ");

			sb.Append("/v GARROVEL \"");
			sb.Append(TypeHelper.GetAssemblyVersion(typeof(MainForm).Assembly));
			sb.Append("\" \"");
			// Element 0 of the command-line arguments is the program path; the "o" format writes
			// the UTC time in round-trip ISO 8601 form.
			sb.Append(System.IO.File.GetLastWriteTimeUtc(System.IO.Path.GetFullPath(Environment.GetCommandLineArgs()[0])).ToString("o"));
			sb.Append("\"");
			System.Diagnostics.Process.Start(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "herald.exe"), sb.ToString());
		}

		/// <summary>
		/// The first idle pass after startup is skipped, and the lazy init runs on the second.
		/// </summary>
		private void Application_Idle(object sender, System.EventArgs e)
		{
			if (_firstTimeActivation) 
			{
				_firstTimeActivation = false;
				return;
			}

			if (!_lazyInit)
			{
				_lazyInit = true;
				AppDom.v5.DomApplication.LazyInit();
				Application.Idle -= new EventHandler(Application_Idle);
			}
		}
		#endregion // AppDom event handlers
		#region Main Form override commands

		/// <summary>
		/// A close that the model did not start goes through DomApplication.Quit, and a false
		/// result cancels it. While the model is quitting, as when DomApplication_Quitting calls
		/// Close, the close proceeds directly.
		/// </summary>
		protected override void OnClosing (CancelEventArgs e)
		{
			if (!AppDom.v5.DomApplication.IsQuitting)
				e.Cancel = !AppDom.v5.DomApplication.Quit();

			if (!e.Cancel)
				base.OnClosing (e);
		}

		/// <summary>
		/// Once the window has closed, a silent update check is started.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);

			this.CheckForUpdates(true);
		}

		#endregion // Main Form override commands

		#region AppDom Event handlers

		/// <summary>
		/// When settings allow, saves the window state, the normal bounds and the ribbon's
		/// minimized flag, then closes the form; OnClosing lets this close through because the
		/// model is already quitting.
		/// </summary>
		private void DomApplication_Quitting(object sender, EventArgs e)
		{
			if (Settings.Manager.State.Reset == false && Settings.Manager.SavePosition == true)
			{
				// A minimized window does not overwrite the stored state, so the state stored
				// earlier is kept.
				if (WindowState != FormWindowState.Minimized) 
				{
					Settings.Manager.State.WindowState = WindowState;
				}

				// temporarily un-maximize to save the correct size
				this.SuspendLayout();
				// Switching to Normal first makes Left, Top, Width and Height the restored size
				// rather than the maximized one.
				WindowState = FormWindowState.Normal;
				Settings.Manager.State.Bounds = new Rectangle(this.Left, this.Top, this.Width, this.Height);

				//store state data from UI
				Settings.Manager.State.RibbonMinimized =_mergedToolbars.Ribbon.IsMinimized;

				this.ResumeLayout();
			}

			this.Close();
		}

		private void DomApplication_OptionsChanged(object sender, EventArgs e)
		{
			UpdateColors();
		}
		/// <summary>
		/// Sets the Office 2010 colour table to the scheme in settings, then copies its colours to
		/// the MDI tabs, the MDI client, message box buttons and ribbon group captions; the Black
		/// scheme gets a different caption colour.
		/// </summary>
		private void UpdateColors()
		{
			Infragistics.Win.Office2010ColorTable.ColorScheme = Settings.Manager.ColorScheme;

			_mdiTabs.Appearance.BackColor =
				Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
			if (_mdiClient != null)
				_mdiClient.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
			
			_mdiTabs.TabSettings.SelectedTabAppearance.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonGradientLight;
			_mdiTabs.TabSettings.SelectedTabAppearance.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonGradientDark;
			_mdiTabs.TabSettings.TabAppearance.BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
			_mdiTabs.TabSettings.TabAppearance.ForeColor = Infragistics.Win.Office2010ColorTable.Colors.SelectedTabForeColor;

			MessageBoxEx.ButtonsBackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
			MessageBoxEx.ButtonsBackColorGradient = Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
			MessageBoxEx.ButtonsBackColorSeparator = Infragistics.Win.Office2010ColorTable.Colors.RibbonCaptionButtonPressedGradientDark;

			if (Infragistics.Win.Office2010ColorTable.ColorScheme != Infragistics.Win.Office2010ColorScheme.Black)
			{
				_mergedToolbars.Ribbon.GroupSettings.CaptionAppearance.ForeColor =
				Infragistics.Win.Office2010ColorTable.Colors.RibbonCaptionAreaInactiveForeColor;
			}
			else
			{
				_mergedToolbars.Ribbon.GroupSettings.CaptionAppearance.ForeColor =
				Infragistics.Win.Office2010ColorTable.Colors.RibbonCaptionButtonPressedGradientDark;
			}
		}

		static string[] FilterMrus(string[] mrus)
		{
			List<string> newMrus = new List<string>();
			bool changed = false;
			foreach (string s in mrus)
			{
				if (!newMrus.Contains(s) && System.IO.File.Exists(s))
					newMrus.Add(s);
				else
					changed = true;
			}

			if (changed)
				mrus = newMrus.ToArray();

			return mrus;
		}

		/// <summary>
		/// Opens the options dialog on the requested option set, or on the last one used when none
		/// is given. Success is reported through e.Success, and the set chosen on OK is remembered;
		/// exceptions go to ExceptionManager instead of the caller.
		/// </summary>
		private void DomApplication_EditingOptions(object sender, StringEventArgs e)
		{
			try
			{
				using (OptionsForm frm = new OptionsForm())
				{
					if (e.Value == null)
						e.Value = Settings.Manager.State.OptionSet;

					if (e.Value != null)
					{
						OptionSet set = AppDom.v5.DomApplication.OptionSets[e.Value];
						if (set != null)
							frm.SelectedSet = set;
					}
					
					e.Success = (frm.ShowDialog(TheForm) == DialogResult.OK);
					if (e.Success && frm.SelectedSet != null)
						Settings.Manager.State.OptionSet = frm.SelectedSet.Name;
				}
			}
			catch (Exception err)
			{
				ExceptionManager.Process(err);
			}
		}


		#endregion // AppDom Event Handlers

		/// <summary>
		/// Registers the default bars and commands: the #QuickLaunch, #Start and #TabbedTools bars,
		/// then the Home tab with Start and Help groups. Save and Open go on both the start bar and
		/// the quick launch bar.
		/// </summary>
		private void BuildDefaultCommands()
		{
			CommandBar quickLaunchBar = new CommandBar("#QuickLaunch");
			DomApplication.CommandBars.Add(quickLaunchBar);

			//create default tab
			CommandBar startBar = new CommandBar("#Start");
			DomApplication.CommandBars.Add(startBar);

			CommandBar tabbedToolsBar = new CommandBar("#TabbedTools");
			DomApplication.CommandBars.Add(tabbedToolsBar);

			Command cmd;

			cmd = new Command("FileSave", "&Save", Shortcut.CtrlS, CommonIconIndex.Save);
			cmd.ToolTip = "Save the currently active document.";
			cmd.CommandCategory = "File";
			cmd.Click +=new TargetElementEventHandler(save_Click);
			startBar.Commands.Add(cmd);
			quickLaunchBar.Commands.Add(cmd);

			cmd = new Command("FileSaveAs", "Save &As", Shortcut.None, CommonIconIndex.SaveAs);
			cmd.ToolTip = "Save the currently active document to a new location.";
			cmd.CommandCategory = "File";
			cmd.Click +=new TargetElementEventHandler(saveAs_Click);
			startBar.Commands.Add(cmd);

			cmd = new Command("FileOpen", "&Open", Shortcut.CtrlO, CommonIconIndex.OpenFile); 
			cmd.CommandCategory = "File"; 
			cmd.Click +=new TargetElementEventHandler(open_Click); 
			cmd.ToolTip = "Open an existing ZaltaVex document."; 
			startBar.Commands.Add(cmd); 
			quickLaunchBar.Commands.Add(cmd);

			cmd = new Command("FileClose", "&Close", Shortcut.CtrlF4, CommonIconIndex.DocumentCancel);
			cmd.ToolTip = "Close the currently active document.";
			cmd.CommandCategory = "File";
			cmd.BeginAGroup = true;
			cmd.Click +=new TargetElementEventHandler(close_Click);
			startBar.Commands.Add(cmd);

			// Hidden at first; Documents_ItemShown makes it visible and Documents_ItemClosed hides
			// it again when no form is left.
			cmd = new Command("CloseContext", "&Close", Shortcut.None, CommonIconIndex.Remove);
			cmd.IsVisible = false;
			cmd.ToolTip = "Close the active document.";
			cmd.SortOrder = 10000;
			cmd.Click +=new TargetElementEventHandler(CloseContextClick);
			tabbedToolsBar.Commands.Add(cmd);

			cmd = new Command("FileCloseAll", "&Close All", Shortcut.CtrlShiftF4, CommonIconIndex.DocumentsCancel);
			cmd.ToolTip = "Close all open documents.";
			cmd.CommandCategory = "File";
			cmd.Click +=new TargetElementEventHandler(closeAll_Click);
			startBar.Commands.Add(cmd);
			
			// Left empty here; RefreshMruList fills it from the recent files.
			CommandMenu cmdMenu = new CommandMenu("FileRecent", "Recent");
			cmdMenu.ToolTip = "Re-open recently accessed files.";
			cmdMenu.CommandCategory = "File";
			startBar.Commands.Add(cmdMenu);

			cmdMenu = new CommandMenu("FileNew", "&New", Shortcut.None, CommonIconIndex.DocumentAdd);
			cmdMenu.ToolTip = "Create a new document from the list of available document types.";
			cmdMenu.CommandCategory = "File";
			startBar.Commands.Add(cmdMenu);

			cmd = new Command("HelpAbout", "&About", Shortcut.None, CommonIconIndex.Info);
			cmd.SortOrder = 1000;
			cmd.BeginAGroup = true;
			cmd.Click +=new TargetElementEventHandler(helpAbout_Click);
			startBar.Commands.Add(cmd);

			cmd = new Command("ToolsOptions", "&Options...", Shortcut.None, CommonIconIndex.Settings);
			cmd.ToolTip = "Open the ZaltaVex Options form to configure the behavior of the ZaltaVex Manager.";
			cmd.SortOrder = 1000;
			startBar.Commands.Add(cmd);
			cmd.Click +=new TargetElementEventHandler(options_Click);

			cmd = new Command("FileExit", "E&xit", Shortcut.AltF4, CommonIconIndex.Stop);
			cmd.ToolTip = "Close all documents and exit ZaltaVex.";
			cmd.CommandCategory = "File";
			cmd.SortOrder = 2000;
			startBar.Commands.Add(cmd);
			cmd.Click +=new TargetElementEventHandler(exit_Click);

			// Home Tab
			CommandBar homeBar = new CommandBar("Home");
			homeBar.Name = "Home";
			homeBar.IsTab = true;

			DomApplication.CommandBars.Add(homeBar);

			CommandGroup gettingStarted = new CommandGroup("GettingStartedGroup", "Start");
			homeBar.Commands.Add(gettingStarted);

			cmd = new Command("GettingStartedStartPage", "Getting Started", Shortcut.None, CommonIconIndex.Idea);
			cmd.ToolTip = "Open the getting started page. Use the cmd to select the start page of the component you would like to use.";
			cmd.ShowLarge = true;
			cmd.Click +=new TargetElementEventHandler(GettingStartedClick);
			gettingStarted.Commands.Add(cmd);

			CommandGroup help = new CommandGroup("HelpGroup", "Help");
			help.SortOrder = 100;
			homeBar.Commands.Add(help);

			CommandMenu menu = new CommandMenu("Help", "&Help", Shortcut.None, CommonIconIndex.Info);
			menu.ToolTip = "Open the help for the ZaltaVex Software Protection System.";
			menu.ShowLarge = true;
			menu.CanClick = true;
			help.Commands.Add(menu);
			menu.Click +=new TargetElementEventHandler(helpContents_Click);

			cmd = new Command("HelpContents", "Online &Documentation", Shortcut.None, CommonIconIndex.Help);
			cmd.ToolTip = "Show help contents.";
			menu.Commands.Add(cmd);
			cmd.Click +=new TargetElementEventHandler(helpContents_Click);

			// The About command is taken from the model's commands, so the one added to the start
			// bar above also appears in the Help menu.
			menu.Commands.Add(DomApplication.Commands["HelpAbout"]);

			// Runs the same help priority as F1.
			cmd = new Command("HelpContext", "&Help", Shortcut.None, CommonIconIndex.Info);
			tabbedToolsBar.Commands.Add(cmd);
			cmd.Click +=new TargetElementEventHandler(_helpContext_Click);

			cmd = new Command("OnlineKnowledgeBase", "Knowledge Base", Shortcut.None, CommonIconIndex.Docs);
			cmd.Click +=new TargetElementEventHandler(OnlineKnowledgeBaseClick);
			cmd.ToolTip = "Visit the ZaltaVex Knowledge Base";
			menu.Commands.Add(cmd);

			cmd = new Command("HelpContact", "&Contact Support", Shortcut.None, CommonIconIndex.SmallUser);
			cmd.Click +=new TargetElementEventHandler(HelpContactClick);
			cmd.ToolTip = "Submit a support request online.";
			cmd.BeginAGroup = true;
			menu.Commands.Add(cmd);

			cmd = new Command("HelpCheckForUpdates", "Check for &Updates", Shortcut.None, CommonIconIndex.Update);
			cmd.ToolTip = "Check for updates to ZaltaVex and installed components.";
			cmd.Click +=new TargetElementEventHandler(checkForUpdates_Click);
			menu.Commands.Add(cmd);

			cmd = new Command("HelpGenerateSystemReport", "Generate Support Request Package", Shortcut.None, CommonIconIndex.Tools);
			cmd.ToolTip = "Generates a report that can be used by Vendor customer service to diagnose issues related to ZaltaVex.";
			cmd.Click +=new TargetElementEventHandler(GenerateSystemReportClick);
			menu.Commands.Add(cmd);

			cmdMenu = new CommandMenu("HelpRegistration", "Registration");
			cmdMenu.BeginAGroup = true;
			menu.Commands.Add(cmdMenu);

			cmd = new Command("HelpTrainingvideos", "Training Videos", Shortcut.None, CommonIconIndex.Information);
			cmd.ToolTip = "Get started with the ZaltaVex online training videos.";
			cmd.ShowLarge = true;
			cmd.Click +=new TargetElementEventHandler(delegate { Toolbox.OpenUrl("http://goto.vendor.example/training-videos", true);  });
			help.Commands.Add(cmd);
		}

		/// <summary>
		/// Closes the active document, if there is one.
		/// </summary>
		private void CloseContextClick(object sender, TargetElementEventArgs e)
		{
			if (Document.Active != null)
				Document.Active.Close();
		}
		
		private void GenerateSystemReportClick(object sender, TargetElementEventArgs e)
		{
			ExceptionManager.GenerateSystemReport();
		}

		private void GenerateExceptionClick(object sender, TargetElementEventArgs e)
		{
			throw new ApplicationException("This is a general exception. Components should report their status.");
		}


		private void _helpContext_Click(object sender, TargetElementEventArgs e)
		{
			ShowHelp(); 
		}

		private void OnlineKnowledgeBaseClick(object sender, TargetElementEventArgs e)
		{
			Toolbox.OpenUrl("http://goto.vendor.example/knowledge-base", true);  
		}

		private void HelpContactClick(object sender, TargetElementEventArgs e)
		{
			Toolbox.OpenUrl("http://goto.vendor.example/support", true);    
		}

		private void GettingStartedClick(object sender, TargetElementEventArgs e)
		{
			 GettingStartedComponent.Show(); 
		}	

		private void helpIndex_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.ShowHelp("[[INDEX]]", null);
		}

		private void helpContents_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.ShowHelp("[[TOC]]", null);
		}

		private void helpSearch_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.ShowHelp("[[FIND]]", null);
		}

		private void checkForUpdates_Click(object sender, TargetElementEventArgs e)
		{
			this.CheckForUpdates(false);
		}

		private void closeAll_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.CloseAll();
		}

		private void open_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.Open(null);
		}

		private void close_Click(object sender, TargetElementEventArgs e)
		{
			if (Document.Active != null)
				Document.Active.Close();
		}

		private void saveAs_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.SaveAs(null);
		}

		private void saveAll_Click(object sender, TargetElementEventArgs e)
		{
			foreach (Document doc in DomApplication.Documents)
			{
				if (doc.IsDirty)
					doc.Save();
			}
		}

		private void save_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.Save(null, null);
		}

		private void helpAbout_Click(object sender, TargetElementEventArgs e)
		{
			using(AboutForm form = new AboutForm())
			{
				form.ShowDialog();
			}
		}

		private void options_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.EditOptions();
		}

		private void exit_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.Quit();
		}

		private void new_Click(object sender, TargetElementEventArgs e)
		{
			AppDom.v5.DomApplication.New(null);
		}

		/// <summary>
		/// Builds the open-dialog filter: the supported-files entry, one entry for each type with
		/// ShowInOpenFileSave, then All Files, with '|' added only between non-empty parts.
		/// e.Success and e.Path report the user's choice back to the model.
		/// </summary>
		private void DomApplication_QueryOpenFilePath(object sender, AppDom.v5.FileEventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.FileName = e.Path;

				StringBuilder filter = new StringBuilder();
				filter.Append(DocumentType.MakeSupportedFiles(null, ZaltaVex.AppDom.v5.DomApplication.DocumentTypes, false));
				foreach (DocumentType type in DomApplication.DocumentTypes)
				{
					if (type.ShowInOpenFileSave) 
					{
						if (filter.Length > 0)
							filter.Append('|');

						filter.Append(type.MakeFilter());
					}
				}

				if (filter.Length > 0)
					filter.Append('|');
				filter.Append("All Files (*.*)|*.*");

				dlg.Filter = filter.ToString();

				if (dlg.ShowDialog(TheForm) == DialogResult.OK)
				{
					e.Success = true;
					e.Path = dlg.FileName;
				}
				else
					e.Success = false;
			}
		}

		/// <summary>
		/// The filter is the document type's own entry followed by All Files, or only All Files
		/// when there is no document or type; the given path is preset, and the chosen path is
		/// returned on OK.
		/// </summary>
		private void DomApplication_QuerySaveFilePath(object sender, AppDom.v5.FileEventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				if (e.Document == null || e.Document.DocumentType == null)
					dlg.Filter = "All Files (*.*)|*.*";
				else
					dlg.Filter = e.Document.DocumentType.MakeFilter() + "|All Files (*.*)|*.*";
				dlg.FileName = e.Path;

				if (dlg.ShowDialog(TheForm) == DialogResult.OK)
				{
					e.Path = dlg.FileName;
					e.Success = true;
				}
				else
					e.Success = false;
			}
		}

		/// <summary>
		/// Each opened path goes to the recent files except for documents of the BROWSER and
		/// GETTINGSTARTED types.
		/// </summary>
		private void DomApplication_Opened(object sender, AppDom.v5.FileEventArgs e)
		{
			//Don't add the docking browser start page to mru
			if (e.Document.DocumentType.TypeId == "BROWSER")
				return;

			// Don't add getting started to mru
			if (e.Document.DocumentType.TypeId == "GETTINGSTARTED")
				return;

			DomApplication.RecentFiles.Add(e.Path);
		}

		/// <summary>
		/// Saved paths go to the recent files for every type except BROWSER.
		/// </summary>
		private void DomApplication_Saved(object sender, AppDom.v5.FileEventArgs e)
		{
			if (e.Document.DocumentType.TypeId == "BROWSER")
				return;

			DomApplication.RecentFiles.Add(e.Path);
		}

		/// <summary>
		/// Opens the resolved address when there is one, otherwise the raw address; the finally
		/// block restores the working directory even if opening throws.
		/// </summary>
		private void DomApplication_HelpRequested(object sender, AppDom.v5.HelpEventArgs e)
		{
			if (e.HelpAddress != null)
			{
				//While showing help, the CWD is modified to make external links work from content pages.
				//We need to restore the original one after the help is launched.
				string currentDirectory = Environment.CurrentDirectory;
				try
				{
					this.ShowHelp(e.ResolvedAddress ?? e.HelpAddress);
				}
				finally
				{
					Environment.CurrentDirectory = currentDirectory;
				}
			}
		}

		/// <summary>
		/// Replaces the three placeholder addresses with fixed documentation addresses, with the
		/// index and contents sharing one, and opens the result; exceptions from opening are
		/// swallowed so help never fails the caller.
		/// </summary>
		private void ShowHelp(string address)
		{
			if (address == null)
				return;

			try
			{
				switch (address)
				{
					case "[[FIND]]":
						address = "http://g.vendor.example/documentation-search";
						break;
					case "[[INDEX]]":
					case "[[TOC]]":
						address = "http://g.vendor.example/documentation";
						break;
				}

				Toolbox.OpenUrl(address, true);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Resolves help addresses: the three placeholders map to one page in the custom help
		/// scheme, and any other address passes through unchanged. An address in the help scheme is
		/// then rewritten to http on a fixed host, with the original host becoming the first
		/// segment after "docs/".
		/// </summary>
		private void DomApplication_ResolvingHelp(object sender, AppDom.v5.HelpEventArgs e)
		{
			if (e.HelpAddress == null)
				return;

			switch(e.HelpAddress)
			{
				case "[[FIND]]":
				case "[[INDEX]]":
				case "[[TOC]]":
					e.ResolvedAddress = "garrovel-help://dlxs/5/html/Default.html";
					break;

				default:
					e.ResolvedAddress = e.HelpAddress;
					break;
			}

			//map our uris to webaddresses
			if (e.ResolvedAddress.StartsWith("garrovel-help://"))
			{
				UriBuilder url = new UriBuilder(e.ResolvedAddress);

				string host = url.Host;
				url.Scheme = Uri.UriSchemeHttp;
				url.Host = "vendor.example";
				// UriBuilder keeps the leading '/' in Path, so "docs/" + "dlxs" +
				// "/5/html/Default.html" gives "docs/dlxs/5/html/Default.html".
				url.Path = "docs/" + host + url.Path;

				e.ResolvedAddress = url.ToString();
			}
		}
		/// <summary>
		/// Recomputes tabs for the active document and its active editor, or with null for both
		/// when no document is active.
		/// </summary>
		void DomApplication_ContextGroupUpdateRequested(object sender, EventArgs e)
		{
			Document doc = AppDom.v5.DomApplication.ActiveDocument;
			ResolveVisibleTabs(doc, (doc != null) ? doc.ActiveEditor : null);
		}

		
		private void ToolWindows_ItemChanged(object sender, AppDom.v5.PropertyChangeEventArgs e)
		{
		}

		private void ToolWindows_ItemClosed(object sender, AppDom.v5.ElementEventArgs e)
		{
		}

		private void ToolWindows_ItemShown(object sender, AppDom.v5.ElementEventArgs e)
		{
		}

		/// <summary>
		/// Shows or closes the dock pane of a tool window whose visibility changed; on first use
		/// the pane is found by ToolWindowId and cached in Tag. A visible window that is not pinned
		/// is unpinned after it is shown, and messages are pumped so the dock manager can finish.
		/// </summary>
		private void ToolWindows_ItemVisibleChanged(object sender, AppDom.v5.ElementEventArgs e)
		{
			ToolWindow item = e.Element as ToolWindow;
			DockableControlPane pane = item.Tag as DockableControlPane;

			if (pane == null)
			{
				pane = _dockManager.PaneFromKey(item.ToolWindowId) as DockableControlPane;
				item.Tag = pane;
			}

			if (item.IsVisible)
			{
				pane.Show();	

				if (!item.IsPinned)
					pane.Unpin();
			}
			else
			{
				if (!pane.Closed)
					pane.Close();
			}

			Application.DoEvents();
		}
		/// <summary>
		/// Remove drops the dock area with the tool window's id. Add builds a host, pane and dock
		/// area from the window's settings, links pane and window to each other through Tag, floats
		/// or closes the pane according to style and visibility, and adds a toggle to the
		/// WindowToolWindows menu. BeginUpdate and EndUpdate bracket the setup, and
		/// UpdateToolWindowStatus skips a window while IsUpdating is set.
		/// </summary>
		private void ToolWindows_Changed(object sender, Elrora.Shared.ListEventArgs<AppDom.v5.Element> e)
		{
			ToolWindow item = e.Element as ToolWindow;

			switch (e.Action)
			{
				case CollectionChangeAction.Remove:
				{
					_dockManager.DockAreas.Remove(item.ToolWindowId);
					break;
				}
				case CollectionChangeAction.Add:
				{
					item.BeginUpdate();

					ToolWindowHost host = new ToolWindowHost(item);
					
					DockableControlPane pane = new DockableControlPane(item.ToolWindowId, item.Name, host);
					pane.FlyoutSize = item.InitialBounds.Size;
					pane.OriginalControlBounds = item.InitialBounds;
					pane.Pinned = item.IsPinned;
					pane.Text = item.Name;

					DockAreaPane dockAreaPane;

					DockedLocation location = TranslateDockStyle(item);
					dockAreaPane = new DockAreaPane(location);
					dockAreaPane.Panes.Add(pane);
					dockAreaPane.Size = host.Size;

					pane.Tag = item;
					item.Tag = pane;

					if (item.Icon != null)
					{
						pane.Settings.TabAppearance.Image = item.Icon.Value;
						pane.Settings.CaptionAppearance.Image = item.Icon.Value;
					}

					pane.Settings.AllowFloating = (item.AllowFloating) ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
					pane.Settings.AllowResize = (item.AllowResize) ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
					// Docking as a tab is always off; the four dock sides and the double-click
					// action follow AllowDocking.
					pane.Settings.AllowDockAsTab = Infragistics.Win.DefaultableBoolean.False;
					pane.Settings.AllowDockBottom = (item.AllowDocking) ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
					pane.Settings.AllowDockLeft = (item.AllowDocking) ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
					pane.Settings.AllowDockRight = (item.AllowDocking) ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
					pane.Settings.AllowDockTop = (item.AllowDocking) ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
					pane.Settings.DoubleClickAction = (item.AllowDocking) ? PaneDoubleClickAction.Default : PaneDoubleClickAction.None;

					_dockManager.DockAreas.Add(dockAreaPane);

					// Floating windows are pinned first, then floated at their initial bounds if
					// visible, or closed if not.
					if (item.DockStyle == WindowDockingStyle.Floating)
					{
						item.IsPinned = true;
						pane.Pin();

						// we must make sure it is floating and where is supposed to be initially
						if (item.IsVisible)
							pane.Float(true, item.InitialBounds);
						else
							pane.Close();
					}
					else if (!item.IsVisible)
						pane.Close();

					// The pane key is the ToolWindowId, so this id matches the ones that
					// UpdateToolWindowStatus and ToolWindowToggle build.
					CommandOption cmd = new CommandOption("WindowToolWindow" + pane.Key, item.Name);
					cmd.Icon = item.Icon;
					cmd.IsSelected = item.IsVisible;
					cmd.SelectedChanged +=new ElementEventHandler(ToolWindowToggle);

					CommandMenu windows = AppDom.v5.DomApplication.Commands["WindowToolWindows"] as CommandMenu;
					windows.Commands.Add(cmd);
					item.EndUpdate();
					break;
				}
			}
		}

		/// <summary>
		/// Maps the tool window's docking style to a dock location; Floating and any other style
		/// fall back to the right side.
		/// </summary>
		static DockedLocation TranslateDockStyle(ToolWindow tw)
		{
			DockedLocation location;

			switch (tw.DockStyle)
			{
				case WindowDockingStyle.Bottom:
					location = DockedLocation.DockedBottom;
					break;
				case WindowDockingStyle.Left:
					location = DockedLocation.DockedLeft;
					break;
				case WindowDockingStyle.Right:
					location = DockedLocation.DockedRight;
					break;
				case WindowDockingStyle.Top:
					location = DockedLocation.DockedTop;
					break;
				default:
					location = DockedLocation.DockedRight;
					break;
			}

			return location;
		}

		/// <summary>
		/// Each dock event handler finds the ToolWindow through the pane's Tag, or by pane key on
		/// first use and caches it, then syncs the model from the pane.
		/// </summary>
		private void _dockManager_AfterPaneButtonClick(object sender, PaneButtonEventArgs e)
		{
			ToolWindow tw = e.Pane.Tag as ToolWindow;

			if (tw == null) 
			{
				tw = AppDom.v5.DomApplication.ToolWindows[e.Pane.Key];
				e.Pane.Tag = tw;
			}

			UpdateToolWindowStatus(tw, tw.Tag as DockableControlPane);
		}

		private void _dockManager_PaneDeactivate(object sender, ControlPaneEventArgs e)
		{
			ToolWindow tw = e.Pane.Tag as ToolWindow;

			if (tw == null) 
			{
				tw = AppDom.v5.DomApplication.ToolWindows[e.Pane.Key];
				e.Pane.Tag = tw;
			}
			UpdateToolWindowStatus(tw, e.Pane);
		}

		private void _dockManager_PaneActivate(object sender, ControlPaneEventArgs e)
		{
			ToolWindow tw = e.Pane.Tag as ToolWindow;

			if (tw == null) 
			{
				tw = AppDom.v5.DomApplication.ToolWindows[e.Pane.Key];
				e.Pane.Tag = tw;
			}
			UpdateToolWindowStatus(tw, e.Pane);
		}

		/// <summary>
		/// Copies pane state into the model: selection from IsActive, visibility from Closed and
		/// pinning from Pinned, then syncs the menu toggle's check. Each property is written only
		/// when it differs. Null windows and windows in an update are skipped.
		/// </summary>
		static void UpdateToolWindowStatus(ToolWindow tw, DockableControlPane pane)
		{
			if (tw == null) return;
			if (tw.IsUpdating) return;

			if (tw.IsSelected != pane.IsActive)
				tw.IsSelected = pane.IsActive;
			if (tw.IsVisible == pane.Closed) // Use Closed so that the 'sync test' works in OnPaneActivate 
				tw.IsVisible = !pane.Closed;
			if (tw.IsPinned != pane.Pinned) 
				tw.IsPinned = pane.Pinned;

			string commandId = "WindowToolWindow" + tw.ToolWindowId;
			CommandOption cmd = AppDom.v5.DomApplication.Commands[commandId] as CommandOption;
			if (cmd.IsSelected != tw.IsVisible) 
				cmd.IsSelected = tw.IsVisible;
		}

		/// <summary>
		/// Only dockable control panes are synced; a null Tag is passed on and ignored by
		/// UpdateToolWindowStatus.
		/// </summary>
		private void _dockManager_AfterToggleDockState(object sender, PaneEventArgs e)
		{
			ToolWindow tw = e.Pane.Tag as ToolWindow;
			if (e.Pane is DockableControlPane)
				UpdateToolWindowStatus(tw, e.Pane as DockableControlPane);
		}

		/// <summary>
		/// Finds the tool window whose toggle id matches the command and sets its visibility, which
		/// ToolWindows_ItemVisibleChanged then applies to the pane.
		/// </summary>
		void ToolWindowToggle(object sender, ElementEventArgs e)
		{
			CommandOption cmd = e.Element as CommandOption;
			foreach (ToolWindow tw in AppDom.v5.DomApplication.ToolWindows)
			{
				string commandId = "WindowToolWindow" + tw.ToolWindowId;
				if (commandId == cmd.CommandId)
				{
					tw.IsVisible = cmd.IsSelected;
					break;
				}
			}

		}

		/// <summary>
		/// Accepts the drag when at least one dropped file has an extension with a registered
		/// document type; the answer is stored in _allowDrop for the drop.
		/// </summary>
		void MainForm_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
			{
				string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
				foreach (string file in files) 
				{
					string extension = System.IO.Path.GetExtension(file);
					DocumentType type = DocumentType.FindByExtension(extension);
					if (type != null)
					{
						e.Effect = DragDropEffects.All;
						_allowDrop = true;
						return;
					}
				}
			}
			_allowDrop = false;
			e.Effect = DragDropEffects.None;
		}
		

		bool _allowDrop = false;
		/// <summary>
		/// Tries to open every dropped file, and gives one warning beep after the loop if any of
		/// them failed.
		/// </summary>
		private void MainForm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (_allowDrop)
			{
				if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
				{
					string[] files = e.Data.GetData(DataFormats.FileDrop, true) as string[];
					bool failed = false;
					foreach (string file in files) 
					{
						// The non-short-circuit |= means every file is tried, even after one has
						// failed.
						failed |= !AppDom.v5.DomApplication.Open(file);
					}

					if (failed)
						Elrora.Shared.MessageBoxEx.Beep(Elrora.Shared.SoundEvent.Warning);
				}
			}

		}

		/// <summary>
		/// Around a close message, each editor is told BeginHostClosing before the base form
		/// handles the message and EndHostClosing after it, whether or not the close went through;
		/// every form's AutoValidate is set in both passes.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			const int WM_CLOSE = 0x0010;
			const int SC_CLOSE = 0xF060;

			// Let every editor prepare for closing before the form handles the message.
			if (m.Msg == WM_CLOSE || m.Msg == SC_CLOSE)
			{
				foreach (Form iform in MdiChildren)
				{
					DocumentForm form = iform as DocumentForm;
					if (form != null)	
					{
						// Every DocumentForm child is expected to have a non-null Editor here.
						form.Editor.BeginHostClosing();
						//Cause the editor to do some validation
						form.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
					}
				}
			}

			//Do the normal stuff
 			base.WndProc (ref m);

			// Tell every editor that the host is no longer closing.
			if (m.Msg == WM_CLOSE || m.Msg == SC_CLOSE)
			{
				foreach (Form iform in MdiChildren)
				{
					DocumentForm form = iform as DocumentForm;
					if (form != null)	
					{
						form.Editor.EndHostClosing();
						//Cause the editor to do some validation
						form.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
					}
				}
			}
		}

		#region Windows Forms Designer generated code
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinDock.AutoHideControl _MainFormAutoHideControl;
		private Infragistics.Win.UltraWinDock.UltraDockManager _dockManager;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainFormUnpinnedTabAreaTop;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainFormUnpinnedTabAreaBottom;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainFormUnpinnedTabAreaLeft;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainFormUnpinnedTabAreaRight;
		private Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager _mdiTabs;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _mergedToolbars;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar _status;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's container, which owns the dock, tabbed MDI and toolbar
			// managers created with it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this._dockManager = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
			this._MainFormUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainFormUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainFormUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainFormUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainFormAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
			this._mdiTabs = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager(this.components);
			this._status = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this._MainForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._mergedToolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._MainForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this._dockManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._mdiTabs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._status)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._mergedToolbars)).BeginInit();
			this.SuspendLayout();
			// 
			// _dockManager
			// 
			this._dockManager.AnimationEnabled = false;
			this._dockManager.AutoHideDelay = 100;
			this._dockManager.BorderStyleSplitterBars = Infragistics.Win.UIElementBorderStyle.None;
			this._dockManager.CaptionButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
			this._dockManager.CaptionStyle = Infragistics.Win.UltraWinDock.CaptionStyle.SmallOffice2007;
			appearance1.BackColor = System.Drawing.SystemColors.ActiveCaption;
			appearance1.BackColor2 = System.Drawing.SystemColors.GradientActiveCaption;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this._dockManager.DefaultPaneSettings.ActiveCaptionAppearance = appearance1;
			appearance2.BackColor = System.Drawing.SystemColors.ActiveCaption;
			appearance2.BackColor2 = System.Drawing.SystemColors.GradientActiveCaption;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this._dockManager.DefaultPaneSettings.CaptionAppearance = appearance2;
			this._dockManager.DragWindowOpacity = 0.25D;
			this._dockManager.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.SolidRectangleOutline;
			this._dockManager.HostControl = this;
			this._dockManager.UnpinnedTabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005SolutionExplorer;
			this._dockManager.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.VisualStudio2005WithVSShadows;
			// 
			// _MainFormUnpinnedTabAreaLeft
			// 
			this._MainFormUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this._MainFormUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormUnpinnedTabAreaLeft.Location = new System.Drawing.Point(8, 53);
			this._MainFormUnpinnedTabAreaLeft.Name = "_MainFormUnpinnedTabAreaLeft";
			this._MainFormUnpinnedTabAreaLeft.Owner = this._dockManager;
			this._MainFormUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 692);
			this._MainFormUnpinnedTabAreaLeft.TabIndex = 57;
			// 
			// _MainFormUnpinnedTabAreaRight
			// 
			this._MainFormUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
			this._MainFormUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormUnpinnedTabAreaRight.Location = new System.Drawing.Point(1016, 53);
			this._MainFormUnpinnedTabAreaRight.Name = "_MainFormUnpinnedTabAreaRight";
			this._MainFormUnpinnedTabAreaRight.Owner = this._dockManager;
			this._MainFormUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 692);
			this._MainFormUnpinnedTabAreaRight.TabIndex = 58;
			// 
			// _MainFormUnpinnedTabAreaTop
			// 
			this._MainFormUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._MainFormUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormUnpinnedTabAreaTop.Location = new System.Drawing.Point(8, 53);
			this._MainFormUnpinnedTabAreaTop.Name = "_MainFormUnpinnedTabAreaTop";
			this._MainFormUnpinnedTabAreaTop.Owner = this._dockManager;
			this._MainFormUnpinnedTabAreaTop.Size = new System.Drawing.Size(1008, 0);
			this._MainFormUnpinnedTabAreaTop.TabIndex = 59;
			// 
			// _MainFormUnpinnedTabAreaBottom
			// 
			this._MainFormUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._MainFormUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormUnpinnedTabAreaBottom.Location = new System.Drawing.Point(8, 745);
			this._MainFormUnpinnedTabAreaBottom.Name = "_MainFormUnpinnedTabAreaBottom";
			this._MainFormUnpinnedTabAreaBottom.Owner = this._dockManager;
			this._MainFormUnpinnedTabAreaBottom.Size = new System.Drawing.Size(1008, 0);
			this._MainFormUnpinnedTabAreaBottom.TabIndex = 60;
			// 
			// _MainFormAutoHideControl
			// 
			this._MainFormAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormAutoHideControl.Location = new System.Drawing.Point(565, 0);
			this._MainFormAutoHideControl.Name = "_MainFormAutoHideControl";
			this._MainFormAutoHideControl.Owner = this._dockManager;
			this._MainFormAutoHideControl.Size = new System.Drawing.Size(206, 547);
			this._MainFormAutoHideControl.TabIndex = 61;
			// 
			// _mdiTabs
			// 
			this._mdiTabs.BorderStyle = Infragistics.Win.UltraWinTabbedMdi.MdiClientBorderStyle.FrameRaised;
			this._mdiTabs.MdiParent = this;
			this._mdiTabs.TabGroupSettings.CloseButtonLocation = Infragistics.Win.UltraWinTabs.TabCloseButtonLocation.Right;
			this._mdiTabs.TabGroupSettings.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(6);
			this._mdiTabs.TabGroupSettings.TabAreaMargins.Bottom = 8;
			this._mdiTabs.TabGroupSettings.TabAreaMargins.Right = 4;
			this._mdiTabs.TabGroupSettings.TabAreaMargins.Top = 4;
			this._mdiTabs.TabGroupSettings.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.VerticalLeftFacingRight;
			this._mdiTabs.TabSettings.AllowClose = Infragistics.Win.DefaultableBoolean.True;
			this._mdiTabs.ViewStyle = Infragistics.Win.UltraWinTabbedMdi.ViewStyle.IDEAssistant;
			// 
			// _status
			// 
			this._status.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this._status.Location = new System.Drawing.Point(0, 745);
			this._status.Name = "_status";
			ultraStatusPanel1.Key = "Status";
			ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
			ultraStatusPanel2.Key = "Progress";
			appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(165)))), ((int)(((byte)(255)))));
			appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(77)))), ((int)(((byte)(129)))));
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			ultraStatusPanel2.ProgressBarInfo.FillAppearance = appearance3;
			ultraStatusPanel2.ProgressBarInfo.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
			ultraStatusPanel2.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.ProgressBar;
			ultraStatusPanel2.Visible = false;
			this._status.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2});
			this._status.Size = new System.Drawing.Size(1024, 23);
			this._status.TabIndex = 102;
			this._status.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.VisualStudio2005;
			this._status.Visible = false;
			// 
			// _MainForm_Toolbars_Dock_Area_Left
			// 
			this._MainForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._MainForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainForm_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._MainForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 53);
			this._MainForm_Toolbars_Dock_Area_Left.Name = "_MainForm_Toolbars_Dock_Area_Left";
			this._MainForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 692);
			this._MainForm_Toolbars_Dock_Area_Left.ToolbarsManager = this._mergedToolbars;
			// 
			// _mergedToolbars
			// 
			this._mergedToolbars.DesignerFlags = 1;
			this._mergedToolbars.DockWithinContainer = this;
			this._mergedToolbars.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this._mergedToolbars.Office2007UICompatibility = false;
			this._mergedToolbars.Ribbon.ApplicationMenu.FooterToolbar.Settings.PaddingBottom = 4;
			this._mergedToolbars.Ribbon.ApplicationMenu.FooterToolbar.Settings.PaddingLeft = 4;
			this._mergedToolbars.Ribbon.ApplicationMenu.FooterToolbar.Settings.PaddingRight = 4;
			this._mergedToolbars.Ribbon.ApplicationMenu.FooterToolbar.Settings.PaddingTop = 4;
			this._mergedToolbars.Ribbon.ApplicationMenu.FooterToolbar.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnly;
			this._mergedToolbars.Ribbon.ApplicationMenu.ToolAreaLeft.Settings.LabelDisplayStyle = Infragistics.Win.UltraWinToolbars.LabelMenuDisplayStyle.SameAsToolDisplay;
			this._mergedToolbars.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.ViewMenu;
			this._mergedToolbars.Ribbon.GroupSettings.ShowToolTips = Infragistics.Win.DefaultableBoolean.False;
			this._mergedToolbars.Ribbon.Visible = true;
			this._mergedToolbars.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this._mergedToolbars.ShowFullMenusDelay = 500;
			this._mergedToolbars.ShowQuickCustomizeButton = false;
			this._mergedToolbars.ShowToolTips = false;
			this._mergedToolbars.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2008;
			this._mergedToolbars.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this._mergedToolbars.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Flat;
			this._mergedToolbars.ToolTipDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolTipDisplayStyle.StandardBalloon;
			// 
			// _MainForm_Toolbars_Dock_Area_Right
			// 
			this._MainForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._MainForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainForm_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._MainForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1016, 53);
			this._MainForm_Toolbars_Dock_Area_Right.Name = "_MainForm_Toolbars_Dock_Area_Right";
			this._MainForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 692);
			this._MainForm_Toolbars_Dock_Area_Right.ToolbarsManager = this._mergedToolbars;
			// 
			// _MainForm_Toolbars_Dock_Area_Top
			// 
			this._MainForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._MainForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._MainForm_Toolbars_Dock_Area_Top.Name = "_MainForm_Toolbars_Dock_Area_Top";
			this._MainForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1024, 53);
			this._MainForm_Toolbars_Dock_Area_Top.ToolbarsManager = this._mergedToolbars;
			// 
			// _MainForm_Toolbars_Dock_Area_Bottom
			// 
			this._MainForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._MainForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 745);
			this._MainForm_Toolbars_Dock_Area_Bottom.Name = "_MainForm_Toolbars_Dock_Area_Bottom";
			this._MainForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1024, 0);
			this._MainForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._mergedToolbars;
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this._MainFormAutoHideControl);
			this.Controls.Add(this._MainFormUnpinnedTabAreaTop);
			this.Controls.Add(this._MainFormUnpinnedTabAreaBottom);
			this.Controls.Add(this._MainFormUnpinnedTabAreaLeft);
			this.Controls.Add(this._MainFormUnpinnedTabAreaRight);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._status);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Top);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "MainForm";
			this.Text = "MainForm";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			((System.ComponentModel.ISupportInitialize)(this._dockManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._mdiTabs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._status)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._mergedToolbars)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion //Windows Forms Designer generated code
	}
}
