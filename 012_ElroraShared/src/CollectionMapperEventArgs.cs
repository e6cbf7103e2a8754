using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elrora.Shared
{
	/// <summary>
	/// Cancelable arguments for placing a value on a property of an instance during mapping.
	/// </summary>
	public class CollectionMapperEventArgs : CancelEventArgs
	{
		#region Private Variables
		private CollectionMapper.MappedObject _mapped;
		private object _value;
		private object _originalValue;
		private string _property;
		private object _instance;
		private object _rootInstance;
		private string _cancelReason;
		private string _hint;
		private bool _handled;
		#endregion Private Variables

		#region Constructors

		public CollectionMapperEventArgs(object mapObject)
		{
			// Any other object type leaves _mapped null, and IsNew then reports true.
			_mapped = mapObject as CollectionMapper.MappedObject;
		}

		public CollectionMapperEventArgs(object mapObject, object rootInstance, object instance, object value, string property) : this(mapObject)
		{
			// RootInstance can be set only here. The one-argument constructor leaves it null.
			_rootInstance = rootInstance;
			_instance = instance;
			_value = value;
			_property = property;
		}

		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// Gets or sets the value of the property.
		/// </summary>
		/// <value>The value.</value>
		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Gets or sets the original value of the property.
		/// </summary>
		/// <value>The original value.</value>
		public object OriginalValue
		{
			get { return _originalValue; }
			set { _originalValue = value; }
		}

		/// <summary>
		/// Gets or sets the property's name to apply the value to.
		/// </summary>
		/// <value>The property.</value>
		/// <remarks>May contain '.' references (e.g. Category.Id).
		/// </remarks>
		public string Property
		{
			get { return _property; }
			set { _property = value; }
		}

		/// <summary>
		/// Gets or sets the object instance to apply the value to.
		/// </summary>
		/// <value>The instance.</value>
		public object Instance
		{
			get { return _instance; }
			set { _instance = value; }
		}

		/// <summary>
		/// Gets the root instance where <see cref="Instance"/> is found.
		/// </summary>
		/// <value>The root instance.</value>
		public object RootInstance
		{
			get { return _rootInstance; }
		}

		/// <summary>
		/// Gets or sets the reason the mapping attempt was cancelled.
		/// </summary>
		/// <value>The cancel reason.</value>
		public string CancelReason
		{
			// Falls back to Hint when no reason has been given.
			get { return _cancelReason ?? _hint; }
			set
			{
				_cancelReason = value;
				// A non-null reason also cancels. Setting null does not clear Cancel.
				if (value != null)
					Cancel = true;
			}
		}

		/// <summary>
		/// Gets or sets a hint as to why the message will be/was cancelled.
		/// </summary>
		/// <value>The hint.</value>
		/// <remarks>Used only if the cancel property is set to true.</remarks>
		public string Hint
		{
			get { return _hint; }
			set { _hint = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this event was handled.
		/// </summary>
		/// <value><c>true</c> if handled; otherwise, <c>false</c>.</value>
		public bool Handled
		{
			get { return _handled; }
			set { _handled = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the mapping is a new object.
		/// </summary>
		/// <value><c>true</c> if this instance is new; otherwise, <c>false</c>.</value>
		public bool IsNew
		{
			get { return _mapped == null || _mapped.IsNew; }
		}

		#endregion Public Properties
	}
}
