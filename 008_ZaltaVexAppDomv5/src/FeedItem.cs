using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.ServiceModel.Syndication;
using System.Xml;
using System.Xml.Linq;

namespace ZaltaVex.AppDom.v5
{
	public class FeedItem
	{
		public FeedItem()
		{
			this.Links = new List<FeedLink>();
		}

		public string Title { get; set; }
		public Uri Address { get; set; }
		public DateTime Published { get; set; }
		public string Description { get; set; }
		public FeedResource Image { get; set; }
		public IList<FeedLink> Links { get; private set; }

		internal FeedItem(SyndicationItem syndicationItem) : this()
		{
			this.Title = syndicationItem.Title.Text;
			this.Address = new Uri(syndicationItem.Id);
			this.Published = syndicationItem.PublishDate.DateTime;

			XmlReaderSettings settings = new XmlReaderSettings()
				{ DtdProcessing = DtdProcessing.Parse, XmlResolver = null, IgnoreWhitespace = true };
			XDocument xDocument;
			using (XmlReader reader = XmlReader.Create(new StringReader("<!DOCTYPE document [ <!ENTITY nbsp \"&#x00A0;\"> ]> \r\n" + 
				"<document>" + syndicationItem.Summary.Text + "</document>"), settings))
				xDocument = XDocument.Load(reader, LoadOptions.SetBaseUri);
			XElement root = xDocument.Root;

			this.ParseSyndicationImages(root);
			this.ParseSyndicationLinks(root);
			this.ParseSyndicationDescription(root);
		}

		private string GetAttribute(XElement element, string attribute)
		{
			return this.GetAttribute<string>(element, attribute, null);
		}

		private T GetAttribute<T>(XElement element, string attribute, T defaultValue)
		{
			XAttribute xAttribute = element.Attribute(attribute);

			if (xAttribute == null)
				return defaultValue;

			return (T)Convert.ChangeType(xAttribute.Value, typeof(T));
		}

		private void ParseSyndicationDescription(XElement root)
		{
			StringBuilder builder = new StringBuilder();

			foreach (XElement element in root.Elements())
			{
				if (builder.Length > 0)
				{
					builder.AppendLine();
					builder.AppendLine();
				}

				builder.Append(element.Value);
			}

			this.Description = builder.ToString();
		}

		private void ParseSyndicationImages(XElement root)
		{
			IEnumerable<XElement> imgs = root.Descendants("img");
			XElement img = imgs.FirstOrDefault();

			if (img == null)
				return;

			this.Image = new FeedResource(){ Address = this.ResolveAddress(this.GetAttribute(img, "src")) };

			imgs.Remove();
		}

		private void ParseSyndicationLinks(XElement root)
		{
			IEnumerable<XElement> uls = root.Elements("ul");

			foreach (XElement element in uls.Descendants("a"))
			{
				FeedLink link = new FeedLink()
					{ Address = this.ResolveAddress(element.Attribute("href").Value), Title = element.Value };
				this.Links.Add(link);
			}

			uls.Remove();
		}

		private Uri ResolveAddress(string href)
		{
			if (this.Address != null)
				return new Uri(this.Address, href);
			
			return new Uri(href);
		}
	}

	public class FeedResource
	{
		public Uri Address { get; set; }
	}

	public class FeedLink
		: FeedResource
	{
		public string Title { get; set; }
	}
}
