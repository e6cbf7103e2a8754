/*
 * Serves resources for the "licres" URI scheme from SecureLicense objects registered under browser
 * ids. The URI query, without its "?", names the browser id. A URI with no query reuses the
 * license from the last GetResourceStream call that found one. Each resource lookup runs under a
 * resolve context built from that license, and the previous context is restored afterwards.
 */
using System;
using ZaltaVex.Licensing.v5;
using System.IO;
using System.Collections.Generic;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class LicResProtocol : ICustomProtocol
	{
		readonly Dictionary<string, SecureLicense> _licenses = new Dictionary<string, SecureLicense>();
		SecureLicense _lastLicense;

		#region ICustomProtocol Members

		public bool Navigate
		{
			get { return true; }
		}

		public string Scheme
		{
			get { return "licres"; }
		}

		/// <summary>
		/// Adding an id again replaces its license.
		/// </summary>
		public void AddLicense(string browserId, SecureLicense license)
		{
			_licenses[browserId] = license;
		}

		public void RemoveLicense(string browserId)
		{
			_licenses.Remove(browserId);
		}

		public bool CanProcessUri(Uri uri)
		{
			SecureLicense license = GetLicenseFromUri(uri);
			if (license == null)
				return false;

			// Both checks must pass: the query must name a registered id (or fall back to the last
			// license), and the scheme must match without regard to case.
			return String.Compare(uri.Scheme, "licres", true) == 0;
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
		public Stream GetResourceStream(Uri uri)
		{
			SecureLicense license = GetLicenseFromUri(uri);
			if (license == null)
				return null;

			_lastLicense = license;

			String resource = uri.ToString();

			SecureLicenseContext oldContext = SecureLicenseContext.ResolveContext;
			try
			{
				SecureLicenseContext.ResolveContext = SecureLicenseContext.CreateResolveContext(license);
				return SecureLicense.GetResource(ref resource);
			}
			finally
			{
				// The finally block restores the previous global context even when GetResource
				// throws.
				SecureLicenseContext.ResolveContext = oldContext;
			}
		}

		private SecureLicense GetLicenseFromUri(Uri uri)
		{
			if (uri.Query.Length == 0)
				return _lastLicense;

			SecureLicense license;
			// Substring(1) drops the leading "?"; an unknown id leaves the license null.
			_licenses.TryGetValue(uri.Query.Substring(1), out license);
			return license;
		}
		#endregion
	}
}
