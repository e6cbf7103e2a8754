/*
 * Edits a document's text in a multiline TextBox that fills the host control. AddToHost must run
 * first to create that control. LoadFromDocument and SaveToDocument return false until it exists
 * or while no Document is attached. Text moves either as a live string in LiveData or as encoded
 * bytes in Data. The encoding picked on load is reused when saving.
 */
using System;
using System.Text;

using ZaltaVex.AppDom;
using System.Windows.Forms;
using System.IO;
using Elrora.Shared;


namespace ZaltaVex.AppDom.v5
{
	public class PlainTextEditor : DocumentEditor
	{
		private Control _tb;
		private Encoding _sourceEncoding;

		public PlainTextEditor()
		{ }

		public override string Name
		{ get { return "Text Editor"; } }

		/// <summary>
		/// Subclasses may return a different control. MakeReadOnly then has no effect unless that
		/// control is a TextBox.
		/// </summary>
		protected virtual Control CreateControl()
		{
			return new TextBox
			{
				Multiline = true,
				BorderStyle = BorderStyle.None
			};
		}

		protected virtual void MakeReadOnly(bool readOnly)
		{
			if (_tb is TextBox)
				((TextBox)_tb).ReadOnly = readOnly;
		}
		
		public override void AddToHost()
		{
			this._tb = CreateControl();
			this._tb.TextChanged += tb_TextChanged;
			this._tb.Dock = DockStyle.Fill;
			this.HostControl.Controls.Add(this._tb);
		}

		/// <summary>
		/// Any change to the control's text marks the editor dirty, and also the document when one
		/// is attached.
		/// </summary>
		private void tb_TextChanged(object sender, EventArgs e)
		{
			this.IsDirty = true;

			if (this.Document != null)
				this.Document.IsDirty = true;
		}

		public override bool LoadFromDocument(bool liveOk)
		{
			if (this._tb == null || this.Document == null)
				return false;
			
			if (liveOk)
			{
				this._tb.Text = this.Document.LiveData as string;
			}
			else if (this.Document.Data != null)
			{
				using (MemoryStream ms = new MemoryStream(this.Document.Data))
				{
					// Encoding detection is on: a byte-order mark selects the encoding, and
					// otherwise the bytes are read as UTF-8.
					using (StreamReader sr = new StreamReader(ms, true))
					{
						this._sourceEncoding = sr.CurrentEncoding;

						// Any UTF-8 encoding is replaced by one without a preamble, so a later
						// save writes no byte-order mark.
						if (this._sourceEncoding is UTF8Encoding)
							this._sourceEncoding = new UTF8Encoding(false);

						this._tb.Text = sr.ReadToEnd();
					}
				}					
			}
			else
			{
				// No data means a new, empty document, which will be saved as UTF-8 without a
				// byte-order mark.
				this._tb.Text = null;
				this._sourceEncoding = new UTF8Encoding(false);
			}
			
			this.MakeReadOnly(this.Document.IsReadOnly);
			this.IsDirty = false;

			return true;
		}

		public override bool SaveToDocument(bool liveOk, string targetPath)
		{
			if (this._tb == null || this.Document == null)
				return false;

			if (liveOk)
			{
				this.Document.LiveData = this._tb.Text;
			}
			else
			{
				using (MemoryStream ms = new MemoryStream())
				{
					// Uses the encoding remembered from LoadFromDocument. ToArray is taken after
					// Flush so that all buffered characters are in the stream.
					using (StreamWriter sw = new StreamWriter(ms, _sourceEncoding))
					{
						sw.Write(this._tb.Text);
						sw.Flush();
						this.Document.Data = ms.ToArray();
					}
				}
			}

			return true;
		}
	}
}
