/*
 * Arranges the editor for a sessions limit. Allowed and Timeout go into "Session Options", and
 * every other property goes into "Other Properties".
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class SessionsLimitEditor : SimpleLimitEditor
    {
        public SessionsLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            ContextHelp = "Sessions Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Sessions Limit.html";
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            var list1 = new List<EditorProperty>();
            var list2 = new List<EditorProperty>();

            foreach (var ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "Allowed":
                        // Only Allowed is flagged, and assignment replaces its existing flags with
                        // Important alone.
                        ep.Flags = PropertyFlags.Important;
                        list1.Add(ep);
                        break;
                    // Timeout keeps its flags and gets no sort rank, so its position relative to
                    // Allowed depends on what the base assigned.
                    case "Timeout":
                        list1.Add(ep);
                        break;
                    default:
                        list2.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Session Options", true, list1.ToArray()),
                new PropertyGroup("Other Properties", false, list2.ToArray()),
            }; 
        }
    }
}
