/*
 * Serves a product catalogue from one XML document in which products, their updates and each
 * update's downloads are nested elements. The FromXmlReader factories turn each element into an
 * object. Each constructor stores the root element in _node and then calls SetupFromNode, which
 * resolves an optional downloadPath attribute into BaseDownloadUri. GetUpdates and GetDownloads
 * are lazy iterators, so their empty-ID checks throw only when enumeration starts. Download finds
 * a download element by ID and passes the parsed download to the inherited overload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace ZaltaVex.Herald.v5 {
	public class XmlHeraldService : HeraldServiceBase, IHeraldService {

		private readonly XmlNode _node;

		public XmlHeraldService(XmlNode node) {
			if (node == null) throw new ArgumentNullException("node");

        // Queries such as "Product" are relative to the root element, so a whole document is
        // unwrapped to its DocumentElement before it is stored.
        if (node is XmlDocument) node = ((XmlDocument)node).DocumentElement;

        _node = node;

        SetupFromNode(_node);
		}

		public XmlHeraldService(string path) {
			if (path == null || path.Length == 0) throw new ArgumentNullException("path");

			XmlDocument doc = new XmlDocument();
			doc.Load(path);

			_node = doc.DocumentElement;
			SetupFromNode(_node);
		}

		public XmlHeraldService(Uri address) {
			XmlDocument doc = new XmlDocument();
			doc.Load(address.ToString());

			_node = doc.DocumentElement;
			SetupFromNode(_node);
		}

		private void SetupFromNode(XmlNode node) {
			// Without the attribute, BaseDownloadUri is left unchanged.
			if (node.Attributes["downloadPath"] == null) return;

			string downloadPath = node.Attributes["downloadPath"].Value;

			if (!Uri.IsWellFormedUriString(downloadPath, UriKind.Absolute)) {
				downloadPath = new Uri(new Uri(node.OwnerDocument.BaseURI), downloadPath).ToString();
			}
			BaseDownloadUri = new Uri(downloadPath);
		}

		/// <summary>
		/// Quotes a value as an XPath string literal so that IDs containing quotes still match. For
		/// a'b"c, which contains both kinds of quote, the result is concat('a',"'",'b"c').
		/// </summary>
		private static string ToXPathLiteral(string value) {
			if (value.IndexOf('\'') < 0) return "'" + value + "'";
			if (value.IndexOf('"') < 0) return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		private IEnumerable<XmlElement> GetNodes(XmlNode root, string xpath) {
			XmlNodeList nodes = root.SelectNodes(xpath);

			if (nodes != null) {
				// OfType skips any node in the result that is not an element.
				foreach (var e in nodes.OfType<XmlElement>()) {
					yield return e;
				}
			}
		}
		
		public override IEnumerable<IProduct> GetManagedProducts() {
			if (_node != null) {
				foreach (var e in GetNodes(_node, "Product")) {
					using (XmlNodeReader reader = new XmlNodeReader(e)) {
						yield return Product.FromXmlReader(reader);
					}
				}
			}
		}

    public override IEnumerable<IProductUpdate> GetUpdates(string productID, Version version, DateTime? releaseDate) {
      if (productID == null || productID.Length == 0) throw new ArgumentNullException("productID");

      // Only Product elements directly under the root are searched, and only the first one with a
      // matching id is used.
      XmlNode node = _node.SelectSingleNode("Product[@id=" + ToXPathLiteral(productID) + "]");
      
      if (node != null) {
				foreach (var e in GetNodes(node, "ProductUpdate")) {
					using (XmlNodeReader reader = new XmlNodeReader(e)) {
            IProductUpdate update = ProductUpdate.FromXmlReader(reader);
           
            // The version filter is inclusive: with version 2.0, an update at 2.0 is still
            // returned, and only updates below it are skipped.
            if (version != null && update.Version < version)
              continue;

            // The date filter is exclusive: updates released on or before releaseDate are skipped,
            // so only strictly newer ones are returned.
            if (releaseDate.HasValue && update.ReleaseDate <= releaseDate.Value)
              continue;

						yield return update;
					}
				}
      }
		}

		public override IEnumerable<IProductDownload> GetDownloads(string productUpdateID) {
			if (productUpdateID == null || productUpdateID.Length == 0) throw new ArgumentNullException("productUpdateID");
			// The leading // searches the whole document, so an update ID is matched under any
			// product, and only the first match is used.
			XmlNode node = _node.SelectSingleNode("//ProductUpdate[@id=" + ToXPathLiteral(productUpdateID) + "]");

			if (node != null) {
				foreach (var e in GetNodes(node, "ProductDownload")) {
					using (XmlNodeReader reader = new XmlNodeReader(e)) {
						var download = ProductDownload.FromXmlReader(reader);
						yield return download;
					}
				}
			}
		}

		public override Stream Download(string productDownloadID, string username, string password) {
			if (productDownloadID == null || productDownloadID.Length == 0) throw new ArgumentNullException("productDownloadID");

			XmlNode node = _node.SelectSingleNode("//ProductDownload[@id=" + ToXPathLiteral(productDownloadID) + "]");
			
			// Returns null when the ID is unknown, and also when the download has neither a direct
			// nor a manual address.
			if (node == null) return null;

			var download = new ProductDownload();
			using (XmlNodeReader reader = new XmlNodeReader(node)) {
				download.ReadFromXml(reader);
			}

			if (download.Address == null) {
				if (download.ManualAddress == null) return null;
				// When only a manual address exists, the exception message carries that address so
				// that the caller can show it.
				throw new InvalidOperationException("Direct download is not available. Download manually from " + download.ManualAddress.ToString());
			}

			return Download(download, username, password);
		}
	}
}
