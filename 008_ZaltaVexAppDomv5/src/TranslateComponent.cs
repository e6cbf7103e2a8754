/*
 * Adds translation-project support to the application. It registers a "TRANSLATION" document type
 * that uses TranslationDocument and TranslationEditor, and attaches application-wide Opening and
 * Saving handlers that move that type's file bytes in and out of Document.Data. Unless the process
 * is silent, it also builds a Translate tab with commands. Each command handler looks up its
 * target TranslationDocument, returns quietly when there is none, and then hands the work to that
 * document.
 */
using System.Windows.Forms;
using System.Resources;
using Elrora;
using Elrora.Shared;
using System.Xml;

namespace ZaltaVex.AppDom.v5
{
    public class TranslateComponent : ApplicationComponent
    {
        public TranslateComponent(bool builtIn)
            :base(builtIn)
        {
        }
        public override string Name
        {
            get
            {
                return "ZaltaVex Resource Translation Support";
            }
        }
        public override string Description
        {
            get
            {
                return "Provides tools for creating custom translations for ZaltaVex runtime components.";
            }
        }

        /// <summary>
        /// The document type is added to DomApplication before its editor type is registered. The
        /// Opening and Saving handlers are attached even in a silent process; only the UI is
        /// skipped there.
        /// </summary>
        public override void Initialize()
        {
            DocumentType type = new DocumentType("TRANSLATION", "Translation Project", "Translation", new string[] { ".translation" });
            type.Description = "Translation Projects";
            type.DocumentRuntimeType = typeof(TranslationDocument);
            DomApplication.DocumentTypes.Add(type);
            type.Editors.Add(typeof(TranslationEditor));

            DomApplication.Saving += new FileEventHandler(DomApplication_Saving);
            DomApplication.Opening += new FileEventHandler(DomApplication_Opening);

            if (!DomApplication.IsSilentProcess)
            {
                CommandBar bar = new CommandBar("Translate");
                CommandBar home = DomApplication.CommandBars["Home"];
                bar.IsTab = true;
                // The tab is tied to documents whose type id is "TRANSLATION", the same id
                // registered above and checked in the file handlers.
                bar.DocumentTypes.Add("TRANSLATION");
                bar.F1HelpTopic = "garrovel-help://DLXS/5/html/Manager/Reference/UI/Translate%20Tab.html";
                DomApplication.CommandBars.Add(bar);

                CommandGroup group = new CommandGroup("TranslateGroup", "Translate");
                bar.Commands.Add(group);
                Command cmd = new Command("FileNewTranslation", "Translation Project", Shortcut.None, CommonIconIndex.Add_7171);
                cmd.SortOrder = 900;
                cmd.CommandCategory = "File";
                cmd.ShowLarge = true;
                cmd.Click += new TargetElementEventHandler(NewTranslationClick);
                // The New Translation command is added only if a "FileNew" command exists and is a
                // CommandMenu; otherwise it is not placed anywhere.
                CommandMenu menu = DomApplication.Commands["FileNew"] as CommandMenu;
                if (menu != null) menu.Commands.Add(cmd);

                cmd = new Command("TranslateNewCulture", "New Culture", Shortcut.CtrlShiftN, CommonIconIndex.Globe_280);
                cmd.ShowLarge = true;
                cmd.ToolTip = "Add a new culture to the translation.";
                cmd.Click += new TargetElementEventHandler(NewCultureClick);
                group.Commands.Add(cmd);

                cmd = new Command("TranslateRefresh", "Reload Source", Shortcut.None, CommonIconIndex.Reset_2888);
                cmd.ShowLarge = true;
                cmd.ToolTip = "Reparse the original RESX file and load any new resources.";
                cmd.Click += new TargetElementEventHandler(ReloadClick);
                group.Commands.Add(cmd);

                cmd = new Command("TranslateAutomatic", "Translate Automatically", Shortcut.None, CommonIconIndex.Repair_1244);
                cmd.ShowLarge = true;
                cmd.ToolTip = "Translate the original english resources to the target culture automatically using bing.com translation services.";
                cmd.Click += new TargetElementEventHandler(TranslateAutomaticallyClick);
                group.Commands.Add(cmd);

                CommandGroup group2 = new CommandGroup("TranslateBuildGroup", "Build");
                bar.Commands.Add(group2);
                cmd = new Command("TranslateBuild", "Build", Shortcut.F5, CommonIconIndex.Gear_1400);
                cmd.ShowLarge = true;
                cmd.ToolTip = "Build the translation resource files.";
                cmd.Click += new TargetElementEventHandler(BuildClick);
                group2.Commands.Add(cmd);

                cmd = new Command("TranslateExport", "Export", Shortcut.None, CommonIconIndex.OutputToExternal_54609);
                cmd.ShowLarge = true;
                cmd.ToolTip = "Export translation to individual RESX files for inclusion with your own satellite assemblies.";
                cmd.Click += new TargetElementEventHandler(ExportClick);
                group2.Commands.Add(cmd);

                cmd = new Command("TranslateOptions", "Options", Shortcut.None, CommonIconIndex.Cluster_416);
                cmd.ShowLarge = true;
                cmd.ToolTip = "Edit the translation build options.";
                cmd.Click += new TargetElementEventHandler(OptionsClick);
                group2.Commands.Add(cmd);
            }
        }

        private void TranslateAutomaticallyClick(object sender, TargetElementEventArgs e)
        {
            TranslationDocument doc = GetTargetDocument(e);
            if (doc == null) return;
            // Automatic translation needs a target culture, so with none selected the user is told
            // and nothing else happens.
            if (doc.SelectedCulture == null)
            {
                MessageBoxEx.Show(DocumentEditor.ActiveHostControl, "Please select the culture to translate.", "Select Cluture", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            doc.AutomaticTranslate(doc.SelectedCulture);

        }
        /// <summary>
        /// The command's explicit Target is preferred, with a fallback to the active document; the
        /// result is null when neither is a TranslationDocument.
        /// </summary>
        private TranslationDocument GetTargetDocument(TargetElementEventArgs e)
        {
            TranslationDocument doc = e.Target as TranslationDocument;
            if (doc == null) doc = Document.Active as TranslationDocument;
            return doc;
        }
        private void ReloadClick(object sender, TargetElementEventArgs e)
        {
            TranslationDocument doc = GetTargetDocument(e);
            if (doc == null) return;
            // The source RESX location is read from the "path" attribute of the document's source
            // node.
            string path = doc.SourceNode.Attributes["path"].Value;
            if (!System.IO.File.Exists(path))
            {
                // If the file is missing, the user may browse for it. Picking a file stores the
                // new path and marks the document dirty; declining either the prompt or the dialog
                // ends the reload without changes.
                if (MessageBoxEx.Show(doc.ActiveEditor == null ? null : doc.ActiveEditor.EditorControl, "The original RESX file could not be found. Would you like to browse for it now?", null, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    using (OpenFileDialog dlg = new OpenFileDialog())
                    {
                        dlg.Title = "Select Source RESX File";
                        dlg.Filter = "Resource Files (*.resx)|*.resx";
                        if (dlg.ShowDialog(doc.ActiveEditor == null ? null : doc.ActiveEditor.EditorControl) == DialogResult.OK)
                        {
                            path = dlg.FileName;
                            doc.SourceNode.Attributes["path"].Value = path;
                            doc.IsDirty = true;
                        }
                        else return;
                    }
                }
                else return;
            }
            XmlDocument input = new XmlDocument();
            input.Load(path);
            // The source node's contents are replaced by a copy of the whole RESX root element, so
            // resources added to the RESX since the last load are picked up.
            doc.SourceNode.InnerXml = input.DocumentElement.OuterXml;
            doc.IsDirty = true;
            // Passes true, the same flag Document uses when LiveData changes, so the active editor
            // reloads its view.
            if (doc.ActiveEditor != null) doc.ActiveEditor.LoadFromDocument(true);
            
        }
        private void ExportClick(object sender, TargetElementEventArgs e)
        {
            TranslationDocument doc = GetTargetDocument(e);
            if (doc == null) return;
            doc.ExportCultures();
        }
        private void BuildClick(object sender, TargetElementEventArgs e)
        {
            TranslationDocument doc = GetTargetDocument(e);
            if (doc == null) return;
            doc.Build();
        }
        private void OptionsClick(object sender, TargetElementEventArgs e)
        {
            TranslationDocument doc = GetTargetDocument(e);
            if (doc == null) return;
            using (TranslationProjectOptionsForm frm = new TranslationProjectOptionsForm(doc))
            {
                frm.ShowDialog(doc.ActiveEditor == null ? null : doc.ActiveEditor.EditorControl);
            }
        }
        private void NewCultureClick(object sender, TargetElementEventArgs e)
        {
            TranslationDocument doc = GetTargetDocument(e);
            if (doc == null) return;
            doc.NewCulture();
        }
        void NewTranslationClick(object sender, TargetElementEventArgs e)
        {
            DomApplication.New("TRANSLATION");
        }

        void DomApplication_Opening(object sender, FileEventArgs e)
        {
            // Only translation documents are handled; other types are left for other Opening
            // handlers, and Success is not touched.
            if (e.Document.DocumentType.TypeId == "TRANSLATION")
            {
                using (System.IO.FileStream stream = new System.IO.FileStream(e.Path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    // The buffer is sized to the stream length so the whole file can be read into
                    // one array. Assigning it to Data then reloads any editors through
                    // Document.OnChanged.
                    byte[] buf = new byte[stream.Length];
                    stream.Read(buf, 0, buf.Length);
                    e.Document.Data = buf;
                    e.Success = true;
                }
            }
        }

        void DomApplication_Saving(object sender, FileEventArgs e)
        {
            if (e.Document.DocumentType.TypeId == "TRANSLATION")
            {
                 // FileMode.Create replaces any existing file, so the saved bytes are exactly
                 // Document.Data.
                 using (System.IO.FileStream stream = new System.IO.FileStream(e.Path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                {
                    stream.Write(e.Document.Data, 0, e.Document.Data.Length);
                    e.Success = true;
                    // A document that was never saved takes its display name from the file it was
                    // just written to.
                    if (e.Document.Path == null) e.Document.Name = System.IO.Path.GetFileName(e.Path);
                }
            }
        }
    }
}
