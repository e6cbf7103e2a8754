namespace Elrora.Shared
{
    /// <summary>
    /// Denotes the mode in which the validate method should operate.
    /// </summary>
    /// <remarks>Available modes are "Standard" and "LeaveOnly".</remarks>
    public enum ValidateMode
    {
        /// <summary>
        /// Standard is 0, so an unassigned mode means Standard.
        /// </summary>
        Standard,
        LeaveOnly,
        Auto
    }


}
