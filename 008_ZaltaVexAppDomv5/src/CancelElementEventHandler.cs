/*
 * Declares the delegate signature for handlers that receive a CancelElementEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void CancelElementHandler(object sender, CancelElementEventArgs e);
}
