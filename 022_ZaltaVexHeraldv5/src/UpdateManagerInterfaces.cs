/*
 * Declares what UpdateManager offers. Callers can list products and use paired Begin/End calls to
 * check for and download updates. They can also change download settings, abort a download, and
 * handle the Authenticate event with its credential arguments.
 */
using System;
using System.Collections.Generic;

namespace ZaltaVex.Herald.v5
{
	public interface IUpdateManager
	{
		IEnumerable<IProduct> GetProducts();
		IAsyncResult BeginCheckForUpdates(string productID, Version currentVersion, DateTime? installDate, AsyncCallback callback, object state);
		IEnumerable<IProductUpdate> EndCheckForUpdates(IAsyncResult result);

		string DownloadPath { get; set; }
		IAsyncResult BeginDownloadUpdates(IProductUpdate update, string username, string password, DownloadProgressDelegate progressDelegate, AsyncCallback callback, object state);
		IEnumerable<IProductDownload> EndDownloadUpdates(IAsyncResult result);
		bool OverwriteExistingUpdates { get; set; }
		void AbortDownloadUpdates(IAsyncResult result);
		event AuthenticationEventHandler Authenticate;

		string GetDownloadPath(IProductDownload download);
	}

	/// <summary>
	/// Filled in by an Authenticate handler. The download is retried with these values, and the
	/// access error is rethrown if either is left null.
	/// </summary>
	public class AuthenticationEventArgs : EventArgs
	{
		public string Username { get; set; }
		public string Password { get; set; }
	}
}
