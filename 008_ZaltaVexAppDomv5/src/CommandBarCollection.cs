/*
 * Holds only CommandBar elements, allows at most one main-menu bar, and finds bars by CommandBarId
 * through a lazily built table that maps each id to its index. Every change clears the table, so
 * the next lookup rebuilds it from the current order.
 */
using System;
using System.Collections;

namespace ZaltaVex.AppDom.v5
{
	public class CommandBarCollection : ElementCollection
	{
		#region Constructors

		internal CommandBarCollection(object parent)
			: base(parent)
		{
		}

		protected CommandBarCollection(ElementCollection source)
			: base(source)
		{
		}

		#endregion

		/// <summary>
		/// Returns null for an unknown id instead of throwing.
		/// </summary>
		public CommandBar this[string commandBarId]
		{
			get
			{
				int index = IndexOfId(commandBarId);
				if (index == -1)
					return null;
				else
					return this[index] as CommandBar;
			}
		}

		protected override void OnChanged(Elrora.Shared.ListEventArgs<Element> e)
		{
			_keyCache = null;
			base.OnChanged(e);
		}

		protected override void OnAdding(Elrora.Shared.ListEventArgs<Element> e)
		{
			// Non-bars are rejected with E_NotACommandBar. A main-menu bar is refused if any bar
			// already held is a main menu. IsMainMenu set after adding is not checked.
			CommandBar bar = e.Element as CommandBar;
			if (bar == null)
			{
				throw new AppDomException("E_NotACommandBar");
			}
			else if (bar.IsMainMenu)
			{
				foreach (CommandBar existing in this)
				{
					if (existing.IsMainMenu)
					{
						throw new AppDomException("E_MainMenuAlreadyExists");
					}
				}
			}
			base.OnAdding(e);
		}

		#region Index

		private Hashtable _keyCache;

		public int IndexOfId(string commandBarId)
		{
			this.InitKeyCache();
			object index = _keyCache[commandBarId];
			if (index == null)
			{
				return -1;
			}
			return (int)index;
		}

		/// <summary>
		/// Each bar's id maps to its position, and with duplicate ids the later position wins.
		/// Every bar needs a non-null CommandBarId, because Hashtable rejects null keys.
		/// </summary>
		private void InitKeyCache()
		{
			if (_keyCache == null)
			{
				int count = this.Count;
				_keyCache = new Hashtable(count);
				for (int i = 0; i < count; i++)
				{
					CommandBar c = this[i] as CommandBar;
					_keyCache[c.CommandBarId] = i;
				}
			}
		}

		#endregion
	}
}
