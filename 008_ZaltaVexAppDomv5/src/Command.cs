/*
 * Describes a user interface action as an Element that carries a label, tooltip, three icon sizes,
 * a keyboard shortcut and a help topic. Most setters raise Element's Changed notification so
 * anything bound to the command can refresh. OnClick and Invoke raise Click, but not while an
 * update is in progress. UpdateFromDocumentStatus checks the command's document-type, document and
 * editor-type filters against a document and applies the result to IsEnabled or IsVisible, as
 * chosen by FilterAction. Icon32 falls back to a 32-pixel bitmap built on demand from the small
 * icon's index, and the Icon setter disposes that bitmap when the small icon changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZaltaVex.AppDom.v5
{
	/// <summary>
	/// Commands represent a user interface action that has an icon and label.  Instances of this
	/// type are generally rendered as toolbar buttons and menu items.  The may be event driven
	/// or may be associated with specific Documents and DocumentEditors.
	/// </summary>
	public class Command : Element
	{
        #region Events
        public event TargetElementEventHandler Click;

        public virtual void OnClick(TargetElementEventArgs e)
        {
            // Click is dropped, not deferred, while BeginUpdate calls outnumber EndUpdate calls,
            // so a batched change cannot trigger the action.
            if (IsUpdating) return;
            if (Click != null) Click(this, e);
        }
        #endregion

        #region Fields

        /// <summary>
        /// The CommandId setter rejects any assignment once this is non-null, so an id given to a
        /// constructor can never be replaced.
        /// </summary>
        private string _commandId; // This is not writable once set
        private string _commandCategory;
        private string _name;
        private string _toolTip;
        private Image _toolTipImage;
        private bool _beginAGroup;
        private bool _showLarge;
        private bool _spring;
        private Shortcut _keyboardShortcut;
        private ImageOrIndex _icon;
        private ImageOrIndex _icon24;
        private ImageOrIndex _icon32;
        /// <summary>
        /// Cached bitmap derived from _icon's index; this command creates it and disposes it when
        /// Icon is replaced.
        /// </summary>
        private Bitmap _autoIcon32;
        private int _sortOrder;
        private DocumentCollection _documents;
        private DocumentTypeCollection _documentTypes;
        private TypeCollection _editors;
        private bool _showInCommandList = true;
        private string _f1HelpTopic;
        private string _disableHelp;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves CommandId null, so it can still be assigned exactly once through the property.
        /// </summary>
        public Command()
            : this(null, null, Shortcut.None, CommonIconIndex.MissingIcon)
        {
        }

        public Command(string commandId, string name, Shortcut shortcut, ImageOrIndex icon)
        {
            _commandId = commandId;
            _name = name;
            _keyboardShortcut = shortcut;
            _icon = icon;
            // The document list is given this command as its owner; all three filters start empty,
            // which UpdateFromDocumentStatus treats as no restriction.
            _documents = new DocumentCollection(this);
            _documentTypes = new DocumentTypeCollection();
            _editors = new TypeCollection();
		    // Element starts invisible, so this raises VisibleChanged, Changed and Shown unless an
		    // update is in progress.
		    IsVisible = true;
        }

        public Command(string commandId, string name)
            : this(commandId, name, Shortcut.None, CommonIconIndex.MissingIcon)
        {
        }

        public Command(string commandId)
            : this(commandId, null, Shortcut.None, CommonIconIndex.MissingIcon)
        {
        }
        #endregion

        #region Properties

        public string CommandId 
        {
            get { return _commandId; }
            set 
            {
                // Throws even when the new value equals the current one; while the id is still
                // null, assigning null is accepted.
                if (_commandId != null) throw new AppDomException("E_PropertyIsReadOnly", "CommandId");
                _commandId = value; 
            }
        }

        public string CommandCategory
        {
            get { return _commandCategory; }
            set
            {
                if (_commandCategory != value)
                {
                    _commandCategory = value;
                    OnChanged("CommandCategory");
                }
            }
        }

        public string Name
        {
            // Falls back to the id, so new Command("Save") reports the Name "Save" until a name is
            // set.
            get { return _name ?? _commandId; }
            set
            {
                _name = value;
                OnChanged("Name");
            }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                OnChanged("ToolTip");
            }
        }

        public Image ToolTipImage
        {
            get { return _toolTipImage; }
            set
            {
                if (!object.ReferenceEquals(_toolTipImage, value))
                {
                    _toolTipImage = value;
                    OnChanged("ToolTipImage");
                }
            }
        }

        public bool BeginAGroup
        {
            get { return _beginAGroup; }
            set
            {
                _beginAGroup = value;
                OnChanged("BeginAGroup");
            }
        }

        public bool ShowLarge
        {
            get { return _showLarge; }
            set 
            {
                if (_showLarge != value)
                {
                    _showLarge = value;
                    OnChanged("ShowLarge");
                }
            }
        }

        public bool Spring
        {
            get { return _spring; }
            set
            {
                if (_spring != value)
                {
                    _spring = value;
                    OnChanged("Spring");
                }
            }
        }
        public Shortcut KeyboardShortcut
        {
            get { return _keyboardShortcut; }
            set
            {
                _keyboardShortcut = value;
                OnChanged("KeyboardShortcut");
            }
        }

        public ImageOrIndex Icon
        {
            get { return _icon; }
            set 
            {
                if (!object.ReferenceEquals(_icon, value))
                {
                    _icon = value;
                    // The cached 32-pixel bitmap was built from the old icon's index, so it is
                    // disposed and rebuilt on the next Icon32 read.
                    if (_autoIcon32 != null) _autoIcon32.Dispose();
                    _autoIcon32 = null;
                    OnChanged("Icon"); 
                }
            }
        }

        public ImageOrIndex Icon24
        {
            get { return _icon24; }
            set
            {
                _icon24 = value;
                OnChanged("Icon24");
            }
        }

        public ImageOrIndex Icon32
        {
            get 
            {
                // An explicit Icon32 counts as unset when it is null or has neither an image nor
                // an index (-1).
                if (_icon32 == null || (_icon32.Image == null && _icon32.Index == -1))
                {
                    // The bitmap is built at most once per icon, and only when the small icon is
                    // given by index; that index is read as a CommonIconIndex.
                    if (_autoIcon32 == null && _icon != null && _icon.Index != -1) _autoIcon32 = Icons.GetIconAt((CommonIconIndex)_icon.Index, 32);
                    return (Image)_autoIcon32; 
                }
                else return _icon32; 
            }
            set 
            { 
                _icon32 = value;
                OnChanged("Icon32");
            }
        }

        public Image LargestIcon
        {
            get 
            {
                // Checks Icon32 first, including its automatic fallback, then Icon24, then Icon.
                // Icon24 is tested through Value, while the other two use IsSet.
                if (Icon32 != null && Icon32.IsSet) return Icon32.Value as Image;
                if (_icon24 != null && _icon24.Value != null) return _icon24.Value as Image;
                if (_icon != null && _icon.IsSet) return _icon.Value as Image;
                return null;
            }
        }

        public int SortOrder
        {
            get { return _sortOrder; }
            set
            {
                _sortOrder = value;
                OnChanged("SortOrder");
            }
        }

        public DocumentCollection Documents { get { return _documents; } }

        public DocumentTypeCollection DocumentTypes { get { return _documentTypes; } }

        public TypeCollection DocumentEditors { get { return _editors; } }

        public bool ShowInCommandList
        {
            get { return _showInCommandList; }
            set
            {
                if (_showInCommandList != value)
                {
                    _showInCommandList = value;
                    OnChanged("ShowInCommandList");
                }
            }
        }

        public string F1HelpTopic
        {
            get { return _f1HelpTopic;}
            // Unlike most setters here, this one raises no Changed notification.
            set { _f1HelpTopic = value; }
        }

        public string ResolvedF1HelpTopic
        {
            get 
            {
                // An explicit topic wins. Otherwise the parent chain is walked upward through
                // collections and other elements. The first Command found resolves its own topic
                // recursively, and the first CommandBar found returns its topic as is, even if
                // that is null. Command is tested before the generic Element case because a
                // Command is also an Element.
                if (_f1HelpTopic != null) return _f1HelpTopic;
                object parent = Parent;
                while (parent != null)
                {
                    if (parent is ElementCollection) parent = ((ElementCollection)parent).Parent;
                    else if (parent is Command) return ((Command)parent).ResolvedF1HelpTopic;
                    else if (parent is CommandBar) return ((CommandBar)parent).F1HelpTopic;
                    else if (parent is Element) parent = ((Element)parent).Parent;
                    else break;
                }
                return null;
            }
        }

        public string DisableHelp
        {
            get { return _disableHelp; }
            set
            {
                if (_disableHelp != value)
                {
                    _disableHelp = value;
                    OnChanged("DisableHelp");
                }
            }
        }

        /// <summary>
        /// UpdateFromDocumentStatus acts only on Disable or Hide; any other value leaves both
        /// IsEnabled and IsVisible as they are.
        /// </summary>
        public CommandFilterAction FilterAction { get; set; }

        #endregion

        #region object overrides

        public override string ToString()
        {
            return string.Format("[{0}] - {1}", CommandId, GetType().Name);
        }
        #endregion

        #region protected Element overrides

        protected internal override void OnAddedToCollection(ElementEventArgs e)
        {
            base.OnAddedToCollection(e);
        }
        #endregion

        #region Methods

        internal void UpdateFromDocumentStatus(Document doc)
        {
            // An empty CommandMenu is disabled whatever FilterAction says, and none of the filters
            // below are evaluated.
            if (this is CommandMenu && ((CommandMenu)this).Commands.Count == 0)
            {
                IsEnabled = false;
                return;
            }

            // Starts from the current IsEnabled, so with no filters at all Disable changes
            // nothing, while Hide copies IsEnabled into IsVisible.
            bool enabled = IsEnabled;
            if (_documentTypes.Count > 0)
            {
                // With document types set, a document of a listed type is enabled when it is
                // selected. Otherwise the explicit Documents list decides, and with that list
                // empty the command is disabled. The Documents list is consulted only when
                // DocumentTypes is non-empty.
                if (doc != null && _documentTypes.Contains(doc.DocumentType))
                    enabled = doc.IsSelected;
                else if (_documents.Count > 0)
                {
                    if (doc != null && _documents.Contains(doc))
                        enabled = doc.IsSelected;
                    else enabled = false;
                }
                else
                    enabled = false;

                // The editor filter can only narrow an enabled result. It requires the active
                // editor's exact runtime type to be in the list, so a derived editor type does not
                // match.
                if (enabled && _editors.Count > 0)
                {
                    if (doc != null && doc.ActiveEditor != null && _editors.Contains(doc.ActiveEditor.GetType()))
                        enabled = doc.IsSelected;
                    else
                        enabled = false;
                }
            }
            else if (_editors.Count > 0)
            {
                // Editor filter alone. For example, with Editors = {E} and a selected document
                // whose active editor is an E, the result is enabled; with no active editor it is
                // disabled.
                if (doc != null && doc.ActiveEditor != null && _editors.Contains(doc.ActiveEditor.GetType())) 
                    enabled = doc.IsSelected;
                else
                    enabled = false;
            }

            // For example, with DocumentTypes = {T} and an unselected document of type T, enabled
            // is false, so Disable sets IsEnabled to false and Hide sets IsVisible to false.
            switch (FilterAction)
            {
                case CommandFilterAction.Disable:
                    if (enabled != IsEnabled) IsEnabled = enabled;
                    break;
                case CommandFilterAction.Hide:
                    if (enabled != IsVisible) IsVisible = enabled;
                    break;
            }
        }

        public void Invoke()
        {
            // Targets whatever Document.Active returns, and is subject to the same update
            // suppression as OnClick.
            OnClick(new TargetElementEventArgs(this, Document.Active));
        }
        #endregion
    }
}
