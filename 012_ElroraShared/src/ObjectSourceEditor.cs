using System.Drawing.Design;

namespace Elrora.Shared
{
    /// <summary>
    /// The design-time editor of the mappers' Type properties; it keeps the default text editing.
    /// </summary>
    public class ObjectSourceEditor : UITypeEditor
    {
    }
}
