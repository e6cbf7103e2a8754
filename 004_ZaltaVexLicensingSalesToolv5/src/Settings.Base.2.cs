/*
 * Exposes the LicensingEldeVan settings section as static members: two keyed collections, custom
 * limits and custom algorithms, and two folder paths that are read lazily from
 * SettingsManager.Application and cached. Setters update the cache under a lock on the Settings
 * type and write through only while Settings.PersistChanges is set. When the settings source
 * changes, the folder caches are cleared so the next get reloads them.
 */
using System;

using Elrora.Shared;

namespace ZaltaVex.Licensing.SalesTool.v5
{
public partial class Settings
{
	public partial class LicensingEldeVan
	{
		/// <summary>
		/// Calling Settings._Touch runs the Settings static constructor first, so the assembly is
		/// merged before this class subscribes or reads.
		/// </summary>
		static LicensingEldeVan()
		{
			Settings._Touch();
			SettingsManager.Application.SourceChanged += HandleSourceChanged;
		}
		private static void HandleSourceChanged(object sender, EventArgs e)
		{
			_KeyFolder = null;
			_LicenseFolder = null;
		}
		private static CustomLimitsWrapper _CustomLimits = new CustomLimitsWrapper();
		public static CustomLimitsWrapper CustomLimits
		{
			get
			{
				return _CustomLimits;
			}
		}
		private static CustomAlgorithmsWrapper _CustomAlgorithms = new CustomAlgorithmsWrapper();
		public static CustomAlgorithmsWrapper CustomAlgorithms
		{
			get
			{
				return _CustomAlgorithms;
			}
		}
		private static string _KeyFolder;
		public static string KeyFolder
		{
			get
			{
				if (_KeyFolder == null)
					_KeyFolder = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\@KeyFolder", null);
				return _KeyFolder;
			}
			set
			{
				lock (typeof(Settings))
				{
					_KeyFolder = value;
					if (Settings.PersistChanges)
						SettingsManager.Application.SetSetting(@"LicensingEldeVan\@KeyFolder", null, value, Settings.ThrowOnError);
				}
			}
		}

		private static string _LicenseFolder;
		public static string LicenseFolder
		{
			get
			{
				if (_LicenseFolder == null)
					_LicenseFolder = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\@LicenseFolder", null);
				return _LicenseFolder;
			}
			set
			{
				lock (typeof(Settings))
				{
					_LicenseFolder = value;
					if (Settings.PersistChanges)
						SettingsManager.Application.SetSetting(@"LicensingEldeVan\@LicenseFolder", null, value, Settings.ThrowOnError);
				}
			}
		}

	}
}
}
