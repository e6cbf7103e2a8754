using System;

namespace Elrora.Shared
{
    /// <summary>
    /// Describes an object that supports firing a ControlChanged event when a change to the node control itself
    /// has occurred
    /// </summary>
    public interface ISupportControlChangeNotification
    {
        /// <summary>
        /// Event fired when the node control itself has changed
        /// </summary>
        event EventHandler ControlChanged;
    }


}
