using System;
using System.Collections;

namespace Elrora.Shared
{
	#region SettingsSchemaSourceCollection

	/// <summary>
	/// Collection class that only accepts SchemaSource instances.
	/// </summary>
	public class SettingsSchemaSourceCollection : CollectionBase
	{
		#region Fields

		/// <summary>
		/// Parent handed to every source that is added, inserted or assigned, so each one points
		/// back at the same schema. Null when the parameterless constructor is used.
		/// </summary>
		private SettingsSchema _schema;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		public SettingsSchemaSourceCollection()
		{
		}

		/// <summary>
		/// Initializes an instance of this class with a reference to the parent <see cref="SettingsSchema"/> object.
		/// </summary>
		/// <param name="schema">The parent <see cref="SettingsSchema"/> object.</param>
		public SettingsSchemaSourceCollection(SettingsSchema schema)
		{
			_schema = schema;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a specific <see cref="SettingsSchemaSource"/> object in the collection.
		/// </summary>
		/// <param name="index">Index of the <see cref="SettingsSchemaSource"/> object u wish to retrieve.</param>
		public SettingsSchemaSource this[ int index ]
		{
			// CollectionBase also exposes List as a plain IList of objects, so an item of another
			// type reads back as null here instead of throwing.
			get { return List[ index ] as SettingsSchemaSource;}
			set
			{
				if ( value == null )
					throw new ArgumentNullException("value");
				
				// The incoming source is bound to this collection's parent before it is stored.
				value._schema = _schema;
				List[ index ] = value;
			}
		}

		/// <summary>
		/// Gets the parent <see cref="SettingsSchema"/> object.
		/// </summary>
		public SettingsSchema Schema
		{
			get{ return _schema; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds an instance of a <see cref="SettingsSchemaSource"/> class to this collection, returning the index at
		/// which it was added to the collection.
		/// </summary>
		/// <param name="source">The <see cref="SettingsSchemaSource"/> to add.</param>
		/// <returns>The index of which it was added.</returns>
		public int Add( SettingsSchemaSource source )
		{
			if ( source == null )
				throw new ArgumentNullException("source");
				
			// Binding happens before List.Add, so a source is never in the list without this
			// collection's schema.
			source._schema = _schema;
			return List.Add( source );
		}

		/// <summary>
		/// Overloaded Add method that constructs a <see cref="SettingsSchemaSource"/> object and adds it to
		/// the collection, returning the object which was created.
		/// </summary>
		/// <param name="type">The full type name that defines the configuration schema</param>
		/// <param name="path">The path to an XML configuration schema.</param>
		/// <param name="isolation">The isolation level of the settings.</param>
		/// <returns>The <see cref="SettingsSchemaSource"/> object that was created and added to the collection.</returns>
		public SettingsSchemaSource Add( Type type, string path, SettingIsolation isolation )
		{
			// Goes through Add(SettingsSchemaSource) so the new source gets the same null check
			// and parent binding.
			SettingsSchemaSource source = new SettingsSchemaSource( type, path, isolation );
			Add( source );
			return source;
		}

		/// <summary>
		/// Adds an array of <see cref="SettingsSchemaSource"/>'s to the end of the collection.
		/// </summary>
		/// <param name="sources">Array of <see cref="SettingsSchemaSource"/>'s to add.</param>
		public void AddRange( SettingsSchemaSource[] sources )
		{
			// A null element throws ArgumentNullException partway through, and the elements before
			// it stay added.
			foreach ( SettingsSchemaSource source in sources )
				Add( source );
		}

		/// <summary>
		/// Adds an array of <see cref="SettingsSchemaSource"/>'s to the end of the collection.
		/// </summary>
		/// <param name="sources">Array of <see cref="SettingsSchemaSource"/>'s to add.</param>
		public void AddRange( SettingsSchemaSourceCollection sources )
		{
			// Every source is re-bound to this collection's schema. Passing this same collection
			// throws InvalidOperationException, because Add changes the list being enumerated.
			foreach ( SettingsSchemaSource source in sources )
				Add( source );
		}

		/// <summary>
		/// Inserts a <see cref="SettingsSchemaSource"/> into the collection at a specific index.
		/// </summary>
		/// <param name="index">Zero-based index.</param>
		/// <param name="source"><see cref="SettingsSchemaSource"/> to add.</param>
		public void Insert( int index, SettingsSchemaSource source )
		{
			if ( source == null )
					throw new ArgumentNullException("source");

			source._schema = _schema;
			List.Insert( index, source );
		}

		/// <summary>
		/// Removes an instance of a <see cref="SettingsSchemaSource"/> from the collection.
		/// </summary>
		/// <param name="source">The object to remove from the collection.</param>
		public void Remove( SettingsSchemaSource source )
		{
			if ( source == null )
					throw new ArgumentNullException("source");

			// The link is cleared before List.Remove, which throws ArgumentException for a source
			// that is not in the list, so even an absent source ends up detached.
			source._schema = null;
			List.Remove( source );
		}

		/// <summary>
		/// Copies the elements of the collection to an array.
		/// </summary>
		/// <param name="array">Array copy the data into.</param>
		/// <param name="index">Zero-based index of where the copy operation should begin.</param>
		public void CopyTo( SettingsSchemaSource[] array, int index )
		{			
			List.CopyTo( array, index );
		}
		
		/// <summary>
		/// Determines the index of a certain <see cref="SettingsSchemaSource"/> object.
		/// </summary>
		/// <param name="source">The <see cref="SettingsSchemaSource"/> object to locate.</param>
		/// <returns>The index of the object, or -1 if not found.</returns>
		public int IndexOf( SettingsSchemaSource source )
		{
			return List.IndexOf( source );
		}

		/// <summary>
		/// Determines if a <see cref="SettingsSchemaSource"/> is in the collection.
		/// </summary>
		/// <param name="source">The <see cref="SettingsSchemaSource"/> to locate.</param>
		/// <returns>True or False.</returns>
		public bool Contains( SettingsSchemaSource source )
		{
			return List.Contains( source );
		}

		#endregion
	}

	#endregion
}
