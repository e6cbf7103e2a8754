/*
 * Declares the delegate signature for handlers that receive a ControlEventArgs.
 */
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
    public delegate void ControlEventHandler(object sender, ControlEventArgs e);
}
