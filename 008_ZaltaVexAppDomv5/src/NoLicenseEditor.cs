/*
 * Editor that fills its host with a NoLicenseEditorControl bound to the document, and marks that
 * document read-only when it loads.
 */
using ZaltaVex.AppDom.v5.Controls;

namespace ZaltaVex.AppDom.v5
{
	public class NoLicenseEditor : DocumentEditor
	{
		public override string Name
		{
			get { return "No License"; }
		}

		public override void AddToHost()
		{
			var control = CreateEditorControl();
			control.Dock = System.Windows.Forms.DockStyle.Fill;
			control.Document = this.Document;
			this.EditorControl = control;

			this.HostControl.Controls.Add(control);
		}

		/// <summary>
		/// Subclasses can override this to supply their own control; the default passes null for
		/// both arguments.
		/// </summary>
		protected virtual NoLicenseEditorControl CreateEditorControl()
		{
			return new NoLicenseEditorControl(null, null);
		}

		public override bool LoadFromDocument(bool liveOk)
		{
			this.Document.IsReadOnly = true;

			return true;
		}
	}
}
