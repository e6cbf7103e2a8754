/*
 * Presents a list of data objects to binding controls as a bindable list whose columns are a
 * configurable set of mapped properties, each either a dotted path into the source type or a
 * virtual property served by events. Every row is held as a MappedObject around an IDataChange
 * object: the item itself, a WrapperType instance, or a GenericDataChangeWrapper. The mapper keeps
 * its inner list and an optional mapped source IList in step on add, insert, remove and clear.
 * Controls read and write cells through MappedPropertyDescriptor, which walks the path to the real
 * object, runs the BeforeEdit, Validate, SetValue and AfterEdit events, and records per-property
 * errors on the row. ListChanged is suppressed while the BeginUpdate/EndUpdate counter is above
 * zero, and a Reset drops the cached descriptors so changes to Properties are picked up.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using System.Drawing;
using System.Reflection;
using System.Threading;

namespace Elrora.Shared
{
	/// <summary>
	/// Maps the names of properties on one type of object to
	/// another by creating descriptors that can bind controls
	/// to both the real object and the mapped instance. 
	/// </summary>
	public class CollectionMapper : IComponent, IBindingList, ITypedList, IListSource, ISupportInitialize
	{
		#region Class MappedObject

		/// <summary>
		/// Wraps the original object.
		/// </summary>
		internal sealed class MappedObject : IEditableObject, IDataErrorInfo
		{
			/// <summary>
			/// The owning mapper; every error and change notification for this row is raised
			/// through it.
			/// </summary>
			CollectionMapper _mapper;
			/// <summary>
			/// The IDataChange object this row is built around; the constructor rejects null, so a
			/// wrapper whose type does not implement IDataChange (the as-cast yields null) surfaces
			/// as ArgumentNullException.
			/// </summary>
			object _mapped;
			/// <summary>
			/// True from AddNew until EndEdit commits the row; while it is true, CancelEdit removes
			/// the row from the mapper.
			/// </summary>
			bool _isNew;
			/// <summary>
			/// Row-level error text, set by failed BeginEdit/EndEdit calls, the mapper's SetError
			/// and ValidateObject; kept apart from the per-property errors in _propertyErrors.
			/// </summary>
			string _error;
			/// <summary>
			/// Filled lazily by RealInstance and reused afterwards.
			/// </summary>
			object _realInstance;
			/// <summary>
			/// Kept so that Detach removes the same delegate instance that Attach subscribed.
			/// </summary>
			DataChangeEventHandler _handler;
			/// <summary>
			/// Guards Attach and Detach so repeated calls neither subscribe twice nor unsubscribe a
			/// handler that is not attached.
			/// </summary>
			bool _attached;
			/// <summary>
			/// Per-property error text keyed by descriptor Name, created on the first SetError and
			/// read back through IDataErrorInfo; StringDictionary keys are case-insensitive.
			/// </summary>
			StringDictionary _propertyErrors;

			public MappedObject( IDataChange mapped, bool isNew, CollectionMapper mapper )
			{
				if( mapped == null )
					throw new ArgumentNullException( "mapped" );
				_mapped = mapped;
				_mapper = mapper;
				_isNew = isNew;
			}

			public CollectionMapper Mapper
			{
				get { return _mapper; }
			}

			public object Mapped
			{
				get { return _mapped; }
			}

			public bool IsNew
			{
				get { return _isNew; }
			}

			public string Error
			{
				get { return _error; }
				set { _error = value; }
			}

			/// <summary>
			/// Resolves once to a wrapper's RealObject, or to the mapped object itself when it is
			/// not a wrapper, and returns the cached result on later calls.
			/// </summary>
			public object RealInstance
			{
				get
				{
					if( _realInstance == null )
					{
						IDataChangeWrapper wrapper = _mapped as IDataChangeWrapper;
						if( wrapper != null )
							_realInstance = wrapper.RealObject;
						else
							_realInstance = _mapped;
					}
					return _realInstance;
				}
			}

			/// <summary>
			/// Subscribes to the mapped object's Changed event so that its changes reach bound
			/// controls as ItemChanged notifications for this row.
			/// </summary>
			public void Attach()
			{
				if( _attached )
					return;
				IDataChange dc = (IDataChange) _mapped;
				if( _handler == null )
					_handler = new DataChangeEventHandler( value_Changed );
				dc.Changed += _handler;
				_attached = true;
			}

			/// <summary>
			/// Turns every data change on the object into an ItemChanged for the row's current
			/// index; the change details are not passed on.
			/// </summary>
			void value_Changed( object sender, DataChangeEventArgs e )
			{
				_mapper.NotifyObjectChanged( this, e );
			}

			/// <summary>
			/// Returns early for a row that was never attached or is already detached.
			/// </summary>
			public void Detach()
			{
				if( _handler == null )
					return;
				if( !_attached )
					return;
				IDataChange dc = (IDataChange) _mapped;
				dc.Changed -= _handler;
				_attached = false;
			}

			/// <summary>
			/// Stores or clears (null) the error for one property and raises ItemChanged for the
			/// row. The event fires whenever the text changes and on every clear, even when no
			/// error was stored. A non-null error is stored and announced before ThrowOnError turns
			/// it into an ElroraException.
			/// </summary>
			public void SetError( string property, string error )
			{
				if( _propertyErrors == null )
					_propertyErrors = new StringDictionary();
				if( _propertyErrors[property] != error || error == null )
				{
					_propertyErrors[property] = error;
					_mapper.OnListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, _mapper.IndexOf( this ) ) );
					if( error != null && _mapper.ThrowOnError )
						throw new ElroraException( error );
				}
			}

			/// <summary>
			/// Wipes both the per-property and row-level errors and always raises ItemChanged so
			/// bound controls redraw their error markers.
			/// </summary>
			public void ClearErrors()
			{
				if( _propertyErrors != null )
					_propertyErrors.Clear();
				_error = null;
				_mapper.OnListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, _mapper.IndexOf( this ) ) );
			}

			/// <summary>
			/// A cancelled BeforeEdit only records a row error, the handler's reason or "Locked";
			/// the edit session itself is not stopped here. The event args carry the real instance
			/// as both object and instance, with no value or property name.
			/// </summary>
			void IEditableObject.BeginEdit()
			{
				_error = null;
				CollectionMapperEventArgs e = new CollectionMapperEventArgs( this, RealInstance, RealInstance, null, null );
				_mapper.OnBeforeEdit( e );
				if( e.Cancel )
					_error = e.CancelReason == null ? "Locked" : e.CancelReason;
			}

			/// <summary>
			/// A row that EndEdit never committed is removed from the mapper before the CancelEdit
			/// handlers run, so those handlers see it already gone.
			/// </summary>
			void IEditableObject.CancelEdit()
			{
				if( _isNew )
					_mapper.Remove( this );
				CollectionMapperEventArgs e = new CollectionMapperEventArgs( this, RealInstance, RealInstance, null, null );
				_mapper.OnCancelEdit( e );
			}

			/// <summary>
			/// BeginUpdate suppresses the ItemChanged events raised inside, so listeners get a
			/// single Reset when EndUpdate brings the counter back to zero, unless an outer update
			/// is still running. The order is AfterEdit, then validation, then either cancel or
			/// commit.
			/// </summary>
			void IEditableObject.EndEdit()
			{
				_mapper.BeginUpdate();
				try
				{
					// AfterEdit handlers may set Cancel and CancelReason to veto the commit.
					CollectionMapperEventArgs e = new CollectionMapperEventArgs( this, RealInstance, RealInstance, null, null );
					_mapper.OnAfterEdit( e );
					if( !e.Cancel )
					{
						// If the mapper doesn't have any errors set then we should verify the object using the
						// validate event before ending the edit session.
						if( _propertyErrors == null || _propertyErrors.Count == 0 )
						{
							// ValidateObject runs each descriptor's Validate and then the
							// object-level Validate event; a false result cancels the edit, with a
							// default reason when the handler gave none.
							e.Cancel |= !_mapper.ValidateObject( this );
							if( e.Cancel && e.CancelReason == null )
								e.CancelReason = "Data failed validation checks.";
						}
					}
					if( e.Cancel )
					{
						// The reason is kept as the row error, and the cancel that follows removes
						// the row if it is still new.
						_error = e.CancelReason == null ? "Failed to update." : e.CancelReason;
						_mapper.OnListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, _mapper.IndexOf( this ) ) );
						((IEditableObject) this).CancelEdit();
					}
					else
					{
						// _isNew is cleared before NotifyNewObjectFinished, so a later failed
						// edit's CancelEdit no longer removes the committed row.
						if( _isNew )
						{
							_isNew = false;
							_mapper.NotifyNewObjectFinished( this );
						}
					}
				}
				finally
				{
					// In finally so the update counter is always decremented; a throwing handler
					// would otherwise leave ListChanged suppressed.
					_mapper.EndUpdate();
				}
			}

			string IDataErrorInfo.this[string columnName]
			{
				// Returns null when no error was ever recorded for any property, or for this
				// column.
				get
				{
					if( _propertyErrors == null )
						return null;
					return _propertyErrors[columnName];
				}
			}
		}

		#endregion

		#region Class MappedProperty

		/// <summary>
		/// Defines the name mapping between the mapped object and
		/// the bindable mapped instance.
		/// </summary>
		[TypeConverter( typeof( ExpandableObjectConverter ) )]
		public sealed class MappedProperty
		{
			const string DEFAULT_PROPERTY = "(Default Property)";

			/// <summary>
			/// Set by MappedPropertyCollection when this property is added and cleared when it is
			/// removed; SignalChange and the name converter reach the mapper through it.
			/// </summary>
			internal CollectionMapper _mapper;
			string _sourceProperty;
			string _name;
			string _virtualType;
			Type _resolvedVirtualType;
			bool _isReadOnly;
			/// <summary>
			/// Read by MappedPropertyDescriptor.SetValue on every write, so changing it needs no
			/// descriptor rebuild.
			/// </summary>
			bool _emptyIsNull = true;
			/// <summary>
			/// Also read on every write; trimming happens before the empty check, so
			/// whitespace-only text becomes null when EmptyIsNull is on.
			/// </summary>
			bool _trimStrings = true;

			public MappedProperty()
			{
			}

			/// <summary>
			/// Gets or sets the name of the property on the source object to map.
			/// </summary>
			[TypeConverter( typeof( ObjectPropertyNameTypeConverter ) )]
			[Description( "The name of the property on the source object to map." )]
			[Category( "Behavior" )]
			[NotifyParentProperty( true )]
			public string SourceProperty
			{
				get { return _sourceProperty; }
				set
				{
					// An empty string is stored as null, meaning not mapped, which makes the
					// property virtual; the Reset that follows rebuilds the cached descriptors.
					_sourceProperty = (value == "" ? null : value);
					SignalChange();
				}
			}

			bool ShouldSerializeSourceProperty()
			{
				return (_sourceProperty != null && _sourceProperty.Length > 0);
			}

			void ResetSourceProperty()
			{
				_sourceProperty = null;
			}

			[Description( "Indicates if an empty value returned by the control should be considered a null value for the source property.." )]
			[Category( "Behavior" )]
			[DefaultValue( true )]
			[NotifyParentProperty( true )]
			public bool EmptyIsNull
			{
				get { return _emptyIsNull; }
				set { _emptyIsNull = value; }
			}

			[Description( "Indicates if strings should be trimmed before assigning to the source object." )]
			[Category( "Behavior" )]
			[DefaultValue( true )]
			[NotifyParentProperty( true )]
			public bool TrimStrings
			{
				get { return _trimStrings; }
				set { _trimStrings = value; }
			}

			/// <summary>
			/// Gets or sets the name of the virtual property.
			/// </summary>
			[Category( "Virtual Property" )]
			public string Name
			{
				// Falls back to SourceProperty, so a property with no explicit name appears under
				// its source path, for example "Address.City".
				get { return _name == null ? _sourceProperty : _name; }
				set
				{
					_name = (value == "" ? null : value);
					SignalChange();
				}
			}

			bool ShouldSerializeName()
			{
				// Only an explicit name that differs from SourceProperty is serialized, because an
				// equal name is produced by the fallback anyway.
				return (_name != null && _name != _sourceProperty && _name.Length > 0);
			}

			void ResetName()
			{
				_name = null;
			}

			[TypeConverter( typeof( RuntimeTypeTypeConverter ) )]
			[Category( "Virtual Property" )]
			public string VirtualType
			{
				get { return _virtualType; }
				set
				{
					// As with the other names, empty text becomes null and triggers a Reset of the
					// mapper's descriptors.
					_virtualType = (value == "" ? null : value);
					SignalChange();
				}
			}

			bool ShouldSerializeVirtualType()
			{
				return (_virtualType != null);
			}

			void ResetVirtualType()
			{
				_virtualType = null;
			}

			/// <summary>
			/// Gets the runtime type of the VirtualType property, used when
			/// no direct mapping exists and the mapper needs to present the property
			/// to containers such as controls.
			/// </summary>
			[Browsable( false )]
			[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
			public Type ResolvedVirtualType
			{
				get
				{
					// Resolved on first use and cached. With no VirtualType it is typeof(object),
					// which MappedPropertyDescriptor.PropertyType reads as "use the source
					// property's own type".
					if( _resolvedVirtualType == null )
					{
						if( _virtualType != null )
						{
							_resolvedVirtualType = TypeHelper.FindType( _virtualType, true );
						}
						else
							_resolvedVirtualType = typeof( object );
					}
					return _resolvedVirtualType;
				}

			}

			/// <summary>
			/// Gets or sets the read-only value for the virtual property.
			/// </summary>
			[DefaultValue( false )]
			[Category( "Behavior" )]
			public bool IsReadOnly
			{
				get { return _isReadOnly; }
				set { _isReadOnly = value; }
			}

			/// <summary>
			/// Raises a Reset on the owning mapper, which clears its cached descriptor collection;
			/// nothing happens while the property belongs to no mapper.
			/// </summary>
			void SignalChange()
			{
				if( _mapper != null )
					_mapper.OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, -1 ) );
			}

			/// <summary>
			/// Resolves a dotted path one segment at a time, matching names case-insensitively
			/// against the current type and then moving on to the match's PropertyType. For
			/// "Address.City" on a type with an Address property the result is the Address and City
			/// descriptors, in that order. A null path or any unmatched segment returns null, which
			/// GetItemProperties treats as a virtual property.
			/// </summary>
			public PropertyDescriptor[] GetProperty( Type type, string name )
			{
				if( name == null )
					return null;
				string[] properties = name.Split( new char[] { '.' } );
				PropertyDescriptor[] finalProperties = new PropertyDescriptor[properties.Length];
				int index = 0;
				foreach( string propertyName in properties )
				{
					PropertyDescriptor finalProperty = null;
					foreach( PropertyDescriptor pd in TypeDescriptor.GetProperties( type ) )
					{
						if( string.Compare( pd.Name, propertyName, true, System.Globalization.CultureInfo.InvariantCulture ) == 0 )
						{
							finalProperty = pd;
							break;
						}
					}
					finalProperties[index++] = finalProperty;
					if( finalProperty == null )
						return null;
					// Later segments are looked up on the declared property type, not on the
					// runtime type of any value.
					type = finalProperty.PropertyType;
				}
				return finalProperties;
			}

			public override string ToString()
			{
				// Shows the source name or "Not Mapped", prefixed by an explicit name when one is
				// set, e.g. "Town (Address.City)".
				string s = (_sourceProperty == null ? "Not Mapped" : _sourceProperty);
				if( _name == null )
					return s;
				return string.Format( "{0} ({1})", _name, s );
			}

			#region Class ObjectPropertyNameTypeConverter

			public class ObjectPropertyNameTypeConverter : StringConverter
			{
				public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
				{
					return true;
				}

				public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
				{
					return false;
				}

				/// <summary>
				/// Offers the names of the owning mapper's CollectionType properties, leaving out
				/// any marked Bindable(false) or Browsable(false), sorted alphabetically. The list
				/// is not exclusive, so a dotted path can still be typed in. Any exception during
				/// the lookup, including one for a property with no mapper, yields an empty list.
				/// </summary>
				public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
				{
					if( context == null )
						return null;
					StandardValuesCollection svc = null;
					try
					{
						ArrayList items = new ArrayList();
						CollectionMapper cm = (CollectionMapper) ((MappedProperty) context.Instance)._mapper;
						Type type = cm._collectionType;
						// With no CollectionType the list stays empty rather than failing.
						if( type != null )
						{
							foreach( PropertyDescriptor pd in TypeDescriptor.GetProperties( type ) )
							{
								bool skip = false;
								foreach( Attribute a in pd.Attributes )
								{
									if( a is BindableAttribute )
									{
										BindableAttribute ba = a as BindableAttribute;
										if( ba.Bindable == false )
											skip = true;
									}
									if( a is BrowsableAttribute )
									{
										BrowsableAttribute ba = a as BrowsableAttribute;
										if( ba.Browsable == false )
											skip = true;
									}
								}
								if( !skip )
									items.Add( pd.Name );
							}
						}
						items.Sort();
						svc = new StandardValuesCollection( items );
					}
					catch
					{
						svc = new StandardValuesCollection( new string[]{} );
					}
					return svc;
				}
			}

			#endregion

			#region Class RuntimeTypeTypeConverter

			/// <summary>
			/// Offers a fixed set of common type full names for VirtualType; free text is still
			/// accepted because the list is not exclusive.
			/// </summary>
			public class RuntimeTypeTypeConverter : StringConverter
			{
				public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
				{
					return true;
				}

				public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
				{
					return false;
				}

				public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
				{
					if( context == null )
						return null;
					return new StandardValuesCollection(
						new string[]
						{
							typeof( object ).FullName,
							typeof( string ).FullName,
							typeof( bool ).FullName,
							typeof( byte ).FullName,
							typeof( int ).FullName,
							typeof( DateTime ).FullName,
							typeof( TimeSpan ).FullName,
							typeof( byte[] ).FullName,
							typeof( double ).FullName,
							typeof( decimal ).FullName,
							typeof( Guid ).FullName,
							typeof( Bitmap ).FullName,
							typeof( Color ).FullName,
						} );
				}
			}

			#endregion
		}

		#endregion

		#region Class MappedPropertyDescriptor

		/// <summary>
		/// Binding descriptor for one mapped property. It holds the resolved path descriptors, null
		/// for a virtual property, and routes reads and writes to the object at the end of the
		/// path, to a slot of an object[] row, or to the mapper's GetValue, SetValue and ResetValue
		/// events.
		/// </summary>
		class MappedPropertyDescriptor : PropertyDescriptor
		{
			CollectionMapper _mapper;
			PropertyDescriptor[] _original;
			/// <summary>
			/// The last descriptor of the path, which actually holds the value; null for a virtual
			/// property.
			/// </summary>
			PropertyDescriptor _finalProperty;
			MappedProperty _mappedProperty;
			/// <summary>
			/// Last value read through GetValue or returned by a GetValue handler. There is one
			/// value per descriptor and descriptors are cached for the whole mapper, so it reflects
			/// whichever row was read last; SetValue reports it as OriginalValue and ResetValue
			/// writes it back.
			/// </summary>
			object _originalValue;

			public MappedPropertyDescriptor( MemberDescriptor baseDescriptor, PropertyDescriptor[] original, MappedProperty property, CollectionMapper mapper )
				: base( baseDescriptor )
			{
				_mapper = mapper;
				_mappedProperty = property;
				_original = original;
				if( _original != null )
					_finalProperty = _original[_original.Length - 1];
			}

			public override Type ComponentType
			{
				get
				{
					// For a virtual property the mapper's CollectionType stands in, which may be
					// null.
					if( _finalProperty != null )
						return _finalProperty.ComponentType;
					return _mapper._collectionType;
				}
			}

			public override bool IsReadOnly
			{
				// Read-only when the mapping says so or when the final source property is
				// read-only.
				get { return _mappedProperty.IsReadOnly || (_finalProperty != null && _finalProperty.IsReadOnly); }
			}

			public override Type PropertyType
			{
				get
				{
					// A VirtualType other than object overrides the source type; for example,
					// VirtualType "System.String" over an int property makes the column a string
					// column.
					if( _finalProperty != null && _mappedProperty.ResolvedVirtualType == typeof( object ) )
						return _finalProperty.PropertyType;
					return _mappedProperty.ResolvedVirtualType;
				}
			}

			public MappedProperty MappedProperty
			{
				get { return _mappedProperty; }
			}

			public override string Name
			{
				get
				{
					// Precedence is the mapping's Name (explicit or falling back to
					// SourceProperty), then the source descriptor's name, then "(Unknown)".
					if( _mappedProperty != null && _mappedProperty.Name != null )
						return _mappedProperty.Name;
					if( _finalProperty != null )
						return _finalProperty.Name;
					return "(Unknown)";
				}
			}

			public override string DisplayName
			{
				get { return this.Name; }
			}

			/// <summary>
			/// Write pipeline for one cell: normalise the value, run BeforeEdit and Validate
			/// (either may cancel and record an error), offer the value to the SetValue event,
			/// write it by default when no handler took it, then run AfterEdit. Any exception is
			/// recorded as the property error and announced as a change to the row.
			/// </summary>
			public override void SetValue( object component, object value )
			{
				MappedObject mapped = component as MappedObject;
				try
				{
					// DBNull coming from grid cells is treated as null from here on.
					if( value == DBNull.Value )
						value = null;
					// The previous error is cleared first so that a successful write leaves none
					// behind.
					mapped.SetError( this.Name, null );

					PropertyDescriptor finalProperty;
					object instance = GetRealInstance( mapped, out finalProperty );
					// With both flags on, "  " trims to "" and then becomes null; with only
					// TrimStrings, " a " becomes "a". Values that are not strings pass through
					// unchanged.
					if( _mappedProperty.TrimStrings || _mappedProperty.EmptyIsNull )
					{
						string s = value as string;
						if( s != null )
						{
							if( _mappedProperty.TrimStrings )
								s = s.Trim();
							if( _mappedProperty.EmptyIsNull && s.Length == 0 )
								s = null;
							value = s;
						}
					}
					// The args carry the row's real instance and the object at the end of the
					// path, which for "Address.City" is the Address object.
					CollectionMapperEventArgs eventArgs = new CollectionMapperEventArgs( mapped, mapped.RealInstance, instance, value, this.Name );
					eventArgs.OriginalValue = _originalValue;

					_mapper.OnBeforeEdit( eventArgs );
					if( eventArgs.Cancel )
					{
						mapped.SetError( this.Name, eventArgs.CancelReason == null ? "Cancelled" : eventArgs.CancelReason );
						return;
					}

					// Handled is reset between stages so each stage's handlers start from false.
					eventArgs.Handled = false;
					_mapper.OnValidate( eventArgs );
					if( eventArgs.Cancel )
					{
						mapped.SetError( this.Name, eventArgs.CancelReason == null ? "Cancelled" : eventArgs.CancelReason );
						return;
					}

					eventArgs.Handled = false;
					// A Validate handler may replace Value; the replaced value is what the default
					// write below stores.
					value = eventArgs.Value;

					_mapper.OnSetValue( eventArgs );
					// The default write happens only when no SetValue handler set Handled or
					// Cancel.
					if( !eventArgs.Handled && !eventArgs.Cancel )
					{
						// With no CollectionType a row is an object[] with one slot per mapped
						// property, addressed by this property's position in Properties.
						if( _mapper.CollectionType == null )
						{
							if( instance is object[] )
								((object[]) instance)[_mapper.Properties.IndexOf( _mappedProperty )] = value;
							else if( instance == null || !instance.GetType().IsPrimitive )
								throw new ElroraException( "You must set the value of virtual properties and set the Handled property to true after processing." );
							// Else: We pcked a primitive - we don't have to do anything
							// except return the value in other events because the mapper
							// wraps the primitive in an object[] that doesn't take name
							// into account. It treats the primitive like a single named
							// object[1] instance.
						}
						else
						{
							if( _finalProperty == null )
								throw new ElroraException( "You must set the value of virtual properties and set the Handled property to true after processing." );
							// Writes through the last path descriptor on the object that
							// GetRealInstance reached.
							finalProperty.SetValue( instance, value );
						}
					}

					eventArgs.Handled = false;
					_mapper.OnAfterEdit( eventArgs );

					// An AfterEdit handler can leave an error behind by setting CancelReason; null
					// clears it.
					mapped.SetError( this.Name, eventArgs.CancelReason );
				}
				catch( Exception xcp )
				{
					// The exception text becomes the property error and an ItemChanged tells bound
					// controls to show it.
					mapped.SetError( this.Name, xcp.Message );
					_mapper.NotifyObjectChanged( mapped, null );
				}
			}

			public override bool ShouldSerializeValue( object component )
			{
				// Virtual properties are never serialized through this descriptor.
				if( _finalProperty == null )
					return false;
				PropertyDescriptor finalProperty;
				object instance = GetRealInstance( component, out finalProperty );
				return finalProperty.ShouldSerializeValue( instance );
			}

			public override void ResetValue( object component )
			{
				MappedObject mapped = component as MappedObject;
				try
				{
					PropertyDescriptor finalProperty;
					object instance = GetRealInstance( component, out finalProperty );
					// A ResetValue handler receives a fresh object as Value. If it sets Handled,
					// it has done the reset; otherwise the last value read through this descriptor
					// is written back with SetValue.
					if( _mapper.ResetValue != null )
					{
						object value = new object();
						CollectionMapperEventArgs eventArgs = new CollectionMapperEventArgs( mapped, mapped.RealInstance, instance, value, this.Name );
						_mapper.OnResetValue( eventArgs );
						if( eventArgs.Handled )
							return;
						SetValue( component, _originalValue );
						return;
					}
					// Without a handler a virtual property cannot be reset; the exception is
					// caught below and recorded as the property error.
					if( _finalProperty == null )
						throw new ElroraException( "You must handle the RestValue event for virtual properties and set the Handled property to true after processing." );
					finalProperty.ResetValue( instance );
				}
				catch( Exception xcp )
				{
					if( mapped != null )
						mapped.SetError( this.Name, xcp.Message );
				}
			}

			/// <summary>
			/// A virtual property always reports that it can be reset; a real one only when its
			/// final property would serialize its current value.
			/// </summary>
			public override bool CanResetValue( object component )
			{
				if( _finalProperty == null )
					return true;
				PropertyDescriptor finalProperty;
				object instance = GetRealInstance( component, out finalProperty );
				return finalProperty.ShouldSerializeValue( instance );
			}

			/// <summary>
			/// Read pipeline: a GetValue handler is tried first, then an object[] slot when there
			/// is no CollectionType, then the real property at the end of the path. Each successful
			/// path stores the result in _originalValue; errors are recorded on the row and null is
			/// returned.
			/// </summary>
			public override object GetValue( object component )
			{
				MappedObject mapped = component as MappedObject;
				try
				{
					PropertyDescriptor finalProperty;
					object realInstance = GetRealInstance( component, out finalProperty );
					if( _mapper.GetValue != null )
					{
						// A fresh object acts as a sentinel. If the handler replaces Value, that
						// value is returned even when it is null; if it leaves Value alone but
						// sets Handled, null is returned; if it does neither, reading falls
						// through to the default paths.
						object originalValue = new object();
						CollectionMapperEventArgs eventArgs = new CollectionMapperEventArgs( mapped, mapped.RealInstance, realInstance, originalValue, this.Name );
						_mapper.OnGetValue( eventArgs );
						if( !object.ReferenceEquals( eventArgs.Value, originalValue ) )
						{
							_originalValue = eventArgs.Value;
							return eventArgs.Value;
						}
						if( eventArgs.Handled )
						{
							_originalValue = null;
							return null;
						}
					}
					// Rows built without a CollectionType hold their values in an object[] indexed
					// by the property's position in Properties.
					if( _mapper.CollectionType == null && realInstance is object[] )
					{
						_originalValue = ((object[]) realInstance)[_mapper.Properties.IndexOf( _mappedProperty )];
						return _originalValue;
					}
					// A virtual property with no GetValue handler throws; the catch below records
					// this as the property error.
					if( _finalProperty == null )
						throw new ElroraException( "You must handle the GetValue event for virtual properties." );
					_originalValue = finalProperty.GetValue( realInstance );
					return _originalValue;
				}
				catch( Exception xcp )
				{
					if( mapped != null )
						mapped.SetError( this.Name, xcp.Message );
					return null;
				}
			}

			/// <summary>
			/// Per-property check used by ValidateObject, returning true when no Validate handler
			/// exists. An existing error fails at once. Otherwise the value is read again, which
			/// also refreshes _originalValue, and the Validate event runs only when the value read
			/// differs from _originalValue; its CancelReason becomes the property error.
			/// </summary>
			public bool Validate( object component )
			{
				if( _mapper.Validate == null )
					return true;
				MappedObject mapped = component as MappedObject;
				try
				{
					if( ((IDataErrorInfo) mapped)[this.Name] != null )
						return false;
					PropertyDescriptor finalProperty;
					object realInstance = GetRealInstance( component, out finalProperty );
					object controlValue = this.GetValue( component );
					if( !IsEqual( controlValue, _originalValue ) )
					{
						CollectionMapperEventArgs eventArgs = new CollectionMapperEventArgs( mapped, mapped.RealInstance, realInstance, controlValue, this.Name );
						eventArgs.OriginalValue = _originalValue;
						_mapper.OnValidate( eventArgs );
						mapped.SetError( this.Name, eventArgs.CancelReason );
						return !eventArgs.Cancel;
					}
					mapped.SetError( this.Name, null );
					return true;
				}
				catch( Exception xcp )
				{
					if( mapped != null )
						mapped.SetError( this.Name, xcp.Message );
					return false;
				}
			}

			/// <summary>
			/// Null-safe equality: two nulls are equal, and one null never equals a value.
			/// </summary>
			private static bool IsEqual( object value, object controlValue )
			{
				if( value == null && controlValue == null )
					return true;
				if( value == null || controlValue == null )
					return false;
				return value.Equals( controlValue );
			}

			/// <summary>
			/// Gets the real instance and the property descriptor that actually holds the
			/// value for this property if mapped to an actual field.
			/// </summary>
			public object GetRealInstance( object instance, out PropertyDescriptor property )
			{
				MappedObject mapped = instance as MappedObject;
				property = null;
				object realInstance = null;

				IDataChangeWrapper wrapper = mapped.Mapped as IDataChangeWrapper;
				if( wrapper != null )
					realInstance = wrapper.RealObject;
				else
					realInstance = mapped.Mapped;

				if( _original == null )
					return realInstance;

				// Walks every path segment except the last, so for "Address.City" it returns the
				// row's Address object and sets property to the City descriptor. A null along the
				// way returns null and leaves property null. A virtual property returns the real
				// row object, also with property null.
				int index = 0;
				for( ; index < _original.Length - 1; index++ )
				{
					realInstance = _original[index].GetValue( realInstance );
					if( realInstance == null )
						return realInstance;
				}
				property = _original[index];
				return realInstance;
			}
		}

		#endregion

		#region Class MappedPropertyCollection

		/// <summary>
		/// Maintains a list of MappedProperty objects.
		/// </summary>
		public class MappedPropertyCollection : WithEventsList<MappedProperty>
		{
			CollectionMapper _mapper;

			public MappedPropertyCollection( CollectionMapper mapper )
			{
				_mapper = mapper;
			}

			/// <summary>
			/// Keeps each MappedProperty's back-reference to the mapper in step with membership,
			/// then raises a Reset so the cached descriptors are rebuilt on the next request.
			/// </summary>
			protected override void OnChanged( ListEventArgs<MappedProperty> e )
			{
				base.OnChanged( e );
				if( e.Action == CollectionChangeAction.Add )
					e.Element._mapper = _mapper;
				else if( e.Action == CollectionChangeAction.Remove )
					e.Element._mapper = null;
				if( _mapper != null )
					_mapper.OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, -1 ) );
				base.OnChanged( e );
			}
		}

		#endregion

		#region Class VirtualMemberDescriptor

		/// <summary>
		/// Describes a virtual property that has no matching property on the source object.
		/// </summary>
		class VirtualMemberDescriptor : MemberDescriptor
		{
			/// <summary>
			/// Supplies only a name as the base for a MappedPropertyDescriptor whose source
			/// property could not be resolved.
			/// </summary>
			public VirtualMemberDescriptor( string name )
				: base( name )
			{
			}
		}
		#endregion

		/// <summary>
		/// Inner list of MappedObject rows in the order controls see them; enumeration and the
		/// indexer return these wrappers, not the real objects.
		/// </summary>
		ArrayList _list = null;
		/// <summary>
		/// Nesting depth of BeginUpdate calls, changed with Interlocked; while it is above zero,
		/// ListChanged, BeforeRemove and AfterRemove are not raised.
		/// </summary>
		int _update;

		/// <summary>
		/// Creates a new instance of CollectionMapper.
		/// </summary>
		public CollectionMapper()
		{
			_properties = new MappedPropertyCollection( this );
			// Property list changes raise a Reset, which also drops the cached descriptors.
			_properties.Changed += new ListEventHandler<MappedProperty>( _properties_Changed );
			_list = new ArrayList();
		}

		void _properties_Changed( object sender, ListEventArgs<MappedProperty> e )
		{
			OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, -1 ) );
		}

		#region controls

		/// <summary>
		/// Occurs when the component is disposed by a call to the Dispose() method.
		/// </summary>
		public event EventHandler Disposed;

		/// <summary>
		/// Releases all resources used by the component.
		/// </summary>
		public void Dispose()
		{
			// Leaves the site's container before raising Disposed; the mapper holds no unmanaged
			// resources, so finalization is suppressed.
			lock( this )
			{
				if( _site != null && _site.Container != null )
					_site.Container.Remove( this );
				OnDisposed( EventArgs.Empty );
			}
			GC.SuppressFinalize( this );
		}

		#endregion

		#region Implements IComponent

		ISite _site;

		/// <summary>
		/// Gets or sets the site.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ISite Site
		{
			get { return _site; }
			set { _site = value; }
		}

		#endregion

		#region properties

		/// <summary>
		/// When null, rows are object[] or primitive values inside GenericDataChangeWrapper and
		/// values are read by slot; when set, paths resolve against it and AddNew creates instances
		/// with its parameterless constructor.
		/// </summary>
		Type _collectionType;

		/// <summary>
		/// Gets or sets the type of the objects the collection will map.
		/// </summary>
		[Category( "Data" )]
		[Description( "The runtime type of the objects the collection will map. The type must implement IDataChange." )]
		[Editor( typeof( ObjectSourceEditor ), typeof( UITypeEditor ) )]
		[NotifyParentProperty( true )]
		public Type CollectionType
		{
			get { return _collectionType; }
			set { _collectionType = value; }
		}

		bool ShouldSerializeCollectionType()
		{
			return (_collectionType != null);
		}

		void ResetCollectionType()
		{
			_collectionType = null;
		}

		/// <summary>
		/// Built with the row object as its single constructor argument wherever a row needs
		/// wrapping: MapCollection, AddNew, GetMappedObject and NotifyNewObjectFinished.
		/// </summary>
		Type _wrapperType;

		/// <summary>
		/// Gets or sets the type of the IDataChange wrapper that is wrapped
		/// around each of the CollectionType objects in the collection.
		/// </summary>
		[Category( "Data" )]
		[Description( "The runtime type of a wrapper that provides IDataChange events for the CollectionType." )]
		[Editor( typeof( ObjectSourceEditor ), typeof( UITypeEditor ) )]
		[NotifyParentProperty( true )]
		public Type WrapperType
		{
			get { return _wrapperType; }
			set { _wrapperType = value; }
		}

		bool ShouldSerializeWrapperType()
		{
			return (_wrapperType != null);
		}

		void ResetWrapperType()
		{
			_wrapperType = null;
		}

		MappedPropertyCollection _properties;

		/// <summary>
		/// Gets the property mapped collection.
		/// </summary>
		[Category( "Data" )]
		[Description( "The properties on the Collection Type to map." )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public MappedPropertyCollection Properties
		{
			get { return _properties; }
		}

		string _name;

		/// <summary>
		/// Gets the name of the CollectionMapper.
		/// </summary>
		[Browsable( false )]
		public string Name
		{
			get
			{
				// An empty or missing name falls back to the site's name, and then to an empty
				// string, so the getter never returns null.
				string name = _name;
				if( name == null || name.Length == 0 )
				{

					if( _site != null )
						name = _site.Name;
					if( name == null )
						name = "";
				}
				return name;
			}
			set
			{
				if( (value != null) && (value.Length == 0) )
					value = null;
				_name = value;
			}
		}

		bool _allowEdit = true;

		/// <summary>
		/// Indicates if items in the mapped collection allow editing.
		/// </summary>
		[DefaultValue( true )]
		[Category( "Data" )]
		public bool AllowEdit
		{
			get { return _allowEdit; }
			set { _allowEdit = value; }
		}

		bool _allowNew = true;
		/// <summary>
		/// Indicates if the mapped collection accepts new items.
		/// </summary>
		[DefaultValue( true )]
		[Category( "Data" )]
		public bool AllowNew
		{
			// AddNew throws when this is false.
			get { return _allowNew; }
			set { _allowNew = value; }
		}

		bool _allowRemove = true;
		/// <summary>
		/// Indicates if items can be removed from the mapped collection.
		/// </summary>
		[Category( "Data" )]
		[DefaultValue( true )]
		public bool AllowRemove
		{
			get { return _allowRemove; }
			set { _allowRemove = value; }
		}

		#endregion

		#region IList

		/// <summary>
		/// Gets or sets the MappedObject at the specified index.
		/// </summary>
		public object this[int index]
		{
			get
			{
				// Returns the row wrapper itself, or null when the stored entry is not a
				// MappedObject.
				return _list[index] as MappedObject;
			}
			set
			{
				// Attaches the new row before detaching the old one, mirrors the new real instance
				// into the mapped source at the same index, and raises ItemAdded there. A value
				// that is not a MappedObject is stored as null because of the as-cast.
				MappedObject oldValue = _list[index] as MappedObject;
				MappedObject newValue = value as MappedObject;
				if( oldValue != newValue )
				{
					if( newValue != null )
						newValue.Attach();
					if( oldValue != null )
						oldValue.Detach();
				}
				_list[index] = newValue;
				if( _mappedCollection != null )
					((IList) _mappedCollection)[index] = (newValue == null ? null : newValue.RealInstance);
				OnListChanged( new ListChangedEventArgs( ListChangedType.ItemAdded, index ) );
			}
		}

		/// <summary>
		/// The number of objects maintained in the collection.
		/// </summary>
		[Browsable( false )]
		public int Count
		{
			get
			{
				return _list.Count;
			}
		}

		/// <summary>
		/// Indicates if the mapper is currently updating.
		/// </summary>
		public bool IsUpdating
		{
			get { return _update > 0; }
		}

		bool _throwOnError = true;

		/// <summary>
		/// Indicates if setting an error that is not null will cause the
		/// mapper to throw an exception.
		/// </summary>
		[DefaultValue( true )]
		public bool ThrowOnError
		{
			get { return _throwOnError; }
			set { _throwOnError = value; }
		}

		/// <summary>
		/// Source list kept in step with the rows; MapCollection sets it and requires it to
		/// implement IList.
		/// </summary>
		ICollection _mappedCollection;
		DataChangeEventHandler _collectionChangeHandler;

		/// <summary>
		/// The collection being mapped.
		/// </summary>
		public ICollection MappedCollection
		{
			get { return _mappedCollection; }
		}

		/// <summary>
		/// Call before a bulk operation to mapper to prevent list change events
		/// from hitting the mapped list.
		/// </summary>
		public void BeginUpdate()
		{
			// Example: two BeginUpdate calls followed by one EndUpdate leave the counter at 1 and
			// raise nothing; the second EndUpdate reaches 0 and raises a single Reset.
			Interlocked.Increment( ref _update );
		}

		/// <summary>
		/// Call this after all bulk updates have been finished to the collection mapper.
		/// </summary>
		public void EndUpdate()
		{
			int value = Interlocked.Decrement( ref _update );
			// Only the outermost EndUpdate raises the Reset that replaces the notifications
			// suppressed during the update.
			if( value == 0 )
				OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, -1 ) );
		}

		/// <summary>
		/// Maps the specified collection to this mapper.
		/// </summary>
		public void MapCollection( ICollection collection )
		{
			// Rebinds to a new source inside an update, so one Reset is raised at the end. The old
			// source's Changed handler is removed and _mappedCollection is cleared before Clear,
			// so clearing the rows leaves the old source untouched, and the update keeps
			// BeforeRemove and AfterRemove from firing.
			if( !(collection is IList) )
				throw new ArgumentException( "Mapped collections must implement IList and IEnumerable.", "collection" );
			BeginUpdate();
			if( _mappedCollection != null )
			{
				IDataChange
					dc = _mappedCollection as IDataChange;
				if( dc != null )
					dc.Changed -= _collectionChangeHandler;
				_mappedCollection = null;
			}
			this.Clear();
			{
				IDataChange dc = collection as IDataChange;
				if( dc != null )
				{
					if( _collectionChangeHandler == null )
						_collectionChangeHandler = new DataChangeEventHandler( collectionChange_CollectionChanged );
					// Subscribing lets items added to or removed from the source later be mirrored
					// by collectionChange_CollectionChanged.
					dc.Changed += _collectionChangeHandler;
				}
			}
			// Items are added while _mappedCollection is still null, so Add does not push them
			// back into the source. Items implementing IDataChange become rows directly, and when
			// WrapperType is set a row is added with a wrapper built around the item.
			foreach( object o in collection )
			{
				{
					IDataChange dc = o as IDataChange;
					if( dc != null )
						Add( new MappedObject( dc, false, this ) );
				}
				if( _wrapperType != null )
				{
					Add( new MappedObject( Activator.CreateInstance( _wrapperType, o ) as IDataChange, false, this ) );
				}
			}
			// Assigned only after the loop, for the reason above.
			_mappedCollection = collection;
			EndUpdate();
		}

		/// <summary>
		/// Returns the object the reference is mapped to or wraps.
		/// </summary>
		/// <param name="reference">Object from a control. If the mapper contains
		/// a non-MappedObject object then the caller is obtaining the mapped value
		/// during an event sinking for a virtual property value.</param>
		public object GetRealObject( object reference )
		{
			// Unwraps a row to its real object; any other value is returned as given.
			MappedObject mapped = reference as MappedObject;
			if( mapped != null )
				return mapped.RealInstance;
			return reference;
		}

		/// <summary>
		/// Indicates if the specified object is a new object.
		/// </summary>
		public bool IsNew( object reference )
		{
			MappedObject mapped = reference as MappedObject;
			// Anything that is not a row wrapper is reported as new.
			if( mapped == null )
				return true;
			return mapped.IsNew;
		}

		/// <summary>
		/// Sets the error on the specified object reference.
		/// </summary>
		public void SetError( object reference, string error )
		{
			// Accepts either a row or its real object; an object that is not in the mapper is
			// ignored. Blank text clears the row error and other text is trimmed, so " Bad date "
			// is stored as "Bad date".
			MappedObject mapped = reference as MappedObject;
			if( mapped == null )
			{
				int index = this.IndexOf( reference );
				if( index == -1 )
					return;
				mapped = this[index] as MappedObject;
			}
			mapped.Error = error == null || error.Length == 0 ? null : error.Trim();
			OnListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, this.IndexOf( mapped ) ) );
		}

		/// <summary>
		/// Clears any existing errors on objects in the collection.
		/// </summary>
		public void ClearErrors()
		{
			// Each row clears its own errors and raises its own ItemChanged.
			foreach( MappedObject mo in this )
				mo.ClearErrors();
		}

		void NotifyObjectChanged( MappedObject mapped, DataChangeEventArgs e )
		{
			// The change details are not used; only the row's position is reported.
			OnListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, IndexOf( mapped ) ) );
		}

		void collectionChange_CollectionChanged( object sender, DataChangeEventArgs e )
		{
			// Only changes raised by the mapped source itself are mirrored; if any
			// DataChangeEventArgs appears in BubbleStack, the change came up from a nested object
			// and is ignored. An Add becomes Insert at the same index and a Remove becomes Remove,
			// whose Contains and IndexOf checks keep the source from being changed a second time.
			if( e.Element != _mappedCollection )
				return;
			foreach( object o in e.BubbleStack )
				if( o is DataChangeEventArgs )
					return;
			if( e.CollectionAction == CollectionChangeAction.Add )
				Insert( e.CollectionIndex, e.CollectionItem );
			else if( e.CollectionAction == CollectionChangeAction.Remove )
				Remove( e.CollectionItem );
		}

		void NotifyNewObjectFinished( MappedObject mapped )
		{
			// With no AfterAddNew handler, a committed new row simply raises ItemAdded.
			if( AfterAddNew != null )
			{
				CollectionMapperEventArgs e = new CollectionMapperEventArgs( mapped, mapped.RealInstance, mapped.RealInstance, null, null );
				OnAfterAddNew( e );
				// A cancelling handler removes the row from the inner list only; neither the
				// mapped source nor ListChanged is touched here.
				if( e.Cancel )
				{
					_list.Remove( mapped );
					return;
				}
				// A handler may supply a different instance, for example one saved elsewhere; it
				// is wrapped with WrapperType when set, and the indexer swaps it in, attaching it,
				// detaching the old row, updating the source and raising ItemAdded.
				if( e.Instance != mapped.RealInstance )
				{
					object realObject = e.Instance;
					if( _wrapperType != null )
						realObject = Activator.CreateInstance( _wrapperType, realObject );
					this[IndexOf( mapped )] = new MappedObject( realObject as IDataChange, false, this );
					return;
				}
			}
			OnListChanged( new ListChangedEventArgs( ListChangedType.ItemAdded, IndexOf( mapped ) ) );
		}

		bool ValidateObject( MappedObject mapped )
		{
			// With no Validate handler, every row passes.
			if( Validate == null )
				return true;
			PropertyDescriptorCollection
				properties = ((ITypedList) this).GetItemProperties( null );
			bool hasError = false;
			// Each descriptor is checked, even after one fails, so every property gets its own
			// error; the cast holds because GetItemProperties builds only MappedPropertyDescriptor
			// instances.
			foreach( MappedPropertyDescriptor pd in properties )
				hasError |= !pd.Validate( mapped );
			// The object-level Validate call gets no instance, value or property name, so handlers
			// can tell it apart from per-property calls.
			CollectionMapperEventArgs e = new CollectionMapperEventArgs( mapped, mapped.RealInstance, null, null, null );
			OnValidate( e );
			// The row error becomes the object-level reason, null when none was given; full
			// success also clears every property error.
			mapped.Error = e.CancelReason;
			if( !hasError && !e.Cancel )
				mapped.ClearErrors();
			return (!hasError) && (!e.Cancel);
		}

		/// <summary>
		/// Creates a new object and adds it to the mapped collection.
		/// </summary>
		public object AddNew()
		{
			if( !_allowNew )
				throw new ElroraException( "E_CannotAddNewItem" );
			object newObject = null;
			{
				if( BeforeAddNew != null )
				{
					// A fresh object acts as a sentinel: a handler supplies its own instance by
					// replacing it, or sets Handled to use whatever Instance now holds, even null;
					// Cancel makes AddNew return null.
					object original = new object();
					CollectionMapperEventArgs eventArgs = new CollectionMapperEventArgs( null );
					eventArgs.Instance = original;
					OnBeforeAddNew( eventArgs );
					if( eventArgs.Handled || !object.ReferenceEquals( eventArgs.Instance, original ) )
						newObject = eventArgs.Instance;
					if( eventArgs.Cancel )
						return null;
				}
			}
			if( newObject == null )
			{
				// With no CollectionType the row is an object[] with one slot per mapped property,
				// for example object[3] for three properties, addressed by descriptors through
				// Properties.IndexOf.
				if( _collectionType == null )
					newObject = new GenericDataChangeWrapper( new object[_properties.Count] );
				else
					newObject = Activator.CreateInstance( _collectionType );
			}
			{
				IDataChangeWrapper wrapper;
				// The wrapper is built around whatever the handler or the default creation
				// produced.
				if( _wrapperType != null )
				{
					wrapper = Activator.CreateInstance( _wrapperType, newObject ) as IDataChangeWrapper;
					newObject = wrapper;
				}
			}
			// A handler-supplied object[] or primitive is wrapped generically when no types are
			// configured, so it still raises change events.
			if( !(newObject is IDataChange) && _collectionType == null && _wrapperType == null )
				if( newObject is object[] || newObject.GetType().IsPrimitive )
					newObject = new GenericDataChangeWrapper( newObject );
			// The row starts as new; it is committed by EndEdit and removed by CancelEdit, and Add
			// attaches it and mirrors it into the source.
			MappedObject item = new MappedObject( newObject as IDataChange, true, this );

			Add( item );
			return item;
		}

		/// <summary>
		/// Sorting, searching and indexing are not supported: the matching Supports properties and
		/// IsSorted report false, and these members throw NotSupportedException.
		/// </summary>
		void IBindingList.AddIndex( PropertyDescriptor property )
		{
			throw new NotSupportedException();
		}

		void IBindingList.ApplySort( PropertyDescriptor property, ListSortDirection direction )
		{
			throw new NotSupportedException();
		}

		int IBindingList.Find( PropertyDescriptor property, object key )
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveIndex( PropertyDescriptor property )
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}

		bool IBindingList.IsSorted
		{
			get { return false; }
		}

		ListSortDirection IBindingList.SortDirection
		{
			get { throw new NotSupportedException(); }
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get { throw new NotSupportedException(); }
		}

		bool IBindingList.SupportsChangeNotification
		{
			// True because every mutation reports itself through ListChanged.
			get { return true; }
		}

		bool IBindingList.SupportsSearching
		{
			get { return false; }
		}

		bool IBindingList.SupportsSorting
		{
			get { return false; }
		}

		/// <summary>
		/// Removes all objects from the collection.
		/// </summary>
		public void Clear()
		{
			// Asks BeforeRemove about every row first and returns without removing anything if any
			// handler cancels. Rows are then detached, and the inner list and the mapped source
			// are emptied. AfterRemove runs once per removed row, a Cancel set there stops the
			// remaining AfterRemove calls and the final Reset.
			CollectionMapperEventArgs e;
			if( BeforeRemove != null )
			{
				foreach( MappedObject mo in _list )
				{
					e = new CollectionMapperEventArgs( mo, mo.RealInstance, mo.RealInstance, null, null );
					OnBeforeRemove( e );
					if( e.Cancel )
						return;
				}
			}
			ArrayList l = null;
			// The copy is needed because _list is emptied before the AfterRemove handlers run.
			if( AfterRemove != null )
				l = new ArrayList( _list );
			foreach( MappedObject mo in _list )
				mo.Detach();
			_list.Clear();
			if( _mappedCollection != null )
				((IList) _mappedCollection).Clear();
			if( AfterRemove != null )
			{
				foreach( MappedObject mo in l )
				{
					e = new CollectionMapperEventArgs( mo, mo.RealInstance, mo.RealInstance, null, null );
					OnAfterRemove( e );
					if( e.Cancel )
						return;
				}
			}
			OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, -1 ) );
		}

		/// <summary>
		/// Adds a new object to the mapped collection.
		/// </summary>
		public int Add( object value )
		{
			// Wraps the value as needed, attaches it, appends it, and adds its real object to the
			// mapped source unless the source already contains it, then raises ItemAdded at the
			// new index.
			MappedObject mapper = GetMappedObject( value );
			mapper.Attach();
			int index = _list.Add( mapper );
			if( _mappedCollection != null )
			{
				if( !((IList) _mappedCollection).Contains( mapper.RealInstance ) )
					((IList) _mappedCollection).Add( mapper.RealInstance );
			}
			OnListChanged( new ListChangedEventArgs( ListChangedType.ItemAdded, index ) );
			return index;
		}

		MappedObject GetMappedObject( object value )
		{
			// Decision order: a row wrapper is returned as is; an IDataChange object is wrapped
			// directly; with WrapperType set, a wrapper is built around the value; with no types
			// configured, an object[] or primitive goes into GenericDataChangeWrapper; anything
			// else throws. For example, the int 5 with no types becomes a GenericDataChangeWrapper
			// row.
			if( value == null )
				return null;
			MappedObject mapped = value as MappedObject;
			if( mapped == null )
			{
				IDataChange instance = value as IDataChange;
				if( instance == null )
				{
					if( _wrapperType == null )
					{
						if( _collectionType == null )
						{
							if( value is object[] || value.GetType().IsPrimitive )
							{
								instance = new GenericDataChangeWrapper( value );
							}
							else
								throw new ElroraException( "Must specify a WrapperType." );
						}
						else
							throw new ElroraException( "Must specify a WrapperType." );
					}
					else
						instance = System.Activator.CreateInstance( _wrapperType, value ) as IDataChange;
				}
				mapped = new MappedObject( instance, false, this );
			}
			return mapped;
		}

		/// <summary>
		/// Indicates if the specified object is in the collection.
		/// </summary>
		public bool Contains( object value )
		{
			return IndexOf( value ) > -1;
		}

		/// <summary>
		/// Gets the index of the mapped type. Returns -1 if not in the collection.
		/// </summary>
		public int IndexOf( object value )
		{
			// A row wrapper is found by its own reference; any other value is matched by reference
			// against each row's mapped object or wrapper RealObject.
			if( value == null )
				return -1;
			MappedObject binding = value as MappedObject;
			if( binding != null )
				return _list.IndexOf( binding );
			for( int i = 0; i < _list.Count; i++ )
			{
				binding = (MappedObject) _list[i];
				if( binding.Mapped == value )
					return i;
				IDataChangeWrapper wrapper = binding.Mapped as IDataChangeWrapper;
				if( wrapper != null && wrapper.RealObject == value )
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Inserts a new mapped binding at the specified index in the collection.
		/// </summary>
		public void Insert( int index, object value )
		{
			// The inner list index is clamped to Count, so Insert(10, x) on three rows appends at
			// 3; the source insert and the ItemAdded event use the index as given.
			MappedObject binding = GetMappedObject( value );
			_list.Insert( Math.Min( index, this.Count ), binding );
			binding.Attach();
			if( _mappedCollection != null )
			{
				if( !((IList) _mappedCollection).Contains( binding.RealInstance ) )
					((IList) _mappedCollection).Insert( index, binding.RealInstance );
			}
			OnListChanged( new ListChangedEventArgs( ListChangedType.ItemAdded, index ) );
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Removes the specified object from the mapper.
		/// </summary>
		public void Remove( object value )
		{
			// Null and objects that are not in the mapper are ignored.
			if( value == null )
				return;
			int index = IndexOf( value );
			if( index > -1 )
				RemoveAt( index );
		}

		/// <summary>
		/// Removes at the object from the mapped collection at the specified index.
		/// </summary>
		public void RemoveAt( int index )
		{
			// BeforeRemove may cancel the removal before anything changes; a non-cancelled row is
			// detached so its change events stop reaching the mapper.
			MappedObject mapper = _list[index] as MappedObject;
			if( mapper != null )
			{
				{
					if( BeforeRemove != null )
					{
						CollectionMapperEventArgs e = new CollectionMapperEventArgs( mapper, mapper.RealInstance, mapper.RealInstance, null, null );
						OnBeforeRemove( e );
						if( e.Cancel )
							return;
					}
				}
				mapper.Detach();
			}
			_list.RemoveAt( index );
			if( _mappedCollection != null )
			{
				// The source entry is found by its real object rather than by the row index.
				int innerIndex = ((IList) _mappedCollection).IndexOf( mapper.RealInstance );
				if( innerIndex > -1 )
					((IList) _mappedCollection).RemoveAt( innerIndex );
			}
			if( AfterRemove != null )
			{
				CollectionMapperEventArgs e = new CollectionMapperEventArgs( mapper, mapper.RealInstance, mapper.RealInstance, null, null );
				OnAfterRemove( e );
			}
			OnListChanged( new ListChangedEventArgs( ListChangedType.ItemDeleted, index ) );
		}

		#endregion

		#region ICollection

		/// <summary>
		/// Copies the mapped collection into the specified object array.
		/// </summary>
		public void CopyTo( Array array, int index )
		{
			// Writes real objects, not row wrappers, starting at index.
			foreach( MappedObject mo in _list )
			{
				IDataChangeWrapper wrapper = mo.Mapped as IDataChangeWrapper;
				if( wrapper != null )
					array.SetValue( wrapper.RealObject, index++ );
				else
					array.SetValue( mo.Mapped, index++ );
			}
		}

		bool ICollection.IsSynchronized
		{
			get { return _list.IsSynchronized; }
		}

		object ICollection.SyncRoot
		{
			get { return _list.SyncRoot; }
		}

		#endregion

		#region IEnumerable

		IEnumerator IEnumerable.GetEnumerator()
		{
			// Enumeration yields the MappedObject rows.
			return _list.GetEnumerator();
		}

		#endregion

		#region ITypedList

		PropertyDescriptorCollection ITypedList.GetItemProperties( PropertyDescriptor[] listAccessors )
		{
			// Built once and cached until a Reset clears _cachedProperties; listAccessors is
			// ignored, so child lists get the same columns.
			if( _cachedProperties == null )
			{
				PropertyDescriptor[] descriptors = new PropertyDescriptor[_properties.Count];
				int index = 0;
				foreach( MappedProperty mp in _properties )
				{
					// An unresolved path, including an empty SourceProperty, yields a virtual
					// column named after the mapped property.
					PropertyDescriptor[] original = mp.GetProperty( _collectionType, mp.SourceProperty );
					MemberDescriptor originalPD;
					if( original != null )
						originalPD = original[original.Length - 1];
					else
						originalPD = new VirtualMemberDescriptor( mp.Name );
					descriptors[index++] = new MappedPropertyDescriptor( originalPD, original, mp, this );
				}
				_cachedProperties = new PropertyDescriptorCollection( descriptors );
			}
			return _cachedProperties;
		}

		PropertyDescriptorCollection _cachedProperties;

		string ITypedList.GetListName( PropertyDescriptor[] listAccessors )
		{
			// Returns the stored name only, without the site-name fallback of the Name property.
			return _name;
		}

		#endregion

		#region IListSource

		bool IListSource.ContainsListCollection
		{
			get { return false; }
		}

		IList IListSource.GetList()
		{
			// The mapper is its own list, with no nested lists.
			return this;
		}

		#endregion

		#region ISupportInitialize

		void ISupportInitialize.BeginInit()
		{
			// Designer initialization runs as one update, so property assignments produce a single
			// Reset at EndInit.
			BeginUpdate();
		}

		void ISupportInitialize.EndInit()
		{
			EndUpdate();
		}

		#endregion

		/// <summary>
		/// Raises the Disposed event.
		/// </summary>
		protected virtual void OnDisposed( EventArgs e )
		{
			if( Disposed != null )
				Disposed( this, e );
		}

		public event ListChangedEventHandler ListChanged;

		protected virtual void OnListChanged( ListChangedEventArgs e )
		{
			// Notifications raised during an update are dropped, and the EndUpdate Reset stands in
			// for them; a Reset also clears the cached descriptors so the columns are rebuilt.
			if( _update > 0 )
				return;
			if( e.ListChangedType == ListChangedType.Reset )
				_cachedProperties = null;
			if( ListChanged != null )
				ListChanged( this, e );
		}

		/// <summary>
		/// Called when a property is being edited - gives a change to cancel the edit.
		/// </summary>
		public event CollectionMapperEventHandler BeforeEdit;

		protected virtual void OnBeforeEdit( CollectionMapperEventArgs e )
		{
			if( BeforeEdit != null )
				BeforeEdit( this, e );
		}

		/// <summary>
		/// Called after a property has finished being edited maintaining the current object.
		/// </summary>
		public event CollectionMapperEventHandler AfterEdit;

		protected virtual void OnAfterEdit( CollectionMapperEventArgs e )
		{
			if( AfterEdit != null )
				AfterEdit( this, e );
		}

		/// <summary>
		/// Occurs when a read-request operation is made for a virtual property.
		/// </summary>
		public event CollectionMapperEventHandler GetValue;

		protected virtual void OnGetValue( CollectionMapperEventArgs e )
		{
			if( GetValue != null )
				GetValue( this, e );
		}

		/// <summary>
		/// Occurs when a write operation is being requested for a virtual property.
		/// </summary>
		public event CollectionMapperEventHandler SetValue;

		protected virtual void OnSetValue( CollectionMapperEventArgs e )
		{
			if( SetValue != null )
				SetValue( this, e );
		}

		/// <summary>
		/// Occurs when the mapper wants to reset the value of a virtual property.
		/// </summary>
		public event CollectionMapperEventHandler ResetValue;

		protected virtual void OnResetValue( CollectionMapperEventArgs e )
		{
			if( ResetValue != null )
				ResetValue( this, e );
		}

		/// <summary>
		/// Called on all mapped CollectionMappers prior to the delegate
		/// being called to create a new object generically - if the generic
		/// method should be used then all the CollectionMappers attached to the
		/// object being edited should leave the Instance propertye unchanged.
		/// Any mapper that changes the instance causes the other mappers to
		/// use the instance changed in the event args.
		/// </summary>
		public event CollectionMapperEventHandler BeforeAddNew;

		protected virtual void OnBeforeAddNew( CollectionMapperEventArgs e )
		{
			if( BeforeAddNew != null )
				BeforeAddNew( this, e );
		}

		/// <summary>
		/// Called after an object has been added to the collection.
		/// </summary>
		public event CollectionMapperEventHandler AfterAddNew;

		protected virtual void OnAfterAddNew( CollectionMapperEventArgs e )
		{
			if( AfterAddNew != null )
				AfterAddNew( this, e );
		}

		/// <summary>
		/// Called before an object is removed from the source collection.
		/// </summary>
		public event CollectionMapperEventHandler BeforeRemove;

		protected virtual void OnBeforeRemove( CollectionMapperEventArgs e )
		{
			// Suppressed during updates, so removals inside MapCollection or any BeginUpdate block
			// cannot be cancelled by handlers.
			if( _update > 0 )
				return;
			if( BeforeRemove != null )
				BeforeRemove( this, e );
		}

		/// <summary>
		/// Called after an object is removed from the source collection.
		/// </summary>
		public event CollectionMapperEventHandler AfterRemove;

		protected virtual void OnAfterRemove( CollectionMapperEventArgs e )
		{
			// Suppressed during updates in the same way as BeforeRemove.
			if( _update > 0 )
				return;
			if( AfterRemove != null )
				AfterRemove( this, e );
		}

		/// <summary>
		/// Called when an edit is cancelled on the object.
		/// </summary>
		public event CollectionMapperEventHandler CancelEdit;

		protected virtual void OnCancelEdit( CollectionMapperEventArgs e )
		{
			if( CancelEdit != null )
				CancelEdit( this, e );
		}

		/// <summary>
		/// Called when an edit session ends to validate the object - if an exception
		/// or validation error occurs cancel should be set to true.
		/// </summary>
		public event CollectionMapperEventHandler Validate;

		protected virtual void OnValidate( CollectionMapperEventArgs e )
		{
			if( Validate != null )
				Validate( this, e );
		}
	}
}
