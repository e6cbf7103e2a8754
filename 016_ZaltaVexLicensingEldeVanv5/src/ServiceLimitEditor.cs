/*
 * Arranges the editor for a service limit and supplies display text for its host-type enum.
 * GetPropertyGroups puts Allowed and ServiceNames into "Service Options" and the rest into "Other
 * Properties". GetEnumListValue overrides the base hook that turns an enum value into a
 * ValueListItem, pairing each ServiceTypes value with a readable label.
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class ServiceLimitEditor : SimpleLimitEditor
    {
        public ServiceLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
	{
	    ContextHelp = "Service Limit.html";
	    ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Service Limit.html";
	}

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> important = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();

            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "Allowed":
                        // Assignment replaces the property's existing flags with Important only.
                        // ServiceNames below uses |= and keeps its own flags.
                        ep.Flags = PropertyFlags.Important;
                        ep.FriendlyName = "Allowed Host Type";
                        ep.SortOrder = 10;
                        important.Add(ep);
                        break;
                    case "ServiceNames":
                        ep.FriendlyName = "Custom Service Name";
                        ep.SortOrder = 20;
                        // Rank 20 places this after Allowed at 10.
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
                new PropertyGroup("Service Options", true, important.ToArray()),
                new PropertyGroup("Other Properties", false, other.ToArray()),
            }; 
        }

        protected override Infragistics.Win.ValueListItem GetEnumListValue(object value)
        {
            // The boxed value is unboxed as ServiceTypes. Each listed member keeps the original
            // value as the item's data and gets a readable label; for example,
            // ServiceTypes.Asp_Net is shown as "ASP.NET Servers".
            switch ((ServiceTypes)value)
            {
                case ServiceTypes.None: return new Infragistics.Win.ValueListItem(value, "None");
                case ServiceTypes.Desktop: return new Infragistics.Win.ValueListItem(value, "Stand Alone Applications");
                case ServiceTypes.Asp_Net: return new Infragistics.Win.ValueListItem(value, "ASP.NET Servers");
                case ServiceTypes.WebService: return new Infragistics.Win.ValueListItem(value, "XML Web Services");
                case ServiceTypes.Custom: return new Infragistics.Win.ValueListItem(value, "Custom");
                case ServiceTypes.ServiceProcess: return new Infragistics.Win.ValueListItem(value, "Windows Services");
                case ServiceTypes.AnyHost: return new Infragistics.Win.ValueListItem(value, "Any Server or Service");
                case ServiceTypes.WebApplication: return new Infragistics.Win.ValueListItem(value, "ASP.NET or XML Web Services");
                // Any value that matches none of the eight cases returns null instead of an item.
                default: return null;
            }
        }
    }
}
