/*
 * Lets the user pick the Web.config of the ASP.NET site hosting the license server, by typing or
 * through a browse dialog, then on commit checks the file and stores its path in the wizard's
 * shared data.
 */
using System.IO;
using System.Xml.XPath;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using ZaltaVex.AppDom.Wizards.v5;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class SelectApplicationStep : StandardStep
	{
		public SelectApplicationStep()
		{
			InitializeComponent();
		}

		protected override void OnCommitStep(CancelEventArgs e)
		{
			base.OnCommitStep (e);
			// An empty path or a missing file each flag the text box and cancel the commit,
			// keeping the wizard on this step.
			if (_file.Text.Length == 0) 
			{
				ShowError(_file, "Please select the Web.config file of the ASP.NET server that will host the license server.");
				e.Cancel = true;
				return;
			}

			if (!File.Exists(_file.Text))
			{
				ShowError(_file, string.Format("{0} does not exist.", _file.Text));
				e.Cancel = true;
				return;
			}
			// CONFIGFILE holds the absolute path and FILE the text as typed; relative input
			// resolves against the current directory.
			WizardData.SharedData["CONFIGFILE"] = Path.GetFullPath(_file.Text);
			WizardData.SharedData["FILE"] = _file.Text;
		}

		#region Events
		private void _gettingStartedLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SharedToolbox.OpenUrl("http://www.asp.net/getstarted/", true);
		}
		#endregion

		#region Events
		private void _file_EditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			if (_projectOFD.ShowDialog(this) == DialogResult.OK)
			{
				_file.Text = _projectOFD.FileName;
			}
		}


		#endregion
	}
}
