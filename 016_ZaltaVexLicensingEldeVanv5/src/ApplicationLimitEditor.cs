/*
 * Configures the editor for an application limit by setting its help locations and splitting the
 * limit's properties into two groups. GetPropertyGroups takes the properties from
 * GetLimitProperties, marks AllowedInstances as important and places it in "Application Options",
 * and sends every other property to "Other Properties".
 */
using System;
using System.Collections.Generic;
using ZaltaVex.Licensing.v5;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class ApplicationLimitEditor : SimpleLimitEditor
    {
        public ApplicationLimitEditor( DocumentEditor documentEditor )
            : base( documentEditor )
        {
            this.ContextHelp = "Application Limit.html";
            this.ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Application Limit.html";
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> group1 = new List<EditorProperty>();
            List<EditorProperty> group2 = new List<EditorProperty>();

            foreach (EditorProperty p in this.GetLimitProperties())
            {
                // Matching uses the exact property name, so any other name falls to the default
                // branch. An empty property list yields two empty groups.
                switch (p.Property.Name)
                {
                    case "AllowedInstances":
                        p.Flags = PropertyFlags.Important;
                        group1.Add(p);
                        break;
                    default:
                        group2.Add(p);
                        break;
                }
            }

            return new PropertyGroup[] 
		    { 
			    new PropertyGroup("Application Options", true, group1.ToArray()),
			    new PropertyGroup("Other Properties", false, group2.ToArray())
		    };
        }
    }
}
