/*
 * An element collection that mirrors its members' IsSelected flags in a private list of selected
 * elements. Selection changes arriving through OnItemSelectedChanged update that list. In
 * single-select mode, selecting a new element deselects the previous one. The inner list also sets
 * or clears an element's flag when it is added or removed, so the list and the flags stay in step
 * whichever side changes.
 */
using System;
using System.Collections.Generic;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public abstract class SelectableElementCollection : ElementCollection
	{
		private SelectedElementCollection _selected;

		public SelectableElementCollection(object parent)
			: base(parent)
		{ _selected = new SelectedElementCollection(); }

		protected SelectableElementCollection(ElementCollection source)
			: base(source)
		{ _selected = new SelectedElementCollection(); }


		public abstract bool IsMultiSelect { get; }

		protected ElementCollection SelectedElements
		{ get { return _selected; } }

		class SelectedElementCollection : ElementCollection
		{
			public SelectedElementCollection()
				: base((object)null)
			{ }

			/// <summary>
			/// ElementSelectedChanged is never short-circuited for the inner list, whatever value a
			/// caller sets.
			/// </summary>
			public override WithEventsListEvents ShortCircuitEvents
			{
				get { return base.ShortCircuitEvents & ~WithEventsListEvents.ElementSelectedChanged; }
				set { base.ShortCircuitEvents = value; }
			}

			protected override void OnAdded(ListEventArgs<Element> e)
			{
				// While events are suspended, neither the base notification nor the IsSelected
				// sync runs; the single-select swap relies on this.
				if (AreEventsSuspended) return;

				base.OnAdded(e);

				if (!e.Element.IsSelected)
					e.Element.IsSelected = true;
			}

			protected override void OnRemoved(ListEventArgs<Element> e)
			{
				if (AreEventsSuspended) return;

				base.OnRemoved(e);

				if (e.Element.IsSelected)
					e.Element.IsSelected = false;
			}
		}

		protected override void OnItemSelectedChanged(ElementEventArgs e)
		{
			Element element = e.Element;

			if (element != null)
			{
				if (element.IsSelected)
				{
					if (IsMultiSelect)
					{
						if (!_selected.Contains(element))
							_selected.Add(element);
					}
					else
					{
						// Reselecting the element that is already selected returns at once,
						// without even the base notification.
						if (_selected.Count == 1 && _selected[0] == element)
							return;

						if (_selected.Count > 0)
						{
							Element el = _selected[0] as Element;

							// Events are suspended so the swap itself toggles no flags. The old
							// element is deselected afterwards, which re-enters this method, finds
							// it no longer listed, and changes nothing.
							_selected.SuspendEvents();
							_selected.Clear();
							_selected.Add(element);
							_selected.ResumeEvents();

							el.IsSelected = false;
						}
						else
						{
							_selected.Add(element);
						}
					}
				}
				else if (_selected.Contains(element))
				{
					_selected.Remove(element);
				}
			}			

			base.OnItemSelectedChanged(e);
		}

		/// <summary>
		/// Removing a member also drops it from the selection, which clears its IsSelected flag.
		/// </summary>
		protected override void OnRemoved(ListEventArgs<Element> e)
		{
			if (_selected.Contains(e.Element))
				_selected.Remove(e.Element);

			base.OnRemoved(e);
		}
	}
}
