/*
 * Runs a four-step wizard that takes an app ID, a RESX file and two languages, translates the file
 * with a ResxTranslator and saves the resulting XML document. A caller can prefill the public
 * properties, set Automatic and call MoveToFirstStepNeedingInput, which opens the first step that
 * lacks input or starts translating at once. Translate subscribes to the translator's events and
 * starts TranslateAsync. The handlers move back to the UI thread, update the progress step, and on
 * completion either show the save step or, in automatic mode, save, set Success and close the
 * form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Elrora.Shared;

namespace RESX_Translator
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Replaced on each Translate call; Stop and Stopped on it tie the stop button to the
		/// completion handler.
		/// </summary>
		ResxTranslator _translator;
		/// <summary>
		/// Set only by a run that completes without being stopped; SaveTranslation writes this
		/// document.
		/// </summary>
		XDocument _translated;

		public MainForm()
		{
			InitializeComponent();
			// The embedded list is split only on CRLF with empty lines dropped, and both combos
			// get the same entries.
			string[] languages = ResourceUtility.GetEmbeddedText("Languages.txt", typeof(MainForm)).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			_fromCombo.Items.Clear();
			_fromCombo.Items.AddRange(languages);
			_toCombo.Items.Clear();
			_toCombo.Items.AddRange(languages);
		}

		public string AppId
		{
			get
			{
				return _appIdText.Text;
			}
			set
			{
				_appIdText.Text = value;
			}
		}

		public string ResxFilePath
		{
			get
			{
				return _resxFileText.Text;
			}
			set
			{
				_resxFileText.Text = value;
				// Clearing the output path lets the completion handler derive a fresh default name
				// from the new input file.
				_saveResxText.Text = null;
			}
		}

		public string SourceLanguage
		{
			get
			{
				return _fromCombo.Text;
			}
			set
			{
				// Matches by language code inside the item text rather than by the whole displayed
				// text.
				SetLanguage(_fromCombo, value);
			}
		}

		public string TargetLanguage
		{
			get
			{
				return _toCombo.Text;
			}
			set
			{
				SetLanguage(_toCombo, value);
			}
		}

		public string OutputFilePath
		{
			get
			{
				return _saveResxText.Text;
			}
			set
			{
				_saveResxText.Text = value;
			}
		}

		public bool Automatic { get; set; }
		public bool Success { get; set; }

		/// <summary>
		/// The file and language checks apply only outside automatic mode, so automatic runs go
		/// straight from a filled app ID to translating.
		/// </summary>
		public void MoveToFirstStepNeedingInput()
		{
			if (_appIdText.Text.Length == 0)
				_wizard.SelectedTab = _wizard.Tabs[0];
			else if (Automatic == false && (ResxFilePath.Length == 0 || File.Exists(ResxFilePath) == false || _fromCombo.SelectedIndex == -1 || _toCombo.SelectedIndex == -1))
				_wizard.SelectedTab = _wizard.Tabs[1];
			else
				Translate();
		}

		public void Translate()
		{
			_wizard.SelectedTab = _wizard.Tabs[2];
			// Lets the translate tab paint before the translator is created and started.
			Application.DoEvents();
			_processingBack.Enabled = false;
			_stop.Enabled = true;
			_translator = new ResxTranslator(AppId);
			_translator.TranslatingResource += _translator_TranslatingResource;
			_translator.TranslatedResource += _translator_TranslatedResource;
			_translator.Completed += _translator_Completed;
			_translator.Error += _translator_Error;
			// A combo with no selection passes null as that language.
			_translator.TranslateAsync(ResxFilePath, GetSourceLanguage(), GetTargetLanguage());
		}

		private void _translator_Error(object sender, TranslationErrorEventArgs e)
		{
			if (InvokeRequired)
			{
				// Invoke rather than BeginInvoke, so e.Cancel set below is already in place when
				// the translator's call returns; Yes leaves it false, No sets it and Cancel stops
				// the whole run.
				Invoke(new TranslationErrorEventHandler(_translator_Error), sender, e);
				return;
			}
			switch (MessageBoxEx.ShowException(this, "There was a problem while translating the resource. Try again?", e.Exception, null, MessageBoxExOptions.None, MessageBoxButtons.YesNoCancel))
			{
				case DialogResult.No:
					e.Cancel = true;
					break;
				case DialogResult.Cancel:
					_translator.Stop();
					break;
			}
		}

		private void _translator_Completed(object sender, TranslationEventArgs e)
		{
			if (InvokeRequired)
			{
				// Queued without blocking the translator's thread.
				BeginInvoke(new TranslationEventHandler(_translator_Completed), sender, e);
				return;
			}
			// A stopped run keeps the previous _translated and re-enables Back so the user can
			// leave the progress step.
			if (_translator.Stopped)
			{
				_processingBack.Enabled = true;
				_stop.Enabled = false;
				return;
			}
			_translated = e.TranslatedDocument;
			if (_saveResxText.Text.Length == 0)
			{
				string targetLanguage = GetTargetLanguage();
				// For example C:\r\Strings.resx with target "fr" gives C:\r\Strings.fr.resx.
				_saveResxText.Text = Path.ChangeExtension(_resxFileText.Text, targetLanguage + ".resx");
			}
			if (Automatic)
			{
				SaveTranslation();
				Success = true;
				Close();
			}
			else
				_wizard.SelectedTab = _wizard.Tabs[3];
		}

		/// <summary>
		/// Picks the first item containing "(" followed by the code, so "fr" also matches an item
		/// with "(fr-CA)" listed earlier; "fr-CA" with no match retries as "fr", and if nothing
		/// matches the combo is left unchanged.
		/// </summary>
		void SetLanguage(ComboBox combo, string value)
		{
			string label = "(" + value;
			foreach (string item in combo.Items)
			{
				if (item.IndexOf(label) != -1)
				{
					combo.Text = item;
					return;
				}
			}
			int separator = value.IndexOf('-');
			if (separator > -1)
				SetLanguage(combo, value.Substring(0, separator)); // try again with the less specialized language code
		}

		private void _elroraLogo_Click(object sender, EventArgs e)
		{
			Toolbox.OpenUrl("http://www.vendorsite.example", true);
		}

		private void _bingLogo_Click(object sender, EventArgs e)
		{
			Toolbox.OpenUrl("http://bing.com", true);
		}

		private void _getAppId_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Toolbox.OpenUrl("https://ssl.bing.com/webmaster/developers/appids.aspx", true);
		}

		private void _welcomeNext_Click(object sender, EventArgs e)
		{
			_errorProvider.Clear();
			if (ValidateWelcomeStep() == false)
				return;
			_errorProvider.Clear();
			if (Automatic)
				Translate();
			else
				_wizard.SelectedTab = _wizard.Tabs[1];
		}

		private bool ValidateWelcomeStep()
		{
			if (_appIdText.Text.Length == 0)
			{
				_errorProvider.SetError(_appIdText, "Missing app id.");
				return false;
			}
			return true;
		}

		private void _sourceNext_Click(object sender, EventArgs e)
		{
			if (ValidateSourceStep() == false)
				return;
			Translate();
		}

		private void _translator_TranslatedResource(object sender, TranslationEventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new TranslationEventHandler(_translator_TranslatedResource), sender, e);
				return;
			}
			_translationProgress.Maximum = e.TotalResources;
			// Maximum is set before Value so Value stays in range; 40 total with 10 remaining
			// shows 30.
			_translationProgress.Value = e.TotalResources - e.ResourcesRemaining;
		}

		private void _translator_TranslatingResource(object sender, TranslationEventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new TranslationEventHandler(_translator_TranslatingResource), sender, e);
				return;
			}
			_translatingLabel.Text = string.Format("Translating {0}", e.ResourceName);
		}

		private bool ValidateSourceStep()
		{
			_errorProvider.Clear();
			bool success = true;
			// Every check runs so each faulty field gets its own error; an empty path fails the
			// first two, and the second message replaces the first.
			if (_resxFileText.Text.Length == 0)
			{
				_errorProvider.SetError(_resxFileText, "Missing resxf file.");
				success = false;
			}
			if (File.Exists(_resxFileText.Text) == false)
			{
				_errorProvider.SetError(_resxFileText, "File does not exist.");
				success = false;
			}
			if (_fromCombo.SelectedIndex == -1)
			{
				_errorProvider.SetError(_fromCombo, "Select the origin language.");
				success = false;
			}
			if (_toCombo.SelectedIndex == -1)
			{
				_errorProvider.SetError(_toCombo, "Select the target language.");
				success = false;
			}
			return success;
		}

		private void _sourceBack_Click(object sender, EventArgs e)
		{
			_wizard.SelectedTab = _wizard.Tabs[0];
		}

		private void _processingBack_Click(object sender, EventArgs e)
		{
			// Automatic mode skips the source step, so Back returns to the welcome step there.
			_wizard.SelectedTab = _wizard.Tabs[Automatic ? 0 : 1];
		}

		private void _browseResx_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = "Open RESX file";
				dialog.Filter = "RESX Files (*.resx)|*.resx";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				_resxFileText.Text = dialog.FileName;
			}
		}

		private void _browseSave_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Title = "Save Translated RESX File";
				dialog.Filter = "RESX Fiels (*.resx)|*.resx";
				dialog.FileName = _saveResxText.Text;
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				_saveResxText.Text = dialog.FileName;
			}
		}

		private string GetTargetLanguage()
		{
			if (_toCombo.SelectedIndex == -1)
				return null;
			return GetLanguage(_toCombo.Text);
		}

		private string GetSourceLanguage()
		{
			if (_fromCombo.SelectedIndex == -1)
				return null;
			return GetLanguage(_fromCombo.Text);
		}

		private string GetLanguage(string value)
		{
			int start = value.IndexOf('(');
			if (start == -1)
				return value;
			int end = value.IndexOf(')', start);
			if (end == -1)
				return value;
			// "French (fr)" yields "fr"; text without both a '(' and a later ')' is returned
			// whole.
			return value.Substring(start + 1, end - start - 1);
		}

		private void _stop_Click(object sender, EventArgs e)
		{
			_translator.Stop();
		}

		private void _startOver_Click(object sender, EventArgs e)
		{
			// Returns to the source step and keeps the app ID, file path and languages already
			// entered.
			_wizard.SelectedTab = _wizard.Tabs[1];
		}

		private void _save_Click(object sender, EventArgs e)
		{
			SaveTranslation();
		}

		private void SaveTranslation()
		{
			// The overwrite prompt is skipped when the path was just chosen in the save dialog or
			// when running automatically; if the dialog is cancelled the path stays empty and
			// nothing is saved.
			bool browseDone = false;
			if (_saveResxText.Text.Length == 0)
			{
				_browseSave_Click(_browseSave, EventArgs.Empty);
				browseDone = true;
			}
			if (_saveResxText.Text.Length == 0)
				return;
			if (File.Exists(_saveResxText.Text) && browseDone == false && Automatic == false)
			{
				if (MessageBoxEx.Show(this, "The file already exists. Overwrite?", "Overwrite?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					return;
			}
			try
			{
				// Write errors are shown in a message box and not rethrown, so callers go on after
				// a failed save.
				_translated.Save(_saveResxText.Text);
			}
			catch (Exception x)
			{
				MessageBoxEx.ShowException(this, x);
			}
		}
	}
}
