/*
 * Editor for a document without licensing; its control's register action gets a license and, if
 * one is returned, replaces the current editor with a new license editor.
 */
using System;
using ZaltaVex.AppDom.v5.Controls;
using ZaltaVex.Licensing.v5;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class NoLicensingLicenseEditor : NoLicenseEditor
    {
        protected override ZaltaVex.AppDom.v5.Controls.NoLicenseEditorControl CreateEditorControl()
        {
            NoLicenseEditorControl ctrl = new NoLicenseEditorControl(editor_Register, null);
            return ctrl;
        }

        private void editor_Register(object sender, EventArgs e)
        {
            // When no license is returned, the current editor stays as it is.
            SecureLicense lic = LicenseComponent.GetLicense(false);
            if (lic == null)
                return;
            // The old editor is captured before the new one is added and shown, and is closed and
            // disposed only after the replacement is visible.
            DocumentEditor oldeditor = Document.ActiveEditor;
            LicenseDocument doc = Document as LicenseDocument;
            DocumentEditor editor = doc.CreateEditor();
            Document.Editors.Add(editor);
            editor.Show();
            oldeditor.Close();
            oldeditor.Dispose();
        }
    }
}
