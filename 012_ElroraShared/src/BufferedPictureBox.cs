using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>A picture box painted through a double buffer.</summary>
    public class BufferedPictureBox : PictureBox
    {
        public BufferedPictureBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
