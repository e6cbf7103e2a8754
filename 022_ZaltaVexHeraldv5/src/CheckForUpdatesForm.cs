/*
 * Shows a dialog that displays an animated progress bar while a caller-supplied callback runs off
 * the UI thread, then lists the available updates once ShowUpdates is called. ShowUpdates can be
 * called from any thread because it re-invokes itself on the UI thread, but Updates must be set
 * before the call. Checking any row enables both download buttons, and the chosen button sets
 * DialogResult: OK means download and install, Yes means download only, and Cancel means close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elrora.Shared;
using System.Linq;

namespace ZaltaVex.Herald.v5
{
	public partial class CheckForUpdatesForm : Form
	{
		public CheckForUpdatesForm()
		{
			this.InitializeComponent();
			_preferences.MakeElevated();
			_downloadAndInstall.MakeElevated();
		}
		public GuiRunner Runner { get; set; }
		public Action<CheckForUpdatesForm> InitCallback { get; set; }
		public IList<RetrievedProductUpdate> Updates { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Runner must be assigned before the form loads, because it is dereferenced here
			// without a null check.
			Text = Runner.Syndicate.CompanyName + " Updates";

			if (Updates == null)
			{
				_statusLabel.Text = string.Format("Checking for {0} product updates...", Runner.Syndicate.CompanyName);
			}

			if (InitCallback != null)
			{
				// The delegate's BeginInvoke runs the callback on a thread-pool thread, so loading
				// is not blocked and the callback must not touch controls directly.
				InitCallback.BeginInvoke(this, null, null);
			}
		}

		public void ShowUpdates()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(ShowUpdates));
				return;
			}

			_checkingProgress.Visible = false;

			// Any throws if Updates is still null, so it must be assigned before this point.
			if (Updates.Any())
			{
				_statusLabel.Text = string.Format("The following {0} product updates are ready to download:", Runner.Syndicate.CompanyName);
				_updatesPanel.Visible = true;
				_notesPanel.Visible = true;

				_updatesList.BeginUpdate();
				// Clearing removes the two sample rows that InitializeComponent adds.
				_updatesList.Items.Clear();

				foreach (var update in Updates)
				{
					var item = new ListViewItem(update.Product.Title)
					{
						Tag = update
					};
					if (update.IsCritical)
					{
						item.Font = new System.Drawing.Font(item.Font, System.Drawing.FontStyle.Bold);
					}

					if (update.UpdateType == UpdateType.GeneralAvailability)
					{
						item.Checked = true;
					}

					// A null version is shown as "--" instead of being parsed.
					item.SubItems.Add(update.CurrentVersion == null ? "--" : new ParsedVersion(update.CurrentVersion).ToString());
					item.SubItems.Add(update.Version == null ? "--" : new ParsedVersion(update.Version).ToString());
					item.SubItems.Add(update.ReleaseDate.ToShortDateString());
					item.SubItems.Add(GetUpdateTypeLabel(update.UpdateType));

					_updatesList.Items.Add(item);
				}
				_updatesList.EndUpdate();

				if (_updatesList.Items.Count > 0)
				{
					// Selecting the first row raises SelectedIndexChanged, which fills the notes
					// panel.
					_updatesList.Items[0].Selected = true;
				}
			}
			else
			{
				_statusLabel.Text = "No updates available at this time.";
			}
		}

		public IEnumerable<RetrievedProductUpdate> GetSelectedUpdates()
		{
			// The query is deferred, so it reads the check boxes when it is enumerated. A row
			// whose Tag is not a RetrievedProductUpdate yields null.
			return (from ListViewItem item in _updatesList.Items
					where item.Checked
					select item.Tag as RetrievedProductUpdate);
		}

		private void _close_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Runner.IsCanceled = true;
		}

		private string GetUpdateTypeLabel(UpdateType updateType)
		{
			switch (updateType)
			{
				case UpdateType.Beta:
					return "BETA";
				case UpdateType.Experimental:
					return "EXP";
				case UpdateType.GeneralAvailability:
					return "GA";
				case UpdateType.NightlyFix:
					return "NIGHTLY";
				default:
					return "--";
			}
		}

		private void _updatesList_SelectedIndexChanged(object sender, EventArgs e)
		{
			_descriptionText.Text = null;
			if (_updatesList.SelectedItems.Count > 0)
			{
				var update = (_updatesList.SelectedItems[0].Tag as RetrievedProductUpdate);

				_descriptionText.Text = update.Description;
				_releaseNotesLink.Visible = (update.ReleaseNotesAddress != null);
				_releaseNotesLink.Tag = update.ReleaseNotesAddress;
			}
			else
			{
				_releaseNotesLink.Visible = false;
			}
		}

		private void _updatesList_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// ItemChecked fires after the change, so CheckedItems already reflects the new state.
			var buttonState = (_updatesList.CheckedItems.Count > 0);
			_downloadAndInstall.Enabled = buttonState;
			_download.Enabled = buttonState;
		}

		private void _downloadAndInstall_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void _download_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Yes;
		}

		private void _progressTimer_Tick(object sender, EventArgs e)
		{
			// The bar keeps its default range of 0 to 100, and each tick adds 10. It therefore
			// reaches 100 after ten ticks, which is 5 seconds at 500 ms, and then wraps to 0.
			if (_checkingProgress.Value == _checkingProgress.Maximum)
			{
				_checkingProgress.Value = 0;
			}
			else
			{
				_checkingProgress.Increment(10);
			}
		}

		private void _preferences_Click(object sender, EventArgs e)
		{
			this.Runner.ShowPreferences(this);
		}

		private void _releaseNotesLink_Click(object sender, EventArgs e)
		{
			// Tag holds the selected update's ReleaseNotesAddress, so nothing opens unless that
			// value is a Uri.
			var uri = _releaseNotesLink.Tag as System.Uri;
			if (uri != null)
			{
				Toolbox.OpenUrl(uri.ToString(), true);
			}
		}


	}
}
