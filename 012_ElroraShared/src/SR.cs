namespace Elrora.Shared
{
    /// <summary>
    /// Static access to the localized strings of "Elrora.Shared". Every call passes true to
    /// StaticResources.
    /// </summary>
    internal class SR
    {
        private SR()
        {
        }

        public static string GetString(string name, params object[] args)
        {
            return _sr.GetString(name, true, args);
        }

        public static void LocalizeObject(object root, bool includeChildren, params object[] args)
        {
            _sr.LocalizeObject(root, true, includeChildren, args);
        }

        public static void LocalizeControl(System.Windows.Forms.Control root, bool includeChildren, params object[] args)
        {
            _sr.LocalizeControl(root, true, includeChildren, args);
        }

        private static StaticResources _sr = new StaticResources("Elrora.Shared");
    }
}
