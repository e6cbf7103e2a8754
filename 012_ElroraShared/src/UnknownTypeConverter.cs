using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Web;
using System.Web.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace Elrora.Shared 
{
	/// <summary>
	/// Converts anything to anything.
	/// </summary>
	public class UnknownTypeConverter : TypeConverter 
	{
		public UnknownTypeConverter() {}

		///<inheritdoc />
		public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			if ( sourceType == typeof( String ) ) return true;
			return base.CanConvertFrom(context,sourceType);
		}

		///<inheritdoc />
		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
		{
			if ( destinationType == typeof( String ) ) return true;
			return base.CanConvertTo(context,destinationType);
		}

		///<inheritdoc />
		public override object ConvertFrom(
			ITypeDescriptorContext context, 
			CultureInfo culture, 
			object value)
		{
			// Handle bad contexts
			if ( context == null || context.Instance == null || context.PropertyDescriptor == null )
				return value;

			// Get the value of the existing property.
			object origValue = context.PropertyDescriptor.GetValue( context.Instance );

			// Check to see if this is a special value
			string specialType = null;
			
			if ( value is string && ((string)value).Length > 1 &&
				((string)value)[0] == '{' && ((string)value)[((string)value).Length-1] == '}' )
			{
				// "{Int32}" becomes "System.Int32" and is replaced by that type's default. A name
				// not in GetDefaultValueForType, such as "{String}", becomes null.
				specialType = "System." + ((string)value).Substring( 1, ((string)value).Length - 2 );
				value = GetDefaultValueForType( specialType );

			}

			// Don't bother to do any of this if the property is null
			if ( origValue == null )
			{
				// With no current value there is no type to convert to. A non-empty string is
				// stored as typed, and an empty string keeps the null.
				if ( value == null )
					return null;

				if ( value is string )
				{
					if ( ((string)value).Length == 0 )
						return origValue;
					else
						return value;
				}
			}

			// Handle database nulls
			if ( origValue == DBNull.Value )
			{
				// A DBNull property only takes null or DBNull; any other input is ignored and
				// DBNull is kept.
				if ( value == null || value == DBNull.Value )
					return value;
				else
					return origValue;
			}

			// Clearing the text of a property that has a value sets it to null.
			if ( value is String && ((string)value).Length == 0 )
				return null;

			try
			{
				// Convert the value from a string into what ever type the original value is
				if ( value is string )
					return ConvertValue( value , origValue.GetType() , culture );
				else
					return value;
			}
			catch
			{
				// Any conversion failure keeps the existing value instead of raising an error.
				return origValue;
			}
		}

		///<inheritdoc />
		public override object ConvertTo(
			ITypeDescriptorContext context, 
			CultureInfo culture, 
			object value, 
			Type destinationType)
		{
			// Avoid exceptional stupidity
			if ( destinationType == null )
				throw new ArgumentNullException( "destinationType" );

			object result;

			// Handle string conversion
			if ( destinationType == typeof( string ) )
			{
				// Deal with null and DBNull
				if ( value == null || value == DBNull.Value )
					return null;

				// Attempt to convert to string
				try
				{
					result = ConvertValue( value , destinationType , culture );
				}
				catch
				{
					// This falls back to ToString when no converter can produce a string.
					result = value.ToString();
				}
			}
			else
			{
				return base.ConvertTo(context,culture,value,destinationType);
			}
			return result;
		}

		public static object ConvertValue( object value , Type destinationType , CultureInfo culture )
		{
			// Avoid exceptional stupidity
			if ( destinationType == null )
				throw new ArgumentNullException( "destinationType" );

			// Determine the source type
			Type sourceType = null;
			// A value whose type is already assignable is returned as is, without calling any
			// converter.
			if ( value != null )
			{
				sourceType = value.GetType();

				// If the destination object can accept the source object, return the source object
				if ( destinationType.IsAssignableFrom( sourceType ) )
					return value;
			}
			else if ( destinationType == typeof( string ) )
				return null;

			// Grab the current culture if one wasn't provided
			if ( culture == null )
				culture = CultureInfo.CurrentCulture;

			// Grab a type converter for the destination type
			TypeConverter converter = TypeDescriptor.GetConverter( destinationType );

			// Handle nulls
			if ( value == null )
				return converter.ConvertFrom( value );

			// Check to see if the converter for the destination type can work with the source type
			if ( converter.CanConvertFrom( sourceType ) )
			{
				// Convert the value into the destination type
				return converter.ConvertFrom( null , culture , value );
			}
			else
			{
				// Grab a converter for the source type
				TypeConverter srcconverter = TypeDescriptor.GetConverter( sourceType );
				// The destination's converter is tried first, then the source's. If neither
				// accepts the pair the value comes back unconverted, so callers may get an object
				// of another type than requested.
				if ( srcconverter.CanConvertTo( destinationType ) )
				{
					return srcconverter.ConvertTo( null , culture , value , destinationType );
				}
				else
				{
					// Return the original value
					return value;
				}
			}

		}

		public static object GetDefaultValueForType( Type destinationType )
		{
			return GetDefaultValueForType( destinationType.FullName );
		}

		public static object GetDefaultValueForType( string destinationType )
		{
			switch ( destinationType )
			{
				case "System.Int32": return (int)0;
				case "System.Double": return (double)0;
				// DateTime defaults to the current time, so the result differs on every call.
				case "System.DateTime": return System.DateTime.Now;
				default: return null;
			}
		}

	}

	/// <summary>
	/// Provides a type editor for any type.
	/// </summary>
	public class UnknownTypeEditor : UITypeEditor
	{
		private object _value;
		private ListBox _listBox;
		private bool _initializing;
		private IWindowsFormsEditorService _editsvc;

		///<inheritdoc />
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			if ( context != null )
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle( context );

		}

		///<inheritdoc />
		public override object EditValue( ITypeDescriptorContext context , IServiceProvider provider, object value )
		{
			if ( context != null && provider != null )
			{
				_editsvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				if ( _editsvc != null )
				{
					// Setting SelectedIndex below raises SelectedIndexChanged. The flag makes the
					// handler ignore those changes, so the value is not converted and the
					// drop-down not closed before the user picks.
					_initializing = true;

					// Create the strings listbox
					if ( _listBox == null )
					{
						// The list box is built once and reused by later edits with this editor
						// instance.
						ListBox lb = new ListBox();
						lb.BorderStyle = BorderStyle.None;
						lb.Items.Add( "{String}" );
						lb.Items.Add( "{Int32}" );
						lb.Items.Add( "{DateTime}" );
						lb.Items.Add( "{Double}" );
						lb.SelectedIndexChanged += new EventHandler( lb_SelectedIndexChanged );
						_listBox = lb;
					}

					// Highlight the type
					if ( value is string )
						_listBox.SelectedIndex = 0;
					else if ( value is Int32 )
						_listBox.SelectedIndex = 1;
					else if ( value is DateTime )
						_listBox.SelectedIndex = 2;
					else if ( value is double )
						_listBox.SelectedIndex = 3;


					_value = value;
					_initializing = false;	
	
					// DropDownControl blocks until the handler calls CloseDropDown. _value then
					// holds the converted value, or the incoming one if nothing was picked.
					_editsvc.DropDownControl( _listBox );

					value = this._value;


				}
				return value;
			}
			return base.EditValue( context , provider , value );
		}

		private void lb_SelectedIndexChanged( object sender , EventArgs e)
		{
			if ( _initializing ) return;

			// "{Int32}" becomes "System.Int32,mscorlib", an assembly-qualified name Type.GetType
			// can resolve.
			Type dest = System.Type.GetType(
				"System." +
				((string)_listBox.SelectedItem).Substring(
				1 , ((string)_listBox.SelectedItem).Length - 2 ) +
				",mscorlib" );

			try
			{
				if ( _value != null )
					_value = UnknownTypeConverter.ConvertValue( _value , dest , null );
				else
					_value = UnknownTypeConverter.GetDefaultValueForType( dest );
			}
			catch
			{
				// On failure the value is replaced by the type's default, which is null for
				// String.
				_value = UnknownTypeConverter.GetDefaultValueForType( dest );
			}

			_editsvc.CloseDropDown();
			_editsvc = null;
		}
	}
}
