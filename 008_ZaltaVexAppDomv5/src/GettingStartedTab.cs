/*
 * Plain holder for a tab's name, its priority and the control it shows.
 */
using System.Windows.Forms;

namespace ZaltaVex.AppDom.v5
{
	public class GettingStartedTab : IGettingStartedTab
	{
		public string Name { get; set; }
		public int Priority { get; set; }

		public Control TabControl { get; set; }
	}
}
