/*
 * Carries a three-state check value for an event, starting as indeterminate, with a bool view over
 * it.
 */
using System;
using System.Windows.Forms;

namespace Elrora.Shared
{
	public class InheritedTriStateEventArgs : EventArgs
	{
		public CheckState CheckState
		{
			get
			{
				return _checkState;
			}
			set
			{
				_checkState = value;
			}
		}

		public bool Checked
		{
			get
			{
				// Indeterminate also reads as true here.
				return _checkState != CheckState.Unchecked;
			}
			set
			{
				_checkState = (value ? CheckState.Checked : CheckState.Unchecked);
			}
		}

		private CheckState _checkState = CheckState.Indeterminate;
	}
}
