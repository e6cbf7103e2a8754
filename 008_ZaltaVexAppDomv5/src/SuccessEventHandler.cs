/*
 * Declares the delegate signature for handlers that receive a SuccessEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void SuccessEventHandler(object sender, SuccessEventArgs e);
}
