namespace Elrora.Shared {
  /// <summary>
  /// Represents a setting retrieved from the settings manager
  /// </summary>
  public class RetrievedSetting {
    private SettingsSchemaObject _schemaObject;
    private string _key;
    private object _value;
    private SettingsBase _settings;
    private object _tag;
    /// <summary>
    /// Unknown means the isolation isn't set here; Isolation then falls back to the owning settings
    /// source.
    /// </summary>
    private SettingIsolation _isolation=SettingIsolation.Unknown;

    /// <summary>
    /// Creates a new setting
    /// </summary>
    public RetrievedSetting() { }

    /// <summary>
    /// Creates a new setting
    /// </summary>
    /// <param name="obj">the schema object</param>
    /// <param name="key">the key for the setting</param>
    /// <param name="value">the setting's value</param>
    /// <param name="settings">the settings that this retrieved setting belongs to</param>
    public RetrievedSetting(SettingsSchemaObject obj,string key,object value,SettingsBase settings) {
      _schemaObject=obj;
      _value=value;
      _settings=settings;
      _key=key;
    }

    /// <summary>
    /// The schema object
    /// </summary>
    public SettingsSchemaObject SchemaObject {
      get { return _schemaObject; }
      set { _schemaObject=value; }
    }
    /// <summary>
    /// The full name of the schema object associated
    /// with this retrieved setting
    /// </summary>
    public string Name {
      // This is null when no schema object is attached.
      get {
        if (_schemaObject!=null)
          return _schemaObject.Path;
        return null;
      }
    }
    /// <summary>
    /// The key associated with this retrieved setting
    /// </summary>
    public string Key {
      get { return _key; }
      set { _key=value; }
    }
    /// <summary>
    /// The value associated with this retrieved setting
    /// </summary>
    public object Value {
      // From RegistrySettings, a multi-valued setting holds an array of the schema's value type,
      // and a keyed element without values holds null.
      get { return _value; }
      set { _value=value; }
    }
    /// <summary>
    /// The settings associated with this setting
    /// </summary>
    public SettingsBase Settings {
      get { return _settings; }
      set { _settings=value; }
    }

    /// <summary>
    /// Arbitrary data about the setting
    /// </summary>
    public object Tag {
      get { return _tag; }
      set { _tag=value; }
    }
    /// <summary>
    /// Gets the setting isolation of the setting.  If not set,
    /// uses the one on settings
    /// </summary>
    public SettingIsolation Isolation {
      // The order is an explicitly set isolation, then the owning source's isolation, else
      // Unknown.
      get {
        if (_isolation!=SettingIsolation.Unknown)
          return _isolation;
        if (_settings!=null)
          return _settings.Isolation;
        return SettingIsolation.Unknown;
      }
      set { _isolation=value; }
    }
  }

}
