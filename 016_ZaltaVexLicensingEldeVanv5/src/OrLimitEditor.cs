/*
 * Lays out the editor for an Or limit. CheckLastValidFirst is widened to full width and placed
 * alone in an "Options" group, and every other property goes to "Other Properties".
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class OrLimitEditor : SimpleLimitEditor
    {
        public OrLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
	{
	    ContextHelp = "Or Limit.html";
	    ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Or Limit.html";
	}

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> important = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();
            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "CheckLastValidFirst":
                        // |= keeps whatever flags the property already had and only adds
                        // FullWidth. No friendly name or sort rank is set, so those stay as the
                        // base supplied them.
                        ep.Flags |= PropertyFlags.FullWidth;
                        important.Add(ep);
                        break;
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
