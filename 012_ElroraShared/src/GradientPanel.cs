using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

namespace Elrora.Shared
{
	//
	// A Panel that supports gradients. The old control this was based on 
	// required us to overide OnPaint, but the main reason was because it 
	// was handling painting with GDI and double buffering the entire panel.
	// WinForms already double buffers controls, and usually only the 
	// contents of the panel would be redrawn (for example, when adding a 
	// new control to the panel).
	//
	// Therefore, all painting is now handled via GDI+ (instead of combining 
	// GDI and GDI+ and then double buffering manually). Hopefully this will 
	// mean less flickering and better performance.
	//
	// The gradient rendering also consumed a lot of resources. After some 
	// testing, it appears that we can cache gradients and save a lot of cycles. 
	// The performance issue can be illustrated nicely via Zero Voyager. When 
	// the area where our navigator lived was redrawn, our solution was to 
	// redraw the parent backround (TabControl). This lead to the gradient 
	// control redrawining the gradient on every mouse over a control event. 
	// Ouch! Caching the gradient still enabled us to hover over the control at 
	// about 31% CPU utilization versus about 43%.
	//
	public class GradientPanel : BufferedPanel
	{
		private Color _backColor2;
		private float _gradientAngle;
		private GradientStyle _gradientStyle;
		/// <summary>
		/// Percentages of the client size. At 100 in both axes the gradient spans the client area
		/// exactly.
		/// </summary>
		private Point _scale = new Point(100, 100);
		private Point _gradientOffset;

		private Image _image;
		private Point _imageOffset;

		private bool _renderGlass;
		private Color _glassColor;
		private float _glassCoverage = 0.5f;
		private float _glassAlpha = 0.5f;

		private BufferedGraphics _cached;

		//
		// ctor.
		//
		public GradientPanel()
		{
			// Let GDI+ handle the one and only paint because we
			// draw very little in the WM_PAINT message handler
			// (FillRect seemsto cause flickering).
			SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw, true);
		}

		protected override void Dispose(bool disposing)
		{
			// The cached buffer holds GDI resources of its own and must be released along with the
			// control.
			base.Dispose(disposing);
			if (_cached != null)
			{
				_cached.Dispose();
				_cached = null;
			}
		}

		// <summary>
		//   Gets or sets the colour of the right side of the panel
		//   (if two colour fill is selected.
		// </summary>
		[Category("Appearance")]
		public virtual Color BackColor2
		{
			get
			{
				// An unset second colour falls back to BackColor, which turns any gradient into a
				// solid fill.
				if (_backColor2 == Color.Empty)
					return BackColor;

				return _backColor2;
			}
			set
			{
				_backColor2 = value;
				InvalidateCache();
			}
		}

		[Description("The angle of the gradient."), DefaultValue(0f), NotifyParentProperty(true), Category("Appearance")]
		public virtual float GradientAngle
		{
			get { return _gradientAngle; }
			set { _gradientAngle = value; InvalidateCache(); }
		}

		[Description("Where BackColor2 peaks along a linear gradient, from 0 to 1."), DefaultValue(1f), NotifyParentProperty(true), Category("Appearance")]
		public float GradientFocus
		{
			get { return _gradientFocus; }
			set { _gradientFocus = value; InvalidateCache(); }
		}
		private float _gradientFocus = 1f;

		[Category("Appearance"), DefaultValue(GradientStyle.Linear), NotifyParentProperty(true), Description("Style of gradient to use.")]
		public GradientStyle GradientStyle
		{
			get { return _gradientStyle; }
			set { _gradientStyle = value; InvalidateCache(); }
		}

		[Category("Appearance"), NotifyParentProperty(true), Description("Offset of the starting point of the gradient.")]
		public Point GradientOffset
		{
			get { return _gradientOffset; }
			set { _gradientOffset = value; InvalidateCache(); }
		}

		[Category("Appearance"), NotifyParentProperty(true), Description("Amount to scale the gradient.")]
		public Point GradientScale
		{
			get { return _scale; }
			set { _scale = value; InvalidateCache(); }
		}

		[Category("Appearance"), DefaultValue(null), NotifyParentProperty(true), Description("An image to display on the panel.")]
		public Image Image
		{
			get { return _image; }
			set { _image = value; InvalidateCache(); }
		}

		[Category("Appearance"), NotifyParentProperty(true), Description("Offset of the image.")]
		public Point ImageOffset
		{
			get { return _imageOffset; }
			set { _imageOffset = value; InvalidateCache(); }
		}

		[DefaultValue(false), Category("Appearance")]
		public bool RenderGlass
		{
			get { return _renderGlass; }
			set
			{
				// Comparing first avoids throwing away the cache for an unchanged value.
				if (_renderGlass != value)
				{
					_renderGlass = value;
					InvalidateCache();
				}
			}
		}

		[Category("Appearance")]
		public Color GlassColor
		{
			get { return _glassColor == Color.Empty ? Color.White : _glassColor; }
			set
			{
				if (_glassColor != value)
				{
					_glassColor = value;
					InvalidateCache();
				}
			}
		}

		[DefaultValue(0.5f), Category("Appearance")]
		public float GlassCoverage
		{
			get { return _glassCoverage; }
			set
			{
				if (_glassCoverage != value)
				{
					_glassCoverage = value;
					InvalidateCache();
				}
			}
		}

		[DefaultValue(0.5f), Category("Appearance")]
		public float GlassAlpha
		{
			get { return _glassAlpha; }
			set
			{
				if (_glassAlpha != value)
				{
					_glassAlpha = value;
					InvalidateCache();
				}
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The buffer is sized from the client area, so any resize needs a new one.
			InvalidateCache();
		}

		

		//
		// Handle all of the painting for this control via GDI+. All of our 
		// rendering is cached, so drawing is as fast as DrawBitmap or possibly 
		// even faster.
		//
		protected override void OnPaint(PaintEventArgs e)
		{
			// If we have cached graphics, they are invalid or we have 
			// never drawn them before, draw them
			BufferedGraphics graphics = _cached ?? CreateBufferedGraphics();

			// CreateBufferedGraphics can return null, so protect against 
			// this.
			if (graphics != null)
			{
				// The BufferedGraphics class handles double buffering, 
				// blitting and it's buffer will be destroyed when this 
				// control is disposed.
				graphics.Render(e.Graphics);
			}
			else
				base.OnPaint(e);

			// The image is not part of the cache. It is drawn over it on every paint.
			if (_image != null)
				e.Graphics.DrawImage(_image, _imageOffset);
		}

		protected virtual bool NeedsBufferedGraphics()
		{
			// This needs a second colour or glass, no BackgroundImage, and a nonzero size.
			return (BackgroundImage == null && (ShouldSerializeBackColor2() || _renderGlass) && Width > 0 && Height > 0);
		}

		protected virtual BufferedGraphics CreateBufferedGraphics()
		{
			// Determine dimensions needed to render the gradient consistently
			// 
			// Ideally, we would want to render the gradient once and then be 
			// able to paint any part of it. WinForm provides BufferedGraphics, 
			// which we will use, but they require us to create a Graphics 
			// instance. Since we can't use the graphics received during 
			// Paint, we won't have the dimensions to create the graphics yet.
			// We'll just use a view of the client rectangle.
			Rectangle r = ResolveCachedDimensions();

			try
			{
				// System.ComponentModel.Win32Exception will be thrown if there 
				// is not enough memory to allocate a buffer of this size. The 
				// default maximum buffer size is the size of the primary 
				// monitor. We can reset the maxium buffer size by setting the 
				// MaximumBuffer property on BufferedGraphicsManager.Current.

				// This code ensures that we have a large enough buffer to do 
				// the rendering.
				EnsureMaximumBuffer(r);

				//
				// we're going to use BufferedGraphics to cache the rendering 
				// because it automatically does double buffering, blitting 
				// and allocates its own bitmap buffer (handles to GDI 
				// DeviceContexts behind the scenes).
				//

				BufferedGraphics graphics;
				using (Graphics d = CreateGraphics())
				{
					// Allocate a region large enough to encompass our offsets.
					graphics = BufferedGraphicsManager.Current.Allocate(d, new Rectangle(0, 0, r.Width, r.Height));

					// Cache it for Paint
					BufferedGraphics cached = Interlocked.Exchange(ref _cached, graphics);
					if (cached != null)
						cached.Dispose();
				}

				// BufferedGraphics encapsulates a Graphics instance -- 
				// this graphics instance is buffered. We'll do all 
				// rendering on the backbuffer; when Paint is called 
				// later, this the backbuffer (bitmap) will be drawn 
				// against the Graphics that Paint passes in.
				Graphics g = graphics.Graphics;

				// This helps GDI+ draw quickly, but may have a 
				// visual impact if we allow the user to rotate 
				// images.
				g.SmoothingMode = SmoothingMode.HighSpeed;

				// If our parent is a BufferedPanel, paint its background 
				// against this control's buffer.
				if (Parent is BufferedPanel && PaintFakeBackground)
				{
					((BufferedPanel)Parent).PaintFakeParentBackground(new PaintEventArgs(g, ClientRectangle), this);
				}

				// Paint the entire background first when the gradient may not 
				// cover the whole client area.
				if (_scale.X < 100 || _scale.Y < 100 || !_gradientOffset.IsEmpty || _gradientStyle == GradientStyle.Radial || !ShouldSerializeBackColor2())
				{
					// These cases leave part of the client area outside the gradient: a smaller or
					// shifted rectangle, the corners outside a radial ellipse, or no second colour
					// at all.
					base.OnPaint(new PaintEventArgs(g, ClientRectangle));
				}

				// Draw the gradient that we just created
				DrawGradient(g, r);
				// Order matters here: the overlay goes over the gradient, and the glass goes over
				// both.
				DrawOverlay(g, r);
				DrawGlass(g, r);

				return graphics;
			}
			catch (Win32Exception)
			{
				// If we failed, just let WinForms handle the repainting.
			}

			// This is reached only after a Win32Exception. OnPaint then falls back to base
			// painting.
			return null;
		}

		protected virtual void DrawOverlay(Graphics graphics, Rectangle rectangle)
		{
			// Gradient panel has finished drawing
 			// derived classes can do custom drawing with this method
			return;
		}

		protected void DrawGlass(Graphics g, Rectangle r)
		{
			if (!_renderGlass)
				return;

			// Height 200 at coverage 0.5 gives a 100-pixel band from the top. A coverage that
			// yields zero height makes LinearGradientBrush throw on the empty rectangle.
			Rectangle glassRect = new Rectangle(0, 0, Width, (int)(Height * _glassCoverage));
			// At angle 90, alpha fades from top to bottom. At GlassAlpha 0.5 it runs from 127 down
			// to 24 (0x30 × 0.5). A negative alpha, or one above about 5.3, makes Color.FromArgb
			// throw.
			using (LinearGradientBrush glass = new LinearGradientBrush(glassRect, Color.FromArgb((int)Math.Min(255, _glassAlpha * 255), GlassColor), Color.FromArgb((int)(0x30 * _glassAlpha), GlassColor), /* 0x30 = 48 */ 90, false))
				g.FillRectangle(glass, glassRect);
		}

		//
		// Draw the initial gradient. Note that this method should never
		// be used directly. Instead, the Paint method should be used.
		//
		protected void DrawGradient(Graphics g, Rectangle r)
		{
			switch (_gradientStyle)
			{
					// Do nothing.
				case GradientStyle.None:
					break;

				case GradientStyle.Linear:
					// r carries the scale and offset, so the gradient runs across that rectangle
					// rather than the client area.
					using (LinearGradientBrush lgb = new LinearGradientBrush(r, BackColor, BackColor2, _gradientAngle, false))
					{
						// Allow our gradients to be infinitely large (technically,
						// as big as we can make the LinearGradientBrush).
						lgb.WrapMode = WrapMode.TileFlipXY;
						lgb.SetBlendTriangularShape(_gradientFocus);

						// Render the gradient.					
						g.FillRectangle(lgb, r);
					}
					break;

				case GradientStyle.Reflected:
					using (LinearGradientBrush lgb = new LinearGradientBrush(r, BackColor, BackColor2, _gradientAngle, false))
					{
						// Allow our gradients to be infinitely large (technically,
						// as big as we can make the LinearGradientBrush).
						lgb.WrapMode = WrapMode.TileFlipXY;

						// Create reflective colouring
						ColorBlend blend = new ColorBlend(3);
						// The colours mirror around the midpoint, with BackColor at both ends and
						// BackColor2 at 0.5.
						blend.Colors = new Color[] { BackColor, BackColor2, BackColor };
						blend.Positions = new float[] { 0f, 0.5f, 1f };

						lgb.InterpolationColors = blend;

						g.FillRectangle(lgb, r);
					}
					break;

				case GradientStyle.Radial:
					using (GraphicsPath path = new GraphicsPath())
					{
						// The ellipse is inscribed in r. BackColor2 at its centre fades to
						// BackColor at its edge, and the corners keep whatever was painted before.
						path.AddEllipse(r);

						using (PathGradientBrush brush = new PathGradientBrush(path))
						{
							brush.CenterColor = BackColor2;
							brush.SurroundColors = new Color[] { BackColor };

							g.FillPath(brush, path);
						}

					}
					break;
			}

		}

		//
		// Determines the size of rectangle we should cache. This function takes 
		// into account any gradient offsets and returns a rectangle that 
		// encompasses the client rectangle and offsets.
		//
		private Rectangle ResolveCachedDimensions()
		{
			// Start with the client rectangle
			Rectangle r = ClientRectangle;

			if (!_scale.IsEmpty)
			{
				// A zero component leaves that axis unchanged. Client 200x100 at scale (150, 50)
				// gives 300x50, with integer division truncating.
				if (_scale.X != 0)
					r.Width = r.Width * _scale.X / 100;
				if (_scale.Y != 0)
					r.Height = r.Height * _scale.Y / 100;
			}

			if (!_gradientOffset.IsEmpty)
			{
				// The offset moves only the gradient's origin. The width and height are unchanged.
				r.X += _gradientOffset.X;
				r.Y += _gradientOffset.Y;
			}

			// These will never be negative.
			if (r.Width < 0)
				r.Width = 1;

			// A negative scale produces a negative size, which is clamped to one pixel. A zero
			// size is left as it is.
			if (r.Height < 0)
				r.Height = 1;

			return r;
		}

		//
		// Throw out cached graphics or rendering bitmaps.
		//
		protected void InvalidateCache()
		{
			// The buffer is taken out before it is disposed, so _cached never refers to a disposed
			// buffer. Invalidate makes the next paint rebuild it.
			BufferedGraphics cached = Interlocked.Exchange(ref _cached, null);
			if (cached != null)
				cached.Dispose();

			Invalidate();
		}

		//
		// We could have a massive gradient, so we need to determine how much
		// space to reserve for that massive gradient. This method checks that.
		//
		private void EnsureMaximumBuffer(Rectangle r)
		{
			// MaximumBuffer belongs to the shared BufferedGraphicsManager.Current. This only ever
			// raises the limit, and the change applies to every buffered control in the
			// application domain.
			Size s = BufferedGraphicsManager.Current.MaximumBuffer;

			if (s.Width < r.Width)
				s.Width = r.Width;

			if (s.Height < r.Height)
				s.Height = r.Height;

			BufferedGraphicsManager.Current.MaximumBuffer = s;
		}

		// <summary>
		//   Code for ShouldSerialize and Reset.
		// </summary>
		private void ResetBackColor2()
		{
			_backColor2 = Color.Empty;
			InvalidateCache();
		}

		private bool ShouldSerializeBackColor2()
		{
			// A second colour equal to BackColor counts as unset, which also makes
			// CreateBufferedGraphics paint the background first.
			return _backColor2 != Color.Empty && _backColor2 != BackColor;
		}

		private bool ShouldSerializeGradientOffset()
		{
			return _gradientOffset != Point.Empty;
		}

		private void ResetGradientOffset()
		{
			_gradientOffset = Point.Empty;
			InvalidateCache();
		}

		private bool ShouldSerializeGradientScale()
		{
			return _scale.X != 100 || _scale.Y != 100;
		}

		private void ResetGradientScale()
		{
			_scale = new Point(100, 100);
			InvalidateCache();
		}

		private void ResetImage()
		{
			// Going through the property means the cache is invalidated as well.
			Image = null;
		}

		private bool ShouldSerializeImageOffset()
		{
			return _imageOffset != Point.Empty;
		}

		private void ResetImageOffset()
		{
			_imageOffset = Point.Empty;
		}
		private bool ShouldSerializeGlassColor()
		{
			// Empty and White both count as the default, because the getter reports Empty as
			// White.
			return _glassColor != Color.White && _glassColor != Color.Empty;
		}

		private void ResetGlassColor()
		{
			_glassColor = Color.Empty;
			InvalidateCache();
		}
	}
}
