/*
 * Gradient panel whose back color follows the application options and which paints a dimpled
 * pattern over its gradient.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5 {
	public class DimpledPanel : Elrora.Shared.GradientPanel {
		public DimpledPanel() {
			UpdateColors();
			
			DomApplication.OptionsChanged += (sender, e) => UpdateColors();
		}
		
		private void UpdateColors() {
			// The static OptionsChanged subscription is not removed here, so this can run after
			// disposal and must return early.
			if(IsDisposed) return;
			
			BackColor = Toolbox.MdiClientColor;
			
			InvalidateCache();
		}
		
		protected override void DrawOverlay(Graphics graphics, Rectangle rectangle) {
			base.DrawOverlay(graphics, rectangle);
			
			Toolbox.PaintDimpledBackground(this, graphics, rectangle);
		}
		
		protected override bool NeedsBufferedGraphics() {
			return true;
		}
	}
}
