/*
 * Arranges the editor for a publisher limit. Four named properties go into "Publisher Options"
 * with sort ranks, and the rest go into "Other Properties". PublisherName (10) ranks before
 * PublicKeyToken (20) even though its case appears second, followed by ForceStrongNameVerification
 * (30) and CheckOnce (31).
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class PublisherLimitEditor : SimpleLimitEditor
    {
        public PublisherLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            ContextHelp = "Publisher Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Publisher Limit.html";
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            var list1 = new List<EditorProperty>();
            var list2 = new List<EditorProperty>();

            foreach (var ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "PublicKeyToken":
                        // Assignment replaces any existing flags with Important alone, unlike the
                        // |= used in several of the other editors.
                        ep.Flags = PropertyFlags.Important;
                        ep.SortOrder = 20;
                        list1.Add(ep);
                        break;
                    case "PublisherName":
                        ep.Flags = PropertyFlags.Important;
                        ep.SortOrder = 10;
                        list1.Add(ep);
                        break;
                    case "ForceStrongNameVerification":
                        // No flags are changed here, so this property keeps what the base
                        // assigned.
                        ep.SortOrder = 30;
                        list1.Add(ep);
                        break;
                    case "CheckOnce":
                        ep.SortOrder = 31;
                        list1.Add(ep);
                        break;
                    // Properties not matched above, including any added to the limit later, appear
                    // in the second group.
                    default:
                        list2.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Publisher Options", true, list1.ToArray()),
                new PropertyGroup("Other Properties", false, list2.ToArray()),
            }; 
        }
    }
}
