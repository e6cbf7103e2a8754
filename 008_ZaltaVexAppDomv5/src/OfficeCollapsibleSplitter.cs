/*
 * Collapsible splitter with a transparent background and a hot-track colour from the Office 2010
 * colour table. Both are set at construction and again on each DomApplication.OptionsChanged, and
 * neither is written by the designer.
 */
namespace ZaltaVex.AppDom.v5
{
	using Infragistics.Win;
	using System.Drawing;
	using Elrora.Shared;

	public class OfficeCollapsibleSplitter : CollapsibleSplitter
	{
		public OfficeCollapsibleSplitter()
		{
			UpdateColors();
			DomApplication.OptionsChanged += (o, e) => UpdateColors();
		}
				
		private bool ShouldSerializeHotTrackColor()
		{
			return false;
		}

		private bool ShouldSerializeBackColor()
		{
			return false;
		}

		private void UpdateColors()
		{
			HotTrackColor = Office2010ColorTable.Colors.ButtonCheckedGradientDark;
			BackColor = Color.Transparent;
		}
	}
}
