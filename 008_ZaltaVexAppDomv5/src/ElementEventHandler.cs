/*
 * Declares the delegate signature for handlers that receive an ElementEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void ElementEventHandler(object sender, ElementEventArgs e);
}
