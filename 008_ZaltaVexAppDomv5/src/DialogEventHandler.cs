/*
 * Declares the delegate signature for handlers that receive a DialogEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void DialogEventHandler(object sender, DialogEventArgs e);
}
