namespace Elrora.Shared
{
    /// <summary>
    /// Describes the severity of an error
    /// </summary>
    public enum ErrorSeverity
    {
        /// <summary>
        /// Low is zero, so an unassigned severity reads as Low.
        /// </summary>
        Low,
        Normal,
        High,
        Standard = Normal
    }


}
