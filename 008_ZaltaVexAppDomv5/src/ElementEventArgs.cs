/*
 * Event data naming an element, plus a variant with a target element. That variant's
 * GetTargetDocument walks up from the target through Parent links to the nearest element of the
 * requested Document type, falling back to Document.Active.
 */
using System;

namespace ZaltaVex.AppDom.v5
{
	public class ElementEventArgs : EventArgs
	{
		public ElementEventArgs(Element element)
		{
			_element = element;
		}

		private Element _element;
		public Element Element
		{
			get
			{
				return _element;
			}
			set
			{
				_element = value;
			}
		}
	}

	public class TargetElementEventArgs : ElementEventArgs
	{
		private Element _target;

		public TargetElementEventArgs(Element element, Element target)
			: base(element)
		{
			_target = target;
		}

		public Element Target
		{
			get
			{
				return _target;
			}
			set
			{
				_target = value;
			}
		}

		/// <summary>
		/// Target must be non-null. The walk stops at the first parent that is not an Element, such
		/// as a collection, and then returns Document.Active as T, which may be null. Example: for
		/// an editor whose Parent is a T document, that document is returned.
		/// </summary>
		public T GetTargetDocument<T>() where T : Document
		{
			T doc = Target as T;
			Element el = Target;
			while (doc == null)
			{
				el = el.Parent as Element;
				if (el == null)
				{
					break;
				}
				doc = el as T;
			}
			return doc ?? Document.Active as T;
		}
	}
}
