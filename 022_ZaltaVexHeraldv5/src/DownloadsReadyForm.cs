/*
 * Shows the downloaded updates that are ready to install in a list, and fills a notes panel from
 * whichever row is selected. The caller sets Runner and optionally DownloadHistory before the form
 * loads; UpdateList can also be called later to rebuild the rows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elrora.Shared;
using Elrora.Shared.Skinning;
using System.Drawing.Drawing2D;

namespace ZaltaVex.Herald.v5
{
	public partial class DownloadsReadyForm : Form
	{
		public DownloadsReadyForm()
		{
			InitializeComponent();

			_preferences.MakeElevated();
			_install.MakeElevated();
		}

		/// <summary>
		/// Must be set before the form loads, because OnLoad reads Runner.Syndicate without a null
		/// check.
		/// </summary>
		public GuiRunner Runner
		{ get; set; }

		public DownloadHistory DownloadHistory
		{ get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this.Text = Runner.Syndicate.CompanyName + " Updates Ready to Install";
			// Fills the {0} placeholder from the designer text with the company name.
			_readyLabel.Text = string.Format(_readyLabel.Text, Runner.Syndicate.CompanyName);

			if (this.DownloadHistory != null)
				this.UpdateList(this.DownloadHistory);
		}

		public void UpdateList(DownloadHistory history)
		{
			_updatesList.BeginUpdate();
			_updatesList.Items.Clear();

			foreach (var download in history.GetDownloads())
			{
				// The Tag keeps the download record so the selection handler can read its
				// description and notes address.
				var item = new ListViewItem(download.Product.Title) { Tag = download };

				item.SubItems.Add(new ParsedVersion(download.Update.Version).ToString());
				item.SubItems.Add(download.Update.ReleaseDate.ToShortDateString());

				_updatesList.Items.Add(item);
			}

			// Selecting the first row raises SelectedIndexChanged, which fills the notes panel.
			if (_updatesList.Items.Count > 0)
				_updatesList.Items[0].Selected = true;

			_updatesList.EndUpdate();
		}

		private void _updatesList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cleared first so that an empty selection leaves no stale description.
			_descriptionText.Text = null;

			if (_updatesList.SelectedItems.Count > 0)
			{
				var update = _updatesList.SelectedItems[0].Tag as DownloadRecord;

				_descriptionText.Text = update.Update.Description;
				// The link is shown only when an address exists, and its Tag holds that address
				// for the click handler.
				_releaseNotesLink.Visible = (update.Update.ReleaseNotesAddress != null);
				_releaseNotesLink.Tag = update.Update.ReleaseNotesAddress;
			}
			else
				_releaseNotesLink.Visible = false;
		}

		private void _preferences_Click(object sender, EventArgs e)
		{
			this.Runner.ShowPreferences(this);
		}

		private void _releaseNotesLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var uri = _releaseNotesLink.Tag as Uri;

			if (uri != null)
				Toolbox.OpenUrl(uri.ToString(), true);
		}

		private void _remindMeLater_Click(object sender, EventArgs e)
		{
		}
	}
}
