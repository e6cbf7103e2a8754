using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5.GettingStarted;
using Elrora.Shared;
using System.Threading;
using System.IO;
using System.Xml;

namespace ZaltaVex.AppDom.v5
{
	public class GettingStartedComponent
		: ApplicationComponent, IGettingStartedComponent
	{
		public const string DocumentTypeId = "GETTINGSTARTED";
		private static readonly Uri GettingStartedFeedUri = new Uri("http://feeds.example/feed/getting-started/rss");
		private static readonly Uri NewsFeedUri = new Uri("http://feeds.example/feed/blog/rss");

		public GettingStartedComponent(bool builtIn) : base(builtIn)
		{
		}

		public override string Name { get { return "Getting Started"; } }
		public override string Description { get { return "Provides getting started instructions."; } }

		#region IGettingStartedComponent Members

		public IEnumerable<Command> StartCommands
		{
			get { return new Command[] { DomApplication.Commands["FileOpen"] }; }
		}

		public IEnumerable<IGettingStartedTab> Tabs
		{
			get
			{
				return new GettingStartedTab[]
				{
					new GettingStartedTab()
					{
						Name = "Getting Started",
						Priority = -100,
						TabControl = new GettingStartedFeedControl(GettingStartedComponent.GetFeed<GettingStartedComponent>(GettingStartedFeedUri, "ZaltaVex.AppDom.v5.GettingStarted.GettingStartedFeed.xml"), false){ Dock = DockStyle.Fill }
					},
					new GettingStartedTab()
					{
						Name = "Latest News",
						Priority = 100,
						TabControl = new GettingStartedFeedControl(GettingStartedComponent.GetFeed<GettingStartedComponent>(NewsFeedUri, "ZaltaVex.AppDom.v5.GettingStarted.NewsFeed.xml"), true){ Dock = DockStyle.Fill, SimpleFeed = true }
					}
				};
			}
		}

		#endregion

		public static Feed GetFeed<T>(Uri uri, string resourceName)
		{
			string path = FeedCache.Instance.GetCachePath(uri);
			if (!File.Exists(path))
			{
				using (Stream stream = typeof(T).Assembly.GetManifestResourceStream(resourceName))
				{
					if (stream != null)
						FeedCache.Instance.PrimeCache(uri, stream);
				}
			}

			Feed feed = Feed.Load(path);
			if (feed == null)
			{
				FeedCache.Instance.Trim(TimeSpan.MaxValue);
				feed = Feed.Load(typeof(T).Assembly.GetManifestResourceStream(resourceName), uri);
			}

			return feed;
		}

		#region IGettingStartedComponent Members

		public int Priotity
		{
			get { return -100; }
		}

		public void UpdateFeeds()
		{
			try
			{
				using (FeedCache.Instance.GetStream(GettingStartedComponent.GettingStartedFeedUri, false))
				{ }

				Feed feed;
				using (Stream stream = FeedCache.Instance.GetStream(GettingStartedComponent.NewsFeedUri, false))
				{
					if (stream ==null)
						return;

					using (XmlTextReader reader = new XmlTextReader(stream) { XmlResolver = null })
						feed = Feed.Load(reader, GettingStartedComponent.NewsFeedUri);
				}
				if (feed != null && feed.Items.Count == 0)
					FeedCache.Instance.GetStream(GettingStartedComponent.NewsFeedUri, true);
			}
			catch (Exception ex)
			{
				ExceptionManager.Process(ex, true);
			}
		}

		#endregion

		public override void Initialize()
		{
			DocumentType type = DomApplication.DocumentTypes[GettingStartedComponent.DocumentTypeId];

			if (type == null)
			{
				type = new DocumentType(GettingStartedComponent.DocumentTypeId, "Getting Started", "Getting Started", new string[] { ".gettingstarted" });
				type.Description = "Getting started with ZaltaVex";
				type.ShowInOpenFileSave = false;

				DomApplication.DocumentTypes.Add(type);

				type.Editors.Add(typeof(GettingStartedEditor));
			}

			DomApplication.Saving += new FileEventHandler(DomApplication_Saving);
			DomApplication.Opening += new FileEventHandler(DomApplication_Opening);
		}

		public override void LazyInitialize()
		{
			base.LazyInitialize();
			new Thread(delegate()
			{
				foreach (ApplicationComponent component in DomApplication.Components)
				{
					IGettingStartedComponent c = component as IGettingStartedComponent;
					if (c != null)
						c.UpdateFeeds();
				}
			})
			{
				IsBackground = true,
				Name = "Getting Started Update Thread"
			}.Start();
		}

		public static void Show()
		{
			Document doc = new Document(DomApplication.DocumentTypes[GettingStartedComponent.DocumentTypeId], null, null, "Getting Started");
			doc.IsReadOnly = true;
			DomApplication.Documents.Add(doc);
			doc.Show();
		}

		private void DomApplication_Opening(object sender, FileEventArgs e)
		{
			if (e.Document.DocumentType.TypeId == GettingStartedComponent.DocumentTypeId)
				e.Success = true;
		}

		private void DomApplication_Saving(object sender, FileEventArgs e)
		{
			if (e.Document.DocumentType.TypeId == GettingStartedComponent.DocumentTypeId)
				e.Success = true;
		}

		public class GettingStartedEditor : DocumentEditor
		{
			public override string Name { get { return "Getting Started"; } }

			public override void AddToHost()
			{
				this.HostControl.Controls.Add(new GettingStartedEditorControl(this) { Dock = DockStyle.Fill });
			}

			public override bool LoadFromDocument(bool liveOk)
			{
				return true;
			}

			public override bool SaveToDocument(bool liveOk, string targetPath)
			{
				return true;
			}
		}
	}
}
