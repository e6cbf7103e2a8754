namespace Elrora.Shared
{
    /// <summary>
    /// Specifies the type of gradient that the various methods will use
    /// </summary>
    public enum GradientStyle
    {
        /// <summary>
        /// Members are implicitly 0 to 2, so Linear is the default value.
        /// </summary>
        Linear,
        Reflected,
        Radial,
        None,
        Glass,
        LeftToRight,
        VerticalGlassLight,
        Vertical
    }


}
