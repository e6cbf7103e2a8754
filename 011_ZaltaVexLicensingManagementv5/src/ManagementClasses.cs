/*
 * Works out where the license-management key folder lives and what developer-mode setting applies,
 * reading both from an optional configuration section. LicensingSectionHandler turns that
 * section's attributes into a ManagementSettings object. Configuration loads that object once
 * through ConfigurationManager and caches it, and KeyFolder derives a full path from it, using a
 * platform default when the setting is empty. Both caches are filled under a lock on the
 * Configuration type. LicenseHelper sends message lookups and reports through one shared
 * StaticResources instance, and LicenseManagementException is a serializable error type whose
 * severity defaults to Retry.
 */
using System;
using System.Text;
using System.Xml;
using System.Configuration;
using ZaltaVex.Licensing.v5;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Security.Permissions;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using Microsoft.Win32;

/// <summary>
/// Static-only wrapper: the private constructor stops instances, and every call goes through the
/// one Resources object built from the application store.
/// </summary>
internal class LicenseHelper {
    internal static readonly StaticResources Resources = new StaticResources(ZaltaVex.Licensing.Management.v5.Resources.ApplicationStore);

    private LicenseHelper() { }

    public static string GetMessage(string id, params object[] args) {
        return Resources.GetString(id, true, args);
    }

    public static void Report(object value, bool flag, params object[] args) {
        Resources.Report(value, true, flag, args);
    }
}

namespace ZaltaVex.Licensing.Management.v5 {
    public abstract class Configuration {
        internal const string ManagementSection = "licenseManagement";
        internal const string RegistryKeyPath = @"Software\ELRORA\ZaltaVex\v5.0\Management";

        internal static ManagementSettings CachedSettings;
        internal static string CachedKeyFolder;
        private Configuration() { }
        /// <summary>
        /// The path is derived once and cached until the setter assigns another value, and
        /// assigning null makes the next read derive it again. The null check is repeated inside
        /// the lock so that only the first thread to enter does the work.
        /// </summary>
        public static string KeyFolder {
            get {
                if (CachedKeyFolder == null) {
                    bool wasLocked = false;
                    try {
                        Monitor.Enter(typeof(Management.v5.Configuration), ref wasLocked);
                        if (CachedKeyFolder == null) {
                            string tmpFolder = Settings.KeyFolderPath;
                            if (String.IsNullOrEmpty(tmpFolder))
                                if (StaticResources.IsWindows)
                                    tmpFolder = Resources.UserProfileLocation;
                                else
                                    tmpFolder = Resources.PublicUserProfileLocation;
                            // Rooted paths pass through unchanged, because Path.Combine returns
                            // its second argument when that argument is rooted. On Windows a
                            // relative value is placed on the system drive, so "Keys" becomes
                            // "C:\Keys" when the system directory is on C:. On other platforms a
                            // relative value goes under the common application data folder.
                            if (StaticResources.IsWindows && !Path.IsPathRooted(tmpFolder))
                                tmpFolder = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), tmpFolder);
                            else
                                tmpFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), tmpFolder);
                            // If the path cannot be normalized, the combined form is cached as it
                            // stands and the read does not fail.
                            try {
                                tmpFolder = Path.GetFullPath(tmpFolder);
                            }
                            catch { }
                            CachedKeyFolder = tmpFolder;
                        }
                    }
                    finally {
                        if (wasLocked)
                            Monitor.Exit(typeof(Management.v5.Configuration));
                    }
                }
                return CachedKeyFolder;
            }
            set { CachedKeyFolder = value; }
        }

        /// <summary>
        /// When the section is absent or is not a ManagementSettings, an empty object is cached
        /// instead. Both settings then read as null, and KeyFolder falls back to its default.
        /// </summary>
        static ManagementSettings Settings {
            get {
                if (CachedSettings == null) {
                    bool wasLocked = false;
                    try {
                        Monitor.Enter(typeof(Management.v5.Configuration), ref wasLocked);
                        CachedSettings = ConfigurationManager.GetSection(Resources.SectionName) as ManagementSettings ?? new ManagementSettings();
                    }
                    finally {
                        if (wasLocked)
                            Monitor.Exit(typeof(Management.v5.Configuration));
                    }
                }
                return CachedSettings;
            }
        }

        public static string DeveloperMode {
            get {
                return Settings.DeveloperModeFlag;
            }
        }
    }

    public class LicensingSectionHandler : IConfigurationSectionHandler {
        public LicensingSectionHandler() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public object Create(object parent, object configContext, XmlNode section) {
            // The parent object itself is reused, so attributes set here overwrite the inherited
            // values in place. Without a parent, a fresh object is filled.
            ManagementSettings lcs = parent is ManagementSettings ? parent as ManagementSettings : new ManagementSettings();

            if (section == null)
                return lcs;

            foreach (XmlAttribute xa in section.Attributes) {
                switch (xa.Name) {
                    case "KeyFolder":
                        lcs.KeyFolderPath = xa.Value;
                        break;
                    case "DeveloperMode":
                        lcs.DeveloperModeFlag = xa.Value;
                        break;
                    default:
                        // Any attribute other than the two known names stops loading, and the
                        // message names both the attribute and the section.
                        throw new ConfigurationErrorsException(LicenseHelper.GetMessage(Resources.UnknownConfigurationAttribute, xa.Name, Resources.SectionName), section);
                }
            }

            return lcs;
        }
    }

    class ManagementSettings {
        internal string KeyFolderPath;
        internal string DeveloperModeFlag;
    }

    [Serializable]
    public class LicenseManagementException : SecureLicenseException {

        public LicenseManagementException() { }
        /// <summary>
        /// Every shorter constructor chains here and fills in Retry severity, a null inner
        /// exception or an empty argument array for whatever it leaves out.
        /// </summary>
        public LicenseManagementException(string errorId, Exception innerException, ErrorSeverity severity, params object[] args)
            : base(errorId, innerException, severity, args) { }
        public LicenseManagementException(string errorId, Exception innerException, params object[] args)
            : this(errorId, innerException, ErrorSeverity.Retry, args) { }
        public LicenseManagementException(string errorId, Exception innerException)
            : this(errorId, innerException, ErrorSeverity.Retry, new object[0]) { }
        public LicenseManagementException(string errorId, params object[] args)
            : this(errorId, null, ErrorSeverity.Retry, args) { }
        public LicenseManagementException(string errorId)
            : this(errorId, null, ErrorSeverity.Retry, new object[0]) { }
        protected LicenseManagementException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        [System.Security.SecurityCritical]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }
    }
}
