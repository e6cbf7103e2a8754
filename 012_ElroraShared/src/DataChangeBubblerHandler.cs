using System;
namespace Elrora.Shared
{

    /// <summary>
    /// Delegate that will defined the members of this handler. Takes a single
    /// argument of DataChangeEventArgs.
    /// </summary>
    public delegate void DataChangeBubblerHandler(DataChangeEventArgs e);


}
