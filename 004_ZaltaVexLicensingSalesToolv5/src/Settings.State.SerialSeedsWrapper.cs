/*
 * Keeps per-license serial seed state under LicensingEldeVan\State\SerialSeed, keyed by license
 * id. Each SerialSeed reads LastSeed, LicenseId and Count for its own entry on first get and
 * caches them. Setters update the cache under a lock on the Settings type and write through while
 * PersistChanges is set. SerialSeedsWrapper finds, adds and deletes entries by license id.
 */
using System;

using Elrora.Shared;

namespace ZaltaVex.Licensing.SalesTool.v5
{
public partial class Settings
{
	public partial class LicensingEldeVan
	{
		public partial class State
		{
			public class SerialSeed
			{
				public SerialSeed(string LicenseId)
				{
					__key = LicenseId;
					Settings._Touch();
				}
				private string __key;
				/// <summary>
				/// Boxed Int32 held as object so that null can mark not loaded, which a plain int
				/// field cannot.
				/// </summary>
				private System.Object _LastSeed;
				public Int32 LastSeed
				{
					get
					{
						// If GetSetting returns null, the unboxing cast to Int32 throws
						// NullReferenceException.
						if (_LastSeed == null)
							_LastSeed = (Int32)SettingsManager.Application.GetSetting(@"LicensingEldeVan\State\SerialSeed\@LastSeed", __key);
						return (Int32)_LastSeed;
					}
					set
					{
						lock (typeof(Settings))
						{
							_LastSeed = value;
							if (Settings.PersistChanges)
								SettingsManager.Application.SetSetting(@"LicensingEldeVan\State\SerialSeed\@LastSeed", __key, value, Settings.ThrowOnError);
						}
					}
				}
				private string _LicenseId;
				public String LicenseId
				{
					get
					{
						if (_LicenseId == null)
							_LicenseId = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\State\SerialSeed\@LicenseId", __key);
						return _LicenseId;
					}
					set
					{
						lock (typeof(Settings))
						{
							_LicenseId = value;
							if (Settings.PersistChanges)
								SettingsManager.Application.SetSetting(@"LicensingEldeVan\State\SerialSeed\@LicenseId", __key, value, Settings.ThrowOnError);
						}
					}
				}
				/// <summary>
				/// Uses the same boxed-cache scheme as LastSeed.
				/// </summary>
				private System.Object _Count;
				public Int32 Count
				{
					get
					{
						if (_Count == null)
							_Count = (Int32)SettingsManager.Application.GetSetting(@"LicensingEldeVan\State\SerialSeed\@Count", __key);
						return (Int32)_Count;
					}
					set
					{
						lock (typeof(Settings))
						{
							_Count = value;
							if (Settings.PersistChanges)
								SettingsManager.Application.SetSetting(@"LicensingEldeVan\State\SerialSeed\@Count", __key, value, Settings.ThrowOnError);
						}
					}
				}
			}
			
			[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
			public class SerialSeedsWrapper : KeyedWrapper
			{
				public SerialSeedsWrapper() : base(@"LicensingEldeVan\State\SerialSeed", typeof(SerialSeed))
				{
				}
				public SerialSeed this[string LicenseId]
				{
					get
					{
						return (SerialSeed)GetObject(LicenseId);
					}
				}
				/// <summary>
				/// Creates a SerialSeed keyed by LicenseId and stores it through SetObject; Delete
				/// stores null for the same key.
				/// </summary>
				public SerialSeed Add(string LicenseId)
				{
					return (SerialSeed)SetObject(LicenseId, new SerialSeed(LicenseId), ThrowOnError);
				}
				public void Delete(string LicenseId)
				{
					SetObject(LicenseId, null, ThrowOnError);
				}
			}
		}
	}
}
}
