/*
 * Arranges the property editor for a design-time/runtime limit. Every property the base class
 * reports through GetLimitProperties is sorted by name into a "Designers" group or an "Other
 * Properties" group. The two designer-related properties get display names, flags and sort ranks.
 * GetPropertyGroups returns both groups as one array, with true passed for the first group and
 * false for the second.
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using ZaltaVex.AppDom.Wizards.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class DesignOrRuntimeLimitEditor : SimpleLimitEditor
    {
        public DesignOrRuntimeLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            ContextHelp = "Designtime and Runtime Limits.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Designtime and Runtime Limits.html";
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> designers = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();

            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "HostNames":
                        ep.FriendlyName = "Application Names";
                        // Plain assignment replaces any flags the property came with, leaving only
                        // Important. The DotNetCommandIsHost case below uses |=, so it keeps its
                        // existing flags and only adds FullWidth.
                        ep.Flags = PropertyFlags.Important;
                        ep.SortOrder = 10;
                        designers.Add(ep);
                        break;
                    case "DotNetCommandIsHost":
                        ep.FriendlyName = ".NET Build Tools Are Designers";
                        ep.SortOrder = 20;
                        ep.Flags |= PropertyFlags.FullWidth;
                        designers.Add(ep);
                        break;
                    default:
                        other.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Designers", true, designers.ToArray()),
                new PropertyGroup("Other Properties", false, other.ToArray()),
            }; 
        }

    }

}
