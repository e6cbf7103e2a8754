using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// Adds accept/reject choices below the readme text. Next is enabled only while Accept is
	/// checked.
	/// </summary>
	public class EndUserLicenseStep : ReadmeStep
	{
		private System.Windows.Forms.Panel _acceptPanel;
		private System.Windows.Forms.RadioButton _accept;
		private System.Windows.Forms.RadioButton _reject;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EndUserLicenseStep()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The base constructor builds the readme box, and this InitializeComponent then adds the
		/// accept panel, so both must run.
		/// </summary>
		public EndUserLicenseStep(string filename, string referenceType) : base(filename, referenceType)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public EndUserLicenseStep(string filename) : base(filename)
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
			this._acceptPanel = new System.Windows.Forms.Panel();
			this._accept = new System.Windows.Forms.RadioButton();
			this._reject = new System.Windows.Forms.RadioButton();
			this._acceptPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _acceptPanel
			// 
			this._acceptPanel.Controls.Add(this._accept);
			this._acceptPanel.Controls.Add(this._reject);
			this._acceptPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._acceptPanel.Location = new System.Drawing.Point(0, 202);
			this._acceptPanel.Name = "_acceptPanel";
			this._acceptPanel.Size = new System.Drawing.Size(513, 50);
			this._acceptPanel.TabIndex = 1;
			// 
			// _accept
			// 
			this._accept.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._accept.Location = new System.Drawing.Point(3, 3);
			this._accept.Name = "_accept";
			this._accept.Size = new System.Drawing.Size(336, 24);
			this._accept.TabIndex = 0;
			this._accept.Text = "I &Accept the terms of the license agreement.";
			this._accept.CheckedChanged += new System.EventHandler(this._accept_CheckedChanged);
			// 
			// _reject
			// 
			this._reject.Checked = true;
			this._reject.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._reject.Location = new System.Drawing.Point(3, 23);
			this._reject.Name = "_reject";
			this._reject.Size = new System.Drawing.Size(336, 24);
			this._reject.TabIndex = 0;
			this._reject.TabStop = true;
			this._reject.Text = "I DO &NOT accept the terms of the license agreement.";
			this._reject.CheckedChanged += new System.EventHandler(this._reject_CheckedChanged);
			// 
			// EndUserLicenseStep
			// 
			this.Controls.Add(this._acceptPanel);
			this.Name = "EndUserLicenseStep";
			this.SubTitle = "Please read the license and accept the terms to continue.";
			this.Title = "End User License";
			this.Controls.SetChildIndex(this._acceptPanel, 0);
			this._acceptPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Overrides
		protected internal override void OnShowStep(EventArgs e)
		{
			base.OnShowStep (e);

			// Reset on every show, so returning to the step requires accepting again. Next is set
			// explicitly because CheckedChanged does not fire when Reject is already checked.
			_reject.Checked = true;
			Wizard.NextEnabled = CanProceed();
		}
		#endregion

		#region Event Handlers
		// Decides whether the Next button is enabled; here the user may only continue after accepting the license.
		protected virtual bool CanProceed()
		{
			return _accept.Checked;
		}

		private void _accept_CheckedChanged(object sender, System.EventArgs e)
		{
			Wizard.NextEnabled = CanProceed();
		}

		/// <summary>
		/// Either button can change, so both handlers recompute Next.
		/// </summary>
		private void _reject_CheckedChanged(object sender, System.EventArgs e)
		{
			Wizard.NextEnabled = CanProceed();
		}
		#endregion
	}
}
