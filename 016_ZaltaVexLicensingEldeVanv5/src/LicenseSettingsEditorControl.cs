/*
 * Base class for the license pages: InitializeFrom unwraps the SecureLicense from the wrapped
 * root, and both initialization and each root change call the virtual UpdateFromLicense so that
 * subclasses refresh their controls.
 */
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class LicenseSettingsEditorControl : SettingsEditorControl
	{
		protected SecureLicense License { get; private set; }

		public override void InitializeFrom (IDataChange rootObject, Document document, DocumentEditor editor)
		{
			base.InitializeFrom(rootObject, document, editor);
			// A non-null root that is not a DataChangeWrapper throws on the cast, and a wrapper
			// around something other than a license yields null.
			this.License = (rootObject == null) ? null : ((DataChangeWrapper)rootObject).RealObject as SecureLicense;
			this.UpdateFromLicense();
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			this.SuspendLayout();
			// 
			// OptionsHeader
			// 
			this.OptionsHeader.Size = new System.Drawing.Size(691, 29);
			// 
			// ControlSettingsHost
			// 
			this.ControlSettingsHost.Size = new System.Drawing.Size(671, 81);
			// 
			// Mapper
			// 
			this.Mapper.ObjectSource = typeof(SecureLicense);
			// 
			// LicenseSettingsEditorControl
			// 
			this.Name = "LicenseSettingsEditorControl";
			this.Size = new System.Drawing.Size(707, 151);
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			this.ResumeLayout(false);
		}

		protected override void RootObjectChanged (object sender, DataChangeEventArgs e)
		{
			base.RootObjectChanged(sender, e);
			this.UpdateFromLicense();
		}

		protected virtual void UpdateFromLicense ()
		{
		}
	}
}
