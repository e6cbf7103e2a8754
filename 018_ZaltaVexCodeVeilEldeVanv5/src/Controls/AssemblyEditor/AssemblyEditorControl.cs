using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZaltaVex.CodeVeil.Core.v5;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.CodeVeil.EldeVan.v5.Controls.AssemblyEditor
{
    public class AssemblyEditorControl : EditorControl
    {
        public AssemblyEditorControl()
        {
            // Registers AssemblyConfig with the mapper, which supplies the Assembly root object.
            Mapper.AddObject(typeof(AssemblyConfig));
    }

        [Browsable(false)]
        public AssemblyConfig Assembly
        {
            get { return Mapper.RootObject as AssemblyConfig; }
        }

        [Browsable(false)]
        public ProjectSettings Project
        {
            get
            {
                // Null while no assembly is bound.
                return (Assembly != null) ? Assembly.RootObject : null;
            }
        }

        /// <summary>
        /// The type list is built on the first call and cached. With the default empty list, every
        /// type returns false.
        /// </summary>
        public bool AttributeFilter(Type type)
        {
            return (attributeTypes ?? (attributeTypes = new List<Type>(GetAttributeTypes()))).Contains(type);
        }

        internal List<Type> attributeTypes;

        /// <summary>
        /// Subclasses override this to list the attribute types they accept.
        /// </summary>
        protected virtual IEnumerable<Type> GetAttributeTypes()
        {
            yield break;
        }
    }
}
