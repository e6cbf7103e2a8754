/*
 * A plain panel that reports itself as a docking area with priority level 101.
 */
using System.Windows.Forms;

using Infragistics.Win.UltraWinDock;
using Elrora.Shared;

namespace ZaltaVex.Manager.Controls
{
	public class InfDockedControl : Panel, IDockingArea
	{
		public InfDockedControl()
		{
		}

		#region IDockingArea Members

		int IDockingArea.PriorityLevel
		{
			get { return 101; }
		}

		#endregion
	}
}
