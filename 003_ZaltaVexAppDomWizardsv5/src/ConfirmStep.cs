using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// Displays a confirmation summary at a waypoint in the Wizard.
	/// </summary>
	public class ConfirmStep : StandardStep
	{
		public ConfirmStep()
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
					components.Dispose();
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
			this._note = new System.Windows.Forms.Label();
			this.mmaryPanel = new System.Windows.Forms.Panel();
			this.mmary = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this.mmaryLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			this.mmaryPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _note
			// 
			this._note.Dock = System.Windows.Forms.DockStyle.Top;
			this._note.Location = new System.Drawing.Point(0, 0);
			this._note.Name = "_note";
			this._note.Size = new System.Drawing.Size(513, 64);
			this._note.TabIndex = 0;
			this._note.Text = "The wizard has gathered all the required information and is now ready to perform " +
				"the requsted tasks. When you are ready click \"Next\" to begin.";
			this._note.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mmaryPanel
			// 
			this.mmaryPanel.Controls.Add(this.mmary);
			this.mmaryPanel.Controls.Add(this.mmaryLabel);
			this.mmaryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mmaryPanel.Location = new System.Drawing.Point(0, 64);
			this.mmaryPanel.Name = "mmaryPanel";
			this.mmaryPanel.Size = new System.Drawing.Size(513, 188);
			this.mmaryPanel.TabIndex = 1;
			// 
			// mmary
			// 
			this.mmary.BackColor = System.Drawing.SystemColors.Window;
			this.mmary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mmary.Location = new System.Drawing.Point(0, 16);
			this.mmary.Multiline = true;
			this.mmary.Name = "mmary";
			this.mmary.ReadOnly = true;
			this.mmary.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
			this.mmary.Size = new System.Drawing.Size(513, 172);
			this.mmary.TabIndex = 1;
			// 
			// mmaryLabel
			// 
			this.mmaryLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mmaryLabel.Location = new System.Drawing.Point(0, 0);
			this.mmaryLabel.Name = "mmaryLabel";
			this.mmaryLabel.Size = new System.Drawing.Size(513, 16);
			this.mmaryLabel.TabIndex = 0;
			this.mmaryLabel.Text = "Summary";
			// 
			// ConfirmStep
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.mmaryPanel);
			this.Controls.Add(this._note);
			this.Name = "ConfirmStep";
			this.SubTitle = "Confirm the requested tasks";
			this.Title = "Confirm";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			this.mmaryPanel.ResumeLayout(false);
			this.mmaryPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		/// <summary>
		/// Indicates if the summary text is displayed.
		/// </summary>
		[Category("Wizard")]
		[Description("Indicates if the summary text should be displayed.")]
		public bool ShowSummary
		{
			get {return mmaryPanel.Visible;}
			set {mmaryPanel.Visible = value;}
		}

		/// <summary>
		/// The summary is built here. The text box only sees it when UpdateSummary copies it
		/// across.
		/// </summary>
		StringBuilder mmaryBuilder = new StringBuilder();
		/// <summary>
		/// The text to display in the summary
		/// </summary>
		[Category("Wizard")]
		[Description("The text to display in the summary")]
		public string Summary
		{
			get {return this.mmaryBuilder.ToString();}
			set 
			{
				// Null or empty text hides the summary panel. Any other text shows it.
				mmaryBuilder.Length = 0;
				if(value != null)
					mmaryBuilder.Append(value);
				if(value == null || value == "")
				{
					ShowSummary = false;
					return;
				}
				ShowSummary = true;
			}
		}

		private bool _autoLoad = true;
		public bool AutoLoad
		{
			get {return _autoLoad;}
			set {_autoLoad = value;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Appends a line to the summary text along with a carraige return.
		/// </summary>
		/// <param name="text"></param>
		public void AppendSummary(string text, params object[] args)
		{
			if(mmaryBuilder.Length > 0)
				mmaryBuilder.Append("\r\n");
			// The text is a composite format string, even with no args, so literal braces must be
			// doubled. Every heading after the first is preceded by a blank line.
			this.mmaryBuilder.AppendFormat(text + "\r\n", args);
			ShowSummary = true;
		}
		
		/// <summary>
		/// Appends a line to the summary with a tab indent and dash prefix.
		/// </summary>
		/// <param name="text"></param>
		public void AppendSubSummary(string text, params object[] args)
		{
			// "~" marks a task with nothing to list.
			if(text == "~")
				return;
			// The text goes through string.Format, so braces in a task description must be
			// doubled.
			this.mmaryBuilder.AppendFormat("    - {0}\r\n", string.Format(text, args));
			ShowSummary = true;
		}

		/// <summary>
		/// Appends a line of dashes.
		/// </summary>
		public void AppendSeparator()
		{
			this.mmaryBuilder.Append("\r\n----------\r\n");
			ShowSummary = true;
		}

		/// <summary>
		/// Called by the onShowStep method to load the summary from the WizardData.
		/// </summary>
		protected void AppendWizardData()
		{
			// A named group gets a dashed separator and its name, and each named stage becomes a
			// heading. Tasks with ShowInSummary become indented dash lines. Unnamed groups and
			// stages add no heading.
			foreach(Group group in this.Wizard.WizardData.Groups)
			{
				if(group.Name != null && group.Name != "")
				{
					AppendSeparator();
					AppendSummary(group.Name + "\r\n");
				}
					
				foreach(Stage stage in group.Stages)
				{
					if(stage.Name != null && stage.Name != "")
						AppendSummary(stage.Name);
					foreach(Task info in stage.Tasks)
					{
						if(info.ShowInSummary)
							AppendSubSummary(info.GetTaskDescription(false));
					}
				}
			}
		}

		public void UpdateSummary()
		{
			this.mmary.Text = this.Summary;
		}
		#endregion

		#region Event Handlers
		protected internal override void OnShowStep(EventArgs e)
		{
			base.OnShowStep (e);
			// With AutoLoad on, the summary is rebuilt from WizardData on every visit, so
			// returning to this step does not duplicate lines. With it off, a Summary set by the
			// caller is kept.
			if(AutoLoad)
			{
				Summary = "";
				AppendWizardData();
			}
			UpdateSummary();
		}

		protected internal override void OnResetStep(EventArgs e)
		{
			base.OnResetStep (e);
			// This clears the builder and hides the panel, but the text box keeps its old text
			// until UpdateSummary runs.
			Summary = "";
		}
		#endregion

		#region Variables
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel mmaryPanel;
		private System.Windows.Forms.Label mmaryLabel;
		private ZaltaVex.AppDom.v5.OfficeTextBox mmary;
		private System.Windows.Forms.Label _note;
		#endregion
	}
}
