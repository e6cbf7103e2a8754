/*
 * Builds the editor layout for a domain-name limit. The "Domains" property is renamed, flagged and
 * put in its own group, and every other property the base reports goes to "Other Properties".
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class DomainNameLimitEditor : SimpleLimitEditor
    {
        public DomainNameLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
	{
	    ContextHelp = "Domain Name Limit.html";
	    ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Domain Name Limit.html";
	}

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> important = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();

            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "Domains":
                        ep.FriendlyName = "Domain Name";
                        // Assignment rather than |= discards any flags already on the property, so
                        // only Important and ExpandedFullWidth remain.
                        ep.Flags = PropertyFlags.Important | PropertyFlags.ExpandedFullWidth;
                        important.Add(ep);
                        break;
                    // Any property not named above, including ones added to the limit later, lands
                    // in the second group rather than being dropped.
                    default:
                        other.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Domains", true, important.ToArray()),
                new PropertyGroup("Other Properties", false, other.ToArray()),
            }; 
        }
    }
}
