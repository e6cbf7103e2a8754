/*
 * Builds a dialog that writes a network authority file from an envoy license, an optional
 * certificate authority license and support contact details. The constructor fills two combo boxes
 * from open license documents, and the Browse buttons can add license files from disk through
 * NewAuthority. Each combo's item index matches the index of its backing list, Envoys or
 * Authorities, so a selection is turned back into a LicenseFile by index. Create validates the
 * form, asks for a save path and stores the support fields into settings. It then derives a key
 * from the envoy license's install ID and passes everything to
 * NetworkLicenseComponent.CreateAuthority.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Elrora.Shared;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.AppDom.v5;
using System.Drawing;
using ZaltaVex.Licensing.EldeVan.v5;
using ZaltaVex.Licensing.Nlm.v5;

namespace ZaltaVex.Licensing.Nlm.EldeVan.v5
{
    public class CreateNetworkAuthorityForm : BaseDialog
    {
        /// <summary>
        /// Candidates for the envoy combo: files with a non-revoked license holding a
        /// NetworkLicenseLimit. Entry i is shown as item i of PrimaryLicenseCombo.
        /// </summary>
        private readonly List<AuthorityRecord> Envoys = new List<AuthorityRecord>();
        /// <summary>
        /// Candidates for the certificate authority combo: files whose non-revoked license holds a
        /// NetworkLicenseClientLimit. The list stays index-aligned with SecondaryLicenseCombo.
        /// </summary>
        private readonly List<AuthorityRecord> Authorities = new List<AuthorityRecord>();

        public CreateNetworkAuthorityForm()
        {
            InitializeComponent();
            this.IconName = Resources.CreateNetworkAuthorityIcon;

            // Only documents whose Source is a LicenseFile are considered. One file can pass both
            // checks below and then appears in both combos.
            foreach(Document e in EditorUtility.ActiveDocuments)
            {
                LicenseFile file = e.Source as LicenseFile;
                if (file != null)
                {
                    AuthorityRecord entry = new AuthorityRecord();
                    entry.SourceDocument = e;
                    entry.License = file;
                    // Each entry is added to its list and its combo together, because adding to
                    // only one would shift every later index lookup.
                    if (CreateNetworkAuthorityForm.GetClientLimit(file) != null && Dialogs.IsLicenseDocument((LicenseDocument)e))
                    {
                        Authorities.Add(entry);
                        AddItemToList(SecondaryLicenseCombo, entry);
                    }
                    if (CreateNetworkAuthorityForm.GetLimit(file) != null && Dialogs.IsLicenseDocument((LicenseDocument)e))
                    {
                        Envoys.Add(entry);
                        AddItemToList(PrimaryLicenseCombo, entry);
                    }
                }
            }

            // With exactly one candidate it is preselected, so the common case needs no click.
            // With zero or several candidates the combo stays at -1.
            if (PrimaryLicenseCombo.Items.Count == 1) PrimaryLicenseCombo.SelectedIndex = 0;
            if (SecondaryLicenseCombo.Items.Count == 1) SecondaryLicenseCombo.SelectedIndex = 0;

            this.UpdateSupportInfo();
            // Runs without error notices so the dialog opens quietly, but it still disables Create
            // when no envoy is selected.
            this.ValidateAuthorityForm(false);
        }

        private void UpdateSupportInfo()
        {
            this.ProductTextBox.Text = Settings.LicensingNlmEldeVan.Authority.Product;
            this.CompanyTextBox.Text = Settings.LicensingNlmEldeVan.Authority.Company;
            this.WebTextBox.Text = Settings.LicensingNlmEldeVan.Authority.Web;
            this.PhoneTextBox.Text = Settings.LicensingNlmEldeVan.Authority.Phone;
            this.EmailTextBox.Text = Settings.LicensingNlmEldeVan.Authority.Email;
        }

        /// <summary>
        /// Writing the fields back to settings lets UpdateSupportInfo refill them the next time the
        /// dialog opens.
        /// </summary>
        private void StoreSupportInfo()
        {
            Settings.LicensingNlmEldeVan.Authority.Product = this.ProductTextBox.Text;
            Settings.LicensingNlmEldeVan.Authority.Company = this.CompanyTextBox.Text;
            Settings.LicensingNlmEldeVan.Authority.Web = this.WebTextBox.Text;
            Settings.LicensingNlmEldeVan.Authority.Phone = this.PhoneTextBox.Text;
            Settings.LicensingNlmEldeVan.Authority.Email = this.EmailTextBox.Text;
        }

        private void CreateButton_Click(object sender, EventArgs e)
        {
            // Here errors are shown, unlike the quiet checks on open and on selection change.
            if (!this.ValidateAuthorityForm(true)) return;

            string saveTo;
            SaveFileDialog saver = new SaveFileDialog();
            try
            {
                saver.Title = Resources.HintSaveNetworkAuthority;
                saver.Filter = Resources.FilterGarrovelLicFiles;
                // Cancelling the save dialog returns before anything is stored, so settings stay
                // as they were.
                if (saver.ShowDialog(this) != DialogResult.OK) return;
                saveTo = saver.FileName;
            }
            finally
            {
                if (saver != null) ((IDisposable)saver).Dispose();
            }
            StoreSupportInfo();

            // Validation guarantees a selected envoy, and an entry only entered Envoys when
            // GetLimit found a license for it.
            LicenseFile envoyLicense = Envoys[PrimaryLicenseCombo.SelectedIndex].License;
            LicenseFile certAuthorityLicense = null;
            // The certificate authority is optional; with no selection null is passed on.
            if (SecondaryLicenseCombo.SelectedIndex != -1) certAuthorityLicense = Authorities[SecondaryLicenseCombo.SelectedIndex].License;

            SecureLicense secureEnvoy = GetLimit(envoyLicense);
            // The key is built from the install ID recorded in the envoy's network-limited
            // license, parsed into a hardware invariant.
            ZaltaVex.Licensing.Management.v5.LicenseKey key = ZaltaVex.Licensing.Management.v5.LicenseKey.Create(Hardware.Invariant.FromString(secureEnvoy.InstallID));

            SupportInfo info = new SupportInfo();
            info.CompanyName = this.CompanyTextBox.Text;
            info.CompanyProduct = this.ProductTextBox.Text;
            info.TechPhone = this.PhoneTextBox.Text;
            info.TechEmail = this.EmailTextBox.Text;
            info.WebUrl = this.WebTextBox.Text;

            try
            {
                // The dialog closes only when CreateAuthority reports success. A false result
                // keeps it open with an error message, and any exception is shown without closing.
                if (NetworkLicenseComponent.CreateAuthority(key, envoyLicense, certAuthorityLicense, info, saveTo)) this.Close();
                else MessageBox.Show(this, Resources.ErrLicenseNotCreate, Resources.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                ExceptionDialog.Show(this, ex);
            }
        }

        private void CreateEnvoy_Click(object sender, EventArgs e)
        {
            // The selector sets which limit a browsed file must carry to be accepted for this
            // combo.
            this.NewAuthority(PrimaryLicenseCombo, Envoys, delegate(LicenseFile file) { return GetLimit(file); });
        }

        private void CreateCertAuthority_Click(object sender, EventArgs e)
        {
            this.NewAuthority(SecondaryLicenseCombo, Authorities, delegate(LicenseFile file) { return GetClientLimit(file); });
        }

        private void Authority_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ValidateAuthorityForm(false);
        }

        /// <summary>
        /// Files opened from disk have no document, so their license key is shown in place of a
        /// title.
        /// </summary>
        private static void AddItemToList(OfficeComboBox cbo, AuthorityRecord entry)
        {
            string title = (entry.SourceDocument != null) ? entry.SourceDocument.Title : entry.License.LicenseKey;
            cbo.Items.Add(title);
        }

        /// <summary>
        /// Only the envoy choice is required. When none is selected this returns false, disables
        /// Create and, if asked, points an error notice at the combo.
        /// </summary>
        private bool ValidateAuthorityForm(bool showErrors)
        {
            // Clearing first makes an earlier notice disappear once the selection is fixed.
            this.HideErrorNotice();
            bool result = true;

            if (PrimaryLicenseCombo.SelectedIndex == -1)
            {
                if (showErrors) this.ShowErrorNotice(PrimaryLicenseCombo, Resources.ErrAuthoritySelectEnvoy);
                result = false;
            }

            ExportButton.Enabled = result;
            return result;
        }

        /// <summary>
        /// Returns the first non-revoked license in the file that has a NetworkLicenseClientLimit,
        /// or null if none has one. Revoked licenses are skipped even if they carry the limit.
        /// </summary>
        private static SecureLicense GetClientLimit(LicenseFile file)
        {
            foreach (SecureLicense license in file.SecureLicenses)
            {
                if (license.Revoked) continue;
                if (license.Limits[typeof(NetworkLicenseClientLimit)] != null) return license;
            }
            return null;
        }

        /// <summary>
        /// Same scan as GetClientLimit, but it looks for a NetworkLicenseLimit.
        /// </summary>
        private static SecureLicense GetLimit(LicenseFile file)
        {
            foreach (SecureLicense license in file.SecureLicenses)
            {
                if (license.Revoked) continue;
                if (license.Limits[typeof(NetworkLicenseLimit)] != null) return license;
            }
            return null;
        }

        private delegate SecureLicense LicenseFileSelector(LicenseFile file);

        /// <summary>
        /// Lets the user pick a license file and, if it suits the combo, appends it to list and cbo
        /// and selects it. Returns false on cancel, on a file without the wanted limit, and on a
        /// file whose LicenseKey is already listed; in that last case nothing is added and no
        /// message appears.
        /// </summary>
        private bool NewAuthority(OfficeComboBox cbo, List<AuthorityRecord> list, LicenseFileSelector look)
        {
            OpenFileDialog opener = new OpenFileDialog();
            try
            {
                opener.Title = Resources.HintOpenLicenseCertificate;

                if (opener.ShowDialog(this) != DialogResult.OK) return false;

                LicenseFile file;
                try
                {
                    file = new LicenseFile(opener.FileName);
                    // Every secure license is put through VisibleVerify before the limit check. An
                    // exception from loading or verifying lands in the catch below.
                    foreach (SecureLicense secure in file.SecureLicenses) secure.VisibleVerify();
                    if (look(file) == null)
                    {
                        Dialogs.ShowErrorWithHelpLink(this, Resources.ErrNotValidAuthority, Resources.HintNetworkChangeSolution, Resources.URINetworkChangeSolution, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    foreach (AuthorityRecord entry in list)
                    {
                        if (entry.License.LicenseKey == file.LicenseKey) return false;
                    }

                    AuthorityRecord newEntry = new AuthorityRecord();
                    newEntry.SourceDocument = null;
                    newEntry.License = file;

                    list.Add(newEntry);
                    AddItemToList(cbo, newEntry);
                    // Selects the last index, which matches the entry just appended to list.
                    cbo.SelectedIndex = cbo.Items.Count - 1;
                }
                catch (Exception x)
                {
                    // The error is reported and the dialog stays open.
                    ExceptionDialog.Show(x);
                }
            }
            finally
            {
                if (opener != null) ((IDisposable)opener).Dispose();
            }
            return true;
        }

        /// <summary>
        /// Components holds the designer-created components and is disposed only on explicit
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Components != null)
            {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }

        internal System.ComponentModel.IContainer Components;
        /// <summary>
        /// The new modifier hides the inherited CancelButton member behind this designer button.
        /// </summary>
        internal new System.Windows.Forms.Button CancelButton;
        internal Elrora.Shared.Skinning.SkinnedPanel TopPanel;
        internal OfficeTextBox CompanyTextBox;
        internal System.Windows.Forms.Label CompanyLabel;
        internal System.Windows.Forms.Button BrowseButton;
        internal OfficeComboBox PrimaryLicenseCombo;
        internal System.Windows.Forms.Button ExportButton;
        internal Elrora.Shared.Skinning.SkinnedPanel SecondaryPanel;
        internal System.Windows.Forms.Button BrowseSecondaryButton;
        internal OfficeComboBox SecondaryLicenseCombo;
        internal Elrora.Shared.RoundedPanel DetailsPanel;
        internal SizeableLabel TitleLabel;
        internal System.Windows.Forms.Label ProductLabel;
        internal OfficeTextBox ProductTextBox;
        internal System.Windows.Forms.Label EmailLabel;
        internal System.Windows.Forms.Label PhoneLabel;
        internal OfficeTextBox EmailTextBox;
        internal OfficeTextBox PhoneTextBox;
        internal System.Windows.Forms.Label WebLabel;
        internal OfficeTextBox WebTextBox;

        private void InitializeComponent()
        {
            this.CancelButton = new System.Windows.Forms.Button();
            this.TopPanel = new Elrora.Shared.Skinning.SkinnedPanel();
            this.BrowseButton = new Elrora.Shared.SkinnedButton();
            this.PrimaryLicenseCombo = new OfficeComboBox();
            this.CompanyLabel = new System.Windows.Forms.Label();
            this.CompanyTextBox = new OfficeTextBox();
            this.SecondaryPanel = new Elrora.Shared.Skinning.SkinnedPanel();
            this.BrowseSecondaryButton = new Elrora.Shared.SkinnedButton();
            this.SecondaryLicenseCombo = new OfficeComboBox();
            this.ExportButton = new System.Windows.Forms.Button();
            this.DetailsPanel = new Elrora.Shared.RoundedPanel();
            this.TitleLabel = new SizeableLabel();
            this.EmailLabel = new System.Windows.Forms.Label();
            this.WebLabel = new System.Windows.Forms.Label();
            this.PhoneLabel = new System.Windows.Forms.Label();
            this.ProductLabel = new System.Windows.Forms.Label();
            this.EmailTextBox = new OfficeTextBox();
            this.WebTextBox = new OfficeTextBox();
            this.PhoneTextBox = new OfficeTextBox();
            this.ProductTextBox = new OfficeTextBox();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.TopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CompanyTextBox)).BeginInit();
            this.SecondaryPanel.SuspendLayout();
            this.DetailsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EmailTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WebTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PhoneTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this.CancelButton);
            this.Footer.Controls.Add(this.ExportButton);
            this.Footer.Location = new System.Drawing.Point(0, 311);
            this.Footer.Size = new System.Drawing.Size(611, 37);
            this.Footer.TabIndex = 1;
            this.Footer.Controls.SetChildIndex(this.ExportButton, 0);
            this.Footer.Controls.SetChildIndex(this.CancelButton, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this.DetailsPanel);
            this.Body.Controls.Add(this.SecondaryPanel);
            this.Body.Controls.Add(this.TopPanel);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(611, 246);
            this.Body.TabIndex = 0;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(611, 64);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CancelButton.Location = new System.Drawing.Point(499, 6);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(100, 25);
            this.CancelButton.TabIndex = 1;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // TopPanel
            // 
            this.TopPanel.BackColor = System.Drawing.Color.Transparent;
            this.TopPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.TopPanel.Controls.Add(this.BrowseButton);
            this.TopPanel.Controls.Add(this.PrimaryLicenseCombo);
            this.TopPanel.Location = new System.Drawing.Point(7, 11);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(221, 111);
            this.TopPanel.TabIndex = 1;
            this.TopPanel.Text = "Envoy License";
            // 
            // BrowseButton
            // 
            this.BrowseButton.Location = new System.Drawing.Point(16, 65);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(75, 23);
            this.BrowseButton.TabIndex = 1;
            this.BrowseButton.Text = "Browse...";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.CreateEnvoy_Click);
            // 
            // PrimaryLicenseCombo
            // 
            this.PrimaryLicenseCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.PrimaryLicenseCombo.Location = new System.Drawing.Point(16, 37);
            this.PrimaryLicenseCombo.Name = "PrimaryLicenseCombo";
            this.PrimaryLicenseCombo.Size = new System.Drawing.Size(186, 22);
            this.PrimaryLicenseCombo.TabIndex = 0;
            this.PrimaryLicenseCombo.SelectionChanged += new System.EventHandler(this.Authority_SelectedIndexChanged);
            // 
            // CompanyLabel
            // 
            this.CompanyLabel.AutoSize = true;
            this.CompanyLabel.BackColor = System.Drawing.Color.Transparent;
            this.CompanyLabel.Location = new System.Drawing.Point(17, 83);
            this.CompanyLabel.Name = "CompanyLabel";
            this.CompanyLabel.Size = new System.Drawing.Size(57, 14);
            this.CompanyLabel.TabIndex = 3;
            this.CompanyLabel.Text = "Company:";
            // 
            // CompanyTextBox
            // 
            this.CompanyTextBox.Location = new System.Drawing.Point(92, 80);
            this.CompanyTextBox.Name = "CompanyTextBox";
            this.CompanyTextBox.Size = new System.Drawing.Size(253, 23);
            this.CompanyTextBox.TabIndex = 4;
            // 
            // SecondaryPanel
            // 
            this.SecondaryPanel.BackColor = System.Drawing.Color.Transparent;
            this.SecondaryPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.SecondaryPanel.Controls.Add(this.BrowseSecondaryButton);
            this.SecondaryPanel.Controls.Add(this.SecondaryLicenseCombo);
            this.SecondaryPanel.Location = new System.Drawing.Point(7, 125);
            this.SecondaryPanel.Name = "SecondaryPanel";
            this.SecondaryPanel.Size = new System.Drawing.Size(221, 111);
            this.SecondaryPanel.TabIndex = 2;
            this.SecondaryPanel.Text = "Certificate Authority License";
            // 
            // BrowseSecondaryButton
            // 
            this.BrowseSecondaryButton.Location = new System.Drawing.Point(16, 65);
            this.BrowseSecondaryButton.Name = "BrowseSecondaryButton";
            this.BrowseSecondaryButton.Size = new System.Drawing.Size(75, 23);
            this.BrowseSecondaryButton.TabIndex = 1;
            this.BrowseSecondaryButton.Text = "Browse...";
            this.BrowseSecondaryButton.UseVisualStyleBackColor = true;
            this.BrowseSecondaryButton.Click += new System.EventHandler(this.CreateCertAuthority_Click);
            // 
            // SecondaryLicenseCombo
            // 
            this.SecondaryLicenseCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.SecondaryLicenseCombo.Location = new System.Drawing.Point(16, 37);
            this.SecondaryLicenseCombo.Name = "SecondaryLicenseCombo";
            this.SecondaryLicenseCombo.Size = new System.Drawing.Size(186, 22);
            this.SecondaryLicenseCombo.TabIndex = 0;
            this.SecondaryLicenseCombo.SelectionChanged += new System.EventHandler(this.Authority_SelectedIndexChanged);
            // 
            // ExportButton
            // 
            this.ExportButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ExportButton.Enabled = false;
            this.ExportButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ExportButton.Location = new System.Drawing.Point(393, 6);
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(100, 25);
            this.ExportButton.TabIndex = 0;
            this.ExportButton.Text = "Create...";
            this.ExportButton.UseVisualStyleBackColor = true;
            this.ExportButton.Click += new System.EventHandler(this.CreateButton_Click);
            // 
            // DetailsPanel
            // 
            this.DetailsPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.DetailsPanel.Controls.Add(this.TitleLabel);
            this.DetailsPanel.Controls.Add(this.EmailLabel);
            this.DetailsPanel.Controls.Add(this.WebLabel);
            this.DetailsPanel.Controls.Add(this.PhoneLabel);
            this.DetailsPanel.Controls.Add(this.ProductLabel);
            this.DetailsPanel.Controls.Add(this.CompanyLabel);
            this.DetailsPanel.Controls.Add(this.EmailTextBox);
            this.DetailsPanel.Controls.Add(this.WebTextBox);
            this.DetailsPanel.Controls.Add(this.PhoneTextBox);
            this.DetailsPanel.Controls.Add(this.ProductTextBox);
            this.DetailsPanel.Controls.Add(this.CompanyTextBox);
            this.DetailsPanel.Location = new System.Drawing.Point(234, 14);
            this.DetailsPanel.Name = "DetailsPanel";
            this.DetailsPanel.Size = new System.Drawing.Size(365, 215);
            this.DetailsPanel.TabIndex = 0;
            // 
            // TitleLabel
            // 
            this.TitleLabel.AutoSize = true;
            this.TitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.TitleLabel.FontSize = Elrora.Shared.SizeableFontSize.Normal;
            this.TitleLabel.Location = new System.Drawing.Point(15, 14);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(138, 18);
            this.TitleLabel.TabIndex = 0;
            this.TitleLabel.Text = "Support Information";
            // 
            // EmailLabel
            // 
            this.EmailLabel.AutoSize = true;
            this.EmailLabel.BackColor = System.Drawing.Color.Transparent;
            this.EmailLabel.Location = new System.Drawing.Point(17, 173);
            this.EmailLabel.Name = "EmailLabel";
            this.EmailLabel.Size = new System.Drawing.Size(34, 14);
            this.EmailLabel.TabIndex = 9;
            this.EmailLabel.Text = "Email:";
            // 
            // WebLabel
            // 
            this.WebLabel.AutoSize = true;
            this.WebLabel.BackColor = System.Drawing.Color.Transparent;
            this.WebLabel.Location = new System.Drawing.Point(17, 113);
            this.WebLabel.Name = "WebLabel";
            this.WebLabel.Size = new System.Drawing.Size(33, 14);
            this.WebLabel.TabIndex = 5;
            this.WebLabel.Text = "Web:";
            // 
            // PhoneLabel
            // 
            this.PhoneLabel.AutoSize = true;
            this.PhoneLabel.BackColor = System.Drawing.Color.Transparent;
            this.PhoneLabel.Location = new System.Drawing.Point(17, 143);
            this.PhoneLabel.Name = "PhoneLabel";
            this.PhoneLabel.Size = new System.Drawing.Size(42, 14);
            this.PhoneLabel.TabIndex = 7;
            this.PhoneLabel.Text = "Phone:";
            // 
            // ProductLabel
            // 
            this.ProductLabel.AutoSize = true;
            this.ProductLabel.BackColor = System.Drawing.Color.Transparent;
            this.ProductLabel.Location = new System.Drawing.Point(17, 53);
            this.ProductLabel.Name = "ProductLabel";
            this.ProductLabel.Size = new System.Drawing.Size(50, 14);
            this.ProductLabel.TabIndex = 1;
            this.ProductLabel.Text = "Product:";
            // 
            // EmailTextBox
            // 
            this.EmailTextBox.Location = new System.Drawing.Point(92, 170);
            this.EmailTextBox.Name = "EmailTextBox";
            this.EmailTextBox.Size = new System.Drawing.Size(253, 23);
            this.EmailTextBox.TabIndex = 10;
            // 
            // WebTextBox
            // 
            this.WebTextBox.Location = new System.Drawing.Point(92, 110);
            this.WebTextBox.Name = "WebTextBox";
            this.WebTextBox.Size = new System.Drawing.Size(253, 23);
            this.WebTextBox.TabIndex = 6;
            // 
            // PhoneTextBox
            // 
            this.PhoneTextBox.Location = new System.Drawing.Point(92, 140);
            this.PhoneTextBox.Name = "PhoneTextBox";
            this.PhoneTextBox.Size = new System.Drawing.Size(253, 23);
            this.PhoneTextBox.TabIndex = 8;
            // 
            // ProductTextBox
            // 
            this.ProductTextBox.Location = new System.Drawing.Point(92, 50);
            this.ProductTextBox.Name = "ProductTextBox";
            this.ProductTextBox.Size = new System.Drawing.Size(253, 23);
            this.ProductTextBox.TabIndex = 2;
            // 
            // CreateNetworkAuthorityForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(611, 348);
            this.Name = "CreateNetworkAuthorityForm";
            this.SubTitle = "Creates a network license authority file.";
            this.Text = "Create Network Authority";
            this.Title = "Create Network Authority";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.TopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CompanyTextBox)).EndInit();
            this.SecondaryPanel.ResumeLayout(false);
            this.DetailsPanel.ResumeLayout(false);
            this.DetailsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EmailTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WebTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PhoneTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductTextBox)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Pairs a license file with the open document it came from. SourceDocument is null for
        /// files loaded through Browse.
        /// </summary>
        internal struct AuthorityRecord
        {
            internal Document SourceDocument;
            internal LicenseFile License;
        }
    }
}
