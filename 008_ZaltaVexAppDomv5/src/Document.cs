/*
 * Represents one open document: its raw file bytes (Data), an in-memory object form (LiveData),
 * its path, name and read-only flag, and the editors that show it. Setting Data or LiveData
 * reloads every editor through OnChanged, and a change of IsDirty is copied to each editor. Events
 * from the editor collection keep ActiveEditor current, mark the document as selected or not, and
 * close the whole document when its last editor closes. Closing a dirty document raises
 * QueryClose, then saves, cancels or discards depending on the dialog result the handlers set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5.Resources;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
    public class Document : Element
    {
        /// <summary>
        /// Raised only from OnClosing when the document is dirty and the close was not already
        /// cancelled; a handler sets DialogResult on the args to choose what happens next.
        /// </summary>
        public event DialogEventHandler QueryClose;
        protected internal virtual void OnQueryClose(DialogEventArgs e)
        {
            if (QueryClose != null)
                QueryClose(this, e);
        }

        public event PropertyChangeEventHandler LiveDataChanged;
        protected virtual void OnLiveDataChanged(PropertyChangeEventArgs e)
        {
            if (LiveDataChanged != null)
                LiveDataChanged(this, e);
        }

        /// <summary>
        /// Raised before the LiveData field is replaced, while LiveDataChanged is raised after;
        /// both receive the same args instance.
        /// </summary>
        public event PropertyChangeEventHandler LiveDataChanging;
        protected virtual void OnLiveDataChanging(PropertyChangeEventArgs e)
        {
            if (LiveDataChanging != null)
                LiveDataChanging(this, e);
        }

        public event StringEventHandler StatusChanged;
        public virtual void OnStatusChanged(StringEventArgs e)
        {
            if (StatusChanged != null)
                StatusChanged(this, e);
        }

        public event ProgressEventHandler ProgressChanged;
        public virtual void OnProgressChanged(ProgressEventArgs e)
        {
            if (ProgressChanged != null)
                ProgressChanged(this, e);
        }

        /// <summary>
        /// The editor collection is created with this document as its owner, and its handlers are
        /// attached here once; Editors has no setter, so they stay attached for the document's
        /// lifetime.
        /// </summary>
        public Document(DocumentType type)
        {
            _editors = new DocumentEditorCollection(this);
            _documentType = type;
            _editors.ItemClosed += new ElementEventHandler(_editors_ItemClosed);
            _editors.ItemClosing += new CancelElementHandler(_editors_ItemClosing);
            _editors.ItemSelectedChanged += new ElementEventHandler(_editors_ItemSelectedChanged);
            _editors.Added += new ListEventHandler<Element>(_editors_Added);
            _editors.Changing += new ListEventHandler<Element>(_editors_Changing);
        }

        /// <summary>
        /// Chains to the type-only constructor first, so the editor collection and its handlers
        /// exist. The fields are then assigned directly, so no OnChanged fires and no editor is
        /// reloaded.
        /// </summary>
        public Document(DocumentType type, byte[] data, string path, string name)
            : this(type)
        {
            _data = data;
            _path = path;
            _name = name;
        }

        public static Document Active { get { return DomApplication.ActiveDocument; } }

        private byte[] _data;
        /// <summary>
        /// The setter has no equality check, so assigning even the same array raises
        /// OnChanged("Data"), which calls LoadFromDocument(false) on every editor.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                OnChanged("Data");
            }
        }

        private object _liveData;
        public object LiveData
        {
            get
            {
                return _liveData;
            }
            set
            {
                // This is a reference comparison on object, so only a different instance raises
                // the events; two distinct but equal values still count as a change.
                if (_liveData != value)
                {
                    PropertyChangeEventArgs args = new PropertyChangeEventArgs(this, "LiveData");
                    OnLiveDataChanging(args);
                    _liveData = value;
                    OnLiveDataChanged(args);
                    OnChanged("LiveData");
                }
            }
        }

        private string _path;
        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                if (_path != value)
                {
                    _path = value;
                    OnChanged("Path");
                }
            }
        }

        private string _name;
        public string Name
        {
            get
            {
                // With no explicit name, the file name of the path is used; for example, a path of
                // C:\work\a.translation yields "a.translation".
                if (_name == null && _path != null)
                    return System.IO.Path.GetFileName(_path);
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnChanged("Name");
                }
            }
        }

        private bool _isReadOnly;
        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                OnChanged("IsReadOnly");
            }
        }

        private DocumentEditorCollection _editors;
        public DocumentEditorCollection Editors
        {
            get
            {
                return _editors;
            }
        }



        private DocumentType _documentType;
        public DocumentType DocumentType
        {
            get
            {
                return _documentType;
            }
            set
            {
                _documentType = value;
            }
        }

        private DocumentEditor _activeEditor;
        public DocumentEditor ActiveEditor
        {
            get
            {
                // Resolved lazily. The first selected editor is cached directly. If none is
                // selected, the first visible editor is assigned through the setter, which also
                // selects it and marks the document selected. With no editors, or none selected or
                // visible, the result is null.
                if (_activeEditor == null)
                {
                    foreach (DocumentEditor editor in _editors)
                    {
                        if (editor.IsSelected)
                        {
                            _activeEditor = editor;
                            break;
                        }
                    }
                    if (_activeEditor == null)
                    {
                        foreach (DocumentEditor editor in _editors)
                        {
                            if (editor.IsVisible)
                            {
                                ActiveEditor = editor;
                                break;
                            }
                        }
                    }
                }
                return _activeEditor;
            }
            set
            {
                // Null is allowed and clears the active editor; any other editor must already
                // belong to this document.
                if (value != null && !_editors.Contains(value))
                    throw new AppDomException("E_NotEditorOnDocument");
                if (_activeEditor != value)
                {
                    _activeEditor = value;
                    if (value != null && value.IsSelected == false) value.IsSelected = true;
                    OnChanged("ActiveEditor");
                    // The document's own selection follows whether it has an active editor.
                    this.IsSelected = value != null;
                }
            }
        }

        public virtual bool InitializeDefaults()
        {
            this.Name = DocumentType.MakeNewName();
            return true;
        }

        public virtual DocumentEditor CreateEditor()
        {
            // Returns an editor only when the document type registers exactly one editor type;
            // with zero or several it returns null.
            if (DocumentType.Editors.Count == 1)
                return DomApplication.CreateEditorInstance(DocumentType.Editors[0]);
            return null;
        }

        public bool Save(string path)
        {
            return DomApplication.Save(this, path);
        }

        public bool Save()
        {
            return Save(null);
        }

        public bool SaveAs()
        {
            return DomApplication.SaveAs(this);
        }

        /// <summary>
        /// Empty here; derived document types can override this and UpdateLiveFromData to convert
        /// between Data and LiveData.
        /// </summary>
        public virtual void UpdateDataFromLive(string targetPath)
        {

        }

        public virtual void UpdateLiveFromData()
        {

        }

        protected override void OnClosing(CancelElementEventArgs e)
        {
            // The base handlers run first, so the prompt appears only if none of them cancelled
            // the close, and only for a dirty document.
            base.OnClosing(e);
            if (!e.Cancel && IsDirty)
            {
                var args = new DialogEventArgs(this);
                OnQueryClose(args);
                switch (args.DialogResult)
                {
                    // Retry, Ignore and No let the close go on without saving; any value not
                    // listed, such as None, also lets it go on.
                    case DialogResult.Retry:
                    case DialogResult.Ignore:
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                    case DialogResult.OK:
                        // A failed save cancels the close, so the unsaved changes are not lost.
                        if (DomApplication.Save(this, null) == false)
                            e.Cancel = true;
                        break;
                    case DialogResult.Cancel:
                    case DialogResult.Abort:
                        e.Cancel = true;
                        break;
                }
            }
        }

        protected override void OnClosed(ElementEventArgs e)
        {
            base.OnClosed(e);
        }

        protected override void OnChanged(PropertyChangeEventArgs e)
        {
            base.OnChanged(e);
            // Base notification still runs, but while updating nothing is pushed to the editors.
            if (IsUpdating) return;
            switch (e.Property)
            {
                case "Data":
                    foreach (DocumentEditor editor in Editors)
                        editor.LoadFromDocument(false);
                    break;
                case "LiveData":
                    foreach (DocumentEditor editor in Editors)
                        editor.LoadFromDocument(true);
                    break;
                case "IsDirty":
                    foreach (DocumentEditor editor in Editors)
                        editor.IsDirty = IsDirty;
                    break;
                case "Path":
                    // Name is derived from Path only when no explicit name is set, so only then
                    // does a path change also signal a name change.
                    if (_name == null) OnChanged("Name");
                    break;
            }
        }

        protected override void OnShown(ElementEventArgs e)
        {
            // Shown documents join the application's document list, with no duplicate added.
            if (DomApplication.Documents.Contains(this) == false)
                DomApplication.Documents.Add(this);
            // Reading the getter forces the lazy resolution, which may select an editor, before
            // base OnShown runs.
            _activeEditor = this.ActiveEditor;
            if (this.DocumentType.PrimaryCommandBar != null) this.DocumentType.PrimaryCommandBar.Show();
            base.OnShown(e);
        }



        void _editors_ItemSelectedChanged(object sender, ElementEventArgs e)
        {
            // This checks the document's selection as it stands before the changed editor is
            // examined below.
            if (this.IsSelected) DomApplication.ActiveDocument = this;
            if (e.Element.IsSelected)
            {
                ActiveEditor = e.Element as DocumentEditor;
            }
            else if (this.IsSelected)
            {
                // Despite its name, found stays true only when no editor is still selected; in
                // that case the document deselects itself.
                bool found = true;
                foreach (DocumentEditor editor in Editors)
                {
                    if (editor.IsSelected)
                    {
                        found = false;
                        break;
                    }
                }
                if (found) this.IsSelected = false;
            }
            if (this.IsSelected || Active == null) DomApplication.UpdateCommandStatus(this);
        }

        void _editors_ItemClosing(object sender, CancelElementEventArgs e)
        {
            // Closing the last editor closes the whole document. If the document refuses to close
            // (Close returns false), the editor close is cancelled as well.
            if (_editors.Count == 1)
            {
                e.Cancel = this.Close() == false;
            }
            if (!e.Cancel)
            {
                if (_activeEditor == e.Element as DocumentEditor)
                    ActiveEditor = null;
            }
        }

        void _editors_ItemClosed(object sender, ElementEventArgs e)
        {
            // The closed editor leaves the collection, and the active editor is cleared if it was
            // the one closed.
            _editors.Remove(e.Element as DocumentEditor);
            if (_activeEditor == e.Element as DocumentEditor) ActiveEditor = null;
        }

        void _editors_Changing(object sender, ListEventArgs<Element> e)
        {
            DocumentEditor editor = e.Element as DocumentEditor;
            if (e.Action == System.ComponentModel.CollectionChangeAction.Add)
            {
                // Before another editor is added, the current active editor writes its state into
                // the document with SaveToDocument(true, null).
                if (ActiveEditor != null && ActiveEditor != editor) ActiveEditor.SaveToDocument(true, null);
            }
        }

        void _editors_Added(object sender, ListEventArgs<Element> e)
        {
            DocumentEditor editor = e.Element as DocumentEditor;
            // Each added editor gets its Document back-reference pointing here.
            editor.Document = this;
        }
    }
}
