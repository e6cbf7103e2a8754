/*
 * Builds addresses of help pages packed in a bundle tied to a reference type's namespace, and
 * turns relative help addresses into full ones. The generic overloads pass typeof(T) down to the
 * Type-taking methods, so every bundle address is formed in the first BundleAddressFor.
 */
using System;
using System.Linq;

namespace ZaltaVex.AppDom.v5
{
    public class EmbeddedContextHelp
    {
        public static string BundleAddressFor(string bundleName, Type referenceType)
        {
            // A null bundle name falls back to the default help archive path.
            if (bundleName == null)
                bundleName = "Help/ContextHelp.zip";

            return string.Format("asmres://{0}/{1}", referenceType.Namespace, bundleName);
        }

        public static string BundleAddressFor<T>(string bundleName)
        {
            return BundleAddressFor(bundleName, typeof(T));
        }

        public static string AddressFor<T>(string file)
        {
            return string.Format("{0}/{1}", BundleAddressFor<T>(null), file);
        }

        public static string AddressFor<T>(string file, string bundleName)
        {
            return string.Format("{0}/{1}", BundleAddressFor<T>(bundleName), file);
        }

        public static string ResolveFor<T>(string address)
        {
            return ResolveFor<T>(address, null);
        }

        public static string ResolveFor<T>(string address, string bundleName)
        {
            return ResolveFor(address, bundleName, typeof(T));
        }

        public static string ResolveFor(string address, string bundleName, Type referenceType)
        {
            // Null is treated as the blank page, which is returned as is and never joined to a
            // bundle.
            if (address == null) address = "about:blank";
            if (address == "about:blank")
                return address;

            // Any address without a scheme separator counts as relative to the bundle; for example
            // page.htm becomes the bundle address, a slash, then page.htm.
            if (address.IndexOf("://") == -1)
                address = string.Concat(ZaltaVex.AppDom.v5.EmbeddedContextHelp.BundleAddressFor(bundleName, referenceType), '/', address);

            return address;
        }
    }
}
