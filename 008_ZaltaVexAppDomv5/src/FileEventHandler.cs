/*
 * Declares the delegate signature for handlers that receive a FileEventArgs.
 */
namespace ZaltaVex.AppDom.v5
{
    public delegate void FileEventHandler(object sender, FileEventArgs e);
}
