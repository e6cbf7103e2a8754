/*
 * Resolves named settings, as defined by a settings schema, against an ordered list of setting
 * sources such as config files, XML files and registry keys, and caches what it finds per setting
 * name. A read checks its arguments, picks an isolation order, takes cached entries for the name
 * and key, creates the sources from the schema if none exist yet, and then walks the isolations in
 * order, trying the cache before the sources. When nothing is found it falls back to the schema
 * default, then to a missing-setting error for required settings, and finally to a zero value.
 * Writes go to the first writable source that already holds the value, or else to the first
 * writable source allowed for the setting. Process-wide static state includes the lazily created
 * Application manager and cached flags about the hosting environment, and ReplaceVariables expands
 * bracketed tokens in source paths and string values.
 */
namespace Elrora.Shared {

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

public partial class SettingsManager {

	// Settings sources are search in ascending order
	static public readonly SettingIsolation[] IsolationUserFirst = new SettingIsolation[]{
		SettingIsolation.ApplicationStartup,
		SettingIsolation.User | SettingIsolation.Roaming,
		SettingIsolation.AllUsers,
		SettingIsolation.Application,
		SettingIsolation.Config,
		SettingIsolation.BuiltIn
	};

	/// <summary>
	/// Holds the same six entries as IsolationUserFirst, but Application and AllUsers come before
	/// the user scope; both orders start with ApplicationStartup and end with BuiltIn.
	/// </summary>
	static public readonly SettingIsolation[] IsolationApplicationFirst = new SettingIsolation[]{
		SettingIsolation.ApplicationStartup,
		SettingIsolation.Application,
		SettingIsolation.AllUsers,
		SettingIsolation.User | SettingIsolation.Roaming,
		SettingIsolation.Config,
		SettingIsolation.BuiltIn
	};

	/// <summary>
	/// Chosen on each access: members of the local Administrators role get the application-first
	/// order, and every other caller, along with any exception while querying the Windows identity,
	/// gets the user-first order.
	/// </summary>
	static public SettingIsolation[] IsolationDefault
	{
		get {
			try {
				WindowsIdentity currIdentity = WindowsIdentity.GetCurrent();
				WindowsPrincipal principal = new WindowsPrincipal(currIdentity);
				if (principal.IsInRole(WindowsBuiltInRole.Administrator))
					return IsolationApplicationFirst;
				return IsolationUserFirst;
			} catch (Exception) {
				return IsolationUserFirst;
			}
		}
	}


	/// <summary>
	/// Leaves every field unset, so instances can only be built through the public constructor.
	/// </summary>
	private SettingsManager() {}
	
	/// <summary>
	/// A null assembly falls back to the entry assembly, which can itself be null;
	/// GetApplicationSchema then yields an empty schema. The source collection starts empty and is
	/// filled later by LoadSettingSources.
	/// </summary>
	public SettingsManager(Assembly assembly, bool validateOnLoad) {
		if (assembly==null)
			assembly = System.Reflection.Assembly.GetEntryAssembly();

		_assembly = assembly;
		_validateOnLoad = validateOnLoad;
		_sources = new SettingsCollection(this);
	}

	/// <summary>
	/// Raised by GetRetrievedSetting when a cached value from a monitored source turns out to have
	/// changed on re-check.
	/// </summary>
	public event EventHandler SourceChanged;

	/// <summary>
	/// Passes this manager as the sender to every subscribed handler.
	/// </summary>
	protected internal virtual void OnSourceChanged(EventArgs e) {
		if (this.SourceChanged != null)
			this.SourceChanged(this, e);
	}


	// true if we know for certain that we have an HttpContext
	[ThreadStatic]
	private static int _threadIsWeb = 0;

	// Is IIS around? Cache the value
	private static int _isServiceRequest = -1;
	/// <summary>
	/// The three ints below are tri-state: -1 means not computed yet, 0 means false and 1 means
	/// true. _iisIsAvailable is set only by InitLib, so until that runs it stays -1 and
	/// IisIsAvailable reports false.
	/// </summary>
	private static int _iisIsAvailable = -1;
	private static int _isTerminalServices = -1;
	/// <summary>
	/// Read only when the Application singleton is first created, so it must be set before that
	/// first access to take effect.
	/// </summary>
	private static bool _validateOnLoadDefault= false;
	/// <summary>
	/// Created lazily by the Application property under a lock on the type object.
	/// </summary>
	private static SettingsManager _application;// global instance

	/// <summary>
	/// The index passed to GetSystemMetrics in IsTerminalServices; a nonzero result is mapped to 1.
	/// </summary>
	private const int SM_REMOTESESSION = 0x1000;

	// Instance variables


	public string ApplicationKey { get; set; }
	/// <summary>
	/// Stored and exposed through ValidateOnLoad; nothing else in this class reads it.
	/// </summary>
	private bool _validateOnLoad;
	/// <summary>
	/// Stays null until the Schema getter loads it, unless CreateDefaultSchema presets it.
	/// </summary>
	private SettingsSchema _schema;
	private Assembly _assembly;
	/// <summary>
	/// A null value makes RootFolder return the AppDomain base directory.
	/// </summary>
	private string _rootFolder;
	/// <summary>
	/// Filled by LoadSettingSources and by Merge; its order decides which source wins within one
	/// isolation.
	/// </summary>
	private SettingsCollection _sources;
	/// <summary>
	/// Static, so every manager shares it; it drives the [Debug] variable.
	/// </summary>
	private static bool _isDebug;



	// Cache settings retrieved from the settings sources
	private RetrievedSettingCollection _cache = new RetrievedSettingCollection();

	


	/// <summary>
	/// Maps each setting name to an ArrayList of RetrievedSetting entries, one for each key or
	/// source that has been found. The default NameObjectCollectionBase constructor makes name
	/// lookups case-insensitive. Both indexers return only the first entry of the list, and the
	/// string setter collapses the list to the single new value.
	/// </summary>
	public class RetrievedSettingCollection : NameObjectCollectionBase {
		public RetrievedSetting this[int index] {
			get {
				ArrayList list = BaseGet(index) as ArrayList;
				if (list == null)
					return null;
				return list[0] as RetrievedSetting;
			}
		}

		public RetrievedSetting this[string name] {
			get {
				if (name == null)
					throw new ArgumentNullException("name");

				ArrayList list = BaseGet(name) as ArrayList;
				if (list == null)
					return null;
				return list[0] as RetrievedSetting;
			}

			set {
				if (name == null)
					throw new ArgumentNullException("name");
				if (value == null)
					throw new ArgumentNullException("value");

				// Reuses the existing list, so references to it stay valid, but the setter drops
				// every entry for other keys or sources.
				ArrayList list = BaseGet(name) as ArrayList;
				if (list == null) {
					list = new ArrayList();
					BaseSet(name, list);
				} else
					list.Clear();
				list.Add(value);
			}
		}


		/// <summary>
		/// Adds the entry alongside any others for the same name; an entry the list already
		/// Contains is not added twice.
		/// </summary>
		public void Add(RetrievedSetting setting) {
			if (setting == null)
				throw new ArgumentNullException("setting");

			ArrayList list = BaseGet(setting.Name) as ArrayList;
			if (list == null) {
				list = new ArrayList();
				BaseSet(setting.Name, list);
			}

			if (!list.Contains(setting))
				list.Add(setting);
		}

		/// <summary>
		/// Leaves the name's list in place even when it becomes empty; GetValues treats an empty
		/// list the same as an absent one.
		/// </summary>
		public void Remove(RetrievedSetting setting) {
			if (setting == null)
				return;

			ArrayList list = BaseGet(setting.Name) as ArrayList;
			if (list == null)
				return;

			list.Remove(setting);
		}

		public bool Contains(RetrievedSetting setting) {
			if (setting == null)
				return false;

			ArrayList list = BaseGet(setting.Name) as ArrayList;
			if (list == null)
				return false;

			return list.Contains(setting);
		}

		/// <summary>
		/// Returns a copy of the entries whose Key equals the requested key, compared as strings,
		/// so null and "" count as different keys. Pruning is a side effect: entries with other
		/// keys are removed from the cache for good. For example, entries keyed "a", "b" and "a"
		/// with a request for "a" leave two entries and drop "b". The copy protects the caller from
		/// later changes to the list.
		/// </summary>
		public RetrievedSetting[] GetValues(string name, string key) {
			if (name == null)
				throw new ArgumentNullException("name");

			ArrayList list = BaseGet(name) as ArrayList;
			if (list == null || list.Count == 0)
				return null;

			// empty cached values that don't match the key
			for (int i=0; i<list.Count; i++) {
				if (((RetrievedSetting)list[i]).Key!=key) {
					// Stepping back one position makes the loop check the element that shifted
					// into slot i after the removal.
					list.RemoveAt(i);
					i--;
				}
			}
			if (list.Count==0)
				return null;

			RetrievedSetting[] settings = new RetrievedSetting[list.Count];
			list.CopyTo(settings, 0);
			return settings;
		}


		public RetrievedSettingCollection() : base() {
		}

	}
	




	/// <summary>
	/// Win32 call used only by IsTerminalServices.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)] 
	static extern int GetSystemMetrics(int nIndex);



	//===========================================================
	// PROPERTIES
	//===========================================================

	internal static void InitLib() {
		// Starts at 0, so any failure below leaves IIS reported as unavailable.
		_iisIsAvailable = 0;
		try {
			try {
				// A live HttpContext is enough proof. An exception while reading it is swallowed,
				// and the file probe below runs instead.
				if (HttpContext.Current!=null) {
					_iisIsAvailable = 1;
					return;
				}
			} catch {
			}

			// The file name is appended directly, so this relies on the runtime directory string
			// ending in a path separator.
			string libraryPath = System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory();
			libraryPath+="aspnet_isapi.dll";

			if (File.Exists(libraryPath)) {
				// The library is loaded, with one retry, and then freed straight away. Only a
				// successful load followed by a successful FreeLibrary marks IIS as available.
				IntPtr dll = SafeNativeMethods.LoadLibraryExW(libraryPath, IntPtr.Zero, 2u);
				if (dll == IntPtr.Zero)
					dll = SafeNativeMethods.LoadLibraryExW(libraryPath, IntPtr.Zero, 2u);

				if (dll!=IntPtr.Zero)
					if (SafeNativeMethods.FreeLibrary(dll)!=0)
						_iisIsAvailable = 1;
			}
		} catch {
		}
	}

	/// <summary>
	/// Caches only a positive answer, per thread, because the field is ThreadStatic. While the flag
	/// is 0, every call checks HttpContext again. Once a thread has seen a context, it reports true
	/// from then on.
	/// </summary>
	public static bool ShouldUseWebLogic {
		get {
			if (_threadIsWeb==0) {
				try {
					if (HasContext()) {
						_threadIsWeb = 1;
					}
				} catch {}
			}
			return (_threadIsWeb==1);
		}
	}

	static bool HasContext() {
		return (HttpContext.Current!=null);
	}

	/// <summary>
	/// Also sets the per-thread flag when a context is found, so later ShouldUseWebLogic calls on
	/// this thread skip the check.
	/// </summary>
	public static bool IsWebRequest {
		get {
			if (ShouldUseWebLogic)
				return true;

			if (HttpContext.Current!=null) {
				_threadIsWeb = 1;
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Computed once per process on the first call: a process that is neither user-interactive nor
	/// serving a web request counts as a service. The field is not per thread, so the first
	/// caller's thread decides the answer for all threads.
	/// </summary>
	public static bool IsServiceRequest {
		get {
			if (_isServiceRequest==-1)
				_isServiceRequest = (Environment.UserInteractive || IsWebRequest) ? 0 : 1;
			return (_isServiceRequest==1);
		}
	}

	public static bool IisIsAvailable {
		get {
			return (_iisIsAvailable==1);
		}
	}

	/// <summary>
	/// Double-checked under a lock on the type object, so the platform test and the
	/// GetSystemMetrics call run at most once per process.
	/// </summary>
	public static bool IsTerminalServices {
		get {
			if (_isTerminalServices==-1) {
				lock(typeof(SettingsManager)) {
					// reentrancy check
					if (_isTerminalServices==-1) {
						// get platform
						if (((int)Environment.OSVersion.Platform & (int)PlatformID.WinCE) != 0)
							_isTerminalServices = (GetSystemMetrics(SM_REMOTESESSION)==0)? 0 : 1;
						else
							_isTerminalServices = 0;
					}
				}
			}
			return (_isTerminalServices==1);
		}
	}

	public static bool ValidateOnLoadDefault {
		get {
			return _validateOnLoadDefault;
		}

		set {
			_validateOnLoadDefault = value;
		}
	}

	/// <summary>
	/// Double-checked creation under the type lock. The instance is built with a null assembly, so
	/// it binds to the entry assembly, and it uses the ValidateOnLoadDefault value in force at that
	/// moment.
	/// </summary>
	public static SettingsManager Application {
		get {
			if (_application==null)
				lock(typeof(SettingsManager)) {
					if (_application==null)
						_application = new SettingsManager(null, _validateOnLoadDefault);
				}
			return _application;
		}
	}

	public bool ValidateOnLoad {
		get {
			return _validateOnLoad;
		}

		set {
			_validateOnLoad = value;
		}
	}

	/// <summary>
	/// Loaded once through GetApplicationSchema. It takes the same type-wide lock as the other lazy
	/// statics, so schema loads on different managers run one at a time.
	/// </summary>
	public SettingsSchema Schema {
		get {
			if (_schema==null) {
				lock(typeof(SettingsManager)) {
					if (_schema == null) {
						_schema = GetApplicationSchema(_assembly);
					}
				}
			}
			return _schema;
		}
	}

	public Assembly Assembly {
		get {
			return _assembly;
		}
	}

	/// <summary>
	/// Serves both as the base for relative file-path settings and as the value of the
	/// [ApplicationFolder] variable. Setting it to null restores the AppDomain base directory.
	/// </summary>
	public string RootFolder {
		get {
			if (_rootFolder!=null)
				return _rootFolder;
			return AppDomain.CurrentDomain.BaseDirectory;
		}

		set {
			_rootFolder = value;
		}
	}

	public SettingsCollection Sources {
		get {
			return _sources;
		}
	}

	public static bool IsDebug {
		get {
			return _isDebug;
		}

		set {
			_isDebug = value;
		}
	}

	/// <summary>
	/// Does nothing once any source exists, so sources added earlier, for example by Merge, stop
	/// the schema's sources from being created. Each schema source type is created through its
	/// parameterless constructor, and the schema's order is kept.
	/// </summary>
	private void LoadSettingSources() {
		if (_sources.Count>0)
			return;

		// create setting objects
		foreach (SettingsSchemaSource source in this.Schema.Sources) {
			SettingsBase settings = Activator.CreateInstance(source.Type) as SettingsBase;
			// Variables in the source path are expanded only here, so changing ApplicationKey or
			// RootFolder later does not move an existing source.
			settings.Source = ReplaceVariables(source.Path);
			settings.Isolation = source.Isolation;
			settings.MustExist = source.MustExist;
			settings.MonitorChanges = source.MonitorChanges;
			settings.IsReadOnly = source.IsReadOnly;
			_sources.Add(settings);
		}
	}

	//===========================================================
	// GET/SET FUNCTIONS
	//===========================================================

    public object GetSetting(string name, string key, params SettingIsolation[] isolations) {
		if (name==null)
			throw new ArgumentNullException("name");

		// A null list, an empty list or the single value All each select IsolationDefault.
		if (isolations==null || isolations.Length==0 || (isolations.Length==1 && isolations[0]==SettingIsolation.All))
			isolations = IsolationDefault;

		foreach (SettingIsolation isolation in isolations) {
			// None is rejected with an empty message; this is checked before any cache or source
			// access.
			if (isolation == SettingIsolation.None) {
				throw new ArgumentException("", "isolations");
			}
		}

		// get cached values of name & key
		RetrievedSetting[] cached = _cache.GetValues(name, key);

		// create setting providers
		LoadSettingSources();

		// scan setting sources according to context
		SettingsSchemaObject obj = null;
		
		// obj is passed by reference so the schema object looked up inside GetRetrievedSetting
		// comes back here. Unknown names throw there, so obj is non-null on every path below.
		RetrievedSetting setting = GetRetrievedSetting(name, key, isolations, cached, ref obj);

		if (setting!=null) {
			string str = setting.Value as string;
			if (str!=null) {
				// replace variables for string values
				str = ReplaceVariables(str);

				// convert file paths to fully qualified paths
				if (obj.IsFilePath)
					str = Path.Combine(RootFolder, str);
				return str;
			} else
				return setting.Value;
		}

		// default value?
		if (obj.DefaultValue!=null) {
			// redirect?
			string redirConfig= obj.DefaultValue as string;
			// A default of "setting::Other" reads Other instead, with the same key and isolations;
			// 9 is the length of "setting::".
			if (redirConfig!=null && redirConfig.StartsWith("setting::") && obj.AllowRedirect)
				return GetSetting(redirConfig.Substring(9), key, isolations);

			// create a built-in, volatile source
			setting = new RetrievedSetting(obj, key, obj.DefaultValue, null);
			setting.Isolation = SettingIsolation.BuiltIn;
			_cache.Add(setting);

			// replace variables
			string str = obj.DefaultValue as string;
			if (str!=null) {
				str = ReplaceVariables(str);

				// convert file paths to fully qualified paths
				if (obj.IsFilePath)
					str = Path.Combine(RootFolder, str);
				return str;
			} else
				return obj.DefaultValue;
		}

		// still nothing?  throw ...
		if (obj.IsRequired)
			throw new SettingsException("E_SettingsMissingRequiredSetting", null, name);

		// still here?  return zero value
		if (obj.ValueType!=null && obj.ValueType.IsValueType) {
			if (obj.ValueType.IsEnum) {
				return Enum.GetValues(obj.ValueType).GetValue(0);
			}
			else if (obj.ValueType.IsPrimitive)
				return 0;
			else {
				// is there a static zero member?
				foreach (string zeroName in _zeros) {
					FieldInfo fi = obj.ValueType.GetField(zeroName, BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);
					if (fi!=null)
						return fi.GetValue(null);
				}
			}
		}

		return null;
	}

	static readonly string[] _zeros = new string[]{"Empty", "Zero", "MinValue"};

	/// <summary>
	/// For each isolation in the caller's order, this checks the matching cached entries before
	/// scanning the live sources, and the first hit wins. The whole scan runs under lock(this) on
	/// the manager, so reads and cache updates on one manager run one at a time.
	/// </summary>
	RetrievedSetting GetRetrievedSetting(string name, string key, SettingIsolation[] isolations, RetrievedSetting[] cached, ref SettingsSchemaObject obj) {

		// look for the name in the schema
		if (obj==null)
			obj = Schema.FindSchemaObject(name);
		if (obj==null)
			throw new SettingsException("E_SettingsUnknownSetting", null, name);

		// A null key and an empty key both count as having no key.
		bool hasKey = (key!=null && key.Length>0);

		// keys must be specified for elements that require them
		if (!hasKey) {
			SettingsSchemaElement element = obj as SettingsSchemaElement;
			if (element!=null && element.RequiresKey)
				throw new SettingsException("E_SettingsKeyRequired", null, obj.Path);
		}

		// check the cache first
		lock(this) {

			foreach (SettingIsolation isolation in isolations) {
				RetrievedSetting setting = null;

				// already cached?
				if (cached!=null) {
					foreach (RetrievedSetting cachedSetting in cached) {
						// Isolations are matched by bitwise AND, so a composite entry such as User
						// | Roaming matches a request for either flag.
						if ((cachedSetting.Isolation & isolation)!=0 && cachedSetting.Key==key) {
							// Only entries from monitored sources are re-read. RecheckSetting
							// returning the same object means the value is unchanged, and the
							// cached entry is used as it is.
							if (cachedSetting.Settings!=null && cachedSetting.Settings.MonitorChanges) {
								// setting was cached, check if it has changed
								RetrievedSetting newSetting = cachedSetting.Settings.RecheckSetting(cachedSetting);
								if (newSetting!=cachedSetting) {

									_cache.Remove(cachedSetting);
									OnSourceChanged(EventArgs.Empty);

									// if value was missing, continue in search loop
									if (newSetting == null)
										continue;

									// value was retrieved
									_cache.Add(newSetting);
									setting = newSetting;
									break;
								}
							}

							setting = cachedSetting;
							break;
						}
					}
				}

				// Sources are tried in _sources order, and only those whose isolation overlaps the
				// current one.
				if (setting==null) {

					// not cached yet, loop through sources
					foreach (SettingsBase source in _sources) {
						if ((source.Isolation & isolation)!=0) {
							try {
								RetrievedSetting val = source.GetSetting(obj, key);
								if (val!=null) {

									// A value from a source outside the setting's allowed
									// isolation is skipped without caching, and the scan moves on
									// to the next source.
									if ((obj.AllowedIsolation & source.Isolation) == 0)
										continue;

									// add it to the cache
									_cache.Add(val);
									setting = val;
									break;
								}
							} catch (System.Security.SecurityException) { }
						}
					}
				}

				if (setting!=null) {
					// redirected?
					string redirConfig = setting.Value as string;

					// redirect search and return value, setting is already cached
					if (redirConfig!=null && obj.AllowRedirect && redirConfig.StartsWith("setting::")) {	
						return GetRetrievedSetting(redirConfig.Substring(9), key, isolations, cached, ref obj);
					}

					return setting;
				}
			}
		}

		return null;
	}



    #region context-specific functions

    /// <summary>
    /// Returns 1 for true and 0 for false, whether the value is a bool or a string. Strings are
    /// parsed with XmlConvert.ToBoolean, which accepts only "true", "false", "1" and "0" and throws
    /// FormatException on anything else. Null and values of any other type give 0.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    // convert bool to 0/1
    public int GetBooleanAsInt(string name, string key, params SettingIsolation[] isolations) {
        object o = GetSetting(name, key, isolations);
        if (o==null)
            return 0;
        if (o is bool) {
            if ((bool)o)
                return 1;
            return 0;
        } else if (o is string) {
            if (XmlConvert.ToBoolean((string)o))
                return 1;
            return 0;
        }
        return 0;
    }
    #endregion


	//===========================================================
	// OTHER FUNCTIONS
	//===========================================================

	public string GetSourcePath(Type type, params SettingIsolation[] isolations) {
		// Reads the schema's source definitions, not the created sources, so sources added by
		// Merge are never reported. It returns the expanded path of the first source of the given
		// type, trying the isolations in order.
		if (type == null)
			throw new ArgumentNullException("type");

		if (isolations==null || isolations.Length==0 || (isolations.Length==1 && isolations[0]==SettingIsolation.All))
			isolations = IsolationDefault;

		foreach (SettingIsolation isolation in isolations) {
			if (isolation == SettingIsolation.None) {
				throw new ArgumentException("", "isolations");
			}
		}

		// scan setting sources according to context
		foreach (SettingIsolation isolation in isolations) {
			foreach (SettingsSchemaSource source in Schema.Sources) {
				if ((source.Isolation & isolation)!=0)
					if (source.Type == type) {
						return ReplaceVariables(source.Path);
					}
			}
		}

		return null;
	}

	// Return a list of all the keys scoped under the setting name
	public string[] GetKeys(string name, params SettingIsolation[] isolations) {
		// Collects the keys stored under a setting from every source that matches each allowed
		// isolation. If no source has any, a required setting throws and other settings return
		// null rather than an empty array.
		if (name==null)
			throw new ArgumentNullException("name");

		if (isolations==null || isolations.Length==0 || (isolations.Length==1 && isolations[0]==SettingIsolation.All))
			isolations = IsolationDefault;

		foreach (SettingIsolation isolation in isolations) {
			if (isolation == SettingIsolation.None) {
				throw new ArgumentException("", "isolations");
			}
		}


		// look for the name in the schema
		SettingsSchemaObject obj = Schema.FindSchemaObject(name);
		if (obj==null)
			throw new SettingsException("E_SettingsUnknownSetting", null, name);


		// Scan for keys
		ArrayList keyResults = new ArrayList();

		// create setting providers
		LoadSettingSources();


		// Scan for keys
		foreach (SettingIsolation inIso in isolations) {

			// make sure isolation is allowed for this setting
			if ((inIso & obj.AllowedIsolation) == 0)
				continue;

			// find the key in each source
			foreach (SettingsBase source in _sources) {

				// only search sources corresponding to the isolation
				if ((inIso & source.Isolation)!=0) {

					// look for the setting location in this source
					string[] keys = source.GetKeys(obj);
					// Unlike reads, a source outside the setting's allowed isolation that does
					// return keys raises an error instead of being skipped.
					if (keys!=null) {

						// check isolation against schema and settings source
						if ((obj.AllowedIsolation & source.Isolation) == 0)
							throw new SettingsException("E_SettingsNotAllowedAtThisLevel", null, name, source.Source);

						// Keys are not deduplicated, so the same key can appear once for each
						// source that holds it, and again when a source matches several requested
						// isolations.
						keyResults.AddRange(keys);
					}
				}
			}
		}

		if (keyResults.Count>0)
			return keyResults.ToArray(typeof(string)) as string[];

		if (obj.IsRequired)
			throw new SettingsException("E_SettingsMissingRequiredSetting", null, name);

		return null;
	}

    /// <summary>
    /// Tries each isolation in order and stops at the first save attempt it reaches. That attempt's
    /// result is returned even when it is false.
    /// </summary>
    public bool SetSetting(string name, string key, object value, bool throwOnError, params SettingIsolation[] isolations) {
		if (name==null)
			throw new ArgumentNullException("name");

		if (isolations==null || isolations.Length==0 || (isolations.Length==1 && isolations[0]==SettingIsolation.All))
			isolations = IsolationDefault;

		foreach (SettingIsolation isolation in isolations) {
			if (isolation == SettingIsolation.None) {
				throw new ArgumentException("", "isolations");
			}
		}

		// get cached values of name & key
		RetrievedSetting[] cached = _cache.GetValues(name, key);

		// Only used in the final error message; each loop pass replaces it with the schema's
		// AllowedIsolation.
		SettingIsolation isoAllowed = isolations[0];

		foreach (SettingIsolation isolation in isolations) {
			// scan setting sources according to context
			RetrievedSetting setting = null;

			if (cached!=null) {
				foreach (RetrievedSetting cachedSetting in cached) {
					// A cached entry is reused as the write target only when its source is
					// writable.
					if ((cachedSetting.Isolation&isolation)!=0 && cachedSetting.Settings!=null && !(cachedSetting.Settings.IsReadOnly) ) {
						setting = cachedSetting;
						break;
					}
				}
			}

			SettingsSchemaObject obj = Schema.FindSchemaObject(name);
			if (obj==null)
				throw new SettingsException("E_SettingsUnknownSetting", null, name);

			isoAllowed = obj.AllowedIsolation;

			SettingsSchemaElement element = obj as SettingsSchemaElement;
			// A schema object without a value type accepts a write only when it is an element that
			// requires a key.
			if (obj.ValueType == null) {
				if (element == null || !element.RequiresKey)
					throw new SettingsException("E_SettingsElementDoesNotAcceptValue", null, obj.Path);
			}

			bool hasKey = (key!=null && key.Length>0);

			if (hasKey==false) {
				if (element != null && element.RequiresKey)
					throw new SettingsException("E_SettingsKeyRequired", null, obj.Path);
			}

			// create setting providers
			LoadSettingSources();

			// setting wasn't cached, loop through sources
			if (setting==null || setting.Settings.IsReadOnly) {
				foreach (SettingsBase source in _sources) {
					if ((source.Isolation & isolation) != 0 && (obj.AllowedIsolation & source.Isolation)!=0 && !source.IsReadOnly) {
						try {
							RetrievedSetting val = source.GetSetting(obj, key);
							if (val!=null) {
								_cache.Add(val);
								setting = val;
								break;
							}
						} catch (System.Security.SecurityException) { }
					}
				}
			}

			try {
				if (setting!=null) {
					try {
						// Saves into the source that already holds the value. A SecurityException
						// falls through to writing a new value below.
						return setting.Settings.SaveSetting(obj, key, setting, value, throwOnError);
					} catch (System.Security.SecurityException) { }
				}

				foreach (SettingsBase source in _sources) {
					if ((source.Isolation & isolation) != 0 && !source.IsReadOnly && (obj.AllowedIsolation & source.Isolation)!=0) {
						try {
							// Otherwise the first writable, allowed source for this isolation gets
							// a fresh value, passed with no existing setting.
							return source.SaveSetting(obj, key, null, value, throwOnError);
						} catch (System.Security.SecurityException) { }
					}
				}
			} catch (SettingsException) {
				if (throwOnError)
					throw;
				return false;
			} catch (Exception ex) {
				if (throwOnError)
					throw new SettingsException("E_SettingsUnexpectedError", ex);
				return false;
			}
		}


		// Reached only when no isolation had any writable source allowed for the setting.
		if (throwOnError)
			throw new SettingsException("E_SettingsNoAvailableIsolation", null, isoAllowed);

		return false;
	}

	/// <summary>
	/// Returns the requested value as 1 or 0 whether or not persisting succeeded; the result of
	/// SetSetting is ignored.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public int SetBooleanAsInt(string name, string key, bool value, bool throwOnError, bool persist, params SettingIsolation[] isolations) {
		// persist new value
		if (persist) {
			SetSetting(name, key, value, throwOnError, isolations);
		}

		if (!value)
			return 0;
		return 1;
	}


	//===========================================================
	// STATIC FUNCTIONS
	//===========================================================

	// Helpers

	static public void ThrowReaderError(XmlReader reader, string errorId, Exception innerException, params object[] args) {
		// Always throws. When the reader is an XmlTextReader, its line number and line position
		// are appended to the arguments; otherwise "?" is appended twice. For example, the
		// arguments ["x"] become ["x", 12, 5].
		XmlTextReader r = reader as XmlTextReader;
		object[] args2 = new object[(args==null)? 2 : (args.Length+2)];
		if (args!=null) {
			for (int i=0; i<args.Length; i++)
				args2[i] = args[i];
		}

		if (r!=null) {
			args2[args2.Length-2] = r.LineNumber;
			args2[args2.Length-1] = r.LinePosition;
		} else {
			args2[args2.Length-2] = "?";
			args2[args2.Length-1] = "?";
		}

		throw new SettingsException(errorId, innerException, args2);
	}




	// reads a settings.schema file in the entry assembly and returns a parsed schema definition
	public SettingsSchema GetApplicationSchema(Assembly assembly) {
		// First tries embedded resources whose names end in "Settings.schema", compared
		// case-insensitively, so a namespace-prefixed name such as "App.Settings.schema" also
		// matches. A SettingsException from parsing propagates, while any other error skips to the
		// next matching resource.
		if (assembly==null)
			assembly = Assembly.GetEntryAssembly();

		SettingsSchema schema = new SettingsSchema(this);
		if (assembly==null)
			return schema;


		// look for embedded schema file
		string fileName = "Settings.schema";
		foreach (string name in assembly.GetManifestResourceNames()) {
			if (name.Length>=fileName.Length && string.Compare(name, name.Length-fileName.Length, fileName, 0, fileName.Length, true, System.Globalization.CultureInfo.InvariantCulture)==0) {
				// found it
				try {
					using (Stream stream = assembly.GetManifestResourceStream(name)) {
						using (XmlTextReader reader = new XmlTextReader(stream)) {
							schema.ReadFromXml(reader);
						}
					}

					return schema;
				} catch (SettingsException) {
					throw;
				} catch (Exception) {
					continue;
				}
			}
		}



		// ok, didn't find it embedded so look in the local folder
		UriBuilder u = new UriBuilder(assembly.CodeBase);
		// Falls back to a Settings.schema file in the directory of the assembly's CodeBase.
		u.Path = Path.Combine(Path.GetDirectoryName(u.Path), "Settings.schema");

		// make sure we're not about to throw at the URL stack
		if (String.Compare(u.Scheme, Uri.UriSchemeFile, true, System.Globalization.CultureInfo.InvariantCulture)==0 && !(File.Exists(u.Path.Replace("%20"," "))))
			return schema;

		try {
			using (XmlTextReader reader = new XmlTextReader(u.ToString())) {
				reader.MoveToContent();
				schema.ReadFromXml(reader);
			}

			return schema;
		} catch (SettingsException) {
			throw;
		} catch (Exception) {
			// use default - no schema
		}


		// An unreadable or unparsable file also ends here, with the empty schema.
		return schema;
	}


	// create a schema that describes the default settings scopes for an application
	static public SettingsSchema CreateDefaultSchema(Assembly assembly) {
		// Builds a throwaway manager with a preset schema, so its Schema getter returns that
		// schema without loading anything. Sources are added in this order: config, XML in the
		// application folder, XML for all users, XML for the user, HKCU, then HKLM. Within the
		// User isolation, the XML file therefore comes before the registry key. Bracketed
		// variables stay in the paths until LoadSettingSources expands them.
		if (assembly==null)
			assembly = Assembly.GetEntryAssembly();

		SettingsManager manager = new SettingsManager(assembly, false);

		manager._schema = new SettingsSchema(manager);

		// add sources

		SettingsSchema schema = manager._schema;
		schema.Sources.Add(typeof(AppConfigSettings), ".config", SettingIsolation.Config);

		if (assembly!=null) {

			// Put name of the main assembly in the filename
			string name = assembly.GetName().Name + ".settings";

			schema.Sources.Add(typeof(XmlSettings), @"[ApplicationFolder]\[Company]\" + name, SettingIsolation.Application);
			schema.Sources.Add(typeof(XmlSettings), @"[CommonApplicationData]\[Company]\[Product]\[Version]\" + name, SettingIsolation.AllUsers);
			schema.Sources.Add(typeof(XmlSettings), @"[LocalApplicationData]\[Company]\[Product]\[Version]\" + name, SettingIsolation.User);

		}

		schema.Sources.Add(typeof(RegistrySettings), @"HKCU\Software\[Company]\[Product]\[Version]", SettingIsolation.User);
		schema.Sources.Add(typeof(RegistrySettings), @"HKLM\Software\[Company]\[Product]\[Version]", SettingIsolation.Application);
			

				
		return manager.Schema;
	}


	/// <summary>
	/// Merges another assembly's schema and sources into this manager. Both source lists are
	/// created first. The other assembly's sources are expanded with that assembly's attributes,
	/// apart from the copied ApplicationKey. A source is added only if no existing source has the
	/// same type and expanded path, and added sources go after the existing ones, so they rank last
	/// within their isolation.
	/// </summary>
	public void Merge(Assembly assembly) {
		SettingsManager merge = new SettingsManager(assembly, _validateOnLoad);
		merge.ApplicationKey = this.ApplicationKey;

		merge.LoadSettingSources();
		this.LoadSettingSources();

		// add sources
		foreach (SettingsBase source in merge.Sources) {
			SettingsBase found = null;

			foreach (SettingsBase sx in this.Sources) {
				if (source.GetType() == sx.GetType() && source.Source == sx.Source) {
					found = sx;
					break;
				}
			}

			if (found==null)
				this._sources.Add(source);
		}

		// add elements as children of the root schema
		foreach (SettingsSchemaElement element in merge.Schema.Elements) {
			// Calling this.Schema loads the schema before FixSchemaReferences reads the _schema
			// field directly.
			this.Schema.Elements.Add(element);

			// fix variables
			this.FixSchemaReferences(element);
		}

	}

	/// <summary>
	/// Points the element, every descendant element and all of their values at this manager's
	/// schema.
	/// </summary>
	void FixSchemaReferences(SettingsSchemaElement element) {
		element._schema = _schema;

		foreach (SettingsSchemaElement child in element.Children)
			this.FixSchemaReferences(child);
		foreach (SettingsSchemaValue value in element.Values) {
			value._schema = _schema;
		}
	}


	// Replace variables in str and return result with:
	//		[Company]
	//		[Product]
	//		[Version]
	//		[VersionMajor]
	//		[VersionFull]
	//		[User]
	//		[Assembly]
	//		[Debug]
	//		[ApplicationKey]
	//		[Commonly known paths as variables]
	//		[Environment variables]
	public string ReplaceVariables(string source) {
		// Scans for [name] tokens from left to right. A resolved token is replaced, and scanning
		// resumes after the inserted text, so replacements are never expanded again. An unresolved
		// token, one whose value is null, is kept literally. For example, with RootFolder "C:\App"
		// and no environment variable X, "[ApplicationFolder]\a[X]" becomes "C:\App\a[X]".
		StringBuilder b = new StringBuilder(source);

		// Look for Company and Product Attributes
		AssemblyCompanyAttribute companyAttribute = null;
		AssemblyProductAttribute productAttribute = null;

		// scan sources for variables
		string str = b.ToString();
		int index = 0;
		int start = str.IndexOf('[');
		while (start>-1) {
			int end = str.IndexOf(']', start);
			if (end==-1)
				break;

			// found a variable
			string var = str.Substring(start+1, end-start-1);



			string str2 = null;

			// The switch is case-sensitive, so "[company]" is not matched here and falls through
			// to the environment-variable lookup.
			switch (var) {
				case "Company":
					if (_assembly==null)
						break;
					if (companyAttribute==null)
						companyAttribute = Attribute.GetCustomAttribute(_assembly, typeof(AssemblyCompanyAttribute), false) as AssemblyCompanyAttribute;
					str2 = companyAttribute.Company;
					break;

				case "Product":
					if (_assembly==null)
						break;
					if (productAttribute==null)
						productAttribute = Attribute.GetCustomAttribute(_assembly, typeof(AssemblyProductAttribute), false) as AssemblyProductAttribute;
					str2 = productAttribute.Product;
					break;

				case "Version":
					if (_assembly==null)
						break;
					str2 = TypeHelper.GetAssemblyVersion(_assembly).ToString("M.m");
					break;

				case "VersionMajor":
					if (_assembly==null)
						break;
					str2 = TypeHelper.GetAssemblyVersion(_assembly).Major.ToString();
					break;

				case "VersionFull":
					if (_assembly==null)
						break;
					str2 = TypeHelper.GetAssemblyVersion(_assembly).Minor.ToString();
					break;

				case "Assembly":
					if (_assembly==null)
						break;
					str2 = _assembly.GetName().Name;
					break;

				case "User":
					if (Thread.CurrentPrincipal!=null && Thread.CurrentPrincipal.Identity!=null && Thread.CurrentPrincipal.Identity.Name!="") {
						str2 = Thread.CurrentPrincipal.Identity.Name;
						break;
					}
					WindowsIdentity curPrincipal = WindowsIdentity.GetCurrent();
					if (curPrincipal==null)
						break;
					str2 = curPrincipal.Name;
					break;

				case "ApplicationKey":
					str2 = this.ApplicationKey;
					break;

				case "ApplicationFolder":
					str2 = RootFolder;
					break;

				case "ApplicationData":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
					break;

				case "CommonApplicationData":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
					break;

				case "CommonProgramFiles":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles);
					break;

				case "Cookies":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.Cookies);
					break;

				case "DesktopDirectory":
				case "Desktop":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
					break;

				case "Favorites":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites);
					break;

				case "History":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.History);
					break;

				case "InternetCache":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache);
					break;

				case "LocalApplicationData":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
					break;

				case "MyDocuments":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					break;

				case "MyMusic":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic);
					break;

				case "MyPictures":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
					break;

				case "Personal":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					break;

				case "ProgramFiles":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
					break;

				case "Programs":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.Programs);
					break;

				case "Recent":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.Recent);
					break;

				case "SendTo":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.SendTo);
					break;

				case "StartMenu":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu);
					break;

				case "Startup":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.Startup);
					break;

				case "System":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.System);
					break;

				case "Templates":
					str2 = Environment.GetFolderPath(System.Environment.SpecialFolder.Templates);
					break;

				case "Debug":
					// Expands to an empty string when debugging is off, so "logs[Debug]" becomes
					// "logs", or "logsDebug" when it is on.
					str2 = _isDebug ? "Debug" : "";
					break;

				// Any other name is read as an environment variable, so "[TEMP]" gives the TEMP
				// value.
				default:
					str2 = Environment.GetEnvironmentVariable(var);
					break;
			}


			if (str2!=null) {
				b.Remove(start, end-start+1);
				b.Insert(start, str2);
				// Moving start past the inserted text is what stops replacements from being
				// expanded again.
				start+=str2.Length;

				str = b.ToString();
			} else {
				// The unresolved token stays in place, and the search for the next "[" resumes
				// just after its "]".
				start = end+1;
			}

			if (start>=str.Length)
				break;

			index = start;
			start = str.IndexOf('[', index);
		}

		// get rid of copyright and trademark symbols

		b.Replace("™","");
		b.Replace("®","");

		return b.ToString();
	}

	/// <summary>
	/// Updates all secured settings values to use the new key instead of the original key.
	/// </summary>
	/// <param name="originalKey"> The key to replace. Original key is expected to be a base-64 encoded byte array. </param>
	/// <param name="newKey"> The new key that is being used to re-encrypt all of the settings values. New key is expected to be a base-64 encoded byte array. </param>
	/// <exception cref="ArgumentNullException">Key values were not provided</exception>
	public void UpdateSecuredValues(string originalKey, string newKey) {
		// Takes the same lock as GetRetrievedSetting, so reads on this manager wait until the
		// re-encryption finishes.
		lock(this) {
			if (originalKey == null) {
				throw new ArgumentNullException("originalKey");
			}

			if (newKey == null) {
				throw new ArgumentNullException("newKey");
			}

			LoadSettingSources();

			// convert keys from original format so we can call RetrieveSetting()/SaveSetting() using the desired key
			byte[] bTemp = Convert.FromBase64String(originalKey);
			originalKey = Encoding.ASCII.GetString(bTemp);

			bTemp = Convert.FromBase64String(newKey);
			newKey = Encoding.ASCII.GetString(bTemp);

			// scan settings sources for instance of objects that match the encrypted settings
			foreach (SettingsBase setting in _sources) {
				// Only writable sources are rewritten.
				if (!(setting.IsReadOnly)) {
					// look through elements
					UpdateElements(originalKey, newKey, setting, this.Schema.Elements);
				}
			}

			// elements are cached independently to be referenced many times so we need to erase retrieved keys ourselves
			EraseRetrievedKeys(this.Schema.Elements);
		}
	}

	/// <summary>
	/// Checks leaf elements for encryption, recurses into elements that have children, and checks
	/// the values at every level. A match is read with the old key, then _retrievedKey is switched
	/// to the new key so SaveSetting encrypts with it. Afterwards it is set back so later sources
	/// still match the original key. Reads and writes use a null key, and SaveSetting throws on
	/// failure, which aborts the whole update.
	/// </summary>
	void UpdateElements(string originalKey, string newKey, SettingsBase settings, SettingsSchemaElementCollection elements) {
		foreach (SettingsSchemaElement element in elements) {
			if (element.Children.Count == 0) {
				// leaf
				if (element.EncryptionType != null) {
					string elementKeyAsString = element.GetEncryptionKey();
					if (elementKeyAsString == originalKey) {
						// the element was found using the original key, so it needs to be updated in both memory and on disk
						RetrievedSetting setting = settings.GetSetting(element, null);
						if (setting != null) {
							element._retrievedKey = newKey;
							settings.SaveSetting(element, null, setting, setting.Value, true);

							element._retrievedKey = originalKey; // reset for next search
						}
					}
				}
			} else {
				UpdateElements(originalKey, newKey, settings, element.Children);
			}

			// check element's values for keys
			foreach (SettingsSchemaValue value in element.Values) {
				if (value.EncryptionType != null) {
					string valueKey = value.GetEncryptionKey();

					if (valueKey == originalKey) {
						// the value was found using the original key, so it needs to be updated in both memory and on disk
						RetrievedSetting setting = settings.GetSetting(value, null);
						if (setting != null) {
							value._retrievedKey = newKey;
							settings.SaveSetting(value, null, setting, setting.Value, true);

							value._retrievedKey = originalKey; // reset for sub calls
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Recurses through every element and its values, whether or not they are encrypted.
	/// </summary>
	void EraseRetrievedKeys(SettingsSchemaElementCollection elements) {
		foreach (SettingsSchemaElement element in elements) {
			element._retrievedKey = null;

			EraseRetrievedKeys(element.Children);

			// check element's values for keys
			foreach (SettingsSchemaValue value in element.Values) {
				value._retrievedKey = null;
			}
		}
	}

	/// <summary>
	/// Returns a new array one element longer with value at the end, for example [1, 2] plus 3
	/// gives [1, 2, 3]. With a null array, a null value gives null, and any other value gives a
	/// one-element array typed by the value's runtime type.
	/// </summary>
	static public Array AddValueToArray(Array array, object value) {
		if (array == null) {
			if (value == null)
				return null;

			array = Array.CreateInstance(value.GetType(), 1);
			array.SetValue(value, 0);
			return array;

		} else {
			Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length+1);
			Array.Copy(array, newArray, array.Length);

			newArray.SetValue(value, newArray.Length-1);
			return newArray;
		}
	}
	/// <summary>
	/// With a null array, the new array is a string[] because its element type comes from the
	/// string value.
	/// </summary>
	static public string[] AddValueToArray(string[] array, string value) {
		return AddValueToArray((Array)array, value) as string[];
	}

	/// <summary>
	/// Removes only the first element that Comparer.Default reports equal to value; with no match,
	/// the same array instance comes back. Removing "b" from ["a", "b", "c"] finds index 1, copies
	/// "a", then copies "c" into slot 1. Removing "c" finds index 2, which equals the new length,
	/// so only the first copy runs and gives ["a", "b"].
	/// </summary>
	static public Array RemoveValueFromArray(Array array, object value) {
		if (array == null || array.Length == 0)
			return array;

		// find index
		int i, len = -1;
		for (i=0; i<array.Length; i++) {
			object item = array.GetValue(i);
			if (System.Collections.Comparer.Default.Compare(item, value)==0) {
				len = i;
				break;
			}
		}

		if (len==-1)
			return array;

		Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length-1);
		if (len>0)
			Array.Copy(array, newArray, len);

		if (len<newArray.Length) 
			Array.Copy(array, len+1, newArray, len, newArray.Length-len);

		return newArray;
	}

	/// <summary>
	/// Returns null when given null, and the same instance when nothing matches.
	/// </summary>
	static public string[] RemoveValueFromArray(string[] array, string value) {
		return RemoveValueFromArray((Array)array, value) as string[];
	}


	//===========================================================
	// INTERNAL STUFF
	//===========================================================

}

}
