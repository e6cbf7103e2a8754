using System;

namespace Elrora.Shared
{
    /// <summary>
    /// Describes a CLS compliant enumeration for three state logic
    /// </summary>
    [CLSCompliant(true)]
    public enum TriBoolValue
    {
        /// <summary>
        /// Equal to the pragmatic use of <null> to represent indefinite or no meaningful value.
        /// </summary>
        Default = 2,
        /// <summary>
        /// Pragmatic opposite of TriBoolValue.No. Could be interpreted as true, enabled, checked, assigned, etc.
        /// </summary>
        Yes = 1,
        /// <summary>
        /// Pragmatic opposite of TriBoolValue.Yes. Could be interpreted as false, disabled, not checked, not assigned, etc.
        /// </summary>
        No = 0
    }
}
