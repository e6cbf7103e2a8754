namespace ZaltaVex.CodeVeil.EldeVan.v5 {
    using System;
    using ZaltaVex.CodeVeil.CompileTime.v5;
    using ZaltaVex.AppDom.v5;
    
    
    public class Settings
    {
        
        public static bool ThrowOnError = true;

        public static bool PersistChanges = true;

        static Settings()
        {
            Elrora.Shared.ConfigurationPersistence.Default.RegisterAssembly(typeof(Settings).Assembly);
            Elrora.Shared.ConfigurationPersistence.Default.SettingChanging += OnSettingChanging;
        }

        public class CodeVeilEldeVan
        {
            static CodeVeilEldeVan()
            {
                Settings.OnStaticConstructionComplete();
                Elrora.Shared.ConfigurationPersistence.Default.SettingChanging += OnSettingChanging;
            }
            
            public class Options
            {
                
                internal static int cachedKeepLog = -1;
                
                internal static string cachedLogFile = null;
                
                internal static object cachedThreads = null;
                
                internal static int cachedCloseProgress = -1;
                
                internal static int cachedKeepProgressOnTop = -1;
                
                internal static int cachedShowItemProgress = -1;
                
                internal static int cachedBeepOnCompletion = -1;
                
                internal static object cachedAttributesLanguage = null;
                
                static Options()
                {
                    Settings.OnStaticConstructionComplete();
                    Elrora.Shared.ConfigurationPersistence.Default.SettingChanging += OnSettingChanging;
                }
                
                private static void OnSettingChanging(object sender, EventArgs e)
                {
                    cachedKeepLog = -1;
                    cachedLogFile = null;
                    cachedThreads = null;
                    cachedCloseProgress = -1;
                    cachedKeepProgressOnTop = -1;
                    cachedShowItemProgress = -1;
                    cachedBeepOnCompletion = -1;
                    cachedAttributesLanguage = null;
                }
                
                public static bool KeepLog {
                    get {
                        if (cachedKeepLog == -1)
                            cachedKeepLog = Elrora.Shared.ConfigurationPersistence.Default.GetBooleanSetting("KeepLog", null);
                        return (cachedKeepLog == 1);
                    }
                    set {
                        lock(typeof(Settings)) {
                            cachedKeepLog = Elrora.Shared.ConfigurationPersistence.Default.SetSetting("KeepLog", null, value, ThrowOnError, PersistChanges);
                        }
                    }
                }

                public static string LogFile
                {
                    get
                    {
                        if (cachedLogFile == null)
                            cachedLogFile = ((string)(Elrora.Shared.ConfigurationPersistence.Default.GetSetting("LogFile", null)));
                        return cachedLogFile;
                    }
                    set
                    {
                        lock (typeof(Settings))
                        {
                            cachedLogFile = value;
                            if (PersistChanges)
                                Elrora.Shared.ConfigurationPersistence.Default.SetSetting("LogFile", null, value, ThrowOnError);
                        }
                    }
                }

                public static int Threads {
                    get {
                        if (cachedThreads == null)
                            cachedThreads = ((int)(Elrora.Shared.ConfigurationPersistence.Default.GetSetting("Threads", null)));
                        return ((int)(cachedThreads));
                    }
                    set {
                        lock(typeof(Settings)) {
                            cachedThreads = value;
                            if (PersistChanges)
                                Elrora.Shared.ConfigurationPersistence.Default.SetSetting("Threads", null, (object)value, ThrowOnError);
                        }
                    }
                }

                public static bool CloseProgress {
                    get {
                        if (cachedCloseProgress == -1)
                            cachedCloseProgress = Elrora.Shared.ConfigurationPersistence.Default.GetBooleanSetting("CloseProgress", null);
                        return (cachedCloseProgress == 1);
                    }
                    set {
                        lock(typeof(Settings)) {
                            cachedCloseProgress = Elrora.Shared.ConfigurationPersistence.Default.SetSetting("CloseProgress", null, value, ThrowOnError, PersistChanges);
                        }
                    }
                }

                public static bool KeepProgressOnTop {
                    get {
                        if (cachedKeepProgressOnTop == -1)
                            cachedKeepProgressOnTop = Elrora.Shared.ConfigurationPersistence.Default.GetBooleanSetting("KeepProgressOnTop", null);
                        return (cachedKeepProgressOnTop == 1);
                    }
                    set {
                        lock(typeof(Settings)) {
                            cachedKeepProgressOnTop = Elrora.Shared.ConfigurationPersistence.Default.SetSetting("KeepProgressOnTop", null, value, ThrowOnError, PersistChanges);
                        }
                    }
                }

                public static bool ShowItemProgress {
                    get {
                        if (cachedShowItemProgress == -1)
                            cachedShowItemProgress = Elrora.Shared.ConfigurationPersistence.Default.GetBooleanSetting("ShowItemProgress", null);
                        return (cachedShowItemProgress == 1);
                    }
                    set {
                        lock(typeof(Settings)) {
                            cachedShowItemProgress = Elrora.Shared.ConfigurationPersistence.Default.SetSetting("ShowItemProgress", null, value, ThrowOnError, PersistChanges);
                        }
                    }
                }

                public static bool BeepOnCompletion {
                    get {
                        if (cachedBeepOnCompletion == -1)
                            cachedBeepOnCompletion = Elrora.Shared.ConfigurationPersistence.Default.GetBooleanSetting("BeepOnCompletion", null);
                        return (cachedBeepOnCompletion == 1);
                    }
                    set {
                        lock(typeof(Settings)) {
                            cachedBeepOnCompletion = Elrora.Shared.ConfigurationPersistence.Default.SetSetting("BeepOnCompletion", null, value, ThrowOnError, PersistChanges);
                        }
                    }
                }

                public static ZaltaVex.CodeVeil.Core.v5.SourceCodeLanguage AttributesLanguage
                {
                    get
                    {
                        if (cachedAttributesLanguage == null)
                            cachedAttributesLanguage = ((ZaltaVex.CodeVeil.Core.v5.SourceCodeLanguage)(Elrora.Shared.ConfigurationPersistence.Default.GetSetting("AttributesLanguage", null)));
                        return ((ZaltaVex.CodeVeil.Core.v5.SourceCodeLanguage)(cachedAttributesLanguage));
                    }
                    set
                    {
                        lock (typeof(Settings))
                        {
                            cachedAttributesLanguage = value;
                            if (PersistChanges) 
                                Elrora.Shared.ConfigurationPersistence.Default.SetSetting("AttributesLanguage", null, (object)value, ThrowOnError);
                        }
                    }
                }
            }
            
            public class State {
                
                internal static int cachedPromptedToInstallAddIn = -1;
                
                internal static int cachedFirstRun = -1;
                
                static State()
                {
                    Settings.OnStaticConstructionComplete();
                    Elrora.Shared.ConfigurationPersistence.Default.SettingChanging += OnSettingChanging;
                }
                
                private static void OnSettingChanging(object sender, EventArgs e)
                {
                    cachedPromptedToInstallAddIn = -1;
                    cachedFirstRun = -1;
                }
                
                public static bool PromptedToInstallAddIn {
                    get {
                        if (cachedPromptedToInstallAddIn == -1)
                            cachedPromptedToInstallAddIn = Elrora.Shared.ConfigurationPersistence.Default.GetBooleanSetting("PromptedToInstallAddIn", null);
                        return (cachedPromptedToInstallAddIn == 1);
                    }
                    set {
                        lock(typeof(Settings)) {
                            cachedPromptedToInstallAddIn = Elrora.Shared.ConfigurationPersistence.Default.SetSetting("PromptedToInstallAddIn", null, value, ThrowOnError, PersistChanges);
                        }
                    }
                }

                public static bool FirstRun {
                    get {
                        if (cachedFirstRun == -1)
                            cachedFirstRun = Elrora.Shared.ConfigurationPersistence.Default.GetBooleanSetting("FirstRun", null);
                        return (cachedFirstRun == 1);
                    }
                    set {
                        lock(typeof(Settings)) {
                            cachedFirstRun = Elrora.Shared.ConfigurationPersistence.Default.SetSetting("FirstRun", null, value, ThrowOnError, PersistChanges);
                        }
                    }
                }
            }
        }

        private static void OnSettingChanging(object sender, EventArgs e)
        {
        }
        
        static void OnStaticConstructionComplete()
        {
        }
    }
}
