/*
 * A dialog around a ValuesCollectionEditor. The dictionary constructor binds the editor directly
 * to the given LicenseValuesDictionary, so grid edits go straight into it.
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using System.Windows.Forms;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class ValuesEditorForm : BaseDialog
    {
		public ValuesEditorForm() 
        {
			InitializeComponent();
		}
		public ValuesEditorForm(LicenseValuesDictionary values)
			: this()
        {
			_valuesEditor.Dictionary = values;
        }

		private void _ok_Click(object sender, EventArgs e)
        {
			// No copy-back is needed, since edits were applied to the dictionary as they happened.
			Close();
        }
	}
}
