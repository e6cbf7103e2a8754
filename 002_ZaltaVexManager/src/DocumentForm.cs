/*
 * Hosts one DocumentEditor for one Document in a top-level window. The constructor attaches the
 * editor to this form, loads it from the document and subscribes to document and editor-list
 * changes, so the title follows the name, dirty state and editor position. Closing goes through
 * Editor.Close, which can cancel it. Activation and visibility are copied onto the document and
 * editor flags.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ZaltaVex.AppDom.v5;

using Elrora.Shared;


using Toolbox = ZaltaVex.AppDom.v5.Toolbox;
namespace ZaltaVex.Manager
{
	[ComVisible(false)]
	public class DocumentForm : Form
	{
		/// <summary>
		/// WM_CLOSE is the standard Windows close message.
		/// </summary>
		private const int WM_CLOSE = 0x0010;
		private const int SC_CLOSE = 0xF060;

		private Document _document;
		private DocumentEditor _editor;
		private bool _closing;

		public DocumentForm(Document doc, DocumentEditor editor, Size size)
		{
			this.AutoScaleMode = AutoScaleMode.None;
			this.Font = new Font("Tahoma", 9);

			ClientSize = new Size(size.Width, size.Height);

			_document = doc;

			_editor = editor;

			// The host is set and the editor added before it loads, so loading runs inside this
			// form.
			_editor.HostControl = this;
			_editor.AddToHost();
			editor.LoadFromDocument(doc.LiveData != null);

			doc.Editors.Changed += new ListEventHandler<Element>(Editors_Changed);
			doc.Changed += new PropertyChangeEventHandler(doc_Changed);

			UpdateTitle();
		}

		public Document Document
		{
			get { return _document; }
		}

		public DocumentEditor Editor
		{
			get { return _editor; }
		}

		/// <summary>
		/// Default processing of a close is bracketed by BeginHostClosing and EndHostClosing.
		/// AutoValidate is relaxed so focus may move while closing, and is restored afterwards.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_CLOSE || m.Msg == SC_CLOSE)
			{
				this.Editor.BeginHostClosing();
				this.AutoValidate = AutoValidate.EnableAllowFocusChange;
			}

			base.WndProc(ref m);

			if (m.Msg == WM_CLOSE || m.Msg == SC_CLOSE)
			{
				this.Editor.EndHostClosing();
				this.AutoValidate = AutoValidate.EnablePreventFocusChange;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Guards against re-entry while Editor.Close runs: a nested call does nothing.
			if (_closing)
				return;

			BaseEditorControl form = _editor.HostControl as BaseEditorControl;
			if (form != null)
				form.IsClosing = true;

			base.OnClosing(e);

			_closing = true;
			// The close is cancelled when Editor.Close returns false.
			e.Cancel = !Editor.Close();
			_closing = false;

			if (form != null)
				form.IsClosing = false;
		}

		protected override void OnClosed(EventArgs e)
		{
			BaseEditorControl form = _editor.HostControl as BaseEditorControl;
			if (form != null)
				form.IsClosing = true;

			base.OnClosed(e);
			// Memory is trimmed once the window has closed.
			Toolbox.TrimMemory();

			if (form != null)
				form.IsClosing = false;
		}

		private void doc_Changed(object sender, PropertyChangeEventArgs e)
		{
			// Only these three properties change the title.
			switch (e.Property)
			{
				case "Name":
				case "Path":
				case "IsDirty":
					UpdateTitle();
					break;
			}
		}

		void Editors_Changed(object sender, ListEventArgs<Element> e)
		{
			UpdateTitle();
		}

		void UpdateTitle()
		{
			// Change events may arrive on other threads, so the update is marshalled to the form's
			// thread.
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(UpdateTitle));
				return;
			}
			StringBuilder text = new StringBuilder();
			text.Append(Document.Name);
			if (Document.IsDirty)
				text.Append('*');
			// For a dirty document "Report" with two editors, where this one is second and named
			// "Design", the title is "Report* [2:Design]".
			if (Document.Editors.Count > 1)
			{
				text.Append(" [");
				text.Append(Document.Editors.IndexOf(_editor) + 1);
				text.Append(':');
				text.Append(_editor.Name);
				text.Append(']');
			}
			this.Text = text.ToString();
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);

			_document.IsSelected = true;
			_editor.IsSelected = true;
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);

			_document.IsSelected = false;
			_editor.IsSelected = false;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			// Each value is compared before it is set, so its setter runs only on a real change.
			if (_editor.IsVisible != Visible)
				_editor.IsVisible = Visible;
			if (_document.IsVisible != Visible)
				_document.IsVisible = Visible;
		}
	}
}
