/*
 * Registers a "BROWSER" document type, reusing it if one is already registered, and attaches
 * WebBrowserEditor to it. It also handles the application's Opening and Saving events by reporting
 * success for documents of that type, so they skip ordinary file handling. Open creates and shows
 * a document for an address. The editor navigates to the document's path when loading and writes
 * nothing when saving.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows.Forms;

using Elrora.Shared;

#endregion

namespace ZaltaVex.AppDom.v5
{
	public class WebBrowserComponent : ApplicationComponent
	{
		#region Constructors

		public WebBrowserComponent(bool builtIn) : base(builtIn) { }

		#endregion

		#region Public Constants

		public const string DocumentTypeId = "BROWSER";

		#endregion

		#region Public Properties

		public override string Name
		{
			get { return "Web Browser"; }
		}

		public override string Description
		{
			get { return "Provides basic web browsing capabilities."; }
		}

		#endregion

		#region Public Methods

		public override void Initialize()
		{
			// The type is created only when no type with this id exists. It is hidden from open
			// and save dialogs and claims the .url extension.
			DocumentType type = DomApplication.DocumentTypes[DocumentTypeId];
			if (type == null)
			{
				type = new DocumentType(DocumentTypeId, "Web Browser", "Web Browser", new string[] { ".url" });
				type.Description = "Browse local or remote resources.";
				type.ShowInOpenFileSave = false;
				DomApplication.DocumentTypes.Add(type);
			}

			type.Editors.Add(typeof(WebBrowserEditor));

			DomApplication.Saving += DomApplication_Saving;
			DomApplication.Opening += DomApplication_Opening;
		}

		private void DomApplication_Opening(object sender, FileEventArgs e)
		{
			// Only this type is marked successful; events for other types are left untouched.
			if (e.Document.DocumentType.TypeId == DocumentTypeId) e.Success = true;
		}

		private void DomApplication_Saving(object sender, FileEventArgs e)
		{
			if (e.Document.DocumentType.TypeId == DocumentTypeId) e.Success = true;
		}

		#endregion

		#region Static methods

		public static void Open(Uri address)
		{
			// The address text is passed to the new Document, and WebBrowserEditor later navigates
			// to Document.Path.
			Document doc = new Document(DomApplication.DocumentTypes[DocumentTypeId], null, address.ToString(), "Browser");
			DomApplication.Documents.Add(doc);
			doc.Show();
		}

		#endregion

		#region Browser Editor

		public class WebBrowserEditor : DocumentEditor
		{
			private WebBrowserEditorControl _browser;

			public override string Name { get { return "Web Browser"; } }

			public override void AddToHost()
			{
				_browser = new WebBrowserEditorControl(Document);
				_browser.Dock = DockStyle.Fill;

				HostControl.Controls.Add(_browser);
			}

			/// <summary>
			/// Returns false before AddToHost has created the browser or when there is no document.
			/// After navigation the editor is reported as not dirty.
			/// </summary>
			public override bool LoadFromDocument(bool liveOk)
			{
				if (_browser == null || Document == null) return false;

				_browser.Navigate(Document.Path);
				IsDirty = false;
				return true;
			}

			/// <summary>
			/// Reports success without writing anything, in line with the Saving handler.
			/// </summary>
			public override bool SaveToDocument(bool liveOk, string targetPath)
			{
				return true;
			}
		} 

		#endregion
	}
}
