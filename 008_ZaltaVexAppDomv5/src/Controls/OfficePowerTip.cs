/*
 * Power tip whose fill, gradient, text and border colours are set in code rather than by the
 * designer. Normally they are the Office 2010 tooltip colours; when UseErrorColors is set they are
 * fixed RGB values. UpdateColors writes the base properties directly. It runs at construction, on
 * each UseErrorColors assignment and on every DomApplication.OptionsChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;

using Elrora.Shared;

namespace ZaltaVex.AppDom.v5.Controls
{
	public class OfficePowerTip : PowerTip
	{
		public OfficePowerTip()
		{ 
			UpdateColors();
			DomApplication.OptionsChanged += new EventHandler(DomApplication_OptionsChanged);
		}

		[Category("Appearance")]
		[DefaultValue(false)]
		public bool UseErrorColors
		{
			get { return _useErrorColors; }
			set
			{
				_useErrorColors = value;
				UpdateColors();
			}
		}

		/// <summary>
		/// These hide the base colour properties with plain auto-properties. A value assigned
		/// through an OfficePowerTip reference is stored here and never reaches the base tip, so
		/// only UpdateColors changes the colours that are used.
		/// </summary>
		[Browsable(false)]
		public new Color Color { get; set; }
		[Browsable(false)]
		public new Color GradientColor { get; set; }
		[Browsable(false)]
		public new Color ForeColor { get; set; }
		[Browsable(false)]
		public new Color BorderColor { get; set; }

		protected void UpdateColors()
		{
			if (_useErrorColors)
			{
				base.Color = Color.FromArgb(255, 226, 160);
				base.GradientColor = Color.FromArgb(255, 240, 205);
				base.ForeColor = Color.Black;
				base.BorderColor = Color.FromArgb(158, 129, 61);
				// Returns early so the colour-table values below do not overwrite the error
				// colours.
				return;
			}

			
			base.Color = Office2010ColorTable.Colors.ToolTipGradientDark;
			base.GradientColor = Office2010ColorTable.Colors.ToolTipGradientLight;
			base.ForeColor = Office2010ColorTable.Colors.ToolTipForecolor;
			base.BorderColor = Office2010ColorTable.Colors.ToolTipBorder;
		}

		private void DomApplication_OptionsChanged(object sender, System.EventArgs e)
		{
			UpdateColors();
		}

		private bool ShouldSerializeColor()
		{
			return false;
		}

		private bool ShouldSerializeGradientColor()
		{
			return false;
		}

		private bool ShouldSerializeForeColor()
		{
			return false;
		}

		private bool ShouldSerializeBorderColor()
		{
			return false;
		}

		private bool _useErrorColors;
	}
}
