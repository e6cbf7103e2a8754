/*
 * Edits the envoy license limit as a trimmed version of the simple limit editor. It takes the base
 * property groups and keeps only Name and MaxFileAge in the first group, making MaxFileAge
 * read-only with a tip and padding. It then renames that group and appends an empty spacer row.
 */
using Elrora.Shared;
using ZaltaVex.Licensing.EldeVan.v5;
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using System.Windows.Forms;

namespace ZaltaVex.Licensing.Nlm.EldeVan.v5
{
    public class NetworkLicenseEnvoyLimitEditor : SimpleLimitEditor
    {
        public NetworkLicenseEnvoyLimitEditor(DocumentEditor documentEditor) : base(documentEditor) 
        {
            this.Header = CoreResources.LimitHeaderLicensing;
            this.ReferenceHelp = "them.envoylicenselimit";
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            PropertyGroup[] groups = base.GetPropertyGroups();
            List<EditorProperty> owner = groups[0].Properties;
            List<EditorProperty> properties = new List<EditorProperty>();

            // Properties to drop are gathered first and removed after the loop, since removing
            // while indexing would skip items. For example, Name, MaxFileAge and Foo leave only
            // Name and MaxFileAge.
            for (int i = 0; i < owner.Count; i++)
            {
                EditorProperty property = owner[i];
                switch (property.Property.Name)
                {
                    case "Name":
                        continue;

                    case "MaxFileAge":
                        property.Flags = PropertyFlags.ReadOnly;
                        property.Tip = CoreResources.EditorInfoMaxFileAge;
                        property.Padding = 20;
                        continue;
                }
                properties.Add(property);
            }

            foreach (EditorProperty property in properties)
            {
                owner.Remove(property);
            }

            // A read-only row with a blank 50-pixel label and no backing property pads the end of
            // the group.
            EditorProperty div = new EditorProperty((System.Reflection.PropertyInfo)null);
            div.Flags = PropertyFlags.ReadOnly;
            div.AutoSize = true;
            div.Control = new Label() { Text = string.Empty, Height = 50 };
            groups[0].Name = Resources.EnvoyGroupAuthorization;
            groups[0].Properties.Add(div);

            return groups;
        }
    }
}
