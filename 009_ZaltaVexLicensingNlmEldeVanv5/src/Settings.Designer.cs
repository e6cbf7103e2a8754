namespace ZaltaVex.Licensing.Nlm.EldeVan.v5 {
    using System;
    using Elrora.Shared;
    
    
    /// <summary>
    ///Settings class.
    ///</summary>
    public partial class Settings {
        public static bool ThrowOnError;
        public static bool PersistChanges;
        static Settings() {
            global::System.EventHandler temp_event_handler;
            temp_event_handler = new global::System.EventHandler(Settings_SettingsLoaded);
            StorageFacade.SettingsLoaded += temp_event_handler;
            ThrowOnError = true;
            PersistChanges = true;
            SettingStorage settingsStorage;
            settingsStorage = SettingStorage.GetStorage("ProtectionEldeVan", typeof(global::ZaltaVex.Licensing.Nlm.EldeVan.v5.Settings));
            settingsStorage.Add(null, GetFacades());
        }
        private static void Settings_SettingsLoaded(object sender, EventArgs e) {
        }
        private static void EnsureInitialized() {
        }
        public class LicensingNlmEldeVan {
            static LicensingNlmEldeVan() {
                Settings.EnsureInitialized();
                global::System.EventHandler temp_event_handler;
                temp_event_handler = new global::System.EventHandler(LicensingNlmEldeVan_SettingsLoaded);
                Settings.StorageFacade.SettingsLoaded += temp_event_handler;
            }
            private static void LicensingNlmEldeVan_SettingsLoaded(object sender, EventArgs e) {
            }
            public class Authority {
                static Authority() {
                    Settings.EnsureInitialized();
                    global::System.EventHandler temp_event_handler;
                    temp_event_handler = new global::System.EventHandler(Authority_SettingsLoaded);
                    Settings.StorageFacade.SettingsLoaded += temp_event_handler;
                }
                private static void Authority_SettingsLoaded(object sender, EventArgs e) {
                    ProductValue = null;
                    CompanyValue = null;
                    WebValue = null;
                    PhoneValue = null;
                    EmailValue = null;
                }
                internal static string ProductValue;
                public static string Product {
                    get {
                        if ((ProductValue == null)) {
                            ProductValue = ((string)(Settings.StorageFacade.Retrieve("Product", null)));
                        }
                        return ProductValue;
                    }
                    set {
                        lock (typeof(global::ZaltaVex.Licensing.Nlm.EldeVan.v5.Settings)) {
                            ProductValue = value;
                            if (PersistChanges) {
                                Settings.StorageFacade.Store("Product", null, value, ThrowOnError);
                            }
                        }
                    }
                }
                internal static string CompanyValue;
                public static string Company {
                    get {
                        if ((CompanyValue == null)) {
                            CompanyValue = ((string)(Settings.StorageFacade.Retrieve("Company", null)));
                        }
                        return CompanyValue;
                    }
                    set {
                        lock (typeof(global::ZaltaVex.Licensing.Nlm.EldeVan.v5.Settings)) {
                            CompanyValue = value;
                            if (PersistChanges) {
                                Settings.StorageFacade.Store("Company", null, value, ThrowOnError);
                            }
                        }
                    }
                }
                internal static string WebValue;
                public static string Web {
                    get {
                        if ((WebValue == null)) {
                            WebValue = ((string)(Settings.StorageFacade.Retrieve("Web", null)));
                        }
                        return WebValue;
                    }
                    set {
                        lock (typeof(global::ZaltaVex.Licensing.Nlm.EldeVan.v5.Settings)) {
                            WebValue = value;
                            if (PersistChanges) {
                                Settings.StorageFacade.Store("Web", null, value, ThrowOnError);
                            }
                        }
                    }
                }
                internal static string PhoneValue;
                public static string Phone {
                    get {
                        if ((PhoneValue == null)) {
                            PhoneValue = ((string)(Settings.StorageFacade.Retrieve("Phone", null)));
                        }
                        return PhoneValue;
                    }
                    set {
                        lock (typeof(global::ZaltaVex.Licensing.Nlm.EldeVan.v5.Settings)) {
                            PhoneValue = value;
                            if (PersistChanges) {
                                Settings.StorageFacade.Store("Phone", null, value, ThrowOnError);
                            }
                        }
                    }
                }
                internal static string EmailValue;
                public static string Email {
                    get {
                        if ((EmailValue == null)) {
                            EmailValue = ((string)(Settings.StorageFacade.Retrieve("Email", null)));
                        }
                        return EmailValue;
                    }
                    set {
                        lock (typeof(global::ZaltaVex.Licensing.Nlm.EldeVan.v5.Settings)) {
                            EmailValue = value;
                            if (PersistChanges) {
                                Settings.StorageFacade.Store("Email", null, value, ThrowOnError);
                            }
                        }
                    }
                }
            }
        }
    }
}
#pragma warning restore
