/*
 * Declares the delegate signature for handlers that receive a ProgressEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
