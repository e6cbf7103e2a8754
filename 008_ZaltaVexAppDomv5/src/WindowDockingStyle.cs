namespace ZaltaVex.AppDom.v5
{
    /// <summary>
    /// Docking positions for a window, including the document area.
    /// </summary>
    public enum WindowDockingStyle { None, Left, Right, Top, Bottom, Document, Floating }
}
