using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elrora.Shared.Skinning
{
    /// <summary>
    /// A group panel: a light rounded frame with its Text as a caption along the top.
    /// </summary>
    public class SkinnedPanel : BufferedPanel
    {
        public SkinnedPanel()
        {
            Padding = new Padding(6, 22, 6, 6);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath path = new GraphicsPath())
            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                ImageUtility.AddRoundedRectangle(path, r, 4);
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.DrawPath(pen, path);
            }
            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(e.Graphics, Text, new Font(Font, FontStyle.Bold), new Point(6, 4), ForeColor);
        }
    }
}
