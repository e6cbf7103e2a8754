/*
 * Holds commands with unique CommandId values and finds them by id through a cached table that
 * maps each id to its index. A collection built with a parent follows DomApplication.Commands and
 * drops any command removed there. The cache is cleared on change and on resume after changes. It
 * is also rebuilt when IHaveChanged is set or its entry count differs from Count.
 */
using System;
using System.Collections.Generic;
using Elrora.Shared;
using System.Collections;

namespace ZaltaVex.AppDom.v5
{
	public class CommandCollection : ElementCollection
	{
		public event EventHandler RemovedOrphaned;

		protected virtual void OnRemovedOrphaned(EventArgs e)
		{
			if (RemovedOrphaned != null)
			{
				RemovedOrphaned(this, e);
			}
		}

		private Hashtable _keyCache;

		#region Constructors and Attach

		public CommandCollection(object parent)
			: base(parent)
		{
			// Only a collection with a parent subscribes to global removals.
			if (parent != null)
			{
				DomApplication.Commands.Removed += new ListEventHandler<Element>(Commands_Removed);
			}
		}

		protected CommandCollection(ElementCollection source)
			: base(source)
		{
		}

		#endregion

		public Command this[string commandId]
		{
			get
			{
				int index = IndexOfId(commandId);
				if (index == -1)
					return null;
				else
					return this[index] as Command;
			}
		}

		private void Commands_Removed(object sender, ListEventArgs<Element> e)
		{
			// Matches by reference, so a command removed globally is removed here too.
			int index = IndexOf(e.Element);
			if (index != -1)
			{
				RemoveAt(index);
			}
		}

		protected override void OnChanged(ListEventArgs<Element> e)
		{
			_keyCache = null;
			base.OnChanged(e);
		}

		protected override void OnEventsResumed(EventArgs e)
		{
			base.OnEventsResumed(e);
			if (IHaveChanged)
			{
				_keyCache = null;
			}
		}

		protected override void OnAdding(ListEventArgs<Element> e)
		{
			Command cmd = e.Element as Command;
			// A duplicate id throws E_CommandAlreadyExists before insertion. The element is
			// assumed to be a Command.
			if (IndexOfId(cmd.CommandId) != -1)
			{
				throw new AppDomException("E_CommandAlreadyExists", cmd.CommandId);
			}
			base.OnAdding(e);
		}

		public void CopyTo(Command[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public int IndexOfId(string commandId)
		{
			InitKeyCache();
			object index = _keyCache[commandId];
			if (index == null)
			{
				return -1;
			}
			return (int)index;
		}

		private void InitKeyCache()
		{
			// ClearIHaveChanged runs first so later lookups reuse the table. For example, a table
			// with 3 entries while Count is 4 forces a rebuild.
			if (_keyCache == null || IHaveChanged || _keyCache.Count != Count)
			{
				ClearIHaveChanged();
				int count = Count;
				_keyCache = new Hashtable(count);
				for (int i = 0; i < count; i++)
				{
					Command c = this[i] as Command;
					_keyCache[c.CommandId] = i;
				}
			}
		}
	}
}
