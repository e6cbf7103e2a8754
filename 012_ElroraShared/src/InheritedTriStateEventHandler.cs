using System;
namespace Elrora.Shared
{

    /// <summary>
    /// Delegate that will define the member of this handler. Takes two arguments,
    /// a sender and an event arg of type InheritedTriStateEventArgs
    /// </summary>
    public delegate void InheritedTriStateEventHandler(object sender, InheritedTriStateEventArgs e);


}
