/*
 * Builds the license server wizard as a chain of keyed steps, from welcome through setup, options
 * and confirmation to work and finish. It maps each step key to a help page, and closes itself on
 * activation if the edition check fails.
 */
using System;
using ZaltaVex.Licensing.v5;
using ZaltaVex.AppDom.Wizards.v5;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class ServerWizard : Wizard
	{
		public ServerWizard()
		{
			WelcomeStep welcome = new WelcomeStep(@"This wizard will gather all the information needed, and generate a license server.", @"");
			welcome.Title = "Server Wizard";
			welcome.SubTitle = "Generate a license server for remote validation, activation and subscription management";
			welcome.Warning = "";
			// Each step's third argument is the key of the next one; where a fourth is given, it
			// is the key of the step added just before. Finish points to "FINISHED", which is not
			// added as a step here.
			Steps.Add("Welcome",  welcome, "SelectSetup");
			Steps.Add("SelectSetup", new SelectApplicationStep(), "Folders");
            Steps.Add("Folders", new FoldersStep(), "WebOptions", "SelectSetup");
            Steps.Add("WebOptions", new WebOptionsStep(), "Confirm", "Folders");
			Steps.Add("Confirm", new ConfirmStep(), "Work");
			Steps.Add("Work", new WorkStep(), "Finish","Confirm");
			Steps.Add("Finish", new ServerFinishStep(), "FINISHED");
            
			// The Incomplete step gets no next key and is named through IncompleteStep rather than
			// reached through the chain.
			this.IncompleteStep = "Incomplete";
			Steps.Add("Incomplete", new IncompleteStep());


			WizardData.TaskDelay = 200;
			Help += new StepEventHandler(ServerWizard_Help);
			HelpVisible = true;
		}


		private void ServerWizard_Help(object sender, StepEventArgs e)
		{
			// These keys must match those passed to Steps.Add; Welcome, Incomplete and any renamed
			// key fall to the default page.
			switch (e.Step.Key)
			{
				case "SelectSetup":
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Server/Select%20Application.html");
					break;
				case "Folders":
                    DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Server/Folder%20Options.html");
					break;
                case "WebOptions":
                    DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Server/Web%20Options.html");
                    break;
				case "Confirm":
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Server/Confirm.html");
					break;
				case "Work":
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Server/Working.html");
					break;
				case "Finish":
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Server/Finished.html");
					break;
				default:
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Server/Default.html");
					break;

			}
			
		}

        #region Methods
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // A false result closes the wizard.
            if (!LicenseComponent.ConfirmEdition("servers", "create a license server"))
            {
                Close();
            }
        }
        #endregion
	}
}
