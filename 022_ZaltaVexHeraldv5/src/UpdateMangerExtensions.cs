/*
 * Synchronous wrappers over the Begin/End pairs of IUpdateManager. Each passes no callback or
 * state and calls End straight away, so the calling thread waits until the operation finishes
 * under the Begin/End pattern. Progress still reaches the delegate given to DownloadUpdates.
 */
using System;
using System.Collections.Generic;

namespace ZaltaVex.Herald.v5
{
	public static class UpdateMangerExtensions
	{
		/// <remarks>Synchronous method that performs an async pattern call. Called CheckForUpdates instead of CheckForUpdatesAsync.</remarks>
		public static IEnumerable<IProductUpdate> CheckForUpdates(this IUpdateManager manager, string productID, Version currentVersion, DateTime? installDate)
		{
			var result = manager.BeginCheckForUpdates(productID, currentVersion, installDate, null, null);
			return manager.EndCheckForUpdates(result);
		}

		public static IEnumerable<IProductDownload> DownloadUpdates(this IUpdateManager manager, IProductUpdate update, string username, string password, DownloadProgressDelegate progressDelegate)
		{
			var result = manager.BeginDownloadUpdates(update, username, password, progressDelegate, null, null);
			return manager.EndDownloadUpdates(result);
		}
	}
}
