/*
 * Declares the client-side update workflow: list the products, check a product for updates and
 * download an update's files. Both long-running steps are Begin/End asynchronous pairs that share
 * an IAsyncResult, and a running download can be aborted through that same result. Settings choose
 * the folder for downloaded files and whether existing files are overwritten.
 */
using System;
using System.Collections.Generic;

namespace ZaltaVex.Herald.v5 {
  public interface IUpdateManager {
    IEnumerable<IProduct> GetProducts();

    IAsyncResult BeginCheckForUpdates(string productID, Version currentVersion, DateTime? installDate, AsyncCallback callback, object state);
    IEnumerable<IProductUpdate> EndCheckForUpdates(IAsyncResult result);

    IAsyncResult BeginDownloadUpdates(IProductUpdate update, string username, string password, DownloadProgressDelegate progressDelegate, AsyncCallback callback, object state);
    IEnumerable<IProductDownload> EndDownloadUpdates(IAsyncResult result);
    void AbortDownloadUpdates(IAsyncResult result);

    string GetDownloadPath(IProductDownload download);
    string DownloadPath { get; set; }
    bool OverwriteExistingUpdates { get; set; }

  }
}
