/*
 * Named list of editor properties with a flag marking whether the group is important.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class PropertyGroup
    {
        public List<EditorProperty> Properties;
        public String Name;
        public Boolean Important;

        public PropertyGroup(String name, Boolean important, IEnumerable<EditorProperty> properties)
        {
            Name = name;
            // A List argument is kept as is, not copied, so later changes to it show up in the
            // group; other sequences are copied, and a null sequence throws.
            Properties = properties as List<EditorProperty> ?? properties.ToList();
            Important = important;
        }
    }
}
