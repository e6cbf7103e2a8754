/*
 * Holds the application's cached settings for the Dom area: getting-started options, component
 * entries keyed by type string, and the recent-files list. Each property reads its value from
 * SettingsManager.Application on the first get and keeps it in a static or per-instance field. A
 * setter updates that field under a lock on the DomSettings type and writes the value back
 * depending on PersistChanges. The nested types call _Touch so that the outer static constructor
 * has merged this assembly's settings before they read anything. SourceChanged handlers reset the
 * static caches so that later gets reread from the new source.
 */
using System;
using System.ComponentModel;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public class DomSettings {

		/// <summary>
		/// ThrowOnError is passed to every settings write below. PersistChanges decides whether a
		/// string or int setter writes through or only updates its cache, and it is handed on to
		/// SetBooleanAsInt for the boolean setters.
		/// </summary>
		public static bool ThrowOnError = true, PersistChanges = true;

		static DomSettings() {
			// Merging the assembly's settings here means they are registered before any nested
			// getter can run, because each nested type reaches this constructor through _Touch.
			SettingsManager.Application.Merge(typeof(DomSettings).Assembly);
			SettingsManager.Application.SourceChanged += new EventHandler(HandleSourceChanged);
		}

		private static void HandleSourceChanged(object sender, EventArgs e) {
		}

		/// <summary>
		/// The body is empty on purpose: calling any static member of DomSettings makes the runtime
		/// run its static constructor first, so callers use this only to force that ordering.
		/// </summary>
		private static void _Touch() { }

		public class Dom {
			/// <summary>
			/// _Touch runs before the subscription, so the outer type's settings are merged by the
			/// time this handler can fire.
			/// </summary>
			static Dom() { _Touch(); SettingsManager.Application.SourceChanged += new EventHandler(HandleSourceChanged); }
			private static void HandleSourceChanged(object sender, EventArgs e) {
				// Setting each cache back to its "not loaded" marker makes the next get query the
				// new settings source.
				_showGettingStarted = -1;
				_closeGettingStartedAfterOpen = -1;
				_lastGettingStartedTab = null;
			}

			private static ComponentsWrapper _Components = new ComponentsWrapper();
			public static ComponentsWrapper Components { get { return _Components; } }

			/// <summary>
			/// The value -1 means the setting has not been read yet, 1 means true and any other
			/// value means false. For example, if 0 is read it is cached, the getter returns false,
			/// and later gets skip the lookup.
			/// </summary>
			private static int _showGettingStarted = -1;
			public static bool ShowGettingStarted {
				get {
					// Getters take no lock, and only the first read after startup or after a
					// source change queries SettingsManager.
					if (_showGettingStarted == -1) _showGettingStarted = SettingsManager.Application.GetBooleanAsInt(@"Dom\@showGettingStarted");
					return _showGettingStarted == 1;
				}
				set {
					// The cache stores the int that SetBooleanAsInt returns rather than converting
					// value itself.
					lock (typeof(DomSettings)) _showGettingStarted = SettingsManager.Application.SetBooleanAsInt(@"Dom\@showGettingStarted", value, ThrowOnError, PersistChanges);
				}
			}

			private static int _closeGettingStartedAfterOpen = -1;
			public static bool CloseGettingStartedAfterOpen {
				get {
					if (_closeGettingStartedAfterOpen == -1) _closeGettingStartedAfterOpen = SettingsManager.Application.GetBooleanAsInt(@"Dom\@closeGettingStartedAfterOpen");
					return _closeGettingStartedAfterOpen == 1;
				}
				set {
					lock (typeof(DomSettings)) _closeGettingStartedAfterOpen = SettingsManager.Application.SetBooleanAsInt(@"Dom\@closeGettingStartedAfterOpen", value, ThrowOnError, PersistChanges);
				}
			}

			/// <summary>
			/// null marks "not read yet", so if the stored setting is itself null, every get
			/// queries SettingsManager again.
			/// </summary>
			private static string _lastGettingStartedTab = null;
			public static string LastGettingStartedTab {
				get {
					if (_lastGettingStartedTab == null) _lastGettingStartedTab= (string)SettingsManager.Application.GetSetting(@"Dom\@lastGettingStartedTab");
					return _lastGettingStartedTab;
				}
				set {
					lock (typeof(DomSettings)) {
						_lastGettingStartedTab = value;
						// With PersistChanges off, the new value lives only in this field and is
						// dropped by the next SourceChanged reset.
						if (PersistChanges) SettingsManager.Application.SetSetting(@"Dom\@lastGettingStartedTab", value, ThrowOnError);
					}
				}
			}

			/// <summary>
			/// One component entry, identified by the type string in __key. Every property reads
			/// its attribute under Dom\Component for that key and caches it in this instance.
			/// </summary>
			public class Component {
				/// <summary>
				/// _Touch makes sure the outer static constructor has merged the settings before
				/// this instance reads any attribute.
				/// </summary>
				public Component(string type) { __key = type; _Touch(); }

				public string Path {
					get {
						if (_path == null) _path = (string)SettingsManager.Application.GetSetting(@"Dom\Component\@path", __key);
						return _path;
					}
					set {
						lock (typeof(DomSettings)) {
							_path = value;
							if (PersistChanges) SettingsManager.Application.SetSetting(@"Dom\Component\@path", __key, value, ThrowOnError);
						}
					}
				}
				public bool Initialized {
					get {
						if (_initialized == -1) _initialized = SettingsManager.Application.GetBooleanAsInt(@"Dom\Component\@initialized", __key);
						return _initialized == 1;
					}
					set {
						lock (typeof(DomSettings)) _initialized = SettingsManager.Application.SetBooleanAsInt(@"Dom\Component\@initialized", __key, value, ThrowOnError, PersistChanges);
					}
				}
				public bool Load {
					get {
						if (_load == -1) _load = SettingsManager.Application.GetBooleanAsInt(@"Dom\Component\@load", __key);
						return _load == 1;
					}
					set {
						lock (typeof(DomSettings)) _load = SettingsManager.Application.SetBooleanAsInt(@"Dom\Component\@load", __key, value, ThrowOnError, PersistChanges);
					}
				}
				public string Type {
					get {
						if (_type == null) _type = (string)SettingsManager.Application.GetSetting(@"Dom\Component\@type", __key);
						return _type;
					}
					set {
						lock (typeof(DomSettings)) {
							_type = value;
							if (PersistChanges) SettingsManager.Application.SetSetting(@"Dom\Component\@type", __key, value, ThrowOnError);
						}
					}
				}
				public bool BuiltIn {
					get {
						if (_builtIn == -1) _builtIn = SettingsManager.Application.GetBooleanAsInt(@"Dom\Component\@builtIn", __key);
						return _builtIn == 1;
					}
					set {
						lock (typeof(DomSettings)) _builtIn = SettingsManager.Application.SetBooleanAsInt(@"Dom\Component\@builtIn", __key, value, ThrowOnError, PersistChanges);
					}
				}
				public bool Hidden {
					get {
						if (_hidden == -1) _hidden = SettingsManager.Application.GetBooleanAsInt(@"Dom\Component\@hidden", __key);
						return _hidden == 1;
					}
					set {
						lock (typeof(DomSettings)) _hidden = SettingsManager.Application.SetBooleanAsInt(@"Dom\Component\@hidden", __key, value, ThrowOnError, PersistChanges);
					}
				}
				public string Name {
					get {
						if (_name == null) _name = (string)SettingsManager.Application.GetSetting(@"Dom\Component\@name", __key);
						return _name;
					}
					set {
						lock (typeof(DomSettings)) {
							_name = value;
							if (PersistChanges) SettingsManager.Application.SetSetting(@"Dom\Component\@name", __key, value, ThrowOnError);
						}
					}
				}
				public string Description {
					get {
						if (_description == null) _description = (string)SettingsManager.Application.GetSetting(@"Dom\Component\@description", __key);
						return _description;
					}
					set {
						lock (typeof(DomSettings)) {
							_description = value;
							if (PersistChanges) SettingsManager.Application.SetSetting(@"Dom\Component\@description", __key, value, ThrowOnError);
						}
					}
				}

				private string __key, _path, _type, _name, _description;
				/// <summary>
				/// These per-instance -1 markers follow the same rule as the static ones. No
				/// SourceChanged handler here resets them, so an instance keeps its cached values
				/// for as long as it lives.
				/// </summary>
				private int _initialized = -1, _load = -1, _builtIn = -1, _hidden = -1;
			}

			/// <summary>
			/// Hidden from editor completion lists. Callers reach it through Dom.Components.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			public class ComponentsWrapper : KeyedWrapper {
				public ComponentsWrapper() : base(@"Dom\Component", typeof(Component)) {}
				/// <summary>
				/// The indexer hides the base one and casts whatever GetObject returns for the key
				/// to Component.
				/// </summary>
				public new Component this[string type] { get { return (Component)base.GetObject(type); } }
				/// <summary>
				/// A new Component is built for the key and stored through SetObject, and whatever
				/// SetObject returns is cast and handed back.
				/// </summary>
				public Component Add(string type) { return (Component)base.SetObject(type, new Component(type), DomSettings.ThrowOnError); }
				/// <summary>
				/// Storing null under the key is how an entry is removed.
				/// </summary>
				public void Delete(string type) { base.SetObject(type, null, DomSettings.ThrowOnError); }
			}

			public class RecentFiles {
				static RecentFiles() { _Touch(); SettingsManager.Application.SourceChanged += new EventHandler(HandleSourceChanged); }
				private static void HandleSourceChanged(object sender, EventArgs e) {
					_mru = null;
					_maxCount = null;
					_windowCount = null;
				}

				private static string[] _mru = null;
				public static string[] Mrus {
					get {
						if (_mru == null) _mru = (string[])SettingsManager.Application.GetSetting(@"Dom\RecentFiles\@mru");
						return _mru;
					}
					set {
						lock (typeof(DomSettings)) {
							_mru = value;
							if (PersistChanges) SettingsManager.Application.SetSetting(@"Dom\RecentFiles\@mru", value, ThrowOnError);
						}
					}
				}

				/// <summary>
				/// These fields are typed object so that null can mean "not read yet", since every
				/// int value could be a real count.
				/// </summary>
				private static object _maxCount, _windowCount;

				public static int MaxCount {
					get {
						// The stored setting is unboxed to int when it is first read, and the
						// boxed copy is reused by later gets.
						if (_maxCount == null) _maxCount = (int)SettingsManager.Application.GetSetting(@"Dom\RecentFiles\@maxCount");
						return (int)_maxCount;
					}
					set {
						lock (typeof(DomSettings)) {
							_maxCount = value;
							if (PersistChanges) SettingsManager.Application.SetSetting(@"Dom\RecentFiles\@maxCount", value, ThrowOnError);
						}
					}
				}
				public static int WindowCount {
					get {
						if (_windowCount == null) _windowCount = (int)SettingsManager.Application.GetSetting(@"Dom\RecentFiles\@windowCount");
						return (int)_windowCount;
					}
					set {
						lock (typeof(DomSettings)) {
							_windowCount = value;
							if (PersistChanges) SettingsManager.Application.SetSetting(@"Dom\RecentFiles\@windowCount", value, ThrowOnError);
						}
					}
				}
			}
		}
	}
}
