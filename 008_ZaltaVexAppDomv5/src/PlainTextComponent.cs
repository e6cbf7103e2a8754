/*
 * Adds plain-text support to the application. Initialize registers or reuses the TEXT document
 * type, attaches PlainTextEditor to it, adds a File New entry, and subscribes to the application's
 * Opening and Saving events. Those handlers act only on TEXT documents. They move the file's raw
 * bytes to and from Document.Data and set Success.
 */
using System.Windows.Forms;
using ZaltaVex.AppDom;
using System.IO;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public class PlainTextComponent : ApplicationComponent
	{
		public override string Name
		{ get { return "Plain Text File Support"; } }

		public override string Description
		{ get { return "Provides basic text file editing capabilities."; } }

		public PlainTextComponent(bool builtIn)
			: base(builtIn)
		{ }

		public override void Initialize()
		{
			// Reuses an existing TEXT type, so the constructor's Adding hook never sees .txt a
			// second time.
			DocumentType dt = DomApplication.DocumentTypes["TEXT"];

			if (dt == null)
			{
				dt = new DocumentType("TEXT", "Text File", "Text", ".txt");
				dt.Description = "Plain text files.";

				DomApplication.DocumentTypes.Add(dt);
			}

			dt.Editors.Add (typeof(PlainTextEditor));

			Command newCommand = new Command("FileNewTextFile", "Text File", Shortcut.None, CommonIconIndex.TextPage);
			newCommand.SortOrder = 1000;
			newCommand.CommandCategory = "File";
			newCommand.Click += newTextFile_Click;

			CommandMenu newMenu = DomApplication.Commands["FileNew"] as CommandMenu;

			// The New entry is added only when a FileNew command menu exists.
			if (newMenu != null)
				newMenu.Commands.Add(newCommand);

			DomApplication.Saving += DomApplication_Saving;
			DomApplication.Opening += DomApplication_Opening;
		}

		private void DomApplication_Opening(object sender, FileEventArgs e)
		{
			if (e.Document.DocumentType.TypeId == "TEXT")
			{
				using (FileStream fs = new FileStream(e.Path, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					// The whole file is kept as undecoded bytes; PlainTextEditor decodes them when
					// loading.
					byte[] buffer = new byte[fs.Length];
					fs.Read(buffer, 0, buffer.Length);

					e.Document.Data = buffer;
					e.Success = true;
				}
			}
		}

		private void newTextFile_Click(object sender, TargetElementEventArgs e)
		{
			DomApplication.New("TEXT");
		}

		private void DomApplication_Saving(object sender, FileEventArgs e)
		{
			if (e.Document.DocumentType.TypeId == "TEXT")
			{
				// FileMode.Create truncates any existing file, so the saved bytes replace it
				// entirely.
				using (FileStream fs = new FileStream(e.Path, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					fs.Write(e.Document.Data, 0, e.Document.Data.Length);
					e.Success = true;

					// A new document with no path yet takes the target file's name as its display
					// name, for example "notes.txt".
					if (e.Document.Path == null)
					{
						e.Document.Name = System.IO.Path.GetFileName(e.Path);
					}
				}
			}
		}
	}
}
