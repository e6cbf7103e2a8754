/*
 * A single-select collection of document editors, with an owning Document or no parent.
 */
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public class DocumentEditorCollection : SelectableElementCollection
	{
		public DocumentEditorCollection(Document document)
			: base(document)
		{ }

		public DocumentEditorCollection()
			: base(null)
		{ }

		public override bool IsMultiSelect
		{ get { return false; } }
	}
}
