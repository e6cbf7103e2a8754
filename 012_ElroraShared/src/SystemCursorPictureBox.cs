using System.Windows.Forms;

namespace Elrora.Shared
{
	/// <summary>
	/// A PictureBox that shows the system's own hand cursor, as SystemCursorLinkLabel does.
	/// </summary>
	public class SystemCursorPictureBox : PictureBox
	{
		protected override void WndProc(ref Message m)
		{
			if (Cursor == Cursors.Hand && SystemHandCursorFilter.PreFilterMessage(ref m))
				return;

			base.WndProc(ref m);
		}
	}
}
