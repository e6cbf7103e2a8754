namespace Elrora.Shared.Skinning
{
    /// <summary>
    /// Describes the style of gradients and any other special instructions for the gradient method.
    /// </summary>
    public enum GradientStyle
    {
        /// <summary>
        /// A linear gradient that goes according to the rules established by ColorToColor.Direction; otherwise horizontal.
        /// </summary>
        Linear,
        /// <summary>
        /// A linear gradient next to another linear gradient that reflects the opposite direction.
        /// </summary>
        Reflected,
        /// <summary>
        /// A radial gradient kind of thing.
        /// </summary>
        Radial
    }


}
