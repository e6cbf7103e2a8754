/*
 * Declares the server contract: list the managed products, list the updates for a product, list
 * the downloads for an update, and open a download stream with credentials.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZaltaVex.Herald.v5 {
  public interface IHeraldService {
    bool SupportsAuthentication { get; }
    IEnumerable<IProduct> GetManagedProducts();
    IEnumerable<IProductUpdate> GetUpdates(string productID, Version version, DateTime? releaseDate);
    IEnumerable<IProductDownload> GetDownloads(string productUpdateID);
    Stream Download(string productDownloadID, string username, string password);
  }
}
