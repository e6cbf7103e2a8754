/*
 * A splitter that also reports itself as a docking area with priority level 101.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;

namespace ZaltaVex.Manager
{
	public class TasksSplitter : Splitter, IDockingArea
	{
		#region IDockingArea Members

		int IDockingArea.PriorityLevel
		{
			get { return 101; }
		}

		#endregion
	}
}
