/*
 * Paints a gradient panel whose colors come from the Office 2010 color table instead of designer
 * settings. The constructor applies the theme colors and subscribes to the application's
 * options-changed event, so the panel picks up theme changes while running. IsImportant switches
 * between two palettes. The color properties are hidden from the property grid and never
 * serialized, because UpdateColors overwrites them. An optional one-pixel border is drawn on top
 * of the base painting.
 */
namespace ZaltaVex.AppDom.v5 {
    using Infragistics.Win.Misc;
    using Infragistics.Win;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using Infragistics.Win.UltraWinStatusBar;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinTree;
    using Infragistics.Win.Gauge;
    using System.Xml.Serialization;

    public class OfficeGradientPanel : Elrora.Shared.GradientPanel {
        private Color _borderColor;
        private bool _showBorder;
        private bool _isImportant;

        public OfficeGradientPanel() {
            this.UpdateColors();
            // Re-reads the palette whenever the application's options change, so an already open
            // panel follows a new theme without being recreated.
            DomApplication.OptionsChanged += new EventHandler((sender, e) => this.UpdateColors());
            // Sets a vertical gradient, matching the DefaultValue(90f) declared on the override so
            // the designer does not persist it.
            this.GradientAngle = 90f;
            _borderColor = Color.Empty;
        }

        [DefaultValue(90f)]
        public override float GradientAngle {
            get {
                return base.GradientAngle;

            }
            set {
                base.GradientAngle = value;
            }
        }

        [Browsable(false)]
        public override Color ForeColor {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        [Browsable(false)]
        public override Color BackColor {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        [Browsable(false)]
        public override Color BackColor2 {
            get { return base.BackColor2; }
            set { base.BackColor2 = value; }
        }

        [Category("Appearance")]
        public Color BorderColor {
            get {
                // Color.Empty means no explicit color was set; the getter then returns the theme's
                // border color, so a theme change also changes the border.
                if (_borderColor == Color.Empty) {
                    return Office2010ColorTable.Colors.RibbonGroupButtonBorderColor;
                }
                return _borderColor;
            }
            set {
                _borderColor = value;
                this.Invalidate();
            }
        }
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ShowBorder {
            get { return _showBorder; }
            set {
                _showBorder = value;
                this.Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool IsImportant {
            get { return _isImportant; }
            set {
                _isImportant = value;
                this.UpdateColors();
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (this.ShowBorder) {
                using (Pen p = new Pen(this.BorderColor)) {
                    // Width - 1 and Height - 1 are needed because a one-pixel pen draws the right
                    // and bottom edges one pixel past the given extent; for a 100x40 panel the
                    // rectangle then covers pixels 0..99 by 0..39 and stays inside the client
                    // area.
                    e.Graphics.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
                }
            }
        }

        /// <summary>
        /// Returning false keeps the designer from writing these colors into generated code, since
        /// UpdateColors replaces them at runtime anyway.
        /// </summary>
        private bool ShouldSerializeForeColor() {
            return false;
        }
        private bool ShouldSerializeBackColor() {
            return false;
        }
        private bool ShouldSerializeBackColor2() {
            return false;
        }
        /// <summary>
        /// Only an explicit border color is persisted; ResetBorderColor returns the property to
        /// Empty, which restores the theme fallback in the getter.
        /// </summary>
        private bool ShouldSerializeBorderColor() {
            return _borderColor != Color.Empty;
        }
        private void ResetBorderColor() {
            this.BorderColor = Color.Empty;
        }

        /// <summary>
        /// Picks the normal or the important palette; it is called from the constructor, the
        /// IsImportant setter and the options-changed handler. The cast to MicrosoftColorTable
        /// gives access to the members used through that type.
        /// </summary>
        private void UpdateColors() {
            if (!this.IsImportant) {
                this.BackColor = ((MicrosoftColorTable)Office2010ColorTable.Colors).ToolbarGradientLight;
                this.BackColor2 = ((MicrosoftColorTable)Office2010ColorTable.Colors).ToolbarGradientDark;
                this.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
            }
            else {
                this.BackColor = Office2010ColorTable.Colors.PagerButtonPressedGradientLight;
                this.BackColor2 = Office2010ColorTable.Colors.PagerButtonPressedBorderColor;
                this.ForeColor = ((MicrosoftColorTable)Office2010ColorTable.Colors).PopupMenuToolOpenForecolor;
            }
        }
    }
}
