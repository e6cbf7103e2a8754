/*
 * Configures the property editor for the beta limit: it takes the limit's properties from the base
 * editor, moves four of them into a leading "Options" group with fixed sort orders and friendly
 * labels, and leaves all the rest in "Other Properties". The message property also gets a
 * multiline text box in place of its default control.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Elrora.Shared;

    using ZaltaVex.AppDom.v5;
    using ZaltaVex.Licensing.v5;

    #endregion

    public class BetaLimitEditor : SuperFormLimitEditor
    {
        #region Constructors (1) 

        public BetaLimitEditor(DocumentEditor documentEditor)
            : base(documentEditor)
        {
            base.ContextHelp = "Beta Limit.html";
            base.ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Beta Limit.html";
        }

        #endregion Constructors 

        #region Methods (1) 

        // Protected Methods (1) 

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> group1ImportantProperties = new List<EditorProperty>();
            List<EditorProperty> group2AllProperties = new List<EditorProperty>();

            // Each property either matches a case, gets its settings, is added to the first group
            // and skips ahead through continue, or falls out of the switch and lands in the second
            // group.
            foreach (EditorProperty property in this.GetLimitProperties())
            {
                switch (property.Property.Name)
                {
                    case "Message":

                        property.SortOrder = 10;
                        // The flags are OR-ed in, so any flags the property already carries are
                        // kept.
                        property.Flags |= PropertyFlags.Important | PropertyFlags.FullWidth;


                        // A word-wrapping text box 100 pixels high that accepts Enter and Tab, so
                        // the message can span several lines and contain tabs.
                        OfficeTextBox messageTextBox = new OfficeTextBox();

                        messageTextBox.Multiline = true;
                        messageTextBox.Height = 100;
                        messageTextBox.Scrollbars = ScrollBars.Both;
                        messageTextBox.WordWrap = true;
                        messageTextBox.AcceptsReturn = true;
                        messageTextBox.AcceptsTab = true;

                        property.Control = messageTextBox;

                        group1ImportantProperties.Add(property);
                        continue;
                    case "UpdateUrl":
                        // Sort orders 10, 20, 30 and 40 fix the order of the four options inside
                        // their group.
                        property.SortOrder = 20;
                        property.FriendlyName = "Update URL";
                        property.Flags |= PropertyFlags.Important;

                        group1ImportantProperties.Add(property);
                        continue;
                    case "ShouldShowForm":
                        property.SortOrder = 30;
                        property.FriendlyName = "Show form when beta expires";

                        group1ImportantProperties.Add(property);
                        continue;
                    case "BrowseUpdate":
                        property.SortOrder = 40;
                        property.FriendlyName = "Show update url as message";

                        group1ImportantProperties.Add(property);
                        continue;
                }

                group2AllProperties.Add(property);
            }

            // The options group comes first in the returned array, ahead of the catch-all group.
            return new PropertyGroup[]
            {
                new PropertyGroup("Options", true, group1ImportantProperties.ToArray()),
                new PropertyGroup("Other Properties", false, group2AllProperties.ToArray())
            };
        }

        #endregion Methods 
    }
}
