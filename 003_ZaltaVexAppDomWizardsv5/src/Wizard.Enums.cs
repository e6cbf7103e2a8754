/*
 * Defines three enums for the wizard: file prompt results, wizard styles and close actions.
 */
#region Imports


#endregion

namespace ZaltaVex.AppDom.Wizards.v5
{
	#region Enums

	public enum FilePromptResult { Yes, YesToAll, No, NoToAll, Cancel, Nothing }
	
	public enum WizardStyle { Standard, Splash, Empty, Wizard }
	
    public enum CloseAction { Nothing, Prevent, Warn, WarnIfNotFinished }
	
	#endregion
}
