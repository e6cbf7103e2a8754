/*
 * Defines a command bar element that holds commands, documents, document types and editor types,
 * and decides from the active document whether it is shown. Commands added to the bar are also
 * registered in DomApplication.Commands, and commands removed from that global list are dropped
 * from the bar. Checks run before each add: a tab bar accepts only command groups and any other
 * bar refuses them. Once the bar is placed in a collection, it starts listening for global
 * removals and syncs its visibility to Document.Active.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public sealed class CommandBar : Element
	{
		
		/// <summary>
		/// Raised only through AttachHost, whose arguments carry this bar and the control it is to
		/// be hosted on.
		/// </summary>
		public event ControlEventHandler AttachingHost;

		private void OnAttachingHost(ControlEventArgs e)
		{
			if (AttachingHost != null)
			{
				AttachingHost(this, e);
			}
		}

		private string _commandBarId;
		private string _name;
		private bool _isMainMenu;
		private bool _isTab;
		private bool _fillRow;

		private DocumentCollection _documents;
		private DocumentTypeCollection _documentTypes = new DocumentTypeCollection();
		private TypeCollection _editors;
		private CommandCollection _commands;
		private int _startRow = 1;
		private string _f1HelpTopic;

		#region Constructors

		/// <summary>
		/// The collection events are wired before any item can be added, so every command passes
		/// the tab or group check in _commands_Adding. A new bar starts visible.
		/// </summary>
		public CommandBar()
		{
			_documents = new DocumentCollection(this);
			// Selecting or deselecting any listed document sets IsVisible to that document's
			// IsSelected.
			_documents.ItemSelectedChanged += new ElementEventHandler(_documents_ItemSelectedChanged);
			_commands = new CommandCollection(this);
			_commands.Adding += new ListEventHandler<Element>(_commands_Adding);
			_commands.Added += new ListEventHandler<Element>(_commands_Added);
			_editors = new TypeCollection();
			this.IsVisible = true;
		}

		public CommandBar(string commandBarId)
			: this()
		{
			_commandBarId = commandBarId;
		}

		#endregion

		public string CommandBarId
		{
			get
			{
				return _commandBarId;
			}
			set
			{
				// The id is write-once: once it is non-null, any set throws E_PropertyIsReadOnly,
				// even with the same value. Assigning null while it is still null leaves it
				// settable.
				if (_commandBarId != null)
				{
					throw new AppDomException("E_PropertyIsReadOnly", "CommandBarId");
				}
				_commandBarId = value;
			}
		}

		public string Name
		{
			// Falls back to CommandBarId while no name is set or the name was set to null.
			get
			{
				if (_name != null)
					return _name;
				else
					return _commandBarId;
			}
			set
			{
				// Unlike the boolean setters, this raises Changed on every set, even when the
				// value is the same.
				_name = value;
				this.OnChanged("Name");
			}
		}

		public bool IsMainMenu
		{
			get
			{
				return _isMainMenu;
			}
			set
			{
				// Changed is raised only on a real change, and this pattern is repeated in IsTab,
				// FillRow and StartRow.
				if (_isMainMenu != value)
				{
					_isMainMenu = value;
                    OnChanged("IsMainMenu");
				}
			}
		}

		public bool IsTab
		{
			get
			{
				return _isTab;
			}
			set
			{
				if (_isTab != value)
				{
					_isTab = value;
					OnChanged("IsTab");
				}
			}
		}

		public bool FillRow
		{
			get
			{
				return _fillRow;
			}
			set
			{
				if (_fillRow != value)
				{
					_fillRow = value;
					OnChanged("FillRow");
				}
			}
		}

		public DocumentCollection Documents
		{
			get
			{
				return _documents;
			}
		}

		public DocumentTypeCollection DocumentTypes
		{
			get
			{
				return _documentTypes;
			}
		}

		public TypeCollection DocumentEditors
		{
			get
			{
				return _editors;
			}
		}
		
		public CommandCollection Commands
		{
			get
			{
				return _commands;
			}
		}

		public int StartRow
		{
			get
			{
				return _startRow;
			}
			set
			{
				if (_startRow != value)
				{
					_startRow = value;
					OnChanged("StartRow");
				}
			}
		}

		public string F1HelpTopic
		{
			get
			{
				return _f1HelpTopic;
			}
			set
			{
				// F1HelpTopic raises no change notification.
				_f1HelpTopic = value;
			}
		}

		public string ContextId { get; set; }
		/// <summary>
		/// A public delegate field, not an event, so assigning it replaces any earlier handler.
		/// </summary>
		public ContextBarEventHandler ShouldShowContextTabSync;

		/// <summary>
		/// The result is true unless both ContextId and ShouldShowContextTabSync are set. In that
		/// case the handler decides through e.ShouldShow, which starts false. For example, with
		/// ContextId "x" and a handler that never sets ShouldShow, the result is false.
		/// </summary>
		public bool ShouldShowContextBar(Document document, DocumentEditor editor)
		{
			if (ContextId == null)
			{
				return true;
			}
			else if (ShouldShowContextTabSync == null)
			{
				return true;
			}
			else
			{
				ContextBarEventArgs e = new ContextBarEventArgs(this, document, editor);
				ShouldShowContextTabSync(this, e);
				return e.ShouldShow;
			}
		}


		public void AttachHost(Control targetControl)
		{
			ControlEventArgs e = new ControlEventArgs(this, targetControl);
			OnAttachingHost(e);
		}

		private void _documents_ItemSelectedChanged(object sender, ElementEventArgs e)
		{
			// This assumes every element raising ItemSelectedChanged in Documents is a Document.
			Document doc = e.Element as Document;
			this.IsVisible = doc.IsSelected;
		}

		private void _commands_Added(object sender, ListEventArgs<Element> e)
		{
			Command cmd = e.Element as Command;
			// Every command added to the bar ends up in the global list, and a command already
			// present there is not added twice.
			if (!DomApplication.Commands.Contains(cmd))
			{
				DomApplication.Commands.Add(cmd);
			}
		}

		/// <summary>
		/// Throws before the command is inserted. IsTab is read at add time, so changing IsTab
		/// later does not recheck commands already held.
		/// </summary>
		private void _commands_Adding(object sender, ListEventArgs<Element> e)
		{
			if (IsTab)
			{
				if (!(e.Element is CommandGroup))
				{
					throw new AppDomException("E_CanOnlyAddCommandGroup");
				}
			}
			else
			{
				if (e.Element is CommandGroup)
				{
					throw new AppDomException("E_CannotAddCommandGroup");
				}
			}
		}

		protected internal override void OnAddedToCollection(ElementEventArgs e)
		{
			base.OnAddedToCollection(e);
			// Subscribes on every addition to a collection, so global removals reach
			// Commands_Removed from then on.
			DomApplication.Commands.Removed += new ListEventHandler<Element>(Commands_Removed);
            // Runs only after the bar is in a collection, so its visibility matches the active
            // document straight away.
            this.UpdateFromDocumentStatus(Document.Active);
		}

		private void Commands_Removed(object sender, ListEventArgs<Element> e)
		{
			Command cmd = e.Element as Command;
			if (cmd != null && _commands.Contains(cmd))
			{
				_commands.Remove(cmd);
			}
		}
		
		/// <summary>
		/// Only non-tab bars are affected, since a tab bar returns at once. The result starts from
		/// the current IsVisible. If DocumentTypes is non-empty, the bar is shown only when the
		/// document's type is listed, or the document is in Documents, and the document is
		/// selected. A non-empty DocumentEditors then also requires the active editor's runtime
		/// type to be listed. With neither filter set, visibility is unchanged. Example:
		/// DocumentTypes {A} and a selected document of type A gives visible, while type B not in
		/// Documents gives hidden.
		/// </summary>
		internal void UpdateFromDocumentStatus(Document doc)
		{
			if (this.IsTab)
			{
				return;
			}

			bool enabled = IsTab ? IsEnabled : IsVisible;

			if (_documentTypes.Count > 0)
			{
                if (doc != null && _documentTypes.Contains(doc.DocumentType))
				{
					enabled = doc.IsSelected;
				}
                else if (_documents.Count > 0)
				{
                    if (doc != null && _documents.Contains(doc))
					{
						enabled = doc.IsSelected;
					}
					else
					{
						enabled = false;
					}
				}
				else
				{
					enabled = false;
				}

				if (enabled && _editors.Count > 0)
				{
                    if (doc != null && doc.ActiveEditor != null && _editors.Contains(doc.ActiveEditor.GetType()))
					{
						enabled = doc.IsSelected;
					}
					else
					{
						enabled = false;
					}
				}
			}
			else if (_editors.Count > 0)
			{
                if (doc != null && doc.ActiveEditor != null && _editors.Contains(doc.ActiveEditor.GetType()))
				{
					enabled = doc.IsSelected;
				}
				else
				{
					enabled = false;
				}
			}

			if (IsTab)
			{
				if (this.IsEnabled != enabled)
				{
					IsEnabled = enabled;
				}
			}
			else
			{
				if (this.IsVisible != enabled)
				{
					IsVisible = enabled;
				}
			}
		}

		/// <summary>
		/// For example, "[File] - CommandBar".
		/// </summary>
		public override string ToString()
		{
			return string.Format("[{0}] - {1}", CommandBarId, GetType().Name);
		}
	}

	/// <summary>
	/// Carries the bar, document and editor to ShouldShowContextTabSync. ShouldShow is the
	/// handler's answer and defaults to false. It does not derive from EventArgs.
	/// </summary>
	public class ContextBarEventArgs
	{
		public CommandBar Bar { get; private set; }
		public Document Document { get; private set; }
		public DocumentEditor Editor { get; private set; }
		public bool ShouldShow { get; set; }

		public ContextBarEventArgs(CommandBar bar, Document document, 
			DocumentEditor editor)
		{
			Bar = bar;
			Document = document;
			Editor = editor;
		}
	}
}
