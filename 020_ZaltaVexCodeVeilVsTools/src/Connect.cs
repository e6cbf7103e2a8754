using System;
using System.Linq;
using System.Text;
using Extensibility;
using extensibility = Extensibility;
using EnvDTE;
using EnvDTE80;

namespace ZaltaVex.CodeVeil.VsTools
{
	/// <summary>The object for implementing an Add-in.</summary>
	/// <seealso class='IDTExtensibility2' />
	public partial class Connect : IDTExtensibility2, IDTCommandTarget
	{
		private DTE2 _application;
		private AddIn _addIn;
        private Window2 _toolWindow;
        private TranslateExceptionControl _translateControl;
        private SolutionEvents _solutionEvents;
		
	    public Connect() { }

		/// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification when the collection of Add-ins has changed.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />		
		void IDTExtensibility2.OnAddInsUpdate(ref Array custom)
		{
		}

		/// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		void IDTExtensibility2.OnBeginShutdown(ref Array custom)
		{
		}

        /// <summary>
        /// The control is created lazily in Exec, so this does nothing until the window has been
        /// opened once.
        /// </summary>
        private void _solutionEvents_Opened()
        {
            if (_translateControl == null)
                return;
            _translateControl.RefreshStartup();
        }

		/// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
		/// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		void IDTExtensibility2.OnDisconnection(extensibility.ext_DisconnectMode RemoveMode, ref Array custom)
		{
		}

		/// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		void IDTExtensibility2.OnStartupComplete(ref Array custom)
		{
		}

		/// <summary>Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.</summary>
		/// <param term='commandName'>The name of the command to execute.</param>
		/// <param term='executeOption'>Describes how the command should be run.</param>
		/// <param term='varIn'>Parameters passed from the caller to the command handler.</param>
		/// <param term='varOut'>Parameters passed from the command handler to the caller.</param>
		/// <param term='handled'>Informs the caller if the command was handled or not.</param>
		/// <seealso class='Exec' />
		void IDTCommandTarget.Exec(string commandName, vsCommandExecOption executeOption, ref object variantIn, ref object variantOut, ref bool handled)
		{
			// Must equal the command's full name as checked in QueryStatus; anything else is left
			// for other handlers.
			if (commandName != "ZaltaVex.CodeVeil.VsTools.Connect.CodeVeil_TranslateException")
				return;
			if (executeOption != vsCommandExecOption.vsCommandExecOptionDoDefault)
				return;
            
            // Later invocations only reshow the window created the first time, so the control is
            // built and refreshed once.
            if (_toolWindow != null) {
                _toolWindow.Visible = true;
                return;
            }
            Windows2 windows = _application.Windows as Windows2;
            object window = null;
            // The control is created from its assembly path and full type name. The GUID
            // identifies this tool window to Visual Studio, which stores its layout under it.
            _toolWindow = windows.CreateToolWindow2(_addIn, typeof(TranslateExceptionControl).Assembly.Location,
                typeof(TranslateExceptionControl).FullName, 
                "Exception Translator", 
                "{7EF88D98-7C71-4AAB-88AE-28A7687F425B}", ref window) as Window2;
            // The hosted control instance comes back only through the ref argument, not the
            // returned window.
            _translateControl = window as TranslateExceptionControl;
            // The host is assigned before the first refresh.
            _translateControl.Application = _application;
            _translateControl.RefreshStartup();
            var image = ConvertImage.Convert(Properties.Resources.Exception_Translator_Icon);
            _toolWindow.SetTabPicture(image);
            _toolWindow.Visible = true;
		}

        /// <summary>
        /// Subclassing AxHost gives access to its protected static picture conversion. The private
        /// constructor is never called, so the class ID passed to the base is not used.
        /// </summary>
        private sealed class ConvertImage : System.Windows.Forms.AxHost
        {
            private ConvertImage()
                : base("DC35EF29-BAE2-4F8E-8FED-20B7B5C63A60")
            {
            }

            public static stdole.IPictureDisp Convert(System.Drawing.Bitmap image)
            {
                // Modifies the bitmap passed in: pixels of exactly this near-green colour become
                // transparent before conversion.
                image.MakeTransparent(System.Drawing.Color.FromArgb(0, 0, 254, 0));
                return (stdole.IPictureDisp)System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image);
            }
        }

		/// <summary>Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated</summary>
		/// <param term='commandName'>The name of the command to determine state for.</param>
		/// <param term='neededText'>Text that is needed for the command.</param>
		/// <param term='status'>The state of the command in the user interface.</param>
		/// <param term='commandText'>Text requested by the neededText parameter.</param>
		/// <seealso class='Exec' />
		void IDTCommandTarget.QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
		{
			// Status is set only when no text is requested, and only for this add-in's command.
			if (neededText != vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
				return;
			if (commandName != "ZaltaVex.CodeVeil.VsTools.Connect.CodeVeil_TranslateException")
				return;
            
			status = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
		}
	}
}
