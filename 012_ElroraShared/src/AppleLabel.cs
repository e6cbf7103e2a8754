/*
 * Draws label text twice in its own paint pass to give an embossed look: first in HighlightColor
 * shifted by HighlightOffset, then in the foreground color at the true position, so the highlight
 * shows only as a fringe. Both property setters repaint at once. The ShouldSerialize and Reset
 * pairs let the designer treat White and (0, 1) as the defaults. MakeStringFormat builds a fresh
 * text layout on every paint from the alignment, mnemonic, AutoSize and AutoEllipsis settings.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Elrora.Shared
{
	public class AppleLabel : SizedLabel
	{
		private Color _highlightColor = Color.White;
		private Point _highlightOffset = new Point(0, 1);

		public AppleLabel()
		{
			SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.CacheText |
				ControlStyles.OptimizedDoubleBuffer,
				true);

			BackColor = Color.Empty;
		}

		[Category("Appearance")]
		public Color HighlightColor
		{
			get { return _highlightColor; }
			set { _highlightColor = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Point HighlightOffset
		{
			get { return _highlightOffset; }
			set { _highlightOffset = value; Invalidate(); }
		}

		#region Underyling Win32 Control Overrides

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams result = base.CreateParams;

				// Totally prevent the unerlying control from being rendered.
				result.ClassName = null;

				return result;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			OnPaintBackground(e);

			using (StringFormat format = MakeStringFormat())
			{
				Color foreColor = ForeColor;
				// A disabled label keeps its own color but at alpha 128, about half opacity,
				// rather than switching to a system gray.
				if (!Enabled)
					foreColor = Color.FromArgb(128, ForeColor);

				using (SolidBrush highlightBrush = new SolidBrush(HighlightColor))
				{
					Rectangle bounds = ClientRectangle;
					// With the default offset (0, 1), the highlight copy lands one pixel below the
					// text. It is drawn first so the foreground pass covers all of it but the
					// lower edge.
					bounds.Offset(HighlightOffset);
					e.Graphics.DrawString(Text, Font, highlightBrush, bounds, format);
				}

				using (SolidBrush foreBrush = new SolidBrush(foreColor))
				{
					e.Graphics.DrawString(Text, Font, foreBrush, ClientRectangle, format);
				}
			}
		}

		#endregion

		#region Private Helper Methods

		private bool ShouldSerializeHighlightColor()
		{
			return _highlightColor != Color.White;
		}

		private void ResetHighlightColor()
		{
			HighlightColor = Color.White;
		}

		private bool ShouldSerializeHighlightOffset()
		{
			// This default must match both the field initializer and ResetHighlightOffset, so a
			// change to the default needs all three updated.
			return _highlightOffset.X != 0 || _highlightOffset.Y != 1;
		}

		private void ResetHighlightOffset()
		{
			HighlightOffset = new Point(0, 1);
		}

		private StringFormat MakeStringFormat()
		{
			StringFormat result = ImageEffects.AdjustFormatToAlignment(StringFormat.GenericTypographic, TextAlign);

			result.HotkeyPrefix = UseMnemonic ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
			
			// Don't clip text
			result.FormatFlags &= ~(StringFormatFlags.NoWrap | StringFormatFlags.LineLimit);
			result.FormatFlags |= StringFormatFlags.NoClip;

			// Handle Wrapping.
			if (AutoSize)
			{
				// Under AutoSize, LineLimit plus NoWrap keep the text on whole, unwrapped lines,
				// and trailing spaces count toward the measured width.
				result.FormatFlags |= StringFormatFlags.LineLimit;
				result.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
				
				// If auto sizing, we ignore the alignment options.
				result.LineAlignment = StringAlignment.Near;

				// If auto sizing, don't truncate text.
				result.FormatFlags |= StringFormatFlags.NoWrap;
			}
			else if (AutoEllipsis)
			{
				// Ellipsis trimming needs clipping to be allowed, so the NoClip flag set above is
				// taken off again.
				result.FormatFlags &= ~StringFormatFlags.NoClip;
				result.Trimming = StringTrimming.EllipsisCharacter;
			}

			return result;
		}

		#endregion
	}
}
