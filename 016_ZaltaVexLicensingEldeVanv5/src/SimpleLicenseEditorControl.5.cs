/*
 * Handles the option clicks, data-mapper events and registration-field grid events of a license
 * editor control, turning each UI change into a change to limits. Registration settings live in
 * one of two places: when TemplateLicense.CanUnlockBySerial holds, they are on _registerLicense
 * and handlers edit them directly. Otherwise they are on the template, and handlers send
 * ChangeInstruction lists through ApplyChange, showing any error text it returns. Trial, trial-use
 * and trial-time limits that are switched off are kept in _saved so switching them back on
 * restores their earlier settings. Format and Parse handlers convert values between their stored
 * form and the shape the controls show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabs;
using ZaltaVex.Licensing.EldeVan.v5.Properties;
using Debug = Elrora.Shared.Debug;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public partial class SimpleLicenseEditorControl : ZaltaVex.AppDom.v5.BaseEditorControl
    {
	

		/// <summary>
		/// The handler treats Checked as the state before the click and sets the new state itself,
		/// so the true branch removes the trial and the false branch adds it.
		/// </summary>
		private void _provideTrialOption_Click(object sender, System.EventArgs e)
		{
			if(_provideTrialOption.Checked)
			{
				// Runs first so _registerLicense is set before its Limits are read below.
				ResolveRegisterLicense();

				Limit trialLimit = _registerLicense.Limits[typeof(TrialLimit)];

				if(trialLimit != null)
				{
					// The removed trial limit is kept so that turning the option back on restores
					// its settings instead of a fresh default.
					_saved["Trial"] = trialLimit;
					_registerLicense.Limits.Remove(trialLimit);
					// Type and prefix are reset only while they still hold the trial defaults set
					// in the other branch, so values the user typed are kept; "Evaluation Edition"
					// becomes "[Unlock By Serial Stub]" and a "TRY-" prefix becomes null.
					if(_registerLicense.Type == "Evaluation Edition")
					{
						_registerLicense.Type = "[Unlock By Serial Stub]";
					}
					if(_registerLicense.SerialNumberInfo.Prefix == "TRY-")
					{
						_registerLicense.SerialNumberInfo.Prefix = null;
					}
				}
				_provideTrialOption.Checked = false;
				// Without a trial, registration becomes mandatory and its form shows
				// automatically; the cast expects the register license to hold a
				// RegistrationLimit.
				RegistrationLimit limit = _registerLicense.Limits[typeof(RegistrationLimit)] as RegistrationLimit;
				limit.IsMandatory = true;
				limit.AutoShowForm = true;

				ShowTab(_trialPage, false);
			}
			else
			{
				ResolveRegisterLicense();

				TrialLimit saved = _saved["Trial"] as TrialLimit;

				if(saved == null)
				{
					saved = this.LicenseDocument.CreateDefaultLimit(new TrialLimit()) as TrialLimit;
				}

				// Inserting at index 0 places the trial limit ahead of every other limit in the
				// collection.
				_registerLicense.Limits.Insert(0, saved);
						
				_provideTrialOption.Checked = true;
				ShowTab(_trialPage, true, _registrationPage, _basicOptionsPage);

				// Mirrors the removal branch: a null prefix becomes "TRY-" and the stub type
				// becomes "Evaluation Edition", so toggling twice returns both values to these
				// defaults.
				if(_registerLicense.SerialNumberInfo.Prefix == null)
				{
					_registerLicense.SerialNumberInfo.Prefix = "TRY-";
				}
				if(_registerLicense.Type == "[Unlock By Serial Stub]")
				{
					_registerLicense.Type = "Evaluation Edition";
				}
				// With a trial present, registration becomes optional and its form is not shown
				// automatically.
				RegistrationLimit limit = _registerLicense.Limits[typeof(RegistrationLimit)] as RegistrationLimit;
				limit.IsMandatory = false;
				limit.AutoShowForm = false;
			}
			_registrationRequiredOption.Checked = (_registerLicense == null);
			_registrationRequiredOption.Enabled = false;
			_jumpToTrialPage.Enabled = _provideTrialOption.Checked;
		}

		/// <summary>
		/// ApplyOption adds the limit when the box is Checked and removes it for Unchecked or
		/// Indeterminate, yet the jump link stays enabled for any state except Unchecked.
		/// </summary>
		private void _askForRegistrationOption_Click(object sender, System.EventArgs e)
		{
			ApplyOption("Registration", _registrationPage, new CheckBox[]{_askForRegistrationOption}, new RegistrationLimit(), (_askForRegistrationOption.CheckState == CheckState.Checked) ? EditionAction.Add : EditionAction.Remove);
			_jumpToRegistrationPage.Enabled = !(_askForRegistrationOption.CheckState == CheckState.Unchecked);
		}

		private void _activationOption_Click(object sender, System.EventArgs e)
		{
			ApplyOption("Activation", _hardwareLockingPage, new CheckBox[]{_activationOption}, new ActivationLimit(), (_activationOption.CheckState == CheckState.Checked) ? EditionAction.Add : EditionAction.Remove);
			_jumpToHardwarePage.Enabled = !(_activationOption.CheckState == CheckState.Unchecked);
		}

		private void _licenseServerOption_Click(object sender, System.EventArgs e)
		{
			ApplyOption("Server", _licenseServerPage, new CheckBox[]{_licenseServerOption}, new LicenseServerLimit(), (_licenseServerOption.CheckState == CheckState.Checked) ? EditionAction.Add : EditionAction.Remove);
			_jumpToLicenseServerPage.Enabled = !(_licenseServerOption.CheckState == CheckState.Unchecked);
		}

		private void _limitTimeOption_Click(object sender, EventArgs e)
		{
			// Time and use options pass no page and two check boxes each. The shared use/time tab
			// stays visible while either option is not Unchecked.
			ApplyOption("Time", null, new CheckBox[]{_limitTimeOption, _timeLimitOption}, new TimeLimit(), (_limitTimeOption.CheckState == CheckState.Checked) ? EditionAction.Add : EditionAction.Remove);
			_jumpToTimePage.Enabled = !(_limitTimeOption.CheckState == CheckState.Unchecked);
			ShowTab(_useTimeLimitPage, (_limitTimeOption.CheckState != CheckState.Unchecked || _limitUseOption.CheckState != CheckState.Unchecked));
		}

		private void _limitUseOption_Click(object sender, EventArgs e)
		{
			ApplyOption("Use", null, new CheckBox[]{_limitUseOption, _useLimitOption}, new UseLimit(), (_limitUseOption.CheckState == CheckState.Checked) ? EditionAction.Add : EditionAction.Remove);
			_jumpToUsePage.Enabled = !(_limitUseOption.CheckState == CheckState.Unchecked);
			ShowTab(_useTimeLimitPage, (_limitTimeOption.CheckState != CheckState.Unchecked || _limitUseOption.CheckState != CheckState.Unchecked));
		}

		private void _licenseServerUrlText_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			EditServers(sender as Control);
		}

		private void _purchaseUrlText_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			
			// The "Edit" button opens a URI editor seeded from the template's "PurchaseUrl" editor
			// state and limited to http and https schemes. Any other button opens a preview, but
			// only after the text box passes validation.
			if(e.Button.Key == "Edit")
			{
				using(UriCollectionEditor ed = new UriCollectionEditor(LicenseFile, TemplateLicense.EditorState["PurchaseUrl"], new string[]{"http", "https"}))
				{
					if(ed.ShowDialog(this) == DialogResult.OK)
					{
						string list = ed.GetList();
						// UpdatePurchaseUrl returns error text for the edited list, which is then
						// shown against the purchase URL box.
						string error = UpdatePurchaseUrl(list);

						ShowError(_purchaseUrlText, error);
					}
				}
			}
			else if(ValidateControl(_purchaseUrlText))
			{
				using(ResourcePreviewForm frm = new ResourcePreviewForm(TemplateLicense, TemplateLicense.EditorState["PurchaseUrl"]))
				{
					frm.ShowDialog(this);
				}
			}
		}

		private void _jumpToRegistrationPage_Click(object sender, System.EventArgs e)
		{
			SelectTab(_registrationPage);
		}

		private void _jumpToTrialPage_Click(object sender, System.EventArgs e)
		{
			SelectTab(_trialPage);
		}

		private void _jumpToUsePage_Click(object sender, System.EventArgs e)
		{
			SelectTab(_useTimeLimitPage);
		}

		private void _jumpToHardwarePage_Click(object sender, System.EventArgs e)
		{
			SelectTab(_hardwareLockingPage);
		}

		private void _jumpToLicenseServerPage_Click(object sender, EventArgs e)
		{
			SelectTab(_licenseServerPage);
		}

		private void _licenseServerCreate_Click(object sender, EventArgs e)
		{
			using(ServerWizard wiz = new ServerWizard())
			{
				wiz.ShowDialog(this);
			}
		}

		/// <summary>
		/// Writes IsPeriodic on the template's LicenseServerLimit. The options and the period
		/// inputs change only when ApplyChange returns null, so a rejected change leaves the
		/// controls showing the old mode.
		/// </summary>
		private void _licenseServerCheckEachTimeOption_Click(object sender, EventArgs e)
		{
			string error = ApplyChange(TemplateLicense.Limits[typeof(LicenseServerLimit)], new ChangeInstruction("IsPeriodic", false));
			ShowError(_licenseServerCheckEachTimeOption, error);
			if(error == null)
			{
				_licenseServerCheckEachTimeOption.Checked = true;
				_licenseServerCheckPeriodicOption.Checked = false;
				_licenseServerPeriodText.Enabled = false;
				_licenseServerPeriodUnitSelect.Enabled = false;
			}
		}

		private void _licenseServerCheckPeriodicOption_Click(object sender, EventArgs e)
		{
			string error = ApplyChange(TemplateLicense.Limits[typeof(LicenseServerLimit)], new ChangeInstruction("IsPeriodic", true));
			ShowError(_licenseServerCheckEachTimeOption, error);
			if(error == null)
			{
				// Periodic mode is the only mode in which the period number and unit can be
				// edited.
				_licenseServerCheckEachTimeOption.Checked = false;
				_licenseServerCheckPeriodicOption.Checked = true;
				_licenseServerPeriodText.Enabled = true;
				_licenseServerPeriodUnitSelect.Enabled = true;
			}
		}

		private void _licenseServerPeriodText_ValueChanged(object sender, EventArgs e)
		{
		}

		
		/// <summary>
		/// Only CachePeriodLength and AllowedFailures are checked here, each by applying it to the
		/// template's LicenseServerLimit; ApplyChange's error text becomes e.Error, and other
		/// properties get no error from this handler.
		/// </summary>
		private void LicenseServerMapper_DataValidation(object sender, Elrora.Shared.DataEventArgs e)
		{
			switch(e.Property)
			{
				case "CachePeriodLength":
					e.Error = ApplyChange(TemplateLicense.Limits[typeof(LicenseServerLimit)], new ChangeInstruction("CachePeriodLength", e.Value));
					break;

				case "AllowedFailures":
					e.Error = ApplyChange(TemplateLicense.Limits[typeof(LicenseServerLimit)], new ChangeInstruction("AllowedFailures", e.Value));
					break;
			}
		}
		
		/// <summary>
		/// CachePeriodLength is stored in hours, but the UI splits it into a number and a unit.
		/// When the unit combo is parsed, the number comes from the period text box; otherwise the
		/// typed number is scaled by the combo's text. For example, 3 with "Days" parses to 72, and
		/// 3 with "Hours" stays 3.
		/// </summary>
		private void LicenseServerMapper_Parse(object sender, Elrora.Shared.DataEventArgs e)
		{
			switch(e.Property)
			{
				case "CachePeriodLength":

					if(e.Control as OfficeComboBox != null)
					{
						if(e.Value as string == "Hours")
						{
							e.Value = Convert.ToInt32(_licenseServerPeriodText.Value);
						}
						else
						{
							// Any unit text other than "Hours" is treated as days.
							e.Value = Convert.ToInt32(_licenseServerPeriodText.Value) * 24;
						}
					}
					else if(_licenseServerPeriodUnitSelect.Text == "Days")
					{
						e.Value = Convert.ToInt32(e.Value) * 24;
					}
					break;
			}
		}
		
		/// <summary>
		/// Reverses Parse: a stored period divisible by 24 is shown as days, otherwise as hours.
		/// For example, 72 shows "Days" and 3, while 30 shows "Hours" and leaves 30 unchanged; 0
		/// shows "Days" and 0.
		/// </summary>
		private void LicenseServerMapper_Format(object sender, Elrora.Shared.DataEventArgs e)
		{
			switch(e.Property)
			{
				case "CachePeriodLength":

					int period = (int)e.Value;

					if(e.Control as OfficeComboBox != null)
					{
						if(period % 24 == 0)
						{
							e.Value = "Days";
						}
						else
						{
							e.Value = "Hours";
						}
					}
					else if(e.Control as OfficeNumericEditor != null)
					{
						if(period % 24 == 0)
						{
							e.Value = period / 24;
						}
					}
					break;
			}
		}

		private void TrialMapper_DataValidation(object sender, Elrora.Shared.DataEventArgs e)
		{
		}
		
		/// <summary>
		/// Converts by position: the combo's selected index is cast to ShowFormOption and Format
		/// indexes Items by the enum's integer value, so the combo items must follow the enum's
		/// order.
		/// </summary>
		private void TrialMapper_Parse(object sender, Elrora.Shared.DataEventArgs e)
		{
			switch(e.Property)
			{
				case "ShouldShowForm":
					e.Value = (ShowFormOption)_trialGuiSelection.SelectedIndex;
					break;
			}
		}
		
		private void TrialMapper_Format(object sender, Elrora.Shared.DataEventArgs e)
		{
			switch(e.Property)
			{
				case "ShouldShowForm":
					e.Value = _trialGuiSelection.Items[(int)e.Value];
					break;
			}
		}

		private void _allowTrialExtensionOption_Click(object sender, System.EventArgs e)
		{
			// Sets CanExtend and CanExtendByCode together on the register license's trial limit,
			// addressed by the "#Trial" key, each to the inverse of the current check. The box
			// flips only when ApplyChange returns null.
			string error = ApplyChange(typeof(IExtendableLimit), new SecureLicense[]{_registerLicense}, "Limits[\"#Trial\"]", new ChangeInstruction("CanExtend", !_allowTrialExtensionOption.Checked), new ChangeInstruction("CanExtendByCode", !_allowTrialExtensionOption.Checked));
	
			ShowError(_allowTrialExtensionOption, error);
			if(error == null)
			{
				_allowTrialExtensionOption.Checked = !_allowTrialExtensionOption.Checked;
			}
		}

		/// <summary>
		/// Checked means the trial's use limit is being removed: it is saved under "TrialUse" and
		/// detached from its collection. Unchecking restores the saved limit or a new UseLimit. The
		/// trial limit must already exist, and the trial page is re-initialized afterwards.
		/// </summary>
		private void _trialUseOption_Click(object sender, EventArgs e)
		{
			Limit trial = _registerLicense.Limits[typeof(TrialLimit)];
			Limit limit = trial.Limits[typeof(UseLimit)];

			if(_trialUseOption.Checked)
			{
				_saved["TrialUse"] = limit;
				limit.ParentCollection.Remove(limit);
			}
			else
			{
				limit = _saved["TrialUse"] as Limit;
				if(limit == null)
				{
					limit = new UseLimit();
				}
				trial.Limits.Add(limit);
			}

			InitializeTab(_trialPage, false);
		}

		/// <summary>
		/// Same pattern as the trial use option, using the trial's TimeLimit and the "TrialTime"
		/// key.
		/// </summary>
		private void _limitTrialTimeOption_Click(object sender, EventArgs e)
		{
			Limit trial = _registerLicense.Limits[typeof(TrialLimit)];
			Limit limit = trial.Limits[typeof(TimeLimit)];

			if(_limitTrialTimeOption.Checked)
			{
				_saved["TrialTime"] = limit;
				limit.ParentCollection.Remove(limit);
			}
			else
			{
				limit = _saved["TrialTime"] as Limit;
				if(limit == null)
				{
					limit = new TimeLimit();
				}
				trial.Limits.Add(limit);
			}

			InitializeTab(_trialPage, false);
		}

		/// <summary>
		/// Chooses where registration settings live: on _registerLicense when the template can
		/// unlock by serial, otherwise on the template itself. The result can be null; only
		/// GetValue and SetValue check for that.
		/// </summary>
		private RegistrationLimit GetRegistrationLimit()
		{
			if(TemplateLicense.CanUnlockBySerial)
			{
				return _registerLicense.Limits[typeof(RegistrationLimit)] as RegistrationLimit;
			}
			else
			{
				return TemplateLicense.Limits[typeof(RegistrationLimit)] as RegistrationLimit;
			}
		}

		/// <summary>
		/// A new grid row joins CustomFields directly in serial mode; otherwise it goes through an
		/// Add instruction. Any error text becomes CancelReason, which rejects the row.
		/// </summary>
		private void _registrationFieldsCollection_AfterAddNew(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit limit = GetRegistrationLimit();
			CustomRegistrationField field = e.RootInstance as CustomRegistrationField;

			if(TemplateLicense.CanUnlockBySerial)
			{
				limit.CustomFields.Add(field);
			}
			else
			{
				e.CancelReason = ApplyChange(typeof(RegistrationLimit), new ChangeInstruction("CustomFields", field, CollectionInstruction.Add));
			}
		}

		private void _registrationFieldsCollection_AfterRemove(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit limit = GetRegistrationLimit();
			CustomRegistrationField field = e.RootInstance as CustomRegistrationField;

			// The name is dropped from RequiredFields before the field is removed, so no required
			// entry is left pointing at a deleted field.
			limit.RequiredFields.Remove(field.Name);
			limit.CustomFields.Remove(field);
		}

		/// <summary>
		/// With no registration limit, every property reads false and is marked handled.
		/// </summary>
		private void _registrationFieldsCollection_GetValue(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit limit = GetRegistrationLimit();

			if(limit == null)
			{
				e.Value = false;
				e.Handled = true;
				return;
			}

			CustomRegistrationField field = e.Instance as CustomRegistrationField;

			switch(e.Property)
			{
				// "Required" is not stored on the field. It is derived from whether the field's
				// name is in RequiredFields, and an unnamed field reports false; other properties
				// leave Handled unset.
				case "Required":
					if(field.Name == null)
					{
						e.Value = false;
					}
					else
					{
						e.Value = limit.RequiredFields.Contains(field.Name);
					}
					e.Handled = true;
					break;
			}
		}
		

		private void _registrationFieldsCollection_SetValue(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit limit = GetRegistrationLimit();

			if(limit == null)
			{
				return;
			}
	
			CustomRegistrationField field = e.Instance as CustomRegistrationField;
			
			switch(e.Property)
			{
				case "Required":
					// In serial mode the name is added to or removed from RequiredFields directly;
					// otherwise the same edit is sent as a collection instruction and any error
					// cancels it.
					if(TemplateLicense.CanUnlockBySerial)
					{
						if((bool)e.Value)
						{
							limit.RequiredFields.Add(field.Name);
						}
						else
						{
							limit.RequiredFields.Remove(field.Name);
						}
					}
					else
					{
						e.CancelReason = ApplyChange(typeof(RegistrationLimit), new ChangeInstruction("RequiredFields", field.Name, (bool)e.Value ? CollectionInstruction.Add : CollectionInstruction.Remove));

					}
					e.Handled = true;
					break;

				// In serial mode a rename moves a required field's entry from the old name to the
				// new one so it stays required. Handled stays unset here. Without serial unlocking
				// the rename falls through to the default path.
				case "Name":

					if(TemplateLicense.CanUnlockBySerial)
					{
						if(limit.RequiredFields.Contains(field.Name))
						{
							limit.RequiredFields.Remove(field.Name);
							limit.RequiredFields.Add(e.Value as string);
						}
					}
					else
					{
						goto default;
					}
					break;


				default:

					// New rows are skipped here because AfterAddNew adds the whole field.
					if(e.IsNew) return;

					if(TemplateLicense.CanUnlockBySerial == false)
					{
						// The first instruction addresses the property through the field's current
						// name, e.g. CustomFields["customfield3"].DisplayName. A rename also
						// removes the old name from RequiredFields and re-adds the new name when
						// the field was required.
						ChangeInstruction[] instructions = new ChangeInstruction[3];

						instructions[0] = new ChangeInstruction("CustomFields[\"" + field.Name  + "\"]." + e.Property, e.Value);

						if(e.Property == "Name")
						{
							instructions[1] = new ChangeInstruction("RequiredFields", field.Name, CollectionInstruction.Remove);

							if(limit.RequiredFields.Contains(field.Name))
							{
								instructions[2] = new ChangeInstruction("RequiredFields", e.Value as string, CollectionInstruction.Add);
							}
						}


						e.CancelReason = ApplyChange(typeof(RegistrationLimit), instructions);
						e.Handled = true;
					}
					break;
			}
		}

		/// <summary>
		/// Adds the delete column and limits FieldType to the six listed CustomFieldType values
		/// through a validating drop-down.
		/// </summary>
		private void _registrationFieldList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			Toolbox.AddDeleteColumn(e.Layout, false);

			ValueList list = new ValueList();

			list.ValueListItems.Add(CustomFieldType.Text);
			list.ValueListItems.Add(CustomFieldType.List);
			list.ValueListItems.Add(CustomFieldType.MultilineText);
			list.ValueListItems.Add(CustomFieldType.TrueFalse);
			list.ValueListItems.Add(CustomFieldType.Label);
			list.ValueListItems.Add(CustomFieldType.ByteList);

			UltraGridColumn column = e.Layout.Bands[0].Columns["FieldType"];
			
			column.ValueList = list;
			column.Style = ColumnStyle.DropDownValidate;

			_registrationFieldList.AutoReinitializeRow = true;
		}

		private void _registrationFieldList_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
			CustomRegistrationField field = _registrationFieldsCollection.GetRealObject(e.Row.ListObject) as CustomRegistrationField;

			if(field == null)
			{
				return;
			}

			UltraGridCell cell;

			bool isNew = _registrationFieldsCollection.IsNew(e.Row.ListObject);

			cell = e.Row.Cells["Delete"];

			// Existing rows named Name, Organization or SerialNumber get a locked delete cell and
			// a read-only type and name, while DisplayName stays editable. Other existing rows get
			// a delete image, and new rows skip both branches.
			if(isNew == false && field.Name != "Name" && field.Name != "Organization" && field.Name != "SerialNumber")
			{
				cell.Activation = Activation.NoEdit;
				cell.IgnoreRowColActivation = true;
				
				cell.Appearance.Image = Icons.GetIconAt(CommonIconIndex.Delete);
				cell.ButtonAppearance.Image = Icons.GetIconAt(CommonIconIndex.Delete);
			}
			else if(isNew == false)
			{
				cell.ButtonAppearance.Image = Resources.LockedSmall;
				cell.Appearance.Image = Resources.LockedSmall;
				cell.Activation = Activation.Disabled;

				cell = e.Row.Cells["FieldType"];
				cell.IgnoreRowColActivation = true;
				cell.Activation = Activation.NoEdit;

				cell = e.Row.Cells["Name"];
				cell.IgnoreRowColActivation = true;
				cell.Activation = Activation.NoEdit;
				
				cell = e.Row.Cells["DisplayName"];
				cell.Activation = Activation.AllowEdit;
				
			}

			// CustomTypeName can be edited only for ByteList fields.
			cell = e.Row.Cells["CustomTypeName"];
			
			cell.IgnoreRowColActivation = true;
			cell.Activation = (field.FieldType == CustomFieldType.ByteList) ? Activation.AllowEdit : Activation.Disabled;
		}

	
		private void _registrationFieldsCollection_BeforeAddNew(object sender, CollectionMapperEventArgs e)
		{
			// Default names come from a running counter: a count of 3 gives "customfield3" and
			// moves the counter to 4.
			CustomRegistrationField field = new CustomRegistrationField("customfield" + (_registrationFieldCount++), "Custom Field", CustomFieldType.Text, null);
						
			e.Instance = field;
		}

		private void _registrationFieldsCollection_Validate(object sender, CollectionMapperEventArgs e)
		{
			RegistrationLimit limit = GetRegistrationLimit();
			CustomRegistrationField field = e.RootInstance as CustomRegistrationField;
  
			switch(e.Property)
			{
				case "Name":
					// Names are compared case-insensitively against every other field, so "Email"
					// clashes with "email"; the limit is expected to be non-null.
					foreach(CustomRegistrationField test in limit.CustomFields)
					{
						if((test != field) && (string.Compare(test.Name, field.Name, true) == 0))
						{ 
							e.CancelReason = "Field names must be unique";
							return;
						}  
					}

					break;
			}
		}

		private void RegistrationMapper_DataValidation(object sender, Elrora.Shared.DataEventArgs e)
		{
			// Only in template mode is each edited value checked by applying it through
			// ApplyChange; the error text becomes e.Error.
			if(TemplateLicense.CanUnlockBySerial == false)
			{
				e.Error = ApplyChange(typeof(RegistrationLimit), new ChangeInstruction(e.Property, e.Value));
			}
		}
		
		private void RegistrationMapper_Parse(object sender, Elrora.Shared.DataEventArgs e)
		{
		}
		
		private void RegistrationMapper_Format(object sender, Elrora.Shared.DataEventArgs e)
		{
			// IsMandatory is editable only when the template cannot unlock by serial; otherwise
			// the trial option sets it on the register license.
			if(e.Property == "IsMandatory")
			{
				if(e.ControlProperty == "Enabled")
				{
					e.Value = !(TemplateLicense.CanUnlockBySerial);
				}
			}
		}

		private void _registrationServerOption_Click(object sender, EventArgs e)
		{
			// Unchecking clears Servers on the limit directly in both modes and disables the
			// continue-on-server option.
			if(_registrationServerOption.Checked)
			{
				RegistrationLimit limit = GetRegistrationLimit();
				limit.Servers.Clear();

				_registrationServerOption.Checked = false;
				_registrationContinueServerOption.Enabled = false;
			}
			else
			{
				// With no servers stored in editor state, the server editor opens. The error shows
				// only when that editor returns true and still no server is stored.
				if(TemplateLicense.EditorState["Servers"] == null)
				{
					if(EditServers(sender as Control) && TemplateLicense.EditorState["Servers"] == null)
					{
						ShowError(_registrationServerOption, "You must select at least one server.");
						return;
					}
				}

				if(TemplateLicense.CanUnlockBySerial)
				{
					RegistrationLimit limit = GetRegistrationLimit();

					limit.Servers.Clear();
					limit.Servers.AddList(TemplateLicense.EditorState["Servers"]);
				}
				else
				{
					// Builds a Clear followed by one Add per URI, so two servers give three
					// instructions and a null list gives only the Clear.
					UriCollection list = UriCollection.FromList(TemplateLicense.EditorState["Servers"]);

					ChangeInstruction[] instructions = new ChangeInstruction[1 + ((list == null) ? 0 : list.Count)];

					instructions[0] = new ChangeInstruction("Servers", null, CollectionInstruction.Clear);

					if(list != null)
					{
						int index = 1;

						foreach(string s in list)
						{
							instructions[index++] = new ChangeInstruction("Servers", s, CollectionInstruction.Add);
						}
					}

					string error = ApplyChange(typeof(RegistrationLimit), instructions);

					ShowError(_registrationServerOption, error);

					// On error the option stays unchecked and the continue option stays disabled.
					if(error != null)
					{
						return;
					}

				}

				_registrationServerOption.Checked = true;
				_registrationContinueServerOption.Enabled = true;
			}
		}

		private void _registrationFollowUpUrlText_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			RegistrationLimit limit = GetRegistrationLimit();

			// The editor is seeded from the limit's current FollowUpUrl. The chosen list is set
			// directly in serial mode and through ApplyChange otherwise.
			using(UriCollectionEditor ed = new UriCollectionEditor(LicenseFile, limit.FollowUpUrl, false, true, null))
			{
				if(ed.ShowDialog(this) == DialogResult.OK)
				{
					if(TemplateLicense.CanUnlockBySerial)
					{
						limit.FollowUpUrl = ed.GetList();
					}
					else
					{
						ShowError(_registrationFollowUpUrlText, ApplyChange(typeof(RegistrationLimit), new ChangeInstruction("FollowUpUrl", ed.GetList())));
					}
				}
			}
		}

		private void _registrationFieldList_ClickCellButton(object sender, CellEventArgs e)
		{
			if(e.Cell.Column.Key == "Delete")
			{
				if(ConfirmRemove("CustomField", "custom field"))
				{
					RegistrationLimit limit = GetRegistrationLimit();

					CustomRegistrationField customField = _registrationFieldsCollection.GetRealObject(e.Cell.Row.ListObject) as CustomRegistrationField;

					// In serial mode the field is removed directly. Otherwise CustomFields is
					// rebuilt from a Clear plus every other field, and the removed name is dropped
					// from RequiredFields.
					if(TemplateLicense.CanUnlockBySerial)
					{
						limit.CustomFields.Remove(customField);
					}
					else
					{
						ChangeInstruction[] instructions = new ChangeInstruction[2 + limit.CustomFields.Count];
						
						instructions[0] = new ChangeInstruction("CustomFields", null, CollectionInstruction.Clear);
						instructions[1] = new ChangeInstruction("RequiredFields", customField.Name, CollectionInstruction.Remove);

						int index = 2;
						foreach(CustomRegistrationField field in limit.CustomFields)
						{
							if(field != customField)
							{
								instructions[index++] = new ChangeInstruction("CustomFields", field, CollectionInstruction.Add);
							}
						}

						string error = ApplyChange(typeof(RegistrationLimit), instructions);
						if(error != null)
						{
							// Throwing stops the method before the grid row is removed, so the
							// grid does not lose a row the limit still holds.
							throw new ElroraException(error);
						}

					}

					_registrationFieldsCollection.Remove(e.Cell.Row.ListObject);
				}
			}
		}
	}
}
