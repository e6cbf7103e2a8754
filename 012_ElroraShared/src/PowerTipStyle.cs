namespace Elrora.Shared
{
    /// <summary>
    /// Describes the presentation style of the PowerToolTip.
    /// </summary>
    public enum PowerTipStyle
    {
        /// <summary>
        /// Different presentation schemes based on usage. Currently not supported
        /// </summary>
        Default,
        /// <summary>
        /// Solid background
        /// </summary>
        Standard,
        /// <summary>
        /// Opaque background that is transparent where the PowerTip isn't
        /// </summary>
        Office,
        Balloon,
        DarkBlue,
        RoundedCornerActualSize,
        Simple,
        Gradient
    }


}
