/*
 * An update service with nothing behind it. Every query yields an empty sequence and Download
 * returns null. SupportsAuthentication keeps the base value of false.
 */
using System;
using System.Collections.Generic;

namespace ZaltaVex.Herald.v5
{
	public class NoOpHeraldService : HeraldServiceBase
	{
		public override IEnumerable<IProduct> GetManagedProducts()
		{
			yield break;
		}

		public override IEnumerable<IProductUpdate> GetUpdates(string productID, Version version, DateTime? releaseDate)
		{
			yield break;
		}

		public override IEnumerable<IProductDownload> GetDownloads(string productUpdateID)
		{
			yield break;
		}

		public override System.IO.Stream Download(string productDownloadID, string username, string password)
		{
			return null;
		}
	}
}
