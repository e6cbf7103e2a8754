/*
 * A class-level attribute naming a Type; AllowMultiple lets one class list several such types.
 */
using System;

namespace ZaltaVex.AppDom.v5
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ComponentDependsOnAttribute : Attribute
    {
        public ComponentDependsOnAttribute() { }
        public ComponentDependsOnAttribute(Type type)
        {
            this.Type = type;
        }

        public Type Type { get; set; }
    }
}
