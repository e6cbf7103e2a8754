/*
 * Final wizard page that docks a help link under the completion note and opens the samples page in
 * a browser when the link is clicked.
 */
using System.Windows.Forms;
using ZaltaVex.AppDom.Wizards.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class ProjectFinishStep : FinishStep
	{
		public ProjectFinishStep() : base() {
			InitializeComponent();
		}

		private LinkLabel _getHelp_link;
		private void InitializeComponent() {
			this._getHelp_link = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// note
			// 
			this.note.Dock = System.Windows.Forms.DockStyle.Top;
			this.note.Size = new System.Drawing.Size(353, 38);
			this.note.Text = "Licensing support has been added to your project! ";
			// 
			// actionPanel
			// 
			this.actionPanel.Location = new System.Drawing.Point(0, 163);
			this.actionPanel.Size = new System.Drawing.Size(353, 66);
			// 
			// _getHelp_link
			// 
			this._getHelp_link.Dock = System.Windows.Forms.DockStyle.Top;
			this._getHelp_link.LinkArea = new System.Windows.Forms.LinkArea(6, 31);
			this._getHelp_link.LinkColor = System.Drawing.SystemColors.HotTrack;
			this._getHelp_link.Location = new System.Drawing.Point(0, 38);
			this._getHelp_link.Name = "_getHelp_link";
			this._getHelp_link.Size = new System.Drawing.Size(353, 25);
			this._getHelp_link.TabIndex = 5;
			this._getHelp_link.TabStop = true;
			this._getHelp_link.Text = "Visit http://samples.example/training for samples and starter kits";
			this._getHelp_link.UseCompatibleTextRendering = true;
			this._getHelp_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._getHelp_link_LinkClicked);
			// 
			// ProjectFinishStep
			// 
			this.Controls.Add(this._getHelp_link);
			this.Name = "ProjectFinishStep";
			this.SubTitle = "You can now add licensing to components in your project.";
			this.Controls.SetChildIndex(this.note, 0);
			this.Controls.SetChildIndex(this.closeInstructions, 0);
			this.Controls.SetChildIndex(this.actionPanel, 0);
			this.Controls.SetChildIndex(this._getHelp_link, 0);
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		private void _getHelp_link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			Elrora.Shared.Toolbox.OpenUrl("http://samples.example/training", true);
		}
	}
}
