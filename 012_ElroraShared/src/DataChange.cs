/*
 * Carries change notifications and relays them up a chain of watchers. DataChangeEventArgs
 * describes a change by name, the element it happened on and, for collection changes, the item,
 * action and index. The two wrappers present any object as an IDataChange whose read-only flag can
 * be set. DataChangeBubbler subscribes to a watched object's Changed event and forwards every
 * event to its handler, recording on the event's BubbleStack which sender the event is passing
 * through.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace Elrora.Shared
{
	public class DataChangeEventArgs : EventArgs
	{
		private string _name;
		private object _element;
		private object _collectionItem;
		private CollectionChangeAction _collectionAction;
		private int _collectionIndex;
		/// <summary>
		/// One stack per event instance, shared by every bubbler the event passes through: each
		/// pushes its sender before calling its handler and pops it afterwards, so during a handler
		/// the top of the stack is the nearest sender.
		/// </summary>
		private readonly Stack _bubbleStack = new Stack();

		public DataChangeEventArgs(string name, object element)
		{
			_name = name;
			_element = element;
		}

		public DataChangeEventArgs(string name, object element, object item, CollectionChangeAction action, int index)
		{
			_name = name;
			_element = element;
			_collectionItem = item;
			_collectionAction = action;
			_collectionIndex = index;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public object Element
		{
			get { return _element; }
			set { _element = value; }
		}

		public object CollectionItem
		{
			get { return _collectionItem; }
			set { _collectionItem = value; }
		}

		public CollectionChangeAction CollectionAction
		{
			get { return _collectionAction; }
			set { _collectionAction = value; }
		}

		public int CollectionIndex
		{
			get { return _collectionIndex; }
			set { _collectionIndex = value; }
		}

		public Stack BubbleStack
		{
			get { return _bubbleStack; }
		}
	}

	public class GenericDataChangeWrapper : IDataChangeWrapper, IDataChange
	{
		private readonly object _obj;

		public event DataChangeEventHandler Changed;
		private void OnChanged() {
			if (Changed != null)
				Changed(this, null);
		}

		public GenericDataChangeWrapper(object obj)
		{
			_obj = obj;
		}

		public object RealObject
		{
			get { return _obj; }
		}

			private bool _isReadOnly;
		public bool IsReadOnly
		{
			get { return _isReadOnly; }
		}
		/// <summary>
		/// The flag can only be set through the IDataChange interface and never cleared; IsReadOnly
		/// reports it.
		/// </summary>
		void IDataChange.MakeReadOnly()
		{
			_isReadOnly = true;
		}
		}

	public class GenericDataChangeWrapper<T> : IDataChangeWrapper, IDataChange
	{
		private T _obj;

		public event DataChangeEventHandler Changed;
		private void OnChanged() {
			if (Changed != null)
				Changed(this, null);
		}

		public GenericDataChangeWrapper(T obj)
		{
			_obj = obj;
		}

		/// <summary>
		/// IDataChange callers get the wrapped value as object, while the public RealObject returns
		/// it typed as T.
		/// </summary>
		object IDataChange.RealObject
		{
			get { return _obj; }
		}

		public T RealObject
		{
			get { return _obj; }
		}

			private bool _isReadOnly;
		public bool IsReadOnly
		{
			get { return _isReadOnly; }
		}
		void IDataChange.MakeReadOnly()
		{
			_isReadOnly = true;
		}
	}

	public class DataChangeBubbler
	{
		private IDataChange _watchObject;
		private string _propertyName;
		private DataChangeBubblerHandler _handler;
		private object _element;

		public DataChangeBubbler(object element, IDataChange watchObject, string propertyName, DataChangeBubblerHandler handler)
		{
			if (watchObject == null)
				throw new ArgumentNullException("watchObject");
			if (propertyName == null || propertyName.Length == 0)
				throw new ArgumentNullException("propertyName");
			if (handler == null)
				throw new ArgumentNullException("handler");

			// With no element given, the watched object itself is reported as Element for events
			// that arrive without one.
			_element = element ?? watchObject;
			_watchObject = watchObject;
			_propertyName = propertyName;
			// The handler is attached here and this class never detaches it.
			_watchObject.Changed += _watchObject_Changed;
			_handler = handler;
		}

		public IDataChange WatchObject
		{
			get { return _watchObject; }
		}

		public string PropertyName
		{
			get { return _propertyName; }
		}

		public DataChangeBubblerHandler Handler
		{
			get { return _handler; }
		}

		public object Element
		{
			get { return _element; }
		}

		void _watchObject_Changed(object sender, DataChangeEventArgs e)
		{
			if (_handler == null) return;
			e.BubbleStack.Push(sender);
			// Element is filled only when empty, so after passing through nested bubblers the
			// event still names the innermost element.
			if (e.Element == null)
				e.Element = _element;
			_handler(e);
			e.BubbleStack.Pop();
		}

		/// <summary>
		/// Same as calling the constructor; the subscription starts as soon as this returns.
		/// </summary>
		public static DataChangeBubbler Watch(object element, IDataChange watchObject, string propertyName, DataChangeBubblerHandler handler)
		{
			return new DataChangeBubbler(element, watchObject, propertyName, handler);
		}
	}
}
