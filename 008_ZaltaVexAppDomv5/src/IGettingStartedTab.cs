/*
 * Contract for a tab that exposes a name, an integer priority and the control it shows.
 */
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
    public interface IGettingStartedTab
    {
        string Name { get; }
        int Priority { get; }
        Control TabControl { get; }
    }

}
