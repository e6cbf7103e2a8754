/*
 * Declares the delegate signature for handlers that receive a GridCheckColumnEventArgs.
 */
using Infragistics.Win.UltraWinGrid;

namespace ZaltaVex.AppDom.v5
{
    public delegate void GridCheckColumnEventHandler(object sender, GridCheckColumnEventArgs e);
}
