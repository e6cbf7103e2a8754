using System.Drawing;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// A separator line; beveled, it is drawn as a Shadow line with a Highlight line beside it.
	/// </summary>
	public class Line : Control
	{
		public Line()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		public bool Beveled { get; set; }
		public Color Highlight { get; set; } = SystemColors.ControlLightLight;
		public Color Shadow { get; set; } = SystemColors.ControlDark;
		public Orientation Orientation { get; set; } = Orientation.Horizontal;

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Pen shadow = new Pen(Beveled ? Shadow : ForeColor))
			using (Pen highlight = new Pen(Highlight))
			{
				if (Orientation == Orientation.Horizontal)
				{
					e.Graphics.DrawLine(shadow, 0, 0, Width, 0);
					if (Beveled)
						e.Graphics.DrawLine(highlight, 0, 1, Width, 1);
				}
				else
				{
					e.Graphics.DrawLine(shadow, 0, 0, 0, Height);
					if (Beveled)
						e.Graphics.DrawLine(highlight, 1, 0, 1, Height);
				}
			}
		}
	}
}
