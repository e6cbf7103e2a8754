namespace Elrora.Shared
{
    /// <summary>
    /// Describes the style of the PowerToolTips
    /// </summary>
    public enum PowerTipMode
    {
        /// <summary>
        /// No change in style
        /// </summary>
        Default = 0x0000,
        /// <summary>
        /// Same style as the standard ToolTip
        /// </summary>
        Tooltips = 0x0001,
        /// <summary>
        /// Same style as the standard HelpProvider
        /// </summary>
        HelpTips = 0x0002,
        /// <summary>
        /// Allows both tooltips and help tips
        /// </summary>
        Both = Tooltips | HelpTips        
    }


}
