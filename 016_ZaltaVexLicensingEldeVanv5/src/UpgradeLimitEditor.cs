/*
 * Edits an upgrade limit by building an "Upgrade Settings" group from a note label, selected
 * public properties of SerialNumberInfo reached by a dotted path, and some of the limit's own
 * properties, with sort orders that interleave them. The character set is edited in a separate
 * dialog opened by a button, and that dialog works on the limit's SerialNumberInfo. All remaining
 * limit properties go to "Other Properties".
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Reflection;

    using Elrora.Shared;

    using ZaltaVex.AppDom.v5;
    using ZaltaVex.Licensing.v5;

    #endregion

    public class UpgradeLimitEditor : SimpleLimitEditor
    {
        #region Constructors (1) 

        public UpgradeLimitEditor(DocumentEditor documentEditor)
            : base(documentEditor)
        {
            base.ContextHelp = "Upgrade Limit.html";
            base.ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Upgrade Limit.html";
        }

        #endregion Constructors 

        #region Methods (2) 

        // Protected Methods (1) 

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> group1ImportantProperties = new List<EditorProperty>();
            List<EditorProperty> group2AllProperties = new List<EditorProperty>();

            // The note label has no property behind it; sort order 0 puts it ahead of every other
            // item in the group.
            EditorProperty property = new EditorProperty(null);

            Label noteLabel = new Label();

            noteLabel.Text = "Copy the values from the previous edition's license in the Serial Numbers section of the General Properties tab.";
            noteLabel.Height = 40;

            property.Control = noteLabel;
            property.SortOrder = 0;
            property.Flags |= PropertyFlags.FullWidth;

            group1ImportantProperties.Add(property);

            // A new EditorProperty is made for each public instance property of SerialNumberInfo,
            // with a PropertyName path such as "SerialNumberInfo.Prefix". Only the six names in
            // the switch are added to a group; any other property is created and then dropped.
            foreach (PropertyInfo propertyInfo in typeof(SerialNumberInfo).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                property = new EditorProperty(propertyInfo);
                property.PropertyName = "SerialNumberInfo." + propertyInfo.Name;

                switch (propertyInfo.Name)
                {
                    case "Prefix":
                        property.SortOrder = 10;
                        // UpperCase is set only on the prefix.
                        property.Flags |= PropertyFlags.Important | PropertyFlags.UpperCase;

                        group1ImportantProperties.Add(property);
                        continue;
                    case "MinSeed":

                        // Sort orders 20, 21 and 22 keep the seed range and step next to each
                        // other.
                        property.SortOrder = 20;

                        group1ImportantProperties.Add(property);
                        continue;
                    case "MaxSeed":

                        property.SortOrder = 21;

                        group1ImportantProperties.Add(property);
                        continue;
                    case "Step":

                        property.SortOrder = 22;

                        group1ImportantProperties.Add(property);
                        continue;
                    case "Algorithm":
                        property.SortOrder = 30;

                        group1ImportantProperties.Add(property);
                        continue;

                    case "CharacterSet":
                        // CharacterSet is shown as an unlabeled button rather than a value field,
                        // with AutoSize off and NoAutoMap added. Its break works like continue
                        // because nothing follows the switch in the loop.
                        property.SortOrder = 40;
                        property.AutoSize = false;
                        property.Flags |= PropertyFlags.NoAutoMap;

                        SkinnedButton characterSetButton = new SkinnedButton();

                        characterSetButton.Text = "Character Set";
                        characterSetButton.Click += this.btn_Click;
                        characterSetButton.Width = 150;

                        property.Control = characterSetButton;
                        property.ShowLabel = false;

                        group1ImportantProperties.Add(property);
                        break;
                }
            }

            foreach (EditorProperty limitProperty in this.GetLimitProperties())
            {
                property = limitProperty;

                switch (property.Property.Name)
                {
                    // Skipped because its members were already added one by one above.
                    case "SerialNumberInfo":
                        continue;
                    case "SerialNumberMask":
                        // Sort orders 11 and 12 place the mask and OriginalUsedExtensions between
                        // Prefix (10) and MinSeed (20).
                        property.SortOrder = 11;
                        property.Flags |= PropertyFlags.Important;
                        ProcessMaskProperty(property);

                        group1ImportantProperties.Add(property);
                        continue;
                    case "OriginalUsedExtensions":
                        property.SortOrder = 12;
                        property.Flags |= PropertyFlags.Important;

                        group1ImportantProperties.Add(property);
                        continue;
                    case "SerialNumber":
                        // SerialNumber ends up in the second group like any unmatched property,
                        // but with the Advanced flag added.
                        property.Flags |= PropertyFlags.Advanced;

                        group2AllProperties.Add(property);
                        continue;
                }

                group2AllProperties.Add(property);
            }

            return new PropertyGroup[]
            {
                new PropertyGroup("Upgrade Settings", true, group1ImportantProperties.ToArray()),
                new PropertyGroup("Other Properties", false, group2AllProperties.ToArray())
            };
        }

        /// <summary>
        /// Opens the character set editor modally on the current limit's SerialNumberInfo and
        /// disposes it once it closes. The dialog result is not read, and the cast assumes the
        /// limit is an UpgradeLimit.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            UpgradeLimit limit = (UpgradeLimit)this.Limit;

            using (CharacterSetEditorForm editor = new CharacterSetEditorForm(limit.SerialNumberInfo))
            {
                editor.ShowDialog(this);
            }
        }

        #endregion Methods 
    }
}
