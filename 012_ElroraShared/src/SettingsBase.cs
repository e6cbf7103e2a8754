using System;
using System.Security.Policy;
using System.Web.UI;

namespace Elrora.Shared {
	///<summary>The SettingsBase class represents a source a settings lookups</summary>
	public abstract class SettingsBase {
		private string _source;
		private SettingIsolation _isolation;
		private bool _mustExist;
		private bool _monitorChanges;

		///<summary>The SettingsManager that owns this instance</summary>
		internal SettingsManager _manager;

		///<summary>Retrieves a setting from the underlying source</summary>
		///<param name="setting">The setting may be either an element or a value</param>
		///<param name="key">The key to restrict element or value retrieval to</param>
		///<returns>A RetrievedSetting object containing the resolved value, or null if no matching value could be found</returns>
		public abstract RetrievedSetting GetSetting(SettingsSchemaObject setting, string key);

		///<summary>Enumerates all valid keys for a keyed element</summary>
		///<param name="setting">The element for which to enumerate valid keys; must be a keyed element</param>
		///<returns>An array of strings containing the valid keys for this element type, or null if the element has no valid keys (i.e. in the case of an error)</returns>
		public abstract string[] GetKeys(SettingsSchemaObject setting);

		///<summary>Initializes a new instance of the SettingsBase class</summary>
		///<param name="manager">The SettingsManager instance that owns this source</param>
		public SettingsBase(SettingsManager manager) {
			// Derived sources read the Schema and Manager properties through this field, so a
			// source built with the parameterless constructor has neither until the field is set.
			this._manager = manager;
		}

		///<summary>Initializes a new instance of the SettingsBase class</summary>
		public SettingsBase() {
		}

		///<summary>Gets or sets the source that this SettingsBase uses to resolve settings; may be a URI or an actual source such as a database connection string</summary>
		public string Source {
			get { return this._source; }
			set { this._source = value; }
		}

		///<summary>Gets or sets how settings are isolated for this source</summary>
		public virtual SettingIsolation Isolation {
			// Virtual so a derived source can map isolation to its own storage. XmlSettings reads
			// the Application and AllUsers flags when it first creates a file.
			get { return this._isolation; }
			set { this._isolation = value; }
		}

		///<summary>Gets or sets whether the source MUST exist; by default (false), a source is optional and if it does not exist will be ignored</summary>
		public bool MustExist {
			get { return this._mustExist; }
			set { this._mustExist = value; }
		}

		///<summary>Gets or sets whether changes to the underlying source will be automatically noticed</summary>
		public bool MonitorChanges {
			get { return this._monitorChanges; }
			set { this._monitorChanges = value; }
		}

		///<summary>Gets or sets whether settings managed by this source are read-only; the base implementation is always read-only and ignores assignments</summary>
		public virtual bool IsReadOnly {
			// This is a constant. Any source that can write must override both accessors, or
			// SaveSetting callers checking this will always refuse.
			get { return true; }
			set { }
		}

		///<summary>Gets the schema</summary>
		public SettingsSchema Schema {
			get {
				// A source without an owning manager has no schema, so callers must handle null
				// here.
				if(this._manager != null) return this._manager.Schema;
				return null;
			}
		}

		///<summary>Gets the manager</summary>
		public SettingsManager Manager {
			get { return this._manager; }
		}

		///<summary>Checks whether the remote settings have changed</summary>
		public virtual RetrievedSetting RecheckSetting(RetrievedSetting setting) {
			// The base source never detects outside changes, so the caller's existing result stays
			// valid.
			return setting;
		}

		///<summary>Saves a setting</summary>
		///<param name="setting">The element or value</param>
		///<param name="key">The key of the element to save; null to save a global element or value</param>
		///<param name="existingSetting">The existing setting information as retrieived by GetSetting, to use for optimization</param>
		///<param name="value">The value to save</param>
		///<param name="throwOnError">True to throw an exception on error</param>
		///<returns>True if the setting was probably changed; false if not</returns>
		public virtual bool SaveSetting(SettingsSchemaObject setting, string key, RetrievedSetting existingSetting, object value, bool throwOnError) {
			// The base source cannot write, so it either signals this or reports that nothing
			// changed.
			if(throwOnError) throw new NotSupportedException();
			return false;
		}
	}
}
