using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ComponentModel;
using System.Collections;

namespace Elrora.Shared
{
	/// <summary>
	/// A collection of objects that surfaces events when the collection changes.  Also has support for suspending events during batch changes.
	/// </summary>
	[Serializable]
	public class WithEventsList<T> : IList<T>, IDataChange, IList
	{
		/// <summary>
		/// Backing storage. The protected wrapping constructor shares this same instance with its
		/// source, so both lists read and write one store.
		/// </summary>
		private readonly List<T> _list;

		private bool _isReadOnly;
		private int _suspendEvents;
		private int _version;
		[NonSerialized]
		private ListEventHandler<T> _adding;
		[NonSerialized]
		private ListEventHandler<T> _added;
		[NonSerialized]
		private ListEventHandler<T> _removing;
		[NonSerialized]
		private ListEventHandler<T> _removed;
		[NonSerialized]
		private ListEventHandler<T> _changing;
		[NonSerialized]
		private ListEventHandler<T> _changed;
		[NonSerialized]
		private DataChangeEventHandler _iDataChange;
		[NonSerialized]
		private EventHandler _eventsSuspended;
		[NonSerialized]
		private EventHandler _eventsResumed;
		[NonSerialized]
		private EventHandler _enumerating;
		/// <summary>
		/// One bit per event group, where a set bit means the group has no listeners. It starts as
		/// All, a subscriber clears its group's bit, and the last subscriber of a pair leaving sets
		/// it again. Adding and Added share the Adding bit, Removing and Removed share Removing,
		/// and Changing and Changed share Changing.
		/// </summary>
		private WithEventsListEvents _shortCircuit = WithEventsListEvents.All;
		private bool _iHaveChanged;
		private bool _watchChildren;
		private DataChangeEventHandler _childWatcher;
		private string _watchName;

		#region // Events

			/// <summary>
			/// Represents the notifier for an object in the process of being added to the list.
			/// </summary>
			public event ListEventHandler<T> Adding
			{
				add
				{
					lock (this)
					{
						unchecked { _adding += value; }
						// A null subscription leaves the bit alone.
						if (value != null)
							_shortCircuit &=~WithEventsListEvents.Adding;
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _adding -= value; }
						// Restored only when both Adding and Added are empty, since the two share
						// one bit.
						if (_added == null && _adding == null)
							_shortCircuit |= WithEventsListEvents.Adding;
					}
				}
			}


			/// <summary>
			/// Represents the notifier for an object that has been added to the list.
			/// </summary>
			public event ListEventHandler<T> Added
			{
				add
				{
					lock (this)
					{
						unchecked { _added += value; }
						if (value != null)
							_shortCircuit &=~WithEventsListEvents.Adding;
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _added -= value; }
						if (_added == null && _adding == null)
							_shortCircuit |= WithEventsListEvents.Adding;
					}
				}
			}


			/// <summary>
			/// Represents the notifier for an object in the process of being removed from the list.
			/// </summary>
			public event ListEventHandler<T> Removing
			{
				add
				{
					lock (this)
					{
						unchecked { _removing += value; }
						if (value != null)
							_shortCircuit &=~WithEventsListEvents.Removing;
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _removing -= value; }
						if (_removed == null && _removing == null)
							_shortCircuit |= WithEventsListEvents.Removing;
					}
				}
			}


			/// <summary>
			/// Represents the notifier for an object that has been removed from the list.
			/// </summary>
			public event ListEventHandler<T> Removed
			{
				add
				{
					lock (this)
					{
						unchecked { _removed += value; }
						if (value != null)
							_shortCircuit &=~WithEventsListEvents.Removing;
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _removed -= value; }
						if (_removed == null && _removing == null)
							_shortCircuit |= WithEventsListEvents.Removing;
					}
				}
			}


			/// <summary>
			/// Represents the notifier for an object that is going to be changed over time.
			/// </summary>
			public event ListEventHandler<T> Changing
			{
				add
				{
					lock (this)
					{
						unchecked { _changing += value; }
						if (value != null)
							_shortCircuit &=~WithEventsListEvents.Changing;
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _changing -= value; }
						if (_changed == null && _changing == null)
							_shortCircuit |= WithEventsListEvents.Changing;
					}
				}
			}


			/// <summary>
			/// Represents the notifier for an object that has been changed over time.
			/// </summary>
			public event ListEventHandler<T> Changed
			{
				add
				{
					lock (this)
					{
						unchecked { _changed += value; }
						if (value != null)
							_shortCircuit &=~WithEventsListEvents.Changing;
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _changed -= value; }
						if (_changed == null && _changing == null)
							_shortCircuit |= WithEventsListEvents.Changing;
					}
				}
			}


			/// <summary>
			/// Explicit interface event. Its bit is separate from the list's own Changed event.
			/// </summary>
			event DataChangeEventHandler IDataChange.Changed
			{
				add
				{
					lock (this)
					{
						unchecked { _iDataChange += value; }
						if (value != null)
							_shortCircuit &=~WithEventsListEvents.IDataChange;
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _iDataChange -= value; }
						if (_iDataChange == null)
							_shortCircuit |= WithEventsListEvents.IDataChange;
					}
				}
			}

			/// <summary>
			/// Represents to event sink event event which is fired when the notifications are suspended.
			/// </summary>
			public event EventHandler EventsSuspended
			{
				add
				{
					lock (this)
					{
						unchecked { _eventsSuspended += value; }
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _eventsSuspended -= value; }
					}
				}
			}


			/// <summary>
			/// Represents to event sink event event which is fired when the notifications are resumed.
			/// </summary>
			public event EventHandler EventsResumed
			{
				add
				{
					lock (this)
					{
						unchecked { _eventsResumed += value; }
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _eventsResumed -= value; }
					}
				}
			}

			/// <summary>
			/// Occurs when the collection is enumerated.
			/// </summary>
			public event EventHandler Enumerating
			{
				add
				{
					lock (this)
					{
						unchecked { _enumerating += value; }
					}
				}
				remove
				{
					lock (this)
					{
						unchecked { _enumerating -= value; }
					}
				}
			}
		#endregion

		#region // Invoke Event
			/// <summary>
			/// Raises the Adding event.
			/// </summary>
			/// <param name="e">An ListEventArgs object that provides the arguments for the event.</param>
			protected virtual void OnAdding(ListEventArgs<T> e)
			{
				// Null elements raise nothing, not even Changing.
				if (e.Element == null)
					return;
				// Suspension silences only the handler here. OnChanging is still called and checks
				// suspension itself.
				if (_suspendEvents == 0)
				{
					var d = _adding;
					if (d != null)
						d(this, e);
				}
				OnChanging(e);
			}

			/// <summary>
			/// Raises the Added event.
			/// </summary>
			/// <param name="e">An ListEventArgs object that provides the arguments for the event.</param>
			protected virtual void OnAdded(ListEventArgs<T> e)
			{
				if (e.Element == null)
					return;
				if (_suspendEvents == 0)
				{
					var d = _added;
					if (d != null)
						d(this, e);
				}
				OnChanged(e);
			}

			/// <summary>
			/// Raises the Removing event.
			/// </summary>
			/// <param name="e">An ListEventArgs object that provides the arguments for the event.</param>
			protected virtual void OnRemoving(ListEventArgs<T> e)
			{
				if (e.Element == null)
					return;
				if (_suspendEvents == 0)
				{
					var d = _removing;
					if (d != null)
						d(this, e);
				}
				OnChanging(e);
			}

			/// <summary>
			/// Raises the Removed event.
			/// </summary>
			/// <param name="e">An ListEventArgs object that provides the arguments for the event.</param>
			protected virtual void OnRemoved(ListEventArgs<T> e)
			{
				if (e.Element == null)
					return;
				if (_suspendEvents == 0)
				{
					var d = _removed;
					if (d != null)
						d(this, e);
				}
				OnChanged(e);
			}

			/// <summary>
			/// Raises the Changing event.
			/// </summary>
			/// <param name="e">An ListEventArgs object that provides the arguments for the event.</param>
			protected virtual void OnChanging(ListEventArgs<T> e)
			{
				if (e.Element == null)
					return;

				if (_suspendEvents == 0)
				{
					var d = _changing;
					if (d != null)
						d(this, e);
				}
			}

			/// <summary>
			/// Raises the Changed event.
			/// </summary>
			/// <param name="e">An ListEventArgs object that provides the arguments for the event.</param>
			protected virtual void OnChanged(ListEventArgs<T> e)
			{
				// Counted before the null check and regardless of suspension, so every call here
				// advances ChangePoint. Paths that store without events never reach this method
				// and leave the count as it was.
				_version++;
				if (e.Element == null)
					return;

				// Hooks a child on Add and unhooks it on Remove. This runs whether or not events
				// are suspended.
				if (_watchChildren)
				{
					var item = e.Element as IDataChange;
					if (item != null)
					{
						switch (e.Action)
						{
							case CollectionChangeAction.Add:
								item.Changed += _childWatcher;
								break;
							case CollectionChangeAction.Remove:
								item.Changed -= _childWatcher;
								break;
						}
					}
				}

				if (_suspendEvents == 0)
				{
					var d = _changed;
					if (d != null)
						d(this, e);
				}
				// Forwarded to IDataChange listeners with no name, this list as Element, and the
				// item, action and index as the collection details.
				IDataChangeOnChanged(new DataChangeEventArgs(null, this, e.Element, e.Action, e.Index));
			}

			/// <summary>
			/// Raises the IDataChanged event.
			/// </summary>
			/// <param name="e">An EventArgs object that provides the arguments for the event.</param>
			protected virtual void IDataChangeOnChanged(DataChangeEventArgs e)
			{
				if (e.Element == null && e.CollectionItem == null)
					return;

				if (_suspendEvents == 0)
				{
					var d = _iDataChange;
					if (d != null)
						d(this, e);
				}
			}

			/// <summary>
			/// Raises the EventsSuspended event.
			/// </summary>
			/// <param name="e">An EventArgs object that provides the arguments for the event.</param>
			protected virtual void OnEventsSuspended(EventArgs e)
			{
				// Not subject to suspension, so listeners always learn when it starts.
				if (_eventsSuspended != null)
					_eventsSuspended(this, e);
			}

			/// <summary>
			/// Raises the EventsResumed event.
			/// </summary>
			/// <param name="e">An EventArgs object that provides the arguments for the event.</param>
			protected virtual void OnEventsResumed(EventArgs e)
			{
				if (_eventsResumed != null)
					_eventsResumed(this, e);
			}

			/// <summary>
			/// Raises the Enumerating event.
			/// </summary>
			/// <param name="e">An EventArgs object that provides the arguments for the event.</param>
			protected virtual void OnEnumerating(EventArgs e)
			{
				if (_enumerating != null)
					_enumerating(this, e);
			}

		#endregion

		#region // Constructors
			/// <summary>
			/// Initializes a new instance of the WithEventsList class with a default initial capacity.
			/// </summary>
			public WithEventsList()
			{
				_list = new List<T>();
			}

			/// <summary>
			/// Initializes a new instance of the WithEventsList class with a specified initial capacity.
			/// </summary>
			public WithEventsList(int capacity)
			{
				_list = new List<T>(capacity);
			}

		/// <summary>
		/// Wraps an existing list. Storage is shared, and every source event is relayed through
		/// this instance's own On methods, so this instance's suspension and handlers apply. The
		/// read-only flag and other state start fresh. Subscribing clears the source's
		/// short-circuit bits, so the source always takes its event path.
		/// </summary>
		protected WithEventsList(WithEventsList<T> source )
			{
			if (source == null) throw new ArgumentNullException("source");
			_list = source._list;
			source.Added += new ListEventHandler<T>(source_Added);
			source.Removed += new ListEventHandler<T>(source_Removed);
			source.Removing += new ListEventHandler<T>(source_Removing);
			source.Adding += new ListEventHandler<T>(source_Adding);
			source.Changing += new ListEventHandler<T>(source_Changing);
			source.Changed += new ListEventHandler<T>(source_Changed);
			}

		void source_Changed(object sender, ListEventArgs<T> e)
			{
			OnChanged(e);
			}

		void source_Changing(object sender, ListEventArgs<T> e)
			{
			OnChanging(e);
			}

		void source_Adding(object sender, ListEventArgs<T> e)
			{
			OnAdding(e);
			}

		void source_Removing(object sender, ListEventArgs<T> e)
			{
			OnRemoving(e);
			}

		void source_Removed(object sender, ListEventArgs<T> e)
			{
			OnRemoved(e);
			}

		void source_Added(object sender, ListEventArgs<T> e)
			{
			OnAdded(e);
			}
		#endregion


		protected IList<T> List
		{
			get { return this; }
		}

		/// <summary>
		/// Gets or sets an object in the list at the specified index.
		/// </summary>
		public T this[int index] {
			get {
				return Get(index);
			}
			// Order is Removing for the old value, Adding, store, Removed, then Added. When the
			// old and new values compare equal, only Adding and Added are raised. The stored value
			// is e2.Element as left by the Adding handlers.
			set {
				var oldValue = Get(index);
				ListEventArgs<T> e1 = null;
				if (!Compare(oldValue, value)) {
					e1 = new ListEventArgs<T>(CollectionChangeAction.Remove, oldValue, index);
					OnRemoving(e1);
				}

				var e2 = new ListEventArgs<T>(CollectionChangeAction.Add, value, index);
				OnAdding(e2);
				Set(index, e2.Element, false);
				// Same test as above, so e1 is not null here.
				if (!Compare(oldValue, value))
					OnRemoved(e1);
				OnAdded(e2);
			}
		}

		/// <summary>
		/// Gets the number of objects in the list.
		/// </summary>
		public virtual int Count { get { return _list.Count; } }

		/// <summary>
		/// Gets a value indicating whether the list is read only.
		/// </summary>
		public bool IsReadOnly { get { return _isReadOnly; } }

		/// <summary>
		/// Gets a value indicating whether the list's events are suspended.
		/// </summary>
		public bool AreEventsSuspended { get { return _suspendEvents > 0; } }

		/// <summary>
		/// Gets a value indicating whether the list has changed since its last creation.
		/// </summary>
		public bool IHaveChanged { get { return _iHaveChanged; } }

		/// <summary>
		/// Gets or sets a value indicating which groups of events are to be stopped until requested.
		/// </summary>
		public virtual WithEventsListEvents ShortCircuitEvents { get { return _shortCircuit; } set { _shortCircuit = value; } }

		object IDataChange.RealObject {
			get { return this; }
		}

		/// <summary>
		/// Compares two values for equality.
		/// </summary>
		public bool Compare(T t1, T t2)
		{
			// Two nulls are equal and a null never equals a non-null value. Otherwise the default
			// equality comparer for T decides.
			if (t1 == null)
			{
				if (t2 == null)
					return true;
				return false;
			}
			if (t2 == null)
				return false;
			var comparer = EqualityComparer<T>.Default;
			return comparer.Equals(t1, t2);
		}

		/// <summary>
		/// Makes the list read only.
		/// </summary>
		public void MakeReadOnly()
		{
			MakeReadOnly(true);
		}

		/// <summary>
		/// Makes the list read only or makes it somewhat editable.
		/// </summary>
		protected virtual void MakeReadOnly(bool isReadOnly)
		{
			// The flag is set before any child is touched. Passing false changes only this list's
			// flag.
			_isReadOnly = isReadOnly;
			// Children are made read-only only when the first item implements IDataChange.
			if (isReadOnly && _list.Count > 0 && _list[0] is IDataChange) {
				foreach (var item in _list) {
					var x = (IDataChange)item;
					if (x != null)
						x.MakeReadOnly();
				}
			}

		}

		/// <summary>
		/// Gets rid of any extra room in the collection.
		/// </summary>
		public void TrimExcess()
		{
			_list.TrimExcess();
		}

		/// <summary>
		/// Throws an exception if the collection is read only.
		/// </summary>
		protected void AssertNotReadOnly()
		{
			if (_isReadOnly)
				throw new InvalidOperationException(SR.GetString("E_CollectionReadOnly", new object[0]));
		}

		/// <summary>
		/// Enumerating fires once when an enumerator is requested, not once per item.
		/// </summary>
		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			OnEnumerating(EventArgs.Empty);
			return _list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			OnEnumerating(EventArgs.Empty);
			return ((IEnumerable)_list).GetEnumerator();
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		public void Add(T value)
		{
			AssertNotReadOnly();
			// The full event path runs only when events are not suspended and either a group in
			// AddMask is not short-circuited or a relevant handler is attached. Otherwise the
			// value is stored with no notification and no change count.
			if (!AreEventsSuspended && ((ShortCircuitEvents & WithEventsListEvents.AddMask) != WithEventsListEvents.AddMask || _added != null || _adding != null || _changing != null || _changed != null))
			{
				// The index is the position the new item will take, which is the current count.
				// For a list of 3 items the new one lands at 3.
				var e = new ListEventArgs<T>(CollectionChangeAction.Add, value, _list.Count);
				OnAdding(e);
				// Stores e.Element as left by the Adding handlers, not the original argument.
				Set(_list.Count, e.Element, false);
				OnAdded(e);
			}
			else
			{
				Set(_list.Count, value, false);
			}
			_iHaveChanged = true;
		}

		/// <summary>
		/// Adds a range of items to the collection.
		/// </summary>
		public void AddRange(IEnumerable<T> values)
		{
			AssertNotReadOnly();
			// A null sequence does nothing, but only after the read-only check, so a read-only
			// list still throws.
			if (values == null)
				return;
			if (!AreEventsSuspended && ((ShortCircuitEvents & WithEventsListEvents.AddMask) != WithEventsListEvents.AddMask || _added != null || _adding != null || _changing != null || _changed != null))
			{
				foreach (var value in values)
				{
					// The index is recomputed for each item. Adding two items to a list of 3
					// reports 3, then 4.
					var e = new ListEventArgs<T>(CollectionChangeAction.Add, value, _list.Count);
					OnAdding(e);
					Set(_list.Count, e.Element, false);
					OnAdded(e);
				}
			}
			else
			{
				foreach (var value in values)
					Set(_list.Count, value, false);
			}
			// The list is marked changed even when the sequence was empty.
			_iHaveChanged = true;
		}

		/// <summary>
		/// Determines if the list contains an object value.
		/// </summary>
		public bool Contains(T value)
		{
			return _list.Contains(value);
		}

		/// <summary>
		/// Returns the index of a value in the collection.
		/// </summary>
		public int IndexOf(T value)
		{
			return _list.IndexOf(value);
		}

		/// <summary>
		/// Inserts an item to the collection.
		/// </summary>
		public void Insert(int index, T value)
		{
			AssertNotReadOnly();
			// Null values are silently ignored here, unlike in Add.
			if (value == null)
				return;
			if (!AreEventsSuspended && ((ShortCircuitEvents & WithEventsListEvents.AddMask) != WithEventsListEvents.AddMask || _added != null || _adding != null || _changing != null || _changed != null))
			{
				var e = new ListEventArgs<T>(CollectionChangeAction.Add, value, index);
				OnAdding(e);
				// Because insert is true, the item is shifted in rather than overwriting. An index
				// equal to Count appends.
				Set(index, e.Element, true);
				OnAdded(e);
			}
			else
			{
				Set(index, value, true);
			}
			_iHaveChanged = true;
		}

		/// <summary>
		/// Removes a specified object from the list.
		/// </summary>
		public bool Remove(T value)
		{
			AssertNotReadOnly();
			if (!AreEventsSuspended && ((ShortCircuitEvents & WithEventsListEvents.RemoveMask) != WithEventsListEvents.RemoveMask || _removed != null || _removing != null || _changing != null || _changed != null))
			{
				// The position is not looked up, so handlers receive -1 as the index.
				var e = new ListEventArgs<T>(CollectionChangeAction.Remove, value, -1);
				// Removing is raised before it is known whether the value is present. Removed
				// follows only if it was.
				OnRemoving(e);
				if (_list.Remove(value))
				{
					OnRemoved(e);
					return true;
				}
				return false;
			}
			
			_iHaveChanged = true;
			return _list.Remove(value);
		}


		/// <summary>
		/// Removes a specific object at an index from the list.
		/// </summary>
		public virtual void RemoveAt(int index)
		{
			AssertNotReadOnly();
			if (!AreEventsSuspended && ((ShortCircuitEvents & WithEventsListEvents.RemoveMask) != WithEventsListEvents.RemoveMask || _removed != null || _removing != null || _changing != null || _changed != null))
			{
				// An out-of-range index throws here, before any event is raised.
				var value = Get(index);
				var e = new ListEventArgs<T>(CollectionChangeAction.Remove, value, index);
				OnRemoving(e);
				_list.RemoveAt(index);
				OnRemoved(e);
			}
			else
			{
				_list.RemoveAt(index);
			}
			_iHaveChanged = true;
		}

		/// <summary>
		/// Removes all the objects from the list.
		/// </summary>
		public virtual void Clear()
		{
			AssertNotReadOnly();
			// An empty list returns without marking itself changed.
			if (Count == 0)
				return;
			if (!AreEventsSuspended && ((ShortCircuitEvents & WithEventsListEvents.RemoveMask) != WithEventsListEvents.RemoveMask || _removed != null || _removing != null || _changing != null || _changed != null))
			{
				// The snapshot lets events report each old item at its original index after
				// storage is emptied. Removing handlers therefore run after the items are already
				// gone.
				var old = new List<T>(_list);
				_list.Clear();
				// Each pass runs only if one of its handlers is attached. Changing and Changed are
				// raised through Removing and Removed.
				if (_removing != null || _changing != null)
				{
					for (var i = 0; i < old.Count; i++)
					{
						var e = new ListEventArgs<T>(CollectionChangeAction.Remove, old[i], i);
						OnRemoving(e);
					}
				}
				if (_removed != null || _changed != null)
				{
					for (var i = 0; i < old.Count; i++)
					{
						var e = new ListEventArgs<T>(CollectionChangeAction.Remove, old[i], i);
						OnRemoved(e);
					}
				}
			}
			else
				_list.Clear();
			_iHaveChanged = true;
		}

		/// <summary>
		/// Copies the list into an existing array.
		/// </summary>
		public void CopyTo(T[] array, int index)
		{
			_list.CopyTo(array, index);
		}

		/// <summary>
		/// Suspends notifications.
		/// </summary>
		public void SuspendEvents()
		{
			_suspendEvents++;
			// Suspension nests. Suspend, Suspend, Resume leaves the count at 1 and stays silent,
			// and a second Resume brings it to 0 and raises EventsResumed. Only the outermost call
			// resets IHaveChanged and raises EventsSuspended, so afterwards IHaveChanged reports
			// changes made during the batch.
			if (_suspendEvents == 1) // was it first?
			{
				_iHaveChanged = false;
				OnEventsSuspended(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resumes notifications.
		/// </summary>
		public void ResumeEvents()
		{
			_suspendEvents--;
			// Extra Resume calls clamp at zero, and each one raises EventsResumed again.
			if (_suspendEvents < 0)
				_suspendEvents = 0;
			if (_suspendEvents == 0)
				OnEventsResumed(EventArgs.Empty);
		}

		/// <summary>
		/// Marks the list as though there were no change in it.
		/// </summary>
		public void ClearIHaveChanged()
		{
			_iHaveChanged = false;
		}

		/// <summary>
		/// If there are children to the list (e.g. lots of string or objects), the collection will watch them for changes.
		/// </summary>
		public void WatchChildren(string propertyName)
		{
			// Only one watch is allowed per list. This check comes before the null argument check.
			if (_childWatcher != null)
				throw new ElroraException("E_AlreadyWatching", new object[0]);
			if (propertyName == null)
				throw new ArgumentNullException("propertyName");
			_watchChildren = true;
			_watchName = propertyName;
			_childWatcher = ChildChanged;
			// Existing items must implement IDataChange, since each is cast directly. Enumerating
			// this list raises Enumerating.
			foreach (var item in this) {
				var wo = (IDataChange)item;
				wo.Changed += _childWatcher;
			}
		}

		private void ChildChanged(object sender, DataChangeEventArgs e)
		{
			// The child's event is rewrapped under the watched name. The original is pushed onto
			// BubbleStack so listeners can trace the source.
			var e2 = new DataChangeEventArgs(_watchName, this, e.CollectionItem, e.CollectionAction, e.CollectionIndex);
			e2.BubbleStack.Push(e);
			// A read-only list reapplies read-only to the item a child reports.
			if (_isReadOnly)
				((e.CollectionItem as IDataChange))?.MakeReadOnly();
			// Raised through IDataChangeOnChanged, so suspension applies.
			IDataChangeOnChanged(e2);
		}

		/// <summary>
		/// Gets an item from the list.
		/// </summary>
		protected virtual T Get(int index) {
			return _list[index];
		}
		
		/// <summary>
		/// Sets an item in the list.
		/// </summary>
		protected virtual void Set(int index, T value, bool insert) {
			// Checked again because the indexer reaches storage only through this method.
			AssertNotReadOnly();
			// An index equal to Count always appends, whatever insert says.
			if (index == _list.Count)
				_list.Add(value);
			else
			{
				if (insert)
					_list.Insert(index, value);
				else
					_list[index] = value;
			}
		}

		/// <summary>
		/// Tells the change count of the collection.
		/// </summary>
		protected int ChangePoint()
		{
			// Callers can compare two readings to see whether OnChanged ran between them.
			return _version;
		}

		/// <summary>
		/// Sorting reorders storage directly, with no events, no change count and no IHaveChanged.
		/// </summary>
		public void Sort(int index, int count, IComparer<T> comparer)
		{
			_list.Sort(index, count, comparer);
		}

		public void Sort()
		{
			_list.Sort();
		}

		public void Sort(IComparer<T> comparer)
		{
			_list.Sort(comparer);
		}

		public void Sort(Comparison<T> comparison)
		{
			_list.Sort(comparison);
		}

		bool ICollection.IsSynchronized { get { return false; } }

		/// <summary>
		/// The event accessors lock on this instance, not on this root.
		/// </summary>
		public virtual object SyncRoot
		{
			get { return ((ICollection) _list).SyncRoot; }
		}

		/// <param name="array"></param>
		/// <param name="index">starting index in <paramref name="array"/></param>
		void ICollection.CopyTo(Array array, int index)
		{
			_list.CopyTo(array as T[], index);
		}

		int IList.Add(object value)
		{
			Add((T)value);
			return _list.Count;
		}

		void IList.Clear()
		{
			Clear();
		}

		bool IList.Contains(object value)
		{
			return Contains((T)value);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf((T)value);
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (T)value);
		}

		bool IList.IsFixedSize { get { return false; } }
		
		void IList.Remove(object value)
		{
			Remove((T)value);
		}

		object IList.this[int index] { get { return this[index]; } set { this[index] = (T)value; } }
	}
}
