using System;
using EnvDTE;
using EnvDTE80;
using Extensibility;

namespace ZaltaVex.CodeVeil.VsTools
{
	/// <summary>
	/// The host's entry: keeps the host and add-in objects, follows solution openings, and on UI
	/// setup registers the CodeVeil_TranslateException command that Exec and QueryStatus serve.
	/// </summary>
	public partial class Connect
	{
		void IDTExtensibility2.OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			_application = (DTE2)application;
			_addIn = (AddIn)addInInst;
			_solutionEvents = _application.Events.SolutionEvents;
			_solutionEvents.Opened += _solutionEvents_Opened;

			if (connectMode == ext_ConnectMode.ext_cm_UISetup)
			{
				object[] contextGuids = new object[] { };
				Commands2 commands = (Commands2)_application.Commands;
				commands.AddNamedCommand2(_addIn, "CodeVeil_TranslateException", "Exception Translator",
					"Translates an obfuscated exception stack trace through a CodeVeil project map.", true, 59, ref contextGuids,
					(int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
					(int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
			}
		}
	}
}
