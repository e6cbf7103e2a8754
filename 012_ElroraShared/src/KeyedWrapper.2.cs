using System;
using System.Collections.Generic;
using System.Collections;

namespace Elrora.Shared
{
	/// <summary>
	/// Provides retrieval and storage of configuration settings with keyed values, namely a delimited-list.
	/// </summary>
	public class KeyedWrapper<T> : KeyedWrapper, System.Collections.Generic.IEnumerable<T>
	{
		#region Constructors

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		/// <param name="path">Path to the list element in the XML document.</param>
		public KeyedWrapper( string path ) : base( path, typeof( T ) )
		{
		}

		#endregion

		#region IEnumerable<T> Members

		/// <summary>
		/// Gets an enumerator that iterates through this object.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			// The untyped enumerator calls Initialize, so typed iteration sees the same reloaded
			// values.
			return new CastEnumerator( ((IEnumerable)this).GetEnumerator() );
		}

		/// <summary>
		/// Casts each untyped value to T as it is read.
		/// </summary>
		private class CastEnumerator : IEnumerator<T> 
		{ 
			private readonly IEnumerator source; 
			public CastEnumerator(IEnumerator source) 
			{ 
				this.source = source; 
			} 

			public void Dispose() 
			{ 
				IDisposable d = source as IDisposable; 
				if (d != null) d.Dispose(); 
			} 
			public bool MoveNext() 
			{ 
				return source.MoveNext(); 
			} 

			object IEnumerator.Current 
			{ 
				get { return Current; } 
			} 
			public void Reset() 
			{ 
				throw new NotImplementedException(); 
			} 
			public T Current 
			{ 
				// Values from Initialize are created from typeof(T). A value of another type
				// stored through SetObject throws InvalidCastException here.
				get { return (T)source.Current; } 
			} 
		} 

		#endregion
	}
}
