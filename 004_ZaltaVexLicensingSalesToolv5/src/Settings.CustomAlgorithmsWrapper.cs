/*
 * Maps each keyed entry under LicensingEldeVan\CustomAlgorithm to a CustomAlgorithm object whose
 * Key, Algorithm, Type and Assembly properties read from SettingsManager.Application on first get
 * and cache the result. The entry key given to the constructor is passed with every get and set,
 * so one instance only touches its own entry. CustomAlgorithmsWrapper looks entries up, adds them
 * and deletes them through the KeyedWrapper base.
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
		public class CustomAlgorithm
		{
			/// <summary>
			/// The Key argument becomes the entry key used in every lookup; the Key property is a
			/// separate stored value read from that entry.
			/// </summary>
			public CustomAlgorithm(string Key)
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
					if (_Key == null)
						_Key = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\CustomAlgorithm\@Key", __key);
					return _Key;
				}
				set
				{
					lock (typeof(Settings))
					{
						_Key = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\CustomAlgorithm\@Key", __key, value, Settings.ThrowOnError);
					}
				}
			}
			/// <summary>
			/// Held as object so that null can mean not yet loaded; the typed getter casts it back
			/// to CodeAlgorithm.
			/// </summary>
			private System.Object _Algorithm;
			public ZaltaVex.Licensing.v5.CodeAlgorithm Algorithm
			{
				get
				{
					if (_Algorithm == null)
						_Algorithm = (ZaltaVex.Licensing.v5.CodeAlgorithm)SettingsManager.Application.GetSetting(@"LicensingEldeVan\CustomAlgorithm\@Algorithm", __key);
					return (ZaltaVex.Licensing.v5.CodeAlgorithm)_Algorithm;
				}
				set
				{
					lock (typeof(Settings))
					{
						_Algorithm = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\CustomAlgorithm\@Algorithm", __key, value, Settings.ThrowOnError);
					}
				}
			}
			private string _Type;
			public String Type
			{
				get
				{
					if (_Type == null)
						_Type = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\CustomAlgorithm\@Type", __key);
					return _Type;
				}
				set
				{
					lock (typeof(Settings))
					{
						_Type = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\CustomAlgorithm\@Type", __key, value, Settings.ThrowOnError);
					}
				}
			}
			private string _Assembly;
			public String Assembly
			{
				get
				{
					if (_Assembly == null)
						_Assembly = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\CustomAlgorithm\@Assembly", __key);
					return _Assembly;
				}
				set
				{
					lock (typeof(Settings))
					{
						_Assembly = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\CustomAlgorithm\@Assembly", __key, value, Settings.ThrowOnError);
					}
				}
			}
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public class CustomAlgorithmsWrapper : KeyedWrapper
		{
			public CustomAlgorithmsWrapper() : base(@"LicensingEldeVan\CustomAlgorithm", typeof(CustomAlgorithm))
			{
			}
			public CustomAlgorithm this[string Key]
			{
				get
				{
					return (CustomAlgorithm)GetObject(Key);
				}
			}
			/// <summary>
			/// Builds a new CustomAlgorithm for Key, stores it through SetObject, and returns what
			/// SetObject returns cast to CustomAlgorithm.
			/// </summary>
			public CustomAlgorithm Add(string Key)
			{
				return (CustomAlgorithm)SetObject(Key, new CustomAlgorithm(Key), ThrowOnError);
			}
			/// <summary>
			/// Deleting passes null to SetObject for the same key.
			/// </summary>
			public void Delete(string Key)
			{
				SetObject(Key, null, ThrowOnError);
			}
		}
	}
}
}
