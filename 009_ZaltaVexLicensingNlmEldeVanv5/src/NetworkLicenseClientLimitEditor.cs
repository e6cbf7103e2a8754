/*
 * Builds the property editor form for a network client limit: the constructor sets the window
 * title and help reference, and GetPropertyGroups sorts the reflected properties of the edited
 * limit into three labeled groups. Each property is matched by name and given its control, tip,
 * friendly name, sort order and flags, then placed in one list. Any name not listed falls to the
 * last group. The lists are returned as PropertyGroup arrays in a fixed order: general, license,
 * then advanced labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZaltaVex.AppDom.Resources.v5;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.EldeVan.v5;
using ZaltaVex.Licensing.Nlm.v5;

namespace ZaltaVex.Licensing.Nlm.EldeVan.v5
{
    public class NetworkLicenseClientLimitEditor : SuperFormLimitEditor
    {
        public NetworkLicenseClientLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            // This body runs after the base constructor, so Limit must already be set by then; its
            // runtime type name fills the formatted title.
            this.Text = GarrovelStringTable.Default.GetTextFormatted("NetLm_ClientLimit_Edit_Title", Limit.GetType().Name);
            this.ReferenceHelp = "https://zaltavex.com/support/documentation/definitions/network-license-manager/network-license-client-limit/";
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> license = new List<EditorProperty>();
            List<EditorProperty> properties = new List<EditorProperty>();
            List<EditorProperty> advanced = new List<EditorProperty>();

            // Each reflected property lands in exactly one list, so adding a case takes a property
            // out of the default group.
            foreach (EditorProperty it in this.GetReflectedProperties())
            {
                switch (it.Property.Name)
                {
                    case "ProtectedLicense":
                        license.Add(it);
                        // The certificate control replaces the default editor for this property;
                        // if the limit does not implement INetworkLimit, the as cast passes null.
                        CertificateEditorControl ctrl1 = new CertificateEditorControl(this.Limit as INetworkLimit);
                        it.Control = ctrl1;
                        // Flags are OR'ed so that flags already on the property stay set; the
                        // label is hidden because the control spans the full width.
                        it.Flags |= PropertyFlags.LabelsOnTop | PropertyFlags.DisplayFullWidth;
                        it.ShowLabel = false;
                        it.SortOrder = 1;
                        break;
                    case "MaxSeats":
                        advanced.Add(it);
                        it.Tip = GarrovelStringTable.Default.GetText("NetLm_Client_Limit_File_Tip");
                        // The seat count is bounded to 1 through 32767, so 0 or 40000 fall outside
                        // the range the editor is given.
                        it.Min = new decimal(1);
                        it.Max = new decimal(32767);
                        it.AutoSize = false;
                        it.SortOrder = 20;
                        it.Flags |= PropertyFlags.Required;
                        break;
                    case "RequestInfo":
                        advanced.Add(it);
                        it.Flags |= PropertyFlags.Lockable;
                        it.FriendlyName = GarrovelStringTable.Default.GetText("NetLm_Client_Limit_ReqInfo_Friendly");
                        it.Tip = GarrovelStringTable.Default.GetText("NetLm_Client_Limit_ReqInfo_Tip");
                        it.SortOrder = 29;
                        break;
                    case "IncludeSupport":
                        advanced.Add(it);
                        it.FriendlyName = GarrovelStringTable.Default.GetText("NetLm_Client_Limit_IncSup_Friendly");
                        it.Flags |= PropertyFlags.Unlockable;
                        it.Tip = GarrovelStringTable.Default.GetText("NetLm_Client_Limit_IncSup_Tip");
                        it.SortOrder = 30;
                        break;
                    case "EncryptLicense":
                        it.Tip = GarrovelStringTable.Default.GetText("NetLm_Client_Limit_Encryption_Tip");
                        it.FriendlyName = GarrovelStringTable.Default.GetText("NetLm_Client_Limit_Encryption_Friendly");
                        it.SortOrder = 32;
                        // EncryptLicense is read only yet Lockable, and it sorts just before
                        // EncryptionPassword (32, then 33).
                        it.Flags |= PropertyFlags.ReadOnly | PropertyFlags.Lockable;
                        advanced.Add(it);
                        break;
                    case "EncryptionPassword":
                        it.SortOrder = 33;
                        it.FriendlyName = GarrovelStringTable.Default.GetText("NetLm_Client_Limit_Encryption_Friendly");
                        it.Flags |= PropertyFlags.Lockable;
                        advanced.Add(it);
                        break;
                    default:
                        properties.Add(it);
                        break;
                }
            }

            // The advanced list feeds the first group, under the general label, and the default
            // list feeds the third group, under the advanced label; the boolean is true for the
            // first two groups and false for the last.
            return new PropertyGroup[]
            {
                new PropertyGroup(GarrovelStringTable.Default.GetText("NetLm_Limit_General_Label"), true, advanced.ToArray()),
                new PropertyGroup(GarrovelStringTable.Default.GetText("NetLm_Limit_Lic_Label"), true, license.ToArray()),
                new PropertyGroup(GarrovelStringTable.Default.GetText("NetLm_Limit_Advanced_Label"), false, properties.ToArray())
            };
        }
    }
}
