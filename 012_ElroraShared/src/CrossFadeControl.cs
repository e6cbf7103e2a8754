/*
 * Animates a cross-fade between two bitmaps by drawing the new image and laying the old one over
 * it with an alpha that a timer lowers from 1 toward 0. Fade stores the pair, picks the step size
 * and starts the timer. Each tick lowers _percent and repaints until the value drops below zero;
 * then Stop releases the bitmaps and, unless told not to, hides the control and raises Finished.
 * Once passed in, both bitmaps are disposed by the control when they are replaced, stopped or
 * disposed.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System;

namespace Elrora.Shared
{
	public class CrossFadeControl : Control
	{
		#region Fields

		private bool _dontAutoHide;

		#endregion

		#region Events

		public event EventHandler Finished;
		protected virtual void OnFinished(EventArgs e)
		{
			if (Finished != null)
				Finished(this, e);
		}

		#endregion

		/// <summary>
		/// Identity color matrix; later code changes only element [3, 3], the alpha scale.
		/// </summary>
		private float[][] _identity = new float[][] 
			{ 
				new float[] {1, 0, 0, 0, 0}, 
				new float[] {0, 1, 0, 0, 0}, 
				new float[] {0, 0, 1, 0, 0}, 
				new float[] {0, 0, 0, 1, 0}, 
				new float[] {0, 0, 0, 0, 1} 
			};

		private Bitmap _from;
		private Bitmap _to;
		/// <summary>
		/// _percent is the opacity of the old image, starting at 1; _faderStep is subtracted from
		/// it on each tick.
		/// </summary>
		private float _percent;
		private float _faderStep;
		private Timer _timer;
		private ColorMatrix _fadeMatrix;
		private ImageAttributes _imageAttributes;

		public CrossFadeControl()
		{
			Visible = false;

			SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.Opaque |
				ControlStyles.AllPaintingInWmPaint, true);

			_timer = new Timer();
			_timer.Tick += new EventHandler(_timer_Tick);

			_fadeMatrix = new ColorMatrix(_identity);
			_imageAttributes = new ImageAttributes();
		}



		#region Disposed implementation

		private Rectangle _renderRectangle;
		/// <summary>
		/// Off-screen frame in which the composite is built. It outlives Stop so the last frame
		/// keeps painting, and OnResize drops it so it is rebuilt at the new size.
		/// </summary>
		private Bitmap _fadeBitmap;

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			ReleaseBitmaps();

			if (_imageAttributes != null)
			{
				_imageAttributes.Dispose();
				_imageAttributes = null;
			}

			if (_fadeBitmap != null)
			{
				_fadeBitmap.Dispose();
				_fadeBitmap = null;
			}

			_timer.Stop();
			_timer.Dispose();
		}

		#endregion

		private void ReleaseBitmaps()
		{
			if (_from != null)
				_from.Dispose();

			if (_to != null)
				_to.Dispose();

			_from = null;
			_to = null;
		}

		#region Public Methods

		public void Fade(Bitmap from, Bitmap to, int milliseconds, bool dontAutoHide)
		{
			if (from == null)
				throw new ArgumentNullException("from");

			if (InvokeRequired)
			{
				BeginInvoke(new FadeDelegate(Fade), from, to, milliseconds);
				return;
			}

			// An old bitmap is disposed only if it is not being passed in again as either of the
			// new images.
			if (_from != null && _from != from && _from != to)
				_from.Dispose();

			if (_to != null && _to != to && _to != from)
				_to.Dispose();
			
			_from = from;
			_to = to;
			_percent = 1;

			// With a null to, no timer runs, and OnPaint shows the from image unchanged.
			if (_to != null)
			{
				// This is in pixel units
				_renderRectangle = new Rectangle(0, 0, from.Width, from.Height);

				// Aims for 50 steps of 0.02, so 1000 ms gives a 20 ms interval. Below 150 ms the
				// interval would be 2 or less, so the timer runs at 5 ms and the step grows
				// instead: 100 ms gives 0.05 per tick, which is 20 ticks of 5 ms.
				int interval = milliseconds / 50;
				if (interval <= 2)
				{
					_timer.Interval = 5;
					_faderStep = 5f / milliseconds;
				}
				else
				{
					_faderStep = .02F;
					_timer.Interval = interval;
				}

				_timer.Start();
			}
			else if (_from == null)
			{
				Hide();
				OnFinished(EventArgs.Empty);
			}

			_dontAutoHide = dontAutoHide;

			// Make sure the control gets painted, but don't paint the background
			Invalidate();

			Show();
			BringToFront();
		}

		public void Fade(Bitmap from, Bitmap to, int milliseconds)
		{
			Fade(from, to, milliseconds, false);
		}

		public void Stop()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(Stop));
				return;
			}

			_timer.Stop();
			ReleaseBitmaps();

			// With dontAutoHide the control stays visible and keeps painting its last composite
			// frame, and Finished is not raised.
			if (!_dontAutoHide)
			{
				Hide();
				OnFinished(EventArgs.Empty);
			}

			_dontAutoHide = false;
		}

		#endregion

		#region Message Handling

		protected override void OnPaint(PaintEventArgs e)
		{
			if (_from != null)
			{
				if (_to == null)
				{
					e.Graphics.DrawImage(_from, 0, 0);
					return;
				}

				if (_fadeBitmap == null)
					_fadeBitmap = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);

				using (Graphics g = Graphics.FromImage(this._fadeBitmap))
				{
					// Draw the new version
					g.DrawImage(_to, _renderRectangle, 0, 0, _to.Width, _to.Height, GraphicsUnit.Pixel);

					// Scaling alpha by _percent makes the old image fade out over the new one,
					// which is already drawn underneath.
					_fadeMatrix[3, 3] = _percent;
					_imageAttributes.ClearColorMatrix();
					_imageAttributes.SetColorMatrix(_fadeMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

					g.DrawImage(_from, _renderRectangle, 0, 0, _to.Width, _to.Height, GraphicsUnit.Pixel, _imageAttributes);
				}

				e.Graphics.DrawImage(_fadeBitmap, 0, 0);
			}
			else if (_fadeBitmap != null)
				e.Graphics.DrawImage(_fadeBitmap, 0, 0);
			else
				base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			if (_fadeBitmap != null)
				_fadeBitmap.Dispose();

			_fadeBitmap = null;
		}

		private delegate void FadeDelegate(Bitmap from, Bitmap to, int milliseconds);

		private void _timer_Tick(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(_timer_Tick), sender, e);
				return;
			}

			// A value landing exactly on 0 neither repaints nor stops; the next tick takes it
			// below zero and ends the fade.
			_percent -= this._faderStep;
			if (_percent > 0)
				Invalidate(false);
			else if (_percent < 0)
				Stop();
		}

		#endregion
	}
}
