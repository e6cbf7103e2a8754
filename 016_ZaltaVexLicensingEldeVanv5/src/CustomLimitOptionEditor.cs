/*
 * Lists the registered custom limits in an options grid and adds or removes entries with two
 * buttons. Only the Load column can be edited, and it maps to each limit's ShowInGallery flag. The
 * grid is bound to a collection mapper over the settings' CustomLimits. Loading, adding and
 * removing all end by re-running MapCollection on that same settings collection, so the grid shows
 * the current set.
 */
using System;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;
using Infragistics.Win.UltraWinGrid;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public partial class CustomLimitOptionEditor : OptionEditor
    {
        public CustomLimitOptionEditor()
        {
            InitializeComponent();
            ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Options%20Form.html";
        }

        public override void LoadOptions()
        {
            _customLimitCollection.MapCollection(Settings.LicensingEldeVan.CustomLimits);
        }

        public override void SaveOptions()
        {
        }

        public override void ValidateOptions(ErrorReporter reporter)
        {
        }

        private void _customLimitList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            // Columns 1 to 3 (Name, Type, Assembly) can take focus but cannot be edited, so column
            // 0, Load, is the only editable cell.
            e.Layout.Bands[0].Columns[1].CellActivation = Activation.ActivateOnly;
            e.Layout.Bands[0].Columns[2].CellActivation = Activation.ActivateOnly;
            e.Layout.Bands[0].Columns[3].CellActivation = Activation.ActivateOnly;
            e.Layout.Override.AllowAddNew = AllowAddNew.No;
            e.Layout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
        }

        private void _add_Click(object sender, EventArgs e)
        {
            LicenseComponent.Instance.RegisterCustomLimit(null);
            _customLimitCollection.MapCollection(Settings.LicensingEldeVan.CustomLimits);
        }

        private void _remove_Click(object sender, EventArgs e)
        {
            if (_customLimitList.ActiveRow == null)
                return;

            // The row holds a mapper wrapper, so GetRealObject turns it back into the underlying
            // CustomLimit whose Key is used for the delete.
            Settings.LicensingEldeVan.CustomLimit limit = _customLimitCollection.GetRealObject(_customLimitList.ActiveRow.ListObject) as Settings.LicensingEldeVan.CustomLimit;

            Settings.LicensingEldeVan.CustomLimits.Delete(limit.Key);

            // The limits-changed notification is raised after the delete and before the grid is
            // remapped.
            LicenseComponent.Instance.OnLimitsChanged(EventArgs.Empty);
            
            _customLimitCollection.MapCollection(Settings.LicensingEldeVan.CustomLimits);
        }
    }
}
