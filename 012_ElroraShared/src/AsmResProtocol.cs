/*
 * Serves "asmres" URIs as streams over resources embedded in assemblies. The URI host names the
 * assembly, and the path segments, joined with dots, form the resource name. GetResourceStream
 * finds the assembly and strips the query and fragment, then walks the segments while growing a
 * dotted prefix. The first prefix that matches a cached bundle or an embedded resource wins. If
 * that prefix is the whole path, the resource stream is returned; otherwise the resource is opened
 * as a zip and the remaining segments name an entry inside it. Opened zips are cached per prefix,
 * and lookup exceptions are passed to ExceptionManager and turned into null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ionic.Zip;
using Elrora.Shared.IE;

namespace Elrora.Shared
{
    /// <summary>
    /// Provides the "asmres" protocol, which lets us read embedded
    /// resources from assemblies through Uris. The syntax is
    /// "asmres://Name.Of.Asm/Folder/avionsCat.jpg".</summary>
    /// <remarks>
    /// Embedded resources may also be zip bundles; files inside a
    /// bundle are addressed by the path that follows the bundle's name.</remarks>
    internal class AsmResProtocol : ICustomProtocol
    {
        /// <summary>
        /// Zip bundles already opened, keyed by their dotted resource name (for example
        /// "Docs.help.zip"), kept open for later lookups into the same bundle.
        /// </summary>
        private Dictionary<string, ZipFile> _assemblyResourceBundles =
            new Dictionary<string, ZipFile>();

        public AsmResProtocol()
        {
        }

        public string Scheme
        {
            get { return "asmres"; }
        }

        public bool Navigate
        {
            get { return true; }
        }

        /// <summary>
        /// Accepts any non-null URI; an unresolvable one only shows up later as a null stream.
        /// </summary>
        public bool CanProcessUri(Uri uri)
        {
            if (uri == null) { throw new ArgumentNullException("uri"); }
            return true;
        }

        public Stream GetResourceStream(Uri uri)
        {
            if (uri == null) { throw new ArgumentNullException("uri"); }
            Assembly asm = FindAssembly(uri);
            if (asm == null) { return null; }

            // PathAndQuery still carries the query and fragment, which are cut off below;
            // backslashes are treated as segment separators.
            string path = uri.PathAndQuery;
            path = path.Replace('\\', '/');
            int pos = path.IndexOf('?');
            if (pos > -1)
            {
                path = path.Substring(0, pos);
            }
            pos = path.IndexOf('#');
            if (pos > -1)
            {
                path = path.Substring(0, pos);
            }

            return GetResourceStream(asm, path);
        }

        private Stream GetResourceStream(Assembly asm, string path)
        {
            // Drops the leading "/", so "/Folder/avionsCat.jpg" becomes "Folder/avionsCat.jpg".
            int pos = path.IndexOf('/');
            string s = path.Substring(pos + 1);
            string[] parts = s.Split('/');
            string key = null;
            try
            {
                // For "Docs/help.zip/img/a.png", the keys tried are "Docs", then "Docs.help", then
                // "Docs.help.zip". If "Docs.help.zip" is an embedded resource, it is read as a zip
                // and "img/a.png" is looked up inside it.
                for (int i = 0; i < parts.Length; i++)
                {
                    if (key != null) { key += '.'; }
                    key += parts[i];

                    ZipFile bundle;
                    if (_assemblyResourceBundles
                        .TryGetValue(key, out bundle))
                    {
                        return GetBundledResourceStream(bundle, parts, i);
                    }

                    // The first segment must match a resource name exactly. Longer keys may also
                    // match the end of any resource name, such as one carrying a namespace prefix.
                    Stream strm = GetManifestResourceStream(asm, key, i > 0);
                    if (strm != null)
                    {
                        if (i == parts.Length - 1) { return strm; }
                        bundle = ZipFile.Read(strm);
                        _assemblyResourceBundles.Add(key, bundle);
                        return GetBundledResourceStream(bundle, parts, i);
                    }
                }

                return GetManifestResourceStream(asm, s, true);
            }
            catch (Exception ex)
            {
                // Any failure while reading or unzipping is passed to ExceptionManager, and the
                // caller gets null.
                ExceptionManager.Process(ex, true);
                return null;
            }
        }

        /// <summary>
        /// Tries the exact dotted name first. When sloppySearch is set, it then returns the first
        /// manifest name that ends with that name, compared case-insensitively.
        /// </summary>
        private static Stream GetManifestResourceStream(Assembly asm,
            string resource, bool sloppySearch)
        {
            resource = resource.Replace('/', '.');
            Stream strm = asm.GetManifestResourceStream(resource);
            if (strm != null) { return strm; }

            if (sloppySearch)
            {
                foreach (string nm in asm.GetManifestResourceNames())
                {
                    if (nm.Length >= resource.Length &&
                        string.Compare(nm, nm.Length - resource.Length,
                        resource, 0, resource.Length, true) == 0)
                    {
                        return asm.GetManifestResourceStream(nm);
                    }
                }
            }

            return null;
        }

        private static Stream GetBundledResourceStream(ZipFile bundle,
            string[] parts, int partIndex)
        {
            // With parts [Docs, help.zip, img, a%20b.png] and partIndex 1, this gives "img\a
            // b.png", so name is "a b.png" and dir is "img". A file at the zip's root gets a null
            // dir.
            string path = string.Join("\\", parts, partIndex + 1, parts.Length - partIndex - 1);
            path = Uri.UnescapeDataString(path);
            string name = Path.GetFileName(path);
            string dir = (name == path) ? null : Path.GetDirectoryName(path);

            ICollection<ZipEntry> entries = bundle.SelectEntries("name='" + name + "'", dir);

            var entry = entries.GetEnumerator();
            // Only the first matching entry is opened; with no match the result is null.
            if (!entry.MoveNext()) { return null; }
            return entry.Current.OpenReader();
        }

        private static Assembly FindAssembly(Uri uri)
        {
            try
            {
                // Load throws when the host is not a loadable assembly name. The fallback then
                // matches the simple names of already-loaded assemblies, ignoring case.
                return Assembly.Load(uri.Host);
            }
            catch
            {
                foreach (Assembly appAsm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    AssemblyName appAsmn = new AssemblyName(appAsm.FullName);
                    if (string.Compare(uri.Host, appAsmn.Name, true) == 0)
                    {
                        return appAsm;
                    }
                }
                return null;
            }
        }
    }
}
