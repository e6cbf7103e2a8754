/*
 * Starts the translator from the command line: the attributed properties describe the arguments,
 * and Go fills them from the command line into this instance. If parsing succeeds, Go copies the
 * values into a MainForm and runs it as the Windows Forms message loop. The exit code is 0 when
 * the form reports success and 1 when it does not; after a failed parse or an exception it is
 * whatever the usage or error report returns.
 */
using System;
using System.Windows.Forms;
using Elrora.App.v5;

namespace RESX_Translator
{
    class Program
    {
        [Argument(ArgumentOptions.Required, Default = true, ShortName = "", Name = "resxFile", ValueName = "resxFile", HelpText = "The RESX file to translate.")]
        public string ResxFile
        {
            get;
            set;
        }

        [Argument(ArgumentOptions.Required, ShortName = "o", Name = "output", ValueName = "path", HelpText = "The path to save the translated RESX.")]
        public string Output
        {
            get;
            set;
        }

        [Argument(ArgumentOptions.Required, ShortName = "", Name = "appId", ValueName = "value", HelpText = "Your BING translation API ID. ")]
        public string AppId
        {
            get;
            set;
        }

        [Argument(ArgumentOptions.Required, ShortName = "s", Name = "sourceLanguage", ValueName = "sourceLanguage", HelpText = "The source language in ISO 2 or 4 letter format. Example 'en' or 'en-US'")]
        public string SourceLanguage
        {
            get;
            set;
        }

        [Argument(ArgumentOptions.Required, ShortName = "t", Name = "targetLanguage", ValueName = "targetLanguage", HelpText = "The target language in ISO 2 or 4 letter format. Example 'en' or 'en-US'")]
        public string TargetLanguage
        {
            get;
            set;
        }

        /// <summary>
        /// Copied to MainForm.Automatic; by its help text it makes the run start, save and exit
        /// without user input.
        /// </summary>
        [Argument(ArgumentOptions.AtMostOnce, ShortName = "auto", Name = "automatic", ValueName = "value", HelpText = "Indicates if the process should start automatically, save and then exit.")]
        public bool Automatic
        {
            get;
            set;
        }

        [Argument(ArgumentOptions.AtMostOnce, HelpText = "Suppresses the copyright notice at startup.")]
        public bool NoLogo
        {
            get;
            set;
        }

        [Argument(ArgumentOptions.AtMostOnce, ShortName = "?", HelpText = "Shows this help text.")]
        public bool Help
        {
            get;
            set;
        }

        public int Go()
        {
            try
            {
                bool parsed = CommandLine.Parse(this);
                if (!NoLogo)
                    CommandLine.ShowCopyright(this);

                // When parsing fails, control falls through to the usage or error report below, as
                // it does after an exception caught here.
                if (parsed)
                {
                    Application.EnableVisualStyles();

                    var main = new MainForm
                    {
                        AppId = AppId,
                        ResxFilePath = ResxFile, 
                        SourceLanguage = SourceLanguage, 
                        TargetLanguage = TargetLanguage, 
                        OutputFilePath = Output,
                        Automatic = Automatic
                    };
                    // Called before Application.Run, so it acts on the form before its message
                    // loop starts.
                    main.MoveToFirstStepNeedingInput();

                    Application.Run(main);
                    // Success is read after Run returns, which happens once the form has closed.
                    return main.Success ? 0 : 1;
                }
            }
            catch (Exception ex)
            {
                CommandLine.ReportError(ex.Message);
            }

            // Help is passed along with this instance, and the helper's return value becomes the
            // exit code.
            return CommandLine.ShowErrorOrUsage(this, Help);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread; without it, OLE-based
        /// features such as the clipboard and common dialogs fail.
        /// </summary>
        [STAThread]
        static int Main()
        {
            return new Program().Go();
        }
    }
}
