/*
 * Event argument types that each add one mutable value to ElementEventArgs: a cancel flag, the
 * name of a changed property, or a Windows Forms control tied to the element.
 */
using Elrora.Shared;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
	public class CancelElementEventArgs : ElementEventArgs
	{
		private bool _cancel;

		public CancelElementEventArgs(Element element)
			: base (element)
		{ }

		/// <summary>
		/// Starts false until a handler sets it.
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}

	public class PropertyChangeEventArgs : ElementEventArgs
	{
		private string _property;

		public PropertyChangeEventArgs(Element element, string property)
			: base (element)
		{
			_property = property;
		}

		/// <summary>
		/// The property name is held as a plain string, and handlers may overwrite it.
		/// </summary>
		public string Property
		{
			get { return _property; }
			set { _property = value; }
		}
	}

	public class ControlEventArgs : ElementEventArgs
	{
		private Control _control;

		public ControlEventArgs(Element element, Control control)
			: base(element)
		{
			_control = control;
		}

		public Control Control
		{
			get { return _control; }
			set { _control = value; }
		}
	}
}
