using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace ZaltaVex.CodeVeil.Core.v5
{
    /// <summary>Format version of a project map file.</summary>
    public enum PpmVersion
    {
        Version1 = 0,
    }

    /// <summary>Kinds of obfuscation map entries; TypeMask selects types of any nesting.</summary>
    [Flags]
    public enum ObfuscationMapEntryTypes
    {
        None = 0,
        Type = 0x01,
        NestedType = 0x02,
        Method = 0x04,
        Property = 0x08,
        Field = 0x10,
        Event = 0x20,
        Parameter = 0x40,
        TypeMask = Type | NestedType,
    }

    /// <summary>How MethodObfuscationMapEntry.GetSignature writes a method.</summary>
    [Flags]
    public enum MethodSignatureStyle
    {
        None = 0,
        /// <summary>Full names with the declaring type, nested types joined with '/'.</summary>
        Cecil = 0x01,
        /// <summary>The return type first, followed by a space.</summary>
        ReturnType = 0x02,
        /// <summary>The original names rather than the obfuscated ones.</summary>
        OriginalNames = 0x04,
        /// <summary>The parameters' names after their types.</summary>
        ParameterNames = 0x08,
    }

    /// <summary>
    /// One renamed item: its original name (Value) and the name it was given (ObfuscatedValue),
    /// within its parent type.
    /// </summary>
    public class ObfuscationMapEntry
    {
        internal readonly List<ObfuscationMapEntry> children = new List<ObfuscationMapEntry>();

        internal ObfuscationMapEntry() { }

        public ObfuscationMapEntry(string originalValue, ObfuscationMapEntryTypes type)
        {
            Value = originalValue;
            EntryType = type;
        }

        public string Value { get; set; }
        /// <summary>The same as Value.</summary>
        public string OriginalValue { get { return Value; } set { Value = value; } }
        /// <summary>The new name; null when the item kept its name.</summary>
        public string ObfuscatedValue { get; set; }
        public ObfuscationMapEntryTypes EntryType { get; internal set; }
        public ObfuscationMapEntry Parent { get; internal set; }
        public ObfuscationMap Map { get; internal set; }

        public IList<ObfuscationMapEntry> Children
        {
            get { return children.AsReadOnly(); }
        }

        public string ShownObfuscatedValue
        {
            get { return ObfuscatedValue ?? Value; }
        }

        /// <summary>Original name with the parent types, e.g. "Ns.Outer.Inner.Method".</summary>
        public string FullValue
        {
            get { return Parent == null ? Value : Parent.FullValue + (IsType ? "+" : ".") + Value; }
        }

        /// <summary>Obfuscated name with the parent types' obfuscated names.</summary>
        public string FullObfuscatedValue
        {
            get { return Parent == null ? ShownObfuscatedValue : Parent.FullObfuscatedValue + (IsType ? "+" : ".") + ShownObfuscatedValue; }
        }

        private bool IsType
        {
            get { return (EntryType & ObfuscationMapEntryTypes.TypeMask) != 0; }
        }

        public void Add(ObfuscationMapEntry child)
        {
            child.Parent = this;
            child.SetMap(Map);
            if ((child.EntryType & ObfuscationMapEntryTypes.TypeMask) != 0)
                child.EntryType = ObfuscationMapEntryTypes.NestedType;
            children.Add(child);
        }

        internal void SetMap(ObfuscationMap map)
        {
            Map = map;
            foreach (ObfuscationMapEntry child in children)
                child.SetMap(map);
        }

        internal static string ElementName(ObfuscationMapEntryTypes type)
        {
            switch (type)
            {
                case ObfuscationMapEntryTypes.Method: return "Method";
                case ObfuscationMapEntryTypes.Property: return "Property";
                case ObfuscationMapEntryTypes.Field: return "Field";
                case ObfuscationMapEntryTypes.Event: return "Event";
                case ObfuscationMapEntryTypes.Parameter: return "Parameter";
                default: return "Type";
            }
        }

        internal virtual void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement(ElementName(EntryType));
            writer.WriteAttributeString("name", Value);
            if (ObfuscatedValue != null)
                writer.WriteAttributeString("obfuscated", ObfuscatedValue);
            WriteAttributes(writer);
            foreach (ObfuscationMapEntry child in children)
                child.WriteToXml(writer);
            writer.WriteEndElement();
        }

        internal virtual void WriteAttributes(XmlWriter writer) { }

        internal virtual void ReadAttributes(XmlReader reader) { }

        internal static ObfuscationMapEntry ReadFromXml(XmlReader reader)
        {
            ObfuscationMapEntry entry;
            switch (reader.Name)
            {
                case "Type": entry = new TypeObfuscationMapEntry(null, ObfuscationMapEntryTypes.Type); break;
                case "Method": entry = new MethodObfuscationMapEntry(null, ObfuscationMapEntryTypes.Method); break;
                case "Property": entry = new MethodObfuscationMapEntry(null, ObfuscationMapEntryTypes.Property); break;
                case "Parameter": entry = new ParameterObfuscationMapEntry(null); break;
                case "Field": entry = new ObfuscationMapEntry(null, ObfuscationMapEntryTypes.Field); break;
                case "Event": entry = new ObfuscationMapEntry(null, ObfuscationMapEntryTypes.Event); break;
                default: throw new EncodingException("Stream is not a valid CodeVeil obfuscation map");
            }
            entry.Value = reader.GetAttribute("name");
            entry.ObfuscatedValue = reader.GetAttribute("obfuscated");
            entry.ReadAttributes(reader);
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return entry;
            }
            reader.Read();
            while (reader.MoveToContent() == XmlNodeType.Element)
                entry.Add(ReadFromXml(reader));
            reader.ReadEndElement();
            return entry;
        }
    }

    /// <summary>
    /// A method or property; its children of type Parameter are its parameters in order.
    /// </summary>
    public class MethodObfuscationMapEntry : ObfuscationMapEntry
    {
        public MethodObfuscationMapEntry(string originalValue, ObfuscationMapEntryTypes type)
            : base(originalValue, type)
        {
        }

        /// <summary>The return type, written as in a stack trace.</summary>
        public string ReturnType { get; set; }

        public IList<ParameterObfuscationMapEntry> Parameters
        {
            get { return children.FindAll(c => c is ParameterObfuscationMapEntry).ConvertAll(c => (ParameterObfuscationMapEntry)c).AsReadOnly(); }
        }

        public string GetSignature(bool full, bool obfuscated)
        {
            return GetSignature(full, obfuscated, true);
        }

        /// <summary>
        /// "Type.Method(Int32 count)": full adds the declaring type, obfuscated uses the new names,
        /// and parameterNames adds the parameters' names after their types.
        /// </summary>
        public string GetSignature(bool full, bool obfuscated, bool parameterNames)
        {
            StringBuilder sb = new StringBuilder(full ? (obfuscated ? FullObfuscatedValue : FullValue) : (obfuscated ? ShownObfuscatedValue : Value));
            sb.Append('(');
            IList<ParameterObfuscationMapEntry> parameters = Parameters;
            for (int i = 0; i < parameters.Count; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                sb.Append(parameters[i].ParameterType);
                if (parameterNames)
                    sb.Append(' ').Append(obfuscated ? parameters[i].ShownObfuscatedValue : parameters[i].Value);
            }
            return sb.Append(')').ToString();
        }

        public string GetSignature(MethodSignatureStyle style)
        {
            bool original = (style & MethodSignatureStyle.OriginalNames) != 0;
            string signature = GetSignature(true, !original, (style & MethodSignatureStyle.ParameterNames) != 0);
            if ((style & MethodSignatureStyle.Cecil) != 0)
                signature = signature.Replace('+', '/');
            if ((style & MethodSignatureStyle.ReturnType) != 0 && ReturnType != null)
                signature = ReturnType + " " + signature;
            return signature;
        }

        internal override void WriteAttributes(XmlWriter writer)
        {
            if (ReturnType != null)
                writer.WriteAttributeString("returns", ReturnType);
        }

        internal override void ReadAttributes(XmlReader reader)
        {
            ReturnType = reader.GetAttribute("returns");
        }
    }

    public class ParameterObfuscationMapEntry : ObfuscationMapEntry
    {
        public ParameterObfuscationMapEntry(string originalValue)
            : base(originalValue, ObfuscationMapEntryTypes.Parameter)
        {
        }

        public string ParameterType { get; set; }

        internal override void WriteAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("type", ParameterType ?? "");
        }

        internal override void ReadAttributes(XmlReader reader)
        {
            ParameterType = reader.GetAttribute("type");
        }
    }

    /// <summary>
    /// The renames made in one assembly (ForAssembly), as a tree of types and their members. A
    /// file holds the XML, or "OMP" and a zero byte followed by the deflated XML.
    /// </summary>
    public class ObfuscationMap
    {
        private readonly List<ObfuscationMapEntry> _types = new List<ObfuscationMapEntry>();

        /// <summary>The assembly's full name.</summary>
        public string ForAssembly { get; set; }

        public string Location { get; private set; }

        public IList<ObfuscationMapEntry> Types
        {
            get { return _types.AsReadOnly(); }
        }

        public void Add(ObfuscationMapEntry type)
        {
            type.Parent = null;
            type.SetMap(this);
            _types.Add(type);
        }

        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("Assembly");
            writer.WriteAttributeString("name", ForAssembly ?? "");
            foreach (ObfuscationMapEntry type in _types)
                type.WriteToXml(writer);
            writer.WriteEndElement();
        }

        public void ReadFromXml(XmlReader reader)
        {
            _types.Clear();
            reader.MoveToContent();
            if (reader.Name != "Assembly")
                throw new EncodingException("Stream is not a valid CodeVeil obfuscation map");
            ForAssembly = reader.GetAttribute("name");
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.Read();
            while (reader.MoveToContent() == XmlNodeType.Element)
                Add(ObfuscationMapEntry.ReadFromXml(reader));
            reader.ReadEndElement();
        }

        public void Save(string path, bool uncompressed)
        {
            try
            {
                using (Stream file = File.Create(path))
                {
                    Stream stream = file;
                    if (!uncompressed)
                    {
                        file.Write(new byte[] { 0x4F, 0x4D, 0x50, 0x00 }, 0, 4);
                        stream = new DeflateStream(file, CompressionMode.Compress);
                    }
                    using (XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding(false)))
                    {
                        writer.Formatting = uncompressed ? Formatting.Indented : Formatting.None;
                        writer.WriteStartDocument();
                        WriteToXml(writer);
                    }
                }
                Location = path;
            }
            catch (Exception ex)
            {
                throw new EncodingException("Obfuscation map couldn't be saved", ex);
            }
        }

        public void Load(string path)
        {
            try
            {
                byte[] data = File.ReadAllBytes(path);
                Stream stream = new MemoryStream(data);
                if (data.Length >= 4 && data[0] == 0x4F && data[1] == 0x4D && data[2] == 0x50 && data[3] == 0x00)
                    stream = new DeflateStream(new MemoryStream(data, 4, data.Length - 4), CompressionMode.Decompress);
                using (XmlTextReader reader = new XmlTextReader(stream))
                {
                    reader.XmlResolver = null;
                    ReadFromXml(reader);
                }
                Location = path;
            }
            catch (EncodingException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new EncodingException("Obfuscation map couldn't be read", ex);
            }
        }

        /// <summary>
        /// Finds an entry by a name as it appears in a stack trace ("Ns.Type.Member(args)" or
        /// "Ns.Type"): the type part is matched against the types' obfuscated or original full
        /// names, the member by its obfuscated name when obfuscated, else its original one. With
        /// bestEffort, the type is returned when the member isn't found.
        /// </summary>
        public ObfuscationMapEntry GetByName(string name, ObfuscationMapEntryTypes types, bool obfuscated, bool bestEffort)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            int paren = name.IndexOf('(');
            string path = (paren >= 0 ? name.Substring(0, paren) : name).Trim();

            if ((types & ObfuscationMapEntryTypes.TypeMask) != 0)
            {
                ObfuscationMapEntry type = FindType(path, obfuscated);
                if (type != null)
                    return type;
            }

            int dot = path.LastIndexOf('.');
            if (dot <= 0)
                return null;
            ObfuscationMapEntry owner = FindType(path.Substring(0, dot), true) ?? FindType(path.Substring(0, dot), false);
            if (owner == null)
                return null;
            string member = path.Substring(dot + 1);
            foreach (ObfuscationMapEntry child in owner.children)
            {
                if ((child.EntryType & types) == 0)
                    continue;
                if ((obfuscated ? child.ShownObfuscatedValue : child.Value) == member)
                    return child;
            }
            return bestEffort ? owner : null;
        }

        private ObfuscationMapEntry FindType(string fullName, bool obfuscated)
        {
            Stack<ObfuscationMapEntry> pending = new Stack<ObfuscationMapEntry>(_types);
            while (pending.Count > 0)
            {
                ObfuscationMapEntry entry = pending.Pop();
                if ((entry.EntryType & ObfuscationMapEntryTypes.TypeMask) == 0)
                    continue;
                if ((obfuscated ? entry.FullObfuscatedValue : entry.FullValue) == fullName)
                    return entry;
                foreach (ObfuscationMapEntry child in entry.children)
                    pending.Push(child);
            }
            return null;
        }
    }

    /// <summary>A map file that can't be read or written.</summary>
    [Serializable]
    public class EncodingException : Exception
    {
        public EncodingException(string message) : base(message) { }
        public EncodingException(string message, Exception innerException) : base(message, innerException) { }
    }
}
