/*
 * Exposes settings for the shared library, read lazily from SettingsManager.Application and cached
 * in static fields until that source raises SourceChanged. The outer static constructor merges
 * this assembly into the settings source, and the nested class calls _Touch so that constructor
 * has run before any value is read. The ThrowOnError and PersistChanges flags are passed into both
 * setters.
 */
using System;
using System.Reflection;
using System.Resources;

namespace Elrora.Shared
{
    #region Public Class SharedSettings
    public class SharedSettings
    {
        static SharedSettings()
        {
            SettingsManager.Application.Merge(typeof(SharedSettings).Assembly);
            SettingsManager.Application.SourceChanged +=
                new EventHandler(HandleSourceChanged);
        }

        private static void HandleSourceChanged(object sender, EventArgs e)
        {
        }

        public static bool ThrowOnError = true;
        public static bool PersistChanges = true;

        #region Public class Shared
        public class Shared
        {
            static Shared()
            {
                SharedSettings._Touch();
                SettingsManager.Application.SourceChanged +=
                    new EventHandler(HandleSourceChanged);
            }

            /// <summary>
            /// -1 means not read yet; once read, only 1 counts as true.
            /// </summary>
            private static int _logFolder = -1;

            private static void HandleSourceChanged(object sender, EventArgs e)
            {
                // Clearing both caches makes the next get read again from the changed source.
                _logFolder = -1;
                _key = null;
            }

            public static bool LogFolder
            {
                get
                {
                    if (_logFolder == -1)
                    {
                        _logFolder = SettingsManager.Application.GetBooleanAsInt("Shared\\@logFolder");
                    }
                    return _logFolder == 1;
                }
                set
                {
                    lock (typeof(SharedSettings))
                    {
                        // The cache takes whatever the settings call returns, so the next get does
                        // not read the source again.
                        _logFolder = SettingsManager.Application.SetBooleanAsInt("Shared\\@logFolder", null, value, SharedSettings.ThrowOnError, SharedSettings.PersistChanges);
                    }
                }
            }

            private static string _key = null;
            public static string Key
            {
                get
                {
                    if (_key == null)
                    {
                        _key = (string)SettingsManager.Application.GetSetting("Shared\\@key");
                    }
                    return _key;
                }
                // The cached value changes even when PersistChanges is false, so in that case the
                // new key lasts only until the cache is cleared.
                set
                {
                    lock (typeof(SharedSettings))
                    {
                        _key = value;
                        if (SharedSettings.PersistChanges)
                        {
                            SettingsManager.Application.SetSetting("Shared\\@key", null, value, SharedSettings.ThrowOnError);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Calling this empty method makes the runtime run the SharedSettings static constructor
        /// first.
        /// </summary>
        private static void _Touch()
        {
        }
    }
    #endregion

}
