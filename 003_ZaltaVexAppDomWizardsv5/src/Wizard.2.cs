/*
 * Declares two event handler delegate types, taking a sender plus StepEventArgs or
 * CancelStepEventArgs.
 */
#region Imports

using System;
using System.Windows.Forms;

#endregion

namespace ZaltaVex.AppDom.Wizards.v5
{
	#region EventArgs
	
	public delegate void StepEventHandler(object sender, StepEventArgs e);
	
	public delegate void CancelStepEventHandler(object sender, CancelStepEventArgs e);
	
	#endregion
}
