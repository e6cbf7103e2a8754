/*
 * Edits a translation document's target assembly path and strong name keys path in a dialog.
 * Fields are loaded from the document on construction and written back only when OK is clicked;
 * Cancel leaves the document unchanged. Each text box's button opens a file picker that fills in
 * the chosen path.
 */
using System;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
    public partial class TranslationProjectOptionsForm : BaseDialog
    {
        private TranslationDocument _document;
        public TranslationProjectOptionsForm(TranslationDocument document)
        {
            InitializeComponent();

            // Kept so the OK handler writes the edits back to this same document object.
            this._document = document;
            this._targetAssemblyText.Text = document.TargetAssembly;
            this._strongNameKeysText.Text = document.StrongNameKeys;
        }

        private void _ok_Click(object sender, EventArgs e)
        {
            this._document.TargetAssembly = this._targetAssemblyText.Text;
            this._document.StrongNameKeys = this._strongNameKeysText.Text;

            // The designer gives OK no DialogResult, so the values are stored before this line
            // closes the dialog.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void _targetAssemblyText_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Select Target Assembly";
                dialog.Filter = "Assembly Files (*.dll;*.exe)|*.dll;*.exe";

                if (dialog.ShowDialog(this) == DialogResult.OK)
                    this._targetAssemblyText.Text = dialog.FileName;
            }
        }

        private void _strongNameKeysText_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Select Strong Name Keys";
                dialog.Filter = "Strong Name Key Files (*.snk)|*.snk";

                if (dialog.ShowDialog(this) == DialogResult.OK)
                    this._strongNameKeysText.Text = dialog.FileName;
            }
        }
    }
}
