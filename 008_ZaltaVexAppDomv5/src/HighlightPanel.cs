/*
 * A rounded panel with a header label whose panel and text colors come from the Office 2010 color
 * table and the IsLight setting. The colors are resolved again whenever application options
 * change. The ShouldSerialize and Reset methods stop the designer from saving theme-driven colors,
 * except for a panel color that differs from the resolved one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elrora.Shared;
using Elrora.Shared.Threading;

using ZaltaVex.AppDom;
using ZaltaVex.Licensing;

namespace ZaltaVex.AppDom.v5
{
    public class HighlightPanel : RoundedPanel
    {
        bool _isLight;
        /// <summary>
        /// Its text is what the panel's Text property reads and writes.
        /// </summary>
        readonly SizeableLabel _headerLabel = new SizeableLabel();

        public HighlightPanel()
        {
            // The label field already exists here through its initializer, so UpdateColors can
            // color it before it is added to Controls.
            UpdateColors();
            DomApplication.OptionsChanged += (sender, e) => UpdateColors();

            Controls.Add(_headerLabel);
            _headerLabel.AutoSize = true;
            _headerLabel.Location = new Point(8, 10);
            _headerLabel.FontSize = SizeableFontSize.M;

            Radius = 5;


        }

        [Category("Appearance"), DefaultValue(false)]
        public bool IsLight
        {
            get { return _isLight; }
            set
            {
                _isLight = value;
                UpdateColors();
            }
        }

        [DefaultValue(5)]
        public override int Radius
        {
            get { return base.Radius; }
            set { base.Radius = value; }
        }

        [Browsable(false)]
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

        [Browsable(false)]
        public override Color PanelColor
        {
            get { return base.PanelColor; }
            set {base.PanelColor = value; }
        }

        [Browsable(false)]
        public override Color BorderColor
        {
            get { return base.BorderColor; }
            set { base.BorderColor = value; }
        }

        /// <summary>
        /// Text is held only by the header label, not by the base control.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get { return _headerLabel.Text; }
            set { _headerLabel.Text = value; }
        }

        /// <summary>
        /// The foreground color is never saved by the designer, because UpdateColors always
        /// recomputes it.
        /// </summary>
        private bool ShouldSerializeForeColor()
        {
            return false;
        }

        /// <summary>
        /// The panel color is saved only when it differs from the color the current scheme and
        /// IsLight would give.
        /// </summary>
        private bool ShouldSerializePanelColor()
        {
            return this.PanelColor != ResolvePanelColor();
        }
        private void ResetPanelColor()
        {
            this.PanelColor = ResolvePanelColor();
        }

        private bool ShouldSerializeBorderColor()
        {
            return false;
        }


        /// <summary>
        /// Sets the panel's own ForeColor first, then copies it to the header label.
        /// </summary>
        private void UpdateColors()
        {
            PanelColor = ResolvePanelColor();
            ForeColor = ResolveForeColor();
            _headerLabel.ForeColor = ForeColor;
        }

        /// <summary>
        /// Under the Silver scheme, the same color is returned whatever IsLight is; otherwise
        /// IsLight chooses between two caption colors.
        /// </summary>
        private Color ResolveForeColor()
        {
            if (Infragistics.Win.Office2010ColorTable.ColorScheme == Infragistics.Win.Office2010ColorScheme.Silver)
                return Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonForeColor;
            else return IsLight ? Infragistics.Win.Office2010ColorTable.Colors.FloatingToolbarCaption : Infragistics.Win.Office2010ColorTable.Colors.RibbonCaptionAreaActiveForeColor;
        }

        private Color ResolvePanelColor()
        {
            return IsLight ? Infragistics.Win.Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark : Infragistics.Win.Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor2;
        }
    }
}
