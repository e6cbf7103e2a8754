using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// A step that puts the wizard in the Empty style. Its content is whatever controls are placed
	/// on it.
	/// </summary>
	public class EmptyStep : WizardStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EmptyStep()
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
			components = new System.ComponentModel.Container();
		}
		#endregion



		#region Event Overrides
		protected internal override void OnShowStep(EventArgs e)
		{
			base.OnShowStep (e);

			// This is applied on every show, so the style is reset when the user navigates back to
			// this step.
			this.Wizard.WizardStyle = WizardStyle.Empty;
		}

		#endregion
	}
}
