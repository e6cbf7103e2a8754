/*
 * Shows a feed as a vertical stack of item controls, choosing the full or the simple item view. It
 * rebuilds every child whenever the feed or that choice changes. With the parameterless
 * constructor, Feed must be set before SimpleFeed is changed, because the rebuild reads
 * _feed.Items.
 */
using System;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5.GettingStarted
{
	public class GettingStartedFeedControl : UserControl
	{
		private Feed _feed;
		private bool _simpleFeed;
		private System.ComponentModel.IContainer components;

		public GettingStartedFeedControl()
		{
			this.InitializeComponent();
			AutoScrollMinSize = new System.Drawing.Size(500, 144);
		}

		public GettingStartedFeedControl(Feed feed, bool simpleFeed)
			: this()
		{
			if (feed == null)
				throw new ArgumentNullException("feed");
			_feed = feed;
			_simpleFeed = simpleFeed;
			InitializeFromFeed();
		}

		public Feed Feed
		{
			get { return _feed; }
			set
			{
				if (_feed == value)
					return;
				_feed = value;
				InitializeFromFeed();
			}
		}

		public bool SimpleFeed
		{
			get { return _simpleFeed; }
			set
			{
				if (_simpleFeed == value)
					return;
				_simpleFeed = value;
				InitializeFromFeed();
			}
		}

		private void InitializeFromFeed()
		{
			// All old item controls are removed first, so a rebuild never shows two sets.
			this.Controls.Clear();
			foreach (FeedItem item in _feed.Items)
			{
				Control control;
				if (!_simpleFeed)
					control = new GettingStartedItemControl(item);
				else
					control = new GettingStartedSimpleItemControl(item);
				// Both the child and this control itself get DockStyle.Top.
				control.Dock = this.Dock = DockStyle.Top;
				this.Controls.Add(control);
				// Top-docked controls are laid out from the back of the z-order, so bringing each
				// new one to the front keeps items in feed order from top to bottom.
				control.BringToFront();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.Name = "GettingStartedFeedControl";
			this.Padding = new System.Windows.Forms.Padding(12);
			this.ResumeLayout(false);
		}
	}
}
