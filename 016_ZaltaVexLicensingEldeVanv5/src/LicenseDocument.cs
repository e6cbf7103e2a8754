/*
 * Hosts a license file as an editable document. It loads and saves the file's bytes, builds a
 * default file with a template, two editions and an evaluation edition, and chooses which editor
 * opens it. Before an editor is created, encrypted licenses are decrypted with the selected keys
 * or the trial keys, and each license is flagged as being edited. Change notifications from the
 * live file mark the document dirty and reset a per-license "masks synced" flag whenever prefixes,
 * character sets or code-bearing limits change. Signing rebuilds the code masks of any license
 * whose flag is not "true" and then signs again, and testing signs before running the tester.
 */
using ZaltaVex.Licensing;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.v5;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// The live data is expected to be a LicenseFile, which OnLiveDataChanged enforces. Data holds
	/// its serialized bytes, and UpdateDataFromLive and UpdateLiveFromData copy between the two.
	/// </summary>
	public class LicenseDocument : AppDom.v5.Document
	{
		/// <summary>
		/// Editor-state marker that the default file, its template and each edition copied from the
		/// template carry as "true". CheckSleState requires it on the file and on every license
		/// before the simple editor may be used.
		/// </summary>
		public const string SleTag = "__SLE";
		/// <summary>
		/// Tags the evaluation edition built by CreateDefaultRegisterLicense. FindRegisterLicense
		/// and RecalculateAllMasks use this tag to pick the license that receives the registration
		/// serial mask.
		/// </summary>
		public const string SleRegisteredLicenseTag = "__SLE_RegisterLicense";
		/// <summary>
		/// Per-license editor state. Any value other than "true" makes Sign rebuild masks.
		/// LicenseFileChanged sets it to "false" and RecalculateMasks sets it to "true".
		/// </summary>
		public const string MaskSyncedTag = "_MasksSynced";

		/// <summary>
		/// Lets other code adjust or replace each default limit. CreateDefaultLimit returns the
		/// handler's result unless that result is null.
		/// </summary>
		public static event LimitHandler CreatingDefaultLimit;
		private Elrora.Shared.TriBool _autoIncrementThisSession = Elrora.Shared.TriBool.Indeterminate;

		public LicenseDocument(AppDom.v5.DocumentType type): base(type) {}

        /// <summary>
        /// Typed view of the base LiveData. It returns null when there is no live data or when the
        /// live data is not a LicenseFile.
        /// </summary>
        public LicenseFile LicenseFile {
			get {return base.LiveData as LicenseFile;}
			set {base.LiveData = value;}
        }

		public SecureLicense TemplateLicense {
			get {return LicenseFile == null ? null : LicenseFile.TemplateLicense;}
		}
		
		/// <summary>
		/// Only an active LicenseDocumentEditor exposes a selection. Any other active editor, or no
		/// active editor, gives null.
		/// </summary>
		public SecureLicense SelectedLicense {
			get { return (ActiveEditor != null && ActiveEditor is LicenseDocumentEditor) ? ((LicenseDocumentEditor)ActiveEditor).SelectedLicense : null; }
		}
		
		/// <summary>
		/// Set by CreateEditor when any decrypted license reports IsNew. While it is true, Sign
		/// does not raise the release version.
		/// </summary>
		private bool _wasNew;
		public bool WasNew {get {return _wasNew;}}
				
		/// <summary>
		/// Prepares every license for editing before choosing an editor. Without a license for this
		/// tool it returns the no-licensing editor, and with no live file it returns null. Each
		/// still-encrypted license is decrypted with the keys KeyManager selects; a cryptographic
		/// failure falls back to the trial keys. Each distinct error id is reported at most once
		/// per call.
		/// </summary>
		public override AppDom.v5.DocumentEditor CreateEditor()
		{
			bool wasTrial = false;
			bool wasNew = false;
			// keyName holds the base name of the first key file seen. multipleKeys stays true
			// while every license names that same key and turns false at the first mismatch, which
			// triggers the warning further down.
			string keyName = null;
			bool multipleKeys = true;
			bool replacedKeys = false;
			// Error ids already reported in this call, so a file whose licenses all fail the same
			// way shows a single message.
			List<string> handledErrors = new List<string>();			
			
			// When no license comes back here, the no-licensing editor is returned and none of the
			// files' licenses are touched.
			SecureLicense daLicense = LicenseComponent.GetLicense(false);
			if (daLicense == null)
				return new NoLicensingLicenseEditor();
			
			if (LicenseFile == null)
				return null;
			foreach (SecureLicense license in LicenseFile.Licenses) {
				if (license.IsStillEncrypted)
				{
					// A null selection leaves the license encrypted. It then skips the IsNew and
					// trial checks below but is still flagged as being edited.
					var selId = KeyManager.SelectKeys(license.LicenseFile, false);
					
					//If we have a matching key try to decrypt it
					if (selId != null)
					{
						replacedKeys = true;
						// Selecting a trial key is enough to mark the file as trial, even if
						// decryption then fails.
						wasTrial |= selId.IsTrialKey;
						try {
							selId.DecryptLicense(license);
						}
						catch (SecureLicenseException ex)
						{
							bool showStacktrace = true;
							// E_LimitDoesNotExist is shown without a stack trace; every other
							// license error includes one.
							switch (ex.ErrorId)
							{
								case "E_LimitDoesNotExist":
									showStacktrace = false;
									break;
							}
							
							if (!handledErrors.Contains(ex.ErrorId))
							{
								handledErrors.Add(ex.ErrorId);
								Elrora.Shared.MessageBoxEx.ShowException(ex, showStacktrace);
							}
						}
						catch (System.Security.Cryptography.CryptographicException)
						{
							//The selected keys could not decrypt it, so try the trial keys.
							var trialId = LicenseKey.GetTrialKeys();
							// Only reached when the selected keys threw a cryptographic error, so
							// selId is the key set named in the message if the trial keys fail
							// too.
							try {
								trialId.DecryptLicense(license);
								wasTrial = true;
							}
							catch (System.Security.Cryptography.CryptographicException)
							{
								if (!handledErrors.Contains("E_KeysReplaced"))
								{
									handledErrors.Add("E_KeysReplaced");
									// Shown once per call, naming the key set that was selected.
									Elrora.Shared.MessageBoxEx.Show((IWin32Window)null, "E_KeysReplaced", SR.GetString("E_KeysReplaced", selId.Name), null, MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
						}
					}
				}
				
				// Key names are compared by base file name only. For example, "Keys\Product.lic"
				// and "Product.xml" both reduce to "Product" and count as the same key.
				if (license.KeyName != null)
				{
					if (keyName == null)
						keyName = Path.GetFileNameWithoutExtension(license.KeyName);
					else if (keyName != Path.GetFileNameWithoutExtension(license.KeyName))
						multipleKeys = false;
				}
				
                //IsNew is not serialized so if any of the licenses are new we're just about to create this file. Also if any of the licenses
                //are signed with a trial key we won't let them finish registration.
                if (!license.IsStillEncrypted)
                {
                    wasNew |= license.IsNew;
                    wasTrial |= license.SignedWithTrial;
                }
				// Every license is flagged as being edited, whether or not it could be decrypted.
				license.IsEditing = true;
			}
			
			// Recorded for Sign, which uses it to decide whether to raise the release version.
			_wasNew = wasNew;
			
			if (wasTrial) 
			{
				// daLicense cannot be null here because of the early return, so this only shows
				// when this tool's own license is not a trial.
				if (daLicense != null && !daLicense.IsTrial)
				{
					Elrora.Shared.MessageBoxEx box = new Elrora.Shared.MessageBoxEx(null, "This license was originally created with the trial version of ZaltaVex. You will need to re-run the project wizard to create your unique license keys and re-sign the license.", null, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					LinkLabel link = new LinkLabel();
					link.Text = "Registering ZaltaVex Licensing";
					link.LinkArea = new LinkArea(0, link.Text.Length);
					// The link opens the registration help topic. ShowDialog is modal, so editor
					// creation waits until the box is dismissed.
					link.Click += new EventHandler(_register_Click);
					box.AddCustomControl(link);
					box.ShowDialog(null);
				}
			}

			if (!multipleKeys)
			{
				MessageBoxEx.Show("M_MultipleLicenseKeysDetected", "This license contains editions signed with difference keys. This is no longer supported. Any changes to the license will cause all editions to be re-signed with the same keys.",
					"Multiple License Keys Detected", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxExOptions.NoGetSupport);
			}

            // Only files whose SLE markers are all present and whose licenses are all decrypted
            // open in the simple editor; anything else opens in the advanced editor.
            if (CheckSleState())
            {
                // A new file opening its first editor follows the user's preferred default editor.
                // Any later editor on the same document starts in the simple editor.
                if (wasNew && this.Editors.Count == 0)
                {
                    bool advancedFirst = Settings.LicensingEldeVan.AdvancedEditorIsDefault;
                    if (!advancedFirst)
                        return new LicenseDocumentEditor();
                    else
                        return new AdvancedLicenseDocumentEditor();
                }
                else
                    return new LicenseDocumentEditor();
            }
            else
                return new AdvancedLicenseDocumentEditor();
		}

		/// <summary>
		/// Same no-license fallback as CreateEditor, but it skips the decryption, warnings and SLE
		/// checks and simply constructs T.
		/// </summary>
		public AppDom.v5.DocumentEditor CreateEditor<T>() where T: AppDom.v5.DocumentEditor, new()
		{
			SecureLicense daLicense = LicenseComponent.GetLicense(false);
			if (daLicense == null)
				return new NoLicensingLicenseEditor();
			else
				return new T();
		}

        /// <summary>
        /// Opens the registration topic in the help viewer with this document as the owner.
        /// </summary>
        private void _register_Click(object sender, EventArgs e)
        {
            AppDom.v5.DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Getting%20Started/Registering%20ZaltaVex%20Licensing.html", this);
        }
        private void RegisterZaltaVexLicensing(object sender, EventArgs e)
		{
			if (LicenseComponent.Instance.RegisterZaltaVexLicensing())
				((LinkLabel)sender).FindForm().DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Builds a fresh file between BeginUpdate and EndUpdate, so assigning LiveData happens
		/// inside one update batch. If the base refuses, it returns false without touching the
		/// data.
		/// </summary>
		public override bool InitializeDefaults()
		{
			if (!base.InitializeDefaults())
				return false;
				
			BeginUpdate();
			LicenseFile f = CreateDefaultLicenseFile();
			foreach (SecureLicense license in f.Licenses)
				license.IsEditing = true;
			LiveData = f;
			EndUpdate();
			return true;
		}

        /// <summary>
        /// Serializes the whole live file into Data. This override does not use targetPath.
        /// </summary>
        public override void UpdateDataFromLive(string targetPath)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                LicenseFile.Save(ms);
                this.Data = ms.ToArray();
            }
        }

        /// <summary>
        /// A null Data means there is nothing to load, so a default file is built instead.
        /// </summary>
        public override void UpdateLiveFromData()
        {
            if (Data == null)
            {
                InitializeDefaults();
                foreach (SecureLicense license in LicenseFile.Licenses)
                    license.IsEditing = true;
            }
            else
            {
                try
                {
                    using (MemoryStream ms = new MemoryStream(Data))
                    {
                        // On the first load the file is fully read before it is assigned, so
                        // OnLiveDataChanged subscribes to a complete file. Later loads refill the
                        // existing object in place.
                        if (LicenseFile == null)
                        {
                            LicenseFile f = new LicenseFile();
                            f.Load(ms);
                            LicenseFile = f;
                        }
                        else
                            LicenseFile.Load(ms);
                    }

                    foreach (SecureLicense license in LicenseFile.Licenses)
                        license.IsEditing = true;
                }
                catch (SecureLicenseException ex)
                {
                    // A load failure is shown to the user and the document is closed.
                    MessageBoxEx.ShowException(ex);
                    Close();
                }
            }
        }

		public SecureLicense AddLicense()
		{
			// Copies the template and takes a generated name plus a prefix derived from the last
			// edition (see CreateNewLicense). LicenseFile must be set.
			SecureLicense lic = CreateNewLicense(this.LicenseFile.TemplateLicense, null, null);
			lic.IsEditing = true;
			LicenseFile.Licenses.Add(lic);
			return lic;
		}

		/// <summary>
		/// Needs an edition check and a Yes from the user. The advanced editor is added and shown
		/// before the old editor is closed and disposed.
		/// </summary>
		public void SwitchToAdvancedEditor()
		{
			if (ActiveEditor is AdvancedLicenseDocumentEditor)
				return;
			
			if (!LicenseComponent.ConfirmEdition("advancededitor", "use the Advanced License Editor")) return;
			
			DialogResult results = MessageBoxEx.Show(ActiveEditor.HostControl, "SwitchToAdvanced", "Once you've switched you must always use the Advanced Editor to modify this license file.\r\n\r\nSwitch to the Advanced License Editor?", "Switch To Advanced?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (results != DialogResult.Yes)
				return;

			AppDom.v5.DocumentEditor oldEditor = ActiveEditor;
			AdvancedLicenseDocumentEditor newEditor = new AdvancedLicenseDocumentEditor();
			
			Editors.Add(newEditor);
			newEditor.Show();
			
			oldEditor.Close();
			oldEditor.Dispose();
		}

		/// <summary>
		/// Default layout: a template holding a version limit, Standard (STD-) and Professional
		/// (PRO-) editions copied from the template, and an evaluation edition built on its own.
		/// Every edition starts with its masks unsynced, so the first Sign computes them.
		/// </summary>
		protected virtual LicenseFile CreateDefaultLicenseFile()
		{
			LicenseFile file = new LicenseFile();
			file.EditorState[SleTag] = "true";

			//Template License
			SecureLicense template = new SecureLicense();
			template.EditorState[SleTag] = "true";
			template.IsTemplate = true;
			template.CanUnlockBySerial = true;
			template.Type = "[Template]";

			//Version Limit
			VersionLimit version = CreateDefaultLimit(new VersionLimit()) as VersionLimit;
			template.Limits.Add(version);
			// The version bounds are also stored as strings in the template's editor state. With
			// no CreatingDefaultLimit handler attached, they are "0.0" and "10.99".
			template.EditorState["MinimumVersion"] = version.Minimum.ToString();
			template.EditorState["MaximumVersion"] = version.Maximum.ToString();
			
			file.TemplateLicense = template;
			
			//Standard License
			SecureLicense lic = CreateNewLicense(template, "Standard Edition", "STD-");
            lic.EditorState[MaskSyncedTag] = "false";
			file.Licenses.Add(lic);

            //Professional License
            lic = CreateNewLicense(template, "Professional Edition", "PRO-");
            lic.EditorState[MaskSyncedTag] = "false";
            file.Licenses.Add(lic);

			//Registration License
			lic = CreateDefaultRegisterLicense();
            lic.EditorState[MaskSyncedTag] = "false";
			file.Licenses.Add(lic);
            
			file.SuperFormTheme = new SuperFormTheme(SuperFormTheme.DefaultBaseColor);
            
			return file;
		}
		/// <summary>
		/// Evaluation edition with the TRY- prefix and an id generated from it. It holds default
		/// version and trial limits plus a registration limit that requires a serial number and a
		/// name and does not show its form automatically.
		/// </summary>
		public virtual SecureLicense CreateDefaultRegisterLicense()
		{
			SecureLicense reg = new SecureLicense();
			reg.EditorState[SleTag] = "true";
            reg.SerialNumberInfo.Prefix = "TRY-";
			
			GenerateLicenseId(reg);
			reg.Type = "Evaluation Edition";

			reg.Limits.Add(CreateDefaultLimit(new VersionLimit()));
			reg.Limits.Add(CreateDefaultLimit(new TrialLimit()));

			RegistrationLimit registrationLimit = new RegistrationLimit();
			registrationLimit.RequiredFields.Add("SerialNumber");
			registrationLimit.RequiredFields.Add("Name");
			registrationLimit.AutoShowForm = false;
			reg.Limits.Add(registrationLimit);
			

			reg.EditorState[SleRegisteredLicenseTag] = "true";
			
			return reg;
		}
		
		/// <summary>
		/// Fills in a typical setup for the type of limit given. In the activation, trial and beta
		/// cases, a prototype that already has child limits is replaced by a new instance, so
		/// defaults are never appended to existing children. The method returns the configured
		/// prototype, or the CreatingDefaultLimit handler's non-null replacement.
		/// </summary>
		public virtual Limit CreateDefaultLimit(Limit prototype)
        {
			if (prototype is ActivationLimit)
			{
				if (prototype.Limits.Count != 0)
					prototype = new ActivationLimit();
				ActivationLimit al = prototype as ActivationLimit;
				al.CanActivateByCode = true;
				
				SecureLicense license = SelectedLicense;
				Limit parent = al;
				// For licenses at format version 4.0 or later, or when nothing is selected, the
				// activation counters sit under an Unactivated state. Otherwise they sit directly
				// under the activation limit.
				if (license == null || license.Version >= SecureLicense.v4_0)
				{
					StateLimit unactivated = new StateLimit();
					unactivated.States.Add("Unactivated");
					al.Limits.Add(unactivated);
					parent = unactivated;
				}
            
				// Defaults before activation: 15 days and 15 uses, with uses counted at most once
				// per session.
				TimeLimit activateTimeLimit = new TimeLimit();
				activateTimeLimit.TimeLimitType = TimeLimitType.TimeLimit;
				activateTimeLimit.TimeInDays = 15;
				parent.Limits.Add(activateTimeLimit);

				UseLimit activateUseLimit = new UseLimit();
				activateUseLimit.UseLimitType = UseLimitType.UseLimit;
				activateUseLimit.Uses = 15;
				activateUseLimit.AutoUseOncePerSession = true;
				parent.Limits.Add(activateUseLimit);

                // The Activated branch, whose reset clears both counters, is added only when no
                // editor exists yet or the first editor is the advanced editor.
                if (parent is StateLimit && (Editors.Count == 0 || Editors[0] is AdvancedLicenseDocumentEditor))
                {
                    StateLimit activated = new StateLimit();
                    activated.States.Add("Activated");
                    al.Limits.Add(activated);
                    
                    ResetLimit reset = new ResetLimit();
                    activated.Limits.Add(reset);
                    // The reset points at the counters by their LimitId values.
                    reset.LimitIds.Add(activateTimeLimit.LimitId);
                    reset.LimitIds.Add(activateUseLimit.LimitId);
                }
			}
			else if (prototype is TrialLimit)
			{
				if (prototype.Limits.Count != 0)
					prototype = new TrialLimit();
				TrialLimit trial = prototype as TrialLimit;

				// Trial defaults: ContinueDelay of 3 and a 30-day time limit that can be extended,
				// including by code.
				trial.ContinueDelay = 3;

				TimeLimit time = new TimeLimit();
				time.TimeLimitType = TimeLimitType.TimeLimit;
				time.TimeInDays = 30;
				time.CanExtend = true;
				time.CanExtendByCode = true;
				prototype.Limits.Add(time);
			}
			else
			{
				if (prototype is BetaLimit)
				{
					if (prototype.Limits.Count != 0)
						prototype = new BetaLimit();
					TimeLimit time = new TimeLimit();
					time.TimeLimitType = TimeLimitType.AbsoluteDate;
					// The beta ends 90 days, in UTC, after the moment this default is built.
					time.AbsoluteDate = DateTime.UtcNow.AddDays(90);
					prototype.Limits.Add(time);
				}
				else if (prototype is UseLimit)
				{
					// This branch is checked before the general ExtendableLimit case, so a type
					// that matches both gets these values: 10 uses, extendable 10 at a time,
					// including by code.
					UseLimit use = prototype as UseLimit;
					use.Uses = 10;
					use.ExtensionAmount = 10;
					use.CanExtend = true;
					use.CanExtendByCode = true;
				}
				else if (prototype is ExtendableLimit)
				{
					ExtendableLimit extend = prototype as ExtendableLimit;
					extend.CanExtend = true;
					extend.CanExtendByCode = true;
				}
				else if (prototype is VersionLimit)
				{
					VersionLimit version = prototype as VersionLimit;
                    version.Minimum = new Version(0, 0);
                    version.Maximum = new Version(10, 99);
				}
				else if (prototype is LicenseServerLimit)
				{
					// Only for version 4.0 or later, or with no selection: 5 uses while
					// Disconnected, reset once the limit reaches Verified.
					LicenseServerLimit limit = prototype as LicenseServerLimit;
					SecureLicense license = SelectedLicense;
					if (license == null || license.Version >= SecureLicense.v4_0)
					{
						StateLimit disconnected = new StateLimit();
						disconnected.States.Add("Disconnected");
						limit.Limits.Add(disconnected);

						UseLimit offlineUses = new UseLimit();
						offlineUses.Uses = 5;
						offlineUses.Nickname = "Disconnected Uses";
						disconnected.Limits.Add(offlineUses);

						StateLimit verified = new StateLimit();
						verified.States.Add("Verified");
						limit.Limits.Add(verified);

						ResetLimit reset = new ResetLimit();
						reset.LimitIds.Add(offlineUses.LimitId);
						verified.Limits.Add(reset);
					}
				}
				else if (prototype is OnlineLimit)
				{
					// Builds the Disconnected and Online pair without any version check, in the
					// same pattern as the license server case.
					OnlineLimit limit = prototype as OnlineLimit;
					StateLimit disconnected = new StateLimit();
					disconnected.States.Add("Disconnected");
					limit.Limits.Add(disconnected);

					UseLimit offlineUses = new UseLimit();
					offlineUses.Uses = 5;
					offlineUses.Nickname = "Disconnected Uses";
					disconnected.Limits.Add(offlineUses);

					StateLimit verified = new StateLimit();
					verified.States.Add("Online");
					limit.Limits.Add(verified);

					ResetLimit reset = new ResetLimit();
					reset.LimitIds.Add(offlineUses.LimitId);
					verified.Limits.Add(reset);
				}
				else if (prototype is VirtualMachineLimit)
				{
					// Running physically is allowed; the Virtual state leads to an InvalidLimit
					// carrying the message to show.
					VirtualMachineLimit limit = prototype as VirtualMachineLimit;
					StateLimit physical = new StateLimit();
					physical.States.Add("Physical");
					limit.Limits.Add(physical);

					StateLimit virt = new StateLimit();
					virt.States.Add("Virtual");
					limit.Limits.Add(virt);

					InvalidLimit invalidVirt = new InvalidLimit();
					invalidVirt.Message = "Not allowed to run on virtual machines.";
					virt.Limits.Add(invalidVirt);
				}
				else if (prototype is RemoteDesktopLimit)
				{
					// The Remote state is invalid and the Local state is allowed.
					RemoteDesktopLimit limit = prototype as RemoteDesktopLimit;
					StateLimit remote = new StateLimit();
					remote.States.Add("Remote");
					limit.Limits.Add(remote);

					InvalidLimit invalidRemote = new InvalidLimit();
					invalidRemote.Message = "Not allowed to run remotely via remote desktop or terminal services.";
					remote.Limits.Add(invalidRemote);

					StateLimit local = new StateLimit();
					local.States.Add("Local");
					limit.Limits.Add(local);
				}
				else if (prototype is FeatureFilterLimit)
				{
					// Links the filter to a FeatureLimit found in the selected license, or to null
					// when none is found. With no selection it is left unchanged.
					FeatureFilterLimit limit = prototype as FeatureFilterLimit;
					SecureLicense license = SelectedLicense;
					if (license != null)
						limit.FeatureLimit = license.Limits.FindLimitByType(typeof(FeatureLimit), true) as FeatureLimit;
				}
				else if (prototype is ApplicationTypeLimit)
				{
					// Windows and console applications are allowed. Services and web applications
					// each lead to an InvalidLimit asking for a different edition.
					ApplicationTypeLimit limit = prototype as ApplicationTypeLimit;
					StateLimit app = new StateLimit();
					app.States.Add("Windows Application");
					app.States.Add("Console Application");
					limit.Limits.Add(app);

					StateLimit service = new StateLimit();
					service.States.Add("Windows Service");
					service.Limits.Add(new InvalidLimit() {Message = "You must purchase a Service edition license."});
					limit.Limits.Add(service);

					StateLimit web = new StateLimit();
					web.States.Add("ASP.NET");
					web.States.Add("XML Web Service");
					web.Limits.Add(new InvalidLimit() {Message = "You must purchase an ASP.NET edition license."});
					limit.Limits.Add(web);
				}
			}
			
			if (CreatingDefaultLimit != null)
			{
				Limit limit = CreatingDefaultLimit(prototype);
				if (limit == null)
					return prototype;
				else
					return limit;
			}
			else
				return prototype;
        }
        
		/// <summary>
		/// Copies the template, or starts blank when there is none, then sets the type and prefix.
		/// Prefix rule: with no prefix given and the last license using "PRO-", the new prefix is
		/// "???-"; with "ABC" it is "???".
		/// </summary>
		public virtual SecureLicense CreateNewLicense(SecureLicense template, string type, string serialNumberPrefix)
        {
			SecureLicense newLicense = template == null ? new SecureLicense() : DuplicateLicense(template);
			
			// Only licenses copied from a template get the SLE marker. A blank license gets null,
			// which makes CheckSleState fail and sends the file to the advanced editor.
			newLicense.EditorState[SleTag] = template == null ? null : "true";
			// Overwrites any prefix copied from the template, with null when none is given.
			newLicense.SerialNumberInfo.Prefix = serialNumberPrefix;
			newLicense.IsTemplate = false;
			if (type == null)
				newLicense.Type = "New Edition" + LicenseFile.Licenses.Count;
			else
				newLicense.Type = type;
				
			// An explicit prefix gets a fresh id built from it. Otherwise the id already generated
			// by DuplicateLicense, if any, is kept.
			if (serialNumberPrefix != null)
				GenerateLicenseId(newLicense);
			else if (LicenseFile.Licenses.Count > 0 && newLicense.SerialNumberInfo.Prefix == null)
			{
				//Convert the uppermost license's prefix into ?'s
				SecureLicense last = LicenseFile.Licenses[LicenseFile.Licenses.Count - 1];
				string lastPrefix = last.SerialNumberInfo.Prefix;
				if (lastPrefix != null)
				{
					if (lastPrefix[lastPrefix.Length - 1] == '-')
						newLicense.SerialNumberInfo.Prefix = new string('?', lastPrefix.Length - 1) + '-';
					else
						newLicense.SerialNumberInfo.Prefix = new string('?', lastPrefix.Length);
				}
			}

			return newLicense;
		}

		/// <summary>
		/// The id is the prefix, then the hash of the current local tick count in hex, then
		/// "-0000". For example, prefix "STD-" and a hash of 0x1A2B give "STD-1A2B-0000".
		/// </summary>
		public void GenerateLicenseId(SecureLicense license)
		{
			license.LicenseId = string.Format("{0}{1}-0000", license.SerialNumberInfo.Prefix, DateTime.Now.Ticks.GetHashCode().ToString("X"));
		}

		/// <summary>
		/// Relies on the limit implementing ICloneable. A null limit gives null.
		/// </summary>
		public Limit DuplicateLimit(Limit limit)
		{
			if (limit == null)
				return null;
			return (limit as ICloneable).Clone() as Limit;
		}

		/// <summary>
		/// Gives the limit and all of its descendants new ids made of 32 hex digits, since the "N"
		/// format has no hyphens.
		/// </summary>
		private void GenerateNewLimitId(Limit root)
		{
			root.LimitId = Guid.NewGuid().ToString("N");
			
			if (root.HasChildLimits)
				foreach (Limit l in root.Limits)
					GenerateNewLimitId(l);
		}

		/// <summary>
		/// Copies a license by writing it to XML and reading it back, and decrypts the copy with
		/// the file's selected keys if it comes back encrypted. The limits are then replaced by
		/// clones of the template's limits, a new id is generated and the signature is cleared, so
		/// the copy must be signed again.
		/// </summary>
		public SecureLicense DuplicateLicense(SecureLicense template)
		{
			if (template == null)
				throw new ArgumentNullException("template");

			// do the snapshot thing to copy the file
			string snapshot = template.ToXmlString();
			SecureLicense license = new SecureLicense();
			license.FromXmlString(snapshot);

			if (license.IsStillEncrypted)
            {
                var keyId = KeyManager.SelectKeys(template.LicenseFile);
				keyId.DecryptLicense(license);
            }

			license.Limits.Clear();

			GenerateLicenseId(license);
			
			foreach (Limit limit in template.Limits)
			{
				license.Limits.Add((limit as ICloneable).Clone() as Limit);
			}

			// A copy of the template drops the "[Template]" type, so the caller supplies one.
			if (template.IsTemplate)
				license.Type = null;
			license.Signature = null;
			
			// Records in the copy's editor state which copied limit came from which template
			// limit.
			InitializeSleReferences(license, license.Limits, template.Limits);
			
			return license;
		}

		/// <summary>
		/// Walks both limit trees in parallel by index, so the copy must have the same shape as the
		/// template, which cloning in DuplicateLicense provides. Each entry maps "__SLE_Limit" plus
		/// the template limit's id to the copy's limit id.
		/// </summary>
		public void InitializeSleReferences(SecureLicense license, LimitCollection copyLimits, LimitCollection templateLimits)
		{
			for (int i = 0; i < copyLimits.Count; i++)
			{
				Limit templateLimit = templateLimits[i];
				Limit copyLimit = copyLimits[i];
				string reference = "__SLE_Limit" + templateLimit.LimitId;
				license.EditorState[reference] = copyLimit.LimitId;
				if (templateLimit.HasChildLimits)
					InitializeSleReferences(license, copyLimit.Limits, templateLimit.Limits);
			}
		}

		public virtual string MakeTemplateKey(Limit templateLimit)
		{
			// Key made of "__SLE_Limit_" followed by the limit's id.
			return "__SLE_Limit_" + templateLimit.LimitId;
		}
		
		/// <summary>
		/// Raises the release version when auto-increment is on and the file was not new at editor
		/// creation, then signs the whole file. If any license has unsynced masks and the file has
		/// a key name, masks are rebuilt (unless editor state holds DontRecalculateMasks as "true")
		/// and the file is signed again. The force argument is not used.
		/// </summary>
		public bool Sign(bool prompt, bool force)
		{
			// The increase happens before signing, so it stays even when signing returns false.
			if (!_wasNew && LicenseFile.AutoIncrementReleaseVersion)
				LicenseFile.ReleaseVersion += 1;
			try
			{
				if (KeyManager.SignLicenseFile(LicenseFile, prompt))
				{
					bool generateMasks = false;
					foreach (SecureLicense l in LicenseFile.Licenses)
					{
						if (l.EditorState[MaskSyncedTag] != "true")
						{
							generateMasks = true;
							break;
						}
					}

					if (generateMasks && LicenseFile.KeyName != null)
					{
						if (LicenseFile.EditorState["DontRecalculateMasks"] != "true")
							RecalculateAllMasks();
						// Signs a second time without prompting, because rebuilding the masks
						// changed the licenses after the first signature.
						KeyManager.SignLicenseFile(LicenseFile, false);
					}
					return true;
				}
			}
			catch (Exception ex)
			{
				// Any exception is shown with its stack trace and reported as a failed sign.
				MessageBoxEx.ShowException(ex, true);
				return false;
			}
			return false;
		}
		
		public bool Sign()
		{
			return Sign(true, false);
		}

        /// <summary>
        /// With a null license, the selection of the first visible, selected LicenseDocumentEditor
        /// is signed, and false is returned if there is none. The force argument is not used.
        /// </summary>
        public bool SignLicense(SecureLicense license, bool prompt, bool force)
        {
			if (license == null)
			{
				foreach (AppDom.v5.DocumentEditor dEditor in Editors)
					if (dEditor.IsVisible && dEditor.IsSelected)
					{
						var editor = dEditor as LicenseDocumentEditor;
						if (editor != null && editor.SelectedLicense != null)
						{
                            license = editor.SelectedLicense;
                            break;
						}
					}
                if (license == null)
                    return false;
			}
					
			if (KeyManager.SignLicense(license, prompt))
				return true;
			return false;
		}

		/// <summary>
		/// Rebuilds the code masks of one license using a key chosen once and returned through
		/// suggestedKey, so RecalculateAllMasks asks KeyManager only once for all licenses.
		/// Extension limits share one mask and activation limits share another, each built from the
		/// first limit of its kind, but only when all of them use the same code algorithm;
		/// otherwise the shared mask is null. Upgrade limits get their own masks, and registration
		/// masks are cleared here and rebuilt by RecalculateAllMasks.
		/// </summary>
		public bool RecalculateMasks(SecureLicense license, ref LicenseKey suggestedKey)
		{
			if (license == null && ActiveEditor is LicenseDocumentEditor)
				license = ((LicenseDocumentEditor)ActiveEditor).SelectedLicense;
			if (license == null)
				return false;

			LicenseKey key = suggestedKey;
			if (key == null)
			{
				key = KeyManager.SelectKeys(license.LicenseFile, true);
				if (key == null)
					return false;
				suggestedKey = key;
			}

			StringBuilder serial = new StringBuilder();

			var extendableLimits = license.Limits.FindExtendableLimits();

			var activationLimits = license.Limits.FindLimitsByType(typeof(ActivationLimit), true);
			var upgradeLimits = license.Limits.FindLimitsByType(typeof(UpgradeLimit), true);
			var registerLimits = license.Limits.FindLimitsByType(typeof(RegistrationLimit), true);
			
			CodeAlgorithm ext_codeAlg = default(CodeAlgorithm);
			CodeAlgorithm act_codeAlg = default(CodeAlgorithm);
			bool ext_Warning = false;
			bool act_Warning = false;
			// Example: three extendable limits using algorithms A, A and B set ext_Warning, so
			// every one of them gets a null mask.
			if (extendableLimits != null && extendableLimits.Length > 0)
			{
				ext_codeAlg = (extendableLimits[0] as IExtendableLimit).CodeAlgorithm;
				foreach (Limit limit in extendableLimits)
				{
					IExtendableLimit el = limit as IExtendableLimit;
					if (el.CodeAlgorithm != ext_codeAlg)
					{
						ext_Warning = true;
						break;
					}
				}
			}
			if (activationLimits != null && activationLimits.Length > 0)
			{
				act_codeAlg = (activationLimits[0] as ActivationLimit).CodeAlgorithm;
				foreach (Limit limit in activationLimits)
				{
					ActivationLimit al = limit as ActivationLimit;
					if (al.CodeAlgorithm != act_codeAlg)
					{
						act_Warning = true;
						break;
					}
				}
			}
			if (upgradeLimits != null && upgradeLimits.Length > 0)
			{
				foreach (Limit limit in upgradeLimits)
				{
					UpgradeLimit ul = limit as UpgradeLimit;
					ul.SerialNumberMask = CreateMask(ul, key);
				}
			}

			string license_prefix = license.SerialNumberInfo.Prefix;
			if (extendableLimits != null && extendableLimits.Length > 0)
			{
				// key is never null here because of the early returns above.
				string ext_mask = (key != null && !ext_Warning) ? CreateMask(extendableLimits[0], key) : null;
				foreach (Limit limit in extendableLimits)
				{
					IExtendableLimit el = limit as IExtendableLimit;
					// Only limits that can be extended by code get the shared mask; the rest are
					// cleared.
					if (el.CanExtend && el.CanExtendByCode)
					{
						el.CodeMask = ext_mask;
					}
					else
						el.CodeMask = null;
				}
			}
			if (activationLimits != null && activationLimits.Length > 0)
			{
				string act_mask = (key != null && !act_Warning) ? CreateMask(activationLimits[0], key) : null;
				foreach (Limit limit in activationLimits)
				{
					ActivationLimit al = limit as ActivationLimit;
					// Only activation limits that allow activation by code keep a mask.
					if (al.CanActivateByCode)
					{
						al.CodeMask = act_mask;
					}
					else
						al.CodeMask = null;
				}
			}
			if (registerLimits != null)
			{
				foreach (Limit limit in registerLimits)
				{
					RegistrationLimit l = limit as RegistrationLimit;
					l.SerialNumberMask = null;
				}
			}
			// Marks the license as synced even when a shared mask came out null because the
			// algorithms differed.
			license.EditorState[MaskSyncedTag] = "true";
			return true;
		}

		public void RecalculateMasks(SecureLicense license)
		{
			LicenseKey key = null;
			RecalculateMasks(license, ref key);
		}
		/// <summary>
		/// Rebuilds masks for every license with one shared key and stops at the first failure,
		/// leaving later licenses unsynced. It also picks the registration license: a license
		/// tagged by CreateDefaultRegisterLicense wins (the last one if there are several),
		/// otherwise the first non-template license that has a RegistrationLimit.
		/// </summary>
		public void RecalculateAllMasks()
		{
			LicenseKey key = null;
			SecureLicense registerLicense = null;
			bool anyUnlockable = false;
			foreach (SecureLicense license in LicenseFile.Licenses)
			{
				anyUnlockable |= license.CanUnlockBySerial;
				if (!RecalculateMasks(license, ref key))
					return;
				
				if (!license.IsTemplate)
				{
					if (license.EditorState[SleRegisteredLicenseTag] == "true")
						registerLicense = license;
					else if (registerLicense == null && license.Limits[typeof(RegistrationLimit)] != null)
						registerLicense = license;
				}
			}
			// The registration mask is built only when some license can be unlocked by serial,
			// because CreateMask derives it from such a license.
			if (registerLicense != null && anyUnlockable)
			{
				
				RegistrationLimit registerLimit = registerLicense.Limits[typeof(RegistrationLimit)] as RegistrationLimit;
				if (registerLimit != null)
					registerLimit.SerialNumberMask = CreateMask(registerLimit);
				registerLicense.EditorState[MaskSyncedTag] = "true";
			}
		}
		public string CreateMask(Limit limit)
		{
			LicenseKey key = KeyManager.SelectKeys(limit.License.LicenseFile);
			if (key == null)
				return null;
			return CreateMask(limit, key);
		}
		/// <summary>
		/// Makes a sample code with the key and turns it into a mask: hyphens are kept, characters
		/// after the prefix become C, and prefix characters become X or stay as escaped literals.
		/// Every error is shown to the user and turns into null.
		/// </summary>
		private string CreateMask(Limit limit, LicenseKey key)
		{
			try
			{
				if (limit == null || key == null)
					return null;

				string prefix = limit.License.SerialNumberInfo.Prefix;
				StringBuilder serial = new StringBuilder();

				IExtendableLimit el = limit as IExtendableLimit;
				//Extension
				if (el != null)
				{
					// Makes a real extension code for ExtensionAmount at the current UTC time.
					// Only its layout survives EscapeMask.
					serial.Append(key.MakeLicenseExtension(el, el.ExtensionAmount, DateTime.UtcNow));
					EscapeMask(prefix, serial, false);
				}
				//Activation
				else if (limit is ActivationLimit)
				{
					ActivationLimit l = limit as ActivationLimit;
					// Uses this machine's profile hash and the current UTC time; only the layout
					// of the resulting code survives EscapeMask.
					serial.Append(key.MakeActivationCode(prefix, l.License.CanUnlockBySerial ? "DUMMY" : null, MachineProfile.Profile.Hash, 1, DateTime.UtcNow, l.License.SerialNumberInfo.CharacterSet, l.CodeAlgorithm));
					EscapeMask(prefix, serial, false);
				}
				//Upgrade
				else if (limit is UpgradeLimit)
				{
					UpgradeLimit l = limit as UpgradeLimit;
                    // OriginalUsedExtensions chooses between the 0 and -1 arguments. Either sample
                    // serial is then masked the same way.
                    if (l.OriginalUsedExtensions)
                        serial = new StringBuilder(key.MakeSerialNumber(l.SerialNumberInfo.Prefix, 1, SerialNumberFlags.SetProductVersion, 0, 0, 0, 0, null, l.SerialNumberInfo.CharacterSet, l.SerialNumberInfo.Algorithm));
                    else
                        serial = new StringBuilder(key.MakeSerialNumber(l.SerialNumberInfo.Prefix, 1, SerialNumberFlags.SetProductVersion, -1, 0, -1, 0, null, l.SerialNumberInfo.CharacterSet, l.SerialNumberInfo.Algorithm));
					Limit[] upgradeLimits = limit.License.Limits.FindLimitsByType(typeof(UpgradeLimit), true);
					// When the license has more than one upgrade limit, prefix characters become X
					// instead of escaped literals.
					EscapeMask(l.SerialNumberInfo.Prefix, serial, upgradeLimits.Length > 1);
				}
				//Registration
				else if (limit is RegistrationLimit)
				{
					// A license that can itself be unlocked by serial gets no registration mask.
					if (limit.License.CanUnlockBySerial)
						return null;

					string character_set = null;
					CodeAlgorithm algorithm = 0;
					bool inconsistent = false;
                    bool allowAltMasking = false;
					SecureLicense nonZeroSerial = null;
					// Scans the other licenses. The first one unlockable by serial supplies the
					// character set, algorithm and prefix. Any later license that differs in
					// character set or algorithm, or whose prefix is missing or has a different
					// length while the first one has a prefix, marks the set inconsistent.
					foreach (SecureLicense license in limit.License.LicenseFile.Licenses)
					{
						if (license != limit.License)
						{
                            // allowAltMasking becomes true once any other serial-unlockable
                            // license has an extendable limit that can be extended by code.
                            if (license.CanUnlockBySerial && !allowAltMasking)
                            {
                                var extendables = license.Limits.FindExtendableLimits();
                                if (extendables != null)
                                {
                                    foreach (var extendable in extendables)
                                    {
                                        var xldLimit = extendable as IExtendableLimit;
                                        if (xldLimit.CanExtend && xldLimit.CanExtendByCode)
                                        {
                                            allowAltMasking = true;
                                            break;
                                        }
                                    }
                                }
                            }

							if (nonZeroSerial == null)
							{
								if (license.CanUnlockBySerial)
								{
									nonZeroSerial = license;
									character_set = license.SerialNumberInfo.CharacterSet;
									algorithm = license.SerialNumberInfo.Algorithm;
								}
							}
							else if (license.SerialNumberInfo.CharacterSet != character_set || license.SerialNumberInfo.Algorithm != algorithm || (nonZeroSerial.SerialNumberInfo.Prefix != null && (license.SerialNumberInfo.Prefix == null || license.SerialNumberInfo.Prefix.Length != nonZeroSerial.SerialNumberInfo.Prefix.Length)))
							{
								inconsistent = true;
							}
						}
					}
                    
					// With no serial-unlockable license, an inconsistent set or mismatched
					// prefixes, no registration mask is produced.
					if (nonZeroSerial == null)
                        return null;
					else if (key == null || inconsistent || !CheckAllPrefixes())
						return null;

                    if (allowAltMasking)
                        serial = new StringBuilder(key.MakeSerialNumber(nonZeroSerial.SerialNumberInfo.Prefix, 1, SerialNumberFlags.SetProductVersion, 0, 0, 0, 0, null, character_set, algorithm));
                    else
                        serial = new StringBuilder(key.MakeSerialNumber(nonZeroSerial.SerialNumberInfo.Prefix, 1, SerialNumberFlags.SetProductVersion, -1, 0, -1, 0, null, character_set, algorithm));
				    // Example: prefix "AB" and sample "AB12-CD34" become "XXCC-CCCC". The first
				    // prefix-length non-hyphen characters turn into X and the rest into C.
				    int ch = 0;
				    for (int x = 0; x < serial.Length; x++)
				    {
					    if (serial[x] != '-')
					    {
						    if (nonZeroSerial.SerialNumberInfo.Prefix != null && ch < nonZeroSerial.SerialNumberInfo.Prefix.Length)
							    serial[x] = 'X';
						    else
							    serial[x] = 'C';
						    ch++;
					    }
				    }
				}

				// An empty result, such as for a limit of none of these kinds, gives null.
				if (serial.Length == 0)
					return null;
				return serial.ToString();
			}
			catch (SecureLicenseException ex)
			{
				MessageBoxEx.ShowException(ex, true);
			}
			catch (ArgumentException ex)
			{
				MessageBoxEx.ShowException(ex, true);
			}
			catch (Exception ex)
			{
				MessageBoxEx.ShowException(ex);
			}
			return null;
		}
		/// <summary>
		/// Everything after the prefix except hyphens becomes C. Then each non-hyphen prefix
		/// position becomes X when sharedPrefix is set; otherwise a literal C or X gets a backslash
		/// before it so it is not read as a mask symbol. Example: prefix "CX-" and "CX-9Q" give
		/// \C\X-CC, and each insertion shifts i past the added backslash.
		/// </summary>
		private static void EscapeMask(string prefix, StringBuilder mask, bool sharedPrefix)
		{
			for (int i = prefix == null ? 0 : prefix.Length; i < mask.Length; i++)
			{
				if (mask[i] != '-')
					mask[i] = 'C';
			}
			if (prefix !=null)
			{
				int pi = 0;
				for (int i = 0; pi < prefix.Length; i++)
				{
					if (mask[i] != '-')
					{
						if (sharedPrefix)
						{
							mask[i] = 'X';
						} else if (mask[i] == 'C' || mask[i] == 'X')
						{
							mask.Insert(i, '\\');
							i++;
						}
					}
					pi++;
				}
			}
		}
		
		/// <summary>
		/// True when any license that can be unlocked by serial has at least one extendable limit.
		/// </summary>
		public bool UbsHasExtendableTargets()
		{
			foreach (SecureLicense license in LicenseFile.Licenses)
			{
				if (license.CanUnlockBySerial)
				{
					Limit[] lims = license.Limits.FindExtendableLimits();
					if (lims != null && lims.Length > 0)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only the tag counts here, unlike RecalculateAllMasks, which also accepts any license
		/// with a registration limit. The first tagged non-template license wins.
		/// </summary>
		public SecureLicense FindRegisterLicense()
		{
			foreach (SecureLicense license in this.LicenseFile.Licenses)
			{
				if (!license.IsTemplate && license.EditorState[SleRegisteredLicenseTag] == "true")
					return license;
			}
			return null;
		}

		public bool CheckAllPrefixes()
		{
			return CheckAllPrefixes(null, null);
		}

		/// <summary>
		/// Checks that every license prefix matches the first other license's prefix in length and
		/// in whether it ends with a hyphen, using newPrefix in place of updatingLicense's current
		/// prefix. Any encrypted license gives false, and a reference prefix of null lets every
		/// license pass. Example: "STD-" and "PRO-" pass, "STD-" and "PROF" fail on the hyphen, and
		/// "STD-" and "PR-" fail on length.
		/// </summary>
		public bool CheckAllPrefixes(SecureLicense updatingLicense, string newPrefix)
		{
			if (LicenseFile.Licenses.Count < 1)
				return true;
				
			if (updatingLicense != null && updatingLicense.IsStillEncrypted)
				return false;
				
			string same = null;
			
			foreach (SecureLicense license in LicenseFile.Licenses)
			{
				if (license != updatingLicense)
				{
					if (license.IsStillEncrypted)
						return false;
					same = license.SerialNumberInfo.Prefix;
					break;
				}
			}

			foreach (SecureLicense license in LicenseFile.Licenses)
			{
				if (license.IsStillEncrypted)
					return false;
				
				string prefix = license == updatingLicense ? newPrefix : license.SerialNumberInfo.Prefix;

				if (same == null && prefix == null)
					continue;
				// The last license is skipped while it is new and has neither a prefix nor a type.
				if (license == LicenseFile.Licenses[LicenseFile.Licenses.Count - 1] && license.IsNew && license.SerialNumberInfo.Prefix == null && license.Type == null)
					continue;
				
				if (same != null)
				{
					if (prefix == null)
						return false;
					if (same.Length != prefix.Length)
						return false;
					if ((same[same.Length - 1] == '-' && prefix[prefix.Length - 1] != '-') ||
						(same[same.Length - 1] != '-' && prefix[prefix.Length - 1] == '-'))
						return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// True only when the file and every license carry the SLE marker, a template exists and no
		/// license is still encrypted.
		/// </summary>
		public bool CheckSleState()
		{
			if (this.LicenseFile == null)
				return false;
			if (LicenseFile.EditorState[SleTag] == "true" && LicenseFile.TemplateLicense != null)
			{
				foreach (SecureLicense license in LicenseFile.Licenses)
					if (license.EditorState[SleTag] != "true" || license.IsStillEncrypted)
						return false;
				return true;
			}
			return false;

		}

		/// <summary>
		/// Detaches the handler from the outgoing file before it is replaced, so changes to the old
		/// file no longer mark this document dirty.
		/// </summary>
		protected override void OnLiveDataChanging(AppDom.v5.PropertyChangeEventArgs e)
		{
			base.OnLiveDataChanging (e);
			if (LiveData != null)
				((IChange)LiveData).Changed -= LicenseFileChanged;
		}
		/// <summary>
		/// Rejects live data that is not a LicenseFile, flags its licenses as being edited and
		/// subscribes to its changes before the base raises its own notification.
		/// </summary>
		protected override void OnLiveDataChanged(AppDom.v5.PropertyChangeEventArgs e)
		{
			if (LiveData != null)
			{
                if (!(LiveData is LicenseFile))
                    throw new InvalidOperationException("LiveData must be a LicenseFile.");
                
                foreach (SecureLicense license in LicenseFile.Licenses)
                	license.IsEditing = true;

				((IChange)LiveData).Changed += LicenseFileChanged;
			}
			base.OnLiveDataChanged (e);
		}
		
		/// <summary>
		/// Marks the document dirty on every change, then finds the affected license: an item added
		/// to or removed from a collection, the changed element, or the first entry on the bubble
		/// stack. Changes that alter code layout, such as prefix, character set, or adding or
		/// removing extendable, registration, activation or upgrade limits, set the synced flag to
		/// "false" so the next Sign rebuilds the masks.
		/// </summary>
		void LicenseFileChanged (object sender, ChangeEventArgs e)
		{
			this.IsDirty = true;
			SecureLicense license = e.CollectionItem as SecureLicense;
			if (license != null) {
				license.IsEditing = true;
				switch (e.CollectionAction) {
				case CollectionChangeAction.Add:
				case CollectionChangeAction.Remove:
					if (license.EditorState[MaskSyncedTag] == "true")
						license.EditorState[MaskSyncedTag] = "false";
					break;
				}
				return;
			}

			license = e.Element as SecureLicense;
			// The bubble stack is used only when the changed element is not itself a license.
			object[] bubbleStack = e.BubbleStack.ToArray();
			if (license == null)
				license = bubbleStack[0] as SecureLicense;

			if (e.Element is Limit) {
				switch (e.Name) {
				case "Limits":
					{
						if (e.CollectionItem is IExtendableLimit || e.CollectionItem is RegistrationLimit 
							|| e.CollectionItem is ActivationLimit || e.CollectionItem is UpgradeLimit) {
							if (license.EditorState [MaskSyncedTag] == "true")
								license.EditorState [MaskSyncedTag] = "false";
						}

						// After a limit collection changes, the active editor refreshes its state
						// from the license.
						if (ActiveEditor != null)
							((LicenseDocumentEditor)ActiveEditor).UpdateStateFromLicense ();
					}
					break;
				}
			} else if (license != null) {
				switch (e.Name) {
				case "CharacterSet":
					if (license.EditorState [MaskSyncedTag] == "true")
						license.EditorState [MaskSyncedTag] = "false";							
					break;
				case "Prefix":
					if (license.EditorState [MaskSyncedTag] == "true")
						license.EditorState [MaskSyncedTag] = "false";
					break;
				case "Limits": {
						if (e.CollectionItem is IExtendableLimit || e.CollectionItem is RegistrationLimit 
							|| e.CollectionItem is ActivationLimit || e.CollectionItem is UpgradeLimit) {
							if (license.EditorState [MaskSyncedTag] == "true")
								license.EditorState [MaskSyncedTag] = "false";
						}

						if (ActiveEditor != null)
							((LicenseDocumentEditor)ActiveEditor).UpdateStateFromLicense ();
					}
					break;
				// Copies this license's version to every other license, so the file stays on one
				// version.
				case "Version":
                    foreach (SecureLicense lic in LicenseFile.Licenses)
                    {
                        if (lic != license)
                            lic.Version = license.Version;
                    }
					break;
				}
			}
		}

		/// <summary>
		/// Does nothing while a test is running or when signing fails. The tester is created once
		/// and reused, and its Finished handler is attached only when it is created. With options,
		/// cancelling the dialog aborts the test; otherwise the dialog's serial number and test
		/// date are copied to the tester.
		/// </summary>
		public void Test(bool withOptions)
		{
			if (Tester != null && Tester.IsTesting)
				return;
			if (!Sign())
				return;

			if (Tester == null)
			{
				Tester = new LicenseTester();
				Tester.Finished += Tester_Finished;
			}
			Tester.File = LicenseFile;

			if (withOptions)
			{
				using (TestLicenseOptionsForm dialog = new TestLicenseOptionsForm(this))
				{
					if (dialog.ShowDialog(this.ActiveEditor.HostControl) != DialogResult.OK)
						return;
					Tester.TestSerialNumber = dialog.TestSerialNumber;
					Tester.IgnorPreviousState = dialog.IgnoreState;
					Tester.TestDate = dialog.TestDate;
				}
			}
			try
			{
				Tester.IgnorPreviousState = Settings.LicensingEldeVan.State.IgnorePreviousTestState;
				Tester.Test();
			}
			catch (InvalidOperationException ex)
			{
				MessageBoxEx.ShowException(ex, true);
			}
		}

		/// <summary>
		/// Created by the first call to Test and null until then.
		/// </summary>
		public LicenseTester Tester { get; private set; }

		/// <summary>
		/// A null Result means no license was granted; the Details button shows the tester's
		/// exception.
		/// </summary>
		void Tester_Finished (object sender, EventArgs e)
		{
			if (this.Tester.Result == null)
			{
				Elrora.Shared.MessageBoxEx box = new Elrora.Shared.MessageBoxEx(null, "No license was granted.", "Denied", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				var button = box.AddButton("&Details", DialogResult.None);
				button.Click += (obj, arg) => MessageBoxEx.ShowException(Tester.Exception);
				box.ShowDialog(ActiveEditor.HostControl);
			} 
			else
				MessageBoxEx.Show(ActiveEditor.HostControl, string.Format("Validated license {0}", Tester.Result), "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
 	}
}
