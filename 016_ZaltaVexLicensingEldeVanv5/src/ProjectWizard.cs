/*
 * Builds the project licensing wizard as a chain of steps, each added under a key together with
 * the key of the step that follows it; the Work and AddCode steps also get a second key, and the
 * Finish step points at FINISHED. The key-selection step's group is registered in the shared
 * wizard data under that step's key, so the step can add stages to it when it commits. A Help
 * handler picks a help topic from the key of the current step.
 */
using ZaltaVex.AppDom.Wizards.v5;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class ProjectWizard : Wizard
	{
		public ProjectWizard() : base() {
			//Add steps
			WelcomeStep welcomeStep = new WelcomeStep("If you have the project open in Visual Studio, please save and close it before continuing.", "");
			welcomeStep.Warning = "";
			welcomeStep.Title = "Project Wizard";
			welcomeStep.SubTitle = "Visual Studio .NET C#/VB.NET Project Wizard";
			base.Steps.Add("Welcome", welcomeStep, "SelectProject");

			//Select Project
            base.Steps.Add("SelectProject", new SelectProjectStep(), "SelectKeys");

			//Select Keys
			var selectKeysStep = new SelectKeysStep();
			base.Steps.Add("SelectKeys", selectKeysStep, "Confirm");
			// Registers the step's Group under its own key; SelectKeysStep.OnCommitStep later
			// inserts a Create Keys stage into this same Group.
			base.WizardData.Groups.Add(base.Steps.KeyOf(selectKeysStep), selectKeysStep.Group);

			//Confirmation
			base.Steps.Add("Confirm", new ConfirmStep(), "Work");

			//Working
			base.Steps.Add("Work", new WorkStep(), "AddCode", "Confirm");

			//Add Code
			base.Steps.Add("AddCode", new AddCodeStep(), "Finish", "Work");

			//Finished
			base.Steps.Add("Finish", new ProjectFinishStep(), "FINISHED");


			//Incomplete
			this.IncompleteStep = "Incomplete";
			// Added with no following key; IncompleteStep above is set to this step's key.
			base.Steps.Add("Incomplete", new IncompleteStep());


            base.WizardData.TaskDelay = 200;
			this.Help += new StepEventHandler(ProjectWizard_Help);
			this.HelpVisible = true;
		}


		/// <summary>
		/// Picks a help topic by the current step's key; keys with no case here, such as Welcome
		/// and Incomplete, get the default topic.
		/// </summary>
		private void ProjectWizard_Help(object sender, StepEventArgs e) {
			switch (e.Step.Key) {
				case "SelectKeys":
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Project/License%20Keys.html");
					break;
                case "SelectProject":
                    DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Project/Select%20Project.html");
					break;
				case "Confirm":
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Project/Confirm.html");
					break;
				case "Work":
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Project/Working.html");
					break;
				case "AddCode":
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Project/Add%20Licensing.html");
					break;
				case "Finish":
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Project/Finished.html");
					break;
				default:
					DomApplication.ShowHelp("garrovel-help://DLXL/5/html/Reference/Wizards/Project/Default.html");
					break;
			}
		}

	}
}
