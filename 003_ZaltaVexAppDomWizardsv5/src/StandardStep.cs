using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// A standard step with common properties already set.
	/// </summary>
	public class StandardStep : WizardStep
	{
		private System.ComponentModel.IContainer components;

		public StandardStep()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// StandardStep
			// 
			this.Name = "StandardStep";
		}
		#endregion

		/// <summary>
		/// Shows the step with the normal wizard look.
		/// </summary>
		protected internal override void OnShowStep(EventArgs e)
		{
			base.OnShowStep (e);
			// Set again after base.OnShowStep, which raises ShowStep, so the standard style holds
			// even if a handler changed it.
			Wizard.WizardStyle = WizardStyle.Standard;
		}
	}
}
