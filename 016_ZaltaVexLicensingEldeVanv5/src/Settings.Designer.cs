namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <remarks/>
	public class Settings
	{
		static Settings()
		{
  Elrora.Shared.SettingsManager.Application.Merge(System.Reflection.Assembly.GetExecutingAssembly());
  Elrora.Shared.SettingsManager.Application.SourceChanged += HandleSourceChanged;
		}

		#region Session State Settings
  public static bool ThrowOnError = true;
  public static bool PersistChanges = true;
		#endregion

		#region Keyed State Settings
		private static void HandleSourceChanged(object sender, System.EventArgs e)
		{
		}
		#endregion

  private static void _Touch()
  {
  }

		#region Sections
		/// <remarks/>
  public class LicensingEldeVan
  {
    static LicensingEldeVan()
    {
      Settings._Touch();
      Elrora.Shared.SettingsManager.Application.SourceChanged += HandleSourceChanged;
    }
			
			private static void HandleSourceChanged(object sender, System.EventArgs e)
			{
				_PickEditorType = -1;
				_AdvancedEditorIsDefault = -1;
				_KeyFolder = null;
				_MigratedKeys = -1;
			}
			
    public static bool PickEditorType {
      get {
							if (_PickEditorType == -1)
							{
								_PickEditorType = Elrora.Shared.SettingsManager.Application.GetBooleanAsInt("LicensingEldeVan\\@PickEditorType", null);
							}
							return(_PickEditorType == 1);
      }
      set {
        lock (typeof(Settings))
        {
								_PickEditorType = Elrora.Shared.SettingsManager.Application.SetBooleanAsInt("LicensingEldeVan\\@PickEditorType", null, value, Settings.ThrowOnError, Settings.PersistChanges);
        }
      }
    }

    public static bool AdvancedEditorIsDefault {
      get {
							if (_AdvancedEditorIsDefault == -1)
							{
								_AdvancedEditorIsDefault = Elrora.Shared.SettingsManager.Application.GetBooleanAsInt("LicensingEldeVan\\@AdvancedEditorIsDefault", null);
							}
							return(_AdvancedEditorIsDefault == 1);
      }
      set {
        lock (typeof(Settings))
        {
								_AdvancedEditorIsDefault = Elrora.Shared.SettingsManager.Application.SetBooleanAsInt("LicensingEldeVan\\@AdvancedEditorIsDefault", null, value, Settings.ThrowOnError, Settings.PersistChanges);
        }
      }
    }

    public static string KeyFolder {
      get {
							if (_KeyFolder == null)
							{
								_KeyFolder = (string)Elrora.Shared.SettingsManager.Application.GetSetting("LicensingEldeVan\\@KeyFolder", null);
							}
							return(_KeyFolder);
      }
      set {
        lock (typeof(Settings))
        {
								_KeyFolder = value;
								if (PersistChanges)
								{
									Elrora.Shared.SettingsManager.Application.SetSetting("LicensingEldeVan\\@KeyFolder", null, value, Settings.ThrowOnError);
								}
        }
      }
    }

    public static bool MigratedKeys {
      get {
							if (_MigratedKeys == -1)
							{
								_MigratedKeys = Elrora.Shared.SettingsManager.Application.GetBooleanAsInt("LicensingEldeVan\\@MigratedKeys", null);
							}
							return(_MigratedKeys == 1);
      }
      set {
        lock (typeof(Settings))
        {
								_MigratedKeys = Elrora.Shared.SettingsManager.Application.SetBooleanAsInt("LicensingEldeVan\\@MigratedKeys", null, value, Settings.ThrowOnError, Settings.PersistChanges);
        }
      }
    }
    private static int _PickEditorType = -1;
    private static int _AdvancedEditorIsDefault = -1;
    private static string _KeyFolder;
    private static int _MigratedKeys = -1;
    /// <remarks/>
    public class State
    {
      static State()
      {
        Settings._Touch();
        Elrora.Shared.SettingsManager.Application.SourceChanged += HandleSourceChanged;
      }
				private static void HandleSourceChanged(object sender, System.EventArgs e)
				{
					_hideAdvancedProperties = -1;
					_promptForTestOptions = -1;
					_ignorePreviousTestState = -1;
				}
				
				public static bool HideAdvancedProperties {
					get {
							if (_hideAdvancedProperties == -1)
							{
								_hideAdvancedProperties = Elrora.Shared.SettingsManager.Application.GetBooleanAsInt("LicensingEldeVan\\State\\@hideAdvancedProperties", null);
							}
							return(_hideAdvancedProperties == 1);
					}
					set {
						lock (typeof(Settings))
						{
								_hideAdvancedProperties = Elrora.Shared.SettingsManager.Application.SetBooleanAsInt("LicensingEldeVan\\State\\@hideAdvancedProperties", null, value, Settings.ThrowOnError, Settings.PersistChanges);
						}
					}
				}
				
				public static bool PromptForTestOptions {
					get {
							if (_promptForTestOptions == -1)
							{
								_promptForTestOptions = Elrora.Shared.SettingsManager.Application.GetBooleanAsInt("LicensingEldeVan\\State\\@promptForTestOptions", null);
							}
							return(_promptForTestOptions == 1);
					}
					set {
						lock (typeof(Settings))
						{
								_promptForTestOptions = Elrora.Shared.SettingsManager.Application.SetBooleanAsInt("LicensingEldeVan\\State\\@promptForTestOptions", null, value, Settings.ThrowOnError, Settings.PersistChanges);
						}
					}
				}
				
				public static bool IgnorePreviousTestState {
					get {
							if (_ignorePreviousTestState == -1)
							{
								_ignorePreviousTestState = Elrora.Shared.SettingsManager.Application.GetBooleanAsInt("LicensingEldeVan\\State\\@ignorePreviousTestState", null);
							}
							return(_ignorePreviousTestState == 1);
					}
					set {
						lock (typeof(Settings))
						{
								_ignorePreviousTestState = Elrora.Shared.SettingsManager.Application.SetBooleanAsInt("LicensingEldeVan\\State\\@ignorePreviousTestState", null, value, Settings.ThrowOnError, Settings.PersistChanges);
						}
					}
				}
      /// <remarks/>
      public class SerialSeed
      {
        public SerialSeed(string LicenseId)
        {
          __key = LicenseId;
          Settings._Touch();
        }

        public int LastSeed {
          get {
									if (_LastSeed == null)
									{
										_LastSeed = (int)Elrora.Shared.SettingsManager.Application.GetSetting("LicensingEldeVan\\State\\SerialSeed\\@LastSeed", __key);
									}
									return((int)_LastSeed);
          }
          set {
            lock (typeof(Settings))
            {
											_LastSeed = value;
											if (PersistChanges)
											{
												Elrora.Shared.SettingsManager.Application.SetSetting("LicensingEldeVan\\State\\SerialSeed\\@LastSeed", __key, value, Settings.ThrowOnError);
											}
            }
          }
        }

        public string LicenseId {
          get {
									if (_LicenseId == null)
									{
										_LicenseId = (string)Elrora.Shared.SettingsManager.Application.GetSetting("LicensingEldeVan\\State\\SerialSeed\\@LicenseId", __key);
									}
									return(_LicenseId);
          }
          set {
            lock (typeof(Settings))
            {
											_LicenseId = value;
											if (PersistChanges)
											{
												Elrora.Shared.SettingsManager.Application.SetSetting("LicensingEldeVan\\State\\SerialSeed\\@LicenseId", __key, value, Settings.ThrowOnError);
											}
            }
          }
        }

        public int Count {
          get {
									if (_Count == null)
									{
										_Count = (int)Elrora.Shared.SettingsManager.Application.GetSetting("LicensingEldeVan\\State\\SerialSeed\\@Count", __key);
									}
									return((int)_Count);
          }
          set {
            lock (typeof(Settings))
            {
											_Count = value;
											if (PersistChanges)
											{
												Elrora.Shared.SettingsManager.Application.SetSetting("LicensingEldeVan\\State\\SerialSeed\\@Count", __key, value, Settings.ThrowOnError);
											}
            }
          }
        }
        private string __key;
        private object _LastSeed;
        private string _LicenseId;
        private object _Count;
      }

			[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
      public class SerialSeedsWrapper : Elrora.Shared.KeyedWrapper
			{
				public SerialSeedsWrapper() : base("LicensingEldeVan\\State\\SerialSeed", typeof(SerialSeed))
				{
				}

        public SerialSeed this[string LicenseId] {
					get {
						return((SerialSeed)this.GetObject(LicenseId));
					}
				}

        public SerialSeed Add(string LicenseId) {
					return((SerialSeed)SetObject(LicenseId, new SerialSeed(LicenseId), Settings.ThrowOnError));
				}

				public void Delete(string LicenseId)
				{
					SetObject(LicenseId, null, Settings.ThrowOnError);
				}
			}
      private static SerialSeedsWrapper _SerialSeeds = new SerialSeedsWrapper();
				private static int _hideAdvancedProperties = -1;
				private static int _promptForTestOptions = -1;
				private static int _ignorePreviousTestState = -1;
				public static SerialSeedsWrapper SerialSeeds {
					get {
						return(_SerialSeeds);
					}
				}
				
    }

    /// <remarks/>
    public class CustomLimit
    {
      public CustomLimit(string Key)
      {
        __key = Key;
        Settings._Touch();
      }

      public string Key {
        get {
									if (_Key == null)
									{
										_Key = (string)Elrora.Shared.SettingsManager.Application.GetSetting("LicensingEldeVan\\CustomLimit\\@Key", __key);
									}
									return(_Key);
        }
        set {
          lock (typeof(Settings))
          {
										_Key = value;
										if (PersistChanges)
										{
											Elrora.Shared.SettingsManager.Application.SetSetting("LicensingEldeVan\\CustomLimit\\@Key", __key, value, Settings.ThrowOnError);
										}
          }
        }
      }

      public string Name {
        get {
									if (_Name == null)
									{
										_Name = (string)Elrora.Shared.SettingsManager.Application.GetSetting("LicensingEldeVan\\CustomLimit\\@Name", __key);
									}
									return(_Name);
        }
        set {
          lock (typeof(Settings))
          {
										_Name = value;
										if (PersistChanges)
										{
											Elrora.Shared.SettingsManager.Application.SetSetting("LicensingEldeVan\\CustomLimit\\@Name", __key, value, Settings.ThrowOnError);
										}
          }
        }
      }

      public string Description {
        get {
									if (_Description == null)
									{
										_Description = (string)Elrora.Shared.SettingsManager.Application.GetSetting("LicensingEldeVan\\CustomLimit\\@Description", __key);
									}
									return(_Description);
        }
        set {
          lock (typeof(Settings))
          {
										_Description = value;
										if (PersistChanges)
										{
											Elrora.Shared.SettingsManager.Application.SetSetting("LicensingEldeVan\\CustomLimit\\@Description", __key, value, Settings.ThrowOnError);
										}
          }
        }
      }

      public string Assembly {
        get {
									if (_Assembly == null)
									{
										_Assembly = (string)Elrora.Shared.SettingsManager.Application.GetSetting("LicensingEldeVan\\CustomLimit\\@Assembly", __key);
									}
									return(_Assembly);
        }
        set {
          lock (typeof(Settings))
          {
										_Assembly = value;
										if (PersistChanges)
										{
											Elrora.Shared.SettingsManager.Application.SetSetting("LicensingEldeVan\\CustomLimit\\@Assembly", __key, value, Settings.ThrowOnError);
										}
          }
        }
      }

      public string Type {
        get {
									if (_Type == null)
									{
										_Type = (string)Elrora.Shared.SettingsManager.Application.GetSetting("LicensingEldeVan\\CustomLimit\\@Type", __key);
									}
									return(_Type);
        }
        set {
          lock (typeof(Settings))
          {
										_Type = value;
										if (PersistChanges)
										{
											Elrora.Shared.SettingsManager.Application.SetSetting("LicensingEldeVan\\CustomLimit\\@Type", __key, value, Settings.ThrowOnError);
										}
          }
        }
      }

      public bool ShowInGallery {
        get {
									if (_ShowInGallery == -1)
									{
										_ShowInGallery = Elrora.Shared.SettingsManager.Application.GetBooleanAsInt("LicensingEldeVan\\CustomLimit\\@ShowInGallery", __key);
									}
									return(_ShowInGallery == 1);
        }
        set {
          lock (typeof(Settings))
          {
										_ShowInGallery = Elrora.Shared.SettingsManager.Application.SetBooleanAsInt("LicensingEldeVan\\CustomLimit\\@ShowInGallery", __key, value, Settings.ThrowOnError, Settings.PersistChanges);
          }
        }
      }
      private string __key;
      private string _Key;
      private string _Name;
      private string _Description;
      private string _Assembly;
      private string _Type;
      private int _ShowInGallery = -1;
    }

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class CustomLimitsWrapper : Elrora.Shared.KeyedWrapper
		{
			public CustomLimitsWrapper() : base("LicensingEldeVan\\CustomLimit", typeof(CustomLimit))
			{
			}

      public CustomLimit this[string Key] {
				get {
					return((CustomLimit)this.GetObject(Key));
				}
			}

      public CustomLimit Add(string Key) {
				return((CustomLimit)SetObject(Key, new CustomLimit(Key), Settings.ThrowOnError));
			}

			public void Delete(string Key)
			{
				SetObject(Key, null, Settings.ThrowOnError);
			}
		}
    private static CustomLimitsWrapper _CustomLimits = new CustomLimitsWrapper();
    public static CustomLimitsWrapper CustomLimits {
      get {
        return(_CustomLimits);
      }
    }
  }
		#endregion
	}
}
