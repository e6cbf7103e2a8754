/*
 * Sets the online limit's help topics and builds its property page. Servers and ServerRetries, the
 * latter relabelled Retry Attempts, go into a Server Options group with sort orders 100 and 105 so
 * servers come first. Every other limit property falls into Other Properties.
 */
using System.Collections.Generic;

using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class OnlineLimitEditor : SuperFormLimitEditor
    {
        public OnlineLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            ContextHelp = "Online Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Online Limit.html";
        }

        /// <summary>
        /// Splits the properties by name; any name other than the two server settings goes to the
        /// default branch.
        /// </summary>
        protected override PropertyGroup[] GetPropertyGroups()
        {
            var optionsProps = new List<EditorProperty>();
            var others = new List<EditorProperty>();
            foreach (EditorProperty ep in GetLimitProperties())
                switch (ep.Property.Name)
                {
                    case "Servers":
                        ep.SortOrder = 100;
                        optionsProps.Add(ep);
                        break;

                    case "ServerRetries":
                        ep.SortOrder = 105;
                        ep.FriendlyName = "Retry Attempts";
                        optionsProps.Add(ep);
                        break;

                    default: others.Add(ep); break;
                }

            return new PropertyGroup[]
            {
                new PropertyGroup("Server Options", true, optionsProps.ToArray()), 
                new PropertyGroup("Other Properties", false, others.ToArray()),
            };
        }
    }
}
