using System;
using System.Collections.Generic;

namespace Elrora.Shared
{
    /// <summary>
    /// Delegate to handle List events
    /// </summary>
    public delegate void ListEventHandler<T>(object sender, ListEventArgs<T> e);


}
