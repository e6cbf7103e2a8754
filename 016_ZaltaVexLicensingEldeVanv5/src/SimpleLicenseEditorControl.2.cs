/*
 * Sets up and refreshes the tabs of a license editor and adds its tooltips. InitializeTab builds
 * an array of ObjectMapper objects the first time a page's limit is found and stores it in
 * _mappers keyed by that page. On every call it points those mappers at a new DataChangeWrapper
 * around the matching limit, after clearing the object instance of every other page's mappers.
 * CheckValues moves all stored mappers to manual validation for the length of its checks, and a
 * finally block returns them to DataError mode. InitializeTips starts a background thread that
 * waits, moves to the UI thread and attaches the tooltip texts.
 */
using System;

using System.Collections;
using System.Collections.Specialized;
using ZaltaVex.Licensing.v5;

using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using ZaltaVex.AppDom.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5 {
  public partial class SimpleLicenseEditorControl : BaseEditorControl {

    #region Init Tab

    /// <summary>
    /// Sets up one tab page. A hidden page is skipped unless force is true. When the limit a page
    /// needs is missing, the page's first child control is disabled, an error is shown and the
    /// method returns before the caching step at the end. Any mappers built during that call are
    /// dropped, so the next call starts again with isFirst true.
    /// </summary>
    private void InitializeTab(UltraTabPageControl page, bool force) {
      if (!page.Visible && !force) // wait to initialize until shown
        return;

      // Yields null when the page has no entry yet or its value is not an ObjectMapper array.
      ObjectMapper[] mappers = _mappers[page] as ObjectMapper[];
      ObjectMapper mapper;
      // An empty stored array counts as a first run, just as a missing one does.
      bool isFirst = (mappers == null) || (mappers.Length == 0);

      // Only the other pages are cleared here. This page's own mappers keep their old instance
      // until the branch below gives them a new wrapper.
      foreach (DictionaryEntry kp in _mappers) { // must clear object instance before creating a new license
        if (kp.Key != page && kp.Value != null) {
          ObjectMapper[] mm = kp.Value as ObjectMapper[];
          if (mm != null)
            foreach (ObjectMapper m in mm)
              m.ObjectInstance = null;
        }
      }

      // The license server page uses a single mapper. Both the period text box and the unit
      // selector are mapped to the same CachePeriodLength property.
      if (page == _licenseServerPage) { // License Server
        if (isFirst) {
          mapper = new ObjectMapper();
          mapper.AddMapping(_licenseServerPeriodText, "CachePeriodLength");
          mapper.AddMapping(_licenseServerPeriodUnitSelect, "CachePeriodLength");
          mapper.Format += LicenseServerMapper_Format;
          mapper.Parse += LicenseServerMapper_Parse;
          mapper.DataValidation += LicenseServerMapper_DataValidation;
          mapper.DataError += _templateMapper_DataError;
          mappers = new ObjectMapper[] { mapper };
        }
        else
          mapper = mappers[0];
        // The Limits indexer is looked up by type. The "as" cast gives null when the entry is
        // absent or is not a LicenseServerLimit.
        LicenseServerLimit limit = TemplateLicense.Limits[typeof (LicenseServerLimit)] as LicenseServerLimit;
        if (limit == null) {
          page.Controls[0].Enabled = false;
          ShowError(page, @"Cannot find license server limit.");
          return;
        }
        mapper.ObjectInstance = new DataChangeWrapper(limit);
        // The two radio options are not mapped. They are set straight from IsPeriodic and are
        // always opposite to each other.
        _licenseServerCheckEachTimeOption.Checked = !limit.IsPeriodic;
        _licenseServerCheckPeriodicOption.Checked = limit.IsPeriodic;
      } // license server
        else if (page == _trialPage) {
        // Slot 0 is this page's own mapper. Slots 1 and 2 are the mappers exposed by the trial
        // time and trial use sub-editors, so they share the caching and validation mode set at the
        // end of this method.
        if (isFirst) {
          mappers = new ObjectMapper[3];
          mapper = new ObjectMapper();
          mapper.AddMapping(_bitmapResourceText, "BitmapResource");
          mapper.AddMapping(_logoResourceText, "LogoResource");
          mapper.AddMapping(_trialGuiSelection, "ShouldShowForm");
          mapper.AddMapping(_trialDelayText, "ContinueDelay");
          mapper.Format += TrialMapper_Format;
          mapper.Parse += TrialMapper_Parse;
          mapper.DataValidation += TrialMapper_DataValidation;
          mapper.DataError += _templateMapper_DataError;
          mappers[0] = mapper;
          mappers[1] = _trialTimeEditor.Mapper;
          mappers[2] = _trialUseEditor.Mapper;
        }
        // The trial limit comes from RegisterLicense, not TemplateLicense, so RegisterLicense is
        // resolved first. A null RegisterLicense leads to the missing-limit error path.
        ResolveRegisterLicense();
        TrialLimit trial = null;
        if (RegisterLicense != null)
          trial = RegisterLicense.Limits[typeof (TrialLimit)] as TrialLimit;
        if (trial == null) {
          page.Controls[0].Enabled = false;
          ShowError(page, @"Cannot find trial limit.");
          return;
        }
        // No local mapper is assigned in this branch, so the wrapper is set through the array slot
        // directly.
        mappers[0].ObjectInstance = new DataChangeWrapper(trial);
        _bitmapResourceText.Limit = trial;
        _logoResourceText.Limit = trial;
        _trialLogoPreview.License = RegisterLicense;
        _trialSplashPreview.License = RegisterLicense;
        // The time and use limits are nested inside the trial limit. Each checkbox shows whether
        // its nested limit exists, and the matching editor still receives the limit when it is
        // null. A null path prefix is passed here, while the other pages pass a prefix string.
        TimeLimit tlimit = trial.Limits[typeof (TimeLimit)] as TimeLimit;
        _limitTrialTimeOption.Checked = tlimit != null;
        _trialTimeEditor.SetLimit(tlimit, this, null);
        UseLimit ulimit = trial.Limits[typeof (UseLimit)] as UseLimit;
        _trialUseOption.Checked = ulimit != null;
        _trialUseEditor.SetLimit(ulimit, this, null);
        // Builds a three-state value over the extendable nested limits. Take three limits with
        // CanExtend true, false and true: canExtend becomes true and alwaysCanExtend becomes
        // false, so the box is Indeterminate. When no limit can extend, or there are none at all,
        // canExtend stays false and the box is Unchecked.
        bool canExtend = false, alwaysCanExtend = true;
        foreach (Limit l in trial.Limits.FindExtendableLimits()) {
          IExtendableLimit ext = (IExtendableLimit) (object) l; // cast to interface to make VB recognize property
          if (ext.CanExtend)
            canExtend = true;
          else
            alwaysCanExtend = false;
        }
        _allowTrialExtensionOption.CheckState = !canExtend ? CheckState.Unchecked : alwaysCanExtend ? CheckState.Checked : CheckState.Indeterminate;
      } // trial page
        else if (page == _registrationPage) {
        if (isFirst) {
          mapper = new ObjectMapper();
          mapper.AddMapping(_registrationLogoResourceText, "LogoResource");
          mapper.AddMapping(_registrationFollowUpUrlText, "FollowUpUrl");
          // The three-argument form names which control property follows the limit property, such
          // as Checked or Enabled.
          mapper.AddMapping(_registrationContinueServerOption, "CanSkipServer", "Checked");
          mapper.AddMapping(_registrationShowActivationOption, "ShowActivationOption", "Checked");
          mapper.AddMapping(_registrationReminderPeriodText, "ReminderPeriod");
          mapper.AddMapping(_registrationShowFormOption, "AutoShowForm", "Checked");
          // The reminder period text box and its label are also bound to AutoShowForm through
          // Enabled. They are only usable while the form is set to show on its own.
          mapper.AddMapping(_registrationReminderPeriodText, "AutoShowForm", "Enabled");
          mapper.AddMapping(_registrationReminderPeriodDaysLabel, "AutoShowForm", "Enabled");
          // IsMandatory drives both the checked state and the enabled state of the same option.
          mapper.AddMapping(_registrationRequiredOption, "IsMandatory", "Checked");
          mapper.AddMapping(_registrationRequiredOption, "IsMandatory", "Enabled");
          mapper.Format += RegistrationMapper_Format;
          mapper.Parse += RegistrationMapper_Parse;
          mapper.DataValidation += RegistrationMapper_DataValidation;
          mapper.DataError += _templateMapper_DataError;
          mappers = new ObjectMapper[] { mapper };
        }
        else
          mapper = mappers[0];
        ResolveRegisterLicense();
        RegistrationLimit limit;
        // With serial unlocking, the registration limit is read from the resolved
        // _registerLicense, and a null license there yields a null limit. Otherwise it is read
        // from the template license.
        if (TemplateLicense.CanUnlockBySerial)
          limit = _registerLicense == null ? null : _registerLicense.Limits[typeof (RegistrationLimit)] as RegistrationLimit;
        else
          limit = TemplateLicense.Limits[typeof (RegistrationLimit)] as RegistrationLimit;
        if (limit == null) {
          page.Controls[0].Enabled = false;
          ShowError(page, @"Cannot find registration limit.");
          return;
        }
        mapper.ObjectInstance = new DataChangeWrapper(limit);
        _registrationLogoPreview.License = _registerLicense;
        _registrationFollowUpUrlText.Limit = limit;
        _registrationLogoResourceText.Limit = limit;
        // Server use is not mapped. It is inferred as on when the limit has one or more servers,
        // and the continue-without-server option is enabled only in that case.
        _registrationServerOption.Checked = (limit.Servers.Count > 0);
        _registrationContinueServerOption.Enabled = _registrationServerOption.Checked;
        // The field list is rebuilt on each call between BeginUpdate and EndUpdate. It always
        // starts with three newly created fields for name, organization and serial number. The
        // limit's own custom fields follow in their stored order.
        _registrationFieldsCollection.BeginUpdate();
        _registrationFieldsCollection.Clear();
        _registrationFieldsCollection.Add(new CustomRegistrationField("Name", "Name", CustomFieldType.Text, null));
        _registrationFieldsCollection.Add(new CustomRegistrationField("Organization", "Organization", CustomFieldType.Text, null));
        _registrationFieldsCollection.Add(new CustomRegistrationField("SerialNumber", "Serial Number", CustomFieldType.Text, null));
        foreach (CustomRegistrationField field in limit.CustomFields)
          _registrationFieldsCollection.Add(field);
        _registrationFieldsCollection.EndUpdate();
      } // registration page
        else if (page == _useTimeLimitPage) {
        if (isFirst) {
          mappers = new ObjectMapper[5];
          mappers[0] = _timeLimitEditor.Mapper;
          mapper = new ObjectMapper();
          mapper.DataError += _templateMapper_DataError;
          mappers[1] = mapper;
          mappers[2] = _useLimitEditor.Mapper;
          mapper = new ObjectMapper();
          mapper.DataError += _templateMapper_DataError;
          mappers[3] = mapper;
          mapper = new ObjectMapper();
          mappers[4] = mapper;
          mapper.DataError += _templateMapper_DataError;
        }
        TimeLimit limit = TemplateLicense.Limits[typeof (TimeLimit)] as TimeLimit;
        // The prefix string tells the editor where its limit sits on the license. A missing limit
        // does not trigger the error path on this page: the editor is disabled, the mapper
        // instance becomes null, and the mappers are still cached.
        _timeLimitEditor.SetLimit(limit, this, @"License.Limits[""#Time""].");
        _timeLimitEditor.Enabled = (limit != null);
        mappers[1].ObjectInstance = limit == null ? null : new DataChangeWrapper(limit);
        UseLimit usermit = TemplateLicense.Limits[typeof (UseLimit)] as UseLimit;
        _useLimitEditor.SetLimit(usermit, this, @"License.Limits[""#Use""].");
        _useLimitEditor.Enabled = (usermit != null);
        mappers[3].ObjectInstance = usermit == null ? null : new DataChangeWrapper(usermit);
      } // time limit
        else if (page == _hardwareLockingPage) {

        if (isFirst) {
          mappers = new ObjectMapper[3];
          mapper = new ObjectMapper();
          mapper.AddMapping(_activationGuiSelect, "ShouldShowForm");
          mapper.AddMapping(_activationDelayText, "ContinueDelay");
          // The delay text box is enabled according to ShouldShowForm. The hide-manual option
          // below is enabled only while CanActivateByCode is set.
          mapper.AddMapping(_activationDelayText, "ShouldShowForm", "Enabled");
          mapper.AddMapping(_activationAutomaticallyOption, "AutoActivate", "Checked");
          mapper.AddMapping(_activationByCodeOption, "CanActivateByCode", "Checked");
          mapper.AddMapping(_activationHideManualOption, "HideManualButton", "Checked");
          mapper.AddMapping(_activationHideManualOption, "CanActivateByCode", "Enabled");
          mapper.AddMapping(_activationDeactivateOption, "CanDeactivate", "Checked");
          mapper.Format += ActivationMapper_Format;
          mapper.Parse += ActivationMapper_Parse;
          mapper.DataValidation += ActivationMapper_DataValidation;
          mapper.DataError += _templateMapper_DataError;
          mappers[0] = mapper;
          mappers[1] = _activationTimeEditor.Mapper;
          mappers[2] = _activationUseEditor.Mapper;
        }
        ResolveRegisterLicense();
        ActivationLimit alimit = null;

        alimit = TemplateLicense.Limits[typeof (ActivationLimit)] as ActivationLimit;

        if (alimit == null) {
          page.Controls[0].Enabled = false;
          ShowError(page, @"Cannot find activation limit.");
          return;
        }
        mappers[0].ObjectInstance = new DataChangeWrapper(alimit);
        TimeLimit tlimit = alimit.Limits[typeof (TimeLimit)] as TimeLimit;
        _activationTimeOption.Checked = tlimit != null;
        // The nested prefix points at the time limit inside the activation limit, unlike the
        // top-level prefix used on the time/use page.
        _activationTimeEditor.SetLimit(tlimit, this, @"License.Limits[""#Activation""].Limits[""#Time""].");
        UseLimit ulimit = alimit.Limits[typeof (UseLimit)] as UseLimit;
        _activationUseOption.Checked = ulimit != null;
        _activationUseEditor.SetLimit(ulimit, this, @"License.Limits[""#Activation""].Limits[""#Use""].");
        // The profile list is cleared and refilled from the limit's profiles on every call. Edits
        // held only in the list before this call are replaced.
        _activationProfileCollection.BeginUpdate();
        _activationProfileCollection.Clear();
        foreach (ActivationProfile profile in alimit.Profiles)
          _activationProfileCollection.Add(profile);
        _activationProfileCollection.EndUpdate();
        // Uses the same three-state rule as the trial page, applied to the activation limit's
        // nested extendable limits.
        bool canExtend = false, alwaysCanExtend = true;
        foreach (Limit l in alimit.Limits.FindExtendableLimits()) {
          IExtendableLimit ext = (IExtendableLimit) (object) l; // cast to interface to make VB recognize property
          if (ext.CanExtend)
            canExtend = true;
          else
            alwaysCanExtend = false;
        }
        _activationAllowGraceExtensions.CheckState = !canExtend ? CheckState.Unchecked : alwaysCanExtend ? CheckState.Checked : CheckState.Indeterminate;
      }// hardware locking
      // Reached only when no branch returned early. mappers stays null for a page that matches
      // none of the branches, so nothing is stored for it. DataError is the same mode that
      // EnableMappers(false) restores.
      if (isFirst && mappers != null) {
        foreach (ObjectMapper km in mappers)
          km.ValidateMode = ValidateMode.DataError;
        _mappers[page] = mappers;
      }
    } // init tab
    #endregion

    /// <summary>
    /// Returns true only for a visible page with a stored mapper array in which at least one mapper
    /// has an object instance. InitializeTab clears the instances of other pages, so this normally
    /// marks the page that was initialized last.
    /// </summary>
    public bool IsMappingTab(UltraTabPageControl page) {
      if (page == null)
        return false;
      if (!page.Visible)
        return false;
      ObjectMapper[] mappers = _mappers[page] as ObjectMapper[];
      if (mappers == null)
        return false;
      foreach (ObjectMapper mapper in mappers)
        if (mapper.ObjectInstance != null)
          return true;
      return false;
    }

    /// <summary>
    /// The finally block restores DataError mode even when the base check fails or throws. The
    /// server check requires EditorState to be a StringDictionary. It fails validation when a
    /// LicenseServerLimit exists but no Servers entry is stored and the user answers anything other
    /// than No.
    /// </summary>
    public override bool CheckValues() {
      try {
        EnableMappers(true);
        if (!base.CheckValues())
          return false;
        if (TemplateLicense.Limits[typeof (LicenseServerLimit)] != null && ((StringDictionary) TemplateLicense.EditorState)["Servers"] == null)
          if (ConfirmValue("NoServers", _licenseServersText, _basicOptionsPage, "You have indicated that a server should be contacted during license validation but have not provided any server addresses. Would you like to do that now?") != DialogResult.No)
            return false;
        return true;
      }
      finally {
        EnableMappers(false);
      }
    }

    /// <summary>
    /// Shows a Yes/No/Cancel question with No as the default button. Yes moves to the given tab,
    /// and focuses the given control when one is passed, but only if the tab collection contains
    /// that page. Any result other than Yes or No is reported as Cancel.
    /// </summary>
    public DialogResult ConfirmValue(string id, Control control, UltraTabPageControl page, string message) {
      switch (MessageBoxEx.Show(this, id, message, null, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxExOptions.SuppressTell, null)) {
        case DialogResult.Yes:
          if (page != null && _tabs.Contains(page)) {
            _tabs.SelectedTab = page.Tab;
            if (control != null)
              control.Select();
          }
          return DialogResult.Yes;
        case DialogResult.No:
          return DialogResult.No;
        default:
          return DialogResult.Cancel;
      }
    }

    /// <summary>
    /// Passing true sets every stored mapper to Manual and passing false sets them to DataError.
    /// Only pages that have already cached mappers through InitializeTab are affected.
    /// </summary>
    public void EnableMappers(bool enabled) {
      _templateMapper.ValidateMode = ValidateMode.Manual;
      foreach (DictionaryEntry kp in _mappers) {
        foreach (ObjectMapper m in kp.Value as ObjectMapper[])
          m.ValidateMode = enabled ? ValidateMode.Manual : ValidateMode.DataError;
      }
    }

    /// <summary>
    /// A background thread does not keep the process alive on exit. The below-normal priority keeps
    /// it from competing with the UI while the editor loads.
    /// </summary>
    public void InitializeTips() {
      new System.Threading.Thread(new System.Threading.ThreadStart(InitializeTipsInternal)) { Name = "Lazy Editor Init", IsBackground = true, Priority = System.Threading.ThreadPriority.BelowNormal }.Start();
    }

    /// <summary>
    /// On the worker thread, the method sleeps two seconds and then calls itself on the UI thread
    /// through Invoke. An ObjectDisposedException inside the call, or an InvalidOperationException
    /// from Invoke when the control has no usable handle, is swallowed so that closing the editor
    /// during the delay causes no error. InvokeRequired is false while no window handle exists yet,
    /// so the worker thread itself can reach the code below.
    /// </summary>
    private void InitializeTipsInternal() {
      if (InvokeRequired) {
        System.Threading.Thread.Sleep(2000);
        try {
          Invoke((MethodInvoker) (()=> {
                                   try { InitializeTipsInternal(); }
                                   catch (ObjectDisposedException) { }
                                 }));
        }
        catch (InvalidOperationException) { }
        return;
      }
      if (IsDisposed)
        return;
      // Waits in 100 ms steps until a handle exists or the control is visible.
      while (!IsHandleCreated && !Visible)
        System.Threading.Thread.Sleep(100);
      // Each call attaches a user-facing tooltip text to one control.
      InfoTip.SetPowerTip(_eulaResourceText, "Address where the End User License Agreement can be read.");
      InfoTip.SetPowerTip(_licenseServerUrlText, "Pipe (|) separated list of servers to use for license validation and registration.");
      InfoTip.SetPowerTip(_purchaseUrlText, "Address where the user can purchase a fully licensed version of the software.");
      InfoTip.SetPowerTip(_unlockBySerialOption, "Use the standard serial number unlocking system and optionally provide an initial trial period.");
      InfoTip.SetPowerTip(_provideTrialOption, "Allow the user to evaluate the software before purchasing.");
      InfoTip.SetPowerTip(_issueLicenseUnlockedOption, "Issue a license file that the use installs that contains unique license information about the user already added. Registration is not required.");
      InfoTip.SetPowerTip(_askForRegistrationOption, "Ask for the user the license is issued to for their contact and registration information during license validation.");
      InfoTip.SetPowerTip(_activationOption, "After the user has installed a fully licensed version of the software, tie it to their machine hardware so that it cannot be used on any other machines.");
      InfoTip.SetPowerTip(_licenseServerOption, "Monitor the use of the license remotely and optionally update or disable the license.");
      InfoTip.SetPowerTip(_limitTimeOption, "Limit how long the fully licensed version of the software can run and optionally provide extensions. Use to create a subscription model.");
      InfoTip.SetPowerTip(_limitUseOption, "Limit how many times the fully license version of the software can be used and optionally provide extensions. Use to create a subscription model.");
      InfoTip.SetPowerTip(_editionsList, "Lists the product editions. Editions can be used to provide different versions of the software with different features without compiling different releases. Also lets the user upgrade at any time.");
      InfoTip.SetPowerTip(_createServer, "Generate the code and files needed to implement a licensing server for validating licenses, activation and more.");
      InfoTip.SetPowerTip(_licenseServerCreate, "Generate the code and files needed to implement a licensing server for validating licenses, activation and more.");
      InfoTip.SetPowerTip(_jumpToHardwarePage, "Jump to the hardware locking settings.");
      InfoTip.SetPowerTip(_jumpToLicenseServerPage, "Jump to the license server settings.");
      InfoTip.SetPowerTip(_jumpToRegistrationPage, "Jump to the registration settings.");
      InfoTip.SetPowerTip(_jumpToTimePage, "Jump to the time limit settings.");
      InfoTip.SetPowerTip(_jumpToTrialPage, "Jump to the trial settings.");
      InfoTip.SetPowerTip(_jumpToUbsPage, "Jump to the unlock by serial settings.");
      InfoTip.SetPowerTip(_jumpToUsePage, "Jump to the use settings.");
      InfoTip.SetPowerTip(_assemblyVersionMinText, "The minimum assembly version to accept.");
      InfoTip.SetPowerTip(_assemblyVersionMaxText, "The maximum assembly version to accept.");
      // The same logo description is used for the registration logo and the trial logo resource
      // controls.
      string classResourceText = "Address where the logo can be found. The image can be up to 130x115 and may contain transparency.";
      InfoTip.SetPowerTip(_registrationLogoResource, classResourceText);
      InfoTip.SetPowerTip(_logoResourceText, classResourceText);
      InfoTip.SetPowerTip(_trialGuiSelection, "Select when the trial form should be displayed to the user.");
      InfoTip.SetPowerTip(_trialDelayText, "The amount of time in seconds to disable the \"Try\" button before letting the user continue using the software.");
      InfoTip.SetPowerTip(_bitmapResourceText, "Address of an image to display in the main section of the trial form. The image should be 482x389 and may contain transparency.");
      InfoTip.SetPowerTip(_logoResourceText, "Address where the logo can be found. The image can be up to 130x115 and may contain transparency.");
      InfoTip.SetPowerTip(_limitTrialTimeOption, "Select to set the period of time that the user can evaluate the trial version.");
      // The sub-editors add tooltips for their own controls through the same InfoTip instance.
      _trialTimeEditor.InitTips(InfoTip);
      InfoTip.SetPowerTip(_trialUseOption, "Select to set the number of times the software can be used to evaluate the trial version.");
      _trialUseEditor.InitTips(InfoTip);
      InfoTip.SetPowerTip(_allowTrialExtensionOption, "Select to enable the trial period to be extended after the trial period has expired.");
      InfoTip.SetPowerTip(_registrationRequiredOption, "Select to require registration when the license is not unlocked with a serial number.");
      InfoTip.SetPowerTip(_registrationShowFormOption, "Select to automatically display the registration form during validation. If not selected the form must be displayed manually by user request or via code.");
      InfoTip.SetPowerTip(_registrationReminderPeriodText, "The number of days before the user is prompted to register their license again after selecting \"Register Later\".");
      InfoTip.SetPowerTip(_registrationShowActivationOption, "Selecting this option will add a text box to the registration form to let the user automatically activate their license when online.");
      InfoTip.SetPowerTip(_registrationServerOption, "Select to report the registration details to the license server when the license is registered.");
      InfoTip.SetPowerTip(_registrationContinueServerOption, "Select to allow registration to continue if the server cannot be contacted.");
      InfoTip.SetPowerTip(_registrationFieldList, "Collection of fields to display on the registration form.");
      InfoTip.SetPowerTip(_registrationFollowUpUrlText, "URL of a web page to open in the user's browser after registration has completed.");
      InfoTip.SetPowerTip(_timeLimitOption, "Select to limit the amount of time the software can be used.");
      InfoTip.SetPowerTip(_useLimitOption, "Select to limit the number of times the software can be used.");
      InfoTip.SetPowerTip(_activationGuiSelect, "Select when the activation form should be displayed.");
      InfoTip.SetPowerTip(_activationDelayText, "The number of seconds to disable the \"Activate Later\" option.");
      InfoTip.SetPowerTip(_activationAutomaticallyOption, "Select to attempt to activate a license with a license server automatically without prompting the user.");
      InfoTip.SetPowerTip(_activationByCodeOption, "Select to allow the user to enter a code to activate the software on their machine.");
      InfoTip.SetPowerTip(_activationHideManualOption, "Select to hide the \"Activate Manually\" button. The user must press F7 to enter the code.");
      InfoTip.SetPowerTip(_activationDeactivateOption, "Select to allow the user to de-activate the software and install it on another machine.");
      InfoTip.SetPowerTip(_activationProfileList, "List of profiles that can be activated. Add multiple profiles if the user is allowed to install the license on multiple machines.");
      InfoTip.SetPowerTip(_activationTimeOption, "Select to let the user use the software for a period of time before requiring them to activate.");
      InfoTip.SetPowerTip(_activationUseOption, "Select to let the user use the software a specific number of times before requiring them to activate.");
      InfoTip.SetPowerTip(_activationAllowGraceExtensions, "Select to let the user extend the grace period by entering a code or connecting to a server.");
      InfoTip.SetPowerTip(_licenseServersText, "Pipe (|) separated list of servers to use for license validation and management.");
      InfoTip.SetPowerTip(_licenseServerCheckEachTimeOption, "Select to connect to the license server and validate the license each time the software is used.");
      InfoTip.SetPowerTip(_licenseServerCheckPeriodicOption, "Select to only check with the license server periodically.");
      InfoTip.SetPowerTip(_licenseServerPeriodText, "The amount of time to wait between attempts to contact the server.");
    }
  }
}
