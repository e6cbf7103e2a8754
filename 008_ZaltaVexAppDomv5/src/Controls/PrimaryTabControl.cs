/*
 * Tab control with fixed padding and a transparent background. When it is placed in a parent, it
 * takes its fonts from SizedLabel: Normal size for itself and VeryLarge for each tab page that
 * exists at that moment.
 */
namespace ZaltaVex.AppDom.v5.Controls
{
	using System.Drawing;
	using System.Windows.Forms;
	using Elrora.Shared;
	using Infragistics.Win.UltraWinTabControl;
	using System;

	public class PrimaryTabControl : UltraTabControl
	{
		public PrimaryTabControl()
		{
			this.TabPadding = new Size(15, 6);
			BackColor = Color.Transparent;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (DesignMode) return;

			Font = SizedLabel.DetermineFont(this, SizeableFontSize.Normal);
			foreach (UltraTab tab in this.Tabs)
			{
				tab.TabPage.Font = SizedLabel.DetermineFont(tab.TabPage, SizeableFontSize.VeryLarge);
			}

		}
		
	}
}
