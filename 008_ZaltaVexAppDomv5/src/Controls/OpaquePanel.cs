/*
 * Panel that turns off the framework's background erase and fills the area being painted with
 * BackColor itself in OnPaint.
 */
namespace ZaltaVex.AppDom.v5.Controls
{
	using System.Drawing;
	using System.Windows.Forms;

	public class OpaquePanel : Panel
	{
		public OpaquePanel()
		{
			SetStyle(ControlStyles.Opaque, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using(SolidBrush br = new SolidBrush(BackColor))
			{
				// Filling only ClipRectangle repaints just the invalidated part of the panel.
				e.Graphics.FillRectangle(br, e.ClipRectangle);
			}
		}
	}
}
