/*
 * Activation tab handlers of a simple license editor, plus tab switching, notice handling and
 * disposal. Mapper events convert between controls and the template license's ActivationLimit, and
 * every edit goes through ApplyChange as a path-and-value ChangeInstruction. A non-null string
 * from ApplyChange is treated as an error: it is shown beside the control or handed back as an
 * error or cancel reason. The Use and Time option clicks take child limits out of the activation
 * limit, keep them in _saved so they can be put back later, and then refresh the hardware locking
 * page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.EldeVan.v5.Resources;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public partial class SimpleLicenseEditorControl : BaseEditorControl
    {
        #region Activation Methods

        private void ActivationMapper_DataValidation(object sender, DataEventArgs e)
        {
            // The string from ApplyChange becomes e.Error, so a non-null result rejects the value
            // in the mapper.
            e.Error = ApplyChange(typeof(ActivationLimit), new ChangeInstruction(e.Property, e.Value));

            // After a successful CanDeactivate change, every profile's InvalidateOnFileMoved is
            // set to the same value. With no profiles, the loop does nothing and e.Error stays
            // null.
            if (e.Property == "CanDeactivate" && e.Error == null)
            {
                ActivationLimit limit = TemplateLicense.Limits[typeof(ActivationLimit)] as ActivationLimit;

                for (int i = 0; i < limit.Profiles.Count; i++)
                    e.Error = ApplyChange(typeof(ActivationLimit), new ChangeInstruction(String.Format("Profiles[{0}].InvalidateOnFileMoved", i), e.Value));
            }
        }
        /// <summary>
        /// Parse turns control values back into license values for ShouldShowForm.
        /// </summary>
        private void ActivationMapper_Parse(object sender, DataEventArgs e)
        {
            switch (e.Property)
            {
                case "ShouldShowForm":
                    // The Enabled binding returns the instance's current value, so toggling
                    // Enabled never changes the option. Otherwise the selected index is cast to
                    // ShowFormOption, so combo item i maps to enum value i.
                    if (e.ControlProperty == "Enabled")
                        e.Value = ((ActivationLimit)e.Instance).ShouldShowForm;
                    else
                        e.Value = (ShowFormOption)_activationGuiSelect.SelectedIndex;

                    return;
            }
        }
        private void ActivationMapper_Format(object sender, DataEventArgs e)
        {
            switch (e.Property)
            {
                // Format is the reverse of Parse.
                case "ShouldShowForm":
                    // Enabled is true for every option except NoForm. Otherwise the enum value is
                    // used as an item index, so an option with value 2 selects the third item.
                    if (e.ControlProperty == "Enabled")
                        e.Value = (ShowFormOption)e.Value != ShowFormOption.NoForm;
                    else
                        e.Value = _activationGuiSelect.Items[(int)e.Value];

                    return;
            }
        }

        private void _activationAllowGraceExtensions_Click(object sender, EventArgs e)
        {
            // CanExtend and CanExtendByCode are both set to the inverse of the current checkbox
            // state on the limit at Limits["#Activation"].
            string error = ApplyChange(
                typeof(IExtendableLimit), 
                (SecureLicense[])null,
                "Limits[\"#Activation\"]", 
                new ChangeInstruction("CanExtend", !_activationAllowGraceExtensions.Checked),
                new ChangeInstruction("CanExtendByCode", !_activationAllowGraceExtensions.Checked)
            );

            ShowError(_activationAllowGraceExtensions, error);

            // The checkbox is flipped only when the change succeeds, so its state keeps matching
            // the license.
            if (error == null)
                _activationAllowGraceExtensions.Checked = !_activationAllowGraceExtensions.Checked;
        }
        private void _activationUseOption_Click(object sender, EventArgs e)
        {
            ActivationLimit limit = TemplateLicense.Limits[typeof(ActivationLimit)] as ActivationLimit;
            UseLimit uLimit;
            string error;

            if (_activationUseOption.Checked)
            {
                uLimit = limit.Limits[typeof(UseLimit)] as UseLimit;
                // The removed instance is kept so that a later restore puts back the same limit
                // with its settings.
                _saved["ActivationUse"] = uLimit;

                // For v3_0 licenses the use limit sits directly under the activation limit; for
                // other versions it is nested under the #State limit.
                string path = TemplateLicense.Version == SecureLicense.v3_0 ? "Limits[\"#Use\"]" : "Limits[\"#State\"].Limits[\"#Use\"]";
                error = ApplyChange(typeof(ActivationLimit), new ChangeInstruction(path, uLimit, CollectionInstruction.Remove));
            }
            else
            {
                uLimit = _saved["ActivationUse"] as UseLimit;
                // If nothing was saved, a default UseLimit is created instead.
                if (uLimit == null)
                    uLimit = LicenseDocument.CreateDefaultLimit(new UseLimit()) as UseLimit;

                // The limit is attached to the template license before it is added.
                uLimit.License = TemplateLicense;

                string path = TemplateLicense.Version == SecureLicense.v3_0 ? "Limits" : "Limits[\"#State\"].Limits";
                error = ApplyChange(typeof(ActivationLimit), new ChangeInstruction(path, uLimit, CollectionInstruction.Add));
            }

            ShowError(_activationUseOption, error);
            // The hardware locking page is re-initialized with false after either branch, even
            // when the change returned an error.
            InitializeTab(_hardwareLockingPage, false);
        }
        /// <summary>
        /// Follows the same remove/save and restore/create steps as the Use option, but for
        /// TimeLimit under the "ActivationTime" key.
        /// </summary>
        private void _activationTimeOption_Click(object sender, EventArgs e)
        {
            ActivationLimit limit = TemplateLicense.Limits[typeof(ActivationLimit)] as ActivationLimit;
            TimeLimit tLimit;
            string error;

            if (_activationTimeOption.Checked)
            {
                tLimit = limit.Limits[typeof(TimeLimit)] as TimeLimit;
                _saved["ActivationTime"] = tLimit;

                string path = TemplateLicense.Version == SecureLicense.v3_0 ? "Limits[\"#Time\"]" : "Limits[\"#State\"].Limits[\"#Time\"]";
                error = ApplyChange(typeof(ActivationLimit), new ChangeInstruction(path, tLimit, CollectionInstruction.Remove));
            }
            else
            {
                tLimit = _saved["ActivationTime"] as TimeLimit;
                if (tLimit == null)
                    tLimit = LicenseDocument.CreateDefaultLimit(new TimeLimit()) as TimeLimit;

                string path = TemplateLicense.Version == SecureLicense.v3_0 ? "Limits" : "Limits[\"#State\"].Limits";
                tLimit.License = TemplateLicense;

                error = ApplyChange(typeof(ActivationLimit), new ChangeInstruction(path, tLimit, CollectionInstruction.Add));
            }

            ShowError(_activationTimeOption, error);
            InitializeTab(_hardwareLockingPage, false);
        }

        private void _activationProfileList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // The MachineType column is turned into a drop-down list that offers five fixed
            // machine types.
            ValueList options = new ValueList();
            options.ValueListItems.Add(MachineType.Desktop);
            options.ValueListItems.Add(MachineType.Laptop);
            options.ValueListItems.Add(MachineType.Server);
            options.ValueListItems.Add(MachineType.Virtual);
            options.ValueListItems.Add(MachineType.Other);

            UltraGridColumn column = e.Layout.Bands[0].Columns["MachineType"];
            column.Header.Caption = "Machine Type";
            column.Style = ColumnStyle.DropDownList;
            column.ValueList = options;
        }
        private void _activationProfileCollection_BeforeAddNew(object sender, CollectionMapperEventArgs e)
        {
            ActivationLimit limit = TemplateLicense.Limits[typeof(ActivationLimit)] as ActivationLimit;

            ActivationProfile profile = new ActivationProfile();
            // A new profile takes its InvalidateOnFileMoved from the limit's current
            // CanDeactivate, which keeps it in line with the sync done in
            // ActivationMapper_DataValidation.
            profile.InvalidateOnFileMoved = limit.CanDeactivate;

            e.Instance = profile;
            // Handled tells the mapper to use this instance rather than create its own.
            e.Handled = true;
        }
        private void _activationProfileCollection_AfterAddNew(object sender, CollectionMapperEventArgs e)
        {
            // A non-null CancelReason rejects the add, so the grid row and the license stay
            // consistent.
            e.CancelReason = ApplyChange(typeof(ActivationLimit), new ChangeInstruction("Profiles", e.Instance as ActivationProfile, CollectionInstruction.Add));
        }
        private void _activationProfileCollection_AfterRemove(object sender, CollectionMapperEventArgs e)
        {
            e.CancelReason = ApplyChange(typeof(ActivationLimit), new ChangeInstruction("Profiles", e.Value as ActivationProfile, CollectionInstruction.Remove)); 
        }
        private void _activationProfileCollection_GetValue(object sender, CollectionMapperEventArgs e)
        {
        }
        private void _activationProfileCollection_SetValue(object sender, CollectionMapperEventArgs e)
        {
            // Only existing rows are routed through ApplyChange. New rows are left to the mapper's
            // default handling until AfterAddNew adds them.
            if (!e.IsNew)
            {
                ActivationProfile profile = e.RootInstance as ActivationProfile;
                // Profiles are addressed by ReferenceId, not by index. For example, ReferenceId 7
                // and property MachineType give the path Profiles["7"].MachineType.
                e.CancelReason = ApplyChange(typeof(ActivationLimit), new ChangeInstruction(String.Format("Profiles[\"{0}\"].{1}", profile.ReferenceId, e.Property), e.Value));
                e.Handled = true;
            }
        }

        #endregion

        #region Global Methods

        private void _tabs_SelectedTabChanging(object sender, SelectedTabChangingEventArgs e)
        {
            // The page being switched to is initialized with true before it shows; a tab without a
            // page is skipped.
            if (e.Tab != null && e.Tab.TabPage != null)
                InitializeTab(e.Tab.TabPage, true);
        }

        private void _sleNotice_LearnMoreClicked(object sender, EventArgs e)
        {
            this.LicenseDocument.SwitchToAdvancedEditor();
        }
        private void _sleNotice_HideNotice(object sender, CancelEventArgs e)
        {
            // Hiding the notice clears the PickEditorType setting.
            Settings.LicensingEldeVan.PickEditorType = false;
        }
        #endregion

        #region IDisposable Overrides

        /// <summary>
        /// When disposing, the template mapper and all per-tab mappers are disposed, the change
        /// handler is unhooked, and the template license and every license in the file are detached
        /// before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            if (disposing)
            {
                _templateMapper.Dispose();

                // Each _mappers entry holds an array of ObjectMapper, so two loops are needed.
                foreach (DictionaryEntry mappers in _mappers)
                    foreach (ObjectMapper mapper in (mappers.Value as ObjectMapper[]))
                        mapper.Dispose();

                if (LicenseFile != null)
                {
                    ((IChange)LicenseFile).Changed -= _licenseFileChangeHandler;

                    DetachLicense(LicenseFile.TemplateLicense);
                    foreach (SecureLicense license in LicenseFile.Licenses)
                        DetachLicense(license);
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
