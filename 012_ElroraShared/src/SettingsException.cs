using System;

namespace Elrora.Shared
{
	/// <summary>
	/// The exception that is thrown if there is an error when working with settings.
	/// </summary>
	[Serializable]
	public class SettingsException : ElroraException
	{
		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		public SettingsException() : base("E_SettingsError", null, null )
		{
		}

		/// <summary>
		/// Initializes an instance of this class with the specified values.
		/// </summary>
		public SettingsException( string errorId, Exception innerException ) : base( errorId, innerException )
		{
		}

		/// <summary>
		/// Initializes an instance of this class with the specified values.
		/// </summary>
		public SettingsException( string errorId ) : base( errorId, null, null )
		{
		}

		/// <summary>
		/// Initializes an instance of this class with the specified values.
		/// </summary>
		public SettingsException( string errorId, Exception innerException, params object[] args ) : base( errorId, innerException, args )
		{
		}
		
		/// <summary>
		/// Constructor needed for serialization when exception propagates from a remoting server to the client.
		/// </summary>
		protected SettingsException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
	}
}
