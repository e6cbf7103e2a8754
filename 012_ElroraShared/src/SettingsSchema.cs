using System.Xml;
using System.Reflection;
using System.Text;
using System;

namespace Elrora.Shared {
  /// <summary>
  /// Represents a schema of settings
  /// </summary>
  public class SettingsSchema {
    private SettingsSchemaElementCollection _elements;
    private SettingsSchemaSourceCollection _sources;
    private string _genName;
    private string _genNamespace;
    /// <summary>
    /// This is used when the schema is built in code. Loading replaces it with the file's version
    /// attribute, or with CurrentVersion when that is absent.
    /// </summary>
    private Version _version=SettingsSchema.CurrentVersion;
    internal SettingsManager _manager;

    static public readonly Version CurrentVersion=new Version(1,0);

    /// <summary>
    /// Creates a new SettingsSchema
    /// </summary>
    public SettingsSchema():this(null) {}

    /// <summary>
    /// Creates a new SettingsSchema for the given manager
    /// </summary>
    /// <param name="manager">the settings manager</param>
    public SettingsSchema(SettingsManager manager) {
      _manager=manager;
      // A null parent marks these as top-level elements.
      _elements=new SettingsSchemaElementCollection(null,this);
      _sources=new SettingsSchemaSourceCollection(this);
    }
    

    /// <summary>
    /// The top-level elements in the schema
    /// </summary>
    public SettingsSchemaElementCollection Elements {
      get { return _elements; }
    }

    /// <summary>
    /// The top-level sources in the schema
    /// </summary>
    public SettingsSchemaSourceCollection Sources {
      get {return _sources;}
    }
    /// <summary>
    /// The version of the schema
    /// </summary>
    public Version Version {
      get { return _version; }
      set { _version=value; }
    }

    /// <summary>
    /// The generated settings class name
    /// </summary>
    public string GenName {
      get { return _genName; }
      set { _genName=value; }
    }

    /// <summary>
    /// The generated settings class namespace
    /// </summary>
    public string GenNamespace {
      get { return _genNamespace; }
      set { _genNamespace=value; }
    }

    /// <summary>
    /// The assembly for this settings schema
    /// </summary>
    public Assembly Assembly {
      get {
        if (_manager!=null)
          return _manager.Assembly;
        return null;
      }
    }
    /// <summary>
    /// The settings manager 
    /// </summary>
    public SettingsManager Manager {
      get { return _manager; }
    }


    /// <summary>
    /// Finds the schema object at the specified path
    /// </summary>
    /// <param name="path">the path</param>
    /// <returns>the schema object, if found</returns>
    public SettingsSchemaObject FindSchemaObject(string path) {
      if (path==null || path.Length==0)
        return null;
      // Both slash kinds separate segments. E.g. in "General/Display/@Color", General is
      // top-level, Display is its child and Color is a value of Display. A @ segment ends the
      // walk, and any later segments are ignored.
      string[] elements=path.Split('/','\\');
      if (elements.Length==0)
        return null;
      // the first one is a top-level element
      SettingsSchemaElement cur=_elements.GetByName(elements[0]);
      if (cur==null)
        return null;
      for (int i=1;i<elements.Length;i++) {
        string element=elements[i];
        if (element.Length>0 && element[0]=='@') 
          return cur.Values.GetByName(element.Substring(1));
        cur=cur.Children.GetByName(element);
        if (cur==null)
          return null;
      }
      return cur;
    }

    /// <summary>
    /// Save the schema to a file
    /// </summary>
    /// <param name="path">the file path to save</param>
    public void Save(string path) {
      // The file is written as UTF-8 without a byte order mark.
      using(XmlTextWriter writer=new XmlTextWriter(path,new UTF8Encoding(false))) {
        writer.IndentChar='\t';
        writer.Indentation=1;
        writer.Formatting=Formatting.Indented;
        writer.WriteStartDocument();
        WriteToXml(writer);
        writer.Close();
      }
    }
    /// <summary>
    /// Write the schema to the specified XML writer
    /// </summary>
    /// <param name="writer">the XmlWriter to write the schema to</param>
    public void WriteToXml(XmlWriter writer) {
      writer.WriteStartElement("Schema");
      writer.WriteAttributeString("version",_version.ToString());
      if (_genName!=null)
        writer.WriteAttributeString("genName",_genName);
      if (_genNamespace!=null)
        writer.WriteAttributeString("genNamespace",_genNamespace);

      // Sources are written before elements, but ReadFromXml accepts them in any order.
      foreach (SettingsSchemaSource source in _sources)
        source.WriteToXml(writer);

      foreach (SettingsSchemaElement element in _elements)
        element.WriteToXml(writer);
      writer.WriteEndElement();
    }

    /// <summary>
    /// Load the schema from a file
    /// </summary>
    /// <param name="path">the file path to load</param>
    public void Load(string path) {
      using (XmlTextReader reader=new XmlTextReader(path)) {
        // No external DTDs or entities are resolved while reading.
        reader.XmlResolver=null;
        ReadFromXml(reader);
      }
    }


    /// <summary>
    /// Read schema from the specified XmlReader
    /// </summary>
    /// <param name="reader">the XmlReader to read the schema from</param>
    public void ReadFromXml(XmlReader reader) {
      if (reader==null)
        throw new ArgumentNullException("reader");
      try {
        reader.MoveToContent();
        if (reader.Name!="Schema")
          SettingsManager.ThrowReaderError(reader,"E_SettingsInvalidSchemaExpectingElement",null,"Schema");
        // A malformed version string throws here and is reported as E_SettingsParseError below.
        string number=reader.GetAttribute("version");
        if (number!=null)
          _version=new Version(number);
        else
          _version=CurrentVersion;
        _genName=reader.GetAttribute("genName");
        _genNamespace=reader.GetAttribute("genNamespace");

        reader.ReadStartElement("Schema");
        bool done=false;
        // Loading replaces the current contents rather than merging into them.
        _elements.Clear();
        _sources.Clear();
        while (!done && reader.Read()) {

          // This matches on Name alone. The closing Schema tag ends the loop, and any other node,
          // including whitespace and comments, is skipped.
          switch (reader.Name) {
            case "Element" : {
              SettingsSchemaElement element=new SettingsSchemaElement();
              _elements.Add(element);
              element.ReadFromXml(reader);
              break;
            }
            case "Source": {
              SettingsSchemaSource source=new SettingsSchemaSource();
              _sources.Add(source);
              source.ReadFromXml(reader);
              break;
            }
            case "Schema":
              done=true;
              break;
          }
        }
        // This consumes the closing Schema tag the loop stopped on.
        reader.ReadEndElement();
      }
      catch (Exception ex) {
        // Every failure, including the one raised for a wrong root element, is reported through
        // ThrowReaderError as E_SettingsParseError with the original exception.
        SettingsManager.ThrowReaderError(reader,"E_SettingsParseError",ex);
      }
    }
  }
}
