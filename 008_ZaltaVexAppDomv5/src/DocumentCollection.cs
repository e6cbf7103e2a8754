/*
 * A single-select collection of Document elements that re-raises each member's QueryClose event as
 * its own ItemQueryClose. StartWatching subscribes one shared handler to each document, and
 * StopWatching removes that same handler. IsDirty is true as soon as any document in the list is
 * dirty.
 */
using System.Collections.Generic;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public class DocumentCollection : SelectableElementCollection
	{	
		public event DialogEventHandler ItemQueryClose;

		protected internal virtual void OnItemQueryClose(DialogEventArgs e)
		{
			if(ItemQueryClose != null)
				ItemQueryClose(this, e);
		}
		
		public DocumentCollection(object parent)
			: base(parent)
		{ }

		protected DocumentCollection(DocumentCollection source)
			: base(source)
		{ }

		internal ElementCollection SelectedDocuments
		{ get { return base.SelectedElements; } }

		public override bool IsMultiSelect
		{ get { return false; } }

		public bool IsDirty
		{
			get
			{
				foreach (Document doc in this.List)
					if (doc.IsDirty)
						return true;

				return false;
			}
		}

		/// <summary>
		/// Created once and reused, so StopWatching can unsubscribe the same delegate instance that
		/// StartWatching added.
		/// </summary>
		DialogEventHandler handler_QueryClose;

		protected override void StartWatching(Element el)
		{
			base.StartWatching(el);

			if (handler_QueryClose == null)
				handler_QueryClose = new DialogEventHandler(doc_QueryClose);

			// Watched elements are expected to be Documents; the `as` cast yields null for any
			// other element.
			Document doc = el as Document;
			doc.QueryClose += handler_QueryClose;
		}

		private void doc_QueryClose(object sender, DialogEventArgs e)
		{
			OnItemQueryClose(e);
		}

		protected override void StopWatching(Element el)
		{
			base.StopWatching(el);

			Document doc = el as Document;
			doc.QueryClose -= handler_QueryClose;
		}
	}
}
