/*
 * Declares the delegate signature for handlers that receive a StringEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void StringEventHandler(object sender, StringEventArgs e);
}
