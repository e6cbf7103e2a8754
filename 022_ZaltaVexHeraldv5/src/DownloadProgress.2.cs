/*
 * Declares a callback that is handed a DownloadProgress value while a download runs.
 */
namespace ZaltaVex.Herald.v5 {
  public delegate void DownloadProgressDelegate(DownloadProgress progress);
}
