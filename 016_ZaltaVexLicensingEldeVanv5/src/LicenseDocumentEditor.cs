/*
 * Editors for a license document: they put an editor control in the host, keep command enablement
 * in step with the selected license, and move data between the document's raw bytes and its live
 * license file. Saving signs the document, writes the license file into a byte array and sets a
 * flag that makes LoadFromDocument skip reloading. When the host form is activated, a resolve
 * context built from the template or first license is installed. The advanced subclass hosts a
 * different control and also gets the limit move and remove commands toggled.
 */
using System;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using System.ComponentModel;
using System.IO;
using Infragistics.Win.UltraWinTree;
using ZaltaVex.Licensing.Management.v5;
using Elrora.Shared;
using ZaltaVex.AppDom.Wizards.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class LicenseDocumentEditor : DocumentEditor
    {
        public LicenseDocumentEditor() { }

        public override string Name { get { return "License Editor"; } }
        private SecureLicense _selectedLicense;

        /// <summary>
        /// Assigning a different license raises the change notification and then refreshes command
        /// states; assigning the same reference does nothing.
        /// </summary>
        public SecureLicense SelectedLicense
        {
            get { return _selectedLicense; }
            set
            {
                if (_selectedLicense != value)
                {
                    _selectedLicense = value;
                    OnChanged("SelectedLicense");
                    UpdateStateFromLicense();
                }
            }
        }

        /// <summary>
        /// Set by SaveToDocument just before Data is assigned; while it is true, LoadFromDocument
        /// returns true without touching the document or the control.
        /// </summary>
        bool _skipNextLoad;
        /// <summary>
        /// Example: a decrypted license holding an ActivationLimit enables the three activation
        /// commands, while one with no extendable limit that both CanExtend and CanExtendByCode
        /// leaves the extension command disabled.
        /// </summary>
        public void UpdateStateFromLicense()
        {
            SecureLicense lic = _selectedLicense;

            // For a license that is still encrypted the method returns before any command is
            // touched, so every command keeps its previous state.
            if (lic != null && lic.IsStillEncrypted)
                return;

            bool lysAvailable = lic != null;
            // Unactivated here means the license contains an ActivationLimit.
            bool unactivated = lic != null && !lic.IsStillEncrypted && lic.Limits[typeof(ActivationLimit)] != null;

            bool canUnlockExtendable = false;
            if (lic != null)
            {
                Limit[] extendable = lic.Limits.FindExtendableLimits();
                if (extendable != null)
                    foreach (IExtendableLimit ext in extendable)
                        if (ext.CanExtend && ext.CanExtendByCode)
                        {
                            canUnlockExtendable = true;
                            break;
                        }
            }

            // Only the advanced editor toggles the limit editing commands; with the simple editor
            // they keep whatever state they had.
            if (this is AdvancedLicenseDocumentEditor)
            {
                DomApplication.Commands["LicenseRemoveLimit"].IsEnabled = lysAvailable;
                DomApplication.Commands["LicenseLimitMoveLeft"].IsEnabled = lysAvailable;
                DomApplication.Commands["LicenseLimitMoveRight"].IsEnabled = lysAvailable;
            }

            DomApplication.Commands["LicenseResources"].IsEnabled = lysAvailable;
            DomApplication.Commands["LicenseGenerateSerials"].IsEnabled = lic != null && !lic.IsStillEncrypted && lic.CanUnlockBySerial;
            DomApplication.Commands["LicenseGenerateActivation"].IsEnabled = unactivated;
            DomApplication.Commands["LicenseCheckDeactivationConfirmation"].IsEnabled = unactivated;
            DomApplication.Commands["LicenseCompareMachineHashes"].IsEnabled = unactivated;
            DomApplication.Commands["LicenseGenerateExtension"].IsEnabled = canUnlockExtendable;
        }

        public override void AddToHost()
        {
            // EditorControl must be set before AttachDocument, which calls
            // EditorControl.AttachChangeHandlers.
            BaseEditorControl ctrl = new SimpleLicenseEditorControl(this);
            ctrl.Dock = DockStyle.Fill;
            ctrl.Document = Document as LicenseDocument;
            EditorControl = ctrl;
            AttachDocument();
            HostControl.Controls.Add(ctrl);
            AttachFormEvents();
        }

        /// <summary>
        /// Falls back from the template license to the first license in the file; with neither,
        /// nothing is changed.
        /// </summary>
        void frm_Activated(object sender, EventArgs e)
        {
            LicenseFile lf = Document.LiveData as LicenseFile;

            if (lf != null)
            {
                SecureLicense lic = lf.TemplateLicense;

                if (lic == null && lf.Licenses.Count > 0)
                {
                    lic = lf.Licenses[0];
                }
                if (lic == null)
                    return;

                // Builds a resolve context for that license, fills its support info with fixed
                // values and installs it as the static SecureLicenseContext.ResolveContext.
                SecureLicenseContext context = SecureLicenseContext.CreateResolveContext(lic);
                SupportInfo info = context.SupportInfo;
                info.Company = "Company Name";
                info.Email = "support@company.com";
                info.Website = "www.company.com";
                info.Phone = "(999) 555-1234";

                SecureLicenseContext.ResolveContext = context;
            }
        }

        /// <summary>
        /// If the host is not on a form yet, the editor waits for a parent change and subscribes to
        /// Activated at that point.
        /// </summary>
        protected void AttachFormEvents()
        {
            Form frm = HostControl.FindForm();
            if (frm == null)
                HostControl.ParentChanged += new EventHandler(HostControl_ParentChanged);
            else
                frm.Activated += new EventHandler(frm_Activated);
        }

        void HostControl_ParentChanged(object sender, EventArgs e)
        {
            Form frm = HostControl.FindForm();
            if (frm != null)
            {
                frm.Activated += new EventHandler(frm_Activated);
                // Unsubscribes once a form is found, so this path hooks Activated a single time.
                HostControl.ParentChanged -= new EventHandler(HostControl_ParentChanged);
            }
        }

        /// <summary>
        /// Guards against attaching change handlers twice for the same live data; OnChanged clears
        /// it when LiveData is replaced.
        /// </summary>
        bool _attached;
        protected void AttachDocument()
        {
            if (Document.LiveData != null && !_attached)
            {
                _attached = true;
                EditorControl.AttachChangeHandlers();
            }
        }

        /// <summary>
        /// With liveOk false, the live data is rebuilt from the raw Data inside a Begin/EndUpdate
        /// pair before the control reloads; with no control yet, it reports success.
        /// </summary>
        public override bool LoadFromDocument(bool liveOk)
        {
            if (_skipNextLoad)
            {
                return true;
            }

            if (!liveOk)
            {
                Document.BeginUpdate();
                Document.UpdateLiveFromData();
                Document.EndUpdate();
            }

            if (EditorControl == null) return true;
            return EditorControl.LoadFromDocument();
        }

        /// <summary>
        /// With liveOk true nothing is written. A failed value check or signature returns false
        /// before Data is changed, and IsSaving is reset in finally even when an exception is
        /// thrown.
        /// </summary>
        public override bool SaveToDocument(bool liveOk, string targetPath)
        {
            IsSaving = true;
            try
            {
                if (liveOk)
                    return true;

                if (!EditorControl.CheckValues()) return false;
                using (MemoryStream ms = new MemoryStream())
                {
                    LicenseDocument doc = Document as LicenseDocument;
                    if (!doc.Sign()) return false;
                    doc.LicenseFile.Save(ms, false);
                    // The flag is set before Data is assigned, so any LoadFromDocument reached
                    // through that assignment skips reloading.
                    _skipNextLoad = true;
                    doc.Data = ms.ToArray();
                }

                return true;
            }
            finally
            {
                IsSaving = false;
            }
        }

        /// <summary>
        /// A new LiveData object clears _attached so that handlers are attached to it, and
        /// attachment is retried whenever a control and live data both exist.
        /// </summary>
        protected override void OnChanged(PropertyChangeEventArgs e)
        {
            base.OnChanged(e);
            if (e.Property == "LiveData")
                _attached = false;

            if (EditorControl != null && !_attached && Document != null && Document.LiveData != null)
                AttachDocument();
        }
    }

    /// <summary>
    /// Differs only in its name and in hosting an AdvancedLicenseEditorControl;
    /// UpdateStateFromLicense checks for this type to enable its extra commands.
    /// </summary>
    public class AdvancedLicenseDocumentEditor : LicenseDocumentEditor
    {
        public AdvancedLicenseDocumentEditor() { }

        public override string Name { get { return "Advanced License Editor"; } }

        public override void AddToHost()
        {
            BaseEditorControl ctrl = new AdvancedLicenseEditorControl(this);
            ctrl.Dock = DockStyle.Fill;
            ctrl.Document = Document as LicenseDocument;
            EditorControl = ctrl;
            AttachDocument();
            HostControl.Controls.Add(ctrl);
            AttachFormEvents();
        }
    }
}
