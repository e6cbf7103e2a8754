/*
 * Draws a panel whose background is filled with PanelColor inside a path with rounded corners,
 * optionally outlined in BorderColor. Every appearance setter calls Invalidate, so OnPaint
 * rebuilds the paths from the current Radius, RoundTop and RoundBottom on each repaint. The
 * private ShouldSerialize and Reset methods follow the WinForms designer naming convention, so
 * only values that differ from the defaults are persisted.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elrora.Shared
{
	public class RoundedPanel : BufferedPanel
	{
		private bool _showBorder = false;
		private Color _panelColor = Color.Empty;
		private Color _borderColor = Color.Empty;
		private int _radius = 8;
		private bool _roundTop = true;
		private bool _roundBottom = true;

		public RoundedPanel()
		{
			// ResizeRedraw repaints on every size change because the path depends on Width and
			// Height, and SupportsTransparentBackColor allows the Transparent value that BackColor
			// reports.
			SetStyle( ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );

			ResetForeColor();
		}

		#region Appearance

		[Category("Appearance")]
		public virtual Color PanelColor
		{
			get 
			{ 
				// Color.Empty marks an unset color, which falls back to the system window color;
				// ResetPanelColor restores that state.
				if ( _panelColor != Color.Empty )
					return _panelColor;
				return System.Drawing.SystemColors.Window;
			}
			set
			{
				if ( value == _panelColor )
					return;
				_panelColor = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		public override Color BackColor
		{
			get
			{
				// Always reports Transparent; a value given to the setter is kept by the base
				// class but never returned here.
				return Color.Transparent;
			}
			set
			{
				base.BackColor = value;
			}
		}

		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}

			set
			{
				base.ForeColor = value;
			}
		}

		[Category("Appearance"),DefaultValue(false)]
		public bool ShowBorder
		{
			get
			{
				return _showBorder;
			}
			set
			{
				_showBorder = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		public virtual Color BorderColor
		{
			get 
			{ 
				if ( _borderColor != Color.Empty )
					return _borderColor;
				return System.Drawing.SystemColors.WindowFrame;
			}
			set
			{
				if ( value == _borderColor )
					return;
				_borderColor = value;
				Invalidate();
			}
		}

		[Category("Appearance"),DefaultValue(8)]
		public virtual int Radius
		{
			get 
			{ 
				return _radius;
			}
			set
			{
				_radius = value;
				Invalidate();
			}
		}

		private bool ShouldSerializeRadius()
		{
			return _radius != 8;
		}

		[Category("Appearance"),DefaultValue(true)]
		public bool RoundTop
		{
			get
			{
				return _roundTop;
			}
			set
			{
				_roundTop = value;
				Invalidate();
			}
		}

		[Category("Appearance"),DefaultValue(true)]
		public bool RoundBottom
		{
			get
			{
				return _roundBottom;
			}
			set
			{
				_roundBottom = value;
				Invalidate();
			}
		}

		#endregion

		#region Overrides

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// With no rounded edges, only the invalidated clip rectangle is filled and no border
			// is drawn.
			if ( !RoundTop && !RoundBottom )
			{
				using ( Brush bkgBrush = new SolidBrush(PanelColor) )
					e.Graphics.FillRectangle(bkgBrush,e.ClipRectangle);
			}
			else
			{
				Rectangle bounds = new Rectangle( 0, 0, Width, Height );
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				using ( Brush bkgBrush = new SolidBrush(PanelColor) )
				{
					using ( GraphicsPath gp = CreateRoundedPath( bounds, false ) )
						e.Graphics.FillPath(bkgBrush,gp);
				}
				if ( ShowBorder )
				{
					using ( GraphicsPath gp = CreateRoundedPath( bounds, true ) )
					{
						using ( Pen pen = new Pen(BorderColor) )
							e.Graphics.DrawPath(pen,gp);
					}
				}
			}
		}

		#endregion

		private GraphicsPath CreateRoundedPath( Rectangle r, bool forPen )
		{
			// Example: Radius 8 gives diameter 16; on a panel 100 wide the top-right arc box
			// starts at x 83 and ends at 99, the last visible column, because of the minus one.
			int diameter = _radius * 2;
			GraphicsPath gp = new GraphicsPath();

			if ( RoundTop && RoundBottom )
			{
				gp.AddArc(r.X,r.Y,diameter,diameter,180,90);
				// For the fill, the explicit straight edges lie one pixel beyond the arc boxes (Y
				// - 1, X - 1, Right, Bottom). For the pen they are left out, and GraphicsPath
				// joins consecutive arcs with straight lines itself.
				if ( !forPen )
					gp.AddLine(r.X + _radius, r.Y - 1, r.Right - _radius - 1, r.Y - 1);

				gp.AddArc(r.Right - diameter - 1,r.Y,diameter,diameter,270,90);
				if ( !forPen )
					gp.AddLine(r.Right, r.Y + _radius, r.Right, r.Bottom -_radius);

				gp.AddArc(r.Right - diameter - 1,r.Bottom - diameter - 1,diameter,diameter,0,90);
				if ( !forPen )
					gp.AddLine(r.Right - _radius - 1 , r.Bottom, r.X + _radius, r.Bottom);

				gp.AddArc(r.X,r.Bottom - diameter - 1,diameter,diameter,90,90);
				if ( !forPen )
					gp.AddLine(r.X - 1, r.Bottom - _radius - 1, r.X - 1, r.Y + _radius);
			}
			else if ( RoundTop )
			{
				gp.AddArc(r.X,r.Y,diameter,diameter,180,90);
				if ( !forPen )
					gp.AddLine(r.X + _radius, r.Y - 1, r.Right - _radius - 1, r.Y - 1);
				gp.AddArc(r.Right - diameter - 1,r.Y,diameter,diameter,270,90);
				if ( !forPen )
				{
					// The fill squares off the bottom corners by running down the right edge,
					// across Bottom and up X - 1 to the start of the top-left arc.
					gp.AddLine(r.Right, r.Y + _radius, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.X - 1, r.Bottom);
					gp.AddLine(r.X - 1, r.Bottom, r.X - 1, r.Y + _radius);
				}
			}
			else if ( RoundBottom )
			{
				if ( !forPen )
				{
					gp.AddLine(r.X - 1, r.Y - 1, r.Right, r.Y - 1);
					gp.AddLine(r.Right, r.Y - 1, r.Right, r.Bottom - _radius );
				}

				gp.AddArc(r.Right - diameter - 1,r.Bottom - diameter - 1,diameter,diameter,0,90);
				if ( !forPen )
					gp.AddLine(r.Right - _radius - 1 , r.Bottom, r.X + _radius, r.Bottom);

				gp.AddArc(r.X,r.Bottom - diameter - 1,diameter,diameter,90,90);
				if ( !forPen )
					gp.AddLine(r.X - 1, r.Bottom - _radius - 1, r.X - 1, r.Y);
			}

			// Joins the last segment back to the first point of the figure.
			gp.CloseAllFigures();
			return gp;
		}

		private bool ShouldSerializePanelColor()
		{
			return _panelColor != Color.Empty && _panelColor != System.Drawing.SystemColors.Window;
		}

		private void ResetPanelColor()
		{
			PanelColor = Color.Empty;
			Invalidate();
		}

		private bool ShouldSerializeBackColor()
		{
			return false;
		}

		private bool ShouldSerializeForeColor()
		{
			// The constructor calls ResetForeColor, making WindowText the default that is not
			// written.
			return ForeColor != System.Drawing.SystemColors.WindowText;
		}

		private void ResetForeColor()
		{
			ForeColor = System.Drawing.SystemColors.WindowText;
		}

		private bool ShouldSerializeBorderColor()
		{
			return _borderColor != Color.Empty && _borderColor != System.Drawing.SystemColors.WindowFrame;
		}

		private void ResetBorderColor()
		{
			BorderColor = Color.Empty;
			Invalidate();
		}
	}
}
