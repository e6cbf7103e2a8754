using System;
using System.Drawing;
using System.Xml;

namespace Elrora.Shared.Skinning
{
    /// <summary>
    /// Draws the render text, with its icon on the left, in the element's font and colour; an
    /// empty colour or a null font or shadow leaves the choice to the skin or control.
    /// </summary>
    public class TextSkinElement : SkinElement
    {
        private Color _color = Color.Empty;
        private int _opacity = 255;

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>Alpha of the text colour, 0 to 255.</summary>
        public int Opacity
        {
            get { return _opacity; }
            set { _opacity = value; }
        }

        public Font Font { get; set; }

        public DropShadow Shadow { get; set; }

        public override bool NeedsImage
        {
            get { return false; }
        }

        public override void Draw(RenderAttributes ra, Rectangle bounds, Point offset, Image img)
        {
            if (ra == null)
                throw new ArgumentNullException("ra");
            Rectangle textBounds = bounds;
            if (ra.Icon != null)
            {
                ra.Graphics.DrawImage(ra.Icon, bounds.X, bounds.Y + (bounds.Height - ra.Icon.Height) / 2, ra.Icon.Width, ra.Icon.Height);
                textBounds.X += ra.Icon.Width + 2;
                textBounds.Width -= ra.Icon.Width + 2;
            }
            if (string.IsNullOrEmpty(ra.Text))
                return;
            using (StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                DropShadow shadow = ra.Shadow;
                if (shadow != null && shadow.Visible)
                {
                    Rectangle shadowBounds = textBounds;
                    shadowBounds.Offset(shadow.OffsetX, shadow.OffsetY);
                    using (Brush brush = new SolidBrush(Color.FromArgb(shadow.Opacity * 255 / 100, shadow.Color)))
                        ra.Graphics.DrawString(ra.Text, ra.Font, brush, shadowBounds, format);
                }
                using (Brush brush = new SolidBrush(ra.Color))
                    ra.Graphics.DrawString(ra.Text, ra.Font, brush, textBounds, format);
            }
        }

        /// <summary>
        /// Reads the bounds, "color" and "opacity" attributes and optional Font and Shadow
        /// children.
        /// </summary>
        public override void ReadFromXml(XmlTextReader reader, SkinState skinState, Skin skin)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            if (skin == null)
                throw new ArgumentNullException("skin");
            ReadCommonAttributes(reader);
            string value = reader.GetAttribute("color");
            if (value != null)
                _color = ImageEffects.FromRGBHex(value);
            value = reader.GetAttribute("opacity");
            if (value != null)
                _opacity = int.Parse(value);

            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return;
            }
            reader.ReadStartElement();
            while (reader.IsStartElement())
            {
                if (reader.Name == "Font")
                    Font = skin.ReadFont(reader);
                else if (reader.Name == "Shadow")
                    Shadow = skin.ReadShadow(reader);
                else
                    reader.Skip();
            }
            reader.ReadEndElement();
        }
    }
}
