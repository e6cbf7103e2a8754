/*
 * Holds a translation project as an XmlDocument stored in the base document's LiveData. The
 * project has a TranslationProject root with optional "target" and "snk" attributes, a Source
 * element that embeds an imported .resx tree and its file path, and one Translation element per
 * culture, each holding a complete resx root. A new project starts by asking the user for the
 * source .resx, and the XML is written to and read back from the byte Data for persistence. The
 * culture methods find, add and remove Translation nodes by their code attribute, then mark the
 * document dirty and reload the active editor. Build saves the project and runs a compiler process
 * on the saved file, export writes one .resx per culture, and AutomaticTranslate sends the source
 * through temporary files to an external process.
 */
#region Using Directives

using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.Globalization;

using Elrora.Shared;
using System.Reflection;
using System.Text;
using System.Drawing;

#endregion

namespace ZaltaVex.AppDom.v5
{
	public class TranslationDocument : Document
	{
		/// <summary>
		/// Filled lazily by SourceNode from the first Source element it finds.
		/// </summary>
		private XmlNode _sourceNode;

		public TranslationDocument(DocumentType type) : base(type) { }

		/// <summary>
		/// The getter returns null when LiveData holds anything other than an XmlDocument.
		/// </summary>
		public XmlDocument Project
		{
			get { return LiveData as XmlDocument; }
			set { LiveData = value; }
		}

		public XmlNode SourceNode
		{
			get
			{
				// "//Source" matches a Source element at any depth. If no project is loaded or
				// nothing matches, null is returned and the lookup runs again on the next read.
				if (_sourceNode == null && Project != null) _sourceNode = Project.SelectSingleNode("//Source");
				return _sourceNode;
			}
		}

		/// <summary>
		/// Delegates to the control of the active TranslationEditor. Reads return null and writes
		/// are dropped when another editor, or no editor, is active.
		/// </summary>
		public XmlNode SelectedCulture
		{
			get
			{
				TranslateProjectEditorControl ctrl = GetTranslationEditorControl();
				if (ctrl != null) return ctrl.SelectedCulture;
				return null;
			}
			set
			{
				TranslateProjectEditorControl ctrl = GetTranslationEditorControl();
				if (ctrl != null) ctrl.SelectedCulture = value;
			}
		}

		private TranslateProjectEditorControl GetTranslationEditorControl()
		{
			TranslationEditor editor = ActiveEditor as TranslationEditor;
			if (editor == null) return null;
			return editor.EditorControl as TranslateProjectEditorControl;
		}

		/// <summary>
		/// The name goes through GetCulture, so an unknown code sets the control's selection to
		/// null.
		/// </summary>
		public void SelectCulture(string name)
		{
			TranslateProjectEditorControl ctrl = GetTranslationEditorControl();
			if (ctrl != null) ctrl.SelectedCulture = GetCulture(name);
		}

		public string TargetAssembly
		{
			get
			{
				if (Project != null && Project.DocumentElement.Attributes["target"] != null)
					return Project.DocumentElement.Attributes["target"].Value;
				return null;
			}
			// Assigning throws when no project is loaded, because the attribute lives on the
			// project's root element.
			set
			{
				if (Project == null) throw new ArgumentNullException("Project");

				// Whitespace-only input such as "  " becomes null, so the attribute is removed
				// rather than stored blank. An absent attribute is created only for a non-null
				// value.
				if (value != null && value.Trim().Length == 0) value = null;

				if (Project.DocumentElement.Attributes["target"] != null)
				{
					if (value == null)
						Project.DocumentElement.Attributes.Remove(Project.DocumentElement.Attributes["target"]);  
					else
						Project.DocumentElement.Attributes["target"].Value = value;
				}
				else if (value != null)
				{
					XmlAttribute xa = Project.CreateAttribute("target");
					xa.Value = value;
					Project.DocumentElement.Attributes.Append(xa);
				}

				// Marked dirty on every assignment, even one that leaves the attribute as it was.
				IsDirty = true;
			}
		}

		/// <summary>
		/// Follows the same read, blank-to-null and create-or-remove rules as TargetAssembly,
		/// applied to the root's "snk" attribute.
		/// </summary>
		public string StrongNameKeys
		{
			get
			{
				if (Project != null && Project.DocumentElement.Attributes["snk"] != null)
					return Project.DocumentElement.Attributes["snk"].Value;
				return null;
			}
			set
			{
				if (Project == null) throw new ArgumentNullException("Project");

				if (value != null && value.Trim().Length == 0) value = null;

				if (Project.DocumentElement.Attributes["snk"] != null)
				{
					if (value == null)
						Project.DocumentElement.Attributes.Remove(Project.DocumentElement.Attributes["snk"]);  
					else
						Project.DocumentElement.Attributes["snk"].Value = value;
				}
				else if (value != null)
				{
					XmlAttribute xa = Project.CreateAttribute("snk");
					xa.Value = value;
					Project.DocumentElement.Attributes.Append(xa);
				}

				IsDirty = true;
			}
		}

		/// <summary>
		/// Builds a fresh document with an XML declaration and a TranslationProject root with
		/// version "1.0". It then asks for a source .resx and imports that file's whole root, with
		/// its path, under a Source element. Project is assigned only after the user accepts the
		/// dialog, so cancelling returns false and leaves any existing project untouched.
		/// </summary>
		public override bool InitializeDefaults()
		{
			if (!base.InitializeDefaults()) return false;

			XmlDocument doc = new XmlDocument();
			XmlAttribute xa;

			XmlNode root = doc.CreateElement("TranslationProject");
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
			doc.AppendChild(root);

			xa = doc.CreateAttribute("version");
			xa.Value = "1.0";
			root.Attributes.Append(xa);

			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = "Select Resources";
				dialog.Filter = "Resource Files (*.resx)|*.resx";
				
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					XmlDocument sourceDoc = new XmlDocument();
					// A file that is not well-formed XML makes Load throw, and nothing here
					// catches it.
					sourceDoc.Load(dialog.FileName);

					XmlNode sourceNode = doc.CreateElement("Source");
					xa = doc.CreateAttribute("path");
					xa.Value = dialog.FileName;
					sourceNode.Attributes.Append(xa);

					// ImportNode with deep set to true is required because nodes owned by
					// sourceDoc cannot be appended to doc directly.
					sourceNode.AppendChild(doc.ImportNode(sourceDoc.DocumentElement, true));

					root.AppendChild(sourceNode);
				}
				else
				{
					return false;
				}
			}

			Project = doc;

			return true;
		}

		public override void UpdateDataFromLive(string targetPath)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				// Uses XmlDocument.Save's default formatting. TranslationEditor.SaveToDocument
				// writes Data with tab indentation instead.
				Project.Save(stream);
				Data = stream.ToArray();
			}
		}

		public override void UpdateLiveFromData()
		{
			// With no stored bytes a new project is created, which shows the source-file dialog.
			// The result of InitializeDefaults is not checked.
			if (Data == null)
			{
				InitializeDefaults();
				return;
			}

			using (MemoryStream stream = new MemoryStream(Data))
			{
				// The first load creates the XmlDocument. Later loads reuse the same instance and
				// replace its contents in place.
				if (Project == null)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(stream);
					Project = doc;
				}
				else
					Project.Load(stream);
			}
		}

		/// <summary>
		/// Collects Translation elements at any depth. It returns null rather than an empty array
		/// when there are none, and callers test for both.
		/// </summary>
		public XmlNode[] GetCultures()
		{
			if (Project == null) return null;

			ArrayList list = new ArrayList();
			foreach (XmlNode culture in Project.SelectNodes("//Translation")) list.Add(culture);
			if (list.Count == 0) return null;

			return list.ToArray(typeof(System.Xml.XmlNode)) as XmlNode[];
		}

		/// <summary>
		/// XPath string equality is case-sensitive, so the code must match the stored code
		/// attribute exactly.
		/// </summary>
		public XmlNode GetCulture(string culture)
		{
			if (culture == null) throw new ArgumentNullException("culture");

			if (Project != null)
				return Project.SelectSingleNode(string.Format("//Translation[@code='{0}']", culture));

			return null;
		}

		/// <summary>
		/// The name is validated through CultureInfo.GetCultureInfo, which throws on an unknown
		/// name; that exception is shown to the user and null is returned. If the culture already
		/// exists, the existing node is returned unchanged. Otherwise a new Translation gets the
		/// canonical code and display name, content copied from copyFrom or a header-only resx
		/// template, and is appended to the root.
		/// </summary>
		public XmlNode AddCulture(string culture, string copyFrom)
		{
			try
			{
				CultureInfo ci = CultureInfo.GetCultureInfo(culture);

				// The lookup uses the canonical name from CultureInfo rather than the caller's
				// spelling of it.
				XmlNode newNode = GetCulture(ci.Name);
				if (newNode != null) return newNode;

				newNode = Project.CreateElement("Translation");

				XmlAttribute xa = Project.CreateAttribute("code");
				xa.Value = ci.Name;
				newNode.Attributes.Append(xa);

				xa = Project.CreateAttribute("name");
				xa.Value = ci.DisplayName;
				newNode.Attributes.Append(xa);

				// "[Default]" is the first entry of NewCulture's Copy From list and means the new
				// culture starts from the template.
				if (copyFrom != null && copyFrom != "[Default]")
				{
					XmlNode copyFromNode = GetCulture(copyFrom);
					if (copyFromNode != null) newNode.InnerXml = copyFromNode.InnerXml;
				}

				// Reached when no source culture was given, the source code was not found, or that
				// culture had no content. The template holds only the four resheader entries and
				// no data entries.
				if (newNode.InnerXml.Length == 0)
					newNode.InnerXml = string.Format
					(	@"
<root>
	<resheader name=""resmimetype"">
		<value>text/microsoft-resx</value>
	</resheader>
	<resheader name=""version"">
		<value>1.3</value>
	</resheader>
	<resheader name=""reader"">
		<value>System.Resources.ResXResourceReader, System.Windows.Forms</value>
	</resheader>
	<resheader name=""writer"">
		<value>System.Resources.ResXResourceWriter, System.Windows.Forms</value>
	</resheader>
</root>");

				// Merges adjacent text nodes left by parsing the InnerXml string.
				newNode.Normalize();
				Project.DocumentElement.AppendChild(newNode);

				IsDirty = true;
				// Passing true tells TranslationEditor.LoadFromDocument not to rebuild the live
				// XML from Data before refreshing the control.
				if(ActiveEditor != null)
					ActiveEditor.LoadFromDocument(true);

				return newNode;
			}
			catch (Exception exception)
			{
				MessageBoxEx.ShowException(exception);
			}

			return null;
		}

		/// <summary>
		/// An unknown code does nothing. RemoveChild succeeds only for a direct child of the root,
		/// and any exception is shown in a message box instead of being thrown.
		/// </summary>
		public void RemoveCulture(string culture)
		{
			try
			{
				XmlNode child = GetCulture(culture);
				if (child == null) return;

				Project.DocumentElement.RemoveChild(child);
				IsDirty = true;
				if(ActiveEditor != null)
					ActiveEditor.LoadFromDocument(true);
			}
			catch (Exception exception)
			{
				MessageBoxEx.ShowException(exception);
			}
		}

		/// <summary>
		/// Checks run in this order: at least one culture, then a target assembly (the user is
		/// prompted once), then a save if the document is dirty or has no path. Any failure stops
		/// the build with a message. The compiler is then started from the application's base
		/// directory with the quoted project path.
		/// </summary>
		public void Build()
		{
			XmlNode[] cultures = GetCultures();
			if (cultures == null || cultures.Length == 0)
			{
				MessageBoxEx.Show("Please add at least one culture.", null, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (TargetAssembly == null) SelectTarget();
			if (TargetAssembly == null)
			{
				MessageBoxEx.Show("You must select the target assembly.", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The compiler reads the project from disk, so unsaved edits or a never-saved document
			// must be written first. A failed or cancelled save aborts the build.
			if (IsDirty || Path == null) if (!Save()) return;

			ProcessStartInfo psi = new ProcessStartInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TranslationCompiler.exe"), "\"" + Path + "\"");
			psi.CreateNoWindow = true;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			psi.UseShellExecute = false;
			Process proc = Process.Start(psi);
			// Both redirected streams are read to the end before WaitForExit. Only the error text
			// is shown, and only when the exit code is nonzero.
			string stdOut = proc.StandardOutput.ReadToEnd();
			string stdErr = proc.StandardError.ReadToEnd();
			proc.WaitForExit();

			if (proc.ExitCode != 0)
			{
				MessageBoxEx.Show(stdErr, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			MessageBoxEx.Show("Translation output complete.", null, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Cancelling leaves TargetAssembly as it was. Choosing a file goes through the setter,
		/// which marks the document dirty.
		/// </summary>
		public void SelectTarget()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = "Select Target Assembly";
				dialog.Filter = "Assembly Files (*.dll;*.exe)|*.dll;*.exe";
				
				if (dialog.ShowDialog() == DialogResult.OK)
					TargetAssembly = dialog.FileName;
			}
		}

		public void NewCulture()
		{
			// Builds a custom message box with a list of framework cultures sorted by display
			// name, plus a Copy From combo that lists the existing culture codes.
			MessageBoxEx msgBox = new MessageBoxEx(null, "Select a new culture to add from the list","New Culture", MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0, null);
			msgBox.SetIcon(Icons.GetIconAt(CommonIconIndex.UserGroup, 32));

			ListBox lb = new ListBox();
			lb.Width = 400;
			lb.Height = 200;
			lb.DoubleClick += lb_DoubleClick;

			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.FrameworkCultures);
			Array.Sort(cultures, new CultureComparer());
			foreach (CultureInfo ci in cultures)
			{
				string display = string.Format("{0} [{1}]", ci.DisplayName, ci.Name);
				// A leading tab indents specific cultures so they stand apart from neutral ones in
				// the list.
				if (!ci.IsNeutralCulture) display = '\t' + display;
				lb.Items.Add(display);
			}
			msgBox.AddCustomControl(lb);

			Label lbl = new Label();
			lbl.Text = "Copy From";
			lbl.AutoSize = false;
			lbl.Height = 24;
			lbl.TextAlign = ContentAlignment.BottomLeft;

			ComboBox cbo = new ComboBox();
			cbo.DropDownStyle = ComboBoxStyle.DropDownList;
			cbo.Items.Add("[Default]");
			cbo.SelectedIndex = 0;

			XmlNode[] cultureNodes = GetCultures();
			// Without existing cultures the label and combo are never added to the dialog. The
			// combo still holds the selected "[Default]", so AddCulture receives that value.
			if (cultureNodes != null && cultureNodes.Length > 0)
			{
				msgBox.AddCustomControl(lbl);
				msgBox.AddCustomControl(cbo);

				foreach (XmlNode node in cultureNodes)
					cbo.Items.Add(node.Attributes["code"].Value);
			}
			
			if (msgBox.ShowDialog(DocumentEditor.ActiveHostControl) != DialogResult.OK) return;

			if (lb.SelectedIndex == -1)
			{
				MessageBoxEx.Show("Please select a culture then select OK.", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// List positions line up with the sorted array because exactly one item was added per
			// culture, in array order.
			XmlNode newNode = AddCulture(cultures[lb.SelectedIndex].Name, cbo.SelectedItem as string);
			if (newNode != null)
				((TranslateProjectEditorControl)(object)ActiveEditor.EditorControl).SelectedCulture = newNode;
		}

		/// <summary>
		/// Double-clicking an entry closes the hosting form with OK, the same as pressing the OK
		/// button.
		/// </summary>
		private void lb_DoubleClick(object sender, EventArgs e)
		{
			((Control)sender).FindForm().DialogResult = DialogResult.OK;
		}

		public void ExportCultures()
		{
			XmlNode[] cultures = GetCultures();
			if (cultures == null || cultures.Length == 0)
			{
				MessageBoxEx.Show(DocumentEditor.ActiveHostControl, "Add at least one culture to the translation before exporting.", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Title = "Save RESX Files To";
				dialog.Filter = "Resource Files (*.resx)|*.resx";
				// The suggested file name comes from the Source path, so a project without a
				// Source element fails here.
				dialog.FileName = System.IO.Path.GetFileName(SourceNode.Attributes["path"].Value);

				if (dialog.ShowDialog(DocumentEditor.ActiveHostControl) == DialogResult.OK)
				{
					// ChangeExtension with null removes the extension. For example,
					// "C:\out\Strings.resx" with code "de-DE" becomes "C:\out\Strings.de-DE.resx".
					string basePath = System.IO.Path.ChangeExtension(dialog.FileName, null);
					foreach (XmlNode culture in cultures)
					{
						// Existing files are overwritten, and the text is UTF-8 without a byte
						// order mark. Each file receives the culture's inner XML, which is a resx
						// root with no XML declaration.
						using (StreamWriter writer = new StreamWriter(basePath + '.' + culture.Attributes["code"].Value + ".resx", false, new UTF8Encoding(false)))
						{
							writer.Write(culture.InnerXml);	
						}
					}
				}
			}
		}

		/// <summary>
		/// The source language is always passed as "en". If the external process exits with 0, the
		/// culture's content is replaced by the root element of the output file; otherwise it stays
		/// as it was. The culture is selected either way, and both temporary files are deleted in
		/// the finally block.
		/// </summary>
		public void AutomaticTranslate(XmlNode culture)
		{
			if (culture == null) return;

			string sourceFile = System.IO.Path.GetTempFileName();
			string destFile = System.IO.Path.GetTempFileName();
			try
			{
				using (StreamWriter writer = new StreamWriter(sourceFile, false, new UTF8Encoding(false)))
				{
					// The Source element's inner XML is the imported resx root, so the temporary
					// file forms a standalone resx document.
					writer.WriteLine(SourceNode.InnerXml);
				}

				string args = string.Format("/auto /s en /t {0} /o \"{1}\" \"{2}\"", culture.Attributes["code"].Value, destFile, sourceFile);

				Process proc = Process.Start(System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "resxt.exe"), args);
				proc.WaitForExit();

				if (proc.ExitCode == 0)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(destFile);
					culture.InnerXml = doc.DocumentElement.OuterXml;
				}

				SelectedCulture = culture;
			}
			finally
			{
				System.IO.File.Delete(sourceFile);
				System.IO.File.Delete(destFile);
			}
		}
	}
}
