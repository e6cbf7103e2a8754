namespace Elrora.Shared
{
    /// <summary>
    /// Describes the alignment of the PowerToolTip to the relative positon of the cursor for the help tip
    /// </summary>
    public enum PowerTipAlignment
    {
        // Vertically Aligned
        Default = 0x0000,
        /// <summary>
        /// Vertical values use bits 0x0100 and 0x0200, clear of the horizontal values in the low
        /// byte.
        /// </summary>
        BelowCursor = 0x0100,
        AboveCursor = 0x0200,

        // Horizontally Aligned
        BelowNear = 0x0001,
        /// <summary>
        /// Each horizontal value holds one low-byte bit, up to 0x0080.
        /// </summary>
        BelowFar = 0x0002,
        NearTop = 0x0004,
        NearBottom = 0x0008,
        FarTop = 0x0010,
        FarBottom = 0x0020,
        AboveNear = 0x0040,
        AboveFar = 0x0080,

        // Must be set apart
        Absolute = 0x0400,
        BottomLeftOverControl = 0x0800,
        BelowLeft = 0x1000,
        TopLeft = 0x2000
    }


}
