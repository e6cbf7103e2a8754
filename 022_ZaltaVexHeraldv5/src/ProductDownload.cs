/*
 * A downloadable file of an update, with an ID, a file name, a direct address, a manual address
 * and an authentication flag. It reads and writes itself as a <ProductDownload> element whose
 * optional attributes are written only when set. HeraldServiceBase uses RequiresAuthentication and
 * ManualAddress to decide whether a direct download is possible.
 */
using System;
using System.Xml;

namespace ZaltaVex.Herald.v5
{
	public class ProductDownload : IProductDownload, IXmlSerializable, IJsonSerializable
	{
		public string ID { get; set; }
		public string FileName { get; set; }
		public Uri Address { get; set; }
		public Uri ManualAddress { get; set; }
		public bool RequiresAuthentication { get; set; }

		public static ProductDownload FromXmlReader(XmlReader reader)
		{
			var download = new ProductDownload();
			download.ReadFromXml(reader);
			return download;
		}

		public void WriteToXml(XmlWriter writer)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			writer.WriteStartElement("ProductDownload");
			writer.WriteAttributeString("id", ID);
			if (FileName != null)
				writer.WriteAttributeString("fileName", FileName);
			// Written only when true, so an absent attribute reads back as false.
			if (RequiresAuthentication)
				writer.WriteAttributeString("requiresAuthentication", "true");
			if (Address != null)
				writer.WriteAttributeString("address", Address.ToString());
			if (ManualAddress != null)
				writer.WriteAttributeString("manualAddress", ManualAddress.ToString());
			writer.WriteEndElement();
		}

		public void ReadFromXml(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			reader.MoveToContent();
			if (reader.Name != "ProductDownload") throw new InvalidOperationException("Not a <ProductDownload> node.");

			ID = reader.GetAttribute("id");
			// The value must be exactly "true", compared with case, for the flag to be set;
			// anything else means false.
			RequiresAuthentication = reader.GetAttribute("requiresAuthentication") == "true";
			FileName = reader.GetAttribute("fileName");
			var address = reader.GetAttribute("address");
			// Both addresses must be absolute URIs in the XML, or the Uri constructor throws.
			Address = address != null ? new Uri(address) : null;
			address = reader.GetAttribute("manualAddress");
			ManualAddress = address != null ? new Uri(address) : null;

			reader.Skip();
		}
	}
}
