using System;
using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.v5.Controls;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;
using ZaltaVex.CodeVeil.Core.v5;

namespace ZaltaVex.CodeVeil.EldeVan.v5
{
	public class NoCodeVeilLicenseEditor: NoLicenseEditor
	{
		public NoCodeVeilLicenseEditor()
		{
		}

		protected override NoLicenseEditorControl CreateEditorControl()
		{
			NoLicenseEditorControl ctl = new NoLicenseEditorControl(new EventHandler(OnEvaluateButtonClicked), null);
			return ctl;		
		}

		
		private void OnEvaluateButtonClicked (object sender, System.EventArgs ea)
		{
			// A null licence means no evaluation was started, so no view is opened.
			SecureLicense license = CodeVeilComponent.GetLicense(false);
			if (license == null) 
				return;

			DocumentEditor _codeVeilEditor = this.Document.OpenView(typeof(CodeVeilProjectDocument));	
			// The Document must be a CodeVeilProjectDocument here, because _project is used
			// without a null check.
			CodeVeilProjectDocument _project = this.Document as CodeVeilProjectDocument;
			DocumentEditor _projectEditor = _project.OpenView(new System.Type[]{typeof(CodeVeilProjectEditor), typeof(CodeVeilProjectDocument), typeof(CodeVeilProjectDocumentEditor)});
			
			_codeVeilEditor.CommandProcessor.Execute(_project.ProjectVisitor, _projectEditor);
			
			ProjectBrowser.Current.ShowFavorite();
			_projectEditor.CommandProcessor.Redo();
		}
	}
}
