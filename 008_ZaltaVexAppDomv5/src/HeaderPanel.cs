/*
 * Rounded panel with a radius fixed at 3 that shows an optional header label at its top-left and
 * keeps its other child controls drawn above that label. UpdateColors sets the panel, text and
 * label highlight colours from the Office 2010 colour table, choosing the palette by IsLight and
 * by whether the scheme is Managed. It runs at construction, when IsLight changes, when the parent
 * changes and on DomApplication.OptionsChanged.
 */
namespace ZaltaVex.AppDom.v5
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Elrora.Shared;

	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;

	public class HeaderPanel : RoundedPanel
	{
		private readonly AppleLabel _headerLabel;
		private bool _isLight;
		/// <summary>
		/// Cached result of SizedLabel.DetermineFont; null means the next read of Font computes it
		/// again.
		/// </summary>
		private Font _font;

		public HeaderPanel()
		{
			_headerLabel = new AppleLabel
			{
				FontSize = SizeableFontSize.Normal,
				TextAlign = ContentAlignment.MiddleLeft,
				Visible = false,
			};
			
			base.Radius = 3;
			
			base.Controls.Add(_headerLabel);
			DomApplication.OptionsChanged += (sender, e) => UpdateColors();
			base.BackColor = Color.Transparent;
			UpdateColors();
			// Clicks on the label are raised as clicks on the panel, because the label fills the
			// panel from a small top-left inset.
			_headerLabel.Click += (o, e) => OnClick(EventArgs.Empty);
		}

		[Browsable(false)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		[Browsable(false)]
		public override Font Font
		{
			get
			{
				if(_font == null) _font = SizedLabel.DetermineFont(this, SizeableFontSize.Large);
				return _font ?? base.Font;
			}
			// Clearing the cache makes the next read call DetermineFont again, so the assigned
			// font is returned only when DetermineFont yields null.
			set 
			{ 
				_font = null;
				base.Font = value; 
			}
		}

		[Browsable(false)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		[Browsable(true)]
		[Category("Appearance")]
		public string Header
		{
			get { return _headerLabel.Text; }
			set 
			{ 
				_headerLabel.Text = value;
				// A null or empty header hides the label.
				_headerLabel.Visible = (value != null) && (value.Length > 0);
			}
		}

		[Category("Appearance")]
		[DefaultValue(false)]
		public bool IsLight
		{
			get { return _isLight; }
			set
			{
				_isLight = value;
				UpdateColors();
			}
		}

		[Browsable(false)]
		public override Color PanelColor
		{
			get { return base.PanelColor; }
			set { base.PanelColor = value; }
		}

		[Browsable(false)]
		public override int Radius
		{
			get { return base.Radius; }
			// The assigned value is discarded, so the radius stays at the 3 set in the
			// constructor.
			set { }
		}
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			UpdateColors();
		}

		private bool ShouldSerializeBackColor()
		{
			return false;
		}

		private bool ShouldSerializeFont()
		{
			return false;
		}

		private bool ShouldSerializeForeColor()
		{
			return false;
		}

		private bool ShouldSerializeHeader()
		{
			return (Header.Length > 0);
		}

		private bool ShouldSerializePanelColor()
		{
			return false;
		}

		private bool ShouldSerializeRadius()
		{
			return false;
		}

		private void UpdateColors()
		{
			PanelColor = (IsLight) ? Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark : Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor2;

			if (Office2010ColorTable.ColorScheme == Office2010ColorScheme.Managed)
			{
				ForeColor = Office2010ColorTable.Colors.RibbonGroupButtonForeColor;
				
				_headerLabel.HighlightColor = (IsLight) ? Office2010ColorTable.Colors.TaskPaneNavigationArea : Office2010ColorTable.Colors.TaskPaneNavigationToolSeparatorDark;
			}
			else
			{
				ForeColor = (IsLight) ? Office2010ColorTable.Colors.RibbonCaptionAreaInactiveForeColor : Office2010ColorTable.Colors.RibbonCaptionAreaActiveForeColor;
				_headerLabel.HighlightColor = Office2010ColorTable.Colors.TearawayStrip;
			}

		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			
			// The null check covers layout calls made before the constructor has assigned the
			// label.
			if (_headerLabel != null)
			{
				// The label starts 8 pixels in from the left and 2 pixels down, with the panel's
				// full width and a height 3 pixels less than the panel's.
				_headerLabel.SetBounds(8, 2, Width, Height - 3);
			}

			foreach (Control c in Controls)
			{
				// Each other child is brought above the label so the label never covers it.
				if (c != _headerLabel) c.BringToFront();
			}
		}
	}
}
