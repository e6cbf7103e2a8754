/*
 * Maps keyed entries under LicensingEldeVan\CustomLimit to CustomLimit objects with string
 * properties Key, Name, Description, Assembly and Type plus a ShowInGallery flag. Each getter
 * reads its attribute for the instance's entry key from SettingsManager.Application once and
 * caches it. Each setter updates the cache under a lock on the Settings type and persists only
 * while Settings.PersistChanges is true. CustomLimitsWrapper adds, finds and deletes entries by
 * key.
 */
using System;
using System.Reflection;

using Elrora.Shared;

namespace ZaltaVex.Licensing.SalesTool.v5
{
public partial class Settings
{
	public partial class LicensingEldeVan
	{
		/// <summary>
		/// An instance only knows its entry key; nothing is read until a property is first
		/// accessed.
		/// </summary>
		public class CustomLimit
		{
			public CustomLimit(string Key)
			{
				__key = Key;
				Settings._Touch();
			}
			private string __key;
			private string _Key;
			public String Key
			{
				get
				{
					// A null cache means not loaded, so an attribute missing from the store is
					// looked up again on every get.
					if (_Key == null)
						_Key = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\CustomLimit\@Key", __key);
					return _Key;
				}
				set
				{
					lock (typeof(Settings))
					{
						_Key = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\CustomLimit\@Key", __key, value, Settings.ThrowOnError);
					}
				}
			}
			private string _Name;
			public String Name
			{
				get
				{
					if (_Name == null)
						_Name = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\CustomLimit\@Name", __key);
					return _Name;
				}
				set
				{
					lock (typeof(Settings))
					{
						_Name = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\CustomLimit\@Name", __key, value, Settings.ThrowOnError);
					}
				}
			}
			private string _Description;
			public String Description
			{
				get
				{
					if (_Description == null)
						_Description = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\CustomLimit\@Description", __key);
					return _Description;
				}
				set
				{
					lock (typeof(Settings))
					{
						_Description = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\CustomLimit\@Description", __key, value, Settings.ThrowOnError);
					}
				}
			}
			private string _Assembly;
			public String Assembly
			{
				get
				{
					if (_Assembly == null)
						_Assembly = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\CustomLimit\@Assembly", __key);
					return _Assembly;
				}
				set
				{
					lock (typeof(Settings))
					{
						_Assembly = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\CustomLimit\@Assembly", __key, value, Settings.ThrowOnError);
					}
				}
			}
			private string _Type;
			public String Type
			{
				get
				{
					if (_Type == null)
						_Type = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\CustomLimit\@Type", __key);
					return _Type;
				}
				set
				{
					lock (typeof(Settings))
					{
						_Type = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\CustomLimit\@Type", __key, value, Settings.ThrowOnError);
					}
				}
			}
			/// <summary>
			/// Tri-state cache: -1 means not yet loaded, and the property reports true only when
			/// the value is 1, so 0 or any other number reads as false.
			/// </summary>
			private Int32 _ShowInGallery = -1;
			public Boolean ShowInGallery
			{
				get
				{
					if (_ShowInGallery == -1)
						_ShowInGallery = SettingsManager.Application.GetBooleanAsInt(@"LicensingEldeVan\CustomLimit\@ShowInGallery", __key);
					return _ShowInGallery == 1;
				}
				set
				{
					lock (typeof(Settings))
					{
						// The cache takes the int returned by SetBooleanAsInt, which also receives
						// PersistChanges, so this setter does not check PersistChanges itself.
						_ShowInGallery = SettingsManager.Application.SetBooleanAsInt(@"LicensingEldeVan\CustomLimit\@ShowInGallery", __key, value, Settings.ThrowOnError, Settings.PersistChanges);
					}
				}
			}
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public class CustomLimitsWrapper : KeyedWrapper
		{
			public CustomLimitsWrapper() : base(@"LicensingEldeVan\CustomLimit", typeof(CustomLimit))
			{
			}
			public CustomLimit this[string Key]
			{
				get
				{
					return (CustomLimit)GetObject(Key);
				}
			}
			/// <summary>
			/// Creates the CustomLimit for Key and registers it with SetObject, returning the
			/// stored object cast back.
			/// </summary>
			public CustomLimit Add(string Key)
			{
				return (CustomLimit)SetObject(Key, new CustomLimit(Key), ThrowOnError);
			}
			public void Delete(string Key)
			{
				SetObject(Key, null, ThrowOnError);
			}
		}
	}
}
}
