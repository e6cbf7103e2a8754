using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Elrora;
using System.Windows.Forms;
using System.Resources;
using Elrora.Shared;
using ElroraSettings = Elrora.Shared.Settings;
using System.Diagnostics;
using System.Linq;
using Infragistics.Win.UltraWinToolbars;

namespace ZaltaVex.AppDom.v5
{
	/// <summary>
	/// Central application controller for components, documents and commands.
	/// </summary>
	public abstract class DomApplication
	{
		private static Form _dispatchForm;

		private DomApplication()
		{
		}

		static DomApplication()
		{
			_components = new ApplicationComponentCollection();
			_documentTypes = new DocumentTypeCollection();
			_documents = new DocumentCollection(null);
			_commands = new CommandCollection(null);
			_commandBars = new CommandBarCollection(null);
			_toolWindows = new ToolWindowCollection(null);
			_dispatchForm = new Form();
			// Reading Handle forces the window to be created on the thread running this static
			// constructor. Without a handle, InvokeRequired returns false on every thread and
			// Invoke has no thread to marshal to.
			IntPtr handle = _dispatchForm.Handle;

			// Delayed assignment to save us from injecting into commands at startup
			_components.ShortCircuitEvents = WithEventsListEvents.None;
			_documentTypes.ShortCircuitEvents = WithEventsListEvents.None;
			_documents.ShortCircuitEvents = WithEventsListEvents.None;
			_commands.ShortCircuitEvents = WithEventsListEvents.None;
			_commandBars.ShortCircuitEvents = WithEventsListEvents.None;
			_toolWindows.ShortCircuitEvents = WithEventsListEvents.None;

			_components.Changed += _components_Changed;
			_components.Removing += _components_Removing;
			_components.Removed += _components_Removed;
			_documents.ItemClosed += _documents_ItemClosed;
			_documents.Added += _documents_Added;
			_documentTypes.Adding += _documentTypes_Adding;
		}

		/// <summary>
		/// Rejects a document type that shares any extension with a registered type. A type with no
		/// extensions never conflicts.
		/// </summary>
		private static void _documentTypes_Adding(object sender, ListEventArgs<DocumentType> e)
		{
			DocumentType element = e.Element;
			foreach (DocumentType dt in _documentTypes)
			{
				foreach (string ext in element.Extensions)
				{
					if (dt.Extensions.Contains(ext))
					{
						throw new AppDomException("E_DocumentTypeWithExtensionExists");
					}
				}
			}
		}

		private static void _documents_Added(object sender, ListEventArgs<Element> e)
		{
			// Only the first document added is selected automatically. Later additions leave the
			// selection alone.
			if (_documents.Count == 1)
			{
				_documents[0].IsSelected = true;
			}
		}

		/// <summary>
		/// Uninitialize always runs. While quitting, Removed and the deletion of the component's
		/// settings record are skipped, so the record survives for the next start.
		/// </summary>
		private static void _components_Removed(object sender, ListEventArgs<ApplicationComponent> e)
		{
			ApplicationComponent element = e.Element;
			if (element == null)
				return;
			element.Uninitialize();
			if (!IsQuitting)
			{
				element.Removed();
				DomSettings.Dom.Components.Delete(element.GetType().FullName);
			}
		}

		private static void _components_Removing(object sender, ListEventArgs<ApplicationComponent> e)
		{
			ApplicationComponent element = e.Element;
			// Throwing vetoes removal of a component whose CanRemove is false. Null elements pass.
			if (element != null && !element.CanRemove)
			{
				throw new AppDomException("E_CannotRemoveComponent", element.Name);
			}
		}

		/// <summary>
		/// While alive, it resolves failed assembly loads from the directory of the root object's
		/// assembly. It must be disposed to unhook, because the event is per application domain.
		/// </summary>
		private class LoadResolver : IDisposable
		{
			private object _rootObject;
			private ResolveEventHandler _handler;
			private string[] _paths;

			public LoadResolver(object rootObject)
			{
				_rootObject = rootObject;
				_handler = new ResolveEventHandler(CurrentDomain_AssemblyResolve);
				System.Uri c = new Uri(rootObject.GetType().Assembly.GetName().CodeBase);
				_paths = new string[] { System.IO.Path.GetDirectoryName(c.AbsolutePath) };
				AppDomain.CurrentDomain.AssemblyResolve += _handler;
			}

			public void Dispose()
			{
				AppDomain.CurrentDomain.AssemblyResolve -= _handler;
			}

			private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
			{
				return TypeHelper.FindAssembly(args.Name, false, null, _paths);
			}

		}

		private static void _components_Changed(object sender, ListEventArgs<ApplicationComponent> e)
		{
			
			// Refresh is handled like Add, so a refreshed component is initialized again.
			if(e.Action == CollectionChangeAction.Add || e.Action == CollectionChangeAction.Refresh)
			{
				ApplicationComponent component = e.Element;
				using (new LoadResolver(component))
				{
					bool initialized = false;
					string name = component.GetType().FullName;
					DomSettings.Dom.Component ps = DomSettings.Dom.Components[name];
					if (ps != null)
					{
						initialized = ps.Initialized;
					}

					Uri uri = new Uri(component.GetType().Assembly.CodeBase);
					// CodeBase is a file URI whose AbsolutePath keeps escapes such as %20. It is
					// decoded before normalizing so the stored path matches what the file system
					// uses.
					string path = System.IO.Path.GetFullPath(System.Web.HttpUtility.UrlDecode(uri.AbsolutePath));
					// Added runs only the first time a component type is seen, tracked by its
					// persisted Initialized flag.
					if (!initialized)
					{
						component.Added();

						ps = DomSettings.Dom.Components.Add(name);
						ps.Initialized = true;
					}
					else // already initialized, so only persist the settings if the path has changed.
					{
						// An already-initialized component whose path is unchanged rewrites
						// identical values below. Turning persistence off for that case avoids a
						// settings write on every start.
						DomSettings.PersistChanges = (path != ps.Path);
					}
					ps.Path = System.IO.Path.GetFullPath(System.Web.HttpUtility.UrlDecode(uri.AbsolutePath));
					ps.Type = component.GetType().FullName;
					ps.BuiltIn = component.BuiltIn;
					ps.Hidden = component.Hidden;
					ps.Name = component.Name;
					ps.Description = component.Description;

					// Persistence is restored here so the component's own settings writes during
					// Initialize are not suppressed.
					DomSettings.PersistChanges = true;

					// A failing Initialize is reported and swallowed so one component cannot stop
					// the others. The component is not removed here.
					try
					{
						Trace.WriteLine("Initializing component " + component.Name);
						component.Initialize();
						Trace.WriteLine("Done.");
					}
					catch (Exception ex)
					{
						MessageBoxEx.ShowException(ex);
					}
					// During startup per-component refreshes are skipped. NotifyUILoaded requests
					// one refresh afterwards.
					if (_hasFinishedStarting)
					{
						UpdateCommandStatus(null);
					}
				}
			}
		}


		#region OnDemandInitialization
		/// <summary>
		/// Debounce handle. The timer is created stopped (-1, -1). Each Invoke restarts the due
		/// time, so the method runs once, WatchPeriod ms after the last call, on a thread-pool
		/// thread. Copies of the struct share one Timer, so the boxed copy returned as IDisposable
		/// still controls it.
		/// </summary>
		private struct CallOnceHandle : IDisposable
		{
			public MethodInvoker Method;
			public int WatchPeriod;
			public System.Threading.Timer Timer;

			public CallOnceHandle(MethodInvoker method, int watchPeriod)
			{
				Method = method;
				WatchPeriod = watchPeriod;
				Timer = new System.Threading.Timer(InvokeMethod, method, -1, -1);
			}

			public void Invoke()
			{
				// A period of -1 makes the timer fire once per restart rather than repeat.
				Timer.Change(WatchPeriod, -1);
			}

			static void InvokeMethod(object state)
			{
				((MethodInvoker)state).Invoke();
			}

			#region IDisposable Members

			public void Dispose()
			{
				Timer.Change(-1, -1);
				Timer.Dispose();
				GC.SuppressFinalize(this);
			}

			#endregion
		}

		private static IDisposable _updateCommandCallOnce;
		private static Document _lastUpdateDocument;

		/// <summary>
		/// CloseAll holds this same lock while closing documents. Monitor locks are re-entrant, so
		/// a removal raised on that thread does not block.
		/// </summary>
		private static void _documents_ItemClosed(object sender, ElementEventArgs e)
		{
			lock (Documents.SyncRoot)
			{
				_documents.Remove(e.Element as Document);
			}
		}


		/// <summary>
		/// Only the latest document is kept. Requests made within 100 ms of each other collapse
		/// into one refresh for the last one. Quit and CloseAll dispose the handle and null it, and
		/// the next request creates a fresh one.
		/// </summary>
		internal static void UpdateCommandStatus(Document doc)
		{
			if (IsQuitting || IsSilentProcess) return;

			lock (typeof(DomApplication))
			{
				_lastUpdateDocument = doc;
				if (_updateCommandCallOnce == null)
				{
					_updateCommandCallOnce = CreateCallOnceHandler(DoUpdateCommandStatus, 100);
				}
			}
			CallOnce(_updateCommandCallOnce);
		}

		/// <summary>
		/// This method will be called up to 100 ms after a status update is requested.
		/// If subsequent requests are made, the update will be postponed again.
		/// </summary>
		private static void DoUpdateCommandStatus()
		{
			// All exceptions are swallowed. An unhandled exception on a timer thread would end the
			// process.
			try
			{
				if (IsQuitting || IsSilentProcess) return;

				// The timer callback arrives on a pool thread. It re-enters itself on the dispatch
				// form's thread because commands and bars are UI objects.
				if (_dispatchForm != null && _dispatchForm.InvokeRequired)
				{
					_dispatchForm.Invoke(new MethodInvoker(DoUpdateCommandStatus));
					return;
				}

				Document doc;
				lock (typeof(DomApplication))
				{
					doc = _lastUpdateDocument;
				}

				Commands.BeginUpdate();
				foreach (Command c in Commands)
				{
					c.UpdateFromDocumentStatus(doc);
				}
				foreach (CommandBar cb in CommandBars)
				{
					cb.UpdateFromDocumentStatus(doc);
				}
				Commands.EndUpdate();
			}
			catch
			{
			}
		}

		#endregion

		
		
		
		#region Type Collections

		private static ApplicationComponentCollection _components;
		public static ApplicationComponentCollection Components
		{
			get
			{
				return _components;
			}
		}


		private static OptionSetCollection _optionSets;
		public static OptionSetCollection OptionSets
		{
			get
			{
				// Built on first read. BuildOptionSets handlers run directly on the reading
				// thread, not through Dispatch.
				if (_optionSets == null)
					BuildOptionSetsAndInitialize();

				return _optionSets;
			}
		}


		private static void BuildOptionSetsAndInitialize()
		{
			_optionSets = new OptionSetCollection();
			_optionSets.ShortCircuitEvents = WithEventsListEvents.None;
			if (BuildOptionSets != null)
				BuildOptionSets(null, EventArgs.Empty);
		}


		private static DocumentTypeCollection _documentTypes;
		public static DocumentTypeCollection DocumentTypes
		{
			get
			{
				return _documentTypes;
			}
		}

		private static DocumentCollection _documents;
		public static DocumentCollection Documents
		{
			get
			{
				return _documents;
			}
		}

		private static RecentFilesCollection _recentFiles;
		public static RecentFilesCollection RecentFiles
		{
			get
			{
				return _recentFiles ?? (_recentFiles = new RecentFilesCollection());
			}
		}


		public static Document ActiveDocument
		{
			get
			{
				// Returns the first selected Document that has a visible editor. Returns null when
				// nothing is selected or no selected document has one.
				return Documents.SelectedDocuments.Any() ? Documents.SelectedDocuments.OfType<Document>().FirstOrDefault(x => x.Editors.Any(e => e.IsVisible)) : null;
			}
			set
			{
				// Setting a document not yet in the list adds it before selecting it.
				if (!_documents.Contains(value))
					_documents.Add(value);
				value.IsSelected = true;
			}
		}


		private static CommandCollection _commands;
		public static CommandCollection Commands
		{
			get
			{
				return _commands;
			}
		}

		private static CommandBarCollection _commandBars;
		public static CommandBarCollection CommandBars
		{
			get
			{
				return _commandBars;
			}
		}


		private static ToolWindowCollection _toolWindows;
		public static ToolWindowCollection ToolWindows
		{
			get
			{
				return _toolWindows;
			}
		}

		#endregion


		#region States
		private static bool _isQuitting;
		/// <summary>
		/// Returns <c>true</c> if the application is in the process of closing.
		/// </summary>
		public static bool IsQuitting
		{
			get
			{
				return _isQuitting;
			}
		}

		private static bool _isSilentProcess;
		/// <summary>
		/// Gets or sets whether the process is a silent process (no user interface).
		/// </summary>
		public static bool IsSilentProcess
		{
			get
			{
				return _isSilentProcess;
			}
			set
			{
				_isSilentProcess = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the application is a standalone applications, such as AppDom's standard EXE
		/// (<c>true</c> value) or a client application using the ActiveX component (<c>false</c> value).
		/// </summary>
		public static bool IsStandaloneProcess { get; set; }

		private static bool _hasFinishedStarting;
		/// <summary>
		/// Gets whether the application has finished starting up and is running normally.
		/// </summary>
		public static bool HasFinishedStarting
		{
			get
			{
				return _hasFinishedStarting;
			}
		}

		/// <summary>
		/// The application's user interface form.
		/// </summary>
		public static Form MainForm { get; set; }

		#endregion


		private delegate void DispatchHandler(object method, object[] args);
		/// <summary>
		/// Invokes an arbitrary {<paramref name="method"/>} with arguments, {<paramref name="args"/>}.
		/// </summary>
		/// <param name="method">The method to call.</param>
		/// <param name="args">The arguments to send to the method.</param>
		public static void Dispatch(object method, params object[] args)
		{
			// A null method means the event has no subscribers, so callers can pass an event field
			// directly.
			if (method == null) return;

			try
			{
				// Marshals to the dispatch form's thread only when called from another thread that
				// has its own message loop (Application.MessageLoop reports on the calling
				// thread). Control.Invoke blocks until the handler returns. Otherwise the handler
				// runs on the calling thread.
				if (_dispatchForm != null && !_dispatchForm.IsDisposed && _dispatchForm.InvokeRequired &&
					Application.MessageLoop)
				{
					_dispatchForm.Invoke(new DispatchHandler(Dispatch), method, args);
				}
				else if (method is EventHandler)
				{
					((EventHandler)method)(args[0], args[1] as EventArgs);
				}
				else if (method is ElementEventHandler)
				{
					((ElementEventHandler)method)(args[0], args[1] as ElementEventArgs);
				}
				else if (method is CancelElementHandler)
				{
					((CancelElementHandler)method)(args[0], args[1] as CancelElementEventArgs);
				}
				else if (method is TargetElementEventHandler)
				{
					((TargetElementEventHandler)method)(args[0], args[1] as TargetElementEventArgs);
				}
				else if (method is ControlElementEventHandler)
				{
					((ControlElementEventHandler)method)(args[0], args[1] as ControlElementEventArgs);
				}
				else if (method is FileEventHandler)
				{
					((FileEventHandler)method)(args[0], args[1] as FileEventArgs);
				}
				else if (method is SuccessEventHandler)
				{
					((SuccessEventHandler)method)(args[0], args[1] as SuccessEventArgs);
				}
				else if (method is DocumentEventHandler)
				{
					((DocumentEventHandler)method)(args[0], args[1] as DocumentEventArgs);
				}
				else if (method is DialogEventHandler)
				{
					((DialogEventHandler)method)(args[0], args[1] as DialogEventArgs);
				}
				else if (method is StringEventHandler)
				{
					((StringEventHandler)method)(args[0], args[1] as StringEventArgs);
				}
				else if (method is ProgressEventHandler)
				{
					((ProgressEventHandler)method)(args[0], args[1] as ProgressEventArgs);
				}
				else if (method is HelpEventHandler)
				{
					((HelpEventHandler)method)(args[0], args[1] as HelpEventArgs);
				}
				else if (method is PropertyChangeEventHandler)
				{
					((PropertyChangeEventHandler)method)(args[0], args[1] as PropertyChangeEventArgs);
				}
				else if (method is ControlEventHandler)
				{
					((ControlEventHandler)method)(args[0], args[1] as ControlEventArgs);
				}
				else if (method is ContextGroupEventHandler)
				{
					((ContextGroupEventHandler)method)(args[0], args[1] as ContextGroupEventArgs);
				}
				else // must be a System.Delegate?
				{
					Debugger.Break();
					((Delegate)method).DynamicInvoke(args);
				}
			}
			catch (System.Reflection.TargetInvocationException ex)
			{
				// DynamicInvoke wraps handler exceptions in TargetInvocationException. The inner
				// exception is rethrown.
				throw ex.InnerException;
			}
		}



		#region Documents

		#region New

		/// <summary>
		/// Notifies all listeners that a new document is needed. Callers using a strongly-typed document should use
		/// <see cref="New"/><em>{documentType}</em>
		/// </summary>
		/// <param name="documentType"></param>
		public static void New(string documentType)
		{
			if (CreateNewDocument != null)
				Dispatch(CreateNewDocument, null, new StringEventArgs(documentType));
		}


		public static event StringEventHandler CreateNewDocument;
		public static event DocumentEventHandler CreateDocumentEditor;

		public static void NewEditor(Document document)
		{
			if (document == null)
				throw new ArgumentNullException("document");

			DocumentEditor e = document.ActiveEditor;
			// A dirty active editor is flushed to the document first, so the new editor starts
			// from the current content.
			if (e != null && e.IsDirty)
			{
				e.SaveToDocument(false, document.Path);
			}

			int editorsCount = document.Editors.Count;

			if (CreateDocumentEditor != null)
				CreateDocumentEditor(null, new DocumentEventArgs(document));

			// If an event handler didn't create an editor, then call CreateEditor
			if (document.Editors.Count == editorsCount)
			{
				e = document.CreateEditor();
				if (e == null) return;
				document.Editors.Add(e);
			}
		}

		#endregion

		#region Save & SaveAs

		/// <summary>
		/// Saves the current document, or prompts the user for a path if the document doesn't have one.
		/// </summary>
		/// <param name="document">The document to save,</param>
		/// <returns></returns>
		public static bool SaveAs(Document document)
		{
			if (document == null)
				document = ActiveDocument;
			if (document == null)
				return false;

			FileEventArgs e = new FileEventArgs(document, document.Path);

			// let user pick file path
			if (QuerySaveFilePath != null)
				QuerySaveFilePath(null, e);

			// Saves only after a QuerySaveFilePath handler sets Success, using the path it chose.
			return e.Success && Save(document, e.Path);
		}


		#endregion


		#region Open

		/// <summary>
		/// Presents a user interface to open a file and instantiates the appropriate document class, or loads a document with {<paramref name="path"/>}.
		/// </summary>
		/// <param name="path">The path to a document to open, or <c>null</c> to prompt the user with an Open dialog.</param>
		/// <returns><c>true</c> is successful, <c>false</c> if the file could not be opened.</returns>
		public static bool Open(string path)
		{
			FileEventArgs e = new FileEventArgs(null, path);
			try
			{
				if (path == null) 
				{
					// let user pick file path
					if (QueryOpenFilePath != null)
						Dispatch(QueryOpenFilePath, null, e);
					if (!e.Success) return false;
				}

				Document doc = e.Document;
				if (doc == null)
				{
					// createinstance document based on type
					DocumentType type = DocumentType.FindByExtension(System.IO.Path.GetExtension(e.Path));
					if (type == null) return false;
					doc = Activator.CreateInstance(type.DocumentRuntimeType, new object[] { type }) as Document;
					doc.Path = e.Path;
					e.Document = doc;
				}

				foreach (Document d in Documents)
				{
					// Paths are compared case-insensitively. An already open document is brought
					// forward instead of being loaded twice, and false is returned because nothing
					// new was opened.
					if (string.Compare(d.Path, doc.Path, true) == 0)
					{
						d.Show();
						ActiveDocument = d;
						return false;
					}
				}

				// Reset so the document is only added when an Opening handler explicitly accepts
				// the load. With no handlers, Open returns false.
				e.Success = false;

				if (Opening != null)
					Dispatch(Opening, null, e);

				if (e.Success)
				{
					// A handler that filled only Data gets LiveData built from it before the
					// document is shown.
					if (e.Document.Data != null && e.Document.LiveData == null)
					{
						e.Document.UpdateLiveFromData();
					}

					Documents.Add(e.Document);
					e.Document.Show();
					// Cleared after adding and showing so the freshly opened document starts
					// unmodified.
					e.Document.IsDirty = false;

					if (Opened != null)
					Dispatch(Opened, null, e);
				}
				return e.Success;
			}
			catch (System.Exception ex)
			{
				MessageBoxEx.ShowException(ex);
				return false;
			}
		}


		public static event FileEventHandler QuerySaveFilePath;


		public static event FileEventHandler QueryOpenFilePath;

		#endregion

		#region Save

		/// <summary>
		/// Called to save a document, either by explicit user request or during the shutdown process.
		/// </summary>
		/// <param name="document">The document to be saved.</param>
		/// <param name="path">The name or path of the document to write to.</param>
		/// <returns><c>true</c> if the document was successfully saved, <c>false</c> otherwise.</returns>
		public static bool Save(Document document, string path)
		{
			if (document == null) document = ActiveDocument;
			if (document == null) return false;
			if (path == null) path = document.Path;
			if (path == null)
			{
				// A never-saved, unmodified read-only document counts as saved without prompting.
				if (document.IsReadOnly && !document.IsDirty) return true; // if it wasn't saved before, don't prompt
				return SaveAs(document);
			}

			DocumentEditor activeEditor = document.ActiveEditor;
			if (activeEditor != null)
			{
				try
				{
					// The editor first writes its content into the document. A false result aborts
					// before Saving is raised.
					if (!activeEditor.SaveToDocument(false, path))
						return false;
				}
				catch (LicenseException)
				{
					throw;
				}
				catch (Exception ex)
				{
					bool isLicenseException = false;
					// The base-type chain is matched by name. A type named SecureLicenseException,
					// or one derived from it, is recognized without a reference to its assembly.
					for (var t = ex.GetType(); t != null; t = t.BaseType)
					{
						if (t.Name == "SecureLicenseException")
						{
							isLicenseException = true;							
							break;
						}
					}

					MessageBoxEx.ShowException(ex, isLicenseException);
					return false;
				}
			}

			FileEventArgs e = new FileEventArgs(document, path);
			try
			{
				if(Saving != null)
					Dispatch(Saving, null, e);

				// Path and dirty flags change only after a Saving handler reports success. Saved
				// follows on the same condition.
				if (e.Success) 
				{ 
					document.Path = path; 
					document.IsDirty = false;
					if (activeEditor != null)
						activeEditor.IsDirty = false;

					if(Saved != null)
						Dispatch(Saved, null, e);
				}
			}
			catch (Exception ex)
			{
				MessageBoxEx.ShowException(ex);
				return false;
			}
			return e.Success;
		}
	
		/// <summary>
		/// Called before <see cref="Element.Path"/> is assigned a new value.
		/// </summary>
		/// <remarks>
		/// Called prior to saving file. Will only be called for Saving otherwise the title will be updated but the title is not part of the saved file.
		/// </remarks>
		public static event FileEventHandler Saving;
		/// <summary>
		/// Called after <see cref="Element.Path"/> is assigned a new value.
		/// </summary>
		/// <remarks>
		/// Called after saving file. Will only be called for Saving otherwise the title will be updated but the title is not part of the saved file.
		/// </remarks>
		public static event FileEventHandler Saved;

		#endregion

		#region Open

		/// <summary>
		/// Called before a file is actually read and stored in the document's <see cref="Element.Data"/> and
		/// <see cref="Element.LiveData"/> or <see cref="Element.StorageData"/>.
		/// </summary>
		public static event FileEventHandler Opening;

		/// <summary>
		/// Called after a file has finished being read and stored in the document's <see cref="Element.Data"/> and
		/// <see cref="Element.LiveData"/> or <see cref="Element.StorageData"/>.
		/// </summary>
		public static event FileEventHandler Opened;
		#endregion


		#endregion




		/// <summary>
		/// Instantiates an editor for a document type by calling its default constructor, wrapped in a Demand.
		/// </summary>
		/// <param name="editorType"></param>
		/// <returns></returns>
		[System.Security.Permissions.ReflectionPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.ReflectionPermissionFlag.NoFlags)]
		public static DocumentEditor CreateEditorInstance(Type editorType)
		{
			// Returns null when editorType does not derive from DocumentEditor.
			return Activator.CreateInstance(editorType) as DocumentEditor;
		}


		/// <summary>
		/// Automatically saves documents before closing.
		/// </summary>
		/// <returns></returns>
		public static bool Quit()
		{
			// Guards against re-entry. The finally resets the flag whether quitting succeeded or a
			// document refused to close, so the application keeps running and Quit can be called
			// again.
			if (_isQuitting) return false;

			_isQuitting = true;

			try
			{
				lock (typeof(DomApplication))
				{
					// The pending command refresh is cancelled before documents close, so it
					// cannot run against closing documents.
					if (_updateCommandCallOnce != null)
					{
						_updateCommandCallOnce.Dispose();
						_updateCommandCallOnce = null;
					}
				}

				if (CloseAll())
				{
					EventArgs e = new EventArgs();
					Dispatch(Quitting, null, e);
					return true;
				}
				return false;
			}
			finally
			{
				_isQuitting = false;
			}
		}


		public static event EventHandler Quitting;


		/// <summary>
		/// Called when the system needs to close all visible documents. Each visible document
		/// is closed in order. If any document refuses to close, returns <c>false</c>.
		/// </summary>
		/// <returns></returns>
		public static bool CloseAll()
		{
			lock(typeof(DomApplication))
			{
				if(_updateCommandCallOnce != null)
				{
					_updateCommandCallOnce.Dispose();
					_updateCommandCallOnce = null;
				}
			}

			lock (Documents.SyncRoot)
			{
				// Repeats until no visible document has a visible editor. The active document is
				// preferred, then the first in the list. The first refusal returns false, and
				// documents already closed stay closed.
				while (Documents.OfType<Document>().Any(x => x.IsVisible && x.Editors.Any(e => e.IsVisible)))
				{
					if (Document.Active != null)
					{
						if (!Document.Active.Close()) // For each document...
							return false;
					}
					else
					{
						if (!Documents[0].Close()) // For each document...
							return false;

					}
				}
			}
			return true;
		}


		public static event EventHandler Started;


		public static void NotifyStarted()
		{
			// Started and OptionsChanged run before the flag is set, so components added by these
			// handlers do not yet trigger a command refresh.
			Dispatch(Started, null, EventArgs.Empty);
			Dispatch(OptionsChanged, null, EventArgs.Empty);
			_hasFinishedStarting = true;
		}

		public static void NotifyUILoaded()
		{
			UpdateCommandStatus(Document.Active);
		}


		#region Options
		public static void EditOptions(string startingOptions)
		{
			StringEventArgs e = new StringEventArgs(startingOptions);

			Dispatch(EditingOptions, null, e);

			// OptionsChanged is raised only when an EditingOptions handler sets Success.
			if (e.Success)
			{
				Dispatch(OptionsChanged, null, EventArgs.Empty);
			}
		}
		public static void EditOptions()
		{
			EditOptions((string)null);
		}


        public static event StringEventHandler EditingOptions;


        public static event EventHandler OptionsChanged;


        public static event EventHandler BuildOptionSets;
		#endregion




		#region Component Options
		/// <summary>
		/// Returns an array of exceptions, or null if there were no exceptions or the exceptions were handled.
		/// </summary>
		/// <returns></returns>
		public static Exception[] LoadComponents()
		{
			ArrayList failedExceptions = new ArrayList();

			Commands.BeginUpdate();

			// Built-in components are added before any from settings.
			Components.Add(new WebBrowserComponent(true)); // this needs to be pre-loaded as it will load the web browser native control.
			Components.Add(new TranslateComponent(true));
			Components.Add(new GettingStartedComponent(true));

			List<Type> deferred = new List<Type>();

			foreach (DomSettings.Dom.Component ps in DomSettings.Dom.Components)
			{
				// Built-in entries and entries with Load off are skipped. Each failure is
				// collected and the rest keep loading.
				if (!ps.BuiltIn && ps.Load)
				{
					try
					{
						Assembly a = TypeHelper.LoadAssemblyFrom(ps.Path);
						if (a == null)
							throw new FileNotFoundException(null, ps.Path);

						Type ct = a.GetType(ps.Type, true, true);
						if (ShouldDefer(ct))
						{
							deferred.Add(ct);
							continue;
						}
						ApplicationComponent ac = Activator.CreateInstance(ct) as ApplicationComponent;
						Components.Add(ac);
					}
					catch (Exception ex)
					{
						failedExceptions.Add(ex);
					}
				}
			}

			// Each pass adds one deferred type whose dependencies are all in Components now.
			// Adding it can unblock others on the next pass. Unlike the first pass, exceptions
			// here reach the caller instead of the returned array.
			while (deferred.Count > 0)
			{
				Type next = null; // the next type that does not depend on unloaded components
				for(int i=0; i < deferred.Count; i++)
				{
					if (!ShouldDefer(deferred[i]))
					{
						next = deferred[i];
					}
				}

				// No remaining type has its dependencies loaded, so further passes would never
				// finish.
				if (next == null)
					throw new AppDomException("Deferred components depend on non-existent types.");

				deferred.Remove(next);
				ApplicationComponent ac = Activator.CreateInstance(next) as ApplicationComponent;
				Components.Add(ac);
			}



			Components.Add(new ThirdPartyComponentsCopyrightNotice());

			Commands.EndUpdate();

			// Returns null, not an empty array, when nothing failed.
			if (failedExceptions.Count > 0)
				return failedExceptions.ToArray(typeof(Exception)) as Exception[];

			return null;
		}

		/// <summary>
		/// A dependency counts as met once Components[a.Type] is non-null. Inherited attributes are
		/// included.
		/// </summary>
		private static bool ShouldDefer(Type type)
		{
			ComponentDependsOnAttribute[] attributes = Attribute.GetCustomAttributes(type, typeof(ComponentDependsOnAttribute), true) as ComponentDependsOnAttribute[];
			if (attributes != null)
			{
				foreach (ComponentDependsOnAttribute a in attributes)
				{
					if(Components[a.Type] == null)
						return true;
				}
			}
			return false;
		}


		public static void LazyInit()
		{
			foreach (ApplicationComponent ac in _components)
				ac.LazyInitialize();
		}

		#endregion

		#region Help

		public static void ShowContextHelp(string helpAddress, Element sourceElement)
		{
			if (ContextHelpRequested != null)
			{
				HelpEventArgs e = new HelpEventArgs(helpAddress, sourceElement);
				// ResolvingHelp runs first so handlers can rewrite the address in e before help is
				// shown. Nothing happens without a ContextHelpRequested subscriber.
				Dispatch(ResolvingHelp, null, e);
				Dispatch(ContextHelpRequested, null, e);
			}
		}

		public static void ShowHelp(string helpAddress, Element sourceElement)
		{
			if (HelpRequested != null)
			{
				HelpEventArgs e = new HelpEventArgs(helpAddress, sourceElement);
				Dispatch(ResolvingHelp, null, e);
				Dispatch(HelpRequested, null, e);
			}
		}


		#region ContextGroup

		/// <summary>
		/// Returns <c>true</c> if the context should be shown.
		/// </summary>
		/// <param name="contextId"></param>
		/// <param name="document"></param>
		/// <param name="activeEditor"></param>
		/// <returns></returns>
		public static bool ShouldShowContextGroup(string contextId, Document document, DocumentEditor activeEditor)
		{
			// Without subscribers no context group is shown.
			if (ContextGroupRequested == null) return false;
			ContextGroupEventArgs e = new ContextGroupEventArgs(contextId, document, activeEditor);
			Dispatch(ContextGroupRequested, null, e);
			return e.ShouldShow;
		}

		/// <summary>
		/// Called when the active document or editor has changed, and the context tab group needs to update its visibility.
		/// Use the <see cref="ContextGroupUpdateRequested"/> event.
		/// </summary>
		public static void UpdateContextGroupStatus()
		{
			if (ContextGroupUpdateRequested != null)
				Dispatch(ContextGroupUpdateRequested, null, EventArgs.Empty);
		}

		#endregion


		/// <summary>
		/// Raised to determine whether a context group should be shown for a document and its active editor.
		/// </summary>
		public static event ContextGroupEventHandler ContextGroupRequested;


		/// <summary>
		/// Called to allow client to format the help resource string.
		/// </summary>
		public static event HelpEventHandler ResolvingHelp;

		/// <summary>
		/// Called when context-sensitive help is requested. This help address does not include the long identifier.
		/// </summary>
		public static event HelpEventHandler ContextHelpRequested;

		/// <summary>
		/// Called when the "More Help" link is selected, or the user hits F1 without a context sensitive help ID.
		/// </summary>
		public static event HelpEventHandler HelpRequested;


		/// <summary>
		/// Called when the context tab group visibility should update. Use the <see cref="ContextGroupRequested"/> event.
		/// </summary>
		public static event EventHandler ContextGroupUpdateRequested;


		public static string ResolveHelp(string helpAddress, Element sourceElement)
		{
			HelpEventArgs e = new HelpEventArgs(helpAddress, sourceElement);
			Dispatch(ResolvingHelp, null, e);
			return e.ResolvedAddress;
		}
		#endregion

		#region Common Methods
		public static IDisposable CreateCallOnceHandler(MethodInvoker method, int watchPeriod)
		{
			if (method == null) throw new ArgumentNullException("method");
			// Zero is allowed. The method then runs as soon as possible after each call.
			if (watchPeriod < 0) throw new ArgumentOutOfRangeException("watchPeriod");

			return new CallOnceHandle(method, watchPeriod);
		}

		public static void CallOnce(IDisposable handle)
		{
			if (handle == null) throw new ArgumentNullException("handle");
			// Only handles made by CreateCallOnceHandler are accepted.
			if(!(handle is CallOnceHandle)) throw new InvalidCastException();

			((CallOnceHandle)handle).Invoke();
		}

		public static bool ProcessLicenseException(Exception ex)
		{
			// Returning true lets execution continue. Other exceptions are left to
			// ExceptionManager.
			if (ex.GetType().Name == "NoLicenseException")
				return true; // Proceed with execution.

			return ExceptionManager.Process(ex);
		}
		#endregion
	}


}
