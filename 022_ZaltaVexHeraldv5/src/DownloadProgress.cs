/*
 * An immutable snapshot of one download in a batch. It holds the download, its IAsyncResult
 * handle, its position among TotalDownloads, its byte counts, whether it has finished, and any
 * exception. Each value is set once in the constructor and the fields are readonly.
 */
using System;

namespace ZaltaVex.Herald.v5
{
    public struct DownloadProgress
    {
        public readonly IProductDownload Download;
        public readonly IAsyncResult ResultHandle;
        public readonly int DownloadIndex;
        public readonly int TotalDownloads;
        public readonly long TotalBytes;
        public readonly long DownloadedBytes;
        public readonly bool IsComplete;
        public readonly Exception Exception;

        public DownloadProgress(IProductDownload download, IAsyncResult resultHandle, int downloadIndex, int totalDownloads, long totalBytes, long downloadedBytes, bool isComplete, Exception exception)
        {
            Download = download;
            ResultHandle = resultHandle;
            DownloadIndex = downloadIndex;
            TotalDownloads = totalDownloads;
            TotalBytes = totalBytes;
            DownloadedBytes = downloadedBytes;
            IsComplete = isComplete;
            Exception = exception;
        }
    }
}
