/*
 * One release of a product, with ID, release date, version, description, critical flag, update
 * type and release-notes link. It reads and writes itself as a <ProductUpdate> element with an
 * optional <Description> child. Version is stored as a string, and the IProductUpdate view turns
 * it into System.Version, which DownloadHistory.Compress uses to order and prune updates.
 */
using System;
using System.Xml;

namespace ZaltaVex.Herald.v5
{
	public class ProductUpdate : IProductUpdate, IXmlSerializable, IJsonSerializable
	{
		private DateTime _releaseDate;

		public string ID { get; set; }

		public DateTime ReleaseDate
		{
			get { return _releaseDate; }
			// Each assigned value, including the one parsed in ReadFromXml, passes through
			// ShimToUniversalTime before it is stored.
			set { _releaseDate = value.ShimToUniversalTime(); }
		}

		public string Version { get; set; }
		public string Description { get; set; }
		public bool IsCritical { get; set; }
		public UpdateType UpdateType { get; set; }
		public Uri ReleaseNotesAddress { get; set; }

		Version IProductUpdate.Version
		{
			// Parses the string on each read, so a malformed version string throws here rather
			// than when it is assigned.
			get { return Version != null ? new Version(Version) : null; }
			set { Version = value != null ? value.ToString() : null; }
		}

		public static ProductUpdate FromXmlReader(XmlReader reader)
		{
			var update = new ProductUpdate();
			update.ReadFromXml(reader);
			return update;
		}

		public void WriteToXml(XmlWriter writer)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			writer.WriteStartElement("ProductUpdate");
			writer.WriteAttributeString("id", ID);
			// MinValue means no date and is written as a missing attribute, which reads back as
			// MinValue.
			if (ReleaseDate != DateTime.MinValue)
				writer.WriteAttributeString("releaseDate", ReleaseDate.ToUniversalTime().ToString("o"));
			if (Version != null)
				writer.WriteAttributeString("version", Version);
			// Full is the default: it is never written, and a missing attribute reads back as
			// Full.
			if (UpdateType != UpdateType.Full)
				writer.WriteAttributeString("updateType", UpdateType.ToString());
			if (IsCritical)
				writer.WriteAttributeString("critical", "true");
			if (ReleaseNotesAddress != null)
				writer.WriteAttributeString("releaseNotes", ReleaseNotesAddress.ToString());

			// write child elements
			if (Description != null)
				writer.WriteElementString("Description", Description);
			
			writer.WriteEndElement();
		}

		public void ReadFromXml(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			reader.MoveToContent();
			if (reader.Name != "ProductUpdate") throw new InvalidOperationException("Not a <ProductUpdate> node.");

			ID = reader.GetAttribute("id");
			var value = reader.GetAttribute("releaseDate");
			// The parsed text goes through ShimToUniversalTime and ToLocalTime, then the
			// ReleaseDate setter applies ShimToUniversalTime again.
			ReleaseDate = value != null ? DateTime.Parse(value).ShimToUniversalTime().ToLocalTime() : DateTime.MinValue;
			value = reader.GetAttribute("version");
			Version = value;
			value = reader.GetAttribute("updateType");
			// Enum names are matched without regard to case, so "full" and "Full" both parse.
			UpdateType = value != null ? (UpdateType)Enum.Parse(typeof(UpdateType), value, true) : UpdateType.Full;
			IsCritical = reader.GetAttribute("critical") == "true";
			value = reader.GetAttribute("releaseNotes");
			ReleaseNotesAddress = value != null ? new Uri(value) : null;

			Description = null;
			// A self-closing element has no Description; Skip moves past it.
			if (reader.IsEmptyElement) {
				Description = null;
				reader.Skip();
				return;
			}
			
			reader.Read();
			while (!reader.EOF) {
				if (reader.IsStartElement()) {
					// ReadElementContentAsString consumes the whole Description element, so the
					// loop does not advance the reader again. Other children are skipped, and the
					// end tag ends the loop after the reader moves past it.
					if (reader.Name == "Description")
						Description = reader.ReadElementContentAsString();
					else
						reader.Skip();
				}
				else {
					reader.Read();
					return;
				}
			}
		}
	}
}
