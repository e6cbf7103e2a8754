/*
 * Settings host for a single Limit. Assigning the Limit wraps it in a DataChangeWrapper, exposes
 * that wrapper as RootObject, and rebuilds the editors.
 */
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;
using ZaltaVex.AppDom.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class LimitSettingsHostControl : SettingsHostControl
	{
		DataChangeWrapper _rootWrapper;
		Limit _limit;

		public LimitSettingsHostControl()
		{
		}

		public LimitSettingsHostControl(AdvancedLicenseEditorControl advancedLicenseEditorControl)
			: base(advancedLicenseEditorControl)
		{
		}

		public Limit Limit
		{
			get { return _limit; }
			set
			{
				// Assigning the same Limit again is skipped, so the editors are not rebuilt;
				// assigning null clears the wrapper.
				if (_limit == value)
					return;

				_limit = value;
				_rootWrapper = _limit == null ? null : new DataChangeWrapper(_limit);
				ReInitializeEditors();
			}
		}

		public override IDataChange RootObject
		{
			get { return _rootWrapper; }
		}
	}
}
