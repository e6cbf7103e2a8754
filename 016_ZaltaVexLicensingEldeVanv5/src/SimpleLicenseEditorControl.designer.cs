namespace ZaltaVex.Licensing.EldeVan.v5
{
	partial class SimpleLicenseEditorControl
	{
		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("Edit");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleLicenseEditorControl));
			Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton("Preview");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Elrora.Shared.ObjectMapper.MapInfo _purchaseUrlTextMapInfo = new Elrora.Shared.ObjectMapper.MapInfo();
			Infragistics.Win.UltraWinEditors.EditorButton editorButton3 = new Infragistics.Win.UltraWinEditors.EditorButton("Edit");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Elrora.Shared.ObjectMapper.MapInfo _licenseServerUrlTextMapInfo = new Elrora.Shared.ObjectMapper.MapInfo();
			Elrora.Shared.ObjectMapper.MapInfo _assemblyVersionMaxTextMapInfo = new Elrora.Shared.ObjectMapper.MapInfo();
			Elrora.Shared.ObjectMapper.MapInfo _assemblyVersionMinTextMapInfo = new Elrora.Shared.ObjectMapper.MapInfo();
			Elrora.Shared.ObjectMapper.MapInfo _eulaResourceTextMapInfo = new Elrora.Shared.ObjectMapper.MapInfo();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_editionsCollection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(KEY_SERIALNUMBERPREFIX);
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Elrora.Shared.CollectionMapper.MappedProperty _editionsCollectionMapping1 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty _editionsCollectionMapping10 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_registrationFieldsCollection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DisplayName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FieldType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Required");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomTypeName");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Elrora.Shared.CollectionMapper.MappedProperty _registrationFieldsCollectionMapping1 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty _registrationFieldsCollectionMapping2 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty _registrationFieldsCollectionMapping3 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty _registrationFieldsCollectionMapping4 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty _registrationFieldsCollectionMapping5 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_activationProfileCollection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tolerance");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MachineType");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Elrora.Shared.CollectionMapper.MappedProperty _activationProfileCollectionMapping1 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty _activationProfileCollectionMapping2 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty _activationProfileCollectionMapping3 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Infragistics.Win.UltraWinEditors.EditorButton editorButton4 = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Elrora.Shared.ObjectMapper.MapInfo _licenseServersTextMapInfo = new Elrora.Shared.ObjectMapper.MapInfo();
			Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab _uiProductTrial = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab _uiRegistration = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab uiUsageLimits = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab _activationTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab _remoteMonitoringUi = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this._basicOptionsPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._basicOptionsGradient = new System.Windows.Forms.Panel();
			this._primarySelectionGroup = new Elrora.Shared.Skinning.SkinnedPanel();
			this.sizeableLabel1 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._unlockBySerialOption = new System.Windows.Forms.RadioButton();
			this._issueLicenseUnlockedOption = new System.Windows.Forms.RadioButton();
			this._provideTrialOption = new System.Windows.Forms.CheckBox();
			this._askForRegistrationOption = new System.Windows.Forms.CheckBox();
			this._jumpToUbsPage = new Elrora.Shared.SkinnedButton();
			this._jumpToRegistrationPage = new Elrora.Shared.SkinnedButton();
			this._jumpToTrialPage = new Elrora.Shared.SkinnedButton();
			this._jumpToTimePage = new Elrora.Shared.SkinnedButton();
			this._jumpToUsePage = new Elrora.Shared.SkinnedButton();
			this._additionalRestrictionsHeader = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._jumpToHardwarePage = new Elrora.Shared.SkinnedButton();
			this._jumpToLicenseServerPage = new Elrora.Shared.SkinnedButton();
			this._licenseServerOption = new System.Windows.Forms.CheckBox();
			this._createServer = new Elrora.Shared.SkinnedButton();
			this._activationOption = new System.Windows.Forms.CheckBox();
			this._limitTimeOption = new System.Windows.Forms.CheckBox();
			this._limitUseOption = new System.Windows.Forms.CheckBox();
			this._commonPropertiesHeader = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._purchaseUrlText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._licenseServerUrlText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._assemblyVersionMaxText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._assemblyVersionMinText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._eulaResourceText = new ResourceTextBox();
			this._purchaseUrlLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._licenseServerUrlLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._assemblyVersionLabel2 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._assemblyVersionAttribute = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._eulaResourceLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._editionsList = new ZaltaVex.AppDom.v5.Grid();
			this._editionsCollection = new Elrora.Shared.CollectionMapper();
			this._editionsHeader = new ZaltaVex.AppDom.v5.NavHeaderPanel();
			this._trialPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._trialGradient = new System.Windows.Forms.Panel();
			this.headerPanel1 = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._trialSplashPreview = new ResourceImagePreviewControl();
			this._bitmapResourceText = new ResourceTextBox();
			this._trialLogoPreview = new ResourceImagePreviewControl();
			this._logoResourceText = new ResourceTextBox();
			this._trialUseEditor = new UseLimitEditorControl();
			this._trialTimeEditor = new TimeLimitEditorControl();
			this._limitTrialTimeOption = new System.Windows.Forms.CheckBox();
			this._trialUseOption = new System.Windows.Forms.CheckBox();
			this._allowTrialExtensionOption = new System.Windows.Forms.CheckBox();
			this._trialDelayText = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
			this._trialDelaySecondsLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._disableTrialLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._logoResourceLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._bitmapResourceLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._trialGuiSelection = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this._trialGuiLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._registrationPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._registrationGradient = new System.Windows.Forms.Panel();
			this._registrationLogoPreview = new ResourceImagePreviewControl();
			this._registrationLogoResourceText = new ResourceTextBox();
			this._registrationFieldsHeader = new ZaltaVex.AppDom.v5.NavHeaderPanel();
			this._registrationFormHeader = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._registrationReminderPeriodText = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
			this._registrationFollowUpUrlText = new UriTextBox();
			this._registrationReminderPeriodDaysLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._registrationShowFormOption = new System.Windows.Forms.CheckBox();
			this._registrationFollowUpUrlLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._registrationServerOption = new System.Windows.Forms.CheckBox();
			this._registrationLogoResource = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._registrationContinueServerOption = new System.Windows.Forms.CheckBox();
			this._registrationRequiredOption = new System.Windows.Forms.CheckBox();
			this._registrationShowActivationOption = new System.Windows.Forms.CheckBox();
			this._registrationFieldList = new ZaltaVex.AppDom.v5.Grid();
			this._registrationFieldsCollection = new Elrora.Shared.CollectionMapper();
			this._useTimeLimitPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._usageGradient = new System.Windows.Forms.Panel();
			this._useTable = new System.Windows.Forms.TableLayoutPanel();
			this._useLimitGroup = new System.Windows.Forms.Panel();
			this._useLimitHeader = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._useLimitOption = new System.Windows.Forms.CheckBox();
			this._useLimitEditor = new UseLimitEditorControl();
			this._timeLimitGroup = new System.Windows.Forms.Panel();
			this._timeLimitHeader = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._timeLimitOption = new System.Windows.Forms.CheckBox();
			this._timeLimitEditor = new TimeLimitEditorControl();
			this._hardwareLockingPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._activatinGradient = new System.Windows.Forms.Panel();
			this._allowedHardwareProfilesHeader = new ZaltaVex.AppDom.v5.NavHeaderPanel();
			this._activationGracePeriodHeader = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._activationAllowGraceExtensions = new System.Windows.Forms.CheckBox();
			this._activationHeader = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._activationUseEditor = new UseLimitEditorControl();
			this._activationHideManualOption = new System.Windows.Forms.CheckBox();
			this._activationTimeEditor = new TimeLimitEditorControl();
			this._activationUseOption = new System.Windows.Forms.CheckBox();
			this._activationDeactivateOption = new System.Windows.Forms.CheckBox();
			this._activationTimeOption = new System.Windows.Forms.CheckBox();
			this._activationByCodeOption = new System.Windows.Forms.CheckBox();
			this._activationAutomaticallyOption = new System.Windows.Forms.CheckBox();
			this._activationDelayText = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
			this._activationGuiLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._activationDelaySecondsLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._activationGuiSelect = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this._activationDelayLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._activationProfileList = new ZaltaVex.AppDom.v5.Grid();
			this._activationProfileCollection = new Elrora.Shared.CollectionMapper();
			this._licenseServerPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._licenseServerGradient = new System.Windows.Forms.Panel();
			this._remoteMonitoringHeader = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._licenseServerCreate = new Elrora.Shared.SkinnedButton();
			this._licenseServersText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._licenseServerServersLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._licenseServerCheckEachTimeOption = new System.Windows.Forms.RadioButton();
			this._licenseServerCheckPeriodicOption = new System.Windows.Forms.RadioButton();
			this._licenseServerPeriodText = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
			this._licenseServerPeriodUnitSelect = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this.label1 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._sleNotice = new ZaltaVex.AppDom.v5.NoticePanel();
			this._tabs = new ZaltaVex.AppDom.v5.Controls.PrimaryTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this._templateMapper = new Elrora.Shared.ObjectMapper();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			this._basicOptionsPage.SuspendLayout();
			this._basicOptionsGradient.SuspendLayout();
			this._primarySelectionGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._purchaseUrlText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseServerUrlText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._assemblyVersionMaxText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._assemblyVersionMinText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._eulaResourceText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._editionsList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._editionsCollection)).BeginInit();
			this._trialPage.SuspendLayout();
			this._trialGradient.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._bitmapResourceText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._logoResourceText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._trialDelayText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._trialGuiSelection)).BeginInit();
			this._registrationPage.SuspendLayout();
			this._registrationGradient.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._registrationLogoResourceText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationReminderPeriodText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationFollowUpUrlText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationFieldList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationFieldsCollection)).BeginInit();
			this._useTimeLimitPage.SuspendLayout();
			this._usageGradient.SuspendLayout();
			this._useTable.SuspendLayout();
			this._useLimitGroup.SuspendLayout();
			this._useLimitHeader.SuspendLayout();
			this._timeLimitGroup.SuspendLayout();
			this._timeLimitHeader.SuspendLayout();
			this._hardwareLockingPage.SuspendLayout();
			this._activatinGradient.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._activationDelayText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._activationGuiSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._activationProfileList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._activationProfileCollection)).BeginInit();
			this._licenseServerPage.SuspendLayout();
			this._licenseServerGradient.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._licenseServersText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseServerPeriodText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseServerPeriodUnitSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._sleNotice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tabs)).BeginInit();
			this._tabs.SuspendLayout();
			this.SuspendLayout();
			// 
			// _basicOptionsPage
			// 
			this._basicOptionsPage.Controls.Add(this._basicOptionsGradient);
			this._basicOptionsPage.Location = new System.Drawing.Point(1, 33);
			this._basicOptionsPage.Name = "_basicOptionsPage";
			this._basicOptionsPage.Size = new System.Drawing.Size(988, 572);
			// 
			// _basicOptionsGradient
			// 
			this._basicOptionsGradient.AutoScroll = true;
			this._basicOptionsGradient.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this._basicOptionsGradient.AutoScrollMinSize = new System.Drawing.Size(760, 430);
			this._basicOptionsGradient.BackColor = System.Drawing.SystemColors.Window;
			this._basicOptionsGradient.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._basicOptionsGradient.Controls.Add(this._primarySelectionGroup);
			this._basicOptionsGradient.Controls.Add(this._jumpToTimePage);
			this._basicOptionsGradient.Controls.Add(this._jumpToUsePage);
			this._basicOptionsGradient.Controls.Add(this._additionalRestrictionsHeader);
			this._basicOptionsGradient.Controls.Add(this._jumpToHardwarePage);
			this._basicOptionsGradient.Controls.Add(this._jumpToLicenseServerPage);
			this._basicOptionsGradient.Controls.Add(this._licenseServerOption);
			this._basicOptionsGradient.Controls.Add(this._createServer);
			this._basicOptionsGradient.Controls.Add(this._activationOption);
			this._basicOptionsGradient.Controls.Add(this._limitTimeOption);
			this._basicOptionsGradient.Controls.Add(this._limitUseOption);
			this._basicOptionsGradient.Controls.Add(this._commonPropertiesHeader);
			this._basicOptionsGradient.Controls.Add(this._purchaseUrlText);
			this._basicOptionsGradient.Controls.Add(this._licenseServerUrlText);
			this._basicOptionsGradient.Controls.Add(this._assemblyVersionMaxText);
			this._basicOptionsGradient.Controls.Add(this._assemblyVersionMinText);
			this._basicOptionsGradient.Controls.Add(this._eulaResourceText);
			this._basicOptionsGradient.Controls.Add(this._purchaseUrlLabel);
			this._basicOptionsGradient.Controls.Add(this._licenseServerUrlLabel);
			this._basicOptionsGradient.Controls.Add(this._assemblyVersionLabel2);
			this._basicOptionsGradient.Controls.Add(this._assemblyVersionAttribute);
			this._basicOptionsGradient.Controls.Add(this._eulaResourceLabel);
			this._basicOptionsGradient.Controls.Add(this._editionsList);
			this._basicOptionsGradient.Controls.Add(this._editionsHeader);
			this._basicOptionsGradient.Dock = System.Windows.Forms.DockStyle.Fill;
			this._basicOptionsGradient.Location = new System.Drawing.Point(0, 0);
			this._basicOptionsGradient.Name = "_basicOptionsGradient";
			this._basicOptionsGradient.Size = new System.Drawing.Size(988, 572);
			this._basicOptionsGradient.TabIndex = 4;
			// 
			// _primarySelectionGroup
			// 
			this._primarySelectionGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._primarySelectionGroup.Controls.Add(this.sizeableLabel1);
			this._primarySelectionGroup.Controls.Add(this._unlockBySerialOption);
			this._primarySelectionGroup.Controls.Add(this._issueLicenseUnlockedOption);
			this._primarySelectionGroup.Controls.Add(this._provideTrialOption);
			this._primarySelectionGroup.Controls.Add(this._askForRegistrationOption);
			this._primarySelectionGroup.Controls.Add(this._jumpToUbsPage);
			this._primarySelectionGroup.Controls.Add(this._jumpToRegistrationPage);
			this._primarySelectionGroup.Controls.Add(this._jumpToTrialPage);
			this._primarySelectionGroup.Location = new System.Drawing.Point(5, 11);
			this._primarySelectionGroup.Name = "_primarySelectionGroup";
			this._primarySelectionGroup.Size = new System.Drawing.Size(391, 161);
			this._primarySelectionGroup.TabIndex = 29;
			// 
			// sizeableLabel1
			// 
			this.sizeableLabel1.AutoSize = true;
			this.sizeableLabel1.BackColor = System.Drawing.Color.Transparent;
			this.sizeableLabel1.FontSize = Elrora.Shared.SizeableFontSize.Medium;
			this.sizeableLabel1.Location = new System.Drawing.Point(12, 14);
			this.sizeableLabel1.Name = "sizeableLabel1";
			this.sizeableLabel1.Size = new System.Drawing.Size(237, 16);
			this.sizeableLabel1.TabIndex = 5;
			this.sizeableLabel1.Text = "How should users unlock the software?";
			// 
			// _unlockBySerialOption
			// 
			this._unlockBySerialOption.AutoCheck = false;
			this._unlockBySerialOption.AutoSize = true;
			this._unlockBySerialOption.BackColor = System.Drawing.Color.Transparent;
			this._unlockBySerialOption.Location = new System.Drawing.Point(16, 48);
			this._unlockBySerialOption.Name = "_unlockBySerialOption";
			this._unlockBySerialOption.Size = new System.Drawing.Size(216, 18);
			this._unlockBySerialOption.TabIndex = 0;
			this._unlockBySerialOption.TabStop = true;
			this._unlockBySerialOption.Text = "With a serial number that I provide";
			this._unlockBySerialOption.UseVisualStyleBackColor = true;
			this._unlockBySerialOption.Click += new System.EventHandler(this._unlockBySerialOption_Click);
			// 
			// _issueLicenseUnlockedOption
			// 
			this._issueLicenseUnlockedOption.AutoCheck = false;
			this._issueLicenseUnlockedOption.AutoSize = true;
			this._issueLicenseUnlockedOption.BackColor = System.Drawing.Color.Transparent;
			this._issueLicenseUnlockedOption.Location = new System.Drawing.Point(16, 98);
			this._issueLicenseUnlockedOption.Name = "_issueLicenseUnlockedOption";
			this._issueLicenseUnlockedOption.Size = new System.Drawing.Size(237, 18);
			this._issueLicenseUnlockedOption.TabIndex = 2;
			this._issueLicenseUnlockedOption.TabStop = true;
			this._issueLicenseUnlockedOption.Text = "With a unique license file for each user";
			this._issueLicenseUnlockedOption.UseVisualStyleBackColor = true;
			this._issueLicenseUnlockedOption.Click += new System.EventHandler(this._issueLicenseUnlockedOption_Click);
			// 
			// _provideTrialOption
			// 
			this._provideTrialOption.AutoCheck = false;
			this._provideTrialOption.AutoSize = true;
			this._provideTrialOption.BackColor = System.Drawing.Color.Transparent;
			this._provideTrialOption.Location = new System.Drawing.Point(35, 71);
			this._provideTrialOption.Name = "_provideTrialOption";
			this._provideTrialOption.Size = new System.Drawing.Size(221, 18);
			this._provideTrialOption.TabIndex = 1;
			this._provideTrialOption.Text = "Allow users to try the software first";
			this._provideTrialOption.UseVisualStyleBackColor = true;
			this._provideTrialOption.Click += new System.EventHandler(this._provideTrialOption_Click);
			// 
			// _askForRegistrationOption
			// 
			this._askForRegistrationOption.AutoCheck = false;
			this._askForRegistrationOption.AutoSize = true;
			this._askForRegistrationOption.BackColor = System.Drawing.Color.Transparent;
			this._askForRegistrationOption.Location = new System.Drawing.Point(35, 121);
			this._askForRegistrationOption.Name = "_askForRegistrationOption";
			this._askForRegistrationOption.Size = new System.Drawing.Size(194, 18);
			this._askForRegistrationOption.TabIndex = 3;
			this._askForRegistrationOption.Text = "Ask for registration information";
			this._askForRegistrationOption.UseVisualStyleBackColor = true;
			this._askForRegistrationOption.Click += new System.EventHandler(this._askForRegistrationOption_Click);
			// 
			// _jumpToUbsPage
			// 
			this._jumpToUbsPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._jumpToUbsPage.Location = new System.Drawing.Point(353, 47);
			this._jumpToUbsPage.Name = "_jumpToUbsPage";
			this._jumpToUbsPage.ShouldDrawFocus = false;
			this._jumpToUbsPage.Size = new System.Drawing.Size(20, 20);
			this._jumpToUbsPage.TabIndex = 4;
			this._jumpToUbsPage.UseVisualStyleBackColor = true;
			this._jumpToUbsPage.Click += new System.EventHandler(this._jumpToRegistrationPage_Click);
			// 
			// _jumpToRegistrationPage
			// 
			this._jumpToRegistrationPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._jumpToRegistrationPage.Location = new System.Drawing.Point(353, 119);
			this._jumpToRegistrationPage.Name = "_jumpToRegistrationPage";
			this._jumpToRegistrationPage.ShouldDrawFocus = false;
			this._jumpToRegistrationPage.Size = new System.Drawing.Size(20, 20);
			this._jumpToRegistrationPage.TabIndex = 4;
			this._jumpToRegistrationPage.UseVisualStyleBackColor = true;
			this._jumpToRegistrationPage.Click += new System.EventHandler(this._jumpToRegistrationPage_Click);
			// 
			// _jumpToTrialPage
			// 
			this._jumpToTrialPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._jumpToTrialPage.Location = new System.Drawing.Point(353, 69);
			this._jumpToTrialPage.Name = "_jumpToTrialPage";
			this._jumpToTrialPage.ShouldDrawFocus = false;
			this._jumpToTrialPage.Size = new System.Drawing.Size(20, 20);
			this._jumpToTrialPage.TabIndex = 4;
			this._jumpToTrialPage.UseVisualStyleBackColor = true;
			this._jumpToTrialPage.Click += new System.EventHandler(this._jumpToTrialPage_Click);
			// 
			// _jumpToTimePage
			// 
			this._jumpToTimePage.Enabled = false;
			this._jumpToTimePage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._jumpToTimePage.Location = new System.Drawing.Point(358, 270);
			this._jumpToTimePage.Name = "_jumpToTimePage";
			this._jumpToTimePage.ShouldDrawFocus = false;
			this._jumpToTimePage.Size = new System.Drawing.Size(20, 20);
			this._jumpToTimePage.TabIndex = 4;
			this._jumpToTimePage.UseVisualStyleBackColor = true;
			this._jumpToTimePage.Click += new System.EventHandler(this._jumpToUsePage_Click);
			// 
			// _jumpToUsePage
			// 
			this._jumpToUsePage.Enabled = false;
			this._jumpToUsePage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._jumpToUsePage.Location = new System.Drawing.Point(358, 296);
			this._jumpToUsePage.Name = "_jumpToUsePage";
			this._jumpToUsePage.ShouldDrawFocus = false;
			this._jumpToUsePage.Size = new System.Drawing.Size(20, 20);
			this._jumpToUsePage.TabIndex = 4;
			this._jumpToUsePage.UseVisualStyleBackColor = true;
			this._jumpToUsePage.Click += new System.EventHandler(this._jumpToUsePage_Click);
			// 
			// _additionalRestrictionsHeader
			// 
			this._additionalRestrictionsHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._additionalRestrictionsHeader.Header = "Additional Limits";
			this._additionalRestrictionsHeader.IsLight = true;
			this._additionalRestrictionsHeader.Location = new System.Drawing.Point(10, 178);
			this._additionalRestrictionsHeader.Name = "_additionalRestrictionsHeader";
			this._additionalRestrictionsHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._additionalRestrictionsHeader.Radius = 3;
			this._additionalRestrictionsHeader.Size = new System.Drawing.Size(379, 29);
			this._additionalRestrictionsHeader.TabIndex = 27;
			// 
			// _jumpToHardwarePage
			// 
			this._jumpToHardwarePage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._jumpToHardwarePage.Location = new System.Drawing.Point(358, 218);
			this._jumpToHardwarePage.Name = "_jumpToHardwarePage";
			this._jumpToHardwarePage.ShouldDrawFocus = false;
			this._jumpToHardwarePage.Size = new System.Drawing.Size(20, 20);
			this._jumpToHardwarePage.TabIndex = 4;
			this._jumpToHardwarePage.UseVisualStyleBackColor = true;
			this._jumpToHardwarePage.Click += new System.EventHandler(this._jumpToHardwarePage_Click);
			// 
			// _jumpToLicenseServerPage
			// 
			this._jumpToLicenseServerPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._jumpToLicenseServerPage.Location = new System.Drawing.Point(358, 244);
			this._jumpToLicenseServerPage.Name = "_jumpToLicenseServerPage";
			this._jumpToLicenseServerPage.ShouldDrawFocus = false;
			this._jumpToLicenseServerPage.Size = new System.Drawing.Size(20, 20);
			this._jumpToLicenseServerPage.TabIndex = 4;
			this._jumpToLicenseServerPage.UseVisualStyleBackColor = true;
			this._jumpToLicenseServerPage.Click += new System.EventHandler(this._jumpToLicenseServerPage_Click);
			// 
			// _licenseServerOption
			// 
			this._licenseServerOption.AutoCheck = false;
			this._licenseServerOption.AutoSize = true;
			this._licenseServerOption.BackColor = System.Drawing.Color.Transparent;
			this._licenseServerOption.Location = new System.Drawing.Point(15, 246);
			this._licenseServerOption.Name = "_licenseServerOption";
			this._licenseServerOption.Size = new System.Drawing.Size(196, 18);
			this._licenseServerOption.TabIndex = 3;
			this._licenseServerOption.Text = "Track software usage remotely";
			this._licenseServerOption.UseVisualStyleBackColor = true;
			this._licenseServerOption.Click += new System.EventHandler(this._licenseServerOption_Click);
			// 
			// _createServer
			// 
			this._createServer.Location = new System.Drawing.Point(185, 509);
			this._createServer.Name = "_createServer";
			this._createServer.Size = new System.Drawing.Size(122, 25);
			this._createServer.TabIndex = 26;
			this._createServer.Text = "Create Server...";
			this._createServer.UseVisualStyleBackColor = true;
			this._createServer.Click += new System.EventHandler(this._licenseServerCreate_Click);
			// 
			// _activationOption
			// 
			this._activationOption.AutoCheck = false;
			this._activationOption.AutoSize = true;
			this._activationOption.BackColor = System.Drawing.Color.Transparent;
			this._activationOption.Location = new System.Drawing.Point(15, 220);
			this._activationOption.Name = "_activationOption";
			this._activationOption.Size = new System.Drawing.Size(255, 18);
			this._activationOption.TabIndex = 2;
			this._activationOption.Text = "Lock the software to the user\'s hardware";
			this._activationOption.UseVisualStyleBackColor = true;
			this._activationOption.Click += new System.EventHandler(this._activationOption_Click);
			// 
			// _limitTimeOption
			// 
			this._limitTimeOption.AutoCheck = false;
			this._limitTimeOption.AutoSize = true;
			this._limitTimeOption.BackColor = System.Drawing.Color.Transparent;
			this._limitTimeOption.Location = new System.Drawing.Point(15, 272);
			this._limitTimeOption.Name = "_limitTimeOption";
			this._limitTimeOption.Size = new System.Drawing.Size(252, 18);
			this._limitTimeOption.TabIndex = 1;
			this._limitTimeOption.Text = "Limit how long the software can be used";
			this._limitTimeOption.UseVisualStyleBackColor = true;
			this._limitTimeOption.Click += new System.EventHandler(this._limitTimeOption_Click);
			// 
			// _limitUseOption
			// 
			this._limitUseOption.AutoCheck = false;
			this._limitUseOption.AutoSize = true;
			this._limitUseOption.BackColor = System.Drawing.Color.Transparent;
			this._limitUseOption.Location = new System.Drawing.Point(15, 298);
			this._limitUseOption.Name = "_limitUseOption";
			this._limitUseOption.Size = new System.Drawing.Size(291, 18);
			this._limitUseOption.TabIndex = 1;
			this._limitUseOption.Text = "Limit how many times the software can be used";
			this._limitUseOption.UseVisualStyleBackColor = true;
			this._limitUseOption.Click += new System.EventHandler(this._limitUseOption_Click);
			// 
			// _commonPropertiesHeader
			// 
			this._commonPropertiesHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._commonPropertiesHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._commonPropertiesHeader.Header = "Common Properties";
			this._commonPropertiesHeader.IsLight = true;
			this._commonPropertiesHeader.Location = new System.Drawing.Point(10, 335);
			this._commonPropertiesHeader.Name = "_commonPropertiesHeader";
			this._commonPropertiesHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._commonPropertiesHeader.Radius = 3;
			this._commonPropertiesHeader.Size = new System.Drawing.Size(968, 29);
			this._commonPropertiesHeader.TabIndex = 8;
			// 
			// _purchaseUrlText
			// 
			this._purchaseUrlText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
			editorButton1.Appearance = appearance1;
			editorButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			editorButton1.Key = "Edit";
			editorButton1.Text = "";
			editorButton1.Width = 24;
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
			editorButton2.Appearance = appearance2;
			editorButton2.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			editorButton2.Key = "Preview";
			editorButton2.Width = 24;
			this._purchaseUrlText.ButtonsLeft.Add(editorButton1);
			this._purchaseUrlText.ButtonsLeft.Add(editorButton2);
			this._purchaseUrlText.Location = new System.Drawing.Point(185, 444);
			this._purchaseUrlText.Name = "_purchaseUrlText";
			_purchaseUrlTextMapInfo.Key = "PurchaseUrl";
			_purchaseUrlTextMapInfo.SourceProperty = "EditorState";
			this._templateMapper.SetObjectMapping(this._purchaseUrlText, _purchaseUrlTextMapInfo);
			this._purchaseUrlText.Size = new System.Drawing.Size(793, 23);
			this._purchaseUrlText.TabIndex = 5;
			this._purchaseUrlText.WordWrap = false;
			this._purchaseUrlText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._purchaseUrlText_EditorButtonClick);
			// 
			// _licenseServerUrlText
			// 
			this._licenseServerUrlText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
			editorButton3.Appearance = appearance3;
			editorButton3.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			editorButton3.Key = "Edit";
			editorButton3.Text = "";
			editorButton3.Width = 24;
			this._licenseServerUrlText.ButtonsLeft.Add(editorButton3);
			this._licenseServerUrlText.Location = new System.Drawing.Point(185, 478);
			this._licenseServerUrlText.Name = "_licenseServerUrlText";
			_licenseServerUrlTextMapInfo.Key = "Servers";
			_licenseServerUrlTextMapInfo.SourceProperty = "EditorState";
			this._templateMapper.SetObjectMapping(this._licenseServerUrlText, _licenseServerUrlTextMapInfo);
			this._licenseServerUrlText.Size = new System.Drawing.Size(793, 23);
			this._licenseServerUrlText.TabIndex = 3;
			this._licenseServerUrlText.WordWrap = false;
			this._licenseServerUrlText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._licenseServerUrlText_EditorButtonClick);
			// 
			// _assemblyVersionMaxText
			// 
			this._assemblyVersionMaxText.Location = new System.Drawing.Point(338, 377);
			this._assemblyVersionMaxText.Name = "_assemblyVersionMaxText";
			_assemblyVersionMaxTextMapInfo.Key = "MaximumVersion";
			_assemblyVersionMaxTextMapInfo.SourceProperty = "EditorState";
			this._templateMapper.SetObjectMapping(this._assemblyVersionMaxText, _assemblyVersionMaxTextMapInfo);
			this._assemblyVersionMaxText.Size = new System.Drawing.Size(122, 23);
			this._assemblyVersionMaxText.TabIndex = 1;
			this._assemblyVersionMaxText.WordWrap = false;
			// 
			// _assemblyVersionMinText
			// 
			this._assemblyVersionMinText.Location = new System.Drawing.Point(185, 377);
			this._assemblyVersionMinText.Name = "_assemblyVersionMinText";
			_assemblyVersionMinTextMapInfo.Key = "MinimumVersion";
			_assemblyVersionMinTextMapInfo.SourceProperty = "EditorState";
			this._templateMapper.SetObjectMapping(this._assemblyVersionMinText, _assemblyVersionMinTextMapInfo);
			this._assemblyVersionMinText.Size = new System.Drawing.Size(122, 23);
			this._assemblyVersionMinText.TabIndex = 1;
			this._assemblyVersionMinText.WordWrap = false;
			// 
			// _eulaResourceText
			// 
			this._eulaResourceText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._eulaResourceText.Location = new System.Drawing.Point(185, 410);
			this._eulaResourceText.Name = "_eulaResourceText";
			_eulaResourceTextMapInfo.SourceProperty = "EulaAddress";
			this._templateMapper.SetObjectMapping(this._eulaResourceText, _eulaResourceTextMapInfo);
			this._eulaResourceText.ResourceName = null;
			this._eulaResourceText.Size = new System.Drawing.Size(793, 23);
			this._eulaResourceText.TabIndex = 1;
			// 
			// _purchaseUrlLabel
			// 
			this._purchaseUrlLabel.AutoSize = true;
			this._purchaseUrlLabel.BackColor = System.Drawing.Color.Transparent;
			this._purchaseUrlLabel.Location = new System.Drawing.Point(12, 448);
			this._purchaseUrlLabel.Name = "_purchaseUrlLabel";
			this._purchaseUrlLabel.Size = new System.Drawing.Size(77, 13);
			this._purchaseUrlLabel.TabIndex = 4;
			this._purchaseUrlLabel.Text = "Purchase URL";
			// 
			// _licenseServerUrlLabel
			// 
			this._licenseServerUrlLabel.AutoSize = true;
			this._licenseServerUrlLabel.BackColor = System.Drawing.Color.Transparent;
			this._licenseServerUrlLabel.Location = new System.Drawing.Point(12, 482);
			this._licenseServerUrlLabel.Name = "_licenseServerUrlLabel";
			this._licenseServerUrlLabel.Size = new System.Drawing.Size(83, 13);
			this._licenseServerUrlLabel.TabIndex = 2;
			this._licenseServerUrlLabel.Text = "License Servers";
			// 
			// _assemblyVersionLabel2
			// 
			this._assemblyVersionLabel2.AutoSize = true;
			this._assemblyVersionLabel2.BackColor = System.Drawing.Color.Transparent;
			this._assemblyVersionLabel2.Location = new System.Drawing.Point(313, 381);
			this._assemblyVersionLabel2.Name = "_assemblyVersionLabel2";
			this._assemblyVersionLabel2.Size = new System.Drawing.Size(16, 13);
			this._assemblyVersionLabel2.TabIndex = 0;
			this._assemblyVersionLabel2.Text = "to";
			// 
			// _assemblyVersionAttribute
			// 
			this._assemblyVersionAttribute.AutoSize = true;
			this._assemblyVersionAttribute.BackColor = System.Drawing.Color.Transparent;
			this._assemblyVersionAttribute.Location = new System.Drawing.Point(12, 381);
			this._assemblyVersionAttribute.Name = "_assemblyVersionAttribute";
			this._assemblyVersionAttribute.Size = new System.Drawing.Size(89, 13);
			this._assemblyVersionAttribute.TabIndex = 0;
			this._assemblyVersionAttribute.Text = "Assembly Version";
			// 
			// _eulaResourceLabel
			// 
			this._eulaResourceLabel.AutoSize = true;
			this._eulaResourceLabel.BackColor = System.Drawing.Color.Transparent;
			this._eulaResourceLabel.Location = new System.Drawing.Point(12, 414);
			this._eulaResourceLabel.Name = "_eulaResourceLabel";
			this._eulaResourceLabel.Size = new System.Drawing.Size(147, 13);
			this._eulaResourceLabel.TabIndex = 0;
			this._eulaResourceLabel.Text = "License Agreement Resource";
			// 
			// _editionsList
			// 
			this._editionsList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._editionsList.AutoDeletePrompt = null;
			this._editionsList.AutoEnableButtonOnlyCells = false;
			this._editionsList.DataSource = this._editionsCollection;
			appearance4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this._editionsList.DisplayLayout.Appearance = appearance4;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn9.Header.VisiblePosition = 1;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn9});
			this._editionsList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this._editionsList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this._editionsList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Etched;
			this._editionsList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
			this._editionsList.DisplayLayout.Override.HeaderAppearance = appearance5;
			this._editionsList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this._editionsList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
			this._editionsList.Location = new System.Drawing.Point(400, 44);
			this._editionsList.Name = "_editionsList";
			this._editionsList.RibbonHeader = false;
			this._editionsList.SelectedObject = null;
			this._editionsList.Size = new System.Drawing.Size(578, 270);
			this._editionsList.TabIndex = 0;
			this._editionsList.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
			this._editionsList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._editionsList_InitializeLayout);
			this._editionsList.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._editionsList_InitializeRow);
			this._editionsList.AfterRowActivate += new System.EventHandler(this._editionsList_AfterRowActivate);
			this._editionsList.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this._editionsList_ClickCellButton);
			// 
			// _editionsCollection
			// 
			this._editionsCollection.CollectionType = typeof(ZaltaVex.Licensing.v5.SecureLicense);
			this._editionsCollection.Name = "_editionsCollection";
			_editionsCollectionMapping1.Name = "Name";
			_editionsCollectionMapping1.SourceProperty = "Type";
			_editionsCollectionMapping10.SourceProperty = KEY_SERIALNUMBERPREFIX;
			this._editionsCollection.Properties.Add(_editionsCollectionMapping1);
			this._editionsCollection.Properties.Add(_editionsCollectionMapping10);
			this._editionsCollection.WrapperType = typeof(DataChangeWrapper);
			this._editionsCollection.BeforeEdit += new Elrora.Shared.CollectionMapperEventHandler(this._editionsCollection_BeforeEdit);
			this._editionsCollection.BeforeAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._editionsCollection_BeforeAddNew);
			this._editionsCollection.AfterAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._editionsCollection_AfterAddNew);
			this._editionsCollection.CancelEdit += new Elrora.Shared.CollectionMapperEventHandler(this._editionsCollection_CancelEdit);
			this._editionsCollection.Validate += new Elrora.Shared.CollectionMapperEventHandler(this._editionsCollection_Validate);
			// 
			// _editionsHeader
			// 
			this._editionsHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._editionsHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._editionsHeader.Header = "Product Editions";
			this._editionsHeader.Location = new System.Drawing.Point(400, 16);
			this._editionsHeader.Name = "_editionsHeader";
			this._editionsHeader.Size = new System.Drawing.Size(578, 29);
			this._editionsHeader.TabIndex = 30;
			// 
			// _trialPage
			// 
			this._trialPage.Controls.Add(this._trialGradient);
			this._trialPage.Location = new System.Drawing.Point(-10000, -10000);
			this._trialPage.Name = "_trialPage";
			this._trialPage.Size = new System.Drawing.Size(988, 572);
			// 
			// _trialGradient
			// 
			this._trialGradient.AutoScroll = true;
			this._trialGradient.AutoScrollMinSize = new System.Drawing.Size(760, 430);
			this._trialGradient.BackColor = System.Drawing.SystemColors.Window;
			this._trialGradient.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._trialGradient.Controls.Add(this.headerPanel1);
			this._trialGradient.Controls.Add(this._trialSplashPreview);
			this._trialGradient.Controls.Add(this._trialLogoPreview);
			this._trialGradient.Controls.Add(this._trialUseEditor);
			this._trialGradient.Controls.Add(this._trialTimeEditor);
			this._trialGradient.Controls.Add(this._limitTrialTimeOption);
			this._trialGradient.Controls.Add(this._trialUseOption);
			this._trialGradient.Controls.Add(this._allowTrialExtensionOption);
			this._trialGradient.Controls.Add(this._bitmapResourceText);
			this._trialGradient.Controls.Add(this._logoResourceText);
			this._trialGradient.Controls.Add(this._trialDelayText);
			this._trialGradient.Controls.Add(this._trialDelaySecondsLabel);
			this._trialGradient.Controls.Add(this._disableTrialLabel);
			this._trialGradient.Controls.Add(this._logoResourceLabel);
			this._trialGradient.Controls.Add(this._bitmapResourceLabel);
			this._trialGradient.Controls.Add(this._trialGuiSelection);
			this._trialGradient.Controls.Add(this._trialGuiLabel);
			this._trialGradient.Dock = System.Windows.Forms.DockStyle.Fill;
			this._trialGradient.Location = new System.Drawing.Point(0, 0);
			this._trialGradient.Name = "_trialGradient";
			this._trialGradient.Size = new System.Drawing.Size(988, 572);
			this._trialGradient.TabIndex = 11;
			// 
			// headerPanel1
			// 
			this.headerPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.headerPanel1.Header = "Trial Period Details";
			this.headerPanel1.IsLight = true;
			this.headerPanel1.Location = new System.Drawing.Point(10, 16);
			this.headerPanel1.Name = "headerPanel1";
			this.headerPanel1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.headerPanel1.Radius = 3;
			this.headerPanel1.Size = new System.Drawing.Size(196, 29);
			this.headerPanel1.TabIndex = 29;
			// 
			// _trialSplashPreview
			// 
			this._trialSplashPreview.Location = new System.Drawing.Point(226, 267);
			this._trialSplashPreview.Name = "_trialSplashPreview";
			this._trialSplashPreview.ResourceEditor = this._bitmapResourceText;
			this._trialSplashPreview.Size = new System.Drawing.Size(247, 201);
			this._trialSplashPreview.TabIndex = 28;
			this._trialSplashPreview.TabStop = false;
			// 
			// _bitmapResourceText
			// 
			this._bitmapResourceText.IsImage = true;
			this._bitmapResourceText.Location = new System.Drawing.Point(226, 235);
			this._bitmapResourceText.Name = "_bitmapResourceText";
			this._bitmapResourceText.ResourceName = null;
			this._bitmapResourceText.Size = new System.Drawing.Size(748, 23);
			this._bitmapResourceText.TabIndex = 4;
			// 
			// _trialLogoPreview
			// 
			this._trialLogoPreview.Location = new System.Drawing.Point(226, 76);
			this._trialLogoPreview.Name = "_trialLogoPreview";
			this._trialLogoPreview.ResourceEditor = this._logoResourceText;
			this._trialLogoPreview.Size = new System.Drawing.Size(138, 123);
			this._trialLogoPreview.TabIndex = 28;
			this._trialLogoPreview.TabStop = false;
			// 
			// _logoResourceText
			// 
			this._logoResourceText.IsImage = true;
			this._logoResourceText.Location = new System.Drawing.Point(226, 44);
			this._logoResourceText.Name = "_logoResourceText";
			this._logoResourceText.ResourceName = null;
			this._logoResourceText.Size = new System.Drawing.Size(748, 23);
			this._logoResourceText.TabIndex = 4;
			// 
			// _trialUseEditor
			// 
			this._trialUseEditor.BackColor = System.Drawing.Color.Transparent;
			this._trialUseEditor.Limit = null;
			this._trialUseEditor.Location = new System.Drawing.Point(42, 270);
			this._trialUseEditor.Name = "_trialUseEditor";
			this._trialUseEditor.Size = new System.Drawing.Size(144, 24);
			this._trialUseEditor.TabIndex = 26;
			this._trialUseEditor.UseMiniMode = true;
			// 
			// _trialTimeEditor
			// 
			this._trialTimeEditor.BackColor = System.Drawing.Color.Transparent;
			this._trialTimeEditor.Enabled = false;
			this._trialTimeEditor.Limit = null;
			this._trialTimeEditor.Location = new System.Drawing.Point(42, 208);
			this._trialTimeEditor.Name = "_trialTimeEditor";
			this._trialTimeEditor.Size = new System.Drawing.Size(150, 24);
			this._trialTimeEditor.TabIndex = 25;
			this._trialTimeEditor.UseMiniMode = true;
			// 
			// _limitTrialTimeOption
			// 
			this._limitTrialTimeOption.AutoCheck = false;
			this._limitTrialTimeOption.AutoSize = true;
			this._limitTrialTimeOption.BackColor = System.Drawing.Color.Transparent;
			this._limitTrialTimeOption.Location = new System.Drawing.Point(23, 184);
			this._limitTrialTimeOption.Name = "_limitTrialTimeOption";
			this._limitTrialTimeOption.Size = new System.Drawing.Size(177, 18);
			this._limitTrialTimeOption.TabIndex = 14;
			this._limitTrialTimeOption.Text = "Limit the evaluation time to";
			this._limitTrialTimeOption.UseVisualStyleBackColor = true;
			this._limitTrialTimeOption.Click += new System.EventHandler(this._limitTrialTimeOption_Click);
			// 
			// _trialUseOption
			// 
			this._trialUseOption.AutoCheck = false;
			this._trialUseOption.AutoSize = true;
			this._trialUseOption.BackColor = System.Drawing.Color.Transparent;
			this._trialUseOption.Location = new System.Drawing.Point(23, 246);
			this._trialUseOption.Name = "_trialUseOption";
			this._trialUseOption.Size = new System.Drawing.Size(154, 18);
			this._trialUseOption.TabIndex = 20;
			this._trialUseOption.Text = "Limit evaluation uses to";
			this._trialUseOption.UseVisualStyleBackColor = true;
			this._trialUseOption.Click += new System.EventHandler(this._trialUseOption_Click);
			// 
			// _allowTrialExtensionOption
			// 
			this._allowTrialExtensionOption.AutoCheck = false;
			this._allowTrialExtensionOption.AutoSize = true;
			this._allowTrialExtensionOption.BackColor = System.Drawing.Color.Transparent;
			this._allowTrialExtensionOption.Location = new System.Drawing.Point(23, 308);
			this._allowTrialExtensionOption.Name = "_allowTrialExtensionOption";
			this._allowTrialExtensionOption.Size = new System.Drawing.Size(140, 18);
			this._allowTrialExtensionOption.TabIndex = 24;
			this._allowTrialExtensionOption.Text = "Allow trial extensions";
			this._allowTrialExtensionOption.UseVisualStyleBackColor = true;
			this._allowTrialExtensionOption.Click += new System.EventHandler(this._allowTrialExtensionOption_Click);
			// 
			// _trialDelayText
			// 
			this._trialDelayText.Location = new System.Drawing.Point(23, 142);
			this._trialDelayText.Name = "_trialDelayText";
			this._trialDelayText.Size = new System.Drawing.Size(68, 23);
			this._trialDelayText.TabIndex = 14;
			// 
			// _trialDelaySecondsLabel
			// 
			this._trialDelaySecondsLabel.AutoSize = true;
			this._trialDelaySecondsLabel.BackColor = System.Drawing.Color.Transparent;
			this._trialDelaySecondsLabel.Location = new System.Drawing.Point(97, 146);
			this._trialDelaySecondsLabel.Name = "_trialDelaySecondsLabel";
			this._trialDelaySecondsLabel.Size = new System.Drawing.Size(47, 13);
			this._trialDelaySecondsLabel.TabIndex = 15;
			this._trialDelaySecondsLabel.Text = "seconds";
			// 
			// _disableTrialLabel
			// 
			this._disableTrialLabel.AutoSize = true;
			this._disableTrialLabel.BackColor = System.Drawing.Color.Transparent;
			this._disableTrialLabel.Location = new System.Drawing.Point(20, 120);
			this._disableTrialLabel.Name = "_disableTrialLabel";
			this._disableTrialLabel.Size = new System.Drawing.Size(137, 13);
			this._disableTrialLabel.TabIndex = 13;
			this._disableTrialLabel.Text = "Disable the \"Try\" Button for";
			// 
			// _logoResourceLabel
			// 
			this._logoResourceLabel.AutoSize = true;
			this._logoResourceLabel.BackColor = System.Drawing.Color.Transparent;
			this._logoResourceLabel.Location = new System.Drawing.Point(223, 21);
			this._logoResourceLabel.Name = "_logoResourceLabel";
			this._logoResourceLabel.Size = new System.Drawing.Size(34, 13);
			this._logoResourceLabel.TabIndex = 19;
			this._logoResourceLabel.Text = "Logo ";
			// 
			// _bitmapResourceLabel
			// 
			this._bitmapResourceLabel.AutoSize = true;
			this._bitmapResourceLabel.BackColor = System.Drawing.Color.Transparent;
			this._bitmapResourceLabel.Location = new System.Drawing.Point(223, 210);
			this._bitmapResourceLabel.Name = "_bitmapResourceLabel";
			this._bitmapResourceLabel.Size = new System.Drawing.Size(70, 13);
			this._bitmapResourceLabel.TabIndex = 16;
			this._bitmapResourceLabel.Text = "Splash image";
			// 
			// _trialGuiSelection
			// 
			this._trialGuiSelection.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			valueListItem1.DataValue = "Never";
			valueListItem2.DataValue = "Always";
			valueListItem3.DataValue = "Before trial expires";
			valueListItem4.DataValue = "After trial expires";
			valueListItem5.DataValue = "Once, then after expires";
			this._trialGuiSelection.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5});
			this._trialGuiSelection.Location = new System.Drawing.Point(23, 86);
			this._trialGuiSelection.Name = "_trialGuiSelection";
			this._trialGuiSelection.ShowOverflowIndicator = true;
			this._trialGuiSelection.Size = new System.Drawing.Size(143, 23);
			this._trialGuiSelection.TabIndex = 12;
			// 
			// _trialGuiLabel
			// 
			this._trialGuiLabel.AutoSize = true;
			this._trialGuiLabel.BackColor = System.Drawing.Color.Transparent;
			this._trialGuiLabel.Location = new System.Drawing.Point(20, 63);
			this._trialGuiLabel.Name = "_trialGuiLabel";
			this._trialGuiLabel.Size = new System.Drawing.Size(94, 13);
			this._trialGuiLabel.TabIndex = 11;
			this._trialGuiLabel.Text = "Show the trial form";
			// 
			// _registrationPage
			// 
			this._registrationPage.Controls.Add(this._registrationGradient);
			this._registrationPage.Location = new System.Drawing.Point(-10000, -10000);
			this._registrationPage.Name = "_registrationPage";
			this._registrationPage.Size = new System.Drawing.Size(988, 572);
			// 
			// _registrationGradient
			// 
			this._registrationGradient.AutoScroll = true;
			this._registrationGradient.AutoScrollMinSize = new System.Drawing.Size(760, 430);
			this._registrationGradient.BackColor = System.Drawing.SystemColors.Window;
			this._registrationGradient.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._registrationGradient.Controls.Add(this._registrationLogoPreview);
			this._registrationGradient.Controls.Add(this._registrationFieldsHeader);
			this._registrationGradient.Controls.Add(this._registrationFormHeader);
			this._registrationGradient.Controls.Add(this._registrationReminderPeriodText);
			this._registrationGradient.Controls.Add(this._registrationFollowUpUrlText);
			this._registrationGradient.Controls.Add(this._registrationReminderPeriodDaysLabel);
			this._registrationGradient.Controls.Add(this._registrationLogoResourceText);
			this._registrationGradient.Controls.Add(this._registrationShowFormOption);
			this._registrationGradient.Controls.Add(this._registrationFollowUpUrlLabel);
			this._registrationGradient.Controls.Add(this._registrationServerOption);
			this._registrationGradient.Controls.Add(this._registrationLogoResource);
			this._registrationGradient.Controls.Add(this._registrationContinueServerOption);
			this._registrationGradient.Controls.Add(this._registrationRequiredOption);
			this._registrationGradient.Controls.Add(this._registrationShowActivationOption);
			this._registrationGradient.Controls.Add(this._registrationFieldList);
			this._registrationGradient.Dock = System.Windows.Forms.DockStyle.Fill;
			this._registrationGradient.Location = new System.Drawing.Point(0, 0);
			this._registrationGradient.Name = "_registrationGradient";
			this._registrationGradient.Size = new System.Drawing.Size(988, 572);
			this._registrationGradient.TabIndex = 11;
			// 
			// _registrationLogoPreview
			// 
			this._registrationLogoPreview.Location = new System.Drawing.Point(179, 218);
			this._registrationLogoPreview.Name = "_registrationLogoPreview";
			this._registrationLogoPreview.ResourceEditor = this._registrationLogoResourceText;
			this._registrationLogoPreview.Size = new System.Drawing.Size(138, 123);
			this._registrationLogoPreview.TabIndex = 29;
			this._registrationLogoPreview.TabStop = false;
			// 
			// _registrationLogoResourceText
			// 
			this._registrationLogoResourceText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._registrationLogoResourceText.IsImage = true;
			this._registrationLogoResourceText.Location = new System.Drawing.Point(327, 240);
			this._registrationLogoResourceText.Name = "_registrationLogoResourceText";
			this._registrationLogoResourceText.ResourceName = null;
			this._registrationLogoResourceText.Size = new System.Drawing.Size(651, 23);
			this._registrationLogoResourceText.TabIndex = 25;
			// 
			// _registrationFieldsHeader
			// 
			this._registrationFieldsHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._registrationFieldsHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._registrationFieldsHeader.Header = "Registration Fields";
			this._registrationFieldsHeader.Location = new System.Drawing.Point(327, 16);
			this._registrationFieldsHeader.Name = "_registrationFieldsHeader";
			this._registrationFieldsHeader.Size = new System.Drawing.Size(651, 29);
			this._registrationFieldsHeader.TabIndex = 28;
			// 
			// _registrationFormHeader
			// 
			this._registrationFormHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._registrationFormHeader.Header = "Registration Form Details";
			this._registrationFormHeader.IsLight = true;
			this._registrationFormHeader.Location = new System.Drawing.Point(10, 16);
			this._registrationFormHeader.Name = "_registrationFormHeader";
			this._registrationFormHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._registrationFormHeader.Radius = 3;
			this._registrationFormHeader.Size = new System.Drawing.Size(307, 29);
			this._registrationFormHeader.TabIndex = 28;
			// 
			// _registrationReminderPeriodText
			// 
			this._registrationReminderPeriodText.Location = new System.Drawing.Point(230, 89);
			this._registrationReminderPeriodText.Name = "_registrationReminderPeriodText";
			this._registrationReminderPeriodText.Size = new System.Drawing.Size(43, 23);
			this._registrationReminderPeriodText.TabIndex = 2;
			// 
			// _registrationFollowUpUrlText
			// 
			this._registrationFollowUpUrlText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._registrationFollowUpUrlText.Location = new System.Drawing.Point(327, 298);
			this._registrationFollowUpUrlText.Name = "_registrationFollowUpUrlText";
			this._registrationFollowUpUrlText.Size = new System.Drawing.Size(651, 23);
			this._registrationFollowUpUrlText.TabIndex = 25;
			this._registrationFollowUpUrlText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._registrationFollowUpUrlText_EditorButtonClick);
			// 
			// _registrationReminderPeriodDaysLabel
			// 
			this._registrationReminderPeriodDaysLabel.AutoSize = true;
			this._registrationReminderPeriodDaysLabel.BackColor = System.Drawing.Color.Transparent;
			this._registrationReminderPeriodDaysLabel.Location = new System.Drawing.Point(276, 92);
			this._registrationReminderPeriodDaysLabel.Name = "_registrationReminderPeriodDaysLabel";
			this._registrationReminderPeriodDaysLabel.Size = new System.Drawing.Size(29, 13);
			this._registrationReminderPeriodDaysLabel.TabIndex = 1;
			this._registrationReminderPeriodDaysLabel.Text = "days";
			// 
			// _registrationShowFormOption
			// 
			this._registrationShowFormOption.AutoSize = true;
			this._registrationShowFormOption.BackColor = System.Drawing.Color.Transparent;
			this._registrationShowFormOption.Location = new System.Drawing.Point(20, 91);
			this._registrationShowFormOption.Name = "_registrationShowFormOption";
			this._registrationShowFormOption.Size = new System.Drawing.Size(211, 18);
			this._registrationShowFormOption.TabIndex = 0;
			this._registrationShowFormOption.Text = "Prompt the user to register every";
			this._registrationShowFormOption.UseVisualStyleBackColor = true;
			// 
			// _registrationFollowUpUrlLabel
			// 
			this._registrationFollowUpUrlLabel.AutoSize = true;
			this._registrationFollowUpUrlLabel.BackColor = System.Drawing.Color.Transparent;
			this._registrationFollowUpUrlLabel.Location = new System.Drawing.Point(324, 274);
			this._registrationFollowUpUrlLabel.Name = "_registrationFollowUpUrlLabel";
			this._registrationFollowUpUrlLabel.Size = new System.Drawing.Size(77, 13);
			this._registrationFollowUpUrlLabel.TabIndex = 22;
			this._registrationFollowUpUrlLabel.Text = "Follow up URL";
			// 
			// _registrationServerOption
			// 
			this._registrationServerOption.AutoCheck = false;
			this._registrationServerOption.AutoSize = true;
			this._registrationServerOption.BackColor = System.Drawing.Color.Transparent;
			this._registrationServerOption.Location = new System.Drawing.Point(20, 151);
			this._registrationServerOption.Name = "_registrationServerOption";
			this._registrationServerOption.Size = new System.Drawing.Size(247, 18);
			this._registrationServerOption.TabIndex = 0;
			this._registrationServerOption.Text = "Confirm registration with a license server";
			this._registrationServerOption.UseVisualStyleBackColor = true;
			this._registrationServerOption.Click += new System.EventHandler(this._registrationServerOption_Click);
			// 
			// _registrationLogoResource
			// 
			this._registrationLogoResource.AutoSize = true;
			this._registrationLogoResource.BackColor = System.Drawing.Color.Transparent;
			this._registrationLogoResource.Location = new System.Drawing.Point(324, 218);
			this._registrationLogoResource.Name = "_registrationLogoResource";
			this._registrationLogoResource.Size = new System.Drawing.Size(31, 13);
			this._registrationLogoResource.TabIndex = 22;
			this._registrationLogoResource.Text = "Logo";
			// 
			// _registrationContinueServerOption
			// 
			this._registrationContinueServerOption.AutoSize = true;
			this._registrationContinueServerOption.BackColor = System.Drawing.Color.Transparent;
			this._registrationContinueServerOption.Location = new System.Drawing.Point(39, 177);
			this._registrationContinueServerOption.Name = "_registrationContinueServerOption";
			this._registrationContinueServerOption.Size = new System.Drawing.Size(210, 18);
			this._registrationContinueServerOption.TabIndex = 0;
			this._registrationContinueServerOption.Text = "Continue if server connection fails";
			this._registrationContinueServerOption.UseVisualStyleBackColor = true;
			// 
			// _registrationRequiredOption
			// 
			this._registrationRequiredOption.AutoSize = true;
			this._registrationRequiredOption.BackColor = System.Drawing.Color.Transparent;
			this._registrationRequiredOption.Location = new System.Drawing.Point(20, 65);
			this._registrationRequiredOption.Name = "_registrationRequiredOption";
			this._registrationRequiredOption.Size = new System.Drawing.Size(132, 18);
			this._registrationRequiredOption.TabIndex = 0;
			this._registrationRequiredOption.Text = "Require registration";
			this._registrationRequiredOption.UseVisualStyleBackColor = true;
			// 
			// _registrationShowActivationOption
			// 
			this._registrationShowActivationOption.AutoSize = true;
			this._registrationShowActivationOption.BackColor = System.Drawing.Color.Transparent;
			this._registrationShowActivationOption.Location = new System.Drawing.Point(20, 117);
			this._registrationShowActivationOption.Name = "_registrationShowActivationOption";
			this._registrationShowActivationOption.Size = new System.Drawing.Size(207, 18);
			this._registrationShowActivationOption.TabIndex = 0;
			this._registrationShowActivationOption.Text = "Show hardware activation option";
			this._registrationShowActivationOption.UseVisualStyleBackColor = false;
			// 
			// _registrationFieldList
			// 
			this._registrationFieldList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._registrationFieldList.AutoDeletePrompt = null;
			this._registrationFieldList.DataSource = this._registrationFieldsCollection;
			appearance6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this._registrationFieldList.DisplayLayout.Appearance = appearance6;
			ultraGridColumn2.Header.VisiblePosition = 0;
			ultraGridColumn3.Header.VisiblePosition = 1;
			ultraGridColumn4.Header.VisiblePosition = 2;
			ultraGridColumn5.Header.VisiblePosition = 3;
			ultraGridColumn6.Header.VisiblePosition = 4;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
			this._registrationFieldList.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this._registrationFieldList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this._registrationFieldList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Etched;
			this._registrationFieldList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			appearance7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			appearance7.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance7.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			appearance7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
			this._registrationFieldList.DisplayLayout.Override.HeaderAppearance = appearance7;
			this._registrationFieldList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this._registrationFieldList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
			this._registrationFieldList.DisplayLayout.Override.TemplateAddRowPrompt = "New Field...";
			this._registrationFieldList.Location = new System.Drawing.Point(327, 44);
			this._registrationFieldList.Name = "_registrationFieldList";
			this._registrationFieldList.NewPrompt = "New Field...";
			this._registrationFieldList.RibbonHeader = false;
			this._registrationFieldList.SelectedObject = null;
			this._registrationFieldList.Size = new System.Drawing.Size(651, 150);
			this._registrationFieldList.TabIndex = 3;
			this._registrationFieldList.UseAppStyling = false;
			this._registrationFieldList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._registrationFieldList_InitializeLayout);
			this._registrationFieldList.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._registrationFieldList_InitializeRow);
			this._registrationFieldList.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this._registrationFieldList_ClickCellButton);
			// 
			// _registrationFieldsCollection
			// 
			this._registrationFieldsCollection.CollectionType = typeof(ZaltaVex.Licensing.v5.CustomRegistrationField);
			this._registrationFieldsCollection.Name = "_registrationFieldsCollection";
			_registrationFieldsCollectionMapping1.SourceProperty = "Name";
			_registrationFieldsCollectionMapping2.SourceProperty = "DisplayName";
			_registrationFieldsCollectionMapping3.SourceProperty = "FieldType";
			_registrationFieldsCollectionMapping4.Name = "Required";
			_registrationFieldsCollectionMapping4.VirtualType = "System.Boolean";
			_registrationFieldsCollectionMapping5.SourceProperty = "CustomTypeName";
			this._registrationFieldsCollection.Properties.Add(_registrationFieldsCollectionMapping1);
			this._registrationFieldsCollection.Properties.Add(_registrationFieldsCollectionMapping2);
			this._registrationFieldsCollection.Properties.Add(_registrationFieldsCollectionMapping3);
			this._registrationFieldsCollection.Properties.Add(_registrationFieldsCollectionMapping4);
			this._registrationFieldsCollection.Properties.Add(_registrationFieldsCollectionMapping5);
			this._registrationFieldsCollection.WrapperType = typeof(DataChangeWrapper);
			this._registrationFieldsCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_GetValue);
			this._registrationFieldsCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_SetValue);
			this._registrationFieldsCollection.BeforeAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_BeforeAddNew);
			this._registrationFieldsCollection.AfterAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_AfterAddNew);
			this._registrationFieldsCollection.AfterRemove += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_AfterRemove);
			this._registrationFieldsCollection.Validate += new Elrora.Shared.CollectionMapperEventHandler(this._registrationFieldsCollection_Validate);
			// 
			// _useTimeLimitPage
			// 
			this._useTimeLimitPage.Controls.Add(this._usageGradient);
			this._useTimeLimitPage.Location = new System.Drawing.Point(-10000, -10000);
			this._useTimeLimitPage.Name = "_useTimeLimitPage";
			this._useTimeLimitPage.Size = new System.Drawing.Size(988, 572);
			// 
			// _usageGradient
			// 
			this._usageGradient.AutoScroll = true;
			this._usageGradient.AutoScrollMinSize = new System.Drawing.Size(760, 430);
			this._usageGradient.BackColor = System.Drawing.SystemColors.Window;
			this._usageGradient.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._usageGradient.Controls.Add(this._useTable);
			this._usageGradient.Dock = System.Windows.Forms.DockStyle.Fill;
			this._usageGradient.Location = new System.Drawing.Point(0, 0);
			this._usageGradient.Name = "_usageGradient";
			this._usageGradient.Size = new System.Drawing.Size(988, 572);
			this._usageGradient.TabIndex = 11;
			// 
			// _useTable
			// 
			this._useTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._useTable.AutoSize = true;
			this._useTable.BackColor = System.Drawing.Color.Transparent;
			this._useTable.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._useTable.ColumnCount = 2;
			this._useTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._useTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._useTable.Controls.Add(this._useLimitGroup, 1, 0);
			this._useTable.Controls.Add(this._timeLimitGroup, 0, 0);
			this._useTable.Location = new System.Drawing.Point(10, 16);
			this._useTable.Name = "_useTable";
			this._useTable.RowCount = 1;
			this._useTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._useTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this._useTable.Size = new System.Drawing.Size(965, 167);
			this._useTable.TabIndex = 2;
			// 
			// _useLimitGroup
			// 
			this._useLimitGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._useLimitGroup.Controls.Add(this._useLimitHeader);
			this._useLimitGroup.Controls.Add(this._useLimitEditor);
			this._useLimitGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this._useLimitGroup.Location = new System.Drawing.Point(485, 0);
			this._useLimitGroup.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
			this._useLimitGroup.Name = "_useLimitGroup";
			this._useLimitGroup.Size = new System.Drawing.Size(480, 164);
			this._useLimitGroup.TabIndex = 1;
			this._useLimitGroup.Text = "Use Limit";
			// 
			// _useLimitHeader
			// 
			this._useLimitHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._useLimitHeader.Controls.Add(this._useLimitOption);
			this._useLimitHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this._useLimitHeader.IsLight = true;
			this._useLimitHeader.Location = new System.Drawing.Point(0, 0);
			this._useLimitHeader.Name = "_useLimitHeader";
			this._useLimitHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._useLimitHeader.Radius = 3;
			this._useLimitHeader.Size = new System.Drawing.Size(480, 29);
			this._useLimitHeader.TabIndex = 30;
			// 
			// _useLimitOption
			// 
			this._useLimitOption.AutoCheck = false;
			this._useLimitOption.AutoSize = true;
			this._useLimitOption.BackColor = System.Drawing.Color.Transparent;
			this._useLimitOption.Dock = System.Windows.Forms.DockStyle.Fill;
			this._useLimitOption.Location = new System.Drawing.Point(5, 0);
			this._useLimitOption.Name = "_useLimitOption";
			this._useLimitOption.Size = new System.Drawing.Size(475, 29);
			this._useLimitOption.TabIndex = 24;
			this._useLimitOption.Text = "Limit how many times the software can be used";
			this._useLimitOption.UseVisualStyleBackColor = false;
			this._useLimitOption.Click += new System.EventHandler(this._limitUseOption_Click);
			// 
			// _useLimitEditor
			// 
			this._useLimitEditor.Limit = null;
			this._useLimitEditor.Location = new System.Drawing.Point(18, 48);
			this._useLimitEditor.Name = "_useLimitEditor";
			this._useLimitEditor.Size = new System.Drawing.Size(144, 100);
			this._useLimitEditor.TabIndex = 25;
			// 
			// _timeLimitGroup
			// 
			this._timeLimitGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._timeLimitGroup.Controls.Add(this._timeLimitHeader);
			this._timeLimitGroup.Controls.Add(this._timeLimitEditor);
			this._timeLimitGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this._timeLimitGroup.Location = new System.Drawing.Point(0, 0);
			this._timeLimitGroup.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this._timeLimitGroup.Name = "_timeLimitGroup";
			this._timeLimitGroup.Size = new System.Drawing.Size(472, 167);
			this._timeLimitGroup.TabIndex = 1;
			this._timeLimitGroup.Text = "Time Limit";
			// 
			// _timeLimitHeader
			// 
			this._timeLimitHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._timeLimitHeader.Controls.Add(this._timeLimitOption);
			this._timeLimitHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this._timeLimitHeader.IsLight = true;
			this._timeLimitHeader.Location = new System.Drawing.Point(0, 0);
			this._timeLimitHeader.Name = "_timeLimitHeader";
			this._timeLimitHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._timeLimitHeader.Radius = 3;
			this._timeLimitHeader.Size = new System.Drawing.Size(472, 29);
			this._timeLimitHeader.TabIndex = 29;
			// 
			// _timeLimitOption
			// 
			this._timeLimitOption.AutoCheck = false;
			this._timeLimitOption.BackColor = System.Drawing.Color.Transparent;
			this._timeLimitOption.Dock = System.Windows.Forms.DockStyle.Fill;
			this._timeLimitOption.Location = new System.Drawing.Point(5, 0);
			this._timeLimitOption.Name = "_timeLimitOption";
			this._timeLimitOption.Size = new System.Drawing.Size(467, 29);
			this._timeLimitOption.TabIndex = 0;
			this._timeLimitOption.Text = "Limit how long the software can be used";
			this._timeLimitOption.UseVisualStyleBackColor = false;
			this._timeLimitOption.Click += new System.EventHandler(this._limitTimeOption_Click);
			// 
			// _timeLimitEditor
			// 
			this._timeLimitEditor.Limit = null;
			this._timeLimitEditor.Location = new System.Drawing.Point(18, 48);
			this._timeLimitEditor.Name = "_timeLimitEditor";
			this._timeLimitEditor.Size = new System.Drawing.Size(144, 100);
			this._timeLimitEditor.TabIndex = 1;
			// 
			// _hardwareLockingPage
			// 
			this._hardwareLockingPage.Controls.Add(this._activatinGradient);
			this._hardwareLockingPage.Location = new System.Drawing.Point(-10000, -10000);
			this._hardwareLockingPage.Name = "_hardwareLockingPage";
			this._hardwareLockingPage.Size = new System.Drawing.Size(988, 572);
			// 
			// _activatinGradient
			// 
			this._activatinGradient.AutoScroll = true;
			this._activatinGradient.AutoScrollMinSize = new System.Drawing.Size(760, 430);
			this._activatinGradient.BackColor = System.Drawing.SystemColors.Window;
			this._activatinGradient.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._activatinGradient.Controls.Add(this._allowedHardwareProfilesHeader);
			this._activatinGradient.Controls.Add(this._activationGracePeriodHeader);
			this._activatinGradient.Controls.Add(this._activationAllowGraceExtensions);
			this._activatinGradient.Controls.Add(this._activationHeader);
			this._activatinGradient.Controls.Add(this._activationUseEditor);
			this._activatinGradient.Controls.Add(this._activationHideManualOption);
			this._activatinGradient.Controls.Add(this._activationTimeEditor);
			this._activatinGradient.Controls.Add(this._activationUseOption);
			this._activatinGradient.Controls.Add(this._activationDeactivateOption);
			this._activatinGradient.Controls.Add(this._activationTimeOption);
			this._activatinGradient.Controls.Add(this._activationByCodeOption);
			this._activatinGradient.Controls.Add(this._activationAutomaticallyOption);
			this._activatinGradient.Controls.Add(this._activationDelayText);
			this._activatinGradient.Controls.Add(this._activationGuiLabel);
			this._activatinGradient.Controls.Add(this._activationDelaySecondsLabel);
			this._activatinGradient.Controls.Add(this._activationGuiSelect);
			this._activatinGradient.Controls.Add(this._activationDelayLabel);
			this._activatinGradient.Controls.Add(this._activationProfileList);
			this._activatinGradient.Dock = System.Windows.Forms.DockStyle.Fill;
			this._activatinGradient.Location = new System.Drawing.Point(0, 0);
			this._activatinGradient.Name = "_activatinGradient";
			this._activatinGradient.Size = new System.Drawing.Size(988, 572);
			this._activatinGradient.TabIndex = 9;
			// 
			// _allowedHardwareProfilesHeader
			// 
			this._allowedHardwareProfilesHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._allowedHardwareProfilesHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._allowedHardwareProfilesHeader.Header = "Allowed Hardware Profiles";
			this._allowedHardwareProfilesHeader.Location = new System.Drawing.Point(396, 16);
			this._allowedHardwareProfilesHeader.Name = "_allowedHardwareProfilesHeader";
			this._allowedHardwareProfilesHeader.Size = new System.Drawing.Size(582, 29);
			this._allowedHardwareProfilesHeader.TabIndex = 31;
			// 
			// _activationGracePeriodHeader
			// 
			this._activationGracePeriodHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._activationGracePeriodHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._activationGracePeriodHeader.Header = "Activation grace period";
			this._activationGracePeriodHeader.IsLight = true;
			this._activationGracePeriodHeader.Location = new System.Drawing.Point(10, 248);
			this._activationGracePeriodHeader.Name = "_activationGracePeriodHeader";
			this._activationGracePeriodHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._activationGracePeriodHeader.Radius = 3;
			this._activationGracePeriodHeader.Size = new System.Drawing.Size(968, 29);
			this._activationGracePeriodHeader.TabIndex = 30;
			// 
			// _activationAllowGraceExtensions
			// 
			this._activationAllowGraceExtensions.AutoCheck = false;
			this._activationAllowGraceExtensions.AutoSize = true;
			this._activationAllowGraceExtensions.BackColor = System.Drawing.Color.Transparent;
			this._activationAllowGraceExtensions.Location = new System.Drawing.Point(480, 294);
			this._activationAllowGraceExtensions.Name = "_activationAllowGraceExtensions";
			this._activationAllowGraceExtensions.Size = new System.Drawing.Size(189, 18);
			this._activationAllowGraceExtensions.TabIndex = 24;
			this._activationAllowGraceExtensions.Text = "Allow grace period extensions";
			this._activationAllowGraceExtensions.UseVisualStyleBackColor = true;
			this._activationAllowGraceExtensions.Click += new System.EventHandler(this._activationAllowGraceExtensions_Click);
			// 
			// _activationHeader
			// 
			this._activationHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._activationHeader.Header = "Lock the software to the user\'s hardware";
			this._activationHeader.IsLight = true;
			this._activationHeader.Location = new System.Drawing.Point(10, 16);
			this._activationHeader.Name = "_activationHeader";
			this._activationHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._activationHeader.Radius = 3;
			this._activationHeader.Size = new System.Drawing.Size(376, 29);
			this._activationHeader.TabIndex = 29;
			// 
			// _activationUseEditor
			// 
			this._activationUseEditor.BackColor = System.Drawing.Color.Transparent;
			this._activationUseEditor.Limit = null;
			this._activationUseEditor.Location = new System.Drawing.Point(269, 319);
			this._activationUseEditor.Name = "_activationUseEditor";
			this._activationUseEditor.Size = new System.Drawing.Size(144, 24);
			this._activationUseEditor.TabIndex = 21;
			this._activationUseEditor.UseMiniMode = true;
			// 
			// _activationHideManualOption
			// 
			this._activationHideManualOption.AutoSize = true;
			this._activationHideManualOption.BackColor = System.Drawing.Color.Transparent;
			this._activationHideManualOption.Location = new System.Drawing.Point(39, 181);
			this._activationHideManualOption.Name = "_activationHideManualOption";
			this._activationHideManualOption.Size = new System.Drawing.Size(272, 18);
			this._activationHideManualOption.TabIndex = 14;
			this._activationHideManualOption.Text = "Require user to press F7 to activate manually";
			this._activationHideManualOption.UseVisualStyleBackColor = false;
			// 
			// _activationTimeEditor
			// 
			this._activationTimeEditor.BackColor = System.Drawing.Color.Transparent;
			this._activationTimeEditor.Limit = null;
			this._activationTimeEditor.Location = new System.Drawing.Point(41, 319);
			this._activationTimeEditor.Name = "_activationTimeEditor";
			this._activationTimeEditor.Size = new System.Drawing.Size(144, 24);
			this._activationTimeEditor.TabIndex = 15;
			this._activationTimeEditor.UseMiniMode = true;
			// 
			// _activationUseOption
			// 
			this._activationUseOption.AutoCheck = false;
			this._activationUseOption.AutoSize = true;
			this._activationUseOption.BackColor = System.Drawing.Color.Transparent;
			this._activationUseOption.Location = new System.Drawing.Point(249, 294);
			this._activationUseOption.Name = "_activationUseOption";
			this._activationUseOption.Size = new System.Drawing.Size(214, 18);
			this._activationUseOption.TabIndex = 20;
			this._activationUseOption.Text = "Allow a few uses before activation";
			this._activationUseOption.UseVisualStyleBackColor = true;
			this._activationUseOption.Click += new System.EventHandler(this._activationUseOption_Click);
			// 
			// _activationDeactivateOption
			// 
			this._activationDeactivateOption.AutoSize = true;
			this._activationDeactivateOption.BackColor = System.Drawing.Color.Transparent;
			this._activationDeactivateOption.Location = new System.Drawing.Point(19, 212);
			this._activationDeactivateOption.Name = "_activationDeactivateOption";
			this._activationDeactivateOption.Size = new System.Drawing.Size(342, 18);
			this._activationDeactivateOption.TabIndex = 14;
			this._activationDeactivateOption.Text = "Allow the user to move the software to another machine";
			this._activationDeactivateOption.UseVisualStyleBackColor = false;
			// 
			// _activationTimeOption
			// 
			this._activationTimeOption.AutoCheck = false;
			this._activationTimeOption.AutoSize = true;
			this._activationTimeOption.BackColor = System.Drawing.Color.Transparent;
			this._activationTimeOption.Location = new System.Drawing.Point(22, 294);
			this._activationTimeOption.Name = "_activationTimeOption";
			this._activationTimeOption.Size = new System.Drawing.Size(211, 18);
			this._activationTimeOption.TabIndex = 14;
			this._activationTimeOption.Text = "Allow the user to wait to activate";
			this._activationTimeOption.UseVisualStyleBackColor = true;
			this._activationTimeOption.Click += new System.EventHandler(this._activationTimeOption_Click);
			// 
			// _activationByCodeOption
			// 
			this._activationByCodeOption.AutoSize = true;
			this._activationByCodeOption.BackColor = System.Drawing.Color.Transparent;
			this._activationByCodeOption.Location = new System.Drawing.Point(19, 158);
			this._activationByCodeOption.Name = "_activationByCodeOption";
			this._activationByCodeOption.Size = new System.Drawing.Size(304, 18);
			this._activationByCodeOption.TabIndex = 14;
			this._activationByCodeOption.Text = "Allow the user to activate over the phone or email";
			this._activationByCodeOption.UseVisualStyleBackColor = true;
			// 
			// _activationAutomaticallyOption
			// 
			this._activationAutomaticallyOption.AutoSize = true;
			this._activationAutomaticallyOption.BackColor = System.Drawing.Color.Transparent;
			this._activationAutomaticallyOption.Location = new System.Drawing.Point(19, 126);
			this._activationAutomaticallyOption.Name = "_activationAutomaticallyOption";
			this._activationAutomaticallyOption.Size = new System.Drawing.Size(279, 18);
			this._activationAutomaticallyOption.TabIndex = 14;
			this._activationAutomaticallyOption.Text = "Automatically activate without prompting user";
			this._activationAutomaticallyOption.UseVisualStyleBackColor = true;
			// 
			// _activationDelayText
			// 
			this._activationDelayText.Location = new System.Drawing.Point(238, 92);
			this._activationDelayText.Name = "_activationDelayText";
			this._activationDelayText.Size = new System.Drawing.Size(46, 23);
			this._activationDelayText.TabIndex = 14;
			// 
			// _activationGuiLabel
			// 
			this._activationGuiLabel.AutoSize = true;
			this._activationGuiLabel.BackColor = System.Drawing.Color.Transparent;
			this._activationGuiLabel.Location = new System.Drawing.Point(17, 65);
			this._activationGuiLabel.Name = "_activationGuiLabel";
			this._activationGuiLabel.Size = new System.Drawing.Size(110, 13);
			this._activationGuiLabel.TabIndex = 11;
			this._activationGuiLabel.Text = "Show Activation Form";
			// 
			// _activationDelaySecondsLabel
			// 
			this._activationDelaySecondsLabel.AutoSize = true;
			this._activationDelaySecondsLabel.BackColor = System.Drawing.Color.Transparent;
			this._activationDelaySecondsLabel.Location = new System.Drawing.Point(285, 95);
			this._activationDelaySecondsLabel.Name = "_activationDelaySecondsLabel";
			this._activationDelaySecondsLabel.Size = new System.Drawing.Size(47, 13);
			this._activationDelaySecondsLabel.TabIndex = 15;
			this._activationDelaySecondsLabel.Text = "seconds";
			// 
			// _activationGuiSelect
			// 
			this._activationGuiSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			valueListItem6.DataValue = "Never";
			valueListItem7.DataValue = "Always";
			valueListItem8.DataValue = "Before the grace period expires";
			valueListItem9.DataValue = "After the grace period expires";
			this._activationGuiSelect.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9});
			this._activationGuiSelect.Location = new System.Drawing.Point(150, 62);
			this._activationGuiSelect.Name = "_activationGuiSelect";
			this._activationGuiSelect.Size = new System.Drawing.Size(188, 23);
			this._activationGuiSelect.TabIndex = 12;
			// 
			// _activationDelayLabel
			// 
			this._activationDelayLabel.AutoSize = true;
			this._activationDelayLabel.BackColor = System.Drawing.Color.Transparent;
			this._activationDelayLabel.Location = new System.Drawing.Point(16, 96);
			this._activationDelayLabel.Name = "_activationDelayLabel";
			this._activationDelayLabel.Size = new System.Drawing.Size(187, 13);
			this._activationDelayLabel.TabIndex = 13;
			this._activationDelayLabel.Text = "Disable the \"Activate Later\" button for";
			// 
			// _activationProfileList
			// 
			this._activationProfileList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._activationProfileList.AutoDelete = true;
			this._activationProfileList.AutoDeletePrompt = null;
			this._activationProfileList.DataSource = this._activationProfileCollection;
			appearance8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this._activationProfileList.DisplayLayout.Appearance = appearance8;
			ultraGridColumn7.Header.VisiblePosition = 0;
			ultraGridColumn8.Header.VisiblePosition = 1;
			ultraGridColumn10.Header.VisiblePosition = 2;
			ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn10});
			this._activationProfileList.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this._activationProfileList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this._activationProfileList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Etched;
			this._activationProfileList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			appearance9.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance9.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
			this._activationProfileList.DisplayLayout.Override.HeaderAppearance = appearance9;
			this._activationProfileList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this._activationProfileList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
			this._activationProfileList.DisplayLayout.Override.TemplateAddRowPrompt = "New Profile...";
			this._activationProfileList.Location = new System.Drawing.Point(396, 44);
			this._activationProfileList.Name = "_activationProfileList";
			this._activationProfileList.NewPrompt = "New Profile...";
			this._activationProfileList.RibbonHeader = false;
			this._activationProfileList.SelectedObject = null;
			this._activationProfileList.Size = new System.Drawing.Size(582, 185);
			this._activationProfileList.TabIndex = 16;
			this._activationProfileList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._activationProfileList_InitializeLayout);
			// 
			// _activationProfileCollection
			// 
			this._activationProfileCollection.CollectionType = typeof(ZaltaVex.Licensing.v5.ActivationProfile);
			this._activationProfileCollection.Name = "_activationProfileCollection";
			_activationProfileCollectionMapping1.SourceProperty = "Name";
			_activationProfileCollectionMapping2.SourceProperty = "Tolerance";
			_activationProfileCollectionMapping3.SourceProperty = "MachineType";
			this._activationProfileCollection.Properties.Add(_activationProfileCollectionMapping1);
			this._activationProfileCollection.Properties.Add(_activationProfileCollectionMapping2);
			this._activationProfileCollection.Properties.Add(_activationProfileCollectionMapping3);
			this._activationProfileCollection.WrapperType = typeof(DataChangeWrapper);
			this._activationProfileCollection.GetValue += new Elrora.Shared.CollectionMapperEventHandler(this._activationProfileCollection_GetValue);
			this._activationProfileCollection.SetValue += new Elrora.Shared.CollectionMapperEventHandler(this._activationProfileCollection_SetValue);
			this._activationProfileCollection.BeforeAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._activationProfileCollection_BeforeAddNew);
			this._activationProfileCollection.AfterAddNew += new Elrora.Shared.CollectionMapperEventHandler(this._activationProfileCollection_AfterAddNew);
			this._activationProfileCollection.AfterRemove += new Elrora.Shared.CollectionMapperEventHandler(this._activationProfileCollection_AfterRemove);
			// 
			// _licenseServerPage
			// 
			this._licenseServerPage.Controls.Add(this._licenseServerGradient);
			this._licenseServerPage.Location = new System.Drawing.Point(-10000, -10000);
			this._licenseServerPage.Name = "_licenseServerPage";
			this._licenseServerPage.Size = new System.Drawing.Size(988, 572);
			// 
			// _licenseServerGradient
			// 
			this._licenseServerGradient.AutoScroll = true;
			this._licenseServerGradient.AutoScrollMinSize = new System.Drawing.Size(760, 430);
			this._licenseServerGradient.BackColor = System.Drawing.SystemColors.Window;
			this._licenseServerGradient.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._licenseServerGradient.Controls.Add(this._remoteMonitoringHeader);
			this._licenseServerGradient.Controls.Add(this._licenseServerCreate);
			this._licenseServerGradient.Controls.Add(this._licenseServersText);
			this._licenseServerGradient.Controls.Add(this._licenseServerServersLabel);
			this._licenseServerGradient.Controls.Add(this._licenseServerCheckEachTimeOption);
			this._licenseServerGradient.Controls.Add(this._licenseServerCheckPeriodicOption);
			this._licenseServerGradient.Controls.Add(this._licenseServerPeriodText);
			this._licenseServerGradient.Controls.Add(this._licenseServerPeriodUnitSelect);
			this._licenseServerGradient.Dock = System.Windows.Forms.DockStyle.Fill;
			this._licenseServerGradient.Location = new System.Drawing.Point(0, 0);
			this._licenseServerGradient.Name = "_licenseServerGradient";
			this._licenseServerGradient.Size = new System.Drawing.Size(988, 572);
			this._licenseServerGradient.TabIndex = 9;
			// 
			// _remoteMonitoringHeader
			// 
			this._remoteMonitoringHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._remoteMonitoringHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._remoteMonitoringHeader.Header = "Track software usage remotely";
			this._remoteMonitoringHeader.IsLight = true;
			this._remoteMonitoringHeader.Location = new System.Drawing.Point(10, 16);
			this._remoteMonitoringHeader.Name = "_remoteMonitoringHeader";
			this._remoteMonitoringHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._remoteMonitoringHeader.Radius = 3;
			this._remoteMonitoringHeader.Size = new System.Drawing.Size(968, 29);
			this._remoteMonitoringHeader.TabIndex = 26;
			// 
			// _licenseServerCreate
			// 
			this._licenseServerCreate.Location = new System.Drawing.Point(141, 162);
			this._licenseServerCreate.Name = "_licenseServerCreate";
			this._licenseServerCreate.Size = new System.Drawing.Size(120, 25);
			this._licenseServerCreate.TabIndex = 25;
			this._licenseServerCreate.Text = "Create Server...";
			this._licenseServerCreate.UseVisualStyleBackColor = true;
			this._licenseServerCreate.Click += new System.EventHandler(this._licenseServerCreate_Click);
			// 
			// _licenseServersText
			// 
			this._licenseServersText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			appearance10.Image = ((object)(resources.GetObject("appearance6.Image")));
			appearance10.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance10.ImageVAlign = Infragistics.Win.VAlign.Middle;
			editorButton4.Appearance = appearance10;
			editorButton4.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			editorButton4.Text = "";
			editorButton4.Width = 24;
			this._licenseServersText.ButtonsLeft.Add(editorButton4);
			this._licenseServersText.Location = new System.Drawing.Point(141, 61);
			this._licenseServersText.Name = "_licenseServersText";
			_licenseServersTextMapInfo.Key = "Servers";
			_licenseServersTextMapInfo.SourceProperty = "EditorState";
			this._templateMapper.SetObjectMapping(this._licenseServersText, _licenseServersTextMapInfo);
			this._licenseServersText.Size = new System.Drawing.Size(837, 23);
			this._licenseServersText.TabIndex = 24;
			this._licenseServersText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this._licenseServerUrlText_EditorButtonClick);
			// 
			// _licenseServerServersLabel
			// 
			this._licenseServerServersLabel.AutoSize = true;
			this._licenseServerServersLabel.BackColor = System.Drawing.Color.Transparent;
			this._licenseServerServersLabel.Location = new System.Drawing.Point(17, 65);
			this._licenseServerServersLabel.Name = "_licenseServerServersLabel";
			this._licenseServerServersLabel.Size = new System.Drawing.Size(83, 13);
			this._licenseServerServersLabel.TabIndex = 5;
			this._licenseServerServersLabel.Text = "License Servers";
			// 
			// _licenseServerCheckEachTimeOption
			// 
			this._licenseServerCheckEachTimeOption.AutoCheck = false;
			this._licenseServerCheckEachTimeOption.AutoSize = true;
			this._licenseServerCheckEachTimeOption.BackColor = System.Drawing.Color.Transparent;
			this._licenseServerCheckEachTimeOption.Location = new System.Drawing.Point(141, 95);
			this._licenseServerCheckEachTimeOption.Name = "_licenseServerCheckEachTimeOption";
			this._licenseServerCheckEachTimeOption.Size = new System.Drawing.Size(296, 18);
			this._licenseServerCheckEachTimeOption.TabIndex = 8;
			this._licenseServerCheckEachTimeOption.TabStop = true;
			this._licenseServerCheckEachTimeOption.Text = "Check the server every time the software is used";
			this._licenseServerCheckEachTimeOption.UseVisualStyleBackColor = false;
			this._licenseServerCheckEachTimeOption.Click += new System.EventHandler(this._licenseServerCheckEachTimeOption_Click);
			// 
			// _licenseServerCheckPeriodicOption
			// 
			this._licenseServerCheckPeriodicOption.AutoCheck = false;
			this._licenseServerCheckPeriodicOption.AutoSize = true;
			this._licenseServerCheckPeriodicOption.BackColor = System.Drawing.Color.Transparent;
			this._licenseServerCheckPeriodicOption.Location = new System.Drawing.Point(141, 127);
			this._licenseServerCheckPeriodicOption.Name = "_licenseServerCheckPeriodicOption";
			this._licenseServerCheckPeriodicOption.Size = new System.Drawing.Size(219, 18);
			this._licenseServerCheckPeriodicOption.TabIndex = 8;
			this._licenseServerCheckPeriodicOption.TabStop = true;
			this._licenseServerCheckPeriodicOption.Text = "Only check the license server every";
			this._licenseServerCheckPeriodicOption.UseVisualStyleBackColor = false;
			this._licenseServerCheckPeriodicOption.Click += new System.EventHandler(this._licenseServerCheckPeriodicOption_Click);
			// 
			// _licenseServerPeriodText
			// 
			this._licenseServerPeriodText.Enabled = false;
			this._licenseServerPeriodText.Location = new System.Drawing.Point(366, 127);
			this._licenseServerPeriodText.MaxValue = 99999;
			this._licenseServerPeriodText.MinValue = 0;
			this._licenseServerPeriodText.Name = "_licenseServerPeriodText";
			this._licenseServerPeriodText.Size = new System.Drawing.Size(68, 23);
			this._licenseServerPeriodText.TabIndex = 21;
			this._licenseServerPeriodText.ValueChanged += new System.EventHandler(this._licenseServerPeriodText_ValueChanged);
			// 
			// _licenseServerPeriodUnitSelect
			// 
			this._licenseServerPeriodUnitSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this._licenseServerPeriodUnitSelect.Enabled = false;
			valueListItem10.DataValue = "Hours";
			valueListItem11.DataValue = "Days";
			this._licenseServerPeriodUnitSelect.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem10,
            valueListItem11});
			this._licenseServerPeriodUnitSelect.Location = new System.Drawing.Point(440, 127);
			this._licenseServerPeriodUnitSelect.Name = "_licenseServerPeriodUnitSelect";
			this._licenseServerPeriodUnitSelect.Size = new System.Drawing.Size(70, 23);
			this._licenseServerPeriodUnitSelect.TabIndex = 22;
			this._licenseServerPeriodUnitSelect.SelectionChanged += new System.EventHandler(this._licenseServerPeriodText_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Track software usage remotely";
			// 
			// _sleNotice
			// 
			this._sleNotice.BackColor = System.Drawing.Color.Transparent;
			this._sleNotice.Dock = System.Windows.Forms.DockStyle.Top;
			this._sleNotice.LearnMorePrompt = "Switch to Advanced";
			this._sleNotice.Location = new System.Drawing.Point(8, 16);
			this._sleNotice.Message = "Need more control? Use to the Advanced License Editor to create custom licenses.";
			this._sleNotice.Name = "_sleNotice";
			this._sleNotice.NoticeIcon = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Info;
			this._sleNotice.Size = new System.Drawing.Size(992, 38);
			this._sleNotice.TabIndex = 1;
			this._sleNotice.Title = "Tip";
			this._sleNotice.HideNotice += new System.ComponentModel.CancelEventHandler(this._sleNotice_HideNotice);
			this._sleNotice.LearnMoreClicked += new System.EventHandler(this._sleNotice_LearnMoreClicked);
			// 
			// _tabs
			// 
			this._tabs.BackColorInternal = System.Drawing.Color.Transparent;
			this._tabs.Controls.Add(this.ultraTabSharedControlsPage1);
			this._tabs.Controls.Add(this._basicOptionsPage);
			this._tabs.Controls.Add(this._trialPage);
			this._tabs.Controls.Add(this._registrationPage);
			this._tabs.Controls.Add(this._useTimeLimitPage);
			this._tabs.Controls.Add(this._hardwareLockingPage);
			this._tabs.Controls.Add(this._licenseServerPage);
			this._tabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tabs.Location = new System.Drawing.Point(8, 54);
			this._tabs.Name = "_tabs";
			this._tabs.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this._tabs.Size = new System.Drawing.Size(992, 608);
			this._tabs.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.WindowsXPTabDropdownList;
			this._tabs.TabIndex = 2;
			this._tabs.TabPadding = new System.Drawing.Size(15, 6);
			ultraTab1.Key = "Basic Options";
			ultraTab1.TabPage = this._basicOptionsPage;
			ultraTab1.Text = "Basic Options";
			ultraTab1.ToolTipText = "Testing";
			_uiProductTrial.Key = "Trial/Evaluation";
			_uiProductTrial.TabPage = this._trialPage;
			_uiProductTrial.Text = "Trial/Evaluation";
			_uiRegistration.Key = "Registration";
			_uiRegistration.TabPage = this._registrationPage;
			_uiRegistration.Text = "Registration";
			uiUsageLimits.Key = "Time/Use Limits";
			uiUsageLimits.TabPage = this._useTimeLimitPage;
			uiUsageLimits.Text = "Time/Use Limits";
			_activationTab.Key = "Hardware Locking";
			_activationTab.TabPage = this._hardwareLockingPage;
			_activationTab.Text = "Hardware Locking";
			_remoteMonitoringUi.Key = "Remote Monitoring";
			_remoteMonitoringUi.TabPage = this._licenseServerPage;
			_remoteMonitoringUi.Text = "Remote Monitoring";
			this._tabs.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            _uiProductTrial,
            _uiRegistration,
            uiUsageLimits,
            _activationTab,
            _remoteMonitoringUi});
			this._tabs.TabStop = false;
			this._tabs.SelectedTabChanging += new Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventHandler(this._tabs_SelectedTabChanging);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(988, 572);
			// 
			// _templateMapper
			// 
			this._templateMapper.ObjectInstance = null;
			this._templateMapper.ObjectSource = typeof(ZaltaVex.Licensing.v5.SecureLicense);
			this._templateMapper.ValidateMode = Elrora.Shared.ValidateMode.OnPropertyChanging;
			this._templateMapper.WrapperType = typeof(DataChangeWrapper);
			this._templateMapper.DataError += new Elrora.Shared.DataHandler(this._templateMapper_DataError);
			this._templateMapper.DataValidation += new Elrora.Shared.DataHandler(this._templateMapper_DataValidation);
			// 
			// SimpleLicenseEditorControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this._tabs);
			this.Controls.Add(this._sleNotice);
			this.Name = "SimpleLicenseEditorControl";
			this.Size = new System.Drawing.Size(1008, 674);
			this.Controls.SetChildIndex(this._sleNotice, 0);
			this.Controls.SetChildIndex(this._tabs, 0);
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			this._basicOptionsPage.ResumeLayout(false);
			this._basicOptionsGradient.ResumeLayout(false);
			this._basicOptionsGradient.PerformLayout();
			this._primarySelectionGroup.ResumeLayout(false);
			this._primarySelectionGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._purchaseUrlText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseServerUrlText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._assemblyVersionMaxText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._assemblyVersionMinText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._eulaResourceText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._editionsList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._editionsCollection)).EndInit();
			this._trialPage.ResumeLayout(false);
			this._trialGradient.ResumeLayout(false);
			this._trialGradient.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._bitmapResourceText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._logoResourceText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._trialDelayText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._trialGuiSelection)).EndInit();
			this._registrationPage.ResumeLayout(false);
			this._registrationGradient.ResumeLayout(false);
			this._registrationGradient.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._registrationLogoResourceText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationReminderPeriodText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationFollowUpUrlText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationFieldList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._registrationFieldsCollection)).EndInit();
			this._useTimeLimitPage.ResumeLayout(false);
			this._usageGradient.ResumeLayout(false);
			this._usageGradient.PerformLayout();
			this._useTable.ResumeLayout(false);
			this._useLimitGroup.ResumeLayout(false);
			this._useLimitHeader.ResumeLayout(false);
			this._useLimitHeader.PerformLayout();
			this._timeLimitGroup.ResumeLayout(false);
			this._timeLimitHeader.ResumeLayout(false);
			this._hardwareLockingPage.ResumeLayout(false);
			this._activatinGradient.ResumeLayout(false);
			this._activatinGradient.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._activationDelayText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._activationGuiSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._activationProfileList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._activationProfileCollection)).EndInit();
			this._licenseServerPage.ResumeLayout(false);
			this._licenseServerGradient.ResumeLayout(false);
			this._licenseServerGradient.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._licenseServersText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseServerPeriodText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._licenseServerPeriodUnitSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._sleNotice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tabs)).EndInit();
			this._tabs.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private ZaltaVex.AppDom.v5.Grid _editionsList;
		private Elrora.Shared.CollectionMapper _editionsCollection;
		private Elrora.Shared.ObjectMapper _templateMapper;
		private ZaltaVex.AppDom.v5.NavHeaderPanel _editionsHeader;
		private ZaltaVex.AppDom.v5.SizeableLabel _eulaResourceLabel;
		private ZaltaVex.AppDom.v5.HeaderPanel _commonPropertiesHeader;
		private ResourceTextBox _eulaResourceText;
		private ZaltaVex.AppDom.v5.SizeableLabel _purchaseUrlLabel;
		private ZaltaVex.AppDom.v5.OfficeTextBox _purchaseUrlText;
		private ZaltaVex.AppDom.v5.SizeableLabel _trialGuiLabel;
		private ZaltaVex.AppDom.v5.OfficeComboBox _trialGuiSelection;
		private ZaltaVex.AppDom.v5.SizeableLabel _trialDelaySecondsLabel;
		private ZaltaVex.AppDom.v5.SizeableLabel _disableTrialLabel;
		private ZaltaVex.AppDom.v5.OfficeNumericEditor _trialDelayText;
		private System.Windows.Forms.CheckBox _allowTrialExtensionOption;
		private ZaltaVex.AppDom.v5.SizeableLabel _bitmapResourceLabel;
		private ZaltaVex.AppDom.v5.SizeableLabel _logoResourceLabel;
		private ZaltaVex.AppDom.v5.SizeableLabel _assemblyVersionAttribute;
		private ZaltaVex.AppDom.v5.OfficeTextBox _assemblyVersionMaxText;
		private ZaltaVex.AppDom.v5.SizeableLabel _assemblyVersionLabel2;
		private ZaltaVex.AppDom.v5.OfficeTextBox _assemblyVersionMinText;
		private ZaltaVex.AppDom.v5.SizeableLabel _licenseServerUrlLabel;
		private ZaltaVex.AppDom.v5.OfficeTextBox _licenseServerUrlText;
		private Elrora.Shared.SkinnedButton _createServer;
		private System.Windows.Forms.CheckBox _licenseServerOption;
		private Elrora.Shared.SkinnedButton _jumpToTimePage;
		private Elrora.Shared.SkinnedButton _jumpToUsePage;
		private ZaltaVex.AppDom.v5.HeaderPanel _additionalRestrictionsHeader;
		private Elrora.Shared.SkinnedButton _jumpToHardwarePage;
		private Elrora.Shared.SkinnedButton _jumpToLicenseServerPage;
		private Elrora.Shared.SkinnedButton _jumpToTrialPage;
		private Elrora.Shared.SkinnedButton _jumpToRegistrationPage;
		private System.Windows.Forms.CheckBox _activationOption;
		private System.Windows.Forms.CheckBox _limitTimeOption;
		private System.Windows.Forms.CheckBox _limitUseOption;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _basicOptionsPage;
		private System.Windows.Forms.Panel _basicOptionsGradient;
		private ZaltaVex.AppDom.v5.NavHeaderPanel _registrationFieldsHeader;
		private ZaltaVex.AppDom.v5.HeaderPanel _registrationFormHeader;
		private ZaltaVex.AppDom.v5.OfficeNumericEditor _registrationReminderPeriodText;
		private UriTextBox _registrationFollowUpUrlText;
		private ZaltaVex.AppDom.v5.SizeableLabel _registrationReminderPeriodDaysLabel;
		private System.Windows.Forms.CheckBox _registrationShowFormOption;
		private ZaltaVex.AppDom.v5.SizeableLabel _registrationFollowUpUrlLabel;
		private System.Windows.Forms.CheckBox _registrationServerOption;
		private ZaltaVex.AppDom.v5.SizeableLabel _registrationLogoResource;
		private System.Windows.Forms.CheckBox _registrationContinueServerOption;
		private System.Windows.Forms.CheckBox _registrationRequiredOption;
		private System.Windows.Forms.CheckBox _registrationShowActivationOption;
		private ZaltaVex.AppDom.v5.Grid _registrationFieldList;
		private Elrora.Shared.CollectionMapper _registrationFieldsCollection;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _useTimeLimitPage;
		private System.Windows.Forms.Panel _usageGradient;
		private System.Windows.Forms.Panel _useLimitGroup;
		private ZaltaVex.AppDom.v5.HeaderPanel _useLimitHeader;
		private System.Windows.Forms.CheckBox _useLimitOption;
		private UseLimitEditorControl _useLimitEditor;
		private System.Windows.Forms.Panel _timeLimitGroup;
		private ZaltaVex.AppDom.v5.HeaderPanel _timeLimitHeader;
		private System.Windows.Forms.CheckBox _timeLimitOption;
		private TimeLimitEditorControl _timeLimitEditor;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _trialPage;
		private System.Windows.Forms.Panel _trialGradient;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _registrationPage;
		private System.Windows.Forms.Panel _registrationGradient;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _hardwareLockingPage;
		private System.Windows.Forms.Panel _activatinGradient;
		private System.Windows.Forms.CheckBox _activationHideManualOption;
		private UseLimitEditorControl _trialUseEditor;
		private TimeLimitEditorControl _trialTimeEditor;
		private System.Windows.Forms.CheckBox _limitTrialTimeOption;
		private System.Windows.Forms.CheckBox _trialUseOption;
		private UseLimitEditorControl _activationUseEditor;
		private TimeLimitEditorControl _activationTimeEditor;
		private ZaltaVex.AppDom.v5.OfficeNumericEditor _activationDelayText;
		private ZaltaVex.AppDom.v5.SizeableLabel _activationDelaySecondsLabel;
		private ZaltaVex.AppDom.v5.SizeableLabel _activationGuiLabel;
		private ZaltaVex.AppDom.v5.OfficeComboBox _activationGuiSelect;
		private ZaltaVex.AppDom.v5.SizeableLabel _activationDelayLabel;
		private System.Windows.Forms.CheckBox _activationUseOption;
		private System.Windows.Forms.CheckBox _activationDeactivateOption;
		private System.Windows.Forms.CheckBox _activationTimeOption;
		private System.Windows.Forms.CheckBox _activationByCodeOption;
		private System.Windows.Forms.CheckBox _activationAutomaticallyOption;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _licenseServerPage;
		private System.Windows.Forms.Panel _licenseServerGradient;
		private Elrora.Shared.SkinnedButton _licenseServerCreate;
		private ZaltaVex.AppDom.v5.OfficeTextBox _licenseServersText;
		private ZaltaVex.AppDom.v5.SizeableLabel _licenseServerServersLabel;
		private System.Windows.Forms.RadioButton _licenseServerCheckEachTimeOption;
		private System.Windows.Forms.RadioButton _licenseServerCheckPeriodicOption;
		private ZaltaVex.AppDom.v5.OfficeNumericEditor _licenseServerPeriodText;
		private ZaltaVex.AppDom.v5.OfficeComboBox _licenseServerPeriodUnitSelect;
		private System.Windows.Forms.TableLayoutPanel _useTable;
		private ZaltaVex.AppDom.v5.HeaderPanel _activationHeader;
		private ResourceTextBox _registrationLogoResourceText;
		private ZaltaVex.AppDom.v5.NavHeaderPanel _allowedHardwareProfilesHeader;
		private ZaltaVex.AppDom.v5.Grid _activationProfileList;
		private Elrora.Shared.CollectionMapper _activationProfileCollection;
		private ZaltaVex.AppDom.v5.SizeableLabel label1;
		private ZaltaVex.AppDom.v5.HeaderPanel _remoteMonitoringHeader;
		private ZaltaVex.AppDom.v5.NoticePanel _sleNotice;
		private ZaltaVex.AppDom.v5.HeaderPanel _activationGracePeriodHeader;
		private System.Windows.Forms.CheckBox _activationAllowGraceExtensions;
		private ResourceImagePreviewControl _registrationLogoPreview;
		private ZaltaVex.AppDom.v5.Controls.PrimaryTabControl _tabs;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private ZaltaVex.AppDom.v5.HeaderPanel headerPanel1;
		private ResourceImagePreviewControl _trialSplashPreview;
		private ResourceTextBox _bitmapResourceText;
		private ResourceImagePreviewControl _trialLogoPreview;
		private ResourceTextBox _logoResourceText;
		private Elrora.Shared.Skinning.SkinnedPanel _primarySelectionGroup;
		private System.Windows.Forms.RadioButton _unlockBySerialOption;
		private System.Windows.Forms.RadioButton _issueLicenseUnlockedOption;
		private System.Windows.Forms.CheckBox _provideTrialOption;
		private System.Windows.Forms.CheckBox _askForRegistrationOption;
		private Elrora.Shared.SkinnedButton _jumpToUbsPage;
		private ZaltaVex.AppDom.v5.SizeableLabel sizeableLabel1;
	}
}
