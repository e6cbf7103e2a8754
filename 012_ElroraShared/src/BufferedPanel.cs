using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>
    /// A panel painted through a double buffer, so it redraws without flicker.
    /// </summary>
    public class BufferedPanel : Panel
    {
        public BufferedPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// When set, a child that can (such as GradientPanel) paints this panel's background
        /// under itself first, so its transparent parts show the panel.
        /// </summary>
        [DefaultValue(true)]
        public bool PaintFakeBackground { get; set; } = true;

        /// <summary>Paints this panel's background and content into child's graphics.</summary>
        public void PaintFakeParentBackground(PaintEventArgs e, Control child)
        {
            Graphics g = e.Graphics;
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            try
            {
                g.TranslateTransform(-child.Left, -child.Top);
                Rectangle clip = new Rectangle(child.Location, child.Size);
                using (PaintEventArgs pe = new PaintEventArgs(g, clip))
                {
                    InvokePaintBackground(this, pe);
                    InvokePaint(this, pe);
                }
            }
            finally
            {
                g.Restore(state);
            }
        }
    }
}
