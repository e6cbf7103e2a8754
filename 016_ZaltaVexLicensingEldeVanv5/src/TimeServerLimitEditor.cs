/*
 * Arranges the editor for a time server limit. Addresses and AllowedDifference go into "Time
 * Server Options", ranked 10 and 20, and every other property goes into "Other Properties".
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class TimeServerLimitEditor : SimpleLimitEditor
    {
        public TimeServerLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            ContextHelp = "Time Server Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Time Server Limit.html"; 
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> important = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();

            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "Addresses":
                        // |= adds Important while keeping the property's existing flags.
                        // AllowedDifference below keeps its flags unchanged.
                        ep.Flags |= PropertyFlags.Important;
                        ep.SortOrder = 10;
                        ep.FriendlyName = "SNTP Server Address";
                        important.Add(ep);
                        break;
                    case "AllowedDifference":
                        ep.SortOrder = 20;
                        important.Add(ep);
                        break;
                    // Anything not named above, including properties added to the limit later, is
                    // still shown in the second group rather than dropped.
                    default:
                        other.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Time Server Options", true, important.ToArray()),
                new PropertyGroup("Other Properties", false, other.ToArray()),
            }; 
        }
    }
}
