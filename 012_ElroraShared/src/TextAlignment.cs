namespace Elrora.Shared
{
    /// <summary>
    /// Describes the way text should be aligned inside of a div
    /// </summary>
    public enum TextAlignment
    {
        /// <summary>
        /// Left is 0, so an unassigned alignment means Left.
        /// </summary>
        Left,
        Center,
        Right
    }
}
