/// <summary>
/// Forwards string lookup and object or control localization to one static StaticResources instance
/// created for "ZaltaVex.AppDom.v5", passing true as the second argument in each of its three
/// static methods.
/// </summary>
internal class SR {
    private SR() { }
    public static string GetString(string name, params object[] args) {
        return _sr.GetString(name, true, args);
    }
    public static void LocalizeObject(object root, bool includeChildren, params object[] args) {
        _sr.LocalizeObject(root, true, includeChildren, args);
    }
    public static void LocalizeControl(System.Windows.Forms.Control root, bool includeChildren, params object[] args) {
        _sr.LocalizeControl(root, true, includeChildren, args);
    }
    private static Elrora.Shared.StaticResources _sr = new Elrora.Shared.StaticResources("ZaltaVex.AppDom.v5");
}
