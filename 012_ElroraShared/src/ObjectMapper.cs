/*
 * Keeps Windows Forms controls and the properties of a source object in step in both directions,
 * as a designer extender component. Each control maps to an array of MapInfo entries held in a
 * hashtable. Assigning ObjectInstance detaches every entry, re-attaches each one to its control's
 * events and to the instance's Changed event, and then pushes source values into the controls.
 * User edits come back through Validating, check-state, selection-change and Enter-key handlers
 * into SetSourceValue, which parses the control value, raises Parse, DataValidation and SetValue,
 * writes the source and re-formats the control. Source paths may contain dotted names and
 * bracketed keys or indexes, resolved by reflection on each access, and checkpoints snapshot
 * source values so they can be written back later.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Diagnostics;

namespace Elrora.Shared
{
    /// <summary>
    /// Offers an ObjectMapping property on every control, because CanExtend accepts any Control. It
    /// also owns the validation-suspension counter that all of its MapInfo entries consult.
    /// </summary>
    [ToolboxItemFilter("System.Web", ToolboxItemFilterType.Allow)]
    [ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]
    [ToolboxBitmap(typeof(ObjectMapper))]
    [Description("Provides live object mapping of controls and object properties.")]
    [ProvideProperty("ObjectMapping", typeof(Control))]
    public class ObjectMapper : Component, IExtenderProvider
    {
        /// <summary>
        /// Raised for conversion, reflection and write failures, with any TargetInvocationException
        /// unwrapped to its inner exception. It is also raised after a successful write and after
        /// Escape, using an argument overload that carries no exception, so handlers should inspect
        /// the arguments rather than assume an error.
        /// </summary>
        public event DataHandler DataError;
        /// <summary>
        /// Each On* method invokes its event only when a handler is attached; a subclass can
        /// override one to act before or instead of the handlers.
        /// </summary>
        protected virtual void OnDataError(DataEventArgs e)
        { if (DataError != null) DataError(this, e); }

        /// <summary>
        /// Raised before a changed control value is written to the source; setting Cancel skips the
        /// write and forwards the same arguments to DataError.
        /// </summary>
        public event DataHandler DataValidation;
        protected virtual void OnDataValidation(DataEventArgs e)
        { if (DataValidation != null) DataValidation(this, e); }

        /// <summary>
        /// Raised when a source value is about to be shown; a handler may replace Value, and the
        /// result is then converted to the control property's type if it does not fit.
        /// </summary>
        public event DataHandler Format;
        protected virtual void OnFormat(DataEventArgs e)
        { if (Format != null) Format(this, e); }

        /// <summary>
        /// Raised with the control value after trimming and empty-to-null substitution; setting
        /// Cancel makes the read count as failed, so no write happens.
        /// </summary>
        public event DataHandler Parse;
        protected virtual void OnParse(DataEventArgs e)
        { if (Parse != null) Parse(this, e); }

        /// <summary>
        /// Raised after every read of the source value; whatever Value a handler leaves is what the
        /// mapper compares, displays and snapshots.
        /// </summary>
        public event DataHandler GetValue;
        protected virtual void OnGetValue(DataEventArgs e)
        { if (GetValue != null) GetValue(this, e); }

        /// <summary>
        /// Raised just before a validated value is written; setting Handled suppresses the
        /// reflection write so the handler can store the value itself.
        /// </summary>
        public event DataHandler SetValue;
        protected virtual void OnSetValue(DataEventArgs e)
        { if (SetValue != null) SetValue(this, e); }

        /// <summary>
        /// One binding between a control property and a source path. It caches reflection lookups,
        /// keeps the delegate instances it subscribes so Detach can remove exactly those, records
        /// the source value at focus entry, and counts consecutive failed writes.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public sealed class MapInfo
        {
            /// <summary>
            /// Sentinel returned by ControlProperty when no name is set; ControlPropertyInfo treats
            /// it, like null, as a request for the control type's default binding or default
            /// property.
            /// </summary>
            private const string DEFAULT_PROPERTY = "(Default Property)";
            private string _controlProperty;
            private PropertyInfo _controlPropertyInfo;
            private Control _control;
            /// <summary>
            /// Internal so SetObjectMapping can re-point an entry at its owning mapper and the
            /// property-name converter can reach ObjectSource.
            /// </summary>
            internal ObjectMapper _mapper;
            /// <summary>
            /// True when the source path contains '.' or '['. Such a path is walked by
            /// ResolveProperty on every access, instead of being looked up once on the ObjectSource
            /// type.
            /// </summary>
            private bool _needsResolution;
            private string _sourceProperty;
            private PropertyInfo _sourcePropertyInfo;
            private Type _sourcePropertyType;
            private string _key;
            /// <summary>
            /// Source value captured on Enter. It is passed as the prior value to DataValidation
            /// and DataError and replaced by each value successfully written.
            /// </summary>
            private object _originalValue;
            /// <summary>
            /// Each handler delegate is created once and stored so that repeated Attach/Detach
            /// cycles add and remove the same instance.
            /// </summary>
            private DataChangeEventHandler _childChangedHandler;
            private CancelEventHandler _validatingHandler;
            private EventHandler _enterHandler;
            private KeyEventHandler _keyDownHandler;
            private EventHandler _visibleChangedHandler;
            private EventHandler _checkChangedHandler;
            private EventHandler _selectedIndexChangedHandler;
            private EventHandler _leaveHandler;
            private DataChangeEventHandler _changedHandler;
            /// <summary>
            /// Object reached at the end of a resolved path, watched for its own change
            /// notifications; set together with _childProperty by WatchChild.
            /// </summary>
            private IDataChange _child;
            private PropertyInfo _childProperty;
            private bool _emptyIsNull = true;
            private bool _trimStrings = true;
            /// <summary>
            /// Set when focus leaves the control or a commit action occurs, and cleared on Enter.
            /// Outside Auto mode, ShouldValidate allows writes only while it is true.
            /// </summary>
            private bool _left;
            /// <summary>
            /// Stops Attach from subscribing twice and stops Detach from unsubscribing handlers
            /// that were never added.
            /// </summary>
            private bool _attached;
            /// <summary>
            /// Path delimiters: '.' separates segments and '[' opens a quoted key or a numeric
            /// index.
            /// </summary>
            static readonly char[] _propertyDeliminator = new char[] { '.', '[' };
            /// <summary>
            /// Consecutive failed writes. The change handlers return without writing while it is
            /// above 3, reset it to 0 once it is above 6, and reset it to 0 after a successful
            /// write made while validation is not suspended.
            /// </summary>
            private int failCount;

            /// <summary>
            /// Leaves the control and mapper null until SetObjectMapping assigns them; most members
            /// dereference _mapper, so an entry built this way must be assigned before use.
            /// </summary>
            public MapInfo() { }
            public MapInfo(Control ctl, ObjectMapper mapper) { _control = ctl; _mapper = mapper; }

            /// <summary>
            ///		Gets or sets the name of the control's property to map to <see cref="SourceProperty"/>.
            /// </summary>
            [Category("Appearance")]
            [NotifyParentProperty(true)]
            [TypeConverter(typeof(ControlPropertyNameTypeConverter))]
            [Description("The name of the property on the control to bind to.")]
            public string ControlProperty
            {
                // Strips the " (Default)" marker that the control-property converter appends to
                // the default property. For example, "Text (Default)" is 14 characters, and
                // removing the last 10 leaves "Text". Clearing the cached PropertyInfo makes the
                // next ControlPropertyInfo access look up the new name.
                set
                {
                    if (value != null && value.EndsWith(" (Default)"))
                        value = value.Substring(0, value.Length - 10);

                    _controlProperty = value;
                    _controlPropertyInfo = null;
                }
                // Returning the sentinel instead of null gives the property grid a visible entry
                // when no name has been chosen.
                get
                {
                    if (_controlProperty == null)
                        return DEFAULT_PROPERTY;

                    return _controlProperty;
                }
            }
            /// <summary>
            /// Reset and ShouldSerialize methods follow the designer's name-matching pattern.
            /// Nothing is serialized while the default is in effect, and that includes an
            /// explicitly stored sentinel.
            /// </summary>
            private void ResetControlProperty()
            { _controlProperty = null; }
            private bool ShouldSerializeControlProperty()
            { return _controlProperty != null && _controlProperty != DEFAULT_PROPERTY; }

            /// <summary>
            ///		Gets the <see cref="PropertyInfo"/> for the control's <see cref="ControlProperty"/>.
            /// </summary>
            [Browsable(false)]
            public PropertyInfo ControlPropertyInfo
            {
                // Resolved lazily and cached. An explicit name is matched case-insensitively among
                // public and non-public instance properties. Otherwise
                // DefaultBindingPropertyAttribute is tried, then DefaultPropertyAttribute, and if
                // neither exists NotSupportedException is thrown. A name that matches nothing
                // caches and returns null; with no control, null is returned and nothing is
                // cached.
                get
                {
                    if (_controlPropertyInfo == null && _control != null)
                    {
                        if (_controlProperty == null || _controlProperty == DEFAULT_PROPERTY)
                        {
                            DefaultBindingPropertyAttribute binding = Attribute.GetCustomAttribute(_control.GetType(), typeof(DefaultBindingPropertyAttribute)) as DefaultBindingPropertyAttribute;
                            if (binding != null)
                                _controlPropertyInfo = GetProperty(_control.GetType(), binding.Name);
                            else
                            {
                                DefaultPropertyAttribute defaultProperty = Attribute.GetCustomAttribute(_control.GetType(), typeof(DefaultPropertyAttribute)) as DefaultPropertyAttribute;
                                if (defaultProperty != null)
                                    _controlPropertyInfo = GetProperty(_control.GetType(), defaultProperty.Name);
                                else
                                    throw new NotSupportedException("No default property.");
                            }
                        }
                        else
                            _controlPropertyInfo = GetProperty(_control.GetType(), _controlProperty);
                    }

                    return _controlPropertyInfo;
                }
            }

            /// <summary>
            ///		Gets or sets the control to bind data to.
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public Control Control 
            {
                get { return _control; }
                // Each assignment of a non-null control subscribes an anonymous Disposed handler
                // that calls Detach, so a disposed control stops reacting to the source.
                set 
                {
                    _control = value;
                    if (value != null)
                        value.Disposed += delegate { Detach(); };
                }
            }

            /// <summary>
            ///		The name of the object's property to bind to.
            /// </summary>
            [Category("Behavior")]
            [NotifyParentProperty(true)]
            [Description("The name of the property on the source object to map.")]
            [TypeConverter(typeof(ObjectPropertyNameTypeConverter))]
            public string SourceProperty
            {
                get { return _sourceProperty; }
                set
                {
                    // Only the delimiter check is made here. For example, "Address.City" or
                    // "Items[2]" set the resolution flag, while "Name" does not.
                    _sourceProperty = value;
                    _needsResolution = value != null && value.IndexOfAny(_propertyDeliminator) > -1;
                }
            }
            private void ResetSourceProperty()
            { _sourceProperty = null; }

            /// <summary>
            ///		Gets the <see cref="PropertyInfo"/> of the <see cref="SourceProperty"/>.
            /// </summary>
            [Browsable(false)]
            public PropertyInfo SourcePropertyInfo
            {
                // Looks up only simple names, and only on the ObjectSource type, caching the
                // result. For paths it returns null, so callers go through GetResolvedProperty
                // instead. It requires _mapper to be set.
                get
                {
                    if (_sourcePropertyInfo == null && _sourceProperty != null && !_needsResolution && _mapper.ObjectSource != null)
                        _sourcePropertyInfo = GetProperty(_mapper.ObjectSource, _sourceProperty);

                    return _sourcePropertyInfo;
                }
            }
            [Browsable(false)]
            public Type SourcePropertyType
            {
                // Cached after the first call. For a dictionary-typed property the value type is
                // taken from its public Item indexer; for example, Dictionary<string,int> yields
                // int. For any other property it is the property's own type.
                get
                { 
                    if (_sourcePropertyType == null)
                    {
                        if (typeof(IDictionary).IsAssignableFrom(SourcePropertyInfo.PropertyType))
                        {
                            PropertyInfo itemProperty = SourcePropertyInfo.PropertyType.GetProperty("Item", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
                            if (itemProperty != null)
                                _sourcePropertyType = itemProperty.PropertyType;
                            else
                                throw new ElroraException("Cannot determine dictionary value type.");
                        }
                        else
                            _sourcePropertyType = SourcePropertyInfo.PropertyType;
                    }

                    return _sourcePropertyType;
                }
            }

            /// <summary>
            /// When set, the source value is read and written through an indexer with this key as
            /// its single argument. A non-null key also forces GetResolvedProperty to walk the
            /// path, even for a simple name.
            /// </summary>
            public string Key
            {
                get { return _key; }
                set { _key = value; }
            }
            /// <summary>
            /// Only a non-empty key is serialized by the designer.
            /// </summary>
            private bool ShouldSerializeKey()
            { return _key != null && _key.Length > 0; }
            private void ResetKey()
            { _key = null;  }

            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public object OriginalValue
            {
                get { return _originalValue; }
                set { _originalValue = value; }
            }
            /// <summary>
            ///		Gets or sets if an empty string returned by the control should be treated
            ///		as a null value for the bound property.
            /// </summary>
            [Category("Behavior")]
            [NotifyParentProperty(true)]
            [DefaultValue(true)]
            [Description("Indicates if an empty value returned by the control should be considered a null value for the source property..")]
            public bool EmptyIsNull
            {
                get { return _emptyIsNull; }
                set { _emptyIsNull = value; }
            }

            /// <summary>
            ///		Gets or sets if strings should be trimmed before assigning.
            /// </summary>
            [Category("Appearance")]
            [NotifyParentProperty(true)]
            [DefaultValue(true)]
            [Description("Indicates if strings should be trimmed before assigning to the source object.")]
            public bool TrimStrings
            {
                get { return _trimStrings; }
                set { _trimStrings = value; }
            }


            /// <summary>
            /// Decides whether a control-to-source write happens. No write happens while validation
            /// is suspended, or when the control is missing, hidden or disabled. In Auto mode the
            /// write always proceeds; in any other mode it proceeds only after Leave or a commit
            /// action has set _left.
            /// </summary>
            private bool ShouldValidate()
            {
                if (_mapper.ValidationSuspended)
                    return false;
                if (_control == null || !_control.Visible || !_control.Enabled)
                    return false;
                if (_mapper.ValidateMode == ValidateMode.Auto)
                    return true;
                
                return _left;
            }

            /// <summary>
            /// Searches public and non-public instance properties, case-insensitively under the
            /// invariant culture, and returns the first match in GetProperties order or null.
            /// </summary>
            private PropertyInfo GetProperty(Type type, string name)
            {
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (String.Compare(p.Name, name, true, CultureInfo.InvariantCulture) == 0)
                        return p;
                }

                return null;
            }

            /// <summary>
            /// Returns the property to read or write and sets root to the object that owns it. For
            /// simple unkeyed names, root is the instance's RealObject and the cached
            /// SourcePropertyInfo is returned. Otherwise the path is walked again on each call.
            /// With resolveItemProperty true, a trailing key or index yields the indexer itself.
            /// </summary>
            public PropertyInfo GetResolvedProperty(out object root, bool resolveItemProperty)
            {
                root = _mapper.ObjectInstance.RealObject;
                if (_needsResolution || Key != null)
                    return ResolveProperty(ref root, _sourceProperty, resolveItemProperty);
                return SourcePropertyInfo;
            }

            /// <summary>
            /// Walks the path one segment at a time. For "Orders[2].Total", the first step reads
            /// root.Orders, finds the int indexer because more segments follow, and steps into
            /// element 2. The next step finds Total, stops because it is the last plain segment,
            /// and returns Total with root set to element 2.
            /// </summary>
            private PropertyInfo ResolveProperty(ref object root, string path, bool resolveItemProperty)
            {
                int index = 0;
                PropertyInfo prop = null;
                string name, key;
                int itemIndex;
                object obj = root;


                name = FindNextProperty(path, ref index, out key, out itemIndex);
                while (name != null)
                {
                    // A null intermediate value, such as an unset Orders collection, aborts the
                    // walk with an exception rather than a null result.
                    if (obj == null)
                        throw new ElroraException("Property or object does not exist.");
                    prop = obj.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
                    // The last plain segment's property is returned without being read, so root
                    // stays the object that owns it.
                    if (prop == null || key == null && itemIndex == -1 && index >= path.Length)
                        break;
                    try
                    {
                        // A getter that throws ends resolution with a null result instead of
                        // propagating the exception.
                        obj = prop.GetValue(obj, null);
                    }
                    catch
                    {
                        return null;
                    }

                    if (key != null)
                    {
                        // An empty quoted key such as [""] resolves to nothing.
                        if (key.Length == 0)
                            return null;

                        // With resolveItemProperty false and the key as the last segment, prop
                        // stays the collection property while obj already holds the collection;
                        // WatchChild relies on this to watch the collection.
                        if (resolveItemProperty || index < path.Length)
                            prop = GetItemProperty(obj, key);

                        if (index >= path.Length)
                            break;

                        // Steps into the keyed element so the following segment is looked up on
                        // it.
                        obj = prop.GetValue(obj, new object[] { key });
                    }
                    else if (itemIndex != -1)
                    {
                        if (resolveItemProperty || index < path.Length)
                            prop = GetItemProperty(obj, itemIndex);

                        if (index >= path.Length)
                            break;

                        obj = prop.GetValue(obj, new object[]{itemIndex});
                    }
                    else if (index >= path.Length)
                        break;
                    
                    name = FindNextProperty(path, ref index, out key, out itemIndex);
                }

                root = obj;
                if (prop == null)
                    throw new ElroraException("Property or object does not exist.");

                // A path that ends in a plain property combined with the mapping's own Key
                // switches to an indexer chosen by Key's type. For path "Settings" with Key
                // "Color", root becomes the Settings value and prop becomes its string indexer, so
                // the read is Settings["Color"]. A reached object that is itself a collection is
                // indexed directly.
                if (key == null && itemIndex == -1 && Key != null)
                {
                    if (resolveItemProperty)
                    {
                        if (!(obj is ICollection) && !(obj is IDictionary) && !(obj is IList))
                            root = prop.GetValue(obj, null);

                        prop = GetItemProperty(root, Key);
                    }
                }

                return prop;
            }

            /// <summary>
            /// Prefers, in order: a public Item indexer taking exactly the key's runtime type, then
            /// a public Item taking object, then the same two checks among non-public properties
            /// named ".Item". Because the runtime type is used, a boxed int matches Item(int) but
            /// not Item(long). The method throws when nothing fits.
            /// </summary>
            private PropertyInfo GetItemProperty(object obj, object keyOrIndex)
            {
                PropertyInfo[] props = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                Type keyType = keyOrIndex.GetType();
                foreach (PropertyInfo prop in props)
                {
                    if (prop.Name == "Item" && IsCorrectItem(prop, keyType))
                        return prop;
                }

                foreach (PropertyInfo prop in props)
                {
                    if (prop.Name == "Item" && IsCorrectItem(prop, typeof(object)))
                        return prop;
                }

                props = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (PropertyInfo prop in props)
                {
                    if (prop.Name == ".Item" && IsCorrectItem(prop, keyType))
                        return prop;
                }

                foreach (PropertyInfo prop in props)
                {
                    if (prop.Name == ".Item" && IsCorrectItem(prop, typeof(object)))
                        return prop;
                }

                throw new ElroraException(String.Format("Cannot determine the correct the Item property for the {0} type.", obj.GetType()));
            }

            /// <summary>
            /// Accepts only indexers with exactly one parameter of exactly the given type; base
            /// types and derived types do not match.
            /// </summary>
            private bool IsCorrectItem(PropertyInfo property, Type indexType)
            {
                ParameterInfo[] parms = property.GetIndexParameters();
                if (parms == null || parms.Length != 1)
                    return false;

                return parms[0].ParameterType == indexType;
            }

            /// <summary>
            /// Reads one segment starting at ix, returns its name and advances ix past it. For
            /// "Items[3].Name" from 0, it returns "Items" with index 3 and moves ix to 9, after
            /// "]." ; the next call returns "Name" and sets ix to the length, 13.
            /// </summary>
            private string FindNextProperty(string path, ref int ix, out string key, out int index)
            {
                key = null;
                index = -1;
                string prop;

                int end = path.IndexOfAny(_propertyDeliminator, ix);
                // With no delimiter left, the rest of the path is the final name, and ix moves to
                // the end to signal completion.
                if (end == -1)
                {
                    prop = path.Substring(ix);
                    ix = path.Length;
                    return prop;
                }

                if (path[end] == '[')
                {
                    int endbrace = path.IndexOf(']', end);
                    // An unclosed bracket returns null, which ends the walk in ResolveProperty.
                    if (endbrace == -1)
                        return null;

                    prop = path.Substring(ix, end - ix);

                    // The opening quote is searched for only between '[' and ']'. Without a quote
                    // the contents are parsed as an integer; Int32.TryParse sets index to 0 when
                    // that fails, so "[x]" reads as index 0.
                    int keystart = path.IndexOf('"', end, endbrace - end);
                    if (keystart == -1)
                        Int32.TryParse(path.Substring(end + 1, endbrace - end - 1).Trim(), out index);
                    else 
                    {
                        int keyend = path.IndexOf('"', keystart + 1);
                        if (keyend == -1)
                            return null;
                        // The key is the text between the two quotes. For example, Map["k"] gives
                        // "k".
                        key = path.Substring(keystart + 1, keyend - keystart - 1);
                    }

                    // Skips the closing bracket and one following '.', so the next call starts at
                    // a name.
                    ix = endbrace + 1;
                    if (ix < path.Length && path[ix] == '.')
                        ++ix;
                    return prop;
                }
                else
                {
                    prop = path.Substring(ix, end - ix);
                    ix = end + 1;
                    return prop;
                }
            }

            /// <summary>
            /// Looks for a converter in three places, in order. First is a TypeConverterAttribute
            /// on the property, instantiated by type name on each call. Next is the converter for
            /// the property's type, tested with CanConvertFrom(targetType) when from is true or
            /// CanConvertTo otherwise. Last is the converter for targetType, tested in the reverse
            /// direction against the property type. It returns null when none qualifies.
            /// </summary>
            private TypeConverter GetConverter(PropertyInfo property, Type targetType, bool from)
            {
                // see if the property has a TypeConveter
				TypeConverter tc = null;
				TypeConverterAttribute attr = Attribute.GetCustomAttribute(property, typeof(TypeConverterAttribute)) as TypeConverterAttribute;
                if (attr != null && attr.ConverterTypeName != null && attr.ConverterTypeName.Length > 0)
                {
					tc = Activator.CreateInstance(TypeHelper.FindType(attr.ConverterTypeName, true)) as TypeConverter;
                    if (from && tc.CanConvertFrom(targetType))
                        return tc;
                    if (!from && tc.CanConvertTo(targetType))
                        return tc;
                }

                // see if the property has a TypeConverter
				tc = TypeDescriptor.GetConverter(property.PropertyType);
                if (tc != null)
                {
                    if (from && tc.CanConvertFrom(targetType))
                        return tc;
                    if (!from && tc.CanConvertTo(targetType))
                        return tc;
                }

                // see if the target type has a TypeConverter
				tc = TypeDescriptor.GetConverter(targetType);
                if (tc != null)
                {
                    if (!from && tc.CanConvertFrom(property.PropertyType))
                        return tc;
                    if (from && tc.CanConvertTo(property.PropertyType))
                        return tc;
                }

                return null;
            }

            /// <summary>
            /// Chooses triggers by control kind. Check boxes, the tri-state type and radio buttons
            /// write whenever their check state changes. Every other control writes on Validating
            /// and records Leave, and combo boxes or ISupportControlChangeNotification controls
            /// also write on selection or control change. Every kind gets Enter, KeyDown and
            /// VisibleChanged handlers. ObjectInstance must be non-null.
            /// </summary>
            public void Attach()
            {
                if (_attached)
                    return;

                if (_control is CheckBox)
                {
                    if (_checkChangedHandler == null)
                        _checkChangedHandler = new EventHandler(_control_CheckStateChanged);
                    ((CheckBox)_control).CheckStateChanged += _checkChangedHandler;
                }
                else if (_control is InheritedTriStateCheckBox)
                {
                    if (_checkChangedHandler == null)
                        _checkChangedHandler = new EventHandler(_control_CheckStateChanged);
                    ((InheritedTriStateCheckBox)_control).CheckStateChanged += _checkChangedHandler;
                }
                else if (_control is RadioButton)
                {
                    if (_checkChangedHandler == null)
                        _checkChangedHandler = new EventHandler(_control_CheckStateChanged);
                    ((RadioButton)_control).CheckedChanged += _checkChangedHandler;
                }
                else
                {
                    if (_validatingHandler == null)
                        _validatingHandler = new CancelEventHandler(_control_Validating);
                    _control.Validating += _validatingHandler;
                    if (_leaveHandler == null)
                        _leaveHandler = new EventHandler(_control_Leave);
                    _control.Leave += _leaveHandler;

                    if (_control is ComboBox)
                    {
                        EnsureSelectedIndexChangedChandler();
                        ((ComboBox)_control).SelectedIndexChanged += _selectedIndexChangedHandler;
                    }
                    else if (_control is ISupportControlChangeNotification)
                    {
                        EnsureSelectedIndexChangedChandler();
                        ((ISupportControlChangeNotification)_control).ControlChanged += _selectedIndexChangedHandler;
                    }
                }

                if (_enterHandler == null)
                    _enterHandler = new EventHandler(_control_Enter);
                if (_keyDownHandler == null)
                    _keyDownHandler = new KeyEventHandler(_control_KeyDown);
                if (_visibleChangedHandler == null)
                    _visibleChangedHandler = new EventHandler(_control_VisibleChanged);

                _control.Enter += _enterHandler;
                _control.KeyDown += _keyDownHandler;
                _control.VisibleChanged += _visibleChangedHandler;

                // Child watching is set up before the instance subscription, so a resolved path
                // already has its end object watched when source-side changes start arriving.
                WatchChild(true);
                if (_changedHandler == null)
                    _changedHandler = new DataChangeEventHandler(ObjectInstance_Changed);
                _mapper.ObjectInstance.Changed += _changedHandler;
                _attached = true;
            }

            private void EnsureSelectedIndexChangedChandler()
            {
                if (_selectedIndexChangedHandler == null)
                    _selectedIndexChangedHandler = new EventHandler(_control_ControlNotificationChanged);
            }

            /// <summary>
            /// Always drops any previous child subscription first. When attaching a path or keyed
            /// mapping, it resolves without the indexer so val is the final object, such as a
            /// collection. That object is watched directly if it implements IDataChange, otherwise
            /// through a WrapperType instance. Simple names rely on the instance's Changed event
            /// instead.
            /// </summary>
            private void WatchChild(bool attach)
            {
                if (_child != null)
                    _child.Changed -= _childChangedHandler;

                if (_needsResolution || Key != null)
                {
                    if (attach)
                    {
                        object val;
                        PropertyInfo info = GetResolvedProperty(out val, false);
                        IDataChange child = val as IDataChange;

                        // if the object itself does not implement IDataChange then use
                        // the custom wrapper type.
                        if (child == null && _mapper.WrapperType != null)
                            child = Activator.CreateInstance(_mapper.WrapperType, val) as IDataChange;

                        if (child != null)
                        {
                            if (_childChangedHandler == null)
                                _childChangedHandler = new DataChangeEventHandler(Child_Changed);
                            child.Changed += _childChangedHandler;
                            _child = child;
                            _childProperty = info;
                        }
                    }
                }
            }

            /// <summary>
            /// A keyed mapping refreshes only when the changed item is a DictionaryEntry whose
            /// string key matches, or is the key string itself, compared ignoring case. An unkeyed
            /// mapping refreshes on any child change.
            /// </summary>
            private void Child_Changed(object sender, DataChangeEventArgs e)
            {
                // if bound to a dictionary check the key before
                // changing the value.
                if (_key != null)
                {
                    if (e.CollectionItem is DictionaryEntry)
                    {
                        string key = ((DictionaryEntry)e.CollectionItem).Key as string;
                        if (String.Compare(key, _key, true) != 0)
                            return;
                    }
                    else if (String.Compare(_key, e.CollectionItem as string, true) != 0)
                        return;
                }
                SetControlValue(false);
            }

            /// <summary>
            /// Refreshing on becoming visible is needed because SetControlValue does nothing while
            /// the control is hidden.
            /// </summary>
            private void _control_VisibleChanged(object sender, EventArgs e)
            {
                if (_control.Visible)
                    Bind();
            }

            /// <summary>
            /// In Windows Forms, Leave fires before Validating, so this flag is already set when
            /// the Validating write is checked outside Auto mode.
            /// </summary>
            private void _control_Leave(object sender, EventArgs e)
            {
                _left = true;
            }

            /// <summary>
            /// Refreshes only when the change name equals SourceProperty exactly, case-sensitively,
            /// so a path mapping reacts here only to a name equal to the whole path string.
            /// Dictionary changes must also match the key, ignoring case; changes whose
            /// CollectionItem is not a DictionaryEntry pass through.
            /// </summary>
            private void ObjectInstance_Changed(object sender, DataChangeEventArgs e)
            {
                if (e.Name != _sourceProperty)
                    return;

                // if bound to a dictionary check the key before
                // changing the value.
                if (_key != null && e.CollectionItem is DictionaryEntry)
                {
                    string key = ((DictionaryEntry)e.CollectionItem).Key as string;
                    if (String.Compare(key, _key, true) != 0)
                        return;
                }

                SetControlValue(false);
            }

            /// <summary>
            /// Pushes the source value into the control. Validation is suspended for the whole call
            /// so the control's own change events, such as CheckStateChanged, do not write the
            /// value straight back. When compare is true the assignment is skipped if the control
            /// already holds an equal value; every call in this file passes false.
            /// </summary>
            private void SetControlValue(bool compare)
            {
                if (_control == null || !_control.Visible)
                    return;

                try
                {
                    // Paired with ResumeValidation in the finally block, which also runs on the
                    // early return after a Format failure.
                    _mapper.SuspendValidation();

                    if (_control is ISupportInitialize)
                        ((ISupportInitialize)_control).BeginInit();

                    object value = GetSourceValue();
                    bool ok;
                    object controlValue = compare ? GetControlValue(out ok) : null;
                    object root;
                    PropertyInfo property = GetResolvedProperty(out root, true);
                    if (!compare || !IsEqual(value, controlValue))
                    {
                        // Reading ControlPropertyInfo here also fills the _controlPropertyInfo
                        // field that the type check below reads directly.
                        DataEventArgs de = new DataEventArgs(this, root, value, ControlPropertyInfo.PropertyType);
                        try
                        {
                            _mapper.OnFormat(de);
                        }
                        catch(Exception ex)
                        {
							if (ex is TargetInvocationException)
								ex = ex.InnerException;

                            _mapper.OnDataError(new DataEventArgs(this, root, value, controlValue, ex));
                            return;
                        }
                        if (de.Value != null)
                        {
                            Type type = de.Value.GetType();
                            // A formatted value that does not fit is converted. The converter
                            // search runs first, then Convert.ChangeType for IConvertible values,
                            // then ToString for a string target, and otherwise FormatException is
                            // thrown. For example, an int 42 shown in a string Text property goes
                            // through the int type's converter, which produces "42".
                            if (!_controlPropertyInfo.PropertyType.IsAssignableFrom(type))
                            {
                                TypeConverter converter = GetConverter(property, de.TargetType, false);
                                if (converter != null)
                                    de.Value = converter.ConvertTo(de.Value, de.TargetType);
                                else
                                {
                                    IConvertible convert = de.Value as IConvertible;
                                    if (convert != null)
                                        de.Value = Convert.ChangeType(de.Value, de.TargetType);
                                    else if (de.TargetType == typeof(string))
                                        de.Value = (de.Value == null) ? null : de.Value.ToString();
                                    else
                                        throw new FormatException(SR.GetString("E_ObjectBindConvertFailed", type.Name, de.TargetType.Name, "Format"));
                                }
                            }
                        }

                        // A null Value is assigned unchanged, because the conversion above runs
                        // only for non-null values.
                        ControlPropertyInfo.SetValue(_control, de.Value, null);
                        TextBox tb = _control as TextBox;
                        if (tb != null)
                        {
                            // Collapses any selection after the new text is set, placing the caret
                            // at an offset equal to the previous selection length.
                            tb.SelectionStart = tb.SelectionLength;
                            tb.SelectionLength = 0;
                        }
                    }                 
                }
                catch(Exception ex)
                {
				    // Any failure, including a missing property or a conversion error, is reported
				    // through DataError with only the exception filled in.
				    if (ex is TargetInvocationException)
					    ex = ex.InnerException;
                    DataEventArgs ev = new DataEventArgs(this, null, null, null, ex);
                    _mapper.OnDataError(ev);
                }
                finally
                {
                    if (_control is ISupportInitialize)
                        ((ISupportInitialize)_control).EndInit();

                    _mapper.ResumeValidation();
				}
            }

            /// <summary>
            /// Reads through the resolved property, passing Key as the single indexer argument when
            /// one is set. The GetValue event may then substitute the value it returns.
            /// </summary>
            private object GetSourceValue()
            {
                object root;
                PropertyInfo property = GetResolvedProperty(out root, true);
                object value = property.GetValue(root, Key == null ? null : new object[] { Key });

                DataEventArgs ev = new DataEventArgs(this, root, null, value, property.PropertyType);
                _mapper.OnGetValue(ev);

                return ev.Value;
            }

            /// <summary>
            /// The designer saves a mapping whenever the control property, source property,
            /// EmptyIsNull or TrimStrings differs from its default.
            /// </summary>
            public bool ShouldSerializeMapInfo()
            { return ShouldSerializeControlProperty() || _sourceProperty != null || !_emptyIsNull || !_trimStrings; }
            public void ResetMapInfo()
            {
                ResetControlProperty();
                ResetSourceProperty();
                _emptyIsNull = true;
                _trimStrings = true;
                _key = null;
            }

            /// <summary>
            /// Reads the control value and converts it toward the resolved source property type;
            /// for dictionary indexers that is the indexer's value type. With both flags on, "  "
            /// becomes "" and then null. Parse may replace the value or cancel. A value that does
            /// not fit goes through the converter search, Enum.Parse, a converter associated with
            /// the control property, then Convert.ChangeType. Any failure is reported and yields
            /// null with ok false.
            /// </summary>
            private object GetControlValue(out bool ok)
            {
                ok = true;
                object value = ControlPropertyInfo.GetValue(_control, null);

                if (value is string)
                {
                    if (_trimStrings)
                        value = ((string)value).Trim();
                    if (_emptyIsNull && ((string)value).Length == 0)
                        value = null;
                }

                object root;
                PropertyInfo property = GetResolvedProperty(out root, true);
                DataEventArgs e = new DataEventArgs(this, root, value, property.PropertyType);

                try
                {
                    _mapper.OnParse(e);
                    // A cancelled parse still returns the handler's value, but ok false makes
                    // SetSourceValue report failure without writing.
                    if (e.Cancel)
                    {
                        ok = false;
                        return e.Value;
                    }

                    if (e.Value != null)
                    {
                        Type type = e.Value.GetType();
                        if (!e.TargetType.IsAssignableFrom(type))
                        {
                            TypeConverter tc = GetConverter(property, e.TargetType, false);
                            if (tc != null)
                                e.Value = tc.ConvertTo(e.Value, e.TargetType);
                            else if (e.TargetType.IsEnum)
                                e.Value = Enum.Parse(e.TargetType, e.Value == null ? "" : e.Value.ToString());
                            else
                            {
                                tc = GetConverter(ControlPropertyInfo, e.TargetType, true);
                                if (tc != null)
                                    e.Value = tc.ConvertFrom(e.Value);
                                else
                                {
                                    IConvertible convert = e.Value as IConvertible;
                                    if (convert != null)
                                    {
                                        try
                                        {
                                            e.Value = Convert.ChangeType(e.Value, e.TargetType);
                                        }
                                        catch (InvalidCastException ex)
                                        {
                                            // A failed ChangeType is rethrown as FormatException
                                            // with the cast error inside, so the catch below
                                            // reports it through DataError like any other parse
                                            // failure.
                                            throw new FormatException(SR.GetString("E_ObjectBindConvertFailed", type.Name, e.TargetType.Name, "Parse"), ex);
                                        }
                                    }
                                    else
                                        throw new FormatException(SR.GetString("E_ObjectBindConvertFailed", type.Name, e.TargetType.Name, "Parse"));
                                }
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
				    if (ex is TargetInvocationException)
					    ex = ex.InnerException;
                    _mapper.OnDataError(new DataEventArgs(this, root, value, e.Value, ex));
                    ok = false;
                    return null;
                }
                return e.Value;
            }

            /// <summary>
            /// Cancel keeps focus in the control while the write fails. On the fourth consecutive
            /// failure the counter becomes 4 and Cancel is released, so the user can leave. When
            /// the control does not hold focus, it is re-selected, and a TextBox has its text
            /// selected so the bad entry is easy to replace.
            /// </summary>
            private void _control_Validating(object sender, CancelEventArgs e)
            {
                if (failCount > 3)
                {
                    if (failCount > 6)
                        failCount = 0;
                    return;
                }

                e.Cancel = !SetSourceValue();
                if (e.Cancel)
                {
                    failCount++;
                    if (failCount > 3)
                        e.Cancel = false;

                    if (!Control.ContainsFocus)
                    {
                        Control.Select();
                        if (Control is TextBox)
                            ((TextBox)Control).SelectAll();
                    }
                }
                else if (!_mapper.ValidationSuspended)
                    failCount = 0;
            }

            /// <summary>
            /// Sets _left so the check-state change writes immediately outside Auto mode. On
            /// failure the control is rebound from the source under suspended validation, so its
            /// check state snaps back without triggering another write.
            /// </summary>
            private void _control_CheckStateChanged(object sender, EventArgs e)
            {
                if (failCount > 3)
                {
                    if (failCount > 6)
                        failCount = 0;
                    return;
                }

                _left = true;
                if (!SetSourceValue())
                {
                    failCount++;
                    _mapper.SuspendValidation();
                    Bind();
                    _mapper.ResumeValidation();
                }
                else if (!_mapper.ValidationSuspended)
                    failCount = 0;

                _left = false;
            }

            /// <summary>
            /// Same flow as the check-state handler, for combo box selection and
            /// ISupportControlChangeNotification changes.
            /// </summary>
            private void _control_ControlNotificationChanged(object sender, EventArgs e)
            {
                if (failCount > 3)
                {
                    if (failCount > 6)
                        failCount = 0;
                    return;
                }

                _left = true;
                if (!SetSourceValue())
                {
                    failCount++;
                    _mapper.SuspendValidation();
                    Bind();
                    _mapper.ResumeValidation();
                }
                else if (!_mapper.ValidationSuspended)
                    failCount = 0;

                _left = false;
            }

            /// <summary>
            /// Returns true, which callers treat as success and so leave Cancel off, when no write
            /// is due or when the control or its form is being disposed. This means closing a form
            /// is not blocked by invalid input.
            /// </summary>
            private bool SetSourceValue()
            {
                if (!ShouldValidate())
                    return true;

                if (_control.IsDisposed || _control.Disposing)
                    return true;
                Form form = _control.FindForm();
                if (form != null)
                {
                    if (form.Disposing || form.IsDisposed)
                        return true;
                }

                bool ok;
                object controlValue = GetControlValue(out ok);
                if (!ok)
                    return false;

                return SetSourceValueTo(controlValue);
            }

            /// <summary>
            /// Writes only when the value differs from the current source value. DataValidation
            /// receives the original and new values; if cancelled, the same arguments go to
            /// DataError, and the result is success only if no Error was set. Otherwise SetValue
            /// runs, the reflection write happens unless Handled, the new value becomes the
            /// baseline, and the control is re-formatted from the source.
            /// </summary>
            private bool SetSourceValueTo(object controlValue)
            {
                object value = GetSourceValue();
                object root;
                PropertyInfo property = GetResolvedProperty(out root, true);

                try
                {
                    if (!IsEqual(value, controlValue))
                    {
                        DataEventArgs e = new DataEventArgs(this, root, _originalValue, controlValue, property.PropertyType);
                        _mapper.OnDataValidation(e);
                        if (e.Cancel)
                        {
                            e.Cancel = false;
                            _mapper.OnDataError(e);
                            return e.Error == null;
                        }

                        e.Handled = false;
                        _mapper.OnSetValue(e);
                        if (!e.Handled)
                            property.SetValue(root, e.Value, Key == null ? null : new object[] { Key });
                        _mapper.OnDataError(new DataEventArgs(this, _originalValue, e.Value, null));

                        _originalValue = e.Value;

                        // Re-formatting after a write makes the control show the value as stored
                        // and formatted, for example without the whitespace that trimming removed.
                        SetControlValue(false);
                    }

                    return true;
                }
                catch(Exception ex)
                {
				    if (ex is TargetInvocationException)
					    ex = ex.InnerException;
                    _mapper.OnDataError(new DataEventArgs(this, root, _originalValue, controlValue, ex));
                    return false;
                }
            }

            /// <summary>
            /// Equality uses the source value's Equals, so the types must match: an int 5 and a
            /// long 5 compare unequal and cause a write. Two nulls are equal, and one null is
            /// unequal.
            /// </summary>
            private static bool IsEqual(object value, object controlValue)
            {
                // if null, compare for identity
                if (value == null && controlValue == null)
                    return true;
                if (value == null || controlValue == null)
                    return false;
                return value.Equals(controlValue);
            }

            /// <summary>
            /// Captures the baseline that DataValidation receives as the original value, and starts
            /// a fresh edit by clearing _left.
            /// </summary>
            private void _control_Enter(object sender, EventArgs e)
            {
                _originalValue = GetSourceValue();
                _left = false;
            }						

            /// <summary>
            /// Only unmodified keys are handled. Escape suppresses the key, rebinds from the source
            /// to discard uncommitted edits, and then raises DataError. Enter commits with _left
            /// set, so the write happens outside Auto mode, except in a TextBox that accepts
            /// returns, where Enter inserts a new line.
            /// </summary>
            private void _control_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.Modifiers == Keys.None)
                {
                    if (e.KeyData == Keys.Escape)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        // bind will discard changes
                        Bind();
                        _mapper.OnDataError(new DataEventArgs(this, null, null, null));
                    }
                    else if (e.KeyData == Keys.Enter)
                    {
                        TextBox tb = _control as TextBox;
                        if (tb != null && tb.AcceptsReturn)
                            return;

                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        _left = true;
                        SetSourceValue();
                        _left = false;
                    }
                }
            }

            /// <summary>
            /// Used by RestoreToCheckPoint; it skips ShouldValidate but still runs the
            /// DataValidation, SetValue and DataError events.
            /// </summary>
            internal void RetoreValue(object originalValue) { SetSourceValueTo(originalValue); }
            /// <summary>
            /// Used by AddCheckPoint, so snapshots hold values as seen after the GetValue event.
            /// </summary>
            internal object GetRestoreValue() { return GetSourceValue(); }

            /// <summary>
            /// Mirrors Attach and removes the stored delegates. It assumes the control is the same
            /// one that was attached. Both selection-change removals are tried; removing a delegate
            /// that was never added has no effect.
            /// </summary>
            public void Detach()
            {
                if (_attached)
                {
                    _control.Enter -= _enterHandler;
                    _control.KeyDown -= _keyDownHandler;
                    _control.VisibleChanged -= _visibleChangedHandler;

                    if (_control is CheckBox)
                        ((CheckBox)_control).CheckStateChanged -= _checkChangedHandler;
                    else if (_control is InheritedTriStateCheckBox)
                        ((InheritedTriStateCheckBox)_control).CheckStateChanged -= _checkChangedHandler;
                    else if (_control is RadioButton)
                        ((RadioButton)_control).CheckedChanged -= _checkChangedHandler;
                    else
                    {
                        _control.Validating -= _validatingHandler;
                        _control.Leave -= _leaveHandler;
                        if (_control is ComboBox)
                            ((ComboBox)_control).SelectedIndexChanged -= _selectedIndexChangedHandler;
                        if (_control is ISupportControlChangeNotification)
                            ((ISupportControlChangeNotification)_control).ControlChanged -= _selectedIndexChangedHandler;
                    }

                    _mapper.ObjectInstance.Changed -= _changedHandler;
                    WatchChild(false);
                    _attached = false;
                }
            }

            /// <summary>
            /// Pushes the current source value into the control; nothing happens while the control
            /// is hidden.
            /// </summary>
            public void Bind()
            {
                SetControlValue(false);
            }

            [Conditional("DEBUG")]
            private void AssertState() 
            {
            }

            /// <summary>
            /// Produces, for example, "Settings[Color] -&gt; Text" or "Name -&gt; (Default
            /// Property)", and an empty string when no source property is set.
            /// </summary>
            public override string ToString()
            {
                if (_sourceProperty != null)
                {
                    if (_key != null)
                        return String.Format("{1}[{2}] -> {0}", _controlProperty == null ? DEFAULT_PROPERTY : _controlProperty, _sourceProperty, _key);
                    else
                        return String.Format("{1} -> {0}", _controlProperty == null ? DEFAULT_PROPERTY : _controlProperty, _sourceProperty);
                }
                return "";
            }

            /// <summary>
            /// Supplies the designer's exclusive drop-down of control property names. The default
            /// binding or default property is marked " (Default)", which the ControlProperty setter
            /// strips again. The list is sorted, with the sentinel inserted first.
            /// </summary>
            public class ControlPropertyNameTypeConverter : StringConverter
            {
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                { return true; }
                public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
                { return true; }
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    if (context == null)
                        return null;

                    ArrayList names = new ArrayList();
                    Control ctl = ((MapInfo)context.Instance).Control;
                    if (ctl != null)
                    {
                        string propertyName = null;
                        DefaultBindingPropertyAttribute binding = Attribute.GetCustomAttribute(ctl.GetType(), typeof(DefaultBindingPropertyAttribute)) as DefaultBindingPropertyAttribute;
                        if (binding != null)
                            propertyName = binding.Name;
                        else
                        {
                            DefaultPropertyAttribute defaultProperty = Attribute.GetCustomAttribute(ctl.GetType(), typeof(DefaultPropertyAttribute)) as DefaultPropertyAttribute;
                            if (defaultProperty != null)
                                propertyName = defaultProperty.Name;
                        }

                        foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(ctl))
                        {
                            foreach (Attribute attr in prop.Attributes)
                            {
                                if (attr is BindableAttribute)
                                {
                                    BindableAttribute bind = attr as BindableAttribute;
                                    if (!bind.Bindable || bind.Direction != BindingDirection.TwoWay)
                                        break;
                                }
                                else if (attr is BrowsableAttribute)
                                {
                                    BrowsableAttribute browse = attr as BrowsableAttribute;
                                    if (!browse.Browsable)
                                        break;
                                }
                            }
                            if (propertyName != null && String.Compare(propertyName, prop.Name, true, CultureInfo.InvariantCulture) == 0)
                                names.Add(prop.Name + " (Default)");
                            else
                                names.Add(prop.Name);
                        }
                    }

                    names.Sort();
                    names.Insert(0, DEFAULT_PROPERTY);
                    return new StandardValuesCollection(names);
                }
            }

            /// <summary>
            /// Lists the ObjectSource properties, sorted. The list is not exclusive, so dotted or
            /// bracketed paths can still be typed in by hand. Any error produces an empty list.
            /// </summary>
            public class ObjectPropertyNameTypeConverter : StringConverter
            {
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                { return true; }
                public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
                { return false; }
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    if (context == null)
                        return null;

                    try
                    {
                        ArrayList names = new ArrayList();
                        Type type = ((MapInfo)context.Instance)._mapper.ObjectSource;
                        if (type != null)
                        {
                            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(type))
                            {
                                foreach (Attribute attr in prop.Attributes)
                                {
                                    if (attr is BindableAttribute)
                                    {
                                        BindableAttribute bind = attr as BindableAttribute;
                                        if (!bind.Bindable || bind.Direction != BindingDirection.TwoWay)
                                            break;
                                    }
                                    else if (attr is BrowsableAttribute)
                                    {
                                        BrowsableAttribute browse = attr as BrowsableAttribute;
                                        if (!browse.Browsable)
                                            break;
                                    }
                                }
                                names.Add(prop.Name);
                            }
                        }

                        names.Sort();
                        return new StandardValuesCollection(names);
                    }
                    catch
                    {
                        return new StandardValuesCollection(new String[0]);
                    }
                 }
            }
        }

        /// <summary>
        /// Stack of snapshots. Each snapshot holds one inner array per control, in hashtable
        /// enumeration order, and each inner array holds one value per MapInfo entry.
        /// </summary>
        private Stack<object[]> _checkpoints;
        /// <summary>
        /// Maps each control to its MapInfo array. The designer-facing methods use only element 0;
        /// AddMapping appends further entries.
        /// </summary>
        private Hashtable _extensions = new Hashtable();

        public ObjectMapper() { }

        /// <summary>
        /// Detaches every mapping so no control or source event still reaches this component, then
        /// clears the table.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (ObjectMapper.MapInfo[] infoarr in _extensions.Values)
                {
                    foreach (ObjectMapper.MapInfo info in infoarr)
                        info.Detach();
                }
                _extensions.Clear();
            }
            base.Dispose(disposing);
        }

        #region Properties

        /// <summary>
        ///		Gets or sets the type of the object to bind properties from or null
        ///		if <see cref="ObjectInstance"/> is set.
        /// </summary>
        [Category("Behavior")]
        [NotifyParentProperty(true)]
        [Editor(typeof(ObjectSourceEditor), typeof(UITypeEditor))]
        [Description("The runtime type of the object to be bound. Set the ObjectInstance property to load the data. The source must implement IDataChange.")]
        public Type ObjectSource
        {
            get { return _objectSource; }
            // Detaches everything first, which also disposes a current wrapper instance. At
            // runtime, switching to a different type discards all mappings; in design mode they
            // are kept so the designer can still edit them.
            set 
            {
                DetachAll();
                if (!DesignMode && _objectSource != null && _objectSource != value)
                    _extensions.Clear();
                _objectSource = value; 
            }
        }
        private void ResetObjectSource()
        { _objectSource = null; }
        private Type _objectSource;

        /// <summary>
        ///		Gets or sets the instance of the object in which to bind <see cref="ObjectSource"/> to.
        /// </summary>
        [Browsable(false)]
        public IDataChange ObjectInstance
        {
            get { return _objectInstance; }
            // Rejects an instance whose RealObject is not assignable to ObjectSource, and infers
            // ObjectSource from the first instance when it is unset. Checkpoints are cleared
            // because they refer to the previous object. At runtime a non-null instance
            // re-attaches every mapping and binds; null leaves everything detached.
            set
            {
                if (value != null && _objectSource != null && !_objectSource.IsAssignableFrom(value.RealObject.GetType()))
                        throw new ElroraException("E_ObjectWrongType");
                
                if (_objectSource == null && value != null)
                    _objectSource = value.RealObject.GetType();

                DetachAll(); 
                _objectInstance = value;
                if (_checkpoints != null)
                    _checkpoints.Clear();

                if (!DesignMode && value != null)
                {
                    AttachAll();
                    Bind();
                }
            }
        }
        private IDataChange _objectInstance;

        /// <summary>
        /// Used by WatchChild when a resolved child object does not implement IDataChange itself.
        /// </summary>
        [Category("Data")]
        [NotifyParentProperty(true)]
        [Description("The runtime type of a wrapper that provides IDataChange events for child objects.")]
        [Editor(typeof(ObjectSourceEditor), typeof(UITypeEditor))]
        public Type WrapperType
        {
            get { return _wrapperType; }
            set { _wrapperType = value; }
        }
        private bool ShouldSerializeWrapperType()
        { return _wrapperType != null; }
        private void ResetWrapperType()
        { _wrapperType = null; }
        private Type _wrapperType;

        /// <summary>
        /// A nesting counter, so every SuspendValidation must be matched by a ResumeValidation
        /// before writes resume.
        /// </summary>
        [Browsable(false)]
        public bool ValidationSuspended { get { return _validationSuspended > 0; } }
        private int _validationSuspended;

        /// <summary>
        /// In Auto mode writes happen on any trigger; in any other mode they happen only after the
        /// control has been left or a commit key or check change has occurred.
        /// </summary>
        [DefaultValue(ValidateMode.Standard)]
        public ValidateMode ValidateMode
        {
            get { return _validateMode; }
            set { _validateMode = value; }
        }
        private ValidateMode _validateMode;

        #endregion Properties

        #region IExtenderProvider

        bool IExtenderProvider.CanExtend(object extendee)
        {
            return extendee is Control;
        }

        /// <summary>
        /// Creates and stores an entry on first request, so the property grid always has a mapping
        /// to edit; only the first entry is exposed.
        /// </summary>
        [Category("Mapping")]
        public MapInfo GetObjectMapping(Control control)
        {
            MapInfo[] info = _extensions[control] as MapInfo[];
            info = CreateMapping(control, info);
            return info[0];
        }

        private MapInfo[] CreateMapping(Control control, MapInfo[] info)
        {
            if (info == null)
            {
                info = new MapInfo[] { new MapInfo(control, this) };
                _extensions[control] = info;
            }
            return info;
        }

        /// <summary>
        /// Replaces all entries for the control with this single one and points it at the control
        /// and this mapper.
        /// </summary>
        [Category("Mapping")]
        public void SetObjectMapping(Control control, MapInfo info)
        {
            _extensions[control] = new MapInfo[] { info };
            info.Control = control;
            info._mapper = this;
        }

        /// <summary>
        /// Without any entry for the control, nothing is serialized; otherwise the first entry
        /// decides.
        /// </summary>
        public bool ShouldSerializeObjectMapping(Control control)
        {
            MapInfo[] info = _extensions[control] as MapInfo[];
            if (info == null)
                return false;
            return info[0].ShouldSerializeMapInfo();
        }

        public void ResetObjectMapping(Control control)
        {
            MapInfo[] infoarr = _extensions[control] as MapInfo[];
            if (infoarr != null)
                infoarr[0].ResetMapInfo();
        }

        #endregion IExtenderProvider

        #region Methods

        /// <summary>
        /// Besides detaching every mapping, it disposes the current instance when it is an
        /// IDataChangeWrapper. The ObjectInstance setter calls it before replacing the instance, so
        /// the old wrapper is the one disposed.
        /// </summary>
        private void DetachAll()
        {
            foreach (ObjectMapper.MapInfo[] infoarr in _extensions.Values)
            {
                foreach (ObjectMapper.MapInfo info in infoarr)
                    info.Detach();
            }
            if (_objectInstance is IDataChangeWrapper)
                ((IDisposable)_objectInstance).Dispose();
        }

        /// <summary>
        /// Detaching before attaching gives each entry fresh subscriptions even when it was already
        /// attached.
        /// </summary>
        private void AttachAll()
        {
            foreach (ObjectMapper.MapInfo[] infoarr in _extensions.Values)
            {
                foreach (ObjectMapper.MapInfo info in infoarr)
                {
                    info.Detach();
                    info.Attach();
                }
            }
        }

        public void Bind()
        {
            foreach (ObjectMapper.MapInfo[] infoarr in _extensions.Values)
            {
                foreach (ObjectMapper.MapInfo info in infoarr)
                    info.Bind();
            }
        }

        /// <summary>
        /// Binds only entries whose control is the same reference as the one passed.
        /// </summary>
        public void Bind(Control control)
        {
            foreach (ObjectMapper.MapInfo[] infoarr in _extensions.Values)
            {
                foreach (ObjectMapper.MapInfo info in infoarr)
                {
                    if (info.Control == control)
                        info.Bind();
                }
            }
        }

        /// <summary>
        /// Appends a mapping without attaching it, so a mapping added after ObjectInstance is set
        /// stays inactive until ObjectInstance is assigned again. The source property comes before
        /// the control property in the argument order, and a null control property selects the
        /// default.
        /// </summary>
        public MapInfo AddMapping(Control control, string propertyName, string controlPropertyName, string key)
        {
            MapInfo info = new MapInfo(control, this);
            info.ControlProperty = controlPropertyName;
            info.SourceProperty = propertyName;
            info.Key = key;

            MapInfo[] infoarr = _extensions[control] as MapInfo[];
            if (infoarr == null)
                _extensions[control] = new MapInfo[] { info };
            else
            {
                // The array is copied into a new one that is one element longer, keeping existing
                // entries and their checkpoint positions in order.
                MapInfo[] newinfoarr = new MapInfo[infoarr.Length + 1];
                infoarr.CopyTo(newinfoarr, 0);
                newinfoarr[infoarr.Length] = info;
                _extensions[control] = newinfoarr;
            }
            return info;
        }

        public MapInfo AddMapping(Control control, string propertyName)
        {
            return AddMapping(control, propertyName, null, null); 
        }

        public void SuspendValidation()
        {
            _validationSuspended++;
        }

        public void ResumeValidation()
        {
            // Clamping at zero keeps an extra ResumeValidation from leaving a negative count,
            // which would require additional SuspendValidation calls before suspension took
            // effect.
            _validationSuspended--;
            if (_validationSuspended < 0)
                _validationSuspended = 0;
        }

        /// <summary>
        /// Snapshots the current source value of every entry and returns a zero-based handle equal
        /// to the new depth minus one. The first call returns 0, the second returns 1.
        /// </summary>
        public int AddCheckPoint()
        {
            if (_checkpoints == null)
                _checkpoints = new Stack<object[]>();

            object[] values = new object[_extensions.Count];
            int outter = 0;
            int i;
            foreach (MapInfo[] infoarr in _extensions.Values)
            {
                object[] restore = new object[infoarr.Length];
                for (i = 0; i < restore.Length; i++)
                    restore[i] = infoarr[i].GetRestoreValue();
                values[outter++] = restore;
            }

            _checkpoints.Push(values);
            return _checkpoints.Count - 1;
        }

        /// <summary>
        /// A handle of -1 pops only the latest snapshot, and returns false if there is none. A
        /// handle h pops until h snapshots remain, so with checkpoints 0, 1 and 2, restoring 1 pops
        /// 2 and then 1, restores 1 and leaves only 0. A missing stack or an out-of-range handle
        /// throws.
        /// </summary>
        public bool RestoreToCheckPoint(int handle)
        {
            if (_checkpoints == null)
                throw new InvalidOperationException("No checkpoints");

            if (handle < -1 || handle >= _checkpoints.Count)
                throw new InvalidOperationException("Invalid checkpoint handle");

            object[] values = null;

            if (handle == -1)
            {
                if (_checkpoints.Count == 0)
                    return false;
                values = _checkpoints.Pop();
            }
            else
            {
                while (handle < _checkpoints.Count)
                    values = _checkpoints.Pop();
            }

            if (values == null)
                throw new InvalidOperationException("Invalid checkpoint.");

            // This check compares only the number of controls; it relies on hashtable enumeration
            // order staying the same as when the snapshot was taken.
            if (values.Length != _extensions.Values.Count)
                throw new InvalidOperationException("Checkpoint state mismatch");

            int outter = 0;
            int i;
            foreach (MapInfo[] infoarr in _extensions.Values)
            {
                object[] originals = values[outter++] as object[];
                // Each saved value is written back through RetoreValue, so an unchanged value is
                // skipped and a changed one passes through the validation events.
                for (i = 0; i < originals.Length; i++)
                    infoarr[i].RetoreValue(originals[i]);
            }

            return true;
        }
        #endregion Methods
    }
}
