/*
 * Builds the property editor form for a network license limit and adapts how some of its values
 * are shown. The constructor sets the title and help reference. GetPropertyGroups routes each
 * reflected property by name into a license, licensing or default list and returns four groups.
 * GetLimitProperties swaps one inherited property entry for another, and GetEnumListValue turns
 * tracking method values into display items with localized text. These are overrides, so the base
 * editor decides when each one runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.Resources.v5;
using ZaltaVex.Licensing.EldeVan.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.Nlm.v5;
using ZaltaVex.Licensing.Nlm.Core.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.Nlm.EldeVan.v5
{
    public class NetworkLicenseLimitEditor : SuperFormLimitEditor
    {
        public NetworkLicenseLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            // This body runs after the base constructor, so Limit must already be set; its runtime
            // type name fills the formatted title.
            this.Text = GarrovelStringTable.Default.GetTextFormatted("NetLm_Limit_Edit_Title", Limit.GetType().Name);
            this.ReferenceHelp = "https://zaltavex.com/support/documentation/definitions/network-license-manager/network-license-limit/";
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> license = new List<EditorProperty>();
            List<EditorProperty> licensing = new List<EditorProperty>();
            List<EditorProperty> properties = new List<EditorProperty>();
            List<EditorProperty> advanced = new List<EditorProperty>();

            // Each property goes to exactly one list. The switch keys on the reflected property
            // name, so renaming a property on the limit moves it to the default group.
            foreach (EditorProperty it in this.GetReflectedProperties())
            {
                switch (it.Property.Name)
                {
                    case "ProtectedLicense":
                        license.Add(it);
                        // The certificate control replaces the default editor; if the limit does
                        // not implement INetworkLimit, the as cast passes null to it.
                        CertificateEditorControl ctrl1 = new CertificateEditorControl(this.Limit as INetworkLimit);
                        it.Control = ctrl1;
                        it.Flags |= PropertyFlags.LabelsOnTop | PropertyFlags.DisplayFullWidth;
                        it.ShowLabel = false;
                        it.SortOrder = 1;
                        break;
                    case "MaxSeats":
                        licensing.Add(it);
                        // MaxSeats takes 1 to 32767 and has sort order 21, after UpdateLocation
                        // (19) and ConfigurationLocation (20) and before LogFileLocation (25).
                        it.Min = new decimal(1);
                        it.Max = new decimal(32767);
                        it.AutoSize = false;
                        it.SortOrder = 21;
                        it.Flags |= PropertyFlags.Required;
                        break;
                    // ReferenceLocation has the lowest sort order in the licensing list, 10, and
                    // is the only location marked Required.
                    case "ReferenceLocation":
                        it.FriendlyName = GarrovelStringTable.Default.GetText("NetLm_Limit_Ref_Loc_Friendly");
                        it.Flags |= PropertyFlags.Required;
                        it.SortOrder = 10;
                        licensing.Add(it);
                        break;
                    case "UpdateLocation":
                        it.FriendlyName = GarrovelStringTable.Default.GetText("NetLm_Limit_Upd_Loc_Friendly");
                        // The update and configuration locations are read only in this editor.
                        it.Flags |= PropertyFlags.ReadOnly;
                        it.SortOrder = 19;
                        licensing.Add(it);
                        break;
                    case "ConfigurationLocation":
                        licensing.Add(it);
                        it.SortOrder = 20;
                        it.FriendlyName = GarrovelStringTable.Default.GetText("NetLm_Limit_Con_Loc_Friendly");
                        it.Flags |= PropertyFlags.ReadOnly;
                        break;
                    case "LogFileLocation":
                        licensing.Add(it);
                        it.FriendlyName = GarrovelStringTable.Default.GetText("NetLm_Limit_Log_Loc_Friendly");
                        it.SortOrder = 25;
                        break;
                    case "TrackingMethod":
                        licensing.Add(it);
                        it.FriendlyName = GarrovelStringTable.Default.GetText("NetLm_Limit_Trk_Method_Friendly");
                        it.SortOrder = 30;
                        break;
                    case "TrackingUsers":
                        licensing.Add(it);
                        it.SortOrder = 31;
                        break;
                    default:
                        properties.Add(it);
                        break;
                }
            }

            // The returned order is the licensing list under the general label, then the
            // certificate, then a features group, then the default list under the advanced label;
            // only the last group passes false.
            return new PropertyGroup[]
            {
                new PropertyGroup(GarrovelStringTable.Default.GetText("NetLm_Limit_General_Label"), true, licensing.ToArray()),
                new PropertyGroup(GarrovelStringTable.Default.GetText("NetLm_Limit_Lic_Label"), true, license.ToArray()),
                new PropertyGroup(GarrovelStringTable.Default.GetText("NetLm_Limit_Features_Label"), true, advanced.ToArray()),
                new PropertyGroup(GarrovelStringTable.Default.GetText("NetLm_Limit_Advanced_Label"), false, properties.ToArray())
            };
        }

        protected override EditorProperty[] GetLimitProperties()
        {
            EditorProperty[] p = base.GetLimitProperties();
            for (int i = 0; i < p.Length; i++)
            {
                // Matching entries are replaced in place, so the array keeps its length and order.
                // When no entry has that name, the base result comes back unchanged.
                if (p[i].PropertyName == "NetworkKeepsProtected")
                {
                    // The new entry is built from UseLimit's AutoCheckProtection property, and its
                    // PropertyName is set to match that property.
                    EditorProperty newp = new EditorProperty((typeof(UseLimit).GetProperty("AutoCheckProtection")));
                    newp.PropertyName = "AutoCheckProtection";
                    p[i] = newp;
                }
            }
            return p;
        }

        protected override Infragistics.Win.ValueListItem GetEnumListValue(object value)
        {
            // The value is cast to NetworkLicenseTrackingMethod; TrackLimitUsers and
            // TrackUsageInSession each get a localized label.
            switch ((NetworkLicenseTrackingMethod)value)
            {
                case NetworkLicenseTrackingMethod.TrackLimitUsers:
                    return new Infragistics.Win.ValueListItem(value, GarrovelStringTable.Default.GetText("NetLm_Tracking_Method_LimitUser"));
                case NetworkLicenseTrackingMethod.TrackUsageInSession:
                    return new Infragistics.Win.ValueListItem(value, GarrovelStringTable.Default.GetText("NetLm_Tracking_Method_UsageInSession"));
            }
            // Any other tracking method value yields null instead of a list item.
            return null;
        }
    }
}
