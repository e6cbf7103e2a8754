/*
 * Edits a license document's template license and its editions on a tabbed page. The constructor
 * sets button icons and fonts and attaches the LicensePackContext menu to the editions grid.
 * LoadFromDocument waits until the control is visible. It then maps the editions into the grid and
 * binds the template license to a mapper. Each feature checkbox is set from whether the template
 * holds the limit and whether each edition records a matching limit. Change handlers on the
 * license file and its licenses are subscribed once per object, tracked in _attached, and tabs are
 * shown or hidden to follow the checkbox states.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZaltaVex.AppDom.v5;
    using ZaltaVex.Licensing.v5;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using Elrora.Shared;
    using Elrora.Shared.Skinning;
    using Infragistics.Win.UltraWinTree;
    using System.Collections.Generic;
    using ZaltaVex.AppDom.Wizards.v5;
    using ZaltaVex.Licensing.Management.v5;

    public partial class SimpleLicenseEditorControl : BaseEditorControl
    {
        const string KEY_SERIALNUMBERPREFIX = "SerialNumberInfo.Prefix";

		/// <summary>
		/// The LicensePackContext command is cast with as, so it must be a CommandMenu; otherwise
		/// menu is null and AttachContextMenu throws during construction.
		/// </summary>
		public SimpleLicenseEditorControl(DocumentEditor editor) : base(editor) {
			InitializeComponent();

            // All seven jump buttons get the same opened-lock icon; each one's Enabled state is
            // later set by UpdateOptionState.
            _jumpToHardwarePage.Image = (Image)Icons.GetIconAt(CommonIconIndex.LockOpened16);
            _jumpToLicenseServerPage.Image = (Image)Icons.GetIconAt(CommonIconIndex.LockOpened16);
            _jumpToRegistrationPage.Image = (Image)Icons.GetIconAt(CommonIconIndex.LockOpened16);
            _jumpToTrialPage.Image = (Image)Icons.GetIconAt(CommonIconIndex.LockOpened16);
            _jumpToUbsPage.Image = (Image)Icons.GetIconAt(CommonIconIndex.LockOpened16);
            _jumpToUsePage.Image = (Image)Icons.GetIconAt(CommonIconIndex.LockOpened16);
            _jumpToTimePage.Image = (Image)Icons.GetIconAt(CommonIconIndex.LockOpened16);

            CommandMenu menu = DomApplication.Commands["LicensePackContext"] as CommandMenu;
            menu.AttachContextMenu(_editionsList);

            // Only the tab strip uses the small font, so each page is reset to the control's own
            // Font to keep its contents at normal size.
            _tabs.Font = GetFont(SizeableFontSize.Small, false, false);

            _basicOptionsPage.Font = this.Font;
            _trialPage.Font = this.Font;
            _registrationPage.Font = this.Font;
            _useTimeLimitPage.Font = this.Font;
            _hardwareLockingPage.Font = this.Font;
            _licenseServerPage.Font = this.Font;

            _unlockBySerialOption.Font = GetFont(SizeableFontSize.Normal, false, true);
            _issueLicenseUnlockedOption.Font = GetFont(SizeableFontSize.Normal, false, true);
            
		}

        /// <summary>
        /// Set when LoadFromDocument is called while the control is hidden, so OnVisibleChanged can
        /// run the load later.
        /// </summary>
        bool _delayLoad;
        bool _isLicenseDirty;
        Hashtable _saved = new Hashtable();
        Hashtable _mappers = new Hashtable();
        /// <summary>
        /// The edition that UpdateOptionState leaves out of its per-edition check; it is refreshed
        /// by ResolveRegisterLicense before each comparison.
        /// </summary>
        ZaltaVex.Licensing.v5.SecureLicense _registerLicense;
        /// <summary>
        /// Holds the license file and each license already subscribed, so repeated
        /// AttachChangeHandlers calls do not add a second handler to the same object.
        /// </summary>
        ArrayList _attached = new ArrayList();
        /// <summary>
        /// The handlers are created once and kept, so DetachLicense can remove the same delegate
        /// instance that was added.
        /// </summary>
        ZaltaVex.Licensing.v5.ChangeEventHandler _licenseChangeHandler;
        ZaltaVex.Licensing.v5.ChangeEventHandler _licenseFileChangeHandler;
        int _registrationFieldCount;

        #region Controls
        IContainer components;
        ObjectMapper _templateMapper;
        CollectionMapper _editionsCollection;
        CheckBox _licenseServerOption;
        CheckBox _activationOption;
        CheckBox _limitUseOption;
        RadioButton _issueLicenseUnlockedOption;
        RadioButton _unlockBySerialOption;
        CheckBox _provideTrialOption;
        CheckBox _allowTrialExtensionOption;
        CheckBox _limitTrialTimeOption;
        CheckBox _trialUseOption;
        OfficeNumericEditor _trialDelayText;
        SizeableLabel _trialDelaySecondsLabel;
        SizeableLabel _disableTrialLabel;
        SizeableLabel _logoResourceLabel;
        SizeableLabel _bitmapResourceLabel;
        OfficeComboBox _trialGuiSelection;
        SizeableLabel _trialGuiLabel;
        SizeableLabel _registrationFollowUpUrlLabel;
        SizeableLabel _registrationLogoResource;
        OfficeNumericEditor _registrationReminderPeriodText;
        SizeableLabel _registrationReminderPeriodDaysLabel;
        CheckBox _registrationShowFormOption;
        CheckBox _registrationServerOption;
        CheckBox _registrationContinueServerOption;
        CheckBox _registrationShowActivationOption;
        CheckBox _registrationRequiredOption;
        TableLayoutPanel _useTable;
        Panel _useLimitGroup;
        CheckBox _useLimitOption;
        CheckBox _activationHideManualOption;
        CheckBox _activationDeactivateOption;
        CheckBox _activationByCodeOption;
        CheckBox _activationAutomaticallyOption;
        OfficeNumericEditor _activationDelayText;
        SizeableLabel _activationDelaySecondsLabel;
        SizeableLabel _activationDelayLabel;
        OfficeComboBox _activationGuiSelect;
        SizeableLabel _activationGuiLabel;
        OfficeComboBox _licenseServerPeriodUnitSelect;
        RadioButton _licenseServerCheckPeriodicOption;
        RadioButton _licenseServerCheckEachTimeOption;
        SizeableLabel _licenseServerServersLabel;
        CheckBox _askForRegistrationOption;
        OfficeTextBox _licenseServersText;
        OfficeTextBox _purchaseUrlText;
        OfficeTextBox _licenseServerUrlText;
        ResourceTextBox _eulaResourceText;
        SizeableLabel _purchaseUrlLabel;
        SizeableLabel _licenseServerUrlLabel;
        SizeableLabel _eulaResourceLabel;
        CheckBox _activationUseOption;
        SkinnedButton _jumpToLicenseServerPage;
        SkinnedButton _jumpToTrialPage;
        SkinnedButton _jumpToUbsPage;
        SkinnedButton _jumpToRegistrationPage;
        SkinnedButton _jumpToUsePage;
        SkinnedButton _jumpToHardwarePage;
        SkinnedButton _jumpToTimePage;
        CheckBox _limitTimeOption;
        ZaltaVex.AppDom.v5.Grid _editionsList;
        ZaltaVex.AppDom.v5.Grid _registrationFieldList;
        ZaltaVex.AppDom.v5.Grid _activationProfileList;
        CollectionMapper _registrationFieldsCollection;
        TimeLimitEditorControl _trialTimeEditor;
        UseLimitEditorControl _trialUseEditor;
        TimeLimitEditorControl _activationTimeEditor;
        CheckBox _activationTimeOption;
        UseLimitEditorControl _activationUseEditor;
        UseLimitEditorControl _useLimitEditor;
        CollectionMapper _activationProfileCollection;
        HeaderPanel _commonPropertiesHeader;
        HeaderPanel _additionalRestrictionsHeader;
        HeaderPanel _remoteMonitoringHeader;
        Panel _basicOptionsGradient;
        Panel _activatinGradient;
        Panel _trialGradient;
        Panel _registrationGradient;
        Panel _usageGradient;
        Panel _licenseServerGradient;
        SizeableLabel label1;
        HeaderPanel _registrationFormHeader;
        NavHeaderPanel _registrationFieldsHeader;
        HeaderPanel _useLimitHeader;
        Panel _timeLimitGroup;
        HeaderPanel _timeLimitHeader;
        TimeLimitEditorControl _timeLimitEditor;
        CheckBox _timeLimitOption;
        HeaderPanel _activationHeader;
        HeaderPanel _activationGracePeriodHeader;
        CheckBox _activationAllowGraceExtensions;
        NavHeaderPanel _allowedHardwareProfilesHeader;
        NoticePanel _sleNotice;
        SkinnedPanel _primarySelectionGroup;
        NavHeaderPanel _editionsHeader;
        SizeableLabel sizeableLabel1;
        ZaltaVex.AppDom.v5.Controls.PrimaryTabControl _tabs;
        UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        UltraTabPageControl _basicOptionsPage;
        UltraTabPageControl _trialPage;
        UltraTabPageControl _registrationPage;
        UltraTabPageControl _useTimeLimitPage;
        UltraTabPageControl _hardwareLockingPage;
        UltraTabPageControl _licenseServerPage;
        OfficeTextBox _assemblyVersionMaxText;
        OfficeTextBox _assemblyVersionMinText;
        SizeableLabel _assemblyVersionLabel2;
        SizeableLabel _assemblyVersionAttribute;
        SkinnedButton _createServer;
        SkinnedButton _licenseServerCreate;
        OfficeNumericEditor _licenseServerPeriodText;
        ResourceTextBox _bitmapResourceText;
        ResourceTextBox _logoResourceText;
        ResourceTextBox _registrationLogoResourceText;
        UriTextBox _registrationFollowUpUrlText;
        ResourceImagePreviewControl _trialLogoPreview;
        ResourceImagePreviewControl _trialSplashPreview;
        HeaderPanel headerPanel1;
        ResourceImagePreviewControl _registrationLogoPreview;
        #endregion

        #region Public Properties
        /// <summary>
        /// Setting true also marks the editor dirty, but setting false leaves Editor.IsDirty as it
        /// was, so clearing this flag never clears the editor's.
        /// </summary>
        public bool IsLicenseDirty {
            get { return _isLicenseDirty; }
            set {
                _isLicenseDirty = value;
                if(value) Editor.IsDirty = true;
            }
        }

        /// <summary>
        /// Yields null both when there is no document and when its LiveData is not a LicenseFile.
        /// </summary>
        public ZaltaVex.Licensing.v5.LicenseFile LicenseFile {
            get {
                if(Document != null) return Document.LiveData as ZaltaVex.Licensing.v5.LicenseFile;
                return null;
            }
        }

        public LicenseDocument LicenseDocument {
            get { return Document as LicenseDocument; }
        }

        /// <summary>
        /// Unlike the LicenseDocument property, this uses a direct cast, so a document of another
        /// type throws InvalidCastException instead of giving null.
        /// </summary>
        public ZaltaVex.Licensing.v5.SecureLicense TemplateLicense {
            get {
                if(Document != null) return ((LicenseDocument)Document).TemplateLicense;
                return null;
            }
        }

        public ZaltaVex.Licensing.v5.SecureLicense RegisterLicense {
            get { return _registerLicense; }
        }
       

        #endregion
		#region Handle Events
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated (e);
            InitializeTips();
		}

		/// <summary>
		/// FindForm is queried again on every parent change so the tip helpers follow the form that
		/// now hosts the control; when the control is detached this can be null.
		/// </summary>
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged (e);
            Form form = FindForm();
            InfoTip.SupplyForm(form);
            ErrorTips.SupplyForm(form);
        }

		/// <summary>
		/// Runs on both show and hide; a hide does not lose the pending load, because
		/// LoadFromDocument sets _delayLoad again while the control is not visible.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged (e);
			if(_delayLoad) LoadFromDocument();
		}      

        public override void AttachChangeHandlers() {
            base.AttachChangeHandlers ();
            // With no license file, neither the file nor any license is subscribed, but the editor
            // events below are still hooked.
            if(LicenseFile != null) {
                if(!_attached.Contains(LicenseFile)) {
                    if(_licenseFileChangeHandler == null) _licenseFileChangeHandler = new ChangeEventHandler(LicenseFile_Changed);                
			        ((IChange)LicenseFile).Changed += _licenseFileChangeHandler;
                    _attached.Add(LicenseFile);
                }

                foreach(SecureLicense license in LicenseFile.Licenses) {
                    AttachLicense(license);
                }

                // The template license is attached separately in case it is not among
                // LicenseFile.Licenses; if it is, AttachLicense's duplicate check makes this a
                // no-op.
                if(TemplateLicense != null) AttachLicense(TemplateLicense);
            }
            Editor.Closing += new CancelElementHandler(Editor_Closing);
            Editor.Changed += new PropertyChangeEventHandler(Editor_Changed);
        }

        /// <summary>
        /// Mirrors the editor's SelectedLicense into the editions grid. Each row's ListObject is
        /// passed through GetRealObject before the comparison, and the first match becomes both
        /// selected and active.
        /// </summary>
        void Editor_Changed(object sender, PropertyChangeEventArgs e) {
            if(e.Property == "SelectedLicense") {
                LicenseDocumentEditor editor = Editor as LicenseDocumentEditor;
                bool found = false;
                foreach(UltraGridRow row in _editionsList.Rows) {
                    object obj = _editionsCollection.GetRealObject(row.ListObject);
                    if(obj == editor.SelectedLicense) {
                        row.Selected = true;
                        _editionsList.ActiveRow = row;
                        found = true;
                        break;
                    }
                }

                // When no row matches, for example when SelectedLicense is null, the grid's
                // selection and active row are cleared so no edition looks selected.
                if(!found) {
                    _editionsList.Selected.Rows.Clear();
                    _editionsList.ActiveRow = null;
                }
            }
        }

		private void Editor_Closing(object sender, CancelElementEventArgs e) {
            EnableMappers(false);
        }

        /// <summary>
        /// A license already in _attached returns at once, so calling this twice for the same
        /// license subscribes only one handler.
        /// </summary>
        void AttachLicense(SecureLicense license) {
            if(_attached.Contains(license)) return;
            _attached.Add(license);


            if(_licenseChangeHandler == null) _licenseChangeHandler = new ChangeEventHandler(License_Changed);
            ((IChange)license).Changed += _licenseChangeHandler;
        }

        /// <summary>
        /// If the handler was never created, nothing was ever subscribed, so there is nothing to
        /// remove; a null license is ignored.
        /// </summary>
        void DetachLicense(SecureLicense license) {
            if(_licenseChangeHandler == null) return;
            if(license != null) {
                ((IChange)license).Changed -= _licenseChangeHandler;
                _attached.Remove(license);
            }
        }
		#endregion
        #region Loading
        public override bool LoadFromDocument() {
            // While hidden, the load is only deferred and true is returned, as if loading had
            // succeeded.
            if(!Visible) {
                _delayLoad = true;
                return true;
            }

            _delayLoad = false;

            // EndUpdate sits in the finally block so the editor's update bracket is closed even if
            // loading throws.
            Editor.BeginUpdate();
            _sleNotice.Visible = Settings.LicensingEldeVan.PickEditorType;
            _tabs.Enabled = true;
            try {
                SecureLicense license = TemplateLicense;

                // The mapper is unbound first, so with no template license nothing stays bound to
                // a previous license's data.
                _templateMapper.ObjectInstance = null;
                if(license != null) {
                    LoadEditions();
                    SetLicenseStyle(license.CanUnlockBySerial, false);

                    _templateMapper.ObjectInstance = new DataChangeWrapper(license);
                    // Each feature checkbox is set from the template's limit of that type. The
                    // use-limit and time-limit types each drive two checkboxes with page set to
                    // null, so their shared tab is handled by the ShowTab call below.
                    UpdateOptionState(_licenseServerOption, _jumpToLicenseServerPage, _licenseServerPage, typeof(LicenseServerLimit));
                    UpdateOptionState(_activationOption, _jumpToHardwarePage, _hardwareLockingPage, typeof(ActivationLimit));
                    UpdateOptionState(_limitUseOption, _jumpToUsePage, null, typeof(ZaltaVex.Licensing.v5.UseLimit));
                    UpdateOptionState(_useLimitOption, _jumpToUsePage, null, typeof(ZaltaVex.Licensing.v5.UseLimit));
                    UpdateOptionState(_limitTimeOption, _jumpToTimePage, null, typeof(TimeLimit));
                    UpdateOptionState(_timeLimitOption, _jumpToTimePage, null, typeof(TimeLimit));
                    // CheckBox.Checked is true for both Checked and Indeterminate, so the use/time
                    // tab is shown when either limit exists in the template, even if only some
                    // editions carry it.
                    ShowTab(_useTimeLimitPage, _timeLimitOption.Checked || _useLimitOption.Checked);

                    // After loading, the first tab is always selected, whichever tab was open
                    // before.
                    _tabs.SelectedTab = _tabs.Tabs[0];
                    
                    _eulaResourceText.License = TemplateLicense;
                }
            }
            finally {
                Editor.EndUpdate();
            }

            return base.LoadFromDocument ();
        }

        void LoadEditions() {
            _editionsList.BeginUpdate();
            _editionsCollection.MapCollection(LicenseFile.Licenses);
            _editionsList.EndUpdate();
        }

        /// <summary>
        /// Unchecks the option, disables its button and hides its page when the template lacks a
        /// limit of any listed type. It shows Indeterminate when some edition other than
        /// _registerLicense lacks a matching limit, and Checked otherwise. Example: the template
        /// holds a TimeLimit and there are three editions, two storing an id under the template key
        /// that resolves in their Limits and one storing nothing, so the result is Indeterminate,
        /// the button is enabled and the page is shown. The first failing type ends the call.
        /// </summary>
        protected void UpdateOptionState(CheckBox option, Button jumpButton, UltraTabPageControl page, params Type[] filterTypes) {
            foreach(Type type in filterTypes) {
                Limit limit = TemplateLicense.Limits[type];
                // A limit whose ParentCollection is some other collection counts as absent, just
                // like a missing one.
                if(limit == null || limit.ParentCollection != TemplateLicense.Limits) {
                    option.Checked = false;
                    jumpButton.Enabled = false;
                    if(page != null) ShowTab(page, false);
                    return;
                }

                ResolveRegisterLicense();

                // Each edition records the id of its own copy of the template limit in EditorState
                // under this key. A missing entry, or an id that no longer resolves in that
                // edition's Limits, makes the state Indeterminate.
                string templateKey = LicenseDocument.MakeTemplateKey(limit);
                foreach(SecureLicense editionLicense in LicenseFile.Licenses) {
                    if(editionLicense != _registerLicense) {
                        string idString = editionLicense.EditorState[templateKey] as string;
                        if(idString == null || editionLicense.Limits[idString]==null) {
                            option.CheckState = CheckState.Indeterminate;
                            jumpButton.Enabled = true;
                            if(page != null) ShowTab(page, true);
                            return;
                        }
                    }
                }
            }

            option.CheckState = CheckState.Checked;
            jumpButton.Enabled = true;
            if(page != null) ShowTab(page, true);
        }

        #region Enable and Disable Features
        /// <summary>
        /// When showing, the finally block runs even on the early return for an already visible
        /// tab, so the currently selected page is still initialized. If the page has no tab,
        /// ResolveTabPage gives null and the Visible access throws, though the finally block still
        /// runs.
        /// </summary>
        protected void ShowTab(UltraTabPageControl page, bool show, params UltraTabPageControl[] after) {
            if(show) {
                try {
                    UltraTab tab = ResolveTabPage(page);
                    if(tab.Visible) return;
                    tab.Visible = true;
                }
                finally {
                    if(_tabs.SelectedTab != null && _tabs.SelectedTab.TabPage == page) InitializeTab(page, false);
                }

                return;
            }

            // Hiding has no null guard either, so a page absent from _tabs throws here.
            UltraTab t = ResolveTabPage(page);
            t.Visible = false;
        }

        /// <summary>
        /// Linear search over the tabs, matching by page instance; null when the page belongs to no
        /// tab.
        /// </summary>
        private UltraTab ResolveTabPage(UltraTabPageControl page) {
            foreach(UltraTab tab in _tabs.Tabs) {
                if(tab.TabPage == page) return tab;
            }

            return null;
        }

        /// <summary>
        /// A null page, or one that no tab holds, leaves the current selection unchanged.
        /// </summary>
        public void SelectTab(UltraTabPageControl page) {
            if(page == null) return;
            foreach(UltraTab tab in _tabs.Tabs) {
                if(tab.TabPage == page) {
                    tab.Selected = true;
                    return;
                }
            }
        }

        #endregion
        #endregion
    }
}
