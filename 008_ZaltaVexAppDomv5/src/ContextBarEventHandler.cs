/*
 * Declares the delegate signature for handlers that receive a ContextBarEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void ContextBarEventHandler(object sender, ContextBarEventArgs e);
}
