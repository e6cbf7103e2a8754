/*
 * Reads an RSS or Atom document through SyndicationFeed and turns each entry into a FeedItem in
 * Items. The file-path and stream overloads create an XmlTextReader that resolves nothing external
 * and ignores DTDs, then pass it to the XmlReader overload. Every overload returns null instead of
 * throwing on an XmlException; other exceptions still propagate.
 */
using System;
using System.IO;
using System.ServiceModel.Syndication;
using System.Xml;
using System.Collections.Generic;

namespace ZaltaVex.AppDom.v5
{
	public class Feed
	{
		public Feed()
		{
			this.Items = new List<FeedItem>();
		}

		public string Description { get; set; }
		public string Title { get; set; }
		public Uri Address { get; set; }

		public IList<FeedItem> Items { get; private set; }

		public static Feed Load(string path)
		{
			try
			{
				using (var reader = new XmlTextReader(path))
				{
					reader.XmlResolver = null;
					reader.DtdProcessing = DtdProcessing.Ignore;
					return Load(reader, new Uri("file://" + path));
				}
			}
			catch (XmlException)
			{
				return null;
			}
		}

		public static Feed Load(Stream stream, Uri baseUri)
		{
			try
			{
				using (var reader = new XmlTextReader(stream))
				{
					reader.XmlResolver = null;
					reader.DtdProcessing = DtdProcessing.Ignore;
					return Load(reader, baseUri);
				}
			}
			catch (XmlException)
			{
				return null;
			}
		}

		public static Feed Load(XmlReader reader, Uri baseUri)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			try
			{
				var feed = SyndicationFeed.Load(reader);
				// The feed's own base URI takes precedence; the caller's URI is used only when the
				// document declares none.
				Feed ret = new Feed()
				{
					Address = feed.BaseUri ?? baseUri,
				};

				foreach (var feedItem in feed.Items)
				{
					var item = new FeedItem(feedItem);
					ret.Items.Add(item);
				}

				return ret;
			}
			catch (XmlException)
			{
				return null;
			}
		}
	}
}
