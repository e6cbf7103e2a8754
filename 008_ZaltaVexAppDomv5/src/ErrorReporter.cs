/*
 * Declares a callback that reports a message against a control and its label control.
 */
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
    public delegate void ErrorReporter(Control control, Control label, string message);
}
