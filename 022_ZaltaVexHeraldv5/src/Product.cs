/*
 * Product identity (ID, title and optional address) that reads and writes itself as an empty
 * <Product> element. Title and address are written only when set, and read back as null when
 * absent.
 */
using System;
using System.Xml;

namespace ZaltaVex.Herald.v5
{
	public class Product : IProduct, IXmlSerializable, IJsonSerializable
	{
		public string ID { get; set; }
		public string Title { get; set; }
		public Uri Address { get; set; }

		public static Product FromXmlReader(XmlReader reader)
		{
			var product = new Product();
			product.ReadFromXml(reader);
			return product;
		}

		public void WriteToXml(XmlWriter writer)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			writer.WriteStartElement("Product");
			writer.WriteAttributeString("id", ID);
			if (Title != null)
				writer.WriteAttributeString("title", Title);
			if (Address != null)
				writer.WriteAttributeString("address", Address.ToString());
			writer.WriteEndElement();
		}

		public void ReadFromXml(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			reader.MoveToContent();
			if (reader.Name != "Product") throw new InvalidOperationException("Not a <Product> node.");

			ID = reader.GetAttribute("id");
			Title = reader.GetAttribute("title");
			var address = reader.GetAttribute("address");
			// new Uri(string) accepts only absolute addresses and throws UriFormatException on
			// anything else.
			Address = address != null ? new Uri(address) : null;

			// Skip moves past the element and any children, so the caller's loop continues at the
			// next sibling.
			reader.Skip();
		}
	}
}
