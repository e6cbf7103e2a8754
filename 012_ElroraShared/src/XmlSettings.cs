using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elrora.Shared {
	///<summary>An XML-backed set of settings</summary>
	public class XmlSettings : SettingsBase {
		private bool _checkedForFile;
		private bool _needReload;
		private bool _fileExisted;
		/// <summary>
		/// This is a three-state flag: 0 means not yet determined, 1 means read-only and -1 means
		/// writable. The IsReadOnly getter triggers a load only while it is 0.
		/// </summary>
		private int _isReadOnly = 0;
		private XmlNode _node;
		private FileSystemWatcher[] _fileWatchers;
		private FileSystemEventHandler _fswHandler;

		///<summary>Initializes a new instance of the XmlSettings class</summary>
		public XmlSettings() {
		}

		///<summary>Gets or sets whether this XML file is read-only</summary>
		public override bool IsReadOnly {
			get {
				if(this._isReadOnly == 0) this.LoadNodeInternal(false);
				return this._isReadOnly == 1;
			}
			set {
				// Assigning false leaves the current state unchanged, so a source can be forced
				// read-only but never forced writable.
				if(value) this._isReadOnly = 1;
			}
		}

		///<summary>Indicates the XML Node that contains settings</summary>
		///<remarks>This node may be null</remarks>
		protected XmlNode Node {
			get { return this._node; }
			set { this._node = value; }
		}

		///<summary>Indicates the path to the file used to back this XML settings instance</summary>
		protected virtual string GetFilePath() {
			string uri;
			if(this._node == null) uri = this.Source;
			else uri = this._node.OwnerDocument.BaseURI;
			if(uri == null || uri.Length == 0) uri = this.Source;
			if(uri != null && uri.StartsWith(Uri.UriSchemeFile)) {
				uri = uri.Substring(Uri.UriSchemeFile.Length + Uri.SchemeDelimiter.Length + 1);
			}
			// Path.Combine returns the second path unchanged when it is rooted, so absolute
			// sources ignore RootFolder.
			return Path.Combine(this.Manager.RootFolder, uri);
		}

		private void LoadNodeInternal(bool throwOnError) {
			// The && binds tighter than the ||, so this loads either when nothing is cached and no
			// check has completed, or when a watcher has flagged a reload.
			if(this._node == null && !this._checkedForFile || this._needReload) {
				// Only a throwing load marks the file as checked. The non-throwing load from
				// IsReadOnly leaves the next GetSetting free to retry and report errors.
				this._checkedForFile = throwOnError;
				this._node = this.LoadNode(throwOnError);
				this._needReload = false;
				if(this._node != null) {
					//Determine whether this node is read-only
					string filePath = this.GetFilePath();
					this._fileExisted = File.Exists(filePath);
					if(filePath == null)
						this._isReadOnly = 1;
					else this._isReadOnly = filePath.Length > 2 && filePath[1] == ':' ? -1 : 1; //-1 for absolute (surely not read-only), 1 for relative (surely read-only)
					if(this._isReadOnly == -1 && this._fileExisted) {
						if((File.GetAttributes(filePath)&FileAttributes.ReadOnly) != 0) {
							this._isReadOnly = 1;
						}
						else
							try {
								// Opening for write is the real test, because a file without the
								// ReadOnly attribute can still be locked or denied by permissions.
								using(File.OpenWrite(filePath)) { }
							}
							catch { this._isReadOnly = 1; }
					}
					ArrayList files = new ArrayList();
					foreach(XmlNode includer in this._node.SelectNodes("//*[@include]")) {
						// Include paths are resolved against the folder of the main file, not
						// RootFolder.
						string include = Path.Combine(Path.GetDirectoryName(filePath), includer.Attributes["include"].Value);
						if(File.Exists(include)) {
							XmlDocument imported = new XmlDocument();
							imported.Load(include);
							//Just include the root's contents
							if(imported.DocumentElement.LocalName == includer.LocalName)
								foreach(XmlNode child in imported.DocumentElement.ChildNodes) {
									XmlNode import = includer.OwnerDocument.ImportNode(child, true);
									XmlAttribute att = includer.OwnerDocument.CreateAttribute("imported");
									// This marker lets watcher_Changed strip copied nodes again,
									// so they are not duplicated when re-imported.
									att.Value = "true";
									import.Attributes.Append(att);
									includer.AppendChild(import);
								}
						}
						// A missing include is still watched, so creating it later triggers a
						// reload.
						files.Add(include);
					}
					files.Add(filePath);
					if(this.MonitorChanges) {
						// Old watchers are disposed before new ones are made, so a reload does not
						// leave duplicate event sources.
						if(this._fileWatchers != null) foreach(IDisposable iD in this._fileWatchers) iD.Dispose();
						if(this._fswHandler == null) this._fswHandler = new FileSystemEventHandler(this.watcher_Changed);
						this._fileWatchers = new FileSystemWatcher[files.Count];
						for(int i = 0; i < files.Count; i++) {
							string filename = files[i] as string;
							FileSystemWatcher fsw = new FileSystemWatcher(Path.GetDirectoryName(filename), Path.GetFileName(filename));
							fsw.Changed += this._fswHandler;
							fsw.Deleted += this._fswHandler;
							fsw.Created += this._fswHandler;
							// Only renames, creations, deletions and writes are observed.
							// Attribute or size-only changes do not raise events.
							fsw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
							fsw.EnableRaisingEvents = true;
							this._fileWatchers[i] = fsw;
						}
					}
				}
			}
		}

		private void watcher_Changed(object sender, FileSystemEventArgs e) {
			// The flag is only acted on by the next load, save or RecheckSetting. This handler
			// does not reload anything itself.
			this._needReload = true;
			//Remove all included files
			if(this._node != null) {
				foreach(XmlNode n in this._node.SelectNodes("//*[@imported]")) {
					n.ParentNode.RemoveChild(n);
				}
			}
			this.Manager.OnSourceChanged(EventArgs.Empty);
		}

		///<summary>Loads the node associated with this XML settings instance</summary>
		///<param name="throwOnError">True to throw an exception when there is a problem loading this file; false to simply discard any errors</param>
		protected virtual XmlNode LoadNode(bool throwOnError) {
			try {
				string filePath = this.GetFilePath();
				// A missing file returns null without an exception, so it is not marked read-only
				// here. An empty path falls through to Load and lands in the catch.
				if(filePath != null && filePath.Length > 0 && !File.Exists(filePath)) return null;
				this._fileExisted = true;
				XmlDocument doc = new XmlDocument();
				doc.Load(filePath);
				return doc.DocumentElement;
			}
			catch(Exception ex) {
				this._isReadOnly = 1;
				if(this.MustExist) {
					if(throwOnError) throw new SettingsException("E_SettingsSourceMissing", ex, this.Source);
					// This keeps an optional-failure source retrying on each lookup, so a file
					// that appears later is picked up.
					this._checkedForFile = false; //otherwise, we won't check every time GetSetting is called
				}
				return null;
			}
		}

		///<summary>Gets the setting matching setting using the Path</summary>
		public override RetrievedSetting GetSetting(SettingsSchemaObject setting, string key) {
			//If we know for certain that no valid node exists in this instance, stop now
			if(this._checkedForFile && this._node == null) return null;
			this.LoadNodeInternal(true);
			if(this._node == null) return null;
			if(setting.AllowMultiple) {
				XmlNodeList nodes = null;
				if(setting is SettingsSchemaValue) {
					int index = setting.Path.LastIndexOf('@');
					string att = setting.Path.Substring(index+1);
					Array a;
					XmlNode node = this.GetElementNode(key, ((SettingsSchemaValue)setting).Element);
					if(node == null || node.Attributes.Count == 0) return null;
					// The array is sized for every attribute on the node and trimmed later to the
					// matching ones. For example, 5 attributes with 3 starting with the name gives
					// a final length of 3.
					a = Array.CreateInstance(setting.ValueType, node.Attributes.Count);
					int actualCount = 0;
					ArrayList matchingNames = new ArrayList();
					foreach(XmlAttribute attribute in node.Attributes) {
						// Multi-value attributes share a name prefix taken from after the last '@'
						// in the path, such as item1 and item2 for "@item".
						if(attribute.Name.StartsWith(att)) matchingNames.Add(attribute.Name);
					}
					matchingNames.Sort(new SmartSortComparer(att));
					foreach(string matchingName in matchingNames) {
						XmlAttribute attribute = node.Attributes[matchingName];
						if(setting.ValueType == typeof(string)) {
							// Only string values get variable replacement; other types are
							// converted from the raw text.
							a.SetValue(setting.Manager.ReplaceVariables(attribute.Value), actualCount++);
						}
						else {
							a.SetValue(setting.ConvertFromString(attribute.Value), actualCount++);
						}
					}
					if(actualCount != a.Length) {
						Array b = Array.CreateInstance(setting.ValueType, actualCount);
						Array.Copy(a, b, actualCount);
						a = b;
					}
					return new RetrievedSetting(setting, key, a, this) { Tag = node };
				}
				else if(setting is SettingsSchemaElement && ((SettingsSchemaElement)setting).RequiresKey) {
					XmlNode node = this.GetElementNode(key, (SettingsSchemaElement)setting);
					if(node == null) return null;
					// A keyed element yields no value of its own. The located node is carried in
					// Tag for later saves.
					return new RetrievedSetting(setting, key, null, this) { Tag = node };
				}
				else {
					nodes = this._node.SelectNodes(setting.Path.Replace('\\', '/'));
					if(nodes == null || nodes.Count == 0) return null;
					Array a = Array.CreateInstance(setting.ValueType, nodes.Count);
					int actualCount = 0;
					foreach(XmlNode node in nodes) {
						if(setting.ValueType == typeof(string)) {
							a.SetValue(setting.Manager.ReplaceVariables(node.InnerXml), actualCount++);
						}
						else {
							a.SetValue(setting.ConvertFromString(node.InnerXml), actualCount++);
						}
					}
					return new RetrievedSetting(setting, key, a, this) { Tag = nodes };
				}
			}
			else {
				XmlNode node = this.GetElementNode(key, setting);
				if(node == null) return null;
				string value;
				if(setting is SettingsSchemaValue) value = node.Value;
				else value = node.InnerXml;
				// Single values are returned without variable replacement, unlike string lists.
				return new RetrievedSetting(setting, key, setting.ConvertFromString(value), this) { Tag = node };
			}
		}

		private XmlNode GetElementNode(string key, SettingsSchemaObject setting) {
			//Loop up all the elements involved in getting to the value
			SettingsSchemaElement element = setting as SettingsSchemaElement;
			SettingsSchemaValue value = null;
			if(element == null) {
				value = setting as SettingsSchemaValue;
				element = value.Element;
			}
			StringBuilder xPath = new StringBuilder();
			// The path is built innermost first by inserting at the front. For example, Item under
			// keyed Group becomes Group[@id='k']/Item. Every keyed level uses the same key.
			for(SettingsSchemaElement iterator = element; iterator != null; iterator = iterator.ParentElement) {
				if(xPath.Length > 0) xPath.Insert(0, '/');
				if(iterator.Key != null) {
					xPath.Insert(0, "']");
					xPath.Insert(0, key);
					xPath.Insert(0, "='");
					xPath.Insert(0, iterator.Key);
					xPath.Insert(0, "[@");
				}
				xPath.Insert(0, iterator.Name);
			}
			XmlNode node = this._node.SelectSingleNode(xPath.ToString());
			// For a value, the result is the attribute node, and it is null if the element exists
			// without that attribute.
			if(node != null && value != null) node = node.Attributes[value.Name];
			return node;
		}

		///<summary>Enumerates all valid keys for a keyed element</summary>
		public override string[] GetKeys(SettingsSchemaObject setting) {
			if(this._checkedForFile && this._node == null) return null;
			this.LoadNodeInternal(true);
			if(this._node == null) return null;
			SettingsSchemaElement element = setting as SettingsSchemaElement;
			SettingsSchemaElement top = element;
			if(element == null) return null;
			if(!element.RequiresKey) return null;
			//Loop up all the elements involved in getting to the value
			StringBuilder xPath = new StringBuilder();
			// No key predicates are added here, so elements under every parent key are collected.
			for(; element != null; element = element.ParentElement) {
				if(xPath.Length > 0) xPath.Insert(0, '/');
				xPath.Insert(0, element.Name);
			}
			XmlNodeList nodes = this._node.SelectNodes(xPath.ToString());
			if(nodes == null || nodes.Count == 0) return null;
			ArrayList keys = new ArrayList();
			foreach(XmlNode node in nodes) {
				if(node.Attributes[top.Key] != null) {
					keys.Add(node.Attributes[top.Key].Value);
				}
			}
			// An element set where no node carries the key attribute returns null, not an empty
			// array.
			if(keys.Count > 0) return keys.ToArray(typeof(string)) as string[];
			return null;
		}

		///<summary>Saves a setting</summary>
		///<param name="setting">The element or value</param>
		///<param name="key">The key of the element to save; null to save a global element or value</param>
		///<param name="existingSetting">The existing setting information as retrieived by GetSetting, to use for optimization</param>
		///<param name="value">The value to save</param>
		///<param name="throwOnError">True to throw an exception on error</param>
		///<returns>True if the setting was probably changed; false if not</returns>
		public override bool SaveSetting(SettingsSchemaObject setting, string key, RetrievedSetting existingSetting, object value, bool throwOnError) {
			if(setting == null) throw new ArgumentNullException("setting");
			if(this.IsReadOnly) {
				if(throwOnError) throw new SettingsException("E_SettingsReadOnly", null, this.Source);
				return false;
			}
			if(this._needReload) {
				// The cached document is dropped so the edit is applied to a fresh read of the
				// changed file rather than overwriting it with stale content.
				this._node = null;
				this._checkedForFile = false;
				this._needReload = false;
			}
			if(setting.AllowMultiple) {
				//See if we can convert it to an attribute
				if(setting is SettingsSchemaValue) {
					XmlNode node = null;
					if(existingSetting != null) node = existingSetting.Tag as XmlNode;
					if(node == null) node = this.CreateRootNode(setting, key, throwOnError, true);
					int index = setting.Path.LastIndexOf('@');
					string att = setting.Path.Substring(index+1);
					//Remove all existing matching attributes
					for(int i = 0; i < node.Attributes.Count; i++) {
						XmlAttribute attribute = node.Attributes[i];
						if(attribute.Name.StartsWith(att)) {
							node.Attributes.Remove(attribute);
							// Removing an attribute shifts later ones down, so the index is
							// stepped back to avoid skipping one.
							i--;
						}
					}
					if(value != null) {
						if(value is Array) {
							int j = 1;
							foreach(object o in ((Array)value)) {
								// Numbering restarts at 1 on every save. For example, an array of
								// 3 becomes item1, item2 and item3.
								XmlAttribute newAtt = node.OwnerDocument.CreateAttribute(att + j++.ToString());
								newAtt.Value = setting.ConvertToString(o);
								node.Attributes.Append(newAtt);
							}
						}
						else {
							XmlAttribute newAtt = node.OwnerDocument.CreateAttribute(att + "1");
							newAtt.Value = setting.ConvertToString(value);
							node.Attributes.Append(newAtt);
						}
					}
				}
				else {
					XmlNodeList nodes = null;
					if(existingSetting != null) nodes = existingSetting.Tag as XmlNodeList;
					this.LoadNodeInternal(throwOnError);
					if(value == null) {
						// With no document loaded there is nothing to remove, and no file is
						// written.
						if(this._node == null) return true;
						if(nodes != null) {
							//Remove the whole nodes collection
							foreach(XmlNode node in nodes) {
								if(node != null && node.ParentNode != null) node.ParentNode.RemoveChild(node);
							}
						}
						else {
							XmlNode node = existingSetting != null ? existingSetting.Tag as XmlNode : null;
							if(node != null && node.ParentNode != null) node.ParentNode.RemoveChild(node);
						}
					}
					else {
						if(nodes == null && this._node != null) {
							nodes = this._node.SelectNodes(setting.Path.Replace('\\', '/'));
						}
						if(nodes != null) {
							foreach(XmlNode node in nodes) {
								if(node != null && node.ParentNode != null) node.ParentNode.RemoveChild(node);
							}
						}
						if(value is Array) {
							foreach(object o in ((Array)value)) {
								XmlNode node = this.CreateRootNode(setting, key, throwOnError, true);
								node.InnerXml = setting.ConvertToString(o);
							}
						}
						else {
							XmlNode node = this.CreateRootNode(setting, key, throwOnError, false);
							node.InnerXml = setting.ConvertToString(value);
						}
					}
				}
			}
			else {
				XmlNode node = null;
				if(existingSetting != null) node = existingSetting.Tag as XmlNode;
				if(node == null) node = this.CreateRootNode(setting, key, throwOnError, false);
				if(setting is SettingsSchemaElement) node.InnerXml = setting.ConvertToString(value);
				else node.Value = setting.ConvertToString(value);
			}
			string filePath = this.GetFilePath();
			string folder = Path.GetDirectoryName(filePath);
			// Saving to a new location needs the folder first, because XmlDocument.Save does not
			// create directories.
			if(!Directory.Exists(folder)) Directory.CreateDirectory(folder);
			// The counter is incremented in the condition, so attempts see j = 1, 2 and 3, with
			// waits of 1, 2 and then 3 seconds after each IOException.
			for(int j = 0; j++ < 3; ) {
				try {
					this._node.OwnerDocument.Save(filePath);
				}
				catch(IOException) {
					System.Threading.Thread.Sleep(1000 * j);
					continue;
				}
				break;
			}
			// Shared isolation levels open up access only when this save created the file. Setting
			// _fileExisted afterwards keeps it to one grant.
			if((this.Isolation&(SettingIsolation.Application|SettingIsolation.AllUsers)) != 0 && !this._fileExisted) {
				Toolbox.GrantEveryoneAccess(filePath);
			}
			this._fileExisted = true;
			return true;
		}

		///<summary>Creates the XML node that setting is contained in</summary>
		protected virtual XmlNode CreateRootNode(SettingsSchemaObject setting, string key, bool throwOnError, bool createNew) {
			//First, load the node if we can, without causing a file IO error
			this.LoadNodeInternal(throwOnError);
			//Create the settings node if need be
			if(this._checkedForFile && this._node == null) this.CreateSettingsNode();
			//Loop up all the elements involved in getting to the value
			ArrayList path = new ArrayList();
			SettingsSchemaValue val = setting as SettingsSchemaValue;
			SettingsSchemaElement element = val == null ? setting as SettingsSchemaElement : val.Element;
			for(SettingsSchemaElement iterator = element; iterator != null; iterator = iterator.ParentElement) {
				path.Add(iterator);
			}
			//Iterate from root->intermediates node, creating missing nodes as we go
			XmlNode node = null;
			XmlNode parent = this._node;
			XmlDocument doc = this._node.OwnerDocument;
			// The path list holds the innermost element first, so walking it backwards creates
			// parents before children.
			for(int j = path.Count - 1; j >= 0; j--) {
				SettingsSchemaElement elt = path[j] as SettingsSchemaElement;
				string xPath;
				if(elt.Key != null) xPath = elt.Name + "[@" + elt.Key + "='" + key + "']";
				else xPath = elt.Name;
				node = parent.SelectSingleNode(xPath);
				if(node == null) {
					node = doc.CreateElement(elt.Name);
					parent.AppendChild(node);
					if(elt.Key != null) {
						XmlAttribute att = doc.CreateAttribute(elt.Key);
						att.Value = key;
						node.Attributes.Append(att);
					}
				}
				parent = node;
			}
			if(val != null && !setting.AllowMultiple) {
				// Appending an attribute with an existing name replaces the old one, so the
				// returned node is always the live attribute.
				node = doc.CreateAttribute(val.Name);
				parent.Attributes.Append(node as XmlAttribute);
			}
			return node;
		}

		///<summary>Creates the root Settings node in a new XML document</summary>
		protected virtual void CreateSettingsNode() {
			XmlDocument doc = new XmlDocument();
			doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
			this._node = doc.CreateElement("Settings");
			doc.AppendChild(this._node);
		}

		///<summary>Reloads the setting if the underlying file has changed</summary>
		public override RetrievedSetting RecheckSetting(RetrievedSetting setting) {
			// A watcher flagged a change, so the cache is discarded and the setting is looked up
			// again from the file.
			if(this._needReload) {
				this._node = null;
				this._checkedForFile = false;
				this._needReload = false;
				return this.GetSetting(setting.SchemaObject, setting.Key);
			}
			return setting;
		}
	}
}
