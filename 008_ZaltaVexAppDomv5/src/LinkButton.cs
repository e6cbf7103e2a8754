/*
 * UltraButton styled as a hyperlink, with a hand cursor, left-aligned text, no outline or border,
 * hot tracking on and OS themes off. UseButtonHoverStyle switches between the link look, which
 * underlines on hover, and a flat button look with highlight colors. UpdateColors reapplies the
 * hover appearance whenever that flag, the parent or the application options change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

using Elrora.Shared;

namespace ZaltaVex.AppDom.v5 {
	public class LinkButton : Infragistics.Win.Misc.UltraButton {
		public LinkButton() {
			Cursor = Cursors.Hand;
			
			ButtonStyle = Infragistics.Win.UIElementButtonStyle.ScaleGlyph;
			ShowOutline = false;
			
			Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
			
			UseHotTracking = DefaultableBoolean.True;
			Appearance.BorderColor = Color.Transparent;
			UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			
			// UpdateColors is not called in the constructor, so hover colors are first applied
			// when the control gets a parent, when the flag is set or when the options change.
			DomApplication.OptionsChanged += (o, e) => UpdateColors();
		}
		
		[DefaultValue(typeof(Cursor), "System.Windows.Forms.Cursors.Hand")]
		public override Cursor Cursor {
			get { return base.Cursor; }
			set { base.Cursor = value; }
		}
		
		private bool _useButtonHoverStyle;
		[DefaultValue(false)]
		public bool UseButtonHoverStyle {
			get { return _useButtonHoverStyle; }
			set {
				_useButtonHoverStyle = value;
				
				if(_useButtonHoverStyle) {
					ButtonStyle = UIElementButtonStyle.FlatBorderless;
				} else {
					ButtonStyle = UIElementButtonStyle.ScaleGlyph;
				}
				
				UpdateColors();
			}
		}
		
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			
			UpdateColors();
		}

		protected override void WndProc(ref Message m) {
			// When the filter reports that it handled the message, returning here skips the base
			// handler entirely.
			if(SystemHandCursorFilter.PreFilterMessage(ref m)) return;
			base.WndProc(ref m);
		}
		
		private void UpdateColors() {
			// Colors are assigned only when UseAppStyling is on, while the underline setting below
			// applies either way.
			if(UseAppStyling) {
				Appearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaSelectedItemGradientDark;
			}
			
			if(!_useButtonHoverStyle) {
				HotTrackAppearance.FontData.Underline = DefaultableBoolean.True;

				if(UseAppStyling) {
					HotTrackAppearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaSelectedItemGradientLight;
					HotTrackAppearance.BackColor = Color.Empty;
					HotTrackAppearance.BorderColor = Color.Empty;
				}
			} else {
				HotTrackAppearance.FontData.Underline = DefaultableBoolean.False;

				if(UseAppStyling) {
					HotTrackAppearance.ForeColor = Office2010ColorTable.Colors.EditorForeColor;
					HotTrackAppearance.BackColor = Office2010ColorTable.Colors.ButtonHighlightGradientLight;
					HotTrackAppearance.BorderColor = Office2010ColorTable.Colors.ButtonHighlightBorderColor;
				}
			}
		}
		
		private bool ShoulSerializeCursor() {
			return Cursor != Cursors.Hand;
		}
		
		private void ResetCursor() {
			Cursor = Cursors.Hand;
		}
	}
}
