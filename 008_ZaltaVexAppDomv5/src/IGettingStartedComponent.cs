/*
 * Contract for a component that supplies start commands, a set of tabs and an integer Priotity,
 * and that can be asked to update its feeds.
 */
using System.Collections.Generic;

namespace ZaltaVex.AppDom.v5
{
    public interface IGettingStartedComponent
    {
        IEnumerable<Command> StartCommands { get; }
        IEnumerable<IGettingStartedTab> Tabs { get; }
        int Priotity { get; }
           
        void UpdateFeeds();
    }

}
