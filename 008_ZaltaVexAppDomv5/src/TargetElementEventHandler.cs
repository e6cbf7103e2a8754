/*
 * Declares the delegate signature for handlers that receive a TargetElementEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void TargetElementEventHandler(object sender, TargetElementEventArgs e);
}
