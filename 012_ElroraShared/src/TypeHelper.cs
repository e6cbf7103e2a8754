using System;
using System.IO;
using System.Reflection;

namespace Elrora.Shared
{
    /// <summary>
    /// Finds types and assemblies by name and reads assembly versions.
    /// </summary>
    public static class TypeHelper
    {
        /// <summary>
        /// Resolves a type name: as given, then in each loaded assembly, then with
        /// defaultNamespace or as a type of the assembly of that name. Null when not found unless
        /// throwOnError.
        /// </summary>
        public static Type FindType(string name, bool throwOnError, string defaultNamespace = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                if (throwOnError)
                    throw new ArgumentNullException("name");
                return null;
            }
            Type type = Type.GetType(name, false, true);
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (type != null)
                    break;
                if (asm is System.Reflection.Emit.AssemblyBuilder)
                    continue;
                type = asm.GetType(name, false, true);
                if (type == null && defaultNamespace != null)
                    type = asm.GetType(defaultNamespace + "." + name, false, true);
            }
            if (type == null && defaultNamespace != null && name.IndexOf(',') < 0)
                type = Type.GetType(name + ", " + defaultNamespace, false, true);
            if (type == null && throwOnError)
                throw new TypeLoadException(string.Format("Type '{0}' could not be found.", name));
            return type;
        }

        /// <summary>
        /// The loaded assembly of that name, else one of that name in the given folders.
        /// </summary>
        public static Assembly FindAssembly(string name, bool throwOnError, Version version, string[] paths)
        {
            AssemblyName wanted = new AssemblyName(name);
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                AssemblyName an = asm.GetName();
                if (string.Equals(an.Name, wanted.Name, StringComparison.OrdinalIgnoreCase) && (version == null || an.Version == version))
                    return asm;
            }
            if (paths != null)
                foreach (string folder in paths)
                    foreach (string ext in new[] { ".dll", ".exe" })
                    {
                        string file = Path.Combine(folder, wanted.Name + ext);
                        if (File.Exists(file))
                            return LoadAssemblyFrom(file);
                    }
            if (throwOnError)
                throw new FileNotFoundException(string.Format("Assembly '{0}' could not be found.", name), name);
            return null;
        }

        /// <summary>Loads the assembly at path, or returns it when already loaded.</summary>
        public static Assembly LoadAssemblyFrom(string path)
        {
            return Assembly.LoadFrom(Path.GetFullPath(path));
        }

        /// <summary>The informational version when it parses, else the assembly version.</summary>
        public static ParsedVersion GetAssemblyVersion(Assembly assembly)
        {
            var info = (AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyInformationalVersionAttribute));
            if (info != null)
            {
                try
                {
                    return new ParsedVersion(info.InformationalVersion);
                }
                catch (Exception)
                {
                }
            }
            return new ParsedVersion(assembly.GetName().Version);
        }

        /// <summary>"Namespace.Type, Assembly" without version, culture or key.</summary>
        public static string GetNonVersionedAssemblyQualifiedName(Type type)
        {
            if (type == null)
                return null;
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }
    }
}
