/*
 * Adapts a licensing IChange object to the shared IDataChangeWrapper interface by re-raising its
 * Changed events from the wrapper as DataChangeEventArgs. The constructor subscribes a stored
 * delegate that Dispose later unsubscribes, and MakeReadOnly forwards to the wrapped object before
 * setting the local flag.
 */
using System;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public sealed class DataChangeWrapper : Elrora.Shared.IDataChangeWrapper
	{
		private readonly ZaltaVex.Licensing.v5.ChangeEventHandler _handler;
		private readonly ZaltaVex.Licensing.v5.IChange _realObject;
		private bool _isReadOnly;

		public DataChangeWrapper(ZaltaVex.Licensing.v5.IChange obj)
		{
			_realObject = obj;
			// The delegate is kept in a field so Dispose removes exactly the instance that was
			// added.
			_handler = obj_Changed;
			obj.Changed += _handler;
		}

		#region IDataChangeWrapper Members

		public bool IsReadOnly
		{
			get { return _isReadOnly; }
		}

		public void MakeReadOnly()
		{
			_realObject.MakeReadOnly();
			_isReadOnly = true;
		}

		public object RealObject
		{
			get { return _realObject; }
		}

		private void obj_Changed(object sender, ZaltaVex.Licensing.v5.ChangeEventArgs e)
		{
			// Events from any other sender are ignored, and nothing is built when no one has
			// subscribed.
			if (sender == _realObject && Changed != null)
			{
				Elrora.Shared.DataChangeEventArgs args = new Elrora.Shared.DataChangeEventArgs(e.Name, e.Element, e.CollectionItem, e.CollectionAction, -1);
				Changed(this, args);
			}
		}
		#endregion

		public event Elrora.Shared.DataChangeEventHandler Changed;

		#region IDisposable Members

		public void Dispose()
		{
			_realObject.Changed -= _handler;
		}

		#endregion
	}
}
