namespace Elrora.Shared
{
    /// <summary>
    /// Describes whether the elements of a skin should stretch or tile when the base skin
    /// is resized.
    /// </summary>
    public enum EdgeScaling
    {
        /// <summary>
        /// Stretch is 0, so an unset value means stretch.
        /// </summary>
        Stretch,
        Tile
    }


}
