/*
 * Displays one feed item as a picture on the left, with a title, a description and a list of link
 * buttons on the right. The content is filled in only once the control is given a parent. A click
 * on any child moves focus here, so the focus highlight follows the click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5.GettingStarted
{
	public class GettingStartedItemControl : UserControl
	{
		private readonly FeedItem _item;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox _picture;
		private SizeableLabel _titleLabel;
		private System.Windows.Forms.Panel _contentPanel;
		private System.Windows.Forms.TableLayoutPanel _detailsPanel;
		private Elrora.Shared.SizedLabel _descriptionLabel;

		public GettingStartedItemControl()
		{
			InitializeComponent();
		}

		public GettingStartedItemControl(FeedItem item)
			: this()
		{
			if (item == null)
				throw new ArgumentNullException("item");
			_item = item;
			TabStop = true;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (this.Parent != null)
				InitializeFromItem();
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			this.BackColor = System.Drawing.SystemColors.Window;
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			// The Silver scheme uses the dark ribbon-tab gradient color and any other scheme uses
			// the light one; OnLeave restores the window color.
			this.BackColor = Office2010ColorTable.ColorScheme == Office2010ColorScheme.Silver ?
				Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark : Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
		}

		private void InitializeFromItem()
		{
			_titleLabel.Text = _item.Title;
			_descriptionLabel.Text = _item.Description;

			if (_item.Image != null)
			{
				// Image.FromStream throws ArgumentException for data that is not a valid image,
				// which leaves the picture empty.
				try
				{
					var stream = FeedCache.Instance.GetStream(_item.Image.Address, false);
					if (stream != null)
						_picture.Image = Image.FromStream(stream);
				}
				catch (ArgumentException)
				{

				}
			}

			foreach (var link in _item.Links)
			{
				var label = new LinkButton();
				label.Font = SizedLabel.DetermineFont(this, SizeableFontSize.Small);
				label.HotTrackAppearance.FontData.Underline = DefaultableBoolean.True;
				label.Text = link.Title;
				label.AutoSize = true;
				label.Size = new System.Drawing.Size(20, 20);
				label.Cursor = System.Windows.Forms.Cursors.Hand;
				label.Margin = new Padding(0, 0, 0, 0);
				// Column and row -1 place each link in the next free cell of the one-column table,
				// below the description.
				_detailsPanel.Controls.Add(label, -1, -1);

				// The address is copied on each iteration, so each click handler opens its own
				// link.
				var address = link.Address;
				label.Click += (o, e) => Elrora.Shared.Toolbox.OpenUrl(address.ToString(), true);
			}
		}

		private void _control_Clicked(object sender, EventArgs e)
		{
			Focus();
		}

		private void _picture_SizeChanged(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._picture = new System.Windows.Forms.PictureBox();
			this._contentPanel = new System.Windows.Forms.Panel();
			this._detailsPanel = new System.Windows.Forms.TableLayoutPanel();
			this._descriptionLabel = new Elrora.Shared.SizedLabel();
			this._titleLabel = new SizeableLabel();
			((System.ComponentModel.ISupportInitialize)(this._picture)).BeginInit();
			this._contentPanel.SuspendLayout();
			this._detailsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _picture
			// 
			this._picture.BackColor = System.Drawing.Color.Transparent;
			this._picture.Dock = System.Windows.Forms.DockStyle.Left;
			this._picture.Location = new System.Drawing.Point(12, 12);
			this._picture.Name = "_picture";
			this._picture.Size = new System.Drawing.Size(196, 120);
			this._picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._picture.TabIndex = 0;
			this._picture.TabStop = false;
			this._picture.SizeChanged += new System.EventHandler(this._picture_SizeChanged);
			this._picture.Click += new System.EventHandler(this._control_Clicked);
			// 
			// _contentPanel
			// 
			this._contentPanel.AutoScroll = true;
			this._contentPanel.Controls.Add(this._detailsPanel);
			this._contentPanel.Controls.Add(this._titleLabel);
			this._contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._contentPanel.Location = new System.Drawing.Point(208, 12);
			this._contentPanel.Name = "_contentPanel";
			this._contentPanel.Padding = new System.Windows.Forms.Padding(6);
			this._contentPanel.Size = new System.Drawing.Size(457, 120);
			this._contentPanel.TabIndex = 2;
			this._contentPanel.Click += new System.EventHandler(this._control_Clicked);
			// 
			// _detailsPanel
			// 
			this._detailsPanel.AutoSize = true;
			this._detailsPanel.ColumnCount = 1;
			this._detailsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._detailsPanel.Controls.Add(this._descriptionLabel, 0, 0);
			this._detailsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._detailsPanel.Location = new System.Drawing.Point(6, 28);
			this._detailsPanel.Name = "_detailsPanel";
			this._detailsPanel.RowCount = 4;
			this._detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._detailsPanel.Size = new System.Drawing.Size(445, 86);
			this._detailsPanel.TabIndex = 4;
			this._detailsPanel.Click += new System.EventHandler(this._control_Clicked);
			// 
			// _descriptionLabel
			// 
			this._descriptionLabel.AutoSize = true;
			this._descriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._descriptionLabel.FontSize = Elrora.Shared.SizeableFontSize.Small;
			this._descriptionLabel.Location = new System.Drawing.Point(0, 0);
			this._descriptionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 6);
			this._descriptionLabel.Name = "_descriptionLabel";
			this._descriptionLabel.Size = new System.Drawing.Size(445, 26);
			this._descriptionLabel.TabIndex = 2;
			this._descriptionLabel.Text = "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Pellentesque nisi lacus, volutpat et lacinia vitae, pulvinar vitae lorem. \r\n";
			this._descriptionLabel.Click += new System.EventHandler(this._control_Clicked);
			// 
			// _titleLabel
			// 
			this._titleLabel.AutoEllipsis = true;
			this._titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this._titleLabel.FontSize = Elrora.Shared.SizeableFontSize.Large;
			this._titleLabel.ForeColor = System.Drawing.Color.FromArgb(105, 109, 114);
			this._titleLabel.Light = true;
			this._titleLabel.Location = new System.Drawing.Point(6, 6);
			this._titleLabel.Name = "_titleLabel";
			this._titleLabel.Size = new System.Drawing.Size(445, 22);
			this._titleLabel.TabIndex = 1;
			this._titleLabel.Text = "What's Newg";
			this._titleLabel.Click += new System.EventHandler(this._control_Clicked);
			// 
			// GettingStartedItemControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this._contentPanel);
			this.Controls.Add(this._picture);
			this.Name = "GettingStartedItemControl";
			this.Padding = new System.Windows.Forms.Padding(12);
			this.Size = new System.Drawing.Size(677, 144);
			((System.ComponentModel.ISupportInitialize)(this._picture)).EndInit();
			this._contentPanel.ResumeLayout(false);
			this._contentPanel.PerformLayout();
			this._detailsPanel.ResumeLayout(false);
			this._detailsPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
