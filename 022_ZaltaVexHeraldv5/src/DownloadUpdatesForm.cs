/*
 * Shows progress for a set of product update downloads and ends with a dialog result for the
 * caller. ReportProgress, which may be called from other threads, keeps one list row per download;
 * each row's Tag holds the latest DownloadProgress matched by Download.ID. The progress column is
 * owner-drawn from that Tag, and the title shows the byte-weighted total percent.
 * DownloadsComplete either closes the form when no row failed or leaves it open. Hide moves the
 * form to a tray icon whose menu can show it again or cancel. Runner must be set before the form
 * loads.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Elrora.Shared;
using Elrora.Shared.Skinning;
using System.ComponentModel;
using System.Drawing;
namespace ZaltaVex.Herald.v5
{
	public class DownloadUpdatesForm : Form
	{
		private IContainer components;
		private Button _hide;
		private Button _close;
		private ListView _updatesList;
		private ColumnHeader _productHeader;
		private ColumnHeader _progressHeader;
		private RoundedPanel _updatesPanel;
		private GradientPanel _bodyPanel;
		protected GradientPanel Footer;
		private SkinnedPanel _contentPanel;
		private GradientPanel _footerHighlight;
		private ColumnHeader _versionHeader;
		private CheckBox _autoRunOption;
		private NotifyIcon _notifyIcon;
		private ContextMenuStrip _notifyMenu;
		private ToolStripMenuItem _showMenuItem;
		private ToolStripMenuItem _cancelMenuItem;
		private Label _startingLabel;

		public DownloadUpdatesForm()
		{
			InitializeComponent();
			// The new Font copies the item's current font, so only the style changes.
			_showMenuItem.Font = new Font(_showMenuItem.Font, FontStyle.Bold);
		}

		public GuiRunner Runner { get; set; }
		public Action<DownloadUpdatesForm> InitCallback { get; set; }
		public DownloadHistory History { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (Runner.Options.Install) _autoRunOption.Checked = true;
			// In auto-run mode the form hides to the tray before it is first shown.
			if (Runner.Options.AutoRun)
			{
				WindowState = FormWindowState.Minimized;
				_hide_Click(null, EventArgs.Empty);
			}

			UpdateTitle(0, 0);

			// Delegate BeginInvoke runs the callback on a thread-pool thread, so OnLoad returns at
			// once; calls back into the form go through ReportProgress or DownloadsComplete, which
			// marshal themselves.
			if (InitCallback != null) InitCallback.BeginInvoke(this, null, null);
		}

		public void ReportProgress(IProduct product, IProductUpdate update, DownloadProgress progress)
		{
			// When the form is visible, cross-thread calls re-run on the UI thread through Invoke,
			// which blocks the caller until that run finishes.
			if (InvokeRequired && Visible)
			{
				Invoke(new Action<IProduct, IProductUpdate, DownloadProgress>(ReportProgress), new object[] { product, update, progress });
				return;
			}

			_startingLabel.Visible = false;
			_updatesList.Visible = true;
			// Null here means this is the first report for this download, so a row is added.
			var item = _updatesList.Items.Cast<ListViewItem>()
				.Select(i => new { i, d = (DownloadProgress)i.Tag })
				.Where(e => e.d.Download.ID == progress.Download.ID)
				.Select(e => e.i)
				.FirstOrDefault();

			if (item == null)
			{
				item = new ListViewItem(product.Title);
				item.SubItems.Add(new ParsedVersion(update.Version).ToString());
				item.SubItems.Add("");
				item.Tag = progress;
                _updatesList.Items.Add(item);
			}
			else item.Tag = progress;

			// Integer math truncates: 511 of 2048 bytes shows 24%.
			item.SubItems[2].Text = progress.Exception == null ? (progress.DownloadedBytes * 100 / progress.TotalBytes) + "%" : "Failed";
			_updatesList.Invalidate();

			// Rows of 100 of 200 and 0 of 800 bytes give 100 * 100 / 1000 = 10% in the title.
			long total = 0;
			long complete = 0;
			foreach (ListViewItem i in _updatesList.Items)
			{
				var p = (DownloadProgress)i.Tag;
				total += p.TotalBytes;
				complete += p.DownloadedBytes;
			}
			UpdateTitle(total, complete);

			// The tray tooltip mirrors the title.
			_notifyIcon.Text = Text;
		}

		public void DownloadsComplete()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(DownloadsComplete));
				return;
			}

			var err = false;
			DownloadProgress p;
			foreach (ListViewItem i in _updatesList.Items)
			{
				p = (DownloadProgress)i.Tag;
				if (p.Exception != null)
				{
					err = true;
					break;
				}
			}

			Show();
			_close.Text = "&Close";

			// The list becomes visible only once a progress report arrives; otherwise the starting
			// label turns into an error.
			if (_updatesList.Visible)
			{
				_hide.Enabled = false;
				if (!err)
				{
					// OK means run installers, Yes means downloads only. After a failure the form
					// stays open so failed rows can be inspected.
					DialogResult = _autoRunOption.Checked ? DialogResult.OK : DialogResult.Yes;
					Close();
				}
			}
			else
			{
				_startingLabel.ForeColor = Color.Red;
				_startingLabel.Text = "Could not start downloads.";
			}
		}

		private void UpdateTitle(long totalBytes, long totalDownloads)
		{
			// Before any report both totals are zero, so the title shows 0%.
			var percent = totalBytes == 0 ? 0 : totalDownloads * 100 / totalBytes;
			Text = String.Format("Downloading {0} Updates ({1}%)", Runner.Syndicate.CompanyName, percent);
		}

		private void _close_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			// IsCanceled is set on Runner for the running downloads to observe.
			Runner.IsCanceled = true;
			Close();
		}

		/// <summary>
		/// Only the progress column is custom drawn; the others use default drawing.
		/// </summary>
		private void _updatesList_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			if (e.Header != _progressHeader)
			{
				e.DrawDefault = true;
				return;
			}

			var progress = (DownloadProgress)e.Item.Tag;
			e.DrawBackground();
			if (progress.Exception != null)
			{
				using (var b = new SolidBrush(Color.Red))
				{
					e.Graphics.FillRectangle(b, e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 4, e.Bounds.Height - 2);
				}
				e.DrawText();
			}
			else
			{
				var percent = (progress.DownloadedBytes * 100 / progress.TotalBytes);
				using (var b = new SolidBrush(progress.IsComplete ? Color.FromArgb(194, 233, 58) : Color.FromArgb(185, 209, 234)))
				{
					// The bar scales with percent: 50% in an 84-pixel cell fills 50 * 80 / 100 =
					// 40 pixels, green once complete, blue before.
					e.Graphics.FillRectangle(b, e.Bounds.Left + 1, e.Bounds.Top + 1, percent * (e.Bounds.Width - 4) / 100, e.Bounds.Height - 2);
				}
				e.DrawText(TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}

		/// <summary>
		/// Left empty: in details view each cell is painted by DrawSubItem.
		/// </summary>
		private void _updatesList_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
		}

		private void _updatesList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		private void _install_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _hide_Click(object sender, EventArgs e)
		{
			Hide();
			_notifyIcon.Visible = true;
			_notifyIcon.ShowBalloonTip(5000, "Downloading updates", "Install will continue when downloads have completed.", ToolTipIcon.Info);
		}

		private void _notifyIcon_Click(object sender, EventArgs e)
		{
			Show();
		}

		private void _showMenuItem_Click(object sender, EventArgs e)
		{
			Show();
		}

		private void _updatesList_DoubleClick(object sender, EventArgs e)
		{
			if (_updatesList.SelectedItems.Count == 0) return;
			var p = (DownloadProgress)_updatesList.SelectedItems[0].Tag;
			// Only failed rows open the exception details.
			if (p.Exception != null) MessageBoxEx.ShowException(this, "There was an error while downloading the update.", p.Exception, null, MessageBoxExOptions.ExpandErrorText);
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the tray icon and its menu, so disposing it removes the icon.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The list starts hidden behind the starting label, and the tray Cancel item shares
		/// _close_Click.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var resources = new ComponentResourceManager(typeof(DownloadUpdatesForm));
			_hide = new Button();
			_close = new Button();
			_footerHighlight = new GradientPanel();
			Footer = new GradientPanel();
			_autoRunOption = new CheckBox();
			_bodyPanel = new GradientPanel();
			_contentPanel = new SkinnedPanel();
			_updatesPanel = new RoundedPanel();
			_startingLabel = new Label();
			_updatesList = new ListView();
			_productHeader = new ColumnHeader();
			_versionHeader = new ColumnHeader();
			_progressHeader = new ColumnHeader();
			_notifyIcon = new NotifyIcon(components);
			_notifyMenu = new ContextMenuStrip(components);
			_showMenuItem = new ToolStripMenuItem();
			_cancelMenuItem = new ToolStripMenuItem();
			Footer.SuspendLayout();
			_bodyPanel.SuspendLayout();
			_contentPanel.SuspendLayout();
			_updatesPanel.SuspendLayout();
			_notifyMenu.SuspendLayout();
			SuspendLayout();
			// 
			// _hide
			// 
			_hide.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_hide.FlatStyle = FlatStyle.System;
			_hide.Location = new Point(7, 6);
			_hide.Name = "_hide";
			_hide.Size = new Size(75, 26);
			_hide.TabIndex = 3;
			_hide.Text = "&Hide";
			_hide.UseVisualStyleBackColor = true;
			_hide.Click += new EventHandler(_hide_Click);
			// 
			// _close
			// 
			_close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_close.DialogResult = DialogResult.Cancel;
			_close.FlatStyle = FlatStyle.System;
			_close.Location = new Point(535, 6);
			_close.Name = "_close";
			_close.Size = new Size(95, 26);
			_close.TabIndex = 1;
			_close.Text = "&Cancel";
			_close.UseVisualStyleBackColor = true;
			_close.Click += new EventHandler(_close_Click);
			// 
			// _footerHighlight
			// 
			_footerHighlight.BackColor = SystemColors.ControlDarkDark;
			_footerHighlight.BackColor2 = Color.White;
			_footerHighlight.BackgroundImageLayout = ImageLayout.None;
			_footerHighlight.Dock = DockStyle.Bottom;
			_footerHighlight.GradientAngle = -90f;
			_footerHighlight.Location = new Point(0, 148);
			_footerHighlight.Name = "_footerHighlight";
			_footerHighlight.Size = new Size(639, 3);
			_footerHighlight.TabIndex = 22;
			// 
			// Footer
			// 
			Footer.BackColor = SystemColors.GradientActiveCaption;
			Footer.BackColor2 = SystemColors.ActiveCaption;
			Footer.BackgroundImageLayout = ImageLayout.None;
			Footer.Controls.Add(_autoRunOption);
			Footer.Controls.Add(_hide);
			Footer.Controls.Add(_close);
			Footer.Dock = DockStyle.Bottom;
			Footer.GlassAlpha = 1f;
			Footer.GradientAngle = 90f;
			Footer.GradientStyle = Elrora.Shared.GradientStyle.Glass;
			Footer.Location = new Point(0, 151);
			Footer.Name = "Footer";
			Footer.Size = new Size(639, 39);
			Footer.TabIndex = 0;
			// 
			// _autoRunOption
			// 
			_autoRunOption.AutoSize = true;
			_autoRunOption.BackColor = Color.Transparent;
			_autoRunOption.ForeColor = SystemColors.ActiveCaptionText;
			_autoRunOption.Location = new Point(365, 12);
			_autoRunOption.Name = "_autoRunOption";
			_autoRunOption.Size = new Size(164, 17);
			_autoRunOption.TabIndex = 2;
			_autoRunOption.Text = "Run installers when complete";
			_autoRunOption.UseVisualStyleBackColor = false;
			// 
			// _bodyPanel
			// 
			_bodyPanel.BackColor2 = SystemColors.ControlDark;
			_bodyPanel.BackgroundImageLayout = ImageLayout.None;
			_bodyPanel.Controls.Add(_contentPanel);
			_bodyPanel.Dock = DockStyle.Fill;
			_bodyPanel.GlassCoverage = 0.4f;
			_bodyPanel.GradientAngle = -90f;
			_bodyPanel.Location = new Point(0, 0);
			_bodyPanel.Name = "_bodyPanel";
			_bodyPanel.Size = new Size(639, 190);
			_bodyPanel.TabIndex = 4;
			// 
			// _contentPanel
			// 
			_contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_contentPanel.BackColor = Color.Transparent;
			_contentPanel.Controls.Add(_updatesPanel);
			_contentPanel.Location = new Point(4, 4);
			_contentPanel.Name = "_contentPanel";
			_contentPanel.Size = new Size(632, 143);
			_contentPanel.TabIndex = 4;
			// 
			// _updatesPanel
			// 
			_updatesPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_updatesPanel.BackgroundImageLayout = ImageLayout.None;
			_updatesPanel.BorderColor = Color.FromArgb(224, 224, 224);
			_updatesPanel.Controls.Add(_startingLabel);
			_updatesPanel.Controls.Add(_updatesList);
			_updatesPanel.ForeColor = Color.Black;
			_updatesPanel.Location = new Point(17, 20);
			_updatesPanel.Name = "_updatesPanel";
			_updatesPanel.PanelColor = Color.White;
			_updatesPanel.ShowBorder = true;
			_updatesPanel.Size = new Size(594, 102);
			_updatesPanel.TabIndex = 3;
			// 
			// _startingLabel
			// 
			_startingLabel.AutoSize = true;
			_startingLabel.Location = new Point(16, 21);
			_startingLabel.Name = "_startingLabel";
			_startingLabel.Size = new Size(106, 13);
			_startingLabel.TabIndex = 3;
			_startingLabel.Text = "Starting downloads...";
			// 
			// _updatesList
			// 
			_updatesList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_updatesList.BackColor = Color.White;
			_updatesList.BorderStyle = BorderStyle.None;
			_updatesList.Columns.AddRange(new ColumnHeader[] { _productHeader, _versionHeader, _progressHeader });
			_updatesList.ForeColor = Color.Black;
			_updatesList.FullRowSelect = true;
			_updatesList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			_updatesList.Location = new Point(2, 5);
			_updatesList.MultiSelect = false;
			_updatesList.Name = "_updatesList";
			_updatesList.OwnerDraw = true;
			_updatesList.Size = new Size(591, 92);
			_updatesList.TabIndex = 2;
			_updatesList.UseCompatibleStateImageBehavior = false;
			_updatesList.View = View.Details;
			_updatesList.Visible = false;
			_updatesList.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(_updatesList_DrawColumnHeader);
			_updatesList.DrawItem += new DrawListViewItemEventHandler(_updatesList_DrawItem);
			_updatesList.DoubleClick += new EventHandler(_updatesList_DoubleClick);
			_updatesList.DrawSubItem += new DrawListViewSubItemEventHandler(_updatesList_DrawSubItem);
			// 
			// _productHeader
			// 
			_productHeader.Text = "Product";
			_productHeader.Width = 449;
			// 
			// _versionHeader
			// 
			_versionHeader.Text = "Version";
			_versionHeader.Width = 62;
			// 
			// _progressHeader
			// 
			_progressHeader.Text = "Progress";
			_progressHeader.TextAlign = HorizontalAlignment.Center;
			_progressHeader.Width = 80;
			// 
			// _notifyIcon
			// 
			_notifyIcon.ContextMenuStrip = _notifyMenu;
			_notifyIcon.Icon = (Icon)resources.GetObject("_notifyIcon.Icon");
			_notifyIcon.DoubleClick += new EventHandler(_notifyIcon_Click);
			// 
			// _notifyMenu
			// 
			_notifyMenu.Items.AddRange(new ToolStripItem[] { _showMenuItem, _cancelMenuItem });
			_notifyMenu.Name = "_notifyMenu";
			_notifyMenu.Size = new Size(111, 48);
			// 
			// _showMenuItem
			// 
			_showMenuItem.Name = "_showMenuItem";
			_showMenuItem.Size = new Size(110, 22);
			_showMenuItem.Text = "&Show";
			_showMenuItem.Click += new EventHandler(_showMenuItem_Click);
			// 
			// _cancelMenuItem
			// 
			_cancelMenuItem.Name = "_cancelMenuItem";
			_cancelMenuItem.Size = new Size(110, 22);
			_cancelMenuItem.Text = "&Cancel";
			_cancelMenuItem.Click += new EventHandler(_close_Click);
			// 
			// DownloadUpdatesForm
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = _close;
			ClientSize = new Size(639, 190);
			Controls.Add(_footerHighlight);
			Controls.Add(Footer);
			Controls.Add(_bodyPanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			Name = "DownloadUpdatesForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Downloading Updates";
			Footer.ResumeLayout(false);
			Footer.PerformLayout();
			_bodyPanel.ResumeLayout(false);
			_contentPanel.ResumeLayout(false);
			_updatesPanel.ResumeLayout(false);
			_updatesPanel.PerformLayout();
			_notifyMenu.ResumeLayout(false);
			ResumeLayout(false);
		}
	}

	/// <summary>
	/// Adds no members to CommonArguments.
	/// </summary>
	public class GuiArguments : CommonArguments
	{
	}
}
