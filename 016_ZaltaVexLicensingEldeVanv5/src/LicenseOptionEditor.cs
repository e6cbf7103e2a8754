/*
 * Options page that shows licensing editor settings and the license key folder and writes them
 * back to the shared settings. LoadOptions fills the controls. ValidateOptions checks that the
 * chosen folder can hold files by creating it if needed and writing a probe file, and reports any
 * failure. SaveOptions stores the values and offers to copy existing .lsk key files when the
 * folder changes.
 */
using System;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using System.IO;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class LicenseOptionEditor : OptionEditor
	{
		public LicenseOptionEditor()
		{
			InitializeComponent();
			this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Options%20Form.html";
			_keyFolderText.ButtonsLeft[0].Appearance.Image = Icons.GetIconAt(CommonIconIndex.OpenFolder);
		}

		public override void LoadOptions()
		{
			_pickEditorOption.Checked = Settings.LicensingEldeVan.PickEditorType;
			// Index 1 is the "Advanced" item and index 0 is "Easy", matching the item order set in
			// the designer.
			_defaultEditorSelect.SelectedIndex = (Settings.LicensingEldeVan.AdvancedEditorIsDefault) ? 1 : 0;
			_keyFolderText.Text = Settings.LicensingEldeVan.KeyFolder;
		}

		public override void SaveOptions()
		{
			Settings.LicensingEldeVan.PickEditorType = _pickEditorOption.Checked;
			Settings.LicensingEldeVan.AdvancedEditorIsDefault = (_defaultEditorSelect.SelectedIndex == 1);
			string folder = _keyFolderText.Text;
			// A blank or whitespace entry falls back to the Configuration key folder and is
			// written back into the text box, so the text box value stored at the end is that
			// folder rather than the blank.
			if (folder == null || folder.Trim().Length == 0)
			{
				folder = ZaltaVex.Licensing.Management.v5.Configuration.KeyFolder;
				_keyFolderText.Text = folder;
			}
			else
				folder = Path.GetFullPath(folder);
			string current = Path.GetFullPath(Settings.LicensingEldeVan.KeyFolder);
			// Paths are compared case-insensitively, so "C:\Keys" and "c:\keys" count as the same
			// folder and give no prompt.
			if (string.Compare(folder, current, true) != 0 && Directory.Exists(current))
			{
				if (MessageBoxEx.Show(this, "Would you like to copy the existing keys to the new location?", "Copy Existing?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// File.Copy does not overwrite, so a key that already exists in the target
					// raises an exception. Each failure is shown and the loop goes on to the next
					// file.
					foreach (string file in Directory.GetFiles(Settings.LicensingEldeVan.KeyFolder, "*.lsk"))
					{
						try
						{
							File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
						}
						catch (Exception ex)
						{
							MessageBoxEx.ShowException(ex);
						}
					}
				}
			}
			// The text box text is stored as typed, not the full path worked out above.
			Settings.LicensingEldeVan.KeyFolder = _keyFolderText.Text;
			ZaltaVex.Licensing.Management.v5.Configuration.KeyFolder = Settings.LicensingEldeVan.KeyFolder;
		}

		public override void ValidateOptions(ErrorReporter reporter)
		{
			try
			{
				string folder = _keyFolderText.Text;
				if (folder == null || folder.Trim().Length == 0)
				{
					folder = ZaltaVex.Licensing.Management.v5.Configuration.KeyFolder;
				}
				// Uses the same blank fallback as SaveOptions but leaves the text box unchanged.
				folder = Path.GetFullPath(folder);
				if (!Directory.Exists(folder))
					Directory.CreateDirectory(folder);
				// Any exception from resolving the path, creating the folder, or writing or
				// deleting the probe file lands in the catch and is reported.
				string file = Path.Combine(folder, "folderck.tmp");
				using (Stream s = File.Create(file)) { s.Close(); }
				File.Delete(file);
			}
			catch
			{
				reporter(_keyFolderText, _keyFolderLabel, "The name folder could not be created or keys could not be created in the exiting folder.");
			}
		}

		private void _keyFolderText_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.RootFolder = Environment.SpecialFolder.Desktop;
				dialog.Description = "Select the folder where ZaltaVex should look for license signing keys.";
				// Cancelling the dialog leaves the current text as it was.
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				_keyFolderText.Text = dialog.SelectedPath;
			}
		}
	}
}
