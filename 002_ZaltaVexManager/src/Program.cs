/*
 * Starts the Windows Forms manager application and wires process-wide handlers for unhandled
 * exceptions, crash-report details and assembly resolution. Main runs a .NET 4.0 profile check,
 * then hands control to the ApplicationInstance base, which calls RunInstance. RunInstance either
 * installs or uninstalls an add-in from the command line and exits, or, in the first instance,
 * starts a message loop. In that loop the first idle event creates the main form and a later one
 * closes the splash screen. Command-line documents open once DomApplication raises Started, or at
 * once in a later instance. Unresolved assemblies can be located by the user through a dialog, and
 * the choice is cached per requested name.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;
using System.ComponentModel;
using Microsoft.Win32;
using Elrora.Shared;
using Elrora.App.v5;
using ZaltaVex.AppDom.v5;

using Toolbox = ZaltaVex.AppDom.v5.Toolbox;
namespace ZaltaVex.Manager
{
    /// <summary>
    /// Application entry type; the static fields below are shared by the startup steps and the idle
    /// handler, and only the first instance sets them.
    /// </summary>
    public class Program: ApplicationInstance
    {
        /// <summary>
        /// Always true, telling the base class only one instance should run; RunInstance gets
        /// firstInstance to tell the first launch from later ones.
        /// </summary>
        public override bool SingleInstance
        {
            get
            {
                return true;
            }
        }
        public override string ApplicationName
        {
            get
            {
                return "ZaltaVex5";
            }
        }

        /// <summary>
        /// Exit codes: -1 when the profile check fails, 1 when startup throws out of Run, otherwise
        /// what RunInstance returns.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            try
            {
                try
                {
                    // An exception from the check itself is only shown, and startup goes on as if
                    // the check had passed.
                    if (CheckNet40ClientProfile()) return -1;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                return Run(args, new Program());
            }
            catch (Exception ex)
            {
                // This outer handler catches only what escapes Run; RunInstance routes its own
                // failures through ProcessException.
                ExceptionManager.Process(ex);
                return 1;
            }
        }

        /// <summary>
        /// Returns true, and shows an error box, only on runtime 4.0 when the registry key for the
        /// full profile cannot be opened; on any other runtime version it returns false without
        /// reading the registry.
        /// </summary>
        private static bool CheckNet40ClientProfile()
        {
            if (Environment.Version.Major == 4 && Environment.Version.Minor == 0)
                using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
                {
                    if (rk != null) return false;
                    MessageBox.Show("When running under .NET 4.0, the full .NET framework profile must be installed. It appears that this machine has only the client profile.", ".NET 4.0 Full Client Profile Required", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Shared startup state: _started marks that the main form was created, _idleHandler keeps
        /// the handler so it can be unhooked later, _context owns the message loop's main form, and
        /// _splash is null when the splash screen is turned off.
        /// </summary>
        static bool _started;
        static EventHandler _idleHandler;
        static ApplicationContext _context;
        static SplashForm _splash;

        /// <summary>
        /// Returns 0 on normal exit and 1 on failure; an install or uninstall run returns before
        /// any user interface is built, even in the first instance.
        /// </summary>
        protected override int RunInstance(string[] arguments, bool firstInstance)
        {
            // Handlers are attached only in the first instance so they are not added twice in one
            // process.
            if (firstInstance)
            {
                Application.EnableVisualStyles();
                // With ThrowException mode, UI-thread exceptions are not caught by the default
                // dialog; they reach ProcessException through the ThreadException and
                // UnhandledException handlers added next.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                Application.ThreadException += Application_ThreadException;

                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                ExceptionManager.NeedAdditionalInfo += ExceptionManager_NeedAdditionalInfo;
            }

            try
            {
                DomApplication.IsSilentProcess = false;
                // Takes the user-first source path of the registry settings, drops its first five
                // characters, and appends a MessageBoxHistory subkey for remembered message box
                // choices.
                MessageBoxEx.HistoryRegistryPath = SettingsManager.Application.GetSourcePath(typeof(RegistrySettings), SettingsManager.IsolationUserFirst).Substring(5) + @"\MessageBoxHistory";
                MessageBoxEx.AutoProcessExceptions = true;

                StartupOptions options = new StartupOptions();
                // When parsing fails, the add-in branch is skipped and options are still used
                // below to open documents.
                if (CommandLine.Parse(options))
                {
                    if (options.Install != null || options.Uninstall != null)
                    {
                        // Marked silent, since this run only changes add-in registration and then
                        // exits.
                        DomApplication.IsSilentProcess = true;
                        Type[] types = null;
                        Assembly asm = null;
                        string source = options.Install ?? options.Uninstall;
                        try
                        {
                            asm = Assembly.LoadFrom(source);
                            types = asm.GetTypes();
                        }
                        catch (ReflectionTypeLoadException ex)
                        {
                            // When some types fail to load, the exception still gives the ones
                            // that did load, so the loop below can use them.
                            types = ex.Types;
                        }
                        catch (Exception ex)
                        {
                            MessageBoxEx.ShowException(ex);
                            return 1;
                        }

                        // Each type is handled on its own; one failing type is reported and sets
                        // errors, but the rest are still processed.
                        bool errors = false;
                        if (options.Install != null)
                            foreach (Type type in types)
                                try
                                {
                                    if (typeof(ApplicationComponent).IsAssignableFrom(type))
                                    {
                                        ApplicationComponent c = Activator.CreateInstance(type) as ApplicationComponent;
                                        DomApplication.Components.Add(c);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBoxEx.ShowException(ex);
                                    errors = true;
                                }
                        else if (options.Uninstall != null)
                            foreach (Type type in types)
                                try
                                {
                                    if (typeof(ApplicationComponent).IsAssignableFrom(type))
                                    {
                                        // Failures while creating the component or running its
                                        // Uninitialize and Removed hooks are ignored, so the
                                        // registration below is still deleted.
                                        try
                                        {
                                            ApplicationComponent temp = Activator.CreateInstance(type) as ApplicationComponent;
                                            temp.Uninitialize();
                                            temp.Removed();
                                        }
                                        catch { }
                                        // The registration is deleted by the type's full name,
                                        // even when the instance could not be created.
                                        DomSettings.Dom.Components.Delete(type.FullName);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBoxEx.ShowException(ex);
                                    errors = true;
                                }
                        // Returns 1 if any type failed, otherwise 0.
                        return errors ? 1 : 0;
                    }
                }

                if (firstInstance)
                {
                    // The splash is shown on its own thread, so it can paint while this thread
                    // builds the main form.
                    if (Manager.Settings.Manager.ShowSplashScreen)
                        _splash = SplashForm.ShowOnNewThread(ResourceUtility.GetEmbeddedImage("Resources.Graphics.Splash.png", typeof(Program)) as Bitmap, true);

                    _context = new ApplicationContext();
                    _idleHandler = Application_Idle;
                    // The main form is not created here; Application_Idle creates it once the
                    // message loop below is running.
                    Application.Idle += _idleHandler;
                    // Documents from the command line open only after the application reports it
                    // has started, so the lambda keeps options until then.
                    DomApplication.Started += (o, e) =>
                        {
                            OpenCommandLineDocuments(options);
                        };

                    // Blocks until the application context ends, so RunInstance returns only at
                    // shutdown.
                    Application.Run(_context);
                }
                else
                {
                    // A later instance does not start a message loop; it only opens the documents
                    // it was given.
                    OpenCommandLineDocuments(options);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Opens each document in order and keeps going after a failure. It returns false if any
        /// open returned false or threw, and true when there were no documents. For example, with
        /// three files where the second throws, all three are tried and the result is false.
        /// </summary>
        public bool OpenCommandLineDocuments(StartupOptions options)
        {
            if (options.Document != null)
            {
                bool errors = false;
                foreach (string doc in options.Document)
                    try
                    {
                        errors |= !DomApplication.Open(doc);
                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.ShowException(ex);
                        errors = true;
                    }
                return !errors;
            }
            return true;
        }

        /// <summary>
        /// Fills crash-report data: the application version and each licensed component's license
        /// info, or the exception text if reading it fails. It adds a package for each open
        /// document with its name, type id and whether it is active. It also attaches the last log
        /// file in sorted name order, together with the stylesheet beside it.
        /// </summary>
        static void ExceptionManager_NeedAdditionalInfo(object sender, AdditionalInfoEventArgs e)
        {
            e.AdditionalInfo.Add("ZaltaVex Version", TypeHelper.GetAssemblyVersion(typeof(MainForm).Assembly).ToString());
            foreach (var comp in DomApplication.Components)
            {
                ILicensedComponent ilc = comp as ILicensedComponent;
                if (ilc != null)
                    try
                    {
                        e.AdditionalInfo[comp.Name] = ilc.GetLicenseInfo();
                    }
                    catch (Exception ex)
                    {
                        e.AdditionalInfo[comp.Name] = ex.ToString();
                    }
            }
            try
            {
                foreach (Document doc in DomApplication.Documents)
                {
                    SecurePackageFile spf = new SecurePackageFile();
                    spf.Path = doc.Path;
                    spf.Properties["Name"] = doc.Name;
                    spf.Properties["Type"] = doc.DocumentType.TypeId;
                    spf.Properties["Active"] = doc == DomApplication.ActiveDocument ? "True" : "False";
                    // If the document data cannot be read, the exception text is stored in its
                    // place and flagged, so the report still lists that document.
                    try
                    {
                        spf.Data = doc.Data;
                    }
                    catch (Exception ex)
                    {
                        spf.Properties["ErrorSaving"] = "True";
                        spf.Data = Encoding.UTF8.GetBytes(ex.ToString());
                    }
                    e.Files.Add(spf);
                }
            }
            catch (Exception ex)
            {
                e.AdditionalInfo["Error Capturing Documents"] = ex.ToString();
            }
            try
            {
                // A failure to find or read the log folder is recorded as text and does not stop
                // the report.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ELRORA INC");
                string[] files = Directory.GetFiles(path, "*Log*.xml");
                if (files.Length > 0)
                {
                    // After sorting, the last entry is the greatest name, e.g. of Log1.xml and
                    // Log2.xml, Log2.xml is attached.
                    Array.Sort(files);
                    e.Files.Add(files[files.Length - 1]);
                    e.Files.Add(Path.Combine(Path.GetDirectoryName(files[files.Length - 1]), "exceptions.xslt"));
                }
            }
            catch (Exception ex)
            {
                e.AdditionalInfo["Error Getting History"] = ex.ToString();
            }
        }
        /// <summary>
        /// Shared by both unhandled-exception handlers and RunInstance's catch, so every path
        /// reports the same way.
        /// </summary>
        static void ProcessException(Exception ex)
        {
            bool shutDown = false;
            if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException; // Assume that InnerException is the application exception
            if (ex is LicenseException) shutDown = true; // Have to try to force it to stop!
            ExceptionManager.Process(ex, shutDown);
            // After reporting, the message loop is also asked to end.
            if (ex is LicenseException)
                Application.Exit();
        }
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ProcessException(e.Exception);
        }
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ProcessException(e.ExceptionObject as Exception);
        }

        /// <summary>
        /// Resolution results keyed by the requested full name, compared without regard to case;
        /// the core library assembly is stored as a marker for names the user could not resolve, so
        /// the user is prompted at most once for each name.
        /// </summary>
        private static Dictionary<string, Assembly> _manualAssemblies = new Dictionary<string, Assembly>(StringComparer.InvariantCultureIgnoreCase);
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Quick up front check to ignore stuff that won't ever be found
            if (args.Name.StartsWith("System") || args.Name.IndexOf("XmlSerializers") > -1 || args.Name.EndsWith(".resources")) return null;

            // If we haven't started yet, don't try to show the form
            if (!DomApplication.HasFinishedStarting) return null;

            Assembly asm = null;
            // Cache miss: try already loaded assemblies first, and prompt only if none match.
            if (!_manualAssemblies.ContainsKey(args.Name))
            {
                ParsedAssemblyName pargs = new ParsedAssemblyName(args.Name);
                if (pargs.Name.EndsWith(".resources")) return null; // Don't even prompt for .resources

                // An exact full-name match among loaded assemblies is cached and returned.
                foreach (Assembly asm2 in AppDomain.CurrentDomain.GetAssemblies())
                    if (string.Compare(asm2.FullName, args.Name, true) == 0)
                    {
                        _manualAssemblies[args.Name] = asm2;
                        return asm2;
                    }

                // Only a bare name, with no version and no public key token, may match a loaded
                // assembly by its simple name.
                if (pargs.PublicKeyToken == null && pargs.Version == null)
                {
                    foreach (Assembly asm2 in AppDomain.CurrentDomain.GetAssemblies())
                        if (string.Compare(asm2.GetName().Name, pargs.Name, true) == 0)
                        {
                            _manualAssemblies[args.Name] = asm2;
                            return asm2;
                        }
                }

                // The dialog holds a text box filled with the requested name and a browse button;
                // the button finds the text box through its Tag.
                MessageBoxEx msgBox = new MessageBoxEx("M_MissingAssembly", "The following assembly could not be found. You can specify the path to the assembly to have ZaltaVex load it manually.", null, MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxExOptions.AllowDontShowAgain, null);
                Panel p = new Panel();
                SkinnedButton btn = new SkinnedButton();
                btn.Image = Icons.GetIconAt(CommonIconIndex.FolderOpen);
                p.Height = btn.Height;
                btn.Width = 24;
                btn.Dock = DockStyle.Right;
                p.Controls.Add(btn);
                TextBox txt = new TextBox();
                txt.Width = p.Width - (btn.Width + 8);
                txt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                p.Controls.Add(txt);
                txt.Text = args.Name;
                msgBox.AddCustomControl(p);
                btn.Click += new EventHandler(btn_Click);
                btn.Tag = txt;

                // On OK the text box content is loaded as a file path; a load failure leaves asm
                // null.
                if (msgBox.ShowDialogEx(null) == DialogResult.OK)
                {
                    try
                    {
                        asm = Assembly.LoadFrom(txt.Text);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Process(ex, true);
                    }
                }
                // Cancel and load failures both store the marker, so later requests for this name
                // return null without a new prompt.
                if (asm == null) asm = typeof(object).Assembly;
                _manualAssemblies[args.Name] = asm;
            }
            else
                asm = _manualAssemblies[args.Name];

            // The marker is turned back into null, which tells the runtime the assembly was not
            // resolved.
            return asm == typeof(object).Assembly ? null : asm;
        }

        /// <summary>
        /// Browse handler for the missing-assembly dialog. It suggests the simple assembly name as
        /// the file name; text that cannot be parsed as an assembly name is ignored. Picking a file
        /// writes its path into the text box and closes the dialog with OK, as if OK had been
        /// pressed.
        /// </summary>
        static void btn_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                TextBox txt = (TextBox)((Button)sender).Tag;
                if (txt.Text.Length > 0)
                    try
                    {
                        dlg.FileName = new ParsedAssemblyName(txt.Text).Name;
                    }
                    catch { }
                dlg.Filter = "Assembly Files (*.dll;*.exe)|*.dll;*.exe|All Files (*.*)|*.*";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txt.Text = dlg.FileName;
                    txt.FindForm().DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Runs on every idle event until it unhooks itself. The first call creates and shows the
        /// main form. Later calls do nothing until DomApplication has finished starting; then they
        /// stop listening, close the splash, activate the main form and trim memory.
        /// </summary>
        static void Application_Idle(object sender, EventArgs e)
        {
            if (!_started)
            {
                _started = true;
                _context.MainForm = new MainForm();
                _context.MainForm.Show();
            }
            else if (DomApplication.HasFinishedStarting)
            {
                Application.Idle -= _idleHandler;
                // The splash runs on another thread, so it is closed by a call marshalled to that
                // thread.
                if (_splash != null)
                    _splash.BeginInvoke(new MethodInvoker(_splash.CloseSplash));
                MainForm.TheForm.Activate();
                Toolbox.TrimMemory();
            }
        }

        /// <summary>
        /// Message filter that drops a message with id 0x200 when its LParam and window handle
        /// equal those of the last such message it saw.
        /// </summary>
        class MouseFilter : IMessageFilter
        {
            Message lastMove;
            #region IMessageFilter Members

            bool IMessageFilter.PreFilterMessage(ref Message m)
            {
                if (m.Msg == 0x200)
                {
                    // Returning true removes the message from dispatch; any other message passes.
                    if (lastMove.LParam == m.LParam && lastMove.HWnd == m.HWnd) return true;
                    lastMove = m;
                }
                return false;
            }

            #endregion
        }
    }

    /// <summary>
    /// Command-line options filled in by CommandLine.Parse from the Argument attributes on its
    /// properties. Install and Uninstall take an add-in path and are matched with no shortcuts.
    /// Document may hold several files.
    /// </summary>
    public class StartupOptions
    {
        private const string GROUP_COMMON = "Common";
        private const string GROUP_MISC = "Miscellaneous";

        private string _install;
        private string _uninstall;
        private string[] _document;

        [Argument(ArgumentOptions.NoShortcuts, ValueName = "AddIn", HelpText="Installs an addin.", Group = GROUP_MISC)]
        public string Install
        { 
            get { return _install;}
            set { _install = value;}
        }

        [Argument(ArgumentOptions.NoShortcuts, ValueName = "AddIn", HelpText = "Uninstalls an addin.", Group = GROUP_MISC)]
        public string Uninstall
        {
            get { return _uninstall; }
            set { _uninstall = value; }
        }

        [Argument(ArgumentOptions.Optional, ValueName="file", Default=true, Group=GROUP_COMMON, HelpText="Document to load in ZaltaVex Manager.")]
        public string[] Document
        {
            get { return _document; }
            set { _document = value; }
        }
    }

    /// <summary>
    /// Static-only access to localized strings for this assembly; the private constructor prevents
    /// instances.
    /// </summary>
    class SR
    {
        static StaticResources _sr = new StaticResources("ZaltaVex_Manager");
        SR() { }

        public static string GetString(string name, params object[] args) { return _sr.GetString(name, true, args); }
        public static void LocalizeObject(object root, bool includeChildren, params object[] args) { _sr.LocalizeObject(root, true, includeChildren, args); }
        public static void LocalizeControl(Control root, bool includeChildren, params object[] args) { _sr.LocalizeControl(root, true, includeChildren, args); }
    }
}
