/*
 * Base for nodes in an application hierarchy. It holds visible, enabled, selected, dirty and
 * closing state, plus weakly held parent and tag references, and raises events when these change.
 * A nesting counter driven by paired BeginUpdate and EndUpdate calls suppresses most
 * notifications: Updating fires when the counter goes from 0 to 1, and Updated fires when it
 * returns to 0. Some events go through DomApplication.Dispatch and others call their handlers
 * directly. Close runs a cancellable Closing step before Closed and guards against re-entry, and
 * Dispose raises Detach.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
	/// <summary>
	/// Base object for all objects in an application hierarchy.  Elements provide various
	/// properties and events that enable them to participate in a hierarchy, which makes
	/// it easier to acheive a complete UI based on the hieararchy.
	/// </summary>
    public abstract class Element : IDisposable
	{
        #region Events and Handlers

        #region event SelectedChanged
        public event ElementEventHandler SelectedChanged;

        protected virtual void OnSelectedChanged(ElementEventArgs e)
        {
            // Suppressed changes are not replayed, because EndUpdate raises only Updated, so
            // listeners must re-read state when Updated fires.
            if (_isUpdating == 0) DomApplication.Dispatch(SelectedChanged, this, e);
        }
        #endregion

        #region event EnabledChanged
        public event ElementEventHandler EnabledChanged;

        protected virtual void OnEnabledChanged(ElementEventArgs e)
        {
            if (_isUpdating == 0) DomApplication.Dispatch(EnabledChanged, this, e);
        }
        #endregion

        #region event VisibleChanged
        public event ElementEventHandler VisibleChanged;

        protected virtual void OnVisibleChanged(ElementEventArgs e)
        {
            if (_isUpdating == 0) DomApplication.Dispatch(VisibleChanged, this, e);
        }
        #endregion

        #region event Shown
        public event ElementEventHandler Shown;

        protected virtual void OnShown(ElementEventArgs e)
        {
            // Unlike the other dispatched events, Shown is not suppressed during an update.
            if (Shown != null) DomApplication.Dispatch(Shown, this, e);
        }
        #endregion

        #region event Detach
        public event ElementEventHandler Detach;

        protected virtual void OnDetach(ElementEventArgs e)
        {
            // Called directly rather than dispatched, and only from Dispose(true).
            if (Detach != null) Detach(this, e);
        }
        #endregion

        #region event Closed
        public event ElementEventHandler Closed;

        protected virtual void OnClosed(ElementEventArgs e)
        {
            if (_isUpdating == 0) DomApplication.Dispatch(Closed, this, e);
        }
        #endregion

        #region event Closing
        public event CancelElementHandler Closing;

        protected virtual void OnClosing(CancelElementEventArgs e)
        {
            // Close reads e.Cancel right after this call, so a handler cancels by setting Cancel
            // during the call.
            if (_isUpdating == 0 && Closing != null) DomApplication.Dispatch(Closing, this, e);
        }
        #endregion

        #region event Changed
        public event PropertyChangeEventHandler Changed;

        protected virtual void OnChanged(PropertyChangeEventArgs e)
        {
            // Raised synchronously on the caller's thread, without going through
            // DomApplication.Dispatch.
            if (_isUpdating == 0 && Changed != null) Changed(this, e);
        }

        protected void OnChanged(string propertyName)
        {
            OnChanged(new PropertyChangeEventArgs(this, propertyName));
        }
        #endregion

        #region event Updating
        public event ElementEventHandler Updating;

        protected virtual void OnUpdating(ElementEventArgs e)
        {
            if (Updating != null) Updating(this, e);
        }
        #endregion
        
        #region event Updated
        public event ElementEventHandler Updated;

        protected virtual void OnUpdated(ElementEventArgs e)
        {
            if (Updated != null) Updated(this, e);
        }
        #endregion

        #region event AddedToCollection
        public event ElementEventHandler AddedToCollection;

        protected internal virtual void OnAddedToCollection(ElementEventArgs e)
        {
            if (AddedToCollection != null) AddedToCollection(this, e);
        }
        #endregion

        #region event RemovedFromCollection
        public event ElementEventHandler RemovedFromCollection;

        protected internal virtual void OnRemovedFromCollection(ElementEventArgs e)
        {
            if (RemovedFromCollection != null) RemovedFromCollection(this, e);
        }
        #endregion
        
        #endregion

        #region Fields

        /// <summary>
        /// Update nesting depth; any value above zero suppresses most change events.
        /// </summary>
        private int _isUpdating;
		private bool _isVisible;
        private bool _isClosing;
        private bool _isClosed;
        /// <summary>
        /// Elements start enabled but not visible.
        /// </summary>
        private bool _isEnabled = true;
        private bool _isSelected;
        private bool _isDirty;
		/// <summary>
		/// Parent and tag are held weakly, so an element does not keep them alive; their getters
		/// return null once the target has been collected.
		/// </summary>
		private WeakReference _parent;
        private WeakReference _tag;

        #endregion

        #region Constructors and destructor
		
		protected Element()
		{
		}
        #endregion

        #region IDisposable pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false, so no events are raised during finalization.
            if (disposing) OnDetach(new ElementEventArgs(this));
        }

        ~Element()
        {
            Dispose(false);
        }

        #endregion
        
        #region Public properties

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (value != _isVisible)
                {
                    _isVisible = value;
                    OnVisibleChanged(new ElementEventArgs(this));
                    OnChanged("IsVisible");
                }
                // Shown is raised on every assignment of true, even when the element is already
                // visible, so calling Show on a visible element raises it again.
                if (value) OnShown(new ElementEventArgs(this));
            }
        }

        public bool IsClosing { get { return _isClosing; } }

        public bool IsClosed { get { return _isClosed; } }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (value != _isEnabled)
                {
                    _isEnabled = value;
                    OnEnabledChanged(new ElementEventArgs(this));
                    OnChanged("IsEnabled");
                }
            }
        }
		
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (value != _isSelected)
				{
					_isSelected = value;
					OnSelectedChanged(new ElementEventArgs(this));
					OnChanged("IsSelected");
				}
			}
		}

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty != value)
                {
                    _isDirty = value;
                    OnChanged("IsDirty");
                }
            }
        }

		public object Parent
		{
            get { return (_parent == null || !_parent.IsAlive) ? null : _parent.Target; }
			set 
			{ 
				// Assigning null still stores a WeakReference, and the getter then returns null.
				_parent = new WeakReference(value);
				OnChanged("Parent");
			}
		}

        public bool IsUpdating { get { return (_isUpdating > 0); } }

        public object Tag
        {
            get { return (_tag ==  null || !_tag.IsAlive) ? null : _tag.Target; }
            set { _tag = new WeakReference(value); }
        }

        #endregion

        #region Public methods

        public void Show()
        {
            IsVisible = true;
        }

        public bool Close()
        {
            // A second call made while Closing handlers run, or after closing, returns true
            // without raising the events again.
            if (_isClosing || _isClosed) return true;

            _isClosing = true;
            try
            {
                CancelElementEventArgs e = new CancelElementEventArgs(this);
                OnClosing(e);
                // On cancel, the finally block clears _isClosing, so the element stays open and
                // Close can be called again.
                if (e.Cancel) return false;
                // Set before Closed is raised, so handlers see IsClosed as true. It is also set
                // during an update, even though Closed itself is then suppressed.
                _isClosed = true;
                OnClosed(e);
            }
            finally
            {
                _isClosing = false;
            }
            return true;
        }

        /// <summary>
        /// While this is set to true, Close returns true at once without raising any events.
        /// </summary>
        protected void SetIsClosing(bool closing)
        {
            _isClosing = closing;
        }

		public virtual void BeginUpdate()
		{
			// Updating is raised only by the outermost call. For example, Begin, Begin, End, End
			// raises Updating once at a count of 1 and Updated once at 0, and every BeginUpdate
			// must be matched or events stay suppressed.
			Interlocked.Increment(ref _isUpdating);
			if (_isUpdating == 1) OnUpdating(new ElementEventArgs(this));
		}

		public virtual void EndUpdate()
		{
			Interlocked.Decrement(ref _isUpdating);
			if (_isUpdating == 0) OnUpdated(new ElementEventArgs(this));
		}

        #endregion
    }
}
