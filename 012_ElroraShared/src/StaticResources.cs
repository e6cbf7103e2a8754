/*
 * Looks up localized strings in the .resources manifests of assemblies on the call stack, and
 * writes them into objects whose string members hold "#key" placeholders. GetString finds a
 * ResourceManager for each assembly by name and caches it in _managers under the assembly's hash
 * code, or caches a marker when none exists. The Localize methods walk controls or object graphs
 * by reflection and replace each placeholder with GetString's result. CreateForAssembly shares one
 * instance per assembly through a static table.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using Elrora.Shared;

namespace Elrora.Shared {
    public class StaticResources {
        public StaticResources() {
        }
        public StaticResources(string resourceName) {
            _resourceName = resourceName;
        }

        private Hashtable _managers = new Hashtable();
        private string _resourceName;
        public string ResourceName {
            get { return _resourceName; }
            set { _resourceName = value; }
        }

        private static Hashtable _staticResources = new Hashtable();
        /// <summary>
        /// A null assembly gets a fresh instance with no ResourceName, and GetString throws on such
        /// an instance.
        /// </summary>
        public static StaticResources CreateForAssembly(Assembly asm) {
            if (asm == null)
                return new StaticResources();

            StaticResources ret = _staticResources[asm.GetHashCode()] as StaticResources;
            if (ret == null) {
                ret = new StaticResources(asm == null ? null : asm.GetName().Name);
                _staticResources[asm.GetHashCode()] = ret;
            }
            return ret;
        }

        /// <summary>
        /// Frame 0 of the trace is the method that called GetString. With inherit false only that
        /// method's assembly is searched; otherwise every assembly up the stack is searched once
        /// each, starting from the caller and moving outward. The first value that is neither null
        /// nor equal to the key wins and is formatted with args if any are given. If none
        /// qualifies, the key itself is returned, so a resource whose value equals its key counts
        /// as missing.
        /// </summary>
        public string GetString(string name, bool inherit, params object[] args) {
            if (_resourceName == null)
                throw new ArgumentNullException("this.ResourceName");

            StackTrace trace = new StackTrace(1, false);
            int count = inherit ? trace.FrameCount : 1;

            ResourceManager m = null;
            Assembly containingAssembly = GetAssemblyFromStack(trace, 0);
            string containingAssemblyName = GetAssemblyName(containingAssembly);
            string ret = name;
            ArrayList arr = new ArrayList();
            for (int i = 0; i < count; i++) {
                Assembly asm = null;
                asm = GetAssemblyFromStack(trace, i);
                // Repeated frames from the same assembly are skipped by hash code, and dynamic
                // assemblies are never searched.
                if (asm == null || arr.Contains(asm.GetHashCode()))
                    continue;
                arr.Add(asm.GetHashCode());
                if (asm == null || asm is System.Reflection.Emit.AssemblyBuilder)
                    continue;

                object o = _managers[asm.GetHashCode()];
                if (o == null) {
                    // Three names are tried in turn: ResourceName, then the calling assembly's
                    // name when a different assembly is being searched, then the searched
                    // assembly's own name, with spaces turned into underscores.
                    m = FindResourceManager(_resourceName, asm);
                    if (m == null && containingAssembly != null && containingAssembly != asm)
                        m = FindResourceManager(containingAssemblyName, asm);
                    if (m == null)
                        m = FindResourceManager(GetAssemblyName(asm), asm);

                    if (m == null) {
                        // A plain object marks an assembly already searched without result, so
                        // later calls skip it without scanning its manifests again.
                        _managers[asm.GetHashCode()] = new Object();
                        continue; // No manager for this assembly
                    }
                } else {
                    m = o as ResourceManager;
                    if (m == null) // Checked this one before
                        continue;
                }


                try {
                    ret = m.GetString(name);
                } catch (MissingManifestResourceException) {
                    continue;
                }
                if (ret != name && ret != null) {
                    if (args == null || args.Length == 0)
                        return ret;
                    return string.Format(ret, args);
                }
            }
            return name;
        }
        public void LocalizeObject(Object root, bool inherit, bool includeChildren, params Object[] args) {
            ArrayList arr = new ArrayList();
            LocalizeObjectInternal(root, inherit, includeChildren, arr, null, args);
        }
        public void LocalizeControl(Control root, bool inherit, bool includeChildren, params object[] args) {
            ArrayList arr = new ArrayList();
            LocalizeControl(root, inherit, includeChildren, args, arr);
        }

        #region Implementation
        /// <summary>
        /// A frame whose method or declaring type can't be resolved yields null, and the caller
        /// skips it.
        /// </summary>
        private static Assembly GetAssemblyFromStack(StackTrace trace, int index) {
            Assembly asm = null;
            try {
                // If this fails for a frame, just use null
                asm = trace.GetFrame(index).GetMethod().DeclaringType.Assembly;
            } catch { }
            return asm;
        }
        private static string GetAssemblyName(Assembly asm) {
            return asm.GetName().Name.Replace(' ', '_');
        }

        /// <summary>
        /// Matches the first manifest name that ends, ignoring case, in resourceName followed by a
        /// 10-character suffix, the length of ".resources". For example, "Foo.Text.resources" with
        /// resourceName "Text" has length 18, so the comparison starts at 18 - 4 - 10 = 4 and the
        /// manager gets the base name "Foo.Text". "Foo.MyText.resources" would match as well. A
        /// match is also stored in _managers.
        /// </summary>
        private ResourceManager FindResourceManager(string resourceName, Assembly asm) {
            ResourceManager ret = null;

            string[] manifests = asm.GetManifestResourceNames();
            foreach (string n in manifests) {
                if (n.Length - 10 >= resourceName.Length && String.Compare(n, n.Length - resourceName.Length - 10, resourceName, 0, resourceName.Length, true) == 0) {
                    string realResourceName = n.Substring(0, n.Length - 10);
                    ret = new ResourceManager(realResourceName, asm);
                    _managers[asm.GetHashCode()] = ret;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// A placeholder is '#' followed by at least one character, so "#" alone stays as plain
        /// text.
        /// </summary>
        private bool IsAutoName(string name) {
            if (name != null && name.Length > 1 && name[0] == '#')
                return true;
            return false;
        }
        /// <summary>
        /// Matches by simple type name against the type and each base type, stopping before object.
        /// "Control" therefore matches a type named Control and any class deriving from it.
        /// </summary>
        private bool IsOfType(Type type, string stringType) {
            while (type != null) {
                if (type.Name == stringType)
                    return true;
                type = type.BaseType;
                if (type == typeof(object))
                    break;
            }
            return false;
        }

        /// <summary>
        /// Enumerable values are recursed into element by element, and other values directly.
        /// Children are always localized with their own children included.
        /// </summary>
        private void LocalizeChild(bool inherit, ArrayList stack, string childType, object[] args, object child) {
            if (child is IEnumerable) {
                foreach (object o in (IEnumerable)child) {
                    if (child == null)
                        continue;
                    if (childType != null && !IsOfType(child.GetType(), childType))
                        continue;
                    LocalizeObjectInternal(o, inherit, true, stack, childType, args);
                }
            } else {
                if (child == null)
                    return;
                if (childType != null && !IsOfType(child.GetType(), childType))
                    return;
                LocalizeObjectInternal(child, inherit, true, stack, childType, args);
            }
        }
        /// <summary>
        /// Only Text is localized here. Each child control goes through the public overload, so
        /// each one starts with a fresh visited list.
        /// </summary>
        private void LocalizeControl(Control root, bool inherit, bool includeChildren, object[] args, ArrayList stack) {
            if (root == null || stack.Contains(root))
                return;

            if (IsAutoName(root.Text))
                root.Text = GetString(root.Text.Substring(1), inherit, args);

            if (includeChildren) {
                foreach (Control c in root.Controls) {
                    LocalizeControl(c, inherit, true, args);
                }
            }
        }
        /// <summary>
        /// stack records the objects already visited, so cycles in the graph end instead of
        /// recursing forever. Only public instance string properties with both a getter and a
        /// setter, and public string fields, are replaced, and only when the lookup returns
        /// something other than the key.
        /// </summary>
        private void LocalizeObjectInternal(Object root, bool inherit, bool includeChildren, ArrayList stack, string childType, object[] args) {
            if (root == null || stack.Contains(root))
                return;
            stack.Add(root);

            Type t = root.GetType();
            MemberInfo[] mems = t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.GetField);
            object[] idx = new object[0];
            foreach (MemberInfo mi in mems) {
                PropertyInfo prop = mi as PropertyInfo;
                if (prop != null) {
                    if (prop.PropertyType == typeof(string) && prop.CanWrite && prop.CanRead) {
                        string value = prop.GetValue(root, idx) as string;
                        if (value != null && value.Length > 1 && value[0] == '#') {
                            string name = value.Substring(1);
                            value = GetString(name, inherit, args);
                            if (value != name)
                                prop.SetValue(root, value, idx);
                        }
                    }
                } else {
                    FieldInfo field = mi as FieldInfo;
                    if (field != null) {
                        if (field.FieldType == typeof(string)) {
                            string value = field.GetValue(root) as string;
                            if (value != null && value.Length > 1 && value[0] == '#') {
                                string name = value.Substring(1);
                                value = GetString(name, inherit, args);
                                if (value != name)
                                    field.SetValue(root, value);
                            }
                        }
                    }
                }
            }
            if (includeChildren) {
                foreach (MemberInfo mi in mems) {
                    PropertyInfo prop = mi as PropertyInfo;
                    if (prop != null && prop.CanRead) {
                        // Value types and strings are not walked into. Getter or field failures
                        // are swallowed so that one bad member doesn't stop the rest of the walk.
                        if (prop.PropertyType.IsValueType || prop.PropertyType == typeof(string))
                            continue;

                        try {
                            object child = prop.GetValue(root, idx);
                            LocalizeChild(inherit, stack, childType, args, child);
                        } catch { }
                    }

                    FieldInfo field = mi as FieldInfo;
                    if (field != null)
                        if (!field.FieldType.IsValueType && field.FieldType != typeof(string))
                            try {
                                object child = field.GetValue(root);
                                LocalizeChild(inherit, stack, childType, args, child);
                            } catch { }
                }
            }
        }
        #endregion
    }
}
