using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Elrora.Shared
{
	/// <summary>
	/// Provides retrieval and storage of configuration settings with keyed values, namely a delimited-list.
	/// </summary>
	public class KeyedWrapper : IList
	{
		#region Fields

		private string _path;
		private Type _objectType;
		private bool _initialized;
		/// <summary>
		/// ListDictionary keeps insertion order, so the IList index positions follow the key order
		/// from GetKeys, then the order of later SetObject calls.
		/// </summary>
		private ListDictionary _values = new ListDictionary();

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		/// <param name="path">Path to the list element in the XML document.</param>
		/// <param name="objectType">The type of the object to wrap.</param>
		protected KeyedWrapper( string path, Type objectType )
		{
			_path = path;
			_objectType = objectType;
			// The publisher holds a reference to this wrapper for as long as it lives. The handler
			// only marks the cache stale.
			SettingsManager.Application.SourceChanged += new EventHandler(Application_SourceChanged);
		}

		#endregion

		#region Event Handlers

		private void Application_SourceChanged( object sender, EventArgs e )
		{
			// Reloading waits for the next call that runs Initialize.
			_initialized = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a value that is associated with a key.
		/// </summary>
		/// <param name="key">Key to find the value for.</param>
		/// <returns>The object stored under the key, or null.</returns>
		protected object GetObject( string key )
		{
			Initialize();
			return _values[ key ];
		}

		/// <summary>
		/// Sets a value to a specified key.
		/// </summary>
		/// <param name="key">Key to store the value under.</param>
		/// <param name="value">New value to store.</param>
		/// <param name="throwOnError">Indicates whether an exception should be thrown if an error occurs.</param>
		/// <returns>The value that was stored.</returns>
		protected object SetObject( string key, object value, bool throwOnError )
		{
			Initialize();

			// An existing entry's setting is cleared first, so replacing a value or setting it to
			// null both start by writing null to the store.
			object oldobj = _values[key];
			if ( oldobj != null )
				SettingsManager.Application.SetSetting( _path, key, null, false );

			if ( value != null )
			{
				_values[key] = value;

				// Get "key" attribute of the list to associate the values with.
				SettingsSchemaElement listElem = SettingsManager.Application.Schema.FindSchemaObject(_path) as SettingsSchemaElement;
				// _path must resolve to a SettingsSchemaElement, or listElem is null and this line
				// throws NullReferenceException. The key is stored as the value of the list's key
				// attribute, at _path + "/@" + attribute name.
				SettingsManager.Application.SetSetting( _path + "/@" + listElem.Key , key
					, key
					, throwOnError );
			}
			else
				_values.Remove( key );

			return value;
		}

		private void Initialize()
		{
			if ( !_initialized )
			{
				// Set before loading, so an exception from GetKeys or CreateInstance is not
				// retried until the next SourceChanged.
				_initialized = true;
				_values.Clear();

				string[] keys = SettingsManager.Application.GetKeys( _path );
				if ( keys == null ) return;
				
				foreach ( string key in keys )
				{
					// _objectType needs a public constructor that takes one string key. Otherwise
					// Activator throws MissingMethodException.
					object obj = Activator.CreateInstance( _objectType, new object[] { key } );
					_values[key] = obj;
				}
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			Initialize();
			return _values.Values.GetEnumerator();
		}

		#endregion

		#region ICollection Members

		void System.Collections.ICollection.CopyTo(System.Array array, int index)
		{
			// Count and CopyTo do not call Initialize. Before the first read they see an empty
			// cache, and after SourceChanged they see the stale one.
			_values.Values.CopyTo( array, index );
		}

		/// <summary>
		/// Returns the count of items in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return _values.Count;
			}
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get
			{
				return _values.IsSynchronized;
			}
		}

		object System.Collections.ICollection.SyncRoot
		{
			get
			{
				return _values.SyncRoot;
			}
		}

		#endregion

		#region IList Members

		int System.Collections.IList.Add(object value)
		{
			// Values cannot be added without a key. Items only enter through SetObject, and -1
			// reports that nothing was added. Insert and the indexer setter route here too.
			return -1;
		}

		/// <summary>
		/// Only the cache is emptied. The stored settings stay untouched, and _initialized stays
		/// true, so no reload follows.
		/// </summary>
		void System.Collections.IList.Clear()
		{
			_values.Clear();
		}

		bool System.Collections.IList.Contains(object value)
		{
			return ((IList)this).IndexOf( value ) > -1;
		}

		int System.Collections.IList.IndexOf(object value)
		{
			int ix = 0;
			foreach ( object val in _values.Values )
			{
				// Compares references, not Equals.
				if ( val == value )
					return ix;
				ix++;
			}
			return -1;
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			((IList)this).Add( value );
		}

		bool System.Collections.IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}

		bool System.Collections.IList.IsReadOnly
		{
			get
			{
				return false;
			}
		}

		void System.Collections.IList.Remove(object value)
		{
			// The loop breaks right after the removal, so the enumerator is not used on a changed
			// dictionary.
			foreach ( DictionaryEntry de in _values )
			{
				if ( de.Value == value )
				{
					_values.Remove( de.Key );
					break;
				}
			}
		}

		void System.Collections.IList.RemoveAt(int index)
		{
			// Walks the keys in insertion order. An index out of range removes nothing.
			foreach ( object key in _values.Keys )
			{
				if ( index == 0 )
				{
					_values.Remove( key );
					break;
				}
				index--;
			}
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				// An index out of range returns null instead of throwing.
				foreach ( object key in _values.Keys )
				{
					if ( index == 0 )
						return _values[key];
					index--;
				}
				return null;
			}
			set
			{
				((IList)this).Add(value);
			}
		}

		#endregion
	}
}
