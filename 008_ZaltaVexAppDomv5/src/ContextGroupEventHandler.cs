/*
 * Declares the delegate signature for handlers that receive a ContextGroupEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void ContextGroupEventHandler(object sender, ContextGroupEventArgs e);
}
