/*
 * Final wizard page built on the splash layout. It attaches a handler to Wizard.Finish when shown
 * and detaches it when the step commits without being cancelled. While attached, the handler runs
 * DoClosingTasks, which does nothing here and is meant to be overridden by subclasses.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace ZaltaVex.AppDom.Wizards.v5
{
	public class FinishStep : SplashStep
{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The close hint and the note and action areas below are protected so that subclasses can
		/// fill in the note text and add controls to the action panel.
		/// </summary>
		protected System.Windows.Forms.Label closeInstructions;
		protected System.Windows.Forms.Label note;
		protected System.Windows.Forms.Panel actionPanel;

		public FinishStep()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set after InitializeComponent so that the designer code does not overwrite the
			// color.
			closeInstructions.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010BorderColor;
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
			this.note = new System.Windows.Forms.Label();
			this.closeInstructions = new System.Windows.Forms.Label();
			this.actionPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// note
			// 
			this.note.Dock = System.Windows.Forms.DockStyle.Fill;
			this.note.Location = new System.Drawing.Point(0, 0);
			this.note.Name = "note";
			this.note.Size = new System.Drawing.Size(353, 129);
			this.note.TabIndex = 0;
			// 
			// closeInstructions
			// 
			this.closeInstructions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.closeInstructions.Location = new System.Drawing.Point(0, 229);
			this.closeInstructions.Name = "closeInstructions";
			this.closeInstructions.Size = new System.Drawing.Size(353, 23);
			this.closeInstructions.TabIndex = 1;
			this.closeInstructions.Text = "Select \"Finish\" to close the wizard.";
			this.closeInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// actionPanel
			// 
			this.actionPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.actionPanel.Location = new System.Drawing.Point(0, 129);
			this.actionPanel.Name = "actionPanel";
			this.actionPanel.Size = new System.Drawing.Size(353, 100);
			this.actionPanel.TabIndex = 2;
			// 
			// FinishStep
			// 
			this.Controls.Add(this.note);
			this.Controls.Add(this.actionPanel);
			this.Controls.Add(this.closeInstructions);
			IsFinish = true;
			this.Name = "FinishStep";
			SubTitle = "The wizard has completed all the requested tasks.";
			Title = "Finished";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Overrides
		protected internal override void OnShowStep(EventArgs e)
		{
			base.OnShowStep (e);

			// Subscribes on every show; the matching removal is in OnCommitStep.
			Wizard.Finish +=new EventHandler(Wizard_Finish);

		}

		protected internal override void OnCommitStep(CancelEventArgs e)
		{
			base.OnCommitStep (e);

			// If the commit was cancelled the wizard stays on this step, so the handler is kept.
			if (e.Cancel)
				return;

			// Removing with a new delegate works because delegates compare equal when they share
			// target and method.
			Wizard.Finish -=new EventHandler(Wizard_Finish);
		}

		#endregion

		#region Event Handlers
		protected virtual void DoClosingTasks() 
		{

		}

		private void Wizard_Finish(object sender, EventArgs e)
		{
			DoClosingTasks();
		}
		#endregion
	}
}
