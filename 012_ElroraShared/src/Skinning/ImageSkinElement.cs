/*
 * Copies a Bounds-sized region of a source image, starting at offset, into a target rectangle. In
 * Normal mode the region is scaled to fit the whole target. Every other mode repeats it unscaled
 * in rows and columns starting at the target's top-left. ReadFromXml takes the mode from an
 * optional sizeMode attribute.
 */
namespace Elrora.Shared.Skinning
{
    using System;
    using System.Drawing;
    using System.Xml;
    using System.Xml.XPath;

    public class ImageSkinElement : SkinElement
    {
        private SkinElementSizeMode _sizeMode;

        public ImageSkinElement()
        { }

        public ImageSkinElement(Rectangle bounds)
            : base(bounds)
        { }

        public ImageSkinElement(Rectangle bounds, SkinElementSizeMode sizeMode)
            : base(bounds)
        {
            _sizeMode = sizeMode;
        }

        public SkinElementSizeMode SizeMode
        {
            set { _sizeMode = value; }
            get { return _sizeMode; }
        }

        public override void Draw(RenderAttributes ra, Rectangle bounds, Point offset, Image img)
        {
            if (ra == null)
                throw new ArgumentNullException("ra");

            switch (_sizeMode)
            {
                case SkinElementSizeMode.Normal:
                    // The source and destination rectangles generally differ in size, so DrawImage
                    // stretches or shrinks the region to fill bounds.
                    ra.Graphics.DrawImage(img, bounds, offset.X, offset.Y, Bounds.Width, Bounds.Height, GraphicsUnit.Pixel);
                    break;

                default:
                    Graphics g = ra.Graphics;
                    // Tiles advance by the element's own size. A 100-wide target with 30-wide
                    // tiles draws at x offsets 0, 30, 60 and 90, and the last tile extends 20
                    // pixels past bounds.Right.
                    for (int y = bounds.Y; y < bounds.Bottom; y += Bounds.Height)
                    {
                        Rectangle temp = new Rectangle(bounds.X, y, Bounds.Width, Bounds.Height);
                        for (int x = bounds.X; x < bounds.Right; x += Bounds.Width)
                        {
                            g.DrawImage(img, temp, offset.X, offset.Y, temp.Width, temp.Height, GraphicsUnit.Pixel);
                            temp.Offset(Bounds.Width, 0);
                        }
                    }
                    break;
            }
        }

        public override void ReadFromXml(XmlTextReader reader, SkinState skinState, Skin skin)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            if (skinState == null)
                throw new ArgumentNullException("skinState");
            if (skin == null)
                throw new ArgumentNullException("skin");

            ReadCommonAttributes(reader);
            string attr = reader.GetAttribute("sizeMode");
            if (attr != null)
                _sizeMode = (SkinElementSizeMode)Enum.Parse(typeof(SkinElementSizeMode), attr);

            reader.Skip();
        }
    }
}
