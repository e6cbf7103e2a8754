/*
 * Declares the delegate signature for handlers that receive a PropertyChangeEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void PropertyChangeEventHandler(object sender, PropertyChangeEventArgs e);
}
