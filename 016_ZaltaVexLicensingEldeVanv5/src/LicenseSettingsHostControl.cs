/*
 * Keeps the license being edited and wraps it in a DataChangeWrapper that serves as the root
 * object. On the first license it creates the five editor pages, and on every new license it
 * re-initializes all of them from that root.
 */
using Elrora.Shared;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class LicenseSettingsHostControl : SettingsHostControl
	{
		public LicenseSettingsHostControl ()
		{
		}
		public LicenseSettingsHostControl (AdvancedLicenseEditorControl advancedLicenseEditorControl) : base(advancedLicenseEditorControl)
		{
		}

		private DataChangeWrapper _rootWrapper;
		private SecureLicense _license;
		public SecureLicense License
		{
			get { return _license; }
			set
			{
				// Assigning the same license again is ignored, so the pages are not
				// re-initialized; assigning null clears the wrapper, and the pages then see a null
				// root.
				if (_license == value)
					return;
				_license = value;
				_rootWrapper = (_license == null) ? null : new DataChangeWrapper(_license);
				this.InitializeEditors();
			}
		}


		public override IDataChange RootObject
		{
			get { return _rootWrapper; }
		}

		private void InitializeEditors ()
		{
			// Pages are created only when none exist yet; later licenses reuse the same pages.
			if (!HasEditors)
			{
				BeginCreatingEditors();
				AddSettingsEditorControl<SerialNumberSettingsEditorControl>();
				AddSettingsEditorControl<RuntimeSettingsEditorControl>();
				AddSettingsEditorControl<AdministratorSettingsEditorControl>();
				AddSettingsEditorControl<CollectionsSettingsEditorControl>();
				AddSettingsEditorControl<MiscSettingsEditorControl>();
				EndCreatingEditors();
			}

			foreach (var editor in this.GetEditors())
			{
				editor.InitializeFrom(this.RootObject, this.Document, this.Editor);
			}
		}
	}
}
