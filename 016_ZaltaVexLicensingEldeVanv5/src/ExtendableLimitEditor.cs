/*
 * Builds the property groups for a limit editor by splitting the limit's properties into an
 * expanded "Extensions" group and a collapsed "Other Properties" group. Subclasses call this
 * through base.GetPropertyGroups and rely on that group order.
 */
using ZaltaVex.AppDom.v5;
using System.Collections.Generic;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class ExtendableLimitEditor : SuperFormLimitEditor
    {
        public ExtendableLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
        }

        protected override ZaltaVex.AppDom.v5.PropertyGroup[] GetPropertyGroups()
        {
            var defaultProperties = new List<EditorProperty>();
            var extensionProperties = new List<EditorProperty>();

            foreach (var prop in this.GetLimitProperties())
            {
                // The boolean result of ProcessExtensionProperty alone decides the group; any
                // property it rejects lands in "Other Properties".
                if (ProcessExtensionProperty(prop))
                    extensionProperties.Add(prop);
                else
                {
                    var name = prop.Property.Name;
                    defaultProperties.Add(prop);
                }
            }

            // Extensions must stay at index 0 and Other Properties at index 1, because
            // FeatureLimitEditor reads the groups by those indices.
            return new PropertyGroup[]
            {
                new PropertyGroup("Extensions", true, extensionProperties.ToArray()),
                new PropertyGroup("Other Properties", false, defaultProperties.ToArray()),
            };
        }
    }
}
