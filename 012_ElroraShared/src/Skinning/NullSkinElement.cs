/*
 * A skin element that draws nothing and that, when loaded from XML, skips its element without
 * reading any attribute, not even the common ones.
 */
namespace Elrora.Shared.Skinning
{
    using System.Drawing;
    using System.Xml;
    using System.Xml.XPath;

    public class NullSkinElement : SkinElement
    {
        public NullSkinElement()
        {
        }

        public NullSkinElement(Rectangle bounds)
            : base(bounds)
        {
        }

        public override void Draw(RenderAttributes ra, Rectangle bounds, Point offset, Image img)
        {
        }

        public override void ReadFromXml(XmlTextReader reader, SkinState skinState, Skin skin)
        {
            reader.Skip();
        }
    }
}
