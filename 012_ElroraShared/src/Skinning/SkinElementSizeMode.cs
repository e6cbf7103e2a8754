namespace Elrora.Shared.Skinning
{
    /// <summary>
    /// Describes whether the elements of a skin should stretch or tile when the base skin
    /// is resized.
    /// </summary>
    public enum SkinElementSizeMode
    {
        /// <summary>
        /// Same members as EdgeScaling; Stretch is 0, so it is the default.
        /// </summary>
        Stretch,
        Tile,
        Normal = Stretch
    }
}
