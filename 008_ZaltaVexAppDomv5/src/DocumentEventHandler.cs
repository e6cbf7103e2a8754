/*
 * Declares the delegate signature for handlers that receive a DocumentEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);
}
