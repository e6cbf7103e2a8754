/*
 * Keeps a list of downloaded update files, each tying a product, update and download to a local
 * path, plus the time of the last update check, and stores them as a <DownloadHistory> XML
 * document. Records arrive through RecordDownload, Merge or Load. Compress prunes them in three
 * passes: it drops records whose file is gone, then duplicates by download ID, then updates that a
 * newer one of the same product and update type supersedes. The path overloads of Save and Load
 * wrap the stream overloads and retry on IOException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

namespace ZaltaVex.Herald.v5
{
	public class DownloadHistory
	{
		private readonly List<DownloadRecord> _records = new List<DownloadRecord>();
		private DateTime _lastChecked;

		public DateTime LastChecked
		{
			get { return _lastChecked; }
			// Every assignment, including the one in Load, passes through ShimToUniversalTime
			// before the value is stored.
			set { _lastChecked = value.ShimToUniversalTime(); }
		}

		public void Merge(DownloadHistory history)
		{
			// Merging an instance into itself would add to _records while enumerating it, which
			// throws. Records are appended unchanged, so duplicates remain until Compress runs.
			if (history == this) return;
			foreach (DownloadRecord record in history._records)
				_records.Add(record);
		}

		public void Compress()
		{
			// remove records of missing files
			for (int i = 0; i < _records.Count; i++) {
				var record = _records[i];
				// GetFullPath resolves a relative path against the current directory before the
				// existence check.
				var recordPath = Path.GetFullPath(record.Path);
				if (!File.Exists(recordPath)) {
					_records.RemoveAt(i);
					// Steps the index back so the record shifted into slot i is not skipped.
					i--;
				}
			}
			// remove duplicate records
			for (int i = 0; i < _records.Count; i++) {
				for (int j = i + 1; j < _records.Count; j++) {
					// The first record with a given download ID is kept and later ones are
					// removed; j steps back after each removal.
					if (_records[j].Download.ID == _records[i].Download.ID) {
						_records.RemoveAt(j);
						j--;
					}
				}
			}
			// sort downloads by product/update
			_records.Sort((r1, r2) => {
				// Sorts by product ID, then by update version when the left record has one, then
				// by release date, so older updates come first within a product.
				if (r1.Product.ID != r2.Product.ID) return r1.Product.ID.CompareTo(r2.Product.ID);
				if (r1.Update.Version != null) {
					var version = r1.Update.Version.CompareTo(r2.Update.Version);
					if (version != 0) return version;
				}
				return r1.Update.ReleaseDate.CompareTo(r2.Update.ReleaseDate);
			});
			// remove old updates when a newer update is available for the same product
			var recordsToDelete = new List<DownloadRecord>();
			for (int i = 0; i < _records.Count; i++) {
				var record = _records[i];
				var newer = _records.Where(x => x != record && x.Product.ID == record.Product.ID);
				// A record is marked when another record of the same product and update type has a
				// later release date or a higher version. For example, full updates 1.0 and 1.1 of
				// one product leave only 1.1. Removal waits until the scan ends so each comparison
				// sees the whole list.
				if (newer.Any(x => (x.Update.ReleaseDate > record.Update.ReleaseDate || x.Update.Version > record.Update.Version) && x.Update.UpdateType == record.Update.UpdateType))
					recordsToDelete.Add(record);
			}
			foreach (var record in recordsToDelete)
				_records.Remove(record);
		}

		public void RecordDownload(IProduct product, IProductUpdate update, IProductDownload download, string path)
		{
			_records.Add(new DownloadRecord {
				Product = product,
				Download = download,
				Update = update,
				Path = path
			});
		}

		public void DeleteRecord(DownloadRecord record)
		{
			_records.Remove(record);
		}

		public void Save(Stream stream)
		{
			if (stream == null) throw new ArgumentNullException("stream");

			// Writes UTF-8 without a byte-order mark; disposing the XmlTextWriter also closes the
			// given stream.
			using (var writer = new XmlTextWriter(stream, new UTF8Encoding(false))) {
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();

				writer.WriteStartElement("DownloadHistory");
				// MinValue stands for no check and is written as a missing attribute, which Load
				// reads back as MinValue; any other value uses the round-trip "o" format.
				if (LastChecked != DateTime.MinValue)
					writer.WriteAttributeString("lastChecked", LastChecked.ToString("o"));
				// write downloads
				foreach (var record in _records)
					record.WriteToXml(writer);
				writer.WriteEndElement();
			}
		}

		public void Save(string path)
		{
			if (path == null || path.Length == 0) throw new ArgumentNullException("path");

			// enable retries to try and prevent file saves from interfering with other processes
			int retryCount = 0;
			// The waits after each IOException are 1, 2, 3, 4 and then 5 seconds. The sixth
			// failure, when retryCount is 5, is rethrown, so there are at most six attempts and
			// about 15 seconds of waiting. FileShare.None keeps other processes out while the file
			// is written.
			while (retryCount < 10) {
				try {
					using (var file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
						Save(file);
				}
				catch (IOException) {
					if (retryCount++ == 5) throw;
					Thread.Sleep(1000 * retryCount);
					continue;
				}
				return;
			}
		}

		public void Load(Stream stream)
		{
			if (stream == null) throw new ArgumentNullException("stream");

			// Records are cleared before parsing, so a failed load keeps only what was read before
			// the failure.
			_records.Clear();

			// Malformed XML ends the load quietly with whatever was parsed so far; other
			// exceptions, such as a FormatException from DateTime.Parse, still propagate.
			try {
				using (var reader = new XmlTextReader(stream)) {
					// A null resolver stops the reader from fetching external DTDs or entities.
					reader.XmlResolver = null;
					reader.MoveToContent();
					if (reader.Name != "DownloadHistory") throw new InvalidOperationException("Not a <DownloadHistory> node.");
					var lastChecked = reader.GetAttribute("lastChecked");
					LastChecked = lastChecked != null ? DateTime.Parse(lastChecked) : DateTime.MinValue;
					if (reader.IsEmptyElement) {
						reader.Read();
						return;
					}

					reader.Read();
					// Walks the root's children. FromXmlReader consumes each DownloadRecord
					// element and leaves the reader after it, other elements are skipped, and the
					// root's end tag ends the loop.
					while (!reader.EOF) {
						if (reader.IsStartElement()) {
							switch (reader.Name) {
								case "DownloadRecord":
									_records.Add(DownloadRecord.FromXmlReader(reader));
									break;
								default:
									reader.Skip();
									break;
							}
						}
						else {
							reader.Read();
							break;
						}
					}
				}
			}
			catch (XmlException) {
			}
		}

		public void Load(string path)
		{
			if (path == null || path.Length == 0) throw new ArgumentNullException("path");

			// enable retries to try and prevent file saves from interfering with other processes
			int retryCount = 0;
			while (retryCount < 10) {
				try {
					// Lets other processes read the file at the same time and uses the same retry
					// schedule as Save(string).
					using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
						Load(file);
				}
				catch (IOException) {
					if (retryCount++ == 5) throw;
					Thread.Sleep(1000 * retryCount);
					continue;
				}
				return;
			}
		}

		public IEnumerable<DownloadRecord> GetDownloads()
		{
			// Returns a copy, so callers can call DeleteRecord while they enumerate the result.
			return _records.ToList();
		}

		public bool HasUpdate(IProductUpdate productUpdate)
		{
			if (productUpdate == null) throw new ArgumentNullException("productUpdate");
			// Matches on the update ID alone, whatever the product or download.
			return _records.Any(x => x.Update.ID == productUpdate.ID);
		}
	}
}
