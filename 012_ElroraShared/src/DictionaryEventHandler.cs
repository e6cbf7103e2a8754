using System; using System.Collections; namespace Elrora.Shared
{

    /// <summary>
    /// Delegate to handle Dictionary events
    /// </summary>
    public delegate void DictionaryEventHandler<K, T>(object sender, DictionaryEventArgs<K, T> e);


}
