/*
 * Fills an element's area with a two-colour gradient: linear, reflected (color, color2, color), or
 * a radial ellipse. Colours, angle, style and an optional percentage scale can come from the
 * constructors, the properties or XML attributes. Draw clips to the target rectangle, resizes the
 * brush rectangle by the scale, shifts it by the element's own Bounds location, and then fills it.
 * Graphics state is saved before and restored after, so clip, smoothing and rotation do not carry
 * over to later drawing. ReadFromXml overwrites only the fields whose attributes are present.
 */
namespace Elrora.Shared.Skinning
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Xml;
    using System.Xml.XPath;

    public class GradientSkinElement : SkinElement
    {
        /// <summary>
        /// A scale of 100% on both axes, which Draw treats like an empty scale: the rectangle is
        /// left untouched.
        /// </summary>
        private static readonly Point _scaleIdentity = new Point(100, 100);

        private Color _color = Color.Empty;
        private Color _color2 = Color.Empty;
        private float _angle;
        private GradientStyle _gradientStyle;
        /// <summary>
        /// Percent scale per axis; a component of 0 or 100 leaves that axis unscaled.
        /// </summary>
        private Point _scale;

        //===========================================================================
        public GradientSkinElement()
        {
        }

        //===========================================================================
        public GradientSkinElement(Rectangle bounds)
            : base(bounds)
        {
        }

        //===========================================================================
        public GradientSkinElement(Rectangle bounds, Color color, Color color2, float angle, GradientStyle style)
            : base(bounds)
        {
            _color = color;
            _color2 = color2;
            _angle = angle;
            _gradientStyle = style;
        }

        //===========================================================================
        public GradientSkinElement(Rectangle bounds, Color color, Color color2)
            : base(bounds)
        {
            _color = color;
            _color2 = color2;
        }

        //===========================================================================
        public Color Color
        {
            set { _color = value; }
            get { return _color; }
        }

        //===========================================================================
        public Color Color2
        {
            set { _color2 = value; }
            get { return _color2; }
        }

        //===========================================================================
        public float Angle
        {
            set { _angle = value; }
            get { return _angle; }
        }

        //===========================================================================
        public GradientStyle GradientStyle
        {
            set { _gradientStyle = value; }
            get { return _gradientStyle; }
        }

        //===========================================================================
        public Point Scale
        {
            set { _scale = value; }
            get { return _scale; }
        }

        //===========================================================================
        public override void Draw(RenderAttributes ra, Rectangle bounds, Point offset, Image img)
        {
            Rectangle rect = bounds;

            // With Bounds set, the fill area is capped at the element's own size. For example, a
            // 50x20 element drawn into an 80x10 target fills 50x10. An empty Bounds fills the
            // whole target.
            if (Bounds != Rectangle.Empty)
                rect = new Rectangle(bounds.X, bounds.Y, Math.Min(Bounds.Width, bounds.Width), Math.Min(Bounds.Height, bounds.Height));

            GraphicsState gs = ra.Graphics.Save();
            try
            {
                ra.Graphics.SmoothingMode = SmoothingMode.HighSpeed;

                // The clip is set before scaling and offsetting, so a larger scale stretches the
                // gradient while painting stays inside the unscaled target area.
                ra.Graphics.SetClip(rect, CombineMode.Intersect);

                if (!_scale.IsEmpty && _scale != _scaleIdentity)
                {
                    // Integer math truncates. Width 40 with scaleX 150 gives 60, and width 33 with
                    // scaleX 50 gives 16.
                    if (_scale.X != 0 && _scale.X != 100)
                        rect.Width = ((rect.Width * _scale.X) / 100);
                    if (_scale.Y != 0 && _scale.Y != 100)
                        rect.Height = ((rect.Height * _scale.Y) / 100);
                }
                // The shift by Bounds.Location happens after the clip is set. Any part moved
                // outside the clip is not painted.
                rect.Offset(Bounds.Location);

                switch (_gradientStyle)
                {
                    case GradientStyle.Linear:
                        using (LinearGradientBrush lb = new LinearGradientBrush(rect, _color, _color2, _angle, false))
                        {
                            // TileFlipXY mirrors the gradient at the brush edges instead of
                            // repeating it with a seam.
                            lb.WrapMode = WrapMode.TileFlipXY;
                            ra.Graphics.FillRectangle(lb, rect);
                        }
                        break;

                    case GradientStyle.Reflected:
                        using (LinearGradientBrush lb = new LinearGradientBrush(rect, _color, _color2, _angle, false))
                        {
                            lb.WrapMode = WrapMode.TileFlipXY;
                            // Three stops give a symmetric band: color at both ends and color2 at
                            // the midpoint along the angle.
                            ColorBlend blend = new ColorBlend(3);
                            blend.Colors = new Color[] { _color, _color2, _color };
                            blend.Positions = new float[] { 0f, 0.5f, 1f };
                            lb.InterpolationColors = blend;
                            ra.Graphics.FillRectangle(lb, rect);
                        }
                        break;

                    case GradientStyle.Radial:
                        using (GraphicsPath gp = new GraphicsPath())
                        {
                            gp.AddEllipse(rect);
                            using (PathGradientBrush gb = new PathGradientBrush(gp))
                            {
                                // color2 sits at the centre of the ellipse and fades to color at
                                // its rim; corners of rect outside the ellipse stay unpainted.
                                gb.CenterColor = _color2;
                                gb.SurroundColors = new Color[] { _color };
                                // RotateTransform turns about the Graphics origin, not the ellipse
                                // centre, so a nonzero angle moves the ellipse as well as turning
                                // it; the Restore in finally undoes this.
                                if (_angle != 0.0f)
                                    ra.Graphics.RotateTransform(_angle);
                                ra.Graphics.FillPath(gb, gp);
                            }
                        }
                        break;
                }
            }
            finally
            {
                ra.Graphics.Restore(gs);
            }
        }

        //===========================================================================
        public override void ReadFromXml(XmlTextReader reader, SkinState skinState, Skin skin)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            if (skinState == null)
                throw new ArgumentNullException("skinState");
            if (skin == null)
                throw new ArgumentNullException("skin");

            ReadCommonAttributes(reader);

            // Each attribute overrides its field only when present. float.Parse and int.Parse use
            // the current culture and throw on malformed text, and Enum.Parse throws on an unknown
            // style name.
            string attrib = reader.GetAttribute("color");
            if (attrib != null)
                _color = ImageEffects.FromRGBHex(attrib);

            attrib = reader.GetAttribute("color2");
            if (attrib != null)
                _color2 = ImageEffects.FromRGBHex(attrib);

            attrib = reader.GetAttribute("angle");
            if (attrib != null)
                _angle = float.Parse(attrib);

            attrib = reader.GetAttribute("style");
            if (attrib != null)
                _gradientStyle = (GradientStyle)Enum.Parse(typeof(GradientStyle), attrib);

            // scaleX and scaleY are independent; an axis left at 0 is drawn unscaled.
            attrib = reader.GetAttribute("scaleX");
            if (attrib != null)
                _scale.X = int.Parse(attrib);

            attrib = reader.GetAttribute("scaleY");
            if (attrib != null)
                _scale.Y = int.Parse(attrib);

            // Skip moves past the whole element, including any children, so the caller's loop
            // continues at the next sibling.
            reader.Skip();
        }
    }
}
