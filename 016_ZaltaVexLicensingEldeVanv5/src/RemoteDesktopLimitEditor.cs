using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    /// <summary>
    /// The Remote Desktop limit editor provides an interface to the Remote Desktop limit.
    /// </summary>
    public class RemoteDesktopLimitEditor : SimpleLimitEditor
    {
        public RemoteDesktopLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            ContextHelp = "Remote Desktop Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Remote Desktop Limit.html";
        }

        /// <summary>
        /// All limit properties go into a single Other Properties group, with no dedicated section.
        /// </summary>
        protected override PropertyGroup[] GetPropertyGroups()
        {
            return new PropertyGroup[]
            {
                new PropertyGroup("Other Properties", false, GetLimitProperties())
            };
        }
    }
}
