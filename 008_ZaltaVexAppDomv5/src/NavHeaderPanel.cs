/*
 * Header strip with a vertical gradient, a one-pixel border and a highlight line along the top and
 * left, showing a text label that is hidden while the header text is empty. A 5-pixel spacer
 * docked left keeps the text off the edge. Clicks on the label or the spacer are re-raised as this
 * panel's own Click. Colors come from the Office 2010 color table and are refreshed on
 * construction, on parent change and when application options change. The color and font
 * properties are hidden from the designer and never serialized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using Elrora.Shared;

namespace ZaltaVex.AppDom.v5 {
	public class NavHeaderPanel : Elrora.Shared.GradientPanel {
		public NavHeaderPanel() {
			_headerLabel = new AppleLabel();
			_headerLabel.Dock = DockStyle.Fill;
			_headerLabel.FontSize = SizeableFontSize.Size08;
			_headerLabel.TextAlign = ContentAlignment.MiddleLeft;
			_headerLabel.Visible = false;
			_headerLabel.BackColor = Color.Transparent;
			
			// Docked left behind the fill-docked label: WinForms docks from the back of the
			// z-order, so the spacer claims its 5 pixels before the label fills the rest.
			_buffer = new Panel();
			_buffer.Width = 5;
			_buffer.Dock = DockStyle.Left;
			_buffer.BackColor = Color.Transparent;
			
			Controls.Add(_headerLabel);
			Controls.Add(_buffer);
			
			GradientAngle = 90;
			
			DomApplication.OptionsChanged += (sender, e) => UpdateColors();
			UpdateColors();
			
			_headerLabel.Click += ChildClicked;
			_buffer.Click += ChildClicked;
		}
		
		readonly AppleLabel _headerLabel;
		readonly Control _buffer;

		[DefaultValue(90f)]
		public override float GradientAngle {
			get { return base.GradientAngle; }
			set { base.GradientAngle = value; }
		}
		
		[Browsable(true), Category("Appearance")]
		public string Header {
			get { return _headerLabel.Text; }
			set {
				_headerLabel.Text = value;
				_headerLabel.Visible = (value != null && value.Length > 0);
			}
		}
		
		[Category("Appearance"), DefaultValue(false)]
		public bool Bold {
			get { return _headerLabel.Bold; }
			set { _headerLabel.Bold = value; }
		}
		
		[Browsable(false)]
		public override Color ForeColor {
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		
		[Browsable(false)]
		public override Color BackColor {
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		
		[Browsable(false)]
		public override Color BackColor2 {
			get { return base.BackColor2; }
			set { base.BackColor2 = value; }
		}
		
		private Font _font;
		[Browsable(false)]
		public override Font Font {
			// The font is computed once a parent exists and is then cached; until then the base
			// font is returned.
			get {
				if(_font == null && Parent != null)
					_font = Elrora.Shared.SizedLabel.DetermineFont(this, SizeableFontSize.Size08, false, false);
					
				return _font ?? base.Font;
			}
			set {
				// Clearing the cache lets the next read compute the sized font again.
				_font = null;
				base.Font = value;
			}
		}

		protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e) {
			base.OnControlAdded(e);
			
			if(_buffer == null) return;  // This occurs while initializing this control
			
			// Keeping the spacer at the back of the z-order makes it dock before any control added
			// later, so it stays at the far left.
			_buffer.SendToBack();
		}
		
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			UpdateColors();
		}
		
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			
			using(var pen = new Pen(Infragistics.Win.Office2010ColorTable.Colors.TabSelectedBorderColor)) {
				// Width - 1 and Height - 1 keep the outline inside the client area; for a 100 by
				// 29 panel it spans x 0 to 99 and y 0 to 28.
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
			
			using(var pen = new Pen(Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight)) {
				// Draws a light line along the top and down the left edge, just inside the border.
				e.Graphics.DrawLine(pen, 1, 1, Width - 2, 1);
				e.Graphics.DrawLine(pen, 1, 2, 1, Height - 2);
			}
		}

		private void ChildClicked(object sender, EventArgs e) {
			OnClick(EventArgs.Empty);
		}
		
		private bool ShouldSerializeHeader() {
			return Header.Length > 0;
		}
		
		private bool ShouldSerializeForeColor() { return false; }
		private bool ShouldSerializeBackColor() { return false; }
		private bool ShouldSerializeBackColor2() { return false; }
		
		private bool ShouldSerializeFont() { return false; }
		
		private void UpdateColors() {
			BackColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
			BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark;

			// Only the Silver scheme gets different fore and highlight colors; every other scheme
			// takes the default branch.
			switch(Infragistics.Win.Office2010ColorTable.ColorScheme) {
				case Infragistics.Win.Office2010ColorScheme.Silver:
					ForeColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonForeColor;
					_headerLabel.HighlightColor = Infragistics.Win.Office2010ColorTable.Colors.TaskPaneNavigationArea;
					break;
				default:
					ForeColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonCaptionAreaActiveForeColor;
					_headerLabel.HighlightColor = Infragistics.Win.Office2010ColorTable.Colors.TearawayStrip;
					break;
			}
		}
	}
}
