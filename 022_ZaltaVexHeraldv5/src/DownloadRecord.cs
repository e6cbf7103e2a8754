/*
 * Ties one product, update and download to the local file path it was saved to. It reads and
 * writes this as a <DownloadRecord path="..."> element holding Product, ProductUpdate and
 * ProductDownload children. DownloadHistory calls FromXmlReader and WriteToXml for each record it
 * loads or saves.
 */
using System;
using System.Linq;
using System.Xml;

namespace ZaltaVex.Herald.v5
{
	public class DownloadRecord : IXmlSerializable
	{
		public IProduct Product { get; set; }
		public IProductUpdate Update { get; set; }
		public IProductDownload Download { get; set; }
		public string Path { get; set; }

		public static DownloadRecord FromXmlReader(XmlReader reader)
		{
			var download = new DownloadRecord();
			download.ReadFromXml(reader);
			return download;
		}

		public void WriteToXml(XmlWriter writer)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			writer.WriteStartElement("DownloadRecord");
			writer.WriteAttributeString("path", Path);
			// Product, Update and Download must all be set, or this line and the next two throw
			// NullReferenceException.
			Product.WriteToXml(writer);
			Update.WriteToXml(writer);
			Download.WriteToXml(writer);
			writer.WriteEndElement();
		}

		public void ReadFromXml(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			reader.MoveToContent();

			// Cleared first so that a child element missing from the XML reads back as null
			// instead of keeping an earlier value.
			Product = null;
			Update = null;
			Download = null;

			if (reader.Name != "DownloadRecord")
				throw new InvalidOperationException("Not a <DownloadRecord> node.");
			Path = reader.GetAttribute("path");
			if (reader.IsEmptyElement) {
				reader.Read();
				return;
			}

			reader.Read();
			while (!reader.EOF) {
				if (reader.IsStartElement()) {
					switch (reader.Name) {
						case "Product":
							// Qualified with v5 because the Product property hides the class name
							// inside this type.
							Product = v5.Product.FromXmlReader(reader);
							break;
						case "ProductUpdate":
							Update = ProductUpdate.FromXmlReader(reader);
							break;
						case "ProductDownload":
							Download = ProductDownload.FromXmlReader(reader);
							break;
						default:
							reader.Skip();
							break;
					}
				}
				else {
					// Reads past the end tag so the caller's loop continues at the next sibling
					// element.
					reader.Read();
					return;
				}
			}
		}
	}
}
