/*
 * Gives the dimpled panel a fixed dark gradient palette. The constructor sets two back colors, a
 * 90 degree angle and a light fore color. Each overridden property has a ShouldSerialize/Reset
 * pair that the designer finds by name, so only values that differ from these defaults are written
 * out.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5.Controls {
	public class DimpledDropBoxPanel : DimpledPanel {
		static readonly Color DefaultDropBackColor = Color.FromArgb(45, 50, 60);
		static readonly Color DefaultDropBackColor2 = Color.FromArgb(63, 69, 82);
		static readonly Color DefaultDropBackForeColor = Color.FromArgb(213, 214, 216);

		/// <summary>
		/// The base constructor has already set BackColor from the application options, so these
		/// assignments replace that color.
		/// </summary>
		public DimpledDropBoxPanel() {
			BackColor = DefaultDropBackColor;
			BackColor2 = DefaultDropBackColor2;
			GradientAngle = 90;
			ForeColor = DefaultDropBackForeColor;
		}
		
		public override Color BackColor {
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		
		private bool ShouldSerializeBackColor() {
			return BackColor != DefaultDropBackColor;
		}
		
		public override void ResetBackColor() {
			BackColor = DefaultDropBackColor;
		}

		public override Color BackColor2 {
			get { return base.BackColor2; }
			set { base.BackColor2 = value; }
		}
		
		private bool ShouldSerializeBackColor2() {
			return BackColor2 != DefaultDropBackColor2;
		}
		
		private void ResetBackColor2() {
			BackColor2 = DefaultDropBackColor2;
		}
		
		public override float GradientAngle {
			get { return base.GradientAngle; }
			set { base.GradientAngle = value; }
		}
		
		/// <summary>
		/// Compares against the same 90 used by the constructor and by ResetGradientAngle, so
		/// change all three together.
		/// </summary>
		private bool ShouldSerializeGradientAngle() {
			return GradientAngle != 90;
		}
		
		private void ResetGradientAngle() {
			GradientAngle = 90;
		}

		public override Color ForeColor {
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		private bool ShouldSerializeForeColor() {
			return ForeColor != DefaultDropBackForeColor;
		}

		public override void ResetForeColor() {
			ForeColor = DefaultDropBackForeColor;
		}
	}
}
