/*
 * Arranges the editor for a version limit. Minimum (rank 10), Maximum (rank 20) and
 * CheckFileVersion go into "Options", and the rest go into "Other Properties".
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class VersionLimitEditor : SimpleLimitEditor
    {
        public VersionLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
	{
	    ContextHelp = "Version Limit.html";
	    ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Version Limit.html";
	}

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> important = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();

            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "Minimum":
                        // Assignment replaces existing flags with Important only, for both Minimum
                        // and Maximum.
                        ep.Flags = PropertyFlags.Important;
                        ep.SortOrder = 10;
                        important.Add(ep);
                        break;
                    case "Maximum":
                        ep.Flags = PropertyFlags.Important;
                        ep.SortOrder = 20;
                        important.Add(ep);
                        break;
                    // CheckFileVersion gets no rank or flag change, so it keeps what the base
                    // assigned, and its place relative to the two bounds depends on that.
                    case "CheckFileVersion":
                        important.Add(ep);
                        break;
                    // Unmatched properties, including ones added to the limit later, appear in the
                    // second group.
                    default:
                        other.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Options", true, important.ToArray()),
                new PropertyGroup("Other Properties", false, other.ToArray()),
            }; 
        }
    }
}
