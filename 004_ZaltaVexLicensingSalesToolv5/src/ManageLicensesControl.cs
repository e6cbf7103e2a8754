/*
 * Shows the licenses held in a license repository in a grid and lets the user add, rename and
 * delete them. Each time the control becomes visible, the grid's collection mapper is reloaded
 * from the repository. The mapper's GetValue handler fills the three columns, SetValue passes name
 * edits to the repository, and AfterRemove removes the deleted license from it. Adding opens a
 * file dialog; each chosen file is imported either as a password-protected package (.lsp) or as a
 * plain license file, with errors reported per file, and the list is reloaded afterwards.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.EldeVan.v5;

namespace ZaltaVex.Licensing.SalesTool.v5
{
	public partial class ManageLicensesControl : ApplicationMenuControl
	{
		/// <summary>
		/// Null when the parameterless constructor is used, yet the list, import and edit handlers
		/// all dereference it.
		/// </summary>
		private readonly LicenseRepository _licenseRepository;

		public ManageLicensesControl()
		{
			InitializeComponent();
		}

		public ManageLicensesControl(LicenseRepository licenseRepository) : this()
		{
			this._licenseRepository = licenseRepository;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Reloading on each show makes the grid reflect the repository's current contents;
			// hiding does nothing.
			if (this.Visible)
				this.RefreshLicenseList();
		}

		private void RefreshLicenseList()
		{
			// ToList hands the mapper a materialized list rather than a deferred query.
			this._licenseMapper.MapCollection(_licenseRepository.GetLicenses().ToList());
		}

		private void _licenseMapper_AfterRemove(object sender, Elrora.Shared.CollectionMapperEventArgs e)
		{
			// Keeps the repository in step once the mapper has dropped the license from the grid.
			this._licenseRepository.RemoveLicense(e.Instance as LicenseFile);
		}

		private void _addLicense_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = "Add License";
				dialog.Filter = "All License Files (*.lic;*.lsp)|*.lic;*.lsp|License Packages (*.lsp)|*.lsp|License Files (*.lic)|*.lic";
				dialog.Multiselect = true;

				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;

				// Each file is imported on its own and ImportLicenseFile reports its own errors,
				// so one bad file does not stop the rest.
				foreach (string fileName in dialog.FileNames)
				{
					ImportLicenseFile(fileName);
				}
			}

			// Reached only when the dialog was confirmed; one reload shows all newly added
			// licenses.
			RefreshLicenseList();
		}

		private void ImportLicenseFile(string fileName)
		{
			try
			{
				// The comparison ignores case, so .LSP counts as a package; every other extension,
				// .lic included, is read as a standalone license file.
				if (string.Compare(Path.GetExtension(fileName), ".lsp", StringComparison.OrdinalIgnoreCase) == 0)
					ImportLicensePackageFile(fileName);
				else
					ImportSantadloneLicenseFile(fileName);
			}
			catch (Exception e)
			{
				Elrora.Shared.MessageBoxEx.ShowException(e);
			}
		}

		/// <summary>
		/// Asks for the password until the package decrypts: each CryptographicException counts as
		/// a failed attempt, and the third failure shows a message and abandons the import.
		/// Cancelling the prompt also leaves without importing. On success, the key is added before
		/// the license that names it through KeyName, and the license is stored under the file's
		/// name without extension.
		/// </summary>
		private void ImportLicensePackageFile(string fileName)
		{
			var package = new Licensing.Management.v5.SalesLicensePackage();
			int attempts = 0;
			while (true)
			{
				try
				{
					string password;
					if (!GetRequiredPackagePassword(out password))
						return;

					package.Load(fileName, password);
					break;
				}
				catch (CryptographicException)
				{
					attempts++;
					if (attempts < 3)
						continue;
					else
					{
						Elrora.Shared.MessageBoxEx.Show(this, "Invalid password, could not import the package.", "Invalid Password", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
			}

			this._licenseRepository.AddKey(package.LicenseKey, package.LicenseFile.KeyName);
			this._licenseRepository.AddLicense(package.LicenseFile, Path.GetFileNameWithoutExtension(fileName));
		}

		/// <summary>
		/// Repeats the prompt while the user presses OK with an empty box; returns false only when
		/// the prompt is cancelled, since password is then null.
		/// </summary>
		private bool GetRequiredPackagePassword(out string password)
		{
			while (GetPackagePassword(out password))
			{
				if (password != null)
					break;

				Elrora.Shared.MessageBoxEx.Show(this, "A password is required.", "Password", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return password != null;
		}

		private bool GetPackagePassword(out string password)
		{
			password = null;
			var msgbox = new Elrora.Shared.MessageBoxEx(null, "Please enter the password for the package.", "Password", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			Label label = new Label() {
				TextAlign = System.Drawing.ContentAlignment.BottomLeft,
				Text = "Password:"
			};

			msgbox.AddCustomControl(label);
			var passwordText = new TextBox() {
				UseSystemPasswordChar = true,
				Width = 200
			};

			msgbox.AddCustomControl(passwordText);
			if (msgbox.ShowDialog(this) != DialogResult.OK)
				return false;

			// An empty entry becomes null, which the caller treats as missing rather than as a
			// zero-length password.
			password = passwordText.Text.Length > 0 ? passwordText.Text : null;
			return true;
		}

		private void ImportSantadloneLicenseFile(string fileName)
		{
			var license = new LicenseFile(fileName);
			this._licenseRepository.AddLicense(license, Path.GetFileNameWithoutExtension(fileName));
		}

		/// <summary>
		/// Keys shows only the key file's base name, e.g. a KeyName of keys\app.key displays as
		/// app.
		/// </summary>
		private void _licenseMapper_GetValue(object sender, Elrora.Shared.CollectionMapperEventArgs e)
		{
			switch (e.Property)
			{
				case "Name":
					e.Value = (e.Instance as LicenseFile).Name();
					e.Handled = true;
					break;
				case "Keys":
					e.Value = Path.GetFileNameWithoutExtension((e.Instance as LicenseFile).KeyName);
					e.Handled = true;
					break;
				case "Licensing Runtime":
					e.Value = (e.Instance as LicenseFile).LicenseRuntime();
					e.Handled = true;
					break;
			}
		}

		private void _licenseMapper_SetValue(object sender, Elrora.Shared.CollectionMapperEventArgs e)
		{
			switch (e.Property)
			{
				case "Name":
					// Only Name is editable, because the other two mapped columns are read-only.
					// GetRealObject unwraps the mapper's wrapper to reach the repository's
					// LicenseFile.
					this._licenseRepository.Rename(this._licenseMapper.GetRealObject(e.Instance) as LicenseFile, e.Value as string);
					e.Handled = true;
					break;
			}
		}

		private void ManageLicensesControl_Load(object sender, EventArgs e)
		{

		}
	}
}
