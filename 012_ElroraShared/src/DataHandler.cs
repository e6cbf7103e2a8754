using System;
namespace Elrora.Shared
{

    /// <summary>
    /// Delegate to handle the DataChanged event in various classes.
    /// </summary>
    public delegate void DataHandler(object sender, DataEventArgs e);


}
