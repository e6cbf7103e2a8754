/*
 * Holds the LicensingEldeVan\State section: the serial seed collection and the selected license
 * id, which is read once from SettingsManager.Application and cached until the settings source
 * changes.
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
			/// <summary>
			/// Forces the Settings static constructor to run before subscribing to SourceChanged.
			/// </summary>
			static State()
			{
				Settings._Touch();
				SettingsManager.Application.SourceChanged += HandleSourceChanged;
			}
			/// <summary>
			/// Only the selected license cache is cleared; the SerialSeedsWrapper stays the same
			/// instance.
			/// </summary>
			private static void HandleSourceChanged(object sender, EventArgs e)
			{
				_SelectedLicense = null;
			}
			private static SerialSeedsWrapper _SerialSeeds = new SerialSeedsWrapper();
			public static SerialSeedsWrapper SerialSeeds
			{
				get
				{
					return _SerialSeeds;
				}
			}
			private static string _SelectedLicense;
			public static string SelectedLicense
			{
				get
				{
					if (_SelectedLicense == null)
						_SelectedLicense = (string)SettingsManager.Application.GetSetting(@"LicensingEldeVan\State\@SelectedLicense", null);
					return _SelectedLicense;
				}
				set
				{
					lock (typeof(Settings))
					{
						_SelectedLicense = value;
						if (Settings.PersistChanges)
							SettingsManager.Application.SetSetting(@"LicensingEldeVan\State\@SelectedLicense", null, value, Settings.ThrowOnError);
					}
				}
			}
		}
	}
}
}
