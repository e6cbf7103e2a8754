/*
 * User control that shows three getting-started action links from the designer layout and, when
 * given a feed, a feed view that fills the rest. Each link's Tag holds a command name, and a click
 * runs that command through DomApplication.Commands.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5.GettingStarted;
using Elrora.Shared;
using Elrora.Shared.Config.FileMonitoring;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	[ToolboxItem(false)]
	public partial class GettingStartedControl : UserControl
	{
		GettingStartedFeedControl _feedControl;

		#region Constructors

		public GettingStartedControl()
		{
			InitializeComponent();
		}

		public GettingStartedControl(Feed feed)
			: this()
		{
			_feedControl = new GettingStartedFeedControl(feed, false) { Dock = DockStyle.Fill };
			Controls.Add(_feedControl);
			// Bringing the feed to the front docks it last, so its Fill takes only the space left
			// below the top-docked actions panel.
			_feedControl.BringToFront();
		} 

		#endregion

		/// <summary>
		/// All three links share this handler; for example, the open-license link runs the
		/// "FileOpen" command.
		/// </summary>
		private void _action_Clicked(object sender, EventArgs e)
		{
            DomApplication.Commands[(sender as Control).Tag as string].Invoke();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
