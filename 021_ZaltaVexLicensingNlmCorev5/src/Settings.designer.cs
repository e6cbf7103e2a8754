namespace ZaltaVex.Licensing.Nlm.Core.v5 {
    
    
    /// <summary>
    /// A helper class that interacts with the underlying settings framework, providing static getters and setters
    /// for all settings.
    /// </summary>
    public partial class Settings {
        
        /// <summary>
        /// Gets or sets a value indicating whether exceptions thrown while persisting changes are re-thrown.  If they are
        /// not, the original value of the setting is restored.
        /// </summary>
        /// <value>
        /// <b>true</b> if exceptions are throw otherwise set to <b>false</b>.
        /// </value>
        /// <remarks>
        /// If exceptions are not re-thrown, they will still be available through the <see cref="Elrora.Shared.SettingBase.Exception"/>
        /// property of the settings class that threw them.
        /// </remarks>
        public static bool ThrowOnError;

        /// <summary>
        /// Gets or sets a value indicating whether changes to settings will be persisted to .config file.  If they not,
        /// values will still be stored in memory but will revert upon restart.
        /// </summary>
        /// <value>
        /// <b>true</b> to persist changes; otherwise set to <b>false</b>.
        /// </value>
        public static bool PersistChanges;
        
        /// <summary>
        /// Initializes the settings.
        /// </summary>
        static Settings() {
            ThrowOnError = true;
            PersistChanges = true;
            global::Elrora.Shared.SettingProxy.DefaultInstance.AddGroup(Settings.Default, typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
            global::Elrora.Shared.SettingProxy.DefaultInstance.Loaded += OnSettingProxyLoaded;
        }
        
        private static void OnSettingProxyLoaded(object e, System.EventArgs a) {
        }
        
        private static void EnsureInitialized() {
        }
        /// <summary>
        /// A static settings group class that can be used to set settings programmatically.
        /// </summary>
        /// <remarks>
        /// This class contains properties for all settings in the current configuration group.  Setting a property will
        /// constitute an explicit assignment (like using the constructor of the settings class).
        /// </remarks>
        public class Nlm {
            
            /// <summary>
            /// Initializes the settings.
            /// </summary>
            static Nlm() {
                Settings.EnsureInitialized();
                global::Elrora.Shared.SettingProxy.DefaultInstance.Loaded += OnSettingProxyLoaded;
            }
            
            private static void OnSettingProxyLoaded(object e, System.EventArgs a) {
            }
            /// <summary>
            /// A static settings group class that can be used to set settings programmatically.
            /// </summary>
            /// <remarks>
            /// This class contains properties for all settings in the current configuration group.  Setting a property will
            /// constitute an explicit assignment (like using the constructor of the settings class).
            /// </remarks>
            public class Shared {
                
                internal static string logFolderCache;
                
                internal static string logFileNameCache;
                
                static Shared() {
                    Settings.EnsureInitialized();
                    global::Elrora.Shared.SettingProxy.DefaultInstance.Loaded += OnSettingProxyLoaded;
                }
                
                private static void OnSettingProxyLoaded(object e, System.EventArgs a) {
                    logFolderCache = null;
                    logFileNameCache = null;
                }
                
                /// <summary>
                /// Accesses the LogFolder setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>Specifies the location where log files will be created.</p>
                ///<h3>Reading the Setting</h3><p>This setting can be read via the <b>LogFolder</b> property.  It is stored
                ///in the settings proxy object corresponding to isolation context(s):  &lt;application&gt;.</p>
                ///<h3>Writing the Setting</h3>
                ///<p>This setting can be modified via the <b>LogFolder</b> property.  The setting will be stored in the
                ///settings proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the
                ///documentation for ApplicationSettings class for more details)  Values for this setting are saved to the default
                ///scope, which is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config
                ///(Refer to the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>A string</returns>
                public static string LogFolder {
                    get {
                        if ((logFolderCache == null)) {
                            logFolderCache = ((string)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[192]));
                        }
                        return logFolderCache;
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            logFolderCache = value;
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(192, null, value, global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the LogFileName setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>Specifies the name of the log file.  If this value is null, the NLM service will create
                ///a file based the current date and time.</p>
                ///<h3>Reading the Setting</h3><p>This setting can be read via the <b>LogFileName</b> property.  It is stored in
                ///the settings proxy object corresponding to isolation context(s):  &lt;application&gt;.</p>
                ///<h3>Writing the Setting</h3>
                ///<p>This setting can be modified via the <b>LogFileName</b> property.  The setting will be stored in the settings
                ///proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the documentation
                ///for ApplicationSettings class for more details)  Values for this setting are saved to the default scope, which
                ///is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config   (Refer to
                ///the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>A string</returns>
                public static string LogFileName {
                    get {
                        if ((logFileNameCache == null)) {
                            logFileNameCache = ((string)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[193]));
                        }
                        return logFileNameCache;
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            logFileNameCache = value;
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(193, null, value, global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
            }
            
            /// <summary>
            /// A static settings group class that can be used to set settings programmatically.
            /// </summary>
            /// <remarks>
            /// This class contains properties for all settings in the current configuration group.  Setting a property will
            /// constitute an explicit assignment (like using the constructor of the settings class).
            /// </remarks>
            public class Service {
                
                internal static object portCache;
                
                internal static object activePortCache;
                
                internal static object lastPortCache;
                
                internal static object reservedMachinesCache;
                
                internal static string hostnameCache;
                
                internal static object heartbeatIntervalCache;
                
                internal static object deadConnectionTimeoutCache;
                
                internal static object maxCheckoutLengthCache;
                
                internal static string clientLicensePathCache;
                
                internal static string authorityCache;
                
                static Service() {
                    Settings.EnsureInitialized();
                    global::Elrora.Shared.SettingProxy.DefaultInstance.Loaded += OnSettingProxyLoaded;
                }
                
                private static void OnSettingProxyLoaded(object e, System.EventArgs a) {
                    portCache = null;
                    activePortCache = null;
                    lastPortCache = null;
                    reservedMachinesCache = null;
                    hostnameCache = null;
                    heartbeatIntervalCache = null;
                    deadConnectionTimeoutCache = null;
                    maxCheckoutLengthCache = null;
                    clientLicensePathCache = null;
                    authorityCache = null;
                }
                
                /// <summary>
                /// Accesses the Port setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>The port number the NLM will try to listen to when trying to attach to a
                ///ServiceHost.</p><h3>Reading the Setting</h3><p>This setting can be read via the <b>Port</b> property.  It is
                ///stored in the settings proxy object corresponding to isolation context(s):  &lt;application&gt;.</p><h3>Writing
                ///the Setting</h3>
                ///<p>This setting can be modified via the <b>Port</b> property.  The setting will be stored in the settings proxy
                ///object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the documentation for
                ///ApplicationSettings class for more details)  Values for this setting are saved to the default scope, which is the
                ///settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config   (Refer to the
                ///documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>An int</returns>
                public static int Port {
                    get {
                        if ((portCache == null)) {
                            portCache = ((int)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[194]));
                        }
                        return ((int)(portCache));
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            portCache = ((object)(value));
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(194, null, ((object)(value)), global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the ActivePort setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>The port the NLM service is listening on.  This is not the port to which clients
                ///should connect.  If they do, they will be given a new ConnectionToken containing the actual port to use.  This
                ///value is stored in settings to ensure that each new instance uses a different port until connections and tokens
                ///expire.</p><h3>Reading the Setting</h3><p>This setting can be read via the <b>ActivePort</b> property.  It is
                ///stored in the settings proxy object corresponding to isolation context(s):  &lt;application&gt;.</p><h3>Writing
                ///the Setting</h3>
                ///<p>This setting can be modified via the <b>ActivePort</b> property.  The setting will be stored in the settings
                ///proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the documentation
                ///for ApplicationSettings class for more details)  Values for this setting are saved to the default scope, which
                ///is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config   (Refer to
                ///the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>An int</returns>
                public static int ActivePort {
                    get {
                        if ((activePortCache == null)) {
                            activePortCache = ((int)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[195]));
                        }
                        return ((int)(activePortCache));
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            activePortCache = ((object)(value));
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(195, null, ((object)(value)), global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the LastPort setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>The last port the NLM service was listening on gracefully.  If this value does not match
                ///Port, then the NLM will increment Port by ReservedMachines to generate a new ActivePort port to use.</p><h3>Reading
                ///the Setting</h3><p>This setting can be read via the <b>LastPort</b> property.  It is stored in the settings proxy
                ///object corresponding to isolation context(s):  &lt;application&gt;.</p><h3>Writing the Setting</h3>
                ///<p>This setting can be modified via the <b>LastPort</b> property.  The setting will be stored in the settings
                ///proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the documentation
                ///for ApplicationSettings class for more details)  Values for this setting are saved to the default scope, which
                ///is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config   (Refer to
                ///the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>An int</returns>
                public static int LastPort {
                    get {
                        if ((lastPortCache == null)) {
                            lastPortCache = ((int)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[196]));
                        }
                        return ((int)(lastPortCache));
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            lastPortCache = ((object)(value));
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(196, null, ((object)(value)), global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the ReservedMachines setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>The number of ports to reserve for port hopping.  It must be at least as large as the
                ///maximum number of served machines.</p><h3>Reading the Setting</h3><p>This setting can be read via the
                ///<b>ReservedMachines</b> property.  It is stored in the settings proxy object corresponding to isolation
                ///context(s):  &lt;application&gt;.</p><h3>Writing the Setting</h3>
                ///<p>This setting can be modified via the <b>ReservedMachines</b> property.  The setting will be stored in the
                ///settings proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the
                ///documentation for ApplicationSettings class for more details)  Values for this setting are saved to the default
                ///scope, which is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config
                ///(Refer to the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>An int</returns>
                public static int ReservedMachines {
                    get {
                        if ((reservedMachinesCache == null)) {
                            reservedMachinesCache = ((int)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[197]));
                        }
                        return ((int)(reservedMachinesCache));
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            reservedMachinesCache = ((object)(value));
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(197, null, ((object)(value)), global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the Hostname setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>The name of the machine that will host the NLM.</p><h3>Reading the Setting</h3><p>This
                ///setting can be read via the <b>Hostname</b> property.  It is stored in the settings proxy object corresponding to
                ///isolation context(s):  &lt;application&gt;.</p><h3>Writing the Setting</h3>
                ///<p>This setting can be modified via the <b>Hostname</b> property.  The setting will be stored in the settings
                ///proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the documentation
                ///for ApplicationSettings class for more details)  Values for this setting are saved to the default scope, which
                ///is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config   (Refer to
                ///the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>A string</returns>
                public static string Hostname {
                    get {
                        if ((hostnameCache == null)) {
                            hostnameCache = ((string)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[198]));
                        }
                        return hostnameCache;
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            hostnameCache = value;
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(198, null, value, global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the HeartbeatInterval setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>How often a Machine should ping the NLM to let it know it's still alive.  The value
                ///should be somewhat less than <see cref="DefaultValues.Terms.EntityTermRemovalTimeout"/>.</p><h3>Reading the
                ///Setting</h3><p>This setting can be read via the <b>HeartbeatInterval</b> property.  It is stored in the settings
                ///proxy object corresponding to isolation context(s):  &lt;application&gt;.</p><h3>Writing the Setting</h3>
                ///<p>This setting can be modified via the <b>HeartbeatInterval</b> property.  The setting will be stored in the
                ///settings proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the
                ///documentation for ApplicationSettings class for more details)  Values for this setting are saved to the default
                ///scope, which is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config
                ///(Refer to the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>A System.TimeSpan</returns>
                public static System.TimeSpan HeartbeatInterval {
                    get {
                        if ((heartbeatIntervalCache == null)) {
                            heartbeatIntervalCache = ((System.TimeSpan)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[199]));
                        }
                        return ((System.TimeSpan)(heartbeatIntervalCache));
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            heartbeatIntervalCache = ((object)(value));
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(199, null, ((object)(value)), global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the DeadConnectionTimeout setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>The length of time to wait when trying to establish a connection with a machine or the
                ///NLM service.  This value defaults to a longer value on the machine than it does for the NLM service.</p><h3>Reading
                ///the Setting</h3><p>This setting can be read via the <b>DeadConnectionTimeout</b> property.  It is stored in the
                ///settings proxy object corresponding to isolation context(s):  &lt;application&gt;.</p><h3>Writing the
                ///Setting</h3>
                ///<p>This setting can be modified via the <b>DeadConnectionTimeout</b> property.  The setting will be stored in the
                ///settings proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the
                ///documentation for ApplicationSettings class for more details)  Values for this setting are saved to the default
                ///scope, which is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config
                ///(Refer to the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>A System.TimeSpan</returns>
                public static System.TimeSpan DeadConnectionTimeout {
                    get {
                        if ((deadConnectionTimeoutCache == null)) {
                            deadConnectionTimeoutCache = ((System.TimeSpan)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[200]));
                        }
                        return ((System.TimeSpan)(deadConnectionTimeoutCache));
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            deadConnectionTimeoutCache = ((object)(value));
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(200, null, ((object)(value)), global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the MaxCheckoutLength setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>Determines how long a machine can remain offline before its licenses are reclaimed and
                ///made available for other machines to use.</p><h3>Reading the Setting</h3><p>This setting can be read via the
                ///<b>MaxCheckoutLength</b> property.  It is stored in the settings proxy object corresponding to isolation
                ///context(s):  &lt;application&gt;.</p><h3>Writing the Setting</h3>
                ///<p>This setting can be modified via the <b>MaxCheckoutLength</b> property.  The setting will be stored in the
                ///settings proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the
                ///documentation for ApplicationSettings class for more details)  Values for this setting are saved to the default
                ///scope, which is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config
                ///(Refer to the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>A System.TimeSpan</returns>
                public static System.TimeSpan MaxCheckoutLength {
                    get {
                        if ((maxCheckoutLengthCache == null)) {
                            maxCheckoutLengthCache = ((System.TimeSpan)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[201]));
                        }
                        return ((System.TimeSpan)(maxCheckoutLengthCache));
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            maxCheckoutLengthCache = ((object)(value));
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(201, null, ((object)(value)), global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the ClientLicensePath setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>Specifies the path to a file containing a license file that's considered a "master"
                ///license.  If this setting has a value, the license file will be loaded into the NLM on startup.  The file will not
                ///be modified in any way.</p><h3>Reading the Setting</h3><p>This setting can be read via the
                ///<b>ClientLicensePath</b> property.  It is stored in the settings proxy object corresponding to isolation
                ///context(s):  &lt;application&gt;.</p><h3>Writing the Setting</h3>
                ///<p>This setting can be modified via the <b>ClientLicensePath</b> property.  The setting will be stored in the
                ///settings proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the
                ///documentation for ApplicationSettings class for more details)  Values for this setting are saved to the default
                ///scope, which is the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config
                ///(Refer to the documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>A string</returns>
                public static string ClientLicensePath {
                    get {
                        if ((clientLicensePathCache == null)) {
                            clientLicensePathCache = ((string)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[202]));
                        }
                        return clientLicensePathCache;
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            clientLicensePathCache = value;
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(202, null, value, global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Accesses the Authority setting.
                /// </summary>
                /// <remarks>
                ///<h3>Description</h3><p>Sets a default Authority to use if the Authority value passed to the NLM is empty.</p>
                ///<h3>Reading the Setting</h3><p>This setting can be read via the <b>Authority</b> property.  It is stored in the
                ///settings proxy object corresponding to isolation context(s):  &lt;application&gt;.</p><h3>Writing the Setting</h3>
                ///<p>This setting can be modified via the <b>Authority</b> property.  The setting will be stored in the settings
                ///proxy object corresponding to isolation context(s):  &lt;application&gt;.exe.config  (Refer to the documentation
                ///for ApplicationSettings class for more details)  Values for this setting are saved to the default scope, which is
                ///the settings proxy object corresponding to isolation context(s):   &lt;application&gt;.exe.config   (Refer to the
                ///documentation for ApplicationSettings class for more details)</p>
                ///
                ///<p>Settings of user scope are read-only.  Properties that access settings of user scope are prefixed with the
                ///word <b>default</b>.   Setting properties of user scope have the same name and type as the properties accessing
                ///them.</p>
                /// </remarks>
                /// <returns>A string</returns>
                public static string Authority {
                    get {
                        if ((authorityCache == null)) {
                            authorityCache = ((string)(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default[203]));
                        }
                        return authorityCache;
                    }
                    set {
                        System.Threading.Monitor.Enter(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        try {
                            authorityCache = value;
                            if (global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.PersistChanges) {
                                global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.Default.SetValue(203, null, value, global::ZaltaVex.Licensing.Nlm.Core.v5.Settings.ThrowOnError);
                            }
                        }
                        finally {
                            System.Threading.Monitor.Exit(typeof(global::ZaltaVex.Licensing.Nlm.Core.v5.Settings));
                        }
                    }
                }
                
                /// <summary>
                /// Property for accessing ResolvedPort.  This property is not part of the settings framework.
                /// </summary>
                /// <value>
                /// An <see cref="System.Int32"/> value.
                /// </value>
                /// <remarks>
                /// If <see cref="LastPort"/> and <see cref="Port"/> are not equal, the NLM service did not close correctly, so we will hop to a new port
                /// by using <see cref="ActivePort"/> plus <see cref="ReservedMachines"/>.  If the port has been properly resolved, it will already
                /// be in <see cref="ActivePort"/>, so we can just use that directly.
                /// </remarks>
                public static int ResolvedPort {
                    get {
                        if ((LastPort != Port)) {
                            return Port;
                        }
                        return ActivePort;
                    }
                    set {
                        LastPort = Port;
                        ActivePort = value;
                    }
                }
            }
        }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class SR {
        
        internal static global::ZaltaVex.Licensing.v5.StaticResources Resources;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Common infrastructure")]
        private SR() {
        }
        
        /// <summary>
        /// Creates the internal resource object associated with this class.
        /// </summary>
        static SR() {
            Resources = new global::ZaltaVex.Licensing.v5.StaticResources(@"ZaltaVex.Licensing.Nlm.Core.v5.SR");
        }

        public static string GetString(string name, params object[] args) {
            return ((global::ZaltaVex.Licensing.v5.StaticResources)(Resources)).GetString(name, true, args);
        }
        
        public static void LocalizeObject(object root, bool includeChildren, params object[] args) {
            ((global::ZaltaVex.Licensing.v5.StaticResources)(Resources)).LocalizeObject(root, true, includeChildren, args);
        }
        
        public static void LocalizeControl(global::System.Windows.Forms.Control root, bool includeChildren, params object[] args) {
            ((global::ZaltaVex.Licensing.v5.StaticResources)(Resources)).LocalizeControl(root, true, includeChildren, args);
        }
    }
}
