/*
 * Arranges the editor for a script limit in three groups. Language gets a fixed two-item
 * drop-down, ValidateScript and GrantedScript get multiline fixed-font boxes, and ShouldPreCompile
 * is renamed. These four form the "Script" group, ranked 10, 20, 30 and 100. Properties goes to
 * its own "Properties" group, and everything else goes to "Other Properties".
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class ScriptLimitEditor : SuperFormLimitEditor
    {
        public ScriptLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
	{
	    ContextHelp = "Script Limit.html";
	    ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Script Limit.html";
	}

        protected override PropertyGroup[] GetPropertyGroups()
        {
            List<EditorProperty> important = new List<EditorProperty>();
            List<EditorProperty> properties = new List<EditorProperty>();
            List<EditorProperty> other = new List<EditorProperty>();

            foreach (EditorProperty ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "Properties":
                    {
                        ep.FriendlyName = "Property";
                        // Assignment replaces earlier flags. This is the only property put in the
                        // middle group, so that group is empty when the limit has no property
                        // named Properties.
                        ep.Flags = PropertyFlags.FullWidth | PropertyFlags.ExpandedFullWidth;
                        properties.Add(ep);
                        break;
                    }
                    case "Language":
                    {
                        var combo = new OfficeComboBox();
                        combo.Items.Add("C#");
                        combo.Items.Add("Visual Basic");
                        combo.Width = 100;
                        // DropDownList restricts the choice to the two listed items, so free text
                        // cannot be typed.
                        combo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
                        ep.Control = combo;
                        ep.AutoSize = false;
                        ep.SortOrder = 10;
                        important.Add(ep);
                        break;
                    }
                    // Both script properties share one control setup, and only their rank differs.
                    // The rank is set after the add, which still works because the list holds the
                    // same object.
                    case "GrantedScript":
                    case "ValidateScript":
                    {
                        var text = new OfficeTextBox() 
                        {
                            Multiline = true,
                            Height = 100,
                            Font = FixedFont,
                            Scrollbars = ScrollBars.Both,
                            WordWrap = false
                        };
                        ep.Control = text;
                        ep.Flags = PropertyFlags.FullWidth;
                        important.Add(ep);
                        // ValidateScript ranks 20 and GrantedScript ranks 30, so validation comes
                        // before the granted script, with Language ahead of both at 10.
                        if (ep.Property.Name == "ValidateScript")
                            ep.SortOrder = 20;
                        else
                            ep.SortOrder = 30;
                        break;
                    }
                    case "ShouldPreCompile":
                    {
                        ep.FriendlyName = "Pre-compile scripts";
                        ep.Flags = PropertyFlags.FullWidth;
                        // Rank 100 is the highest in the group, leaving room after the scripts at
                        // 20 and 30.
                        ep.SortOrder = 100;
                        important.Add(ep);
                        break;
                    }
                    default:
                        other.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Script", true, important.ToArray()),
                new PropertyGroup("Properties", true, properties.ToArray()),
                new PropertyGroup("Other Properties", false, other.ToArray()),
            }; 
        }
    }
}
