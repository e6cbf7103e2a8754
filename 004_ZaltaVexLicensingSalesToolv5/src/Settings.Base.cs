/*
 * The static constructor turns on ThrowOnError and PersistChanges and merges this assembly into
 * SettingsManager.Application.
 */
using System;
using System.Reflection;

using Elrora.Shared;

namespace ZaltaVex.Licensing.SalesTool.v5
{
	public partial class Settings
	{
		public static bool ThrowOnError;
		public static bool PersistChanges;

		static Settings()
		{
			ThrowOnError = true;
			PersistChanges = true;
			SettingsManager.Application.Merge(typeof(Settings).Assembly);
			SettingsManager.Application.SourceChanged += HandleSourceChanged;
		}

		private static void HandleSourceChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Empty; a call from a nested class only forces the static constructor above to run.
		/// </summary>
		private static void _Touch()
		{
		}
	}
}
