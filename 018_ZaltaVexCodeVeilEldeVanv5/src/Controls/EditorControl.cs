using System.ComponentModel;
using System.Windows.Forms;

namespace ZaltaVex.CodeVeil.EldeVan.v5.Controls
{
    public class EditorControl : ZaltaVex.AppDom.v5.SettingsEditorControl
    {
        /// <summary>
        /// Null when the editor is not a CodeVeil project editor.
        /// </summary>
        public CodeVeilProjectDocumentEditor ProjectEditor { get {  return this.Editor as CodeVeilProjectDocumentEditor; } }

        public CodeVeilProjectDocument ProjectDocument { get { return this.Document as CodeVeilProjectDocument; } }
    }
}
