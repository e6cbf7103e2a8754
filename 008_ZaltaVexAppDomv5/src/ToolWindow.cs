/*
 * Describes a dockable tool window and keeps its visibility in line with the document that is
 * currently active. A ToolWindow holds its documents, the document types it is tied to and its
 * commands, and raises OnChanged when a property it tracks changes. Any command added to a window
 * is also registered with DomApplication.Commands. ToolWindowCollection finds windows by
 * ToolWindowId through a lazily built id-to-index table, which it drops on every change. It also
 * rejects a window whose id is already present.
 */
using System;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Resources;
using Elrora.Shared;
using System.Drawing.Design;

namespace ZaltaVex.AppDom.v5
{
	public class ToolWindow : ZaltaVex.AppDom.v5.Element {
		/// <summary>
		/// The id is left null so that ToolWindowId can still be assigned once later.
		/// </summary>
		public ToolWindow() : this(null, null, 0 ) {}
		public ToolWindow(string windowId, string name, CommonIconIndex icon) {
			_windowId = windowId;
			_name = name;
			_icon = icon;
			_documents = new DocumentCollection(this);
			_documentTypes = new DocumentTypeCollection();
			_commands = new CommandCollection(this);
			// Subscribing here means every command added to this window is mirrored into the
			// application-wide command list.
			_commands.Added += new ListEventHandler<Element>(_commands_Added);
			IsVisible = true;
		}
		public ToolWindow(string windowId, string name) : this(windowId, name, (CommonIconIndex)0) {}
		public ToolWindow(string windowId) : this (windowId, null, (CommonIconIndex)0) {}

		private DocumentTypeCollection _documentTypes = new DocumentTypeCollection();

		public string ToolWindowId {
			get { return _windowId; }
			set { 
                // Write-once rule: the id may only be set while it is still null, so a window
                // built with an id can never be renamed this way.
                if (_windowId != null) throw new AppDomException("E_PropertyIsReadOnly", "ToolWindowId");
				_windowId = value; 
			}
		}
		public string Name {
			// The name falls back to the id when no name was given, so ToolWindow("x") displays as
			// "x".
			get { return (_name == null ? _windowId : _name); }
			set { _name = value; OnChanged("Name"); }
		}
		public ImageOrIndex Icon {
			get { return _icon; }
			set { _icon = value; OnChanged("Icon"); }
		}
		public DocumentCollection Documents { 
			get { return _documents; }
		}
		public DocumentTypeCollection DocumentTypes { get { return _documentTypes; } }

		public ZaltaVex.AppDom.v5.WindowDockingStyle DockStyle {
			get { return _dockStyle;  }
			set { if (_dockStyle != value) { _dockStyle = value; OnChanged("DockStyle"); } }
		} private ZaltaVex.AppDom.v5.WindowDockingStyle _dockStyle = ZaltaVex.AppDom.v5.WindowDockingStyle.Right;

		public System.Windows.Forms.Control Control {
			get { return _control; }
			set { 
				if (_control != value) { 
					_control = value; OnChanged("Control");
					// The first non-null control fixes the initial bounds only if none were set
					// yet. Bounds assigned earlier through InitialBounds are kept, and later
					// controls never replace them.
					if (_control != null && _initialBounds == System.Drawing.Rectangle.Empty) _initialBounds = new System.Drawing.Rectangle(_control.Location, _control.Size);
				} 
			}
		} 

		public System.Drawing.Rectangle InitialBounds { get { return _initialBounds; } set { _initialBounds = value; } }
		private System.Drawing.Rectangle _initialBounds = System.Drawing.Rectangle.Empty;

		public bool IsPinned {
			get { return _isPinned; }
			set { if (_isPinned != value) { _isPinned = value; OnChanged("IsPinned"); } }
		} 

		public bool AllowDocking { get { return _allowDocking; } set { if (_allowDocking != value) { _allowDocking = value; OnChanged("AllowDocking"); } } }
		public bool AllowFloating { get { return _allowFloating; } set { if (_allowFloating != value) { _allowFloating = value; OnChanged("AllowFloating"); } } }
		public bool AllowResize { get { return _allowResize; } set { if (_allowResize != value) { _allowResize = value; OnChanged("AllowResize"); } } }
		private bool _allowDocking = true, _allowFloating = true, _allowResize = true;

		public CommandCollection Commands { get { return _commands; }
			set { _commands = value; }
		}

		public override string ToString() { return string.Format("[{0}] - {1}", ToolWindowId, GetType().Name);	}

		string _windowId, _name; ImageOrIndex _icon;
		DocumentCollection _documents;
		System.Windows.Forms.Control _control;
		private bool _isPinned;
		private CommandCollection _commands;

		protected internal override void OnAddedToCollection(ElementEventArgs e) {
			base.OnAddedToCollection(e);
			// A window that has just been added takes its visibility from the active document
			// straight away.
			UpdateFromDocumentStatus(Document.Active);
		}

		/// <summary>
		/// Visibility is changed only when the window is tied to at least one document type. For
		/// example, with types {A}, an active document of type A sets visibility to its IsSelected
		/// value. A document of type B is shown only if it is in Documents and selected, and a null
		/// document always hides the window.
		/// </summary>
		internal void UpdateFromDocumentStatus(Document doc) {
			if (_documentTypes.Count > 0) {
				if (doc != null && _documentTypes.Contains(doc.DocumentType)) IsVisible = doc.IsSelected;
				else if (_documents.Count > 0) {
					if (doc != null && _documents.Contains(doc)) IsVisible = doc.IsSelected;
					else IsVisible = false;
				} else IsVisible = false;
			}
		}

		private void _commands_Added(object sender, ListEventArgs<Element> e) {
			Command c = e.Element as Command;
			// The Contains check keeps a command from being registered twice when it is added to
			// more than one window.
			if (!DomApplication.Commands.Contains(c)) DomApplication.Commands.Add(c);
		}
	}

	public class ToolWindowCollection : ElementCollection {
		public ToolWindowCollection(object parent) : base(parent) {}
		protected ToolWindowCollection(ElementCollection source) : base(source) {}
		public ToolWindow this[string windowId] { get { 
			// Lookup goes through the id cache, and a missing id gives null instead of throwing.
			int i = IndexOfId(windowId);
			if (i == -1) return null; else return this[i] as ToolWindow;
		} }
		protected override void OnChanged(ListEventArgs<Element> e) {
			// Dropping the cache on any change keeps the stored indexes from going stale after
			// items are inserted, removed or moved. The next lookup rebuilds the cache from the
			// current order.
			_keyCache = null;
			base.OnChanged(e);
		}
		protected override void OnAdding(ListEventArgs<Element> e) {
			ToolWindow doc = e.Element as ToolWindow;
			// Duplicate ids are refused before the base class adds the item, so each id maps to
			// exactly one index.
			if (IndexOfId(doc.ToolWindowId) != -1) throw new AppDomException("E_ToolWindowAlreadyExists", doc.ToolWindowId);
			base.OnAdding(e);
		}
		public int IndexOfId(string windowId) {	InitKeyCache();
			object i = _keyCache[windowId];
			if (i == null) return -1; else return (int)i;
		}
		/// <summary>
		/// The cache is rebuilt in one pass. For example, windows "a" and "b" give {a:0, b:1}, and
		/// then IndexOfId("c") returns -1.
		/// </summary>
		private void InitKeyCache() {
			if (_keyCache == null) {
				int c = this.Count;
				_keyCache = new Hashtable(c);
				for (int i = 0; i < c; i++) {
					ToolWindow doc = this[i] as ToolWindow;
					_keyCache[doc.ToolWindowId] = i;
				}
			}
		}
		private Hashtable _keyCache;

		public event EventHandler RemovedOrphaned;
		protected virtual void OnRemovedOrphaned(System.EventArgs e) {
		  if ((RemovedOrphaned != null)) {
			RemovedOrphaned(this, e);
		  }
		}
	}

}
