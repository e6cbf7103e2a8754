/*
 * Flat, borderless UltraButton without OS themes whose normal and hot-tracked text colors come
 * from the Office 2010 color table, set at construction and again whenever application options
 * change.
 */
using Infragistics.Win;

using Elrora.Shared;

namespace ZaltaVex.AppDom.v5 {
	public class OfficeButton : Infragistics.Win.Misc.UltraButton {
		public OfficeButton() {
			UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			ButtonStyle = UIElementButtonStyle.FlatBorderless;
			
			DomApplication.OptionsChanged += (o, e) => UpdateColors();
			UpdateColors();
		}
		
		private void UpdateColors() {
			Appearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaSelectedItemGradientDark;
			HotTrackAppearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaSelectedItemGradientLight;
		}
	}
}
