/*
 * Hosts a TranslateProjectEditorControl for a translation document and moves the project between
 * the document's byte Data and its live XML. Saving writes the project, tab-indented and UTF-8
 * without a byte order mark, into Data and sets _skipNextLoad, which makes later LoadFromDocument
 * calls return at once. CultureComparer orders CultureInfo values by display name for the culture
 * list.
 */
#region Using Directives

using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

using Elrora.Shared;

#endregion

namespace ZaltaVex.AppDom.v5
{
	public class TranslationEditor : DocumentEditor
	{
		/// <summary>
		/// Set by SaveToDocument just before it assigns Data.
		/// </summary>
		private bool _skipNextLoad;

		public override string Name
		{
			get { return "Translation Editor"; }
		}

		public override void AddToHost()
		{
			TranslateProjectEditorControl ctrl = new TranslateProjectEditorControl(this);
			ctrl.Dock = DockStyle.Fill;
			ctrl.Document = this.Document;
			EditorControl = ctrl;
			HostControl.Controls.Add(ctrl);
		}

		public override bool LoadFromDocument(bool liveOk)
		{
			// Once a save has set the flag, this returns true without reading Data or refreshing
			// the control.
			if (_skipNextLoad) return true;

			// When the live XML cannot be trusted, it is rebuilt from Data between BeginUpdate and
			// EndUpdate before the control reloads.
			if (!liveOk)
			{
				Document.BeginUpdate();
				Document.UpdateLiveFromData();
				Document.EndUpdate();
			}

			return EditorControl.LoadFromDocument();
		}

		public override bool SaveToDocument(bool liveOk, string targetPath)
		{
			IsSaving = true;
			try
			{
				if (liveOk) return true;

				// A false result from the control's validation aborts the save without changing
				// Data.
				if (!EditorControl.CheckValues()) return false;

				using (MemoryStream stream = new MemoryStream())
				{
					TranslationDocument doc = Document as TranslationDocument;
					using (XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding(false)))
					{
						writer.Formatting = System.Xml.Formatting.Indented;
						writer.IndentChar = '\t';
						doc.Project.Save(writer);
					}

					// Set before Data is assigned, so a LoadFromDocument call that follows returns
					// early instead of re-parsing the bytes just written.
					_skipNextLoad = true;
					doc.Data = stream.ToArray();
				}

				return true;
			}
			finally { IsSaving = false; }
		}
	}

	internal class CultureComparer : IComparer
	{
		/// <summary>
		/// Null sorts before any culture. Display names are compared with culture-sensitive string
		/// ordering.
		/// </summary>
		public int Compare(object x, object y)
		{
			if (x == null && y == null) return 0;
			if (x == null) return -1;
			if (y == null) return 1;

			return ((CultureInfo)x).DisplayName.CompareTo(((CultureInfo)y).DisplayName);
		}
	}
}
