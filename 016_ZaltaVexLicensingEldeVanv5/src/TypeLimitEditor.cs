/*
 * Turns the feature-limit editor into an editor for a TypeLimit, where each authorized option is a
 * type named in the grid. It relabels the groups through OptionName "Type", adds a browse button
 * to each row's Name cell, and moves two type-checking settings into the authorized group.
 */
using ZaltaVex.AppDom.v5;

using ZaltaVex.Licensing.v5;

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Elrora.Shared;
using Infragistics.Win.UltraWinGrid;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class TypeLimitEditor : FeatureLimitEditor
    {
        public TypeLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            this.ContextHelp = "Type Limit.html";
            this.ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/Type Limit.html";
        }

        /// <summary>
        /// Renames the first group "Authorized Types" and makes blank rows default to names such as
        /// "Type0".
        /// </summary>
        public override string OptionName => "Type";

        /// <summary>
        /// Takes the three groups from FeatureLimitEditor, in the order grid, Extensions, Other,
        /// and moves CheckEntireStack and ForceStrongNameVerification from Other Properties into
        /// the authorized group.
        /// </summary>
        protected override ZaltaVex.AppDom.v5.PropertyGroup[] GetPropertyGroups()
		{
            var properties = base.GetPropertyGroups();

            var authorizedList = new List<EditorProperty>(properties[0].Properties);
            var extensionProperties = new List<EditorProperty>(properties[1].Properties);
            var defaultProperties = new List<EditorProperty>(properties[2].Properties);

            // Single throws unless Other Properties holds exactly one CheckEntireStack entry.
            var checkEntireStack = defaultProperties.Single(x => x.PropertyName == nameof(TypeLimit.CheckEntireStack));
            // The assignment replaces any existing flags, while ForceStrongNameVerification below
            // keeps its flags and only adds FullWidth.
            checkEntireStack.Flags = PropertyFlags.FullWidth;
            // SortOrder 10 and 20 place both settings after the grid, which has SortOrder 1.
            checkEntireStack.SortOrder = 10;
            checkEntireStack.FriendlyName = "Check the entire call stack for an authorized type";
            defaultProperties.Remove(checkEntireStack);
            authorizedList.Add(checkEntireStack);

            var forceStrongNameVeriy = defaultProperties.Single(x => x.PropertyName == nameof(TypeLimit.ForceStrongNameVerification));
            forceStrongNameVeriy.Flags |= PropertyFlags.FullWidth;
            forceStrongNameVeriy.SortOrder = 20;
            defaultProperties.Remove(forceStrongNameVeriy);
            authorizedList.Add(forceStrongNameVeriy);

            return new PropertyGroup[]
            {
                new PropertyGroup("Authorized " + OptionName + "s", true, authorizedList.ToArray()),
                new PropertyGroup("Extensions", true, extensionProperties.ToArray()),
                new PropertyGroup("Other Properties", false, defaultProperties.ToArray()),
            };
		}

        /// <summary>
        /// Adds an edit button with a browse icon to each Name cell; clicking it calls
        /// FeatureListClickCellButton.
        /// </summary>
        protected override void InitializFeatureListLayout(object sender, InitializeLayoutEventArgs e)
        {
            base.InitializFeatureListLayout(sender, e);

            var column = e.Layout.Bands[0].Columns["Name"];
            column.Style = ColumnStyle.EditButton;
            column.CellButtonAppearance.Image = Icons.GetIconAt(CommonIconIndex.BrowseActionScripts);
        }

        /// <summary>
        /// Opens PickTypeForm. If the dialog ends with OK, the Name cell receives the
        /// assembly-qualified name of the selected type without version details. Any other result
        /// leaves the cell unchanged.
        /// </summary>
        protected override void FeatureListClickCellButton(object sender, CellEventArgs e)
        {
            base.FeatureListClickCellButton(sender, e);

            using (var form = new PickTypeForm())
            {
                if (form.ShowDialog(this) != DialogResult.OK) return;

                e.Cell.Value = TypeHelper.GetNonVersionedAssemblyQualifiedName(form.SelectedType);
            }    
        }
    }
}
