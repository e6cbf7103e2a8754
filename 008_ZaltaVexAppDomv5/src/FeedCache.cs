/*
 * Keeps a disk cache of feed resources, one file per URI, named by an MD5 hash of the URI plus the
 * extension of its path. GetStream serves a cached file while it is younger than TimeToLive,
 * otherwise downloads into the cache and reopens it; PrimeCache fills the same slot from a
 * caller's stream, and Trim deletes files by age.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Elrora.Shared;
using System.Windows.Forms.Design;

namespace ZaltaVex.AppDom.v5
{
    public class FeedCache
    {
        private static FeedCache _instance;

        public FeedCache()
            : this(null)
        {
        }

        public FeedCache(string folder)
        {
            // A null folder selects a per-user application data path whose variables the settings
            // manager fills in, including the major version, so each major version has its own
            // cache.
            this.Folder = folder ?? SettingsManager.Application.ReplaceVariables("[ApplicationData]\\[Company]\\[Product]\\v[VersionMajor]\\");
            this.TimeToLive = TimeSpan.FromDays(7);
        }

        public static FeedCache Instance
        {
            get { return _instance ?? (_instance = new FeedCache()); }
        }

        public string Folder { get; private set; }

        public TimeSpan TimeToLive { get; set; }

        public Stream GetStream(Uri address, bool forceDownload)
        {
            if (address == null) return null;

            string path = this.GetCachePath(address);
            // A hit needs the file to exist, forceDownload to be false and its last write to be
            // younger than TimeToLive; with the seven-day default, a file written three days ago
            // is served from disk.
            if (File.Exists(path) && (DateTime.UtcNow - File.GetLastWriteTimeUtc(path)) < this.TimeToLive && !forceDownload)
                return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);

            System.Net.WebRequest request = System.Net.WebRequest.Create(address);
            request.CachePolicy = new System.Net.Cache.RequestCachePolicy(forceDownload ? System.Net.Cache.RequestCacheLevel.Reload : System.Net.Cache.RequestCacheLevel.Default);

            try
            {
                this.EnsureCacheFolder();
                // The cache file is truncated before the request is sent, so a failed download
                // also clears an existing entry.
                using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                using (System.Net.WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    byte[] bytes = new byte[4096];
                    int read = stream.Read(bytes, 0, bytes.Length);
                    while (read > 0)
                    {
                        file.Write(bytes, 0, read);
                        read = stream.Read(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (System.Net.WebException)
            {
                // Only web errors are caught: the partial file is deleted if possible and null
                // means nothing is available; file errors propagate.
                try
                {
                    File.Delete(path);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }

                return null;
            }

            // Reopened for shared reading after the writer is closed, so the caller reads from the
            // start.
            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        private void EnsureCacheFolder()
        {
            if (!Directory.Exists(this.Folder))
                Directory.CreateDirectory(this.Folder);
        }

        public string GetCachePath(Uri address)
        {
            string uriHash = this.Hash(address.ToString());
            string path = Path.ChangeExtension(Path.Combine(this.Folder, uriHash), Path.GetExtension(address.AbsolutePath));

            return path;
        }

        public void PrimeCache(Uri uri, Stream stream)
        {
            string path = this.GetCachePath(uri);

            this.EnsureCacheFolder();
            
            // Overwrites any existing entry, copying from the stream's current position; the
            // caller's stream is left open.
            using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                byte[] bytes = new byte[4096];

                int read;
                while ((read = stream.Read(bytes, 0, bytes.Length)) > 0)
                    file.Write(bytes, 0, read);
            }
        }

        public void CacheFeedResources(Feed feed)
        {
            if (feed == null) throw new ArgumentNullException("feed");

            foreach (FeedItem item in feed.Items)
            {
                if (item.Image != null)
                {
                    // The empty using statement fetches or confirms each image and closes the
                    // stream at once, only to fill the cache.
                    using (this.GetStream(item.Image.Address, false)) ;
                }
            }
        }

        public void Trim()
        {
            this.Trim(TimeSpan.FromDays(30));
        }

        /// <summary>
        /// A file is deleted once its last write is at least olderThan ago; files refused for
        /// access reasons are skipped.
        /// </summary>
        public void Trim(TimeSpan olderThan)
        {
            foreach (string file in Directory.GetFiles(this.Folder))
            {
                if ((DateTime.UtcNow - File.GetLastWriteTimeUtc(file)) < olderThan) continue;

                try
                {
                    File.Delete(file);
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private string Hash(string value)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            byte[] hash = provider.ComputeHash(bytes);

            return StringUtility.GetByteString(hash);
        }
    }
}
