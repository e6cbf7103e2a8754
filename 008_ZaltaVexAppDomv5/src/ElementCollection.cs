/*
 * A list of elements that forwards each member's events as collection-level Item events, so
 * listeners subscribe once per collection. Adding an element gives it this collection as parent if
 * it has none, subscribes to its events, and then notifies the element. Removing it unsubscribes
 * and then notifies it. Both steps are skipped while events are suspended. BeginUpdate and
 * EndUpdate nest through a counter that raises Updating and Updated only at the outermost level.
 * While that counter is non-zero, the closing, closed, changed and selected-changed item events
 * are dropped. The parent is held through a weak reference.
 */
using System;
using Elrora.Shared;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
	public class ElementCollection : WithEventsList<Element>
	{
		public event ElementEventHandler ItemEnabledChanged;

		protected virtual void OnItemEnabledChanged(ElementEventArgs e)
		{
			if (ItemEnabledChanged != null)
			{
				ItemEnabledChanged(this, e);
			}
		}

		public event ElementEventHandler ItemVisibleChanged;

		protected virtual void OnItemVisibleChanged(ElementEventArgs e)
		{
			if (ItemVisibleChanged != null)
			{
				ItemVisibleChanged(this, e);
			}
		}

		public event ElementEventHandler ItemShown;

		protected virtual void OnItemShown(ElementEventArgs e)
		{
			if (ItemShown != null)
			{
				ItemShown(this, e);
			}
		}

		public event ElementEventHandler ItemDetach;

		protected virtual void OnItemDetach(ElementEventArgs e)
		{
			if (ItemDetach != null)
			{
				ItemDetach(this, e);
			}
		}

		public event ElementEventHandler ItemClosed;

		/// <summary>
		/// Dropped, not queued, while an update is in progress, and the same holds for ItemClosing,
		/// ItemChanged and ItemSelectedChanged.
		/// </summary>
		protected virtual void OnItemClosed(ElementEventArgs e)
		{
			if (_isUpdating == 0 && ItemClosed != null)
			{
				ItemClosed(this, e);
			}
		}

		public event CancelElementHandler ItemClosing;

		protected virtual void OnItemClosing(CancelElementEventArgs e)
		{
			// During an update, closing handlers never run, so they cannot cancel and e keeps the
			// cancel state it arrived with.
			if (_isUpdating == 0 && ItemClosing != null)
			{
				ItemClosing(this, e);
			}
		}

		public event PropertyChangeEventHandler ItemChanged;

		protected virtual void OnItemChanged(PropertyChangeEventArgs e)
		{
			if (_isUpdating == 0 && ItemChanged != null)
			{
				ItemChanged(this, e);
			}
		}

		public event ElementEventHandler ItemSelectedChanged;

		protected virtual void OnItemSelectedChanged(ElementEventArgs e)
		{
			if (_isUpdating == 0 && ItemSelectedChanged != null)
			{
				ItemSelectedChanged(this, e);
			}
		}

		public event ElementEventHandler ItemUpdating;

		protected virtual void OnItemUpdating(ElementEventArgs e)
		{
			if (ItemUpdating != null)
			{
				ItemUpdating(this, e);
			}
		}

		public event ElementEventHandler ItemUpdated;

		protected virtual void OnItemUpdated(ElementEventArgs e)
		{
			if (ItemUpdated != null)
			{
				ItemUpdated(this, e);
			}
		}

		public event EventHandler Updating;

		protected virtual void OnUpdating(EventArgs e)
		{
			if (Updating != null)
			{
				Updating(this, e);
			}
		}

		public event EventHandler Updated;

		protected virtual void OnUpdated(EventArgs e)
		{
			if (Updated != null)
			{
				Updated(this, e);
			}
		}

		#region Constructors

		/// <summary>
		/// The parent is held weakly, so the collection does not keep its owner alive.
		/// </summary>
		public ElementCollection(object parent)
		{
			Parent = parent;
		}

		protected ElementCollection(WithEventsList<Element> source)
			: base(source)
		{
		}

		#endregion


		#region Parent

		private WeakReference _parent;
		public object Parent
		{
			get
			{
				// Returns null if no parent was set or the target has been collected.
				if (_parent == null || !_parent.IsAlive)
				{
					return null;
				}
				return _parent.Target;
			}
			set
			{
				_parent = new WeakReference(value);
			}
		}

		#endregion


		#region BeginUpdate/EndUpdate

		int _isUpdating;
		public bool IsUpdating
		{
			get
			{
				return _isUpdating == 0;
			}
		}

		#endregion

		protected override void OnAdded(ListEventArgs<Element> e)
		{
			// An element that already has a parent keeps it. Otherwise its Parent becomes this
			// collection, which is not itself an Element.
			if (e.Element.Parent == null)
			{
				e.Element.Parent = this;
			}
			// An element added while events are suspended is neither watched nor notified here.
			if (!AreEventsSuspended)
			{
				StartWatching(e.Element);
			}
			
			base.OnAdded(e);

			if (!AreEventsSuspended)
			{
				// The element is notified last, after it is in the list and its parent is set.
				// CommandBar.OnAddedToCollection depends on this when it reads its state.
				e.Element.OnAddedToCollection(new ElementEventArgs(e.Element));
			}
		}

		protected override void OnRemoved(ListEventArgs<Element> e)
		{
			if (!AreEventsSuspended)
			{
				StopWatching(e.Element);
			}

			base.OnRemoved(e);

			if (!AreEventsSuspended)
			{
				e.Element.OnRemovedFromCollection(new ElementEventArgs(e.Element));
			}
		}

		#region BeginUpdate/EndUpdate

		/// <summary>
		/// Nested calls raise Updating once. For example, Begin, Begin, End, End raises Updating on
		/// the first call and Updated on the last. An extra EndUpdate leaves the counter negative,
		/// so Updated is not raised until calls bring it back to zero.
		/// </summary>
		public virtual void BeginUpdate()
		{
			System.Threading.Interlocked.Increment(ref _isUpdating);
			if (_isUpdating == 1)
			{
				OnUpdating(EventArgs.Empty);
			}
		}

		public virtual void EndUpdate()
		{
			System.Threading.Interlocked.Decrement(ref _isUpdating);
			if (_isUpdating == 0)
			{
				OnUpdated(EventArgs.Empty);
			}
		}

		#endregion

		#region StartWatching Element

		/// <summary>
		/// These delegates are created once per collection and shared by all elements, so
		/// StopWatching removes the same instances it added.
		/// </summary>
		private PropertyChangeEventHandler handler_Changed;
		private ElementEventHandler handler_Closed;
		private CancelElementHandler handler_Closing;
		private ElementEventHandler handler_Detach;
		private ElementEventHandler handler_EnableChanged;
		private ElementEventHandler handler_VisibleChanged;
		private ElementEventHandler handler_Shown;
		private ElementEventHandler handler_SelectedChanged;
		private ElementEventHandler handler_Updating;
		private ElementEventHandler handler_Updated;

		protected virtual void StartWatching(Element el)
		{
			if (handler_Changed == null)
			{
				handler_Changed = new PropertyChangeEventHandler(el_Changed);
				handler_Closed = new ElementEventHandler(el_Closed);
				handler_Closing = new CancelElementHandler(el_Closing);
				handler_Detach = new ElementEventHandler(el_Detach);
				handler_EnableChanged = new ElementEventHandler(el_EnabledChanged);
				handler_VisibleChanged = new ElementEventHandler(el_VisibleChanged);
				handler_Shown = new ElementEventHandler(el_Shown);
				handler_SelectedChanged = new ElementEventHandler(el_SelectedChanged);
				handler_Updated += new ElementEventHandler(el_Updated);
				handler_Updating += new ElementEventHandler(el_Updating);
			}
			el.Changed += handler_Changed;
			el.Closed += handler_Closed;
			el.Closing += handler_Closing;
			el.Detach += handler_Detach;
			el.EnabledChanged += handler_EnableChanged;
			el.VisibleChanged += handler_VisibleChanged;
			el.Shown += handler_Shown;
			el.SelectedChanged += handler_SelectedChanged;
			el.Updated += handler_Updated;
			el.Updating += handler_Updating;
		}

		private void el_Updating(object sender, ElementEventArgs e)
		{
			OnItemUpdating(e);
		}

		private void el_Updated(object sender, ElementEventArgs e)
		{
			OnItemUpdated(e);
		}

		private void el_SelectedChanged(object sender, ElementEventArgs e)
		{
			OnItemSelectedChanged(e);
		}

		private void el_Shown(object sender, ElementEventArgs e)
		{
			OnItemShown(e);
		}

		private void el_VisibleChanged(object sender, ElementEventArgs e)
		{
			OnItemVisibleChanged(e);
		}

		private void el_EnabledChanged(object sender, ElementEventArgs e)
		{
			OnItemEnabledChanged(e);
		}

		private void el_Detach(object sender, ElementEventArgs e)
		{
			OnItemDetach(e);
		}

		private void el_Closing(object sender, CancelElementEventArgs e)
		{
			OnItemClosing(e);
		}

		private void el_Closed(object sender, ElementEventArgs e)
		{
			OnItemClosed(e);
		}

		private void el_Changed(object sender, PropertyChangeEventArgs e)
		{
			OnItemChanged(e);
		}

		#endregion

		#region StopWatching Element

		/// <summary>
		/// Removing a delegate that was never created is a no-op, so this is harmless before any
		/// StartWatching.
		/// </summary>
		protected virtual void StopWatching(Element el)
		{
			el.Changed -= handler_Changed;
			el.Closed -= handler_Closed;
			el.Closing -= handler_Closing;
			el.Detach -= handler_Detach;
			el.EnabledChanged -= handler_EnableChanged;
			el.VisibleChanged -= handler_VisibleChanged;
			el.Shown -= handler_Shown;
			el.SelectedChanged -= handler_SelectedChanged;
			el.Updating -= handler_Updating;
			el.Updated -= handler_Updated;
		}

		#endregion
	}
}
