/*
 * Holds the manager's persisted settings as static properties grouped in nested classes, each
 * backed by a lazily filled cache. A getter reads from SettingsManager.Application only when its
 * cache holds the unset marker: -1 for boolean flags stored as ints, null for other values.
 * Setters lock on the Settings type, update the cache and write through when PersistChanges is
 * set. A SourceChanged event resets the caches to their markers, so the next read reloads from the
 * new source. Each nested class's static constructor calls Touch so that Settings' own static
 * constructor, which merges this assembly's settings, runs first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.Manager
{
    /// <summary>
    /// ThrowOnError and PersistChanges are passed to every setter below and control whether a write
    /// error throws and whether a change is saved.
    /// </summary>
    public class Settings
    {
        public static bool ThrowOnError = true;
        public static bool PersistChanges = true;



        /// <summary>
        /// Cached general options; a boolean cache holds -1 for not yet read, 1 for true and any
        /// other value for false.
        /// </summary>
        public class Manager
        {
            private static int _showSplashScreen = -1;
            private static int _checkForUpdates = -1;
            private static int _savePosition = -1;
            private static object _colorScheme;

            public static bool ShowSplashScreen
            {
                get
                {
                    if (_showSplashScreen == -1) _showSplashScreen = SettingsManager.Application.GetBooleanAsInt(@"Manager\@showSplashScreen");
                    return _showSplashScreen == 1;
                }
                set
                {
                    // The lock serializes writers only; getters read the cache without it.
                    lock (typeof(Settings))
                    {
                    // The cache takes the value SetBooleanAsInt returns rather than value itself,
                    // so it reflects what the settings store reports.
                    _showSplashScreen =
                    SettingsManager.Application.SetBooleanAsInt(
                    @"Manager\@showSplashScreen", null,
                    value,
                    Settings.ThrowOnError, Settings.PersistChanges);
                }}
            }

            public static bool CheckForUpdates
            {
                get
                {
                    if (_checkForUpdates == -1) _checkForUpdates = SettingsManager.Application.GetBooleanAsInt(@"Manager\@checkForUpdates");
                    return _checkForUpdates == 1;
                }
                set
                {
                    lock (typeof(Settings))
                    {
                    _checkForUpdates =
                    SettingsManager.Application.SetBooleanAsInt(
                    @"Manager\@checkForUpdates", null,
                    value,
                    Settings.ThrowOnError, Settings.PersistChanges);
                }}
            }

            public static bool SavePosition
            {
                get
                {
                    if (_savePosition == -1) _savePosition = SettingsManager.Application.GetBooleanAsInt(@"Manager\@savePosition");
                    return _savePosition == 1;
                }
                set
                {
                    lock (typeof(Settings))
                    {
                    _savePosition =
                    SettingsManager.Application.SetBooleanAsInt(
                    @"Manager\@savePosition", null,
                    value,
                    Settings.ThrowOnError, Settings.PersistChanges);
                }}
            }

            public static Infragistics.Win.Office2010ColorScheme ColorScheme
            {
                get
                {
                    // The stored setting is cast straight to the enum, and the boxed result is
                    // cached so null can keep meaning not yet read.
                    if (_colorScheme == null) _colorScheme = (Infragistics.Win.Office2010ColorScheme)SettingsManager.Application.GetSetting(@"Manager\@colorScheme");
                    return (Infragistics.Win.Office2010ColorScheme)_colorScheme;
                }
                set
                {
                    lock (typeof(Settings))
                    {
                    _colorScheme = value;
                        // The cache is updated even when PersistChanges is false, so the new value
                        // lasts only for this process.
                        if (Settings.PersistChanges)
                            SettingsManager.Application.SetSetting(@"Manager\@colorScheme", null, value, Settings.ThrowOnError);
                }}
            }

            /// <summary>
            /// Calling Touch forces Settings' static constructor to run first, so the assembly's
            /// settings are merged before any value here is read.
            /// </summary>
            static Manager()
            {
                Touch();
                SettingsManager.Application.SourceChanged += HandleSourceChanged;
            }

            /// <summary>
            /// Clears every cached value so the next getter call reads again from the changed
            /// source.
            /// </summary>
            static void HandleSourceChanged(object sender, System.EventArgs e)
            {
                _showSplashScreen = -1;
                _checkForUpdates = -1;
                _savePosition = -1;
                _colorScheme = null;
            }

        /// <summary>
        /// Window and ribbon layout state, cached in the same way as Manager's options.
        /// </summary>
        public class State
        {
            private static string _optionSet;
            private static int _reset = -1;
            private static object _bounds;
            private static object _windowState;
            private static int _ribbonMinimized = -1;

            public static string OptionSet
            {
                get
                {
                    if (_optionSet == null) _optionSet = (string)SettingsManager.Application.GetSetting(@"Manager\State\@optionSet");
                    return _optionSet;
                }
                set
                {
                    lock (typeof(Settings))
                    {
                    _optionSet = value;
                        if (Settings.PersistChanges)
                            SettingsManager.Application.SetSetting(@"Manager\State\@optionSet", null, value, Settings.ThrowOnError);
                }}
            }

                public static bool Reset
                {
                    get
                    {
                        if (_reset == -1) _reset = SettingsManager.Application.GetBooleanAsInt(@"Manager\State\@reset");
                        return _reset == 1;
                    }
                    set
                    {
                        lock (typeof(Settings))
                    {
                    _reset =
                    SettingsManager.Application.SetBooleanAsInt(
                    @"Manager\State\@reset", null,
                    value,
                    Settings.ThrowOnError, Settings.PersistChanges);
                }}
            }

            public static Rectangle Bounds
            {
                get
                {
                    // Rectangle is a value type, so it is cached boxed in an object field; null
                    // then means not yet read.
                    if (_bounds == null) _bounds = (Rectangle)SettingsManager.Application.GetSetting(@"Manager\State\@bounds");
                    return (Rectangle)_bounds;
                }
                set
                {
                    lock (typeof(Settings))
                    {
                    _bounds = value;
                        if (Settings.PersistChanges)
                            SettingsManager.Application.SetSetting(@"Manager\State\@bounds", null, value, Settings.ThrowOnError);
                }}
            }

            public static FormWindowState WindowState
            {
                get
                {
                    if (_windowState == null) _windowState = (FormWindowState)SettingsManager.Application.GetSetting(@"Manager\State\@windowState");
                    return (FormWindowState)_windowState;
                }
                set
                {
                    lock (typeof(Settings))
                    {
                    _windowState = value;
                        if (Settings.PersistChanges)
                            SettingsManager.Application.SetSetting(@"Manager\State\@windowState", null, value, Settings.ThrowOnError);
                }}
            }

            public static bool RibbonMinimized
            {
                get
                {
                    if (_ribbonMinimized == -1) _ribbonMinimized = SettingsManager.Application.GetBooleanAsInt(@"Manager\State\@ribbonMinimized");
                    return _ribbonMinimized == 1;
                }
                set
                {
                    lock (typeof(Settings))
                    {
                    _ribbonMinimized =
                    SettingsManager.Application.SetBooleanAsInt(
                    @"Manager\State\@ribbonMinimized", null,
                    value,
                    Settings.ThrowOnError, Settings.PersistChanges);
                }}
            }

            /// <summary>
            /// Same ordering as in Manager: Touch runs Settings' static constructor before this
            /// handler is attached.
            /// </summary>
            static State()
            {
                Touch();
                SettingsManager.Application.SourceChanged += HandleSourceChanged;
            }

            static void HandleSourceChanged(object sender, System.EventArgs e)
            {
                _optionSet = null;
                _reset = -1;
                _bounds = null;
                _windowState = null;
                _ribbonMinimized = -1;
            }
        }
        }

        /// <summary>
        /// Merges this assembly's settings into the application settings once, before any nested
        /// class reads a value.
        /// </summary>
        static Settings()
        {
            SettingsManager.Application.Merge(typeof(Settings).Assembly);
            SettingsManager.Application.SourceChanged += HandleSourceChanged;
        }

        static void HandleSourceChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Empty on purpose; calling it only triggers this class's static constructor.
        /// </summary>
        static void Touch()
        {
        }
    }
}
