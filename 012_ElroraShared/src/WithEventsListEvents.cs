using System;
using System.Collections.Generic;

namespace Elrora.Shared
{
    /// <summary>
    /// Describes an enumeration of actions that can be taken on a List
    /// </summary>
    [Flags()]
    public enum WithEventsListEvents
    {
        // NOTE!! The order of these values in this enum is directly related to their use
        // in creating the custom events lookup table. This means that Adding must always
        // be first, Removing second, and Changing third

        NotSet = 0,
        Adding = 0x01,
        Removing = 0x02,
        Changing = 0x04,
        IDataChange = 0x08,
        All = Adding + Removing + Changing + IDataChange,
        /// <summary>
        /// AddMask is 0x0F ^ 0x02 = 0x0D, every action except Removing.
        /// </summary>
        AddMask = All ^ Removing,
        /// <summary>
        /// RemoveMask is 0x0F ^ 0x01 = 0x0E, every action except Adding.
        /// </summary>
        RemoveMask = All ^ Adding,
        ChangeMask = Changing | IDataChange,
        None = NotSet,
        ElementSelectedChanged = 0x10
    }


}
