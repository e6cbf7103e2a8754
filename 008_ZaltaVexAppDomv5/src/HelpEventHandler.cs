/*
 * Declares the delegate signature for handlers that receive a HelpEventArgs.
 */
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
    public delegate void HelpEventHandler(object sender, HelpEventArgs e);
}
