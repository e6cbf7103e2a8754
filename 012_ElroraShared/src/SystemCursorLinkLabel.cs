using System.Windows.Forms;

namespace Elrora.Shared
{
	/// <summary>
	/// This is a LinkLabel that works around a Microsoft WinForms bug. 
	/// The IDC_HAND cursor is drawn with an appalling background behind it.
	/// </summary>
	public class SystemCursorLinkLabel : LinkLabel
	{
		protected override void WndProc(ref Message m)
		{
			// Messages go to SystemHandCursorFilter only while the hand cursor is in use. A true
			// result swallows the message.
			if (Cursor == Cursors.Hand && SystemHandCursorFilter.PreFilterMessage(ref m))
				return;

			base.WndProc(ref m);
		}
	}
}
