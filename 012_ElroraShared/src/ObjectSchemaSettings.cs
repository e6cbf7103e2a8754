/*
 * Builds an in-memory settings schema as a tree of elements, which hold named values and child
 * elements, plus source descriptors, each of which can write itself to XML and read itself back.
 * SettingsSchemaObject holds the attributes that elements and values share. A type or default read
 * from XML can stay a raw string and is turned into a Type and a typed object on first access,
 * unless the manager asks for validation on load. The collections set each item's parent or
 * element and its schema when it is added, inserted or assigned, and clear them on Remove. Path,
 * AllowedIsolation and Manager then walk those links. Values turn into strings through invariant
 * TypeConverter strings, or base64 for byte[], with optional encryption whose key is found through
 * registry, file or setting indirection and then cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

using Microsoft.Win32;

namespace Elrora.Shared
{
        
	/// <summary>
	/// Abstract class that forms the basis for schema and schema values.
	/// </summary>
	/// <remarks>
	/// An element is a hierarchical object that also contains values.  Values
	/// cannot have sub-values.  An element can have zero or more values.
	/// A value may be required, duplicated, or defaulted.
	/// </remarks>
	public abstract class SettingsSchemaObject
	{
	
		// Constructors
		public SettingsSchemaObject() {}
	    
		/// <summary>
		/// Fields are assigned before the checks run, because CheckDefaultValue compares against
		/// _valueType. A null valueType passes CheckValueType, so elements can use this
		/// constructor, and their default is then not type-checked at all.
		/// </summary>
		public SettingsSchemaObject(string name, Type valueType, bool isRequired, bool allowMultiple, object defaultValue) : this()
		{
			this._allowMultiple = allowMultiple;
			this._isRequired = isRequired;
			this._valueType = valueType;
			this._defaultValue = defaultValue;
			this.Name = name;
			this.CheckValueType(valueType, "ValueType");
			this.CheckDefaultValue(defaultValue);
		}
	
		// Public Members
		public bool AllowMultiple
		{
			get
			{
				return this._allowMultiple;
			}
			set
			{
				this._allowMultiple = value;
			}
		}
	
		public bool AllowRedirect
		{
			get
			{
				return this._allowRedirect;
			}
			set
			{
				this._allowRedirect = value;
			}
		}
	
		public bool IsRequired
		{
			get
			{
				return this._isRequired;
			}
			set
			{
				this._isRequired = value;
			}
		}

		public bool IsFilePath
		{
			get
			{
				return this._isFilePath;
			}
			set
			{
				this._isFilePath = value;
			}
		}
		
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				// Trimming means "  Port " is stored as "Port". Clearing _path makes the next Path
				// read rebuild the cached path with the new name.
				if (value == null) {
					this._name = null;
				} else {
					this._name = value.Trim();
				}	
				this._path = null;
			}
		}
		
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				this._description = value;
			}
		}
		
		public string Path
		{
			get
			{
				// The path is built once and cached until Name is set again. An element is joined
				// to its parent's path with a backslash, and a value gets "\@" plus its name after
				// its element's path. For example, element "App" with child "Db" holding value
				// "Port" gives "App\Db\@Port". Anything that is not an element is cast to
				// SettingsSchemaValue, so a value must already belong to an element's collection
				// when Path is read.
				if (this._path == null)
				{
					// Next build the path
					StringBuilder path = new StringBuilder(this.Name);
	                
					SettingsSchemaElement element = this as SettingsSchemaElement;
					if (element != null)
					{
						if (element.ParentElement != null)
						{
							path.Insert(0, '\\');
							path.Insert(0, element.ParentElement.Path);
						}
					}
					else
					{
						path.Insert(0, "\\@");
						path.Insert(0, ((SettingsSchemaValue)this).Element.Path);
					}
					this._path = path.ToString();
				}
	            
				return this._path;
			}
		}
		
		public object DefaultValue
		{
			get
			{
				// A default read from XML without type lookup is converted here on first read. The
				// conversion goes through ValueType, which may resolve the type name first.
				if (this._defaultValue == null && this._parsedDefaultValue != null)
				{
					this.SetDefaultValueFromParsed(this._parsedDefaultValue);
				}
				return this._defaultValue;
			}
			set
			{
				// The new default is validated against the current type. The raw parsed string is
				// dropped so that WriteToXml serializes this typed value instead.
				this.CheckDefaultValue(value);
				this._defaultValue = value;
				this._parsedDefaultValue = null;
			}
		}
		
		public Type ValueType
		{
			get
			{
				// The type name kept from XML is resolved on first access. If it cannot be found
				// or converted to and from string, this getter throws.
				if (this._valueType == null && this._parsedValueType != null)
				{
					this.SetValueTypeFromParsed(this._parsedValueType);
				}
				return this._valueType;
			}
			set
			{
				// Once the new type is validated, the existing default is re-checked against it,
				// and SettingsException is thrown if the default is no longer assignable.
				this.CheckValueType(value, "ValueType");
				this._valueType = value;
				this._parsedValueType = null;
	        
				// Reset the default value
				this.CheckDefaultValue(this._defaultValue);
			}
		}
		
		public string EncryptionType
		{
			get
			{
				return this._encryptionType;
			}
			set
			{
				this._encryptionType = value;
			}
		}
		
		public string EncryptionKey
		{
			get
			{
				return this._encryptionKey;
			}
			set
			{
				this._encryptionKey = value;
				// The cached key is cleared so the next GetEncryptionKey call resolves the new key
				// reference.
				this._retrievedKey = null;
			}
		}
	
		public SettingIsolation AllowedIsolation
		{
			get
			{
				// Get the current isolation
				SettingIsolation allowed = this._allowedIsolation;
	        
				// And merge parental settings
				SettingsSchemaElement element = this as SettingsSchemaElement;
				if (element != null)
				{
					if (element.ParentElement != null)
					{
						allowed = allowed & element.ParentElement.AllowedIsolation;
					}
				}
				else
				{
					element = ((SettingsSchemaValue)this).Element;
					if (element != null)
					{
						allowed = allowed & element.AllowedIsolation;
					}
				}
	        
				return allowed;
			}
			set
			{
				this._allowedIsolation = value;
			}
		}
		
		/// <summary>Gets the schema this setting belongs to, or null</summary>
		public SettingsSchema Schema
		{
			get
			{
				return this._schema;
			}
		}
	
		public SettingsManager Manager
		{
			get
			{
				if (this._schema != null) {
					return this._schema.Manager;
				}
				return null;
			}
		}
		
		// marshal
		protected void WriteToXml(XmlWriter writer, bool valueTypeRequired)
		{
			if (writer == null) {
				throw new ArgumentNullException("writer");
			}
	        
			// Name is always required
			if (this._name == null || this._name.Length == 0) {
				throw new SettingsException("E_SettingsMissingValue", (Exception)null, new object[] { "Name" });
			}
			writer.WriteAttributeString("name", this._name);
	    
			// Write multiplicity
			if (this._allowMultiple) {
				writer.WriteAttributeString("multiple", XmlConvert.ToString(this._allowMultiple));
			}
	    
			// Write value required
			if (this._isRequired) {
				writer.WriteAttributeString("required", XmlConvert.ToString(this._isRequired));
			}
	    
			// Write isolation
			if (this._allowedIsolation != SettingIsolation.All) {
				writer.WriteAttributeString("isolation", this._allowedIsolation.ToString());
			}
	    
			// Type
			if (this._valueType != null)
			{
				// Special Case the built-in primitives and such
				if (this._valueType.IsPrimitive || this._valueType == typeof(string) || this._valueType == typeof(string[]) || this._valueType == typeof(TriBool))
				{
					writer.WriteAttributeString("type", _valueType.Name);
				}
				else
				{
					writer.WriteAttributeString("type", this._valueType.AssemblyQualifiedName);
				}
			}
			else if (this._parsedValueType != null)
			{
				// We got the type info from a file, so just restate what we got from undiscovered types
				writer.WriteAttributeString("type", this._parsedValueType);
			}
			else if (valueTypeRequired)
			{
				throw new SettingsException("E_SettingsMissingValue", (Exception)null, new object[] { "ValueType" });
			}
	        
			// A default cannot be written without some type. A typed default is written with the
			// invariant converter, and a raw default string from XML is passed through unchanged.
			if (this._defaultValue != null || this._parsedDefaultValue != null)
			{
	        
				if (this._valueType == null && this._parsedValueType == null) {
					throw new SettingsException("E_SettingsValueTypeRequired");
				}
	        
				if (this._defaultValue == null)
				{
					writer.WriteAttributeString("default", this._parsedDefaultValue);
				}
				else
				{
					TypeConverter converter = TypeDescriptor.GetConverter(this._valueType);
					writer.WriteAttributeString("default", converter.ConvertToInvariantString(this._defaultValue));
				}
			}
	        
			// Encryption
			if (this._encryptionType != null) {
				writer.WriteAttributeString("encryptionType", this._encryptionType);
			}
			if (this._encryptionKey != null) {
				writer.WriteAttributeString("encryptionKey", this._encryptionKey);
			}
	    
			// Description... no verification
			if (this._description != null) {
				writer.WriteAttributeString("description", this._description);
			}
	        
			// Allow redirected master settings
			if (this._allowRedirect) {
				writer.WriteAttributeString("allowRedirect", XmlConvert.ToString(this._allowRedirect));
			}
	    
			// File path flag
			if (this._isFilePath) {
				writer.WriteAttributeString("isFilePath", XmlConvert.ToString(this._isFilePath));
			}
		}
		
		/// <summary>
		/// Reads attributes from the current element start tag without moving past it;
		/// SettingsSchemaElement.ReadFromXml and SettingsSchemaValue.ReadFromXml advance the reader
		/// afterwards. Each optional attribute resets its field to the default when absent, so an
		/// object that is read again keeps no old flag values. The name is stored without trimming.
		/// </summary>
		public void ReadFromXml(XmlReader reader, string elementName, bool valueTypeRequired)
		{
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
	        
			// Ensure we're at element start
			reader.MoveToContent();
	        
			// Name is always required
			string value = reader.GetAttribute("name");
			if (value == null) {
				SettingsManager.ThrowReaderError(reader, "E_SettingsRequiredAttribute", null, new object[] {"name", elementName});
			}
			this._name = value;
	        
			// Read multiplicity
			value = reader.GetAttribute("multiple");
			if (value != null) {
				this._allowMultiple = XmlConvert.ToBoolean(value);
			}else{
				this._allowMultiple = false;
			}
	    
			// Read value required
			value = reader.GetAttribute("required");
			if (value != null) {
				this._isRequired = XmlConvert.ToBoolean(value);
			}else{
				this._isRequired = false;
			}
	    
			// Read isolation
			value = reader.GetAttribute("isolation");
			if (value != null) {
				this._allowedIsolation = (SettingIsolation)Enum.Parse(typeof(SettingIsolation), value, true);
			}else{
				this._allowedIsolation = SettingIsolation.All;
			}
	    
			// Type, default to global override
			bool lookupTypes = SettingsManager.ValidateOnLoadDefault;
			if (this.Manager != null) {
				lookupTypes = this.Manager.ValidateOnLoad;
			}
	    
			value = reader.GetAttribute("type");
			if (value == null)
			{
				if (valueTypeRequired) {
					SettingsManager.ThrowReaderError(reader, "E_SettingsRequiredAttribute", null, new object[] {"type", elementName});
				}
			}
	        
			if (value != null)
			{
				this._parsedValueType = value;
				if (lookupTypes) {
					this.SetValueTypeFromParsed(value);
				}
			}
	    
			// Default
			value = reader.GetAttribute("default");
			if (value != null)
			{
				// A default string cannot be converted without a type to convert to, so a default
				// attribute requires a type attribute.
				if (this._valueType == null && this._parsedValueType == null) {
					SettingsManager.ThrowReaderError(reader, "E_SettingsRequiredAttribute", null, new object[] {"type", elementName});
				}
	    
				this._parsedDefaultValue = value;
	        
				if (lookupTypes) {
					this.SetDefaultValueFromParsed(value);
				}
			}
	    
			// Encryption
			this._encryptionKey = reader.GetAttribute("encryptionKey");
			this._encryptionType = reader.GetAttribute("encryptionType");
	    
			// Description... no verification
			this._description = reader.GetAttribute("description");
	    
			// Allow redirected master settings
			value = reader.GetAttribute("allowRedirect");
			if (value != null) {
				this._allowRedirect = XmlConvert.ToBoolean(value);
			}else{
				this._allowRedirect = false;
			}
	        
			// File path flag
			value = reader.GetAttribute("isFilePath");
			if (value != null) {
				this._isFilePath = XmlConvert.ToBoolean(value);
			}else{
				this._isFilePath = false;
			}
		
		}
	
		// This is always in the strongly typed, in-memory case
		private void CheckDefaultValue(object defaultValue)
		{
			//Ensure default is correct type, if value can't be set skip it
			if (defaultValue == null) {
				return;
			}
	    
			//Ensure default matches the value type
			if (this._valueType != null && !this._valueType.IsAssignableFrom(defaultValue.GetType())) {
				throw new SettingsException("E_SettingsDefaultValueMustBeValueType");
			}
		}
	
		/// <summary>
		/// Ensures the type can be converted to and from a string.
		/// </summary>
		public void CheckValueType(Type type, string property)
		{
			//Ensure value type is set
			if (type == null) {
				return;
			}
	            
			bool ok = false;
	    
			//Handle byte[] special case
			if (type == typeof(byte[])) {
				return;
			}
	    
			//Test if type can convert from/to string
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			if ((converter != null) && converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string))) {
				ok = true;
			}
			if (!ok) {
				throw new SettingsException("E_SettingsValueMustBeStringConvertable", (Exception)null, new object[] { property });
			}
		}
	
		/// <summary>
		/// The resolved type is checked before it is stored, so an unconvertible type leaves
		/// _valueType null and the parsed name is kept.
		/// </summary>
		private void SetValueTypeFromParsed(string parsed)
		{
			// Short names are tried in "System" first, then in "Elrora.Shared".
			Type valueType = TypeHelper.FindType(parsed, false, "System");
			if (valueType == null) {
				valueType = TypeHelper.FindType(parsed, false, "Elrora.Shared");
			}
			if (valueType == null) {
				valueType = TypeHelper.FindType(parsed, true, "System"); // try again, now you get an exception if you can't find it
			}
			this.CheckValueType(valueType, "ValueType");
			this._valueType = valueType;
		}
	
		private void SetDefaultValueFromParsed(string parsed)
		{
			// Invariant culture means a default of "1.5" for a Double parses the same under any
			// current culture. The result is validated before it is stored.
			TypeConverter converter = TypeDescriptor.GetConverter(ValueType);
			object defaultValue = converter.ConvertFromInvariantString(parsed);
			CheckDefaultValue(defaultValue);
			this._defaultValue = defaultValue;
		}
	
		/// <summary>
		/// This is the reverse of ConvertToString: decrypt first, then decode. byte[] is read as
		/// base64 and every other type uses the invariant converter.
		/// </summary>
		public object ConvertFromString(string persisted)
		{
			// Check encryption
			if (this._encryptionType != null) {
				persisted = CryptUtility.Decrypt(persisted, GetEncryptionKey(), GetEncryptionType());
			}
	    
			if (this.ValueType == typeof(byte[])) {
				if (persisted != null) {
					return Convert.FromBase64String(persisted);
				}
				return null;
			}
	    
			// Try to convert back to the real value type
			TypeConverter converter = TypeDescriptor.GetConverter(ValueType);
			return converter.ConvertFromInvariantString(persisted);
		}
	
		public string ConvertToString(object value)
		{
			// Null is returned as null and is never encrypted.
			if (value == null) {
				return null;
			}
	    
			// Try to convert to the real value type
			string ret;
			// Encoding comes before encryption, so bytes {1,2,3} become "AQID", and that text is
			// what gets encrypted.
			if (this.ValueType == typeof(byte[])) {
				ret = value == null ? null : Convert.ToBase64String(value as byte[]);
			}else{
				TypeConverter converter = TypeDescriptor.GetConverter(ValueType);
				ret = converter.ConvertToInvariantString(value);
			}
	    
			// Check encryption
			if (this._encryptionType != null) {
				return CryptUtility.Encrypt(ret, GetEncryptionKey(), GetEncryptionType());
			}
			return ret;
		}
	
		// Utilities
		internal string GetEncryptionKey()
		{
	        
			if (this._retrievedKey == null)
			{
				if (this._encryptionKey == null) {
					throw new SettingsException("E_MissingOrInvalidKey");
				}
	            
				// This value may have been a pointer to something else
				string key = this._encryptionKey;
				string result = null;
	            
				while (key != null)
				{
					int colon = key.IndexOf(':');
					if (colon == -1){ // encryptionKey requires explicit type
						throw new SettingsException("E_MissingOrInvalidKey");
					}
	                    
					string type = key.Substring(0, colon);
					// The argument starts two characters after the first colon, matching the
					// "type::" prefixes. "file::k.txt" splits into type "file" and argument
					// "k.txt".
					string args = key.Substring(colon + 2);
	                
					if (args.Length == 0) {
						throw new SettingsException("E_MissingOrInvalidKey");
					}
	                
					switch (type)
					{
						case "registry":
						case "reg":
							// The argument is split on either slash. The first part is passed to
							// RegistrySettings.GetRootKey, and the remaining parts, from index 1
							// with count Length-1, name the subkey. At least one subkey part is
							// needed. GetValue(null) reads the key's unnamed default value, which
							// must be a string.
							string[] parts = args.Split('\\', '/');
							if (parts.Length < 2){
								throw new SettingsException("E_SettingsIncompletePath", (Exception)null, new object[] {args, "Registry"});
							}
							RegistryKey root = RegistrySettings.GetRootKey(parts[0]);
							if (root == null){
								throw new SettingsException("E_SettingsIncompletePath", (Exception)null, new object[] {args, "Registry"});
							}
							using (RegistryKey location = RegistrySettings.OpenOrCreateRegistryKey(root, parts, 1, (parts.Length - 1), false))
							{
								if (location == null) {
									throw new SettingsException("E_MissingOrInvalidKey");
								}
	                            
								result = location.GetValue(null) as string;
							}
							if (result == null) {
								throw new SettingsException("E_MissingOrInvalidKey");
							}
		
							// continue
							key = null;
							break;
						case "file":
							// The argument is combined with the manager's RootFolder, so a
							// relative path lives under it. The whole file content, including any
							// trailing newline, becomes the key.
							using(StreamReader keyfile = new StreamReader(System.IO.Path.Combine(Manager.RootFolder, args))) {
								result = keyfile.ReadToEnd();
							}
							if (result == null) {
								throw new SettingsException("E_MissingOrInvalidKey");
							}
		
							// continue
							key = null;
							break;
						case "setting":
							// A setting value that starts with one of the four prefixes is treated
							// as another reference and resolved on the next pass. Any other string
							// is taken as the key itself.
							result = this.Manager.GetSetting(args, null, new SettingIsolation[0]) as string;
							if (result == null) {
								throw new SettingsException("E_MissingOrInvalidKey");
							}
							if (result.StartsWith("reg::") || result.StartsWith("registry::") || result.StartsWith("file::") || result.StartsWith("setting::"))
							{
								// pointer, keep going
								key = result;
							}else{
								// Everything else, we're finished, even if invalid!
								key = null;
							}
							break;
						default:
							// pre-delimiting error, explicit typing required
							throw new SettingsException("E_MissingOrInvalidKey");
					}
				}
	            
				if (result != null)
				{
					// We got something, so store it
					this._retrievedKey = result;
				}
			}
			return this._retrievedKey;
		}
	
		/// <summary>
		/// Not cached. A "setting::" prefix (9 characters) is followed one level only, so
		/// "setting::X" returns the string value of setting X, or null if it is not a string. Any
		/// other value is returned as is.
		/// </summary>
		public string GetEncryptionType()
		{
			if (this._encryptionType == null) {
				return null;
			}
	        
			if (this._encryptionType.StartsWith("setting::")) {
				return this.Manager.GetSetting(this._encryptionType.Substring(9), null, new SettingIsolation[0]) as string;
			}
			return this._encryptionType;
		}
	
		// Data
		private bool _allowMultiple;
		private bool _allowRedirect;
		private bool _isRequired;
		private bool _isFilePath;
		private string _name;
		private string _description;
		private string _path;

		// defaults
		private object _defaultValue;
		private string _parsedDefaultValue;

		// type
		private Type _valueType;
		private string _parsedValueType;
	    
		// encryption
		private string _encryptionType;
		private string _encryptionKey;	    
		/// <summary>
		/// Defaults to All so that it agrees with ReadFromXml and WriteToXml, which treat a missing
		/// isolation attribute as All.
		/// </summary>
		private SettingIsolation _allowedIsolation = SettingIsolation.All;

		// Internal helpers
		internal SettingsSchema _schema;
		/// <summary>
		/// Cache for GetEncryptionKey, cleared by the EncryptionKey setter.
		/// </summary>
		internal string _retrievedKey;

	}
	
	/// <summary>
	/// Schema element representing an element derived from the element
	/// interfaces
	/// </summary>
	public class SettingsSchemaElement : SettingsSchemaObject
	{
		// constructors
		public SettingsSchemaElement() : this(null, false, false, null) {}

		/// <summary>
		/// Elements pass a null value type and are written with valueTypeRequired false. The values
		/// collection is bound to this element so that values added to it link back here. The
		/// children collection has no schema of its own, so children take this element's Schema at
		/// the time they are added.
		/// </summary>
		public SettingsSchemaElement(string name, bool isRequired, bool allowMultiple, object defaultValue) : base(name, null, isRequired, allowMultiple, defaultValue)
		{
			this._values = new SettingsSchemaValueCollection(this);
			this._children = new SettingsSchemaElementCollection(this, (SettingsSchema)null);
		}
		
		public SettingsSchemaElement(string name,bool isRequired,bool allowMultiple):this(name,isRequired,allowMultiple, null){}
		
		public SettingsSchemaElement(string name):this(name,false,false, null){}
		
		// Public members
		public SettingsSchemaElement ParentElement
		{
			get
			{
				return this._parentElement;
			}
		}
		
		public SettingsSchemaElementCollection Children
		{
			get
			{
				return this._children;
			}
		}
		
		public SettingsSchemaValueCollection Values
		{
			get
			{
				return this._values;
			}
		}
		
		// Special element support
		public string Key
		{
			get
			{
				return this._key;
			}
			set
			{
				this._key = value;
			}
		}
		
		/// <summary>
		/// Set only by ReadFromXml, when an element that allows multiples has content.
		/// </summary>
		public bool RequiresKey
		{
			get
			{
				return this._requiresKey;
			}
		}
		
		/// <summary>
		/// Returns this element's path followed by its key value name. If
		/// the element does not require a key, Null is returned.
		/// </summary>
		public string KeyPath
		{
			get
			{
				if (!this._requiresKey) {
					return null;
				}
				// For an element at "App\Db" with key "Id", this gives "App\Db/@Id".
				return this.Path + "/@" + this._key;
			}
		}
		
		// Marshal
		public void WriteToXml(XmlWriter writer)
		{
			writer.WriteStartElement("Element");
	        
			this.WriteToXml(writer, false);
			if (this._key != null) {
				writer.WriteAttributeString("key", this._key);
			}
			foreach (SettingsSchemaValue val in this._values) {
				val.WriteToXml(writer);
			}
			foreach (SettingsSchemaElement child in this._children) {
				child.WriteToXml(writer);
			}
	        
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Reads this element's attributes and then recursively reads the nested Value and Element
		/// nodes until the matching end tag, replacing any earlier content.
		/// </summary>
		public void ReadFromXml(XmlReader reader)
		{
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			if (reader.Name != "Element") {
				SettingsManager.ThrowReaderError(reader, "E_SettingsInvalidSchemaExpectingElement", null, new object[] {"Element"});
			}
	        
			// valueTypeRequired is the empty-element flag, so an empty <Element/> must carry a
			// type attribute while an element with content need not.
			this.ReadFromXml(reader, "Element", reader.IsEmptyElement);
			// The key is read while the reader is still on the start tag, before the content is
			// consumed.
			this._key = reader.GetAttribute("key");
	    
			bool lookupTypes = SettingsManager.ValidateOnLoadDefault;
			if (this.Manager != null) {
				lookupTypes = this.Manager.ValidateOnLoad;
			}
			// Existing children and values are cleared so that reading into a reused object does
			// not pile up old entries.
			this._children.Clear();
			this._values.Clear();
			try
			{
				if (reader.IsEmptyElement)
				{
					// ReadElementString consumes the empty element and leaves the reader after it.
					reader.ReadElementString("Element");
				}else{
					reader.ReadStartElement("Element");
					// this SettingsSchemaElement is just open, it's time to traverse
					if (reader.NodeType != XmlNodeType.EndElement)
					{
						while (reader.Read()) 
						{
							// scan towards the EndElement for the closing tag
							// (a Value or another Element)
							reader.MoveToContent();
			
							// After MoveToContent, a "Value" node becomes a value, an "Element"
							// start tag becomes a child read recursively, the closing "Element"
							// tag ends this read, whitespace is skipped, and any other name
							// throws.
							switch (reader.Name)
							{
								case "Value":
								{
									SettingsSchemaValue child = new SettingsSchemaValue();
									// The schema is set before reading so the child sees the
									// manager's ValidateOnLoad choice; Add sets it again
									// afterwards.
									child._schema = this._schema;
									child.ReadFromXml(reader);
									this._values.Add(child);
									continue;
								}
			
								case "Element":
								{
									// Nested elements consume their own end tags, so an "Element"
									// end tag seen here belongs to this element.
									if (reader.NodeType == XmlNodeType.EndElement)
									{
										// done!
										reader.ReadEndElement();
										return;
									}else{
										// load the subelement
										SettingsSchemaElement child = new SettingsSchemaElement();
										child._schema = this._schema;
										child.ReadFromXml(reader);
										this._children.Add(child);
									}
									continue;
								}
			
								default:
								{
									// Account for flat xml without whitespace elements
									if (reader.NodeType == XmlNodeType.Whitespace)
									{
										reader.Read();
									}else{
										SettingsManager.ThrowReaderError(reader, "E_SettingsInvalidSchemaUnknownElement", null, new object[] {reader.Name});
									}
									continue;
								}
							}
						}
					}
				}
			}
			finally
			{
				// Runs after the normal return on the closing tag as well as on exceptions. An
				// element that allows multiples and has content is marked as keyed. With type
				// lookup on, its key must name one of its values: key="Id" with a Value named "Id"
				// passes, while a missing key or key="Name" with no such value throws.
				if (this.AllowMultiple) // This is applicable only to Element subclass
				{
					if (this.Children.Count > 0 || this.Values.Count > 0)
					{
						this._requiresKey = true;
						if (lookupTypes)
						{   //If key is NOT set, then always error
							if (this._key == null) {
								SettingsManager.ThrowReaderError(reader, "E_KeyRequiredForMultiple", null, new object[] {reader.Name});
							}
							//Ensure the key matches a value
							if (this._values.GetByName(this._key) == null) {
								SettingsManager.ThrowReaderError(reader, "E_KeyMustBeValue", null, new object[] {reader.Name});
							}
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Set by SettingsSchemaElementCollection when this element is added, inserted or assigned,
		/// and cleared on Remove.
		/// </summary>
		internal SettingsSchemaElement _parentElement;
		private SettingsSchemaElementCollection _children = new SettingsSchemaElementCollection();
	
		private SettingsSchemaValueCollection _values; // Only Element can have values
		private string _key; // use this as the key value
		private bool _requiresKey; // if we find an element with this setting
	}
	
	/// <summary>
	/// Stongly-typed collection of SettingsSchemaElements.
	/// </summary>
	/// <remarks>
	/// SettingsSchemaElement objects can be accessed by index and by name.
	/// </remarks>
	public class SettingsSchemaElementCollection : CollectionBase
	{
		// constructors
		public SettingsSchemaElementCollection()
		{
		}
		
		/// <summary>
		/// Top-level collections pass a schema and no element. Element-owned collections pass no
		/// schema and borrow the element's schema.
		/// </summary>
		public SettingsSchemaElementCollection(SettingsSchemaElement element, SettingsSchema schema)
		{
			this._element = element;
			this._schema = schema;
		}
		
		public SettingsSchemaElement this[int index] {
            get { return List[index] as SettingsSchemaElement; }
            set
            {
				// The incoming element is linked to this collection's parent and schema before it
				// replaces the old item.
				if (value == null) {
					throw new ArgumentNullException("value");
				}
	            
				value._parentElement = this._element;
				value._schema = this.Schema;
				List[index] = value;
			}
        }

		public SettingsSchemaElement Element
		{
			get
			{
				return this._element;
			}
		}
		
		public SettingsSchema Schema
		{
			get
			{
				// An explicit schema wins; otherwise the owning element's schema is used, and null
				// if there is neither.
				if (this._schema != null) {
					return this._schema;
				}
				if (this._element != null) {
					return this._element.Schema;
				}
				return null;
			}
		}
	
		/// <summary>
		/// Links are set at add time, so the element's parent becomes this collection's owning
		/// element, which is null for a top-level collection.
		/// </summary>
		public int Add(SettingsSchemaElement element)
		{
			if (element == null) {
				throw new ArgumentNullException("element");
			}
	
			element._parentElement = this._element;
			element._schema = this.Schema;
			return List.Add(element);
		}
		
		public SettingsSchemaElement Add(string name, bool isRequired, bool allowMultiple)
		{
			SettingsSchemaElement item = new SettingsSchemaElement(name, isRequired, allowMultiple);
			this.Add(item);
			return item;
		}
		
		public SettingsSchemaElement Add(string name)
		{
			SettingsSchemaElement item = new SettingsSchemaElement(name);
			this.Add(item);
			return item;
		}
		
		public void AddRange(SettingsSchemaElement[] props)
		{
			foreach (SettingsSchemaElement p in props) {
				this.Add(p);
			}
		}
		
		public void AddRange(SettingsSchemaElementCollection props)
		{
			foreach (SettingsSchemaElement p in props) {
				this.Add(p);
			}
		}
		
		public void Insert(int index, SettingsSchemaElement element)
		{
			if (element == null) {
				throw new ArgumentNullException("element");
			}
	
			element._parentElement = this._element;
			element._schema = this.Schema;
			List.Insert(index, element);
		}
		
		public void Remove(SettingsSchemaElement element)
		{
			if (element == null) {
				throw new ArgumentNullException("element");
			}
	
			// Links are cleared so the detached element no longer reports a parent, schema or
			// manager.
			element._parentElement = null;
			element._schema = null;
			List.Remove(element);
		}
		
		public void CopyTo(SettingsSchemaElement[] array, int index)
		{
			List.CopyTo(array, index);
		}
		
		public int IndexOf(SettingsSchemaElement element)
		{
			return List.IndexOf(element);
		}
		
		/// <summary>
		/// Linear search that returns the first match in list order. String == is case-sensitive
		/// and ordinal, and a later element with the same name can't be reached by name.
		/// </summary>
		public SettingsSchemaElement GetByName(string name)
		{
			foreach (SettingsSchemaElement p in this) {
				if (p.Name == name) {
					return p;
				}
			}
			return null;
		}
		
		public bool Contains(SettingsSchemaElement element)
		{
			return List.Contains(element);
		}

		private SettingsSchemaElement _element;
		private SettingsSchema _schema;
	}

	/// <summary>
	/// Schema node for a setting value.
	/// </summary>
	public class SettingsSchemaValue : SettingsSchemaObject
	{
		public SettingsSchemaValue()
		{
		}
		
		/// <summary>
		/// The parameter order differs from the base constructor: defaultValue comes before
		/// isRequired here.
		/// </summary>
		public SettingsSchemaValue(string name, Type valueType, object defaultValue, bool isRequired, bool allowMultiple) : base(name, valueType, isRequired, allowMultiple, defaultValue) {}
	
		public SettingsSchemaValue(string name, Type valueType):this(name,valueType,null,false,false){}
		
		public SettingsSchemaElement Element
		{
			get
			{
				return this._element;
			}
		}
		
	    public void WriteToXml(XmlWriter writer)
		{
			writer.WriteStartElement("Value");
	        
			// A value must always have a type, so valueTypeRequired is true.
			this.WriteToXml(writer,true);
	        
			writer.WriteEndElement();
		}
		
		//Marshal
		public void ReadFromXml(XmlReader reader)
		{
			// Reads the attributes and then consumes the whole Value node; any content inside it
			// is skipped, never parsed.
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			if (reader.Name != "Value") {
				SettingsManager.ThrowReaderError(reader, "E_SettingsInvalidSchemaExpectingElement", null, new object[] {"Value"});
			}
	        
			this.ReadFromXml(reader, "Value", true);
	        
			if (reader.IsEmptyElement) {
				// Both branches leave the reader on the node after this Value, which
				// SettingsSchemaElement.ReadFromXml depends on.
				reader.ReadElementString("Value");
			}else{
				reader.Skip();
			}
	        
		}
		
		/// <summary>
		/// Set by SettingsSchemaValueCollection when this value is added, inserted or assigned, and
		/// cleared on Remove.
		/// </summary>
		internal SettingsSchemaElement _element;
	}

	/// <summary>
	/// Strongly-typed collection of SettingsSchemaValue objects.
	/// </summary>
	/// <remarks>
	/// Values can be accessed by index or by name.
	/// </remarks>
	public class SettingsSchemaValueCollection : CollectionBase
	{
		
		// constructors
		public SettingsSchemaValueCollection()
		{
		}
		
		/// <summary>
		/// Values added through this collection link back to this element.
		/// </summary>
		public SettingsSchemaValueCollection(SettingsSchemaElement element)
		{
			this._element = element;
		}
		
		public SettingsSchemaValue this[int index] {
            get { return List[index] as SettingsSchemaValue; }
            set
            {
				if (value == null) {
					throw new ArgumentNullException("SettingsSchemaValue");
				}
				// The schema is copied from the element's own _schema field, so it matches the
				// element's schema only as of this call.
				value._element = this._element;
				if (this._element != null) {
					value._schema = this._element._schema;
				}
				List[index] = value;
			}
        }

		public SettingsSchemaElement Element
		{
			get
			{
				return this._element;
			}
		}
		
        public int Add(SettingsSchemaValue value)
        {
			if (value == null) {
				throw new ArgumentNullException("SettingsSchemaValue");
			}
			// A collection with no element still accepts values, but they get no element and no
			// schema.
			value._element = this._element;
			if (this._element != null) {
				value._schema = this._element._schema;
			}
			return List.Add(value);
		}
		
		public SettingsSchemaValue Add(string name, Type valueType, object defaultValue, bool isRequired, bool allowMultiple)
		{
			SettingsSchemaValue item = new SettingsSchemaValue(name, valueType, defaultValue, isRequired, allowMultiple);
			this.Add(item);
			return item;
		}
		
		public SettingsSchemaValue Add(string name, Type valueType)
		{
			SettingsSchemaValue item = new SettingsSchemaValue(name, valueType);
			this.Add(item);
			return item;
		}
		
		public void AddRange(SettingsSchemaValue[] vals)
		{
			foreach (SettingsSchemaValue val in vals) {
				this.Add(val);
			}
		}
		
		public void AddRange(SettingsSchemaValueCollection vals)
		{
			foreach (SettingsSchemaValue val in vals) {
				this.Add(val);
			}
		}
		
		public void Insert(int index, SettingsSchemaValue value)
		{
			if (value == null) {
				throw new ArgumentNullException("SettingsSchemaValue");
			}
			value._element = this._element;
			if (this._element != null) {
				value._schema = this._element._schema;
			}
			List.Insert(index, value);
		}
		
		public void Remove(SettingsSchemaValue value)
		{
			if (value == null) {
				throw new ArgumentNullException("SettingsSchemaValue");
			}
			// Links are cleared so the detached value no longer resolves a path through its old
			// element.
			value._element = null;
			value._schema = null;
			List.Remove(value);
		}
		
		public void CopyTo(SettingsSchemaValue[] array, int index)
		{
			List.CopyTo(array, index);
		}
		
		public int IndexOf(SettingsSchemaValue value)
		{
			return List.IndexOf(value);
		}
		
		/// <summary>
		/// First match in list order, case-sensitive. SettingsSchemaElement.ReadFromXml uses this
		/// to check that an element's key names one of its values.
		/// </summary>
		public SettingsSchemaValue GetByName(string name)
		{
			foreach (SettingsSchemaValue val in this) {
				if (val.Name == name) {
					return val;
				}
			}
			return null;
		}
		
		public bool Contains(SettingsSchemaValue value)
		{
			return List.Contains(value);
		}

		private SettingsSchemaElement _element;
	}

	/// <summary>
	/// Schema node for a particular type of object.
	/// </summary>
	public class SettingsSchemaSource
	{
	
		// constructors
		public SettingsSchemaSource() {
		}
		
		/// <summary>
		/// The type is given directly here, so no parsed name is kept.
		/// </summary>
		public SettingsSchemaSource(Type type, string path,SettingIsolation isolation) {
			this._type = type;
			this._path = path;
			this._isolation = isolation;
		}
	
		// Properties
		public Type Type
		{
			get
			{
				// A type name kept from XML is resolved here on first access. The search uses the
				// manager's assembly name when one is set, otherwise "Elrora.Shared".
				if (this._type == null && this._parsedType != null) {
					// The type name is resolved on first access, searching the manager's assembly
					// when one is set, otherwise "Elrora.Shared".
					this._type = TypeHelper.FindType(this._parsedType, true, (this.Manager != null && this.Manager.Assembly != null) ? this.Manager.Assembly.GetName().Name : "Elrora.Shared");
				}
				return this._type;
			}
			set
			{
				// Setting a type drops the parsed name so WriteToXml uses the new type.
				this._type = value;
	            this._parsedType = null;
			}
		}
		
		public string Path
		{
			get
			{
				return this._path;
			}
			set
			{
				this._path = value;
			}
		}
		
		public SettingIsolation Isolation
		{
			get
			{
				return this._isolation;
			}
			set
			{
				this._isolation = value;
			}
		}
		
		public bool MustExist
		{
			get
			{
				return this._mustExist;
			}
			set
			{
				this._mustExist = value;
			}
		}
	
		public bool MonitorChanges
		{
			get
			{
				return this._monitorChanges;
			}
			set
			{
				this._monitorChanges = value;
			}
		}
		
		public bool IsReadOnly
		{
			get
			{
				return this._isReadOnly;
			}
			set
			{
				this._isReadOnly = value;
			}
		}
	
		/// <summary>Gets the schema this source belongs to, or null</summary>
		public SettingsSchema Schema
		{
			get
			{
				return this._schema;
			}
		}
	
		public SettingsManager Manager
		{
			get
			{
				if (this._schema != null) {
					return this._schema.Manager;
				}
				return null;
			}
		}
		
		// marshal
		public void WriteToXml(XmlWriter writer)
		{
			// The three built-in source types are written as short aliases that ReadFromXml maps
			// back. Other types are written assembly-qualified, or as the unresolved parsed name.
			// Type and path are required, isolation is always written, and the flags only when
			// true.
			writer.WriteStartElement("Source");
	        
			string type = null;
			if (this._type == typeof(AppConfigSettings)) {
				type = "AppConfig";
			} else if (this._type == typeof(XmlSettings)) {
				type = "Xml";
			} else if (this._type == typeof(RegistrySettings)) {
				type = "Registry";
			} else if (this._type != null) {
				type = this._type.AssemblyQualifiedName;
			} else {
				type = this._parsedType;
			}
			if (type == null) {
				throw new SettingsException("E_SettingsMissingValue", (Exception)null, new object[] { "Type" });
			}
			writer.WriteAttributeString("type", type);
	    
			if (this._path == null) {
				throw new SettingsException("E_SettingsMissingValue", (Exception)null, new object[] { "Path" });
			}
			writer.WriteAttributeString("path", this._path);
	    
			writer.WriteAttributeString("isolation", this._isolation.ToString());
			if (this._mustExist) {
				writer.WriteAttributeString("mustExist", XmlConvert.ToString(true));
			}
	        
			if (this._monitorChanges) {
				writer.WriteAttributeString("monitor", XmlConvert.ToString(true));
			}
	        
			if (this._isReadOnly) {
				writer.WriteAttributeString("readOnly", XmlConvert.ToString(true));
			}
	        
			writer.WriteEndElement();
		}
		
		public void ReadFromXml(XmlReader reader)
		{
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			if (reader.Name != "Source") {
				SettingsManager.ThrowReaderError(reader, "E_SettingsInvalidSchemaExpectingElement", null, new object[] {"Source"});
			}
	        
			// The raw type attribute is kept even when it is resolved below, so the Type getter
			// can still use it later.
			string value = reader.GetAttribute("type");
			if (value == null) {
				SettingsManager.ThrowReaderError(reader, "E_SettingsRequiredAttribute", null, new object[] {"type", "Source"});
			}
			this._parsedType = value;
	        
			bool lookupTypes = SettingsManager.ValidateOnLoadDefault;
			if (this.Manager != null) {
				lookupTypes = this.Manager.ValidateOnLoad;
			}
			// Aliases are compared in invariant lower case, so "XML" or "Registry" map to the
			// built-in types whether or not lookup is on. Other names are resolved only when
			// lookup is on and are otherwise left for the Type getter.
			string lowercaseType = value.ToLower(CultureInfo.InvariantCulture);
			switch (lowercaseType)
			{
				case "appconfig":
					this._type = typeof(AppConfigSettings);
					break;
				case "xml":
					this._type = typeof(XmlSettings);
					break;
				case "registry":
					this._type = typeof(RegistrySettings);
					break;
				default:
					if (lookupTypes) {
						this._type = TypeHelper.FindType(value, true, (this.Manager != null && this.Manager.Assembly != null) ? this.Manager.Assembly.GetName().Name : "Elrora.Shared");
					}
					break;
			}
			value = reader.GetAttribute("path");
			if (value == null) {
				SettingsManager.ThrowReaderError(reader, "E_SettingsRequiredAttribute", null, new object[] {"path", "Source"});
			}
			// The path is trimmed, so " app.xml " is stored as "app.xml".
			this._path = value.Trim();
	        
			value = reader.GetAttribute("isolation");
			if (value == null) {
				SettingsManager.ThrowReaderError(reader, "E_SettingsRequiredAttribute", null, new object[] {"path", "Source"});
			}
			// Parsing ignores case; a name that is not in SettingIsolation makes Enum.Parse throw
			// ArgumentException.
			this._isolation = (SettingIsolation)Enum.Parse(typeof(SettingIsolation), value, true);
	        
			value = reader.GetAttribute("mustExist");
			if (value != null) {
				this._mustExist = XmlConvert.ToBoolean(value);
			} else {
				this._mustExist = false;
			}
	        
			value = reader.GetAttribute("monitor");
			if (value != null) {
				this._monitorChanges = XmlConvert.ToBoolean(value);
			} else {
				this._monitorChanges = false;
			}
	        
			value = reader.GetAttribute("readOnly");
			if (value != null) {
				this._isReadOnly = XmlConvert.ToBoolean(value);
			} else {
				this._isReadOnly = false;
			}
	        
			// Both branches move the reader past the whole Source node, including any content.
			if (reader.IsEmptyElement) {
				reader.ReadElementString("Source");
			}else{
				reader.Skip();
			}
		
		}
		
		
		
		// Data
		private Type _type;
		private string _parsedType;
		
		private string _path;
		private SettingIsolation _isolation;
		
		private bool _mustExist;
		private bool _monitorChanges;
		private bool _isReadOnly;
	
		/// <summary>
		/// Set by the owning schema; Manager and the lookup choice are derived from it.
		/// </summary>
		internal SettingsSchema _schema;
	}
    
}
