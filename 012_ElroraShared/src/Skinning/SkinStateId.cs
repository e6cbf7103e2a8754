namespace Elrora.Shared.Skinning
{
    /// <summary>
    /// Describes a enumeration of possible skins
    /// </summary>
    /// <remarks>
    /// These member names should not be changed since they are likely to be similar
    /// to literal string names used elsewhere inside of a skin definition. Changing
    /// these names will likely break backwards compatibility between versions. Valid
    /// names include NotSet, Default, Hot, Down, Disabled, Focused, HotFocused, and
    /// custom states 1-10.
    /// </remarks>

    public enum SkinStateId
    {
        /// <summary>
        /// NotSet is zero, so an unassigned state id reads as NotSet.
        /// </summary>
        NotSet = 0x00,
        Default = 0x01,
        Hot = 0x02,
        Down = 0x03,
        Disabled = 0x04,
        Focused = 0x05,
        HotFocused = 0x06,
        /// <summary>
        /// Custom states run from 0x2711 (10001) to 0x271A (10010), well above the built-in values
        /// 0 to 6, so the two ranges can't collide.
        /// </summary>
        CustomState01 = 0x2711,
        CustomState02 = 0x2712,
        CustomState03 = 0x2713,
        CustomState04 = 0x2714,
        CustomState05 = 0x2715,
        CustomState06 = 0x2716,
        CustomState07 = 0x2717,
        CustomState08 = 0x2718,
        CustomState09 = 0x2719,
        CustomState10 = 0x271A
    }


}
