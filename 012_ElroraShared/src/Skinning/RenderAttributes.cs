using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Shared.Skinning
{
    /// <summary>
    /// What a skin element draws with: the target graphics and, for text, the control, font,
    /// colour, shadow, text and icon.
    /// </summary>
    public class RenderAttributes
    {
        public RenderAttributes(Graphics g)
        {
            Graphics = g;
        }

        public RenderAttributes(Graphics g, Control control, Font font, Color color, DropShadow shadow)
        {
            Graphics = g;
            Control = control;
            Font = font;
            Color = color;
            Shadow = shadow;
        }

        public Graphics Graphics { get; private set; }
        public Control Control { get; private set; }
        public Font Font { get; set; }
        public Color Color { get; set; }
        public DropShadow Shadow { get; set; }
        public string Text { get; set; }
        public Image Icon { get; set; }
    }
}
