using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>
    /// A label drawn with an optional drop shadow and an image before the text; with a Url it acts
    /// as a link that opens the address.
    /// </summary>
    public class ShadowLabel : Label
    {
        private DropShadow _dropShadow = new DropShadow();
        private string _url;
        private bool _monospace;

        public ShadowLabel()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
            TextAlign = ContentAlignment.MiddleLeft;
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DropShadow DropShadow
        {
            get { return _dropShadow; }
            set { _dropShadow = value ?? new DropShadow(); Invalidate(); }
        }

        /// <summary>The address opened on click; null for a plain label.</summary>
        [Category("Behavior")]
        [DefaultValue(null)]
        public string Url
        {
            get { return _url; }
            set { _url = value; Cursor = value == null ? Cursors.Default : Cursors.Hand; }
        }

        [DefaultValue(false)]
        public bool Monospace
        {
            get { return _monospace; }
            set { _monospace = value; Font = value ? SizedLabel.DetermineFont(this, SizeableFontSize.Normal, true) : Parent?.Font ?? Font; }
        }

        public object ThemeFont { get; set; }
        public object ThemeColor { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!string.IsNullOrEmpty(_url) && _url != "#")
                Toolbox.OpenUrl(_url, false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_dropShadow != null && _dropShadow.Visible && !string.IsNullOrEmpty(Text))
            {
                Rectangle r = ClientRectangle;
                if (Image != null)
                    r = new Rectangle(r.X + Image.Width + 2, r.Y, r.Width - Image.Width - 2, r.Height);
                r.Offset(_dropShadow.OffsetX, _dropShadow.OffsetY);
                TextRenderer.DrawText(e.Graphics, Text, Font, r, Color.FromArgb(_dropShadow.Opacity * 255 / 100, _dropShadow.Color), TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            base.OnPaint(e);
        }
    }
}
