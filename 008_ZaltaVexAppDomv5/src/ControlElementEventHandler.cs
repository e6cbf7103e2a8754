/*
 * Declares the delegate signature for handlers that receive a ControlElementEventArgs.
 */
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
    public delegate void ControlElementEventHandler(object sender, ControlElementEventArgs e);
}
