using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>
    /// Answers WM_SETCURSOR with the system's hand cursor, so link-like controls show it.
    /// </summary>
    public static class SystemHandCursorFilter
    {
        private const int WM_SETCURSOR = 0x20;

        /// <summary>True when the message was handled and needs no further processing.</summary>
        public static bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_SETCURSOR)
                return false;
            Cursor.Current = Cursors.Hand;
            m.Result = (System.IntPtr)1;
            return true;
        }
    }
}
