/*
 * Drives a simplified license editor. It switches a license file between serial-unlocked and
 * lockless styles, copies template limits onto each edition license, and applies property-path
 * change instructions to limits through reflection. Each edition records, in its EditorState under
 * a key from MakeTemplateKey, the LimitId of its own copy of a template limit.
 * GetUpdatableEditions, UpdateTemplateLimit and ApplyChange use that key to find the matching
 * copy. The register license is cached in _registerLicense and skipped when editions are gathered,
 * and limits or licenses taken out of the document are parked in _saved so that turning an option
 * back on restores them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;
using ZaltaVex.AppDom.v5.Controls;
using Infragistics.Win.Misc;
using System.ComponentModel;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class SimpleLicenseEditorControl : BaseEditorControl
	{
		#region License Style
		/// <summary>
		/// Changes the license style between Serial or Lockless.
		/// </summary>
		protected bool SetLicenseStyle(bool unlockBySerial, bool changeDocument)
		{
			// Editor updates, and Document updates when changeDocument is set, are batched here
			// and closed in the finally block, so the early false return also ends them.
			this.Editor.BeginUpdate();
			if (changeDocument)
				this.Document.BeginUpdate();
			try
			{
				// defaulting is true only when the requested style differs from the template's
				// current one; license flags are rewritten only when it is true and changeDocument
				// is set. With changeDocument false the method only brings the UI in line with the
				// document.
				bool defaulting = this.TemplateLicense.CanUnlockBySerial != unlockBySerial;
				bool registerIsNeeded = false;
				bool hideAskForRegistrationOption = true;
				// Cleared so the loop below finds the register license again from the current list
				// instead of keeping a stale reference.
				this._registerLicense = null;
				//	Detect editions that require registration and editions which should not.
				foreach (SecureLicense license in this.LicenseFile.Licenses)
				{
					// A license carrying this EditorState marker is taken as the register license;
					// if several carry it, the last one wins. Every other license is treated as an
					// edition.
					if (license.EditorState["__SLE_RegisterLicense"] == "true")
						this._registerLicense = license;
					else
					{
						// In lockless style, registerIsNeeded becomes true if any edition has a
						// RegistrationLimit, and hideAskForRegistrationOption stays true only if
						// all of them do. Example: three editions, two with the limit, gives true
						// and false, so the ask option becomes Indeterminate.
						if (!unlockBySerial)
						{
							if (license.Limits[typeof(RegistrationLimit)] != null)
								registerIsNeeded = true;
							else
								hideAskForRegistrationOption = false;
						}
						if (defaulting && changeDocument)
							license.CanUnlockBySerial = unlockBySerial;
					}
				}

				this._unlockBySerialOption.Checked = unlockBySerial;
				this._issueLicenseUnlockedOption.Checked = !unlockBySerial;

				this._provideTrialOption.Enabled = unlockBySerial;
				this._askForRegistrationOption.Enabled = !unlockBySerial;

				if (defaulting && changeDocument)
					this.TemplateLicense.CanUnlockBySerial = unlockBySerial;
				// Both tabs are hidden first; the branches below show again only the ones that fit
				// the chosen style.
				this.ShowTab(this._registrationPage, false);
				this.ShowTab(this._trialPage, false);
				if (!unlockBySerial)
				{
					this._provideTrialOption.Checked = false;
					// Falls back to FindRegisterLicense when no license carried the marker.
					this.ResolveRegisterLicense();
					if (this._registerLicense != null)
					{
						// The register license and its RegistrationLimit are parked in _saved
						// before the license is dropped, so a later switch back to serial style
						// reinserts this same object instead of a default one.
						if (changeDocument)
						{
							//	Remember the values for next time.
							this._saved["RegisterLicense"] = this._registerLicense;
							this._saved["Registration"] = this._registerLicense.Limits[typeof(RegistrationLimit)];
							//	Remove the license.
							this.LicenseFile.Licenses.Remove(this._registerLicense);
							this._registerLicense = null;
						}
					}

					//	determine the state of the register page.
					this._askForRegistrationOption.CheckState = registerIsNeeded ? (hideAskForRegistrationOption ? CheckState.Checked : CheckState.Indeterminate) : CheckState.Unchecked;
					// The registration-required option is editable only in lockless style; the
					// serial branch disables it.
					this._registrationRequiredOption.Enabled = true;
					if (registerIsNeeded)
						this.ShowTab(this._registrationPage, true);
				}
				else
				{
					// Serial style needs a register license. When changing the document, the
					// parked one is restored or a default is created. Otherwise the document
					// cannot be shown in this editor, so the tabs are disabled and false is
					// returned.
					if (this._registerLicense == null)
					{
						if (changeDocument)
						{
							this._registerLicense = this._saved["RegisterLicense"] as SecureLicense;
							if (this._registerLicense == null)
								this._registerLicense = this.LicenseDocument.CreateDefaultRegisterLicense();
							//	add the license to the document.
							int insertIx = this.LicenseFile.Licenses.Count > 0 && this.LicenseFile.Licenses[0].IsTemplate ? 1 : 0;
							// insertIx is 1 when the first license is the template, so the
							// template stays first: [Template, A, B] becomes [Template, Register,
							// A, B].
							this.LicenseFile.Licenses.Insert(insertIx, this._registerLicense);

							// Copies the template's stored common settings (servers, purchase URL,
							// version range, EULA address) onto the restored or new register
							// license.
							ApplyCommonOptions(this._registerLicense);
						}
						else
						{
							this._sleNotice.Show("Error", "The license has been altered in a way that cannot be managed with the Easy License Editor. You must use the advanced editor.");
							this._tabs.Enabled = false;
							return false;
						}
					}

					this.ShowTab(this._registrationPage, true);

					if(this._registerLicense != null && this._registerLicense.IsTrial)
						this.ShowTab(this._trialPage, true, this._registrationPage);
					this._provideTrialOption.Checked = this._registerLicense.IsTrial;
					// unlockBySerial is true in this branch, so the ask option is checked.
					// Registration-required is checked only when no register license exists.
					this._askForRegistrationOption.Checked = unlockBySerial;
					this._registrationRequiredOption.Checked = (this._registerLicense == null);
					this._registrationRequiredOption.Enabled = false;

					// On a switch to serial style, registration is carried by the register
					// license, so RegistrationLimits found by FindLimitsByType are stripped from
					// every other license.
					if (defaulting && changeDocument)
					{
						//	remove all registration limits. Register license was taken care of earlier.
						foreach (SecureLicense license in this.LicenseFile.Licenses)
						{
							if(license != this._registerLicense)
							{
								foreach (RegistrationLimit limit in license.Limits.FindLimitsByType(typeof(RegistrationLimit), true))
								{
									// Only limits still attached to a collection are removed,
									// through that collection.
									if (limit.ParentCollection != null)
										limit.ParentCollection.Remove(limit);
								}
							}
						}
					}
				}

				// After a real style change, the editions are reloaded from the altered document
				// and the editor is marked as having unsaved changes.
				if (defaulting && changeDocument)
				{
					//	Make sure that the editions are in the correct state.
					this.LoadEditions();
					this.Editor.IsDirty = true;
				}

				// Jump links follow the final option states. The registration link needs the ask
				// option both enabled and checked, so it stays disabled in serial style, where
				// that option is disabled.
				this._jumpToUbsPage.Enabled = this._unlockBySerialOption.Checked;
				this._jumpToRegistrationPage.Enabled = this._askForRegistrationOption.Enabled && this._askForRegistrationOption.Checked;
				this._jumpToTrialPage.Enabled = this._provideTrialOption.Checked;

				return true;
			}
			finally
			{
				if (changeDocument)
					this.Document.EndUpdate();
				this.Editor.EndUpdate();
			}
		}
		#endregion

		#region Option Handling

		/// <summary>
		/// Confirms with the user that changes will be lost.
		/// </summary>
		protected bool ConfirmRemove(string id, string label)
		{
			//	Confirm that we want to lose the registration and trial.
			return MessageBoxEx.Show(this, "M_ChangeLost" + id,
				string.Format("Any changes to {0} will be lost. Continue?", label),
				"Continue?", MessageBoxButtons.YesNo) == DialogResult.Yes;
		}

		/// <summary>
		/// Ensures that <see cref="RegisterLicense"/> has been resolved. 
		/// </summary>
		protected void ResolveRegisterLicense()
		{
			// Looks the register license up lazily and keeps the result until _registerLicense is
			// cleared, as SetLicenseStyle does on entry.
			if (this._registerLicense == null)
				this._registerLicense = this.LicenseDocument.FindRegisterLicense();
		}
		#endregion

		#region Editions Handling
		/// <summary>
		/// Splits the non-template, non-register candidates into updatable and different. For
		/// modify or remove, a license is updatable when the copy recorded under the template key
		/// exists and compares equal to the template limit. For AddLimit, it is updatable only when
		/// no copy is recorded. A null or empty searchLicenses means every license in the file.
		/// </summary>
		public SecureLicenseCollection GetUpdatableEditions(Limit templateLimit, EditionAction action, params SecureLicense[] searchLicenses)
		{
			SecureLicenseCollection updatable = new SecureLicenseCollection();
			SecureLicenseCollection different = new SecureLicenseCollection();
			this.ResolveRegisterLicense();

			SecureLicenseCollection licenses;
			if(searchLicenses == null || searchLicenses.Length == 0)
			{
				licenses = this.LicenseFile.Licenses;
			}
			else
			{
				licenses = new SecureLicenseCollection();
				licenses.AddRange(searchLicenses);
			}
			// The key names this template limit in each license's EditorState; the value stored
			// under it is the LimitId of that license's copy.
			string key = this.LicenseDocument.MakeTemplateKey(templateLimit);
			foreach (SecureLicense license in licenses)
			{
				if (!license.IsTemplate && license != this._registerLicense)
				{
					Limit limit = null;
					string limitId = license.EditorState[key];
					if (limitId != null)
						limit = license.Limits[limitId];
					if (action != EditionAction.AddLimit)
					{
						// A copy that has drifted from the template (CompareTo not zero) counts as
						// missing. Example: the template allows 30 days and an edition's copy was
						// edited to 60, so that edition goes to different.
						if (limit != null && templateLimit.CompareTo(limit) != 0)
							limit = null;
						if (limit != null)
							updatable.Add(license);
						else
							different.Add(license);
					}
					else if (limit != null)
						different.Add(license);
					else
						updatable.Add(license);
				}
			}

			if (different.Count > 0)
				return this.ShowChooseApplyEditions(updatable, different);

			return updatable;
		}



		/// <summary>
		/// Appends each different license to updatable and returns that same collection, so callers
		/// receive both groups together.
		/// </summary>
		public SecureLicenseCollection ShowChooseApplyEditions(SecureLicenseCollection updatable, SecureLicenseCollection different)
		{
			foreach (SecureLicense license in different)
			{
				updatable.Add(license);
			}
			return updatable;
		}

		/// <summary>
		/// Steps two controls backward in the form's tab order from the sender and checks the
		/// RadioButton found there. Nothing happens when the sender is not on a form.
		/// </summary>
		private void clb_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			Control control = sender as Control;
			Form form = control.FindForm();
			if (form != null)
			{
				control = form.GetNextControl(control, false);
				RadioButton rb = form.GetNextControl(control, false) as RadioButton;

				//	This should be a radio button. Set the value of the radio button appropriately.
				rb.Checked = true;
			}
		}
		#endregion

		#region License Section
		/// <summary>
		/// AddLimit first removes any existing copy, then adds a fresh duplicate (a
		/// RegistrationLimit goes to index 0, others to the end) and records its LimitId under the
		/// template key. RemoveLimit drops the recorded copy by id, and removes limits by type only
		/// when no recorded copy is found.
		/// </summary>
		protected void UpdateTemplateLimit(SecureLicense license, Limit templateLimit, EditionAction action)
		{
			if (license == null)
				throw new ArgumentNullException("license");
			if (templateLimit == null)
				throw new ArgumentNullException("templateLimit");

			Limit limit = null;
			string key = this.LicenseDocument.MakeTemplateKey(templateLimit);

			switch (action)
			{
				case EditionAction.AddLimit:
					//	update the edition if possible.
					this.UpdateTemplateLimit(license, templateLimit, EditionAction.RemoveLimit);
					limit = this.LicenseDocument.DuplicateLimit(templateLimit);
					if (limit is RegistrationLimit)
						license.Limits.Insert(0, limit);
					else
						license.Limits.Add(limit);
					license.EditorState[key] = limit.LimitId;
					break;
				case EditionAction.RemoveLimit:
					//	Remove the most specific limit and any others of the same type
					string limitId = license.EditorState[key];
					if (limitId != null)
					{
						// The key is removed even when its id no longer resolves, which lets the
						// type-based removal below run.
						license.EditorState.Remove(key);
						limit = license.Limits[limitId];
						if (limit != null)
						{
							license.Limits.Remove(limit);
							break;
						}
					}

					//	remove all limits which are assignable from the template limit's type.
					Type limitType = templateLimit.GetType();
					// Removes every top-level limit whose type is the template limit's type or
					// derives from it. i-- keeps the element shifted into the freed slot from
					// being skipped: in [A, B, C, D] with B and C matching, removing B moves C to
					// index 1, and i returns there.
					for (int i = 0; i < license.Limits.Count; i++)
					{
						if (limitType.IsAssignableFrom(license.Limits[i].GetType()))
						{
							license.Limits.RemoveAt(i);
							i--;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Turns an option off or on across the template and its editions. Remove parks the
		/// template's limit in _saved[id], strips matching copies from the updatable editions, then
		/// detaches the template limit. Add reuses the parked limit or creates a default, applies
		/// the common options, places it on the template and copies it to each updatable edition.
		/// When no edition qualifies, the method returns before any checkbox or page changes.
		/// </summary>
		protected void ApplyOption(string id, UltraTabPageControl page, CheckBox[] option, Limit prototype, EditionAction action)
		{
			if (prototype == null)
				throw new ArgumentNullException("prototype");

			Limit limit;
			bool? setOption;
			SecureLicenseCollection updatable = null;

			if (action == EditionAction.RemoveLimit)
			{
				limit = this.TemplateLicense.Limits[prototype.GetType()];
				if (limit != null)
				{
					this._saved[id] = limit;
					updatable = this.GetUpdatableEditions(limit, EditionAction.RemoveLimit);

					if (updatable == null || updatable.Count == 0)
					{
						//	No license could have the limit removed?
						return;
					}
					foreach (SecureLicense license in updatable)
					{
						this.UpdateTemplateLimit(license, limit, EditionAction.RemoveLimit);
					}
					limit.ParentCollection.Remove(limit);
				}

				// setOption is false even when the template had no such limit, so the checkboxes
				// and page below still switch off.
				setOption = false;
			}
			else
			{
				//	Check to see if a limit was saved earlier
				limit = this._saved[id] as Limit;
				if (limit == null)
					limit = this.LicenseDocument.CreateDefaultLimit(prototype);
				updatable = this.GetUpdatableEditions(limit, EditionAction.AddLimit);

				if (updatable == null || updatable.Count == 0)
				{
					//	No license could have the limit added?
					return;
				}

				//	Apply the common options.
				this.ApplyCommonOptions(limit);

				if (limit is RegistrationLimit)
					this.TemplateLicense.Limits.Insert(0, limit);
				else
					this.TemplateLicense.Limits.Add(limit);
				foreach (SecureLicense license in updatable)
				{
					this.UpdateTemplateLimit(license, limit, EditionAction.AddLimit);
				}
				setOption = true;
			}

			if (option != null)
			{
				// A checkbox is definite only when every edition was updated; the register license
				// is left out of the count. Example: four licenses with one register license and
				// three updatable gives Checked on add, while two updatable gives Indeterminate.
				int editionCount = this.LicenseFile.Licenses.Count;
				if (this._registerLicense != null)
					editionCount--;
				//	Update the options
				foreach (CheckBox check in option)
				{
					if (updatable == null || updatable.Count != editionCount)
						check.CheckState = CheckState.Indeterminate;
					else
						check.CheckState = setOption == true ? CheckState.Checked : CheckState.Unchecked;
				}
			}

			// The page is shown after an add and hidden after a remove; the trial and registration
			// pages are passed along to ShowTab.
			if (page != null)
				this.ShowTab(page, setOption == true, this._trialPage, this._registrationPage);
		}

		/// <summary>
		/// Applies the most specific common options found in <see cref="TemplateLicense"/> to <paramref name="license"/>
		/// </summary>
		/// <param name="license">License.</param>
		protected void ApplyCommonOptions(SecureLicense license)
		{
			// Every limit returned by FindLimitsByType for the base Limit type gets the common
			// options, then the EULA address is copied from the template's EditorState.
			foreach (Limit limit in license.Limits.FindLimitsByType(typeof(Limit), true))
			{
				this.ApplyCommonOptions(limit);
			}

			license.EulaAddress = this.TemplateLicense.EditorState["EulaAddress"];
		}

		/// <summary>
		/// Applies the most specific common options found in <see cref="TemplateLicense"/> to <paramref name="limit"/>
		/// </summary>
		/// <param name="limit">Limit.</param>
		protected void ApplyCommonOptions(Limit limit)
		{
			// Each setting comes from the template's EditorState. A limit implementing several of
			// these interfaces receives each matching setting.
			IServerLimit serverLimit = limit as IServerLimit;
			if (serverLimit != null)
			{
				string servers = this.TemplateLicense.EditorState["Servers"];
				serverLimit.Servers.Clear();
				// The server list is cleared before being refilled, so servers from a previous
				// call do not remain.
				serverLimit.Servers.AddList(servers);
			}

			IPurchaseLimit purchaseLimit = limit as IPurchaseLimit;
			if (purchaseLimit != null)
				purchaseLimit.PurchaseUrl = this.TemplateLicense.EditorState["PurchaseUrl"];

			VersionLimit versionLimit = limit as VersionLimit;
			if (versionLimit != null)
			{
				// Missing values default to 1.0 and 1.99. Stored strings are parsed by the Version
				// constructor, which throws on malformed text.
				string minVersion = this.TemplateLicense.EditorState["MinimumVersion"];
				if (minVersion != null)
					versionLimit.Minimum = new Version(minVersion);
				else
					versionLimit.Minimum = new Version(1, 0);
				string maxVersion = this.TemplateLicense.EditorState["MaximumVersion"];
				if (maxVersion != null)
					versionLimit.Maximum = new Version(maxVersion);
				else
					versionLimit.Maximum = new Version(1, 99);
			}
		}

		/// <summary>
		/// Applies a list of changes to a template limit.
		/// </summary>
		/// <param name="templateLimit">Template limit to make changes to.</param>
		/// <param name="searchLicenses">The licenses to affect. Specify <c>null</c> to just change <see cref="TemplateLicense"/> and it's associated limits.
		/// <para>If an empty array is passed, all licenses in <see cref="SimpleLicenseEditorControl.LicenseFile"/> are searched.</para></param>
		/// <param name="instructions">List of instructions.</param>
		/// <returns>Returns null if successful, otherwise returns a message explaining the error.</returns>
		public string ApplyChange(Limit templateLimit, SecureLicense[] searchLicenses, params ChangeInstruction[] instructions)
		{
			// Returns null on success, a resource key such as "E_InvalidInstructionPath" for a bad
			// instruction, or a composed message listing failures. A bad path returns at once, and
			// changes already applied to earlier licenses remain.
			Check.NotNull(templateLimit, "templateLimit");

			if (instructions == null || instructions.Length == 0)
				//	Nothing to change.
				return null;

			SecureLicenseCollection licenses = this.GetUpdatableEditions(templateLimit, EditionAction.ModifyLimit, searchLicenses);
			if (licenses == null || licenses.Count == 0)
				return "E_NoProductEditionsToChange";
			// With null or empty searchLicenses, the template license is processed as well, after
			// the editions.
			if (searchLicenses == null || searchLicenses.Length == 0)
				licenses.Add(this.TemplateLicense);
			string key = this.LicenseDocument.MakeTemplateKey(templateLimit);
			StringCollection errors = new StringCollection();

			foreach (SecureLicense license in licenses)
			{
				//	We don't want to propagate property changes to the template to all other ones.
				//	So instead, we change the limit object and all other limit object properties in other
				//	licenses will be computed from their limit objects.
				Limit limit = null;
				// The template is changed through the passed limit itself, while each edition gets
				// its own recorded copy. A missing copy is duplicated from the template, and its
				// id is recorded only when the whole file is searched.
				if(license == this.TemplateLicense)
					limit = templateLimit;
				else
				{
					string limitId = license.EditorState[key];
					if (limitId != null)
						limit = license.Limits[limitId];
					if (limit == null)
					{
						//	Create a limit for this license.
						limit = this.LicenseDocument.DuplicateLimit(templateLimit);
						if (limit is RegistrationLimit)
							license.Limits.Insert(0, limit);
						else
							license.Limits.Add(limit);
						if (searchLicenses == null || searchLicenses.Length == 0)
							license.EditorState[key] = limit.LimitId;
					}
				}

				foreach (ChangeInstruction instruction in instructions)
				{
					if (instruction.Set)
					{
						if (instruction.Path == null)
							return "E_InvalidInstructionPath";
						// resolveItemProperty is true, so an indexed final segment resolves to the
						// collection's indexer.
						ChangeRecord record = this.ResolveProperty(limit, instruction, true);
						if (!record.Valid)
							return "E_InvalidInstructionPath";

						//	Apply the change to the limit object.
						string message = record.ApplyChange();
						if (message != null)
							errors.Add(message);
					}
				}
			}

			if (errors.Count == 0)
				return null;

			// Errors are resource keys. Each is translated by SR.GetString and added on its own
			// line after a blank line, below a translated header.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(SR.GetString("E_ErrorsWhileUpdating"));
			foreach (string message in errors)
			{
				sb.AppendLine();
				sb.Append(SR.GetString(message));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Applies a list of changes to a template limit.
		/// </summary>
		/// <param name="templateLimit">Template limit to make changes to.</param>
		/// <param name="instructions">List of instructions.</param>
		/// <returns>Returns null if successful, otherwise returns a message explaining the error.</returns>
		public string ApplyChange(Limit templateLimit, params ChangeInstruction[] instructions)
		{
			return this.ApplyChange(templateLimit, null, instructions);
		}

		/// <summary>
		/// Applies a list of changes to all limits of <paramref name="filterType"/>.
		/// </summary>
		/// <param name="filterType">LimitType to make changes to.</param>
		/// <param name="searchLicenses">The licenses to affect. Specify <c>null</c> or an empty array to search <see cref="TemplateLicense"/> and all licenses in <see cref="SimpleLicenseEditorControl.LicenseFile"/>.</param>
		/// <param name="filterPath">The path to the roots containing the limits to make the changes to.</param>
		/// <param name="instructions">List of instructions.</param>
		/// <returns>Returns null if successful, otherwise returns a message explaining the error.</returns>
		public string ApplyChange(Type filterType, SecureLicense[] searchLicenses, string filterPath, params ChangeInstruction[] instructions)
		{
			// The template limit is taken from the first search license, or from TemplateLicense,
			// optionally beneath filterPath. The instructions are resolved against it first to
			// give a baseline. Then every matching limit in each license is resolved, and the
			// license is marked different if any record differs from the baseline. Changes are
			// applied only after all licenses are classified, so a path error in this phase leaves
			// the document unchanged.
			Check.NotNull(filterType, "filterType");
			if (instructions == null || instructions.Length == 0)
				//	Nothing to change.
				return null;

			SecureLicenseCollection updatable = new SecureLicenseCollection();
			SecureLicenseCollection different = new SecureLicenseCollection();

			SecureLicense licenseSource = searchLicenses == null || searchLicenses.Length == 0 ? this.TemplateLicense : searchLicenses[0];
			Limit templateLimit;
			if (filterPath == null)
			{
				templateLimit = licenseSource.Limits[filterType];
			}
			else
			{
				LimitCollection limits = ResolveRootLimits(licenseSource, filterPath);
				if (limits == null)
					return "E_InvalidInstructionPath";
				templateLimit = limits[filterType];
			}
			if (templateLimit == null)
				return "E_InvalidInstructionPath";

			StringCollection errors = new StringCollection();
			List<ChangeRecord> updateRecords = new List<ChangeRecord>();

			List<ChangeRecord> templateResolved = new List<ChangeRecord>();
			try
			{
				foreach (ChangeInstruction instruction in instructions)
				{
					if (instruction.Set)
					{
						// For the baseline, indexers are resolved only for NoAction or Set
						// collection instructions.
						ChangeRecord record = this.ResolveProperty(templateLimit, instruction, instruction.CollectionInstruction == CollectionInstruction.NoAction || instruction.CollectionInstruction == CollectionInstruction.Set);
						if (!record.Valid)
							return "E_InvalidInstructionPath";
						templateResolved.Add(record);
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions from ResolveProperty, such as a name that matches no property, become
				// the returned message.
				return ex.Message;
			}

			SecureLicenseCollection licenses = new SecureLicenseCollection();
			// A full search covers the template plus every license in the file except the register
			// license.
			if (searchLicenses == null || searchLicenses.Length == 0)
			{
				licenses.Add(this.TemplateLicense);
				licenses.AddRange(this.LicenseFile.Licenses);
				if (this._registerLicense != null)
					licenses.Remove(this._registerLicense);
			}
			else
			{
				licenses.AddRange(searchLicenses);
			}

			try
			{
				foreach(SecureLicense license in licenses)
				{
					Limit[] limits;
					if (filterPath == null)
					{
						limits = license.Limits.FindLimitsByType(filterType, true);
					}
					else
					{
						LimitCollection searchLimits = this.ResolveRootLimits(license, filterPath);
						if (searchLimits == null)
							return "E_InvalidInstructionPath";
						limits = searchLimits.FindLimitsByType(filterType, true);
					}

					if (limits == null || limits.Length == 0)
						//	No limits in this license to make changes to.
						continue;

					bool notSameAsTemplate = false;
					foreach (Limit limit in limits)
					{
						for (int i = 0; i < instructions.Length; i++)
						{
							ChangeInstruction instruction = instructions[i];
							if (instruction.Set)
							{
								if (instruction.Path == null)
									return "E_InvalidInstructionPath";
								ChangeRecord record = this.ResolveProperty(limit, instruction, true);
								if (!record.Valid)
									return "E_InvalidInstructionPath";
								updateRecords.Add(record);
								// |= lets one mismatching record mark the whole license as
								// different.
								notSameAsTemplate |= !record.CompareToTemplate(templateResolved[i]);
							}
						}
					}

					if (notSameAsTemplate)
						different.Add(license);
					else
						updatable.Add(license);
				}
				if (different.Count == 0 && updatable.Count == 0)
					return null;
				else if (different.Count > 0)
				{
					updatable = this.ShowChooseApplyEditions(updatable, different);
				}
				// Fails when nothing is left to update or the only license left is the template.
				if (updatable == null || updatable.Count == 0 || (updatable.Count == 1 && updatable[0] == this.TemplateLicense))
					return "E_NoProductEditionsToChange";
			}
			catch (Exception ex)
			{
				return ex.Message;
			}

			foreach (ChangeRecord record in updateRecords)
			{
				// Root is the limit the record was resolved from, and its License decides whether
				// this record is applied.
				Limit limit = record.Root as Limit;

				//	Apply the change only to the limits of the editions being updated.
				if (updatable.Contains(limit.License))
				{
					string message = record.ApplyChange();
					if (message != null)
						errors.Add(message);
				}
			}

			if (errors.Count == 0)
				return null;

			StringBuilder sb = new StringBuilder();
			sb.AppendLine(SR.GetString("E_ErrorsWhileUpdating"));
			foreach (string message in errors)
			{
				sb.AppendLine();
				sb.Append(SR.GetString(message));
			}

			return sb.ToString();
		}

		public string ApplyChange(Type filterType, params ChangeInstruction[] instructions)
		{
			return this.ApplyChange(filterType, null, null, instructions);
		}

		/// <summary>
		/// Resolves rootPath without creating anything first, and retries with Set if that fails.
		/// If the resolved object is a license or limit, its Limits are returned. Otherwise, when
		/// the record has a key or index, the item is fetched once and checked again, so the loop
		/// makes at most two passes.
		/// </summary>
		private LimitCollection ResolveRootLimits(SecureLicense rootLicense, string rootPath)
		{
			ChangeRecord record = this.ResolveProperty(rootLicense, new ChangeInstruction(rootPath, null, CollectionInstruction.NoAction), false);
			if (!record.Valid)
				//  The root option doesn't exist in the license. Create it.
				record = this.ResolveProperty(rootLicense, new ChangeInstruction(rootPath, null, CollectionInstruction.Set), true);
			if (!record.Valid)
				//	Cannot resolve the path.
				return null;
			object obj = record.Obj;
			for (int i = 0; i < 2; i++)
			{
				SecureLicense license;
				Limit limit;
				if ((license = obj as SecureLicense) != null)
					return license.Limits;
				else if ((limit = obj as Limit) != null)
					return limit.Limits;
				else if (record.KeyOrIndex is string || record.KeyOrIndex is int)
					//	find the actual object.
					obj = record.Property.GetValue(obj, new object[] { record.KeyOrIndex });
				else
					break;
			}
			return null;
		}

		/// <summary>
		/// Walks the path from root one segment at a time, reading each name as a public instance
		/// property. For Limits["a"].Seconds, obj becomes the Limits collection, then the item "a"
		/// through its indexer. At the final Seconds segment, NoAction keeps obj at the limit with
		/// property Seconds, while other instructions also read Seconds' value. A keyed final
		/// segment stops with obj at the collection and property at its indexer.
		/// </summary>
		private ChangeRecord ResolveProperty(object root, ChangeInstruction instruction, bool resolveItemProperty)
		{
			int start = 0;
			PropertyInfo property = null;
			string name, key;
			int index;

			object obj = root;
			string path = instruction.Path;
			name = FindNextProperty(path, ref start, out key, out index);
			while (name != null)
			{
				property = obj.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
				if (property == null)
					break;

				if (key == null && index == -1 && start >= path.Length)
				{
					if (instruction.CollectionInstruction == CollectionInstruction.NoAction)
						//	This just won't work. 
						break;
					obj = property.GetValue(obj, null);
					break;
				}
				obj = property.GetValue(obj, null);

				if (key != null)
				{
					if (key.Length == 0)
						return ChangeRecord.Invalid;

					// The indexer is looked up only when the caller asks for it or more path
					// follows. Otherwise property stays the collection property.
					if (resolveItemProperty || start < path.Length)
						property = GetItemProperty(obj, key);
					if (start >= path.Length)
						break;

					obj = property.GetValue(obj, new object[] { key });
				}
				else if (index != -1)
				{
					if (resolveItemProperty || start < path.Length)
						property = GetItemProperty(obj, index);
					if (start >= path.Length)
						break;

					obj = property.GetValue(obj, new object[] { index });
				}
				else if (start >= path.Length)
					break;

				name = FindNextProperty(path, ref start, out key, out index);
			}

			// A name that matches no public property throws, an empty key returns Invalid, and a
			// keyed final segment under NoAction returns Invalid. KeyOrIndex is the key when one
			// was given, otherwise the index, which is -1 when no index was given.
			if (property == null)
				throw new ElroraException("Property or object does not exist.");
			else if (property == null || (key != null && instruction.CollectionInstruction == CollectionInstruction.NoAction))
				return ChangeRecord.Invalid;
			else
				return new ChangeRecord(root, obj, (object)key != null ? (object)key : index, instruction, property, this.LicenseDocument);
		}

		/// <summary>
		/// Prefers a public Item indexer whose single parameter is exactly the key's type (string
		/// or int), then a public Item taking object. It then tries the same two matches on
		/// non-public properties named ".Item", and throws if none fits.
		/// </summary>
		private static PropertyInfo GetItemProperty(object obj, object keyOrIndex)
		{
			PropertyInfo[] properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			Type type = keyOrIndex.GetType();
			foreach (PropertyInfo property in properties)
			{
				if (property.Name == "Item" && IsCorrectItem(property, type))
					return property;

			}
			foreach (PropertyInfo property in properties)
			{
				if (property.Name == "Item" && IsCorrectItem(property, typeof(object)))
					return property;

			}
			properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (PropertyInfo property in properties)
			{
				if (property.Name == ".Item" && IsCorrectItem(property, type))
					return property;
			}
			foreach (PropertyInfo property in properties)
			{
				if (property.Name == ".Item" && IsCorrectItem(property, typeof(object)))
					return property;

			}
			throw new ElroraException(string.Format("Cannot determine the correct the Item property for the {0} type.", obj.GetType()));
		}

		private static bool IsCorrectItem(PropertyInfo property, Type indexType)
		{
			// Only single-parameter indexers match, and only on the exact parameter type; base
			// types and conversions are not considered.
			ParameterInfo[] parameterInfo = property.GetIndexParameters();
			if (parameterInfo == null || parameterInfo.Length != 1)
				return false;
			return parameterInfo[0].ParameterType == indexType;
		}

		/// <summary>
		/// Reads one segment starting at ix and returns its name, setting key for a quoted bracket
		/// and index for an unquoted one. It moves ix past the segment, and also past a '.' that
		/// directly follows ']'. Example: for Limits["a"] starting at 0, '[' is at 6, ']' is at 10
		/// and the quotes are at 7 and 9, giving key "a", ix 11 and name "Limits".
		/// </summary>
		private static string FindNextProperty(string path, ref int ix, out string key, out int index)
		{
			key = null;
			index = -1;
			string property;
			int ix2 = path.IndexOfAny(_propertyDeliminator, ix);
			if (ix2 == -1)
			{
				// With no delimiter left, the rest of the path is the name, and ix is set to the
				// length, which callers read as "last segment".
				property = path.Substring(ix);
				ix = path.Length;
				return property;
			}
			if (path[ix2] == '[')
			{
				int ix3 = path.IndexOf(']', ix2);
				// An unmatched ']' or quote returns null, which ends the walk in ResolveProperty.
				if (ix3 == -1)
					return null;
				property = path.Substring(ix, ix2 - ix);
				int namestart = path.IndexOf('"', ix2, ix3 - ix2);
				if (namestart == -1)
				{
					// int.TryParse leaves 0 when the text does not parse, so [x] is treated as
					// index 0.
					int.TryParse(path.Substring(ix2 + 1, ix3 - ix2 - 1).Trim(), out index);
				}
				else
				{
					int ix4 = path.IndexOf('"', namestart + 1);
					if (ix4 == -1)
						return null;
					key = path.Substring(namestart + 1, ix4 - namestart - 1);
				}
				ix = ix3 + 1;
				if (ix < path.Length && path[ix] == '.')
					ix++;
				return property;
			}
			else
			{
				property = path.Substring(ix, ix2 - ix);
				ix = ix2 + 1;
				return property;
			}
		}
		#endregion
	}
}
