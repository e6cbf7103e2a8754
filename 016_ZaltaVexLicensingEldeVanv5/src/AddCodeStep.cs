/*
 * Shows the last wizard step: a note about the added LicenseHelper class, a link that opens a help
 * web page, and two tabs with sample Visual Basic and C# code that calls LicenseHelper. Once the
 * step is displayed, the wizard's Back and Cancel buttons are turned off.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.Wizards.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Elrora.Shared;
using Elrora.Shared.Skinning;

#endregion

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// The final step of the wizard. Tells the user what comes next. Usually.
	/// </summary>
	public class AddCodeStep : StandardStep
	{
		private System.Windows.Forms.TabControl tabControl1;
		private BufferedTabPage tabPage1;
		private System.Windows.Forms.TextBox _vbText;
		private BufferedTabPage tabPage2;
		private System.Windows.Forms.TextBox _csText;
		private ZaltaVex.AppDom.v5.SizeableLabel note;
		private System.Windows.Forms.Panel _vbGutter;
		private System.Windows.Forms.LinkLabel _getHelp_link;
		private Elrora.Shared.Skinning.SkinnedPanel _instructionsPanel;
		private System.Windows.Forms.Panel _instructionsHost;
		private System.Windows.Forms.Panel _csGutter;

		public AddCodeStep()
		{
			InitializeComponent();
			// The fonts are set after InitializeComponent because the text boxes do not exist
			// until it has created them.
			this._vbText.Font = this.GetFont( SizeableFontSize.Medium, true, false );
			this._csText.Font = this.GetFont( SizeableFontSize.Medium, true, false );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}



		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new Elrora.Shared.BufferedTabPage();
			this._vbText = new System.Windows.Forms.TextBox();
			this._vbGutter = new System.Windows.Forms.Panel();
			this.tabPage2 = new Elrora.Shared.BufferedTabPage();
			this._csText = new System.Windows.Forms.TextBox();
			this._csGutter = new System.Windows.Forms.Panel();
			this.note = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._getHelp_link = new System.Windows.Forms.LinkLabel();
			this._instructionsPanel = new Elrora.Shared.Skinning.SkinnedPanel();
			this._instructionsHost = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this._instructionsPanel.SuspendLayout();
			this._instructionsHost.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 100);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(0, 0);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(513, 152);
			this.tabControl1.TabIndex = 2;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.White;
			this.tabPage1.Controls.Add(this._vbText);
			this.tabPage1.Controls.Add(this._vbGutter);
			this.tabPage1.Location = new System.Drawing.Point(4, 23);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(505, 125);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Visual Basic";
			// 
			// _vbText
			// 
			this._vbText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._vbText.Dock = System.Windows.Forms.DockStyle.Fill;
			this._vbText.Location = new System.Drawing.Point(24, 0);
			this._vbText.Multiline = true;
			this._vbText.Name = "_vbText";
			this._vbText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._vbText.Size = new System.Drawing.Size(481, 125);
			this._vbText.TabIndex = 0;
			this._vbText.Text = "' Add to your application startup and \r\n' features that require licenses\r\n\r\nDim" +
				" license = New LicenseHelper()\r\nlicense.Required()";
			this._vbText.WordWrap = false;
			// 
			// _vbGutter
			// 
			this._vbGutter.BackColor = System.Drawing.SystemColors.Control;
			this._vbGutter.Dock = System.Windows.Forms.DockStyle.Left;
			this._vbGutter.Location = new System.Drawing.Point(0, 0);
			this._vbGutter.Name = "_vbGutter";
			this._vbGutter.Size = new System.Drawing.Size(24, 125);
			this._vbGutter.TabIndex = 1;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.White;
			this.tabPage2.Controls.Add(this._csText);
			this.tabPage2.Controls.Add(this._csGutter);
			this.tabPage2.Location = new System.Drawing.Point(4, 23);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(505, 127);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "C#";
			this.tabPage2.Visible = false;
			// 
			// _csText
			// 
			this._csText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._csText.Dock = System.Windows.Forms.DockStyle.Fill;
			this._csText.Location = new System.Drawing.Point(24, 0);
			this._csText.Multiline = true;
			this._csText.Name = "_csText";
			this._csText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._csText.Size = new System.Drawing.Size(481, 127);
			this._csText.TabIndex = 1;
			this._csText.Text = "// Add to your application startup and \r\n// features that require licenses\r\n\r\nv" +
				"ar license = new LicenseHelper();\r\nlicense.Required();";
			this._csText.WordWrap = false;
			// 
			// _csGutter
			// 
			this._csGutter.BackColor = System.Drawing.SystemColors.Control;
			this._csGutter.Dock = System.Windows.Forms.DockStyle.Left;
			this._csGutter.Location = new System.Drawing.Point(0, 0);
			this._csGutter.Name = "_csGutter";
			this._csGutter.Size = new System.Drawing.Size(24, 127);
			this._csGutter.TabIndex = 2;
			// 
			// note
			// 
			this.note.Dock = System.Windows.Forms.DockStyle.Top;
			this.note.Location = new System.Drawing.Point(13, 18);
			this.note.Name = "note";
			this.note.Size = new System.Drawing.Size(495, 38);
			this.note.TabIndex = 3;
			this.note.Text = "A helper class named LicenseHelper has been added to your project to make it eas" +
				"y to check for licenses. ";
			// 
			// _getHelp_link
			// 
			this._getHelp_link.Dock = System.Windows.Forms.DockStyle.Top;
			this._getHelp_link.LinkArea = new System.Windows.Forms.LinkArea(6, 24);
			this._getHelp_link.LinkColor = System.Drawing.SystemColors.HotTrack;
			this._getHelp_link.Location = new System.Drawing.Point(13, 56);
			this._getHelp_link.Name = "_getHelp_link";
			this._getHelp_link.Size = new System.Drawing.Size(495, 25);
			this._getHelp_link.TabIndex = 4;
			this._getHelp_link.TabStop = true;
			this._getHelp_link.Text = "Visit http://dev.example/learn for samples and starter kits";
			this._getHelp_link.UseCompatibleTextRendering = true;
			this._getHelp_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._getHelp_link_LinkClicked);
			// 
			// _instructionsPanel
			// 
			this._instructionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._instructionsPanel.Controls.Add(this._getHelp_link);
			this._instructionsPanel.Controls.Add(this.note);
			this._instructionsPanel.Location = new System.Drawing.Point(-4, 0);
			this._instructionsPanel.Name = "_instructionsPanel";
			this._instructionsPanel.Padding = new System.Windows.Forms.Padding(13, 18, 13, 13);
			this._instructionsPanel.Size = new System.Drawing.Size(521, 98);
			this._instructionsPanel.TabIndex = 5;
			// 
			// _instructionsHost
			// 
			this._instructionsHost.Controls.Add(this._instructionsPanel);
			this._instructionsHost.Dock = System.Windows.Forms.DockStyle.Top;
			this._instructionsHost.Location = new System.Drawing.Point(0, 0);
			this._instructionsHost.Name = "_instructionsHost";
			this._instructionsHost.Size = new System.Drawing.Size(513, 100);
			this._instructionsHost.TabIndex = 6;
			// 
			// AddCodeStep
			// 
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this._instructionsHost);
			this.Name = "AddCodeStep";
			this.SubTitle = "Use the code examples below to add licensing to your component";
			this.Title = "Adding Licensing";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this._instructionsPanel.ResumeLayout(false);
			this._instructionsHost.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		protected override void OnShowStep( EventArgs e )
		{
			base.OnShowStep(e);

			// Once this step is reached, the user cannot go back to earlier steps or cancel; only
			// the wizard's other buttons stay usable.
			this.Wizard.BackEnabled = false;
			this.Wizard.CancelEnabled = false;
		}

		private void _getHelp_link_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the same address that the link label's text shows.
			Toolbox.OpenUrl( "http://dev.example/learn", true );
		}
	}

}
