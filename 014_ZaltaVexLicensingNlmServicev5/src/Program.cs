/*
 * Command-line entry point for the network license monitor. It parses switches into the properties
 * below, then Go runs the first command it finds in a fixed order and returns that command's
 * result as the process exit code. Install, uninstall, start, stop, restart and status go through
 * WindowsServiceManager, while register, extend and release-license go to the network license
 * authority. The /service form is the command line the installed service runs; it hands control to
 * WindowsService through ServiceBase.Run. Debug mode and the log path are static so WindowsService
 * can write to the same debug log through WriteDebugLog.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Security;

using Elrora.App.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Nlm.Core.v5;

namespace ZaltaVex.Licensing.Nlm.Service.v5
{
    public class Program
    {
        private const string GENERAL_GROUP = "General Options";
        private const string RUNTIME_GROUP = "Runtime Options";
        private const string SERVICE_GROUP = "Service Commands";
        /// <summary>
        /// Set by InitDebugLog on first use and reused afterwards; WriteDebugLog expects it to be
        /// set whenever _debugMode is true.
        /// </summary>
        private static string _debugLogPath;
        /// <summary>
        /// Static copy of the Debug switch, made by Go just before InitDebugLog. Both logging
        /// methods return at once while it is false, so nothing is logged before parsing finishes.
        /// </summary>
        private static bool _debugMode;
        private string[] _service;
        private string[] _install;
        private string[] _serviceAccount;
        private string[] _uninstall;
        private string[] _start;
        private string[] _restart;
        private string[] _stop;
        private bool _quiet;
        /// <summary>
        /// Cached by WriteDebugLog on its first write, so the current process is looked up only
        /// once per process.
        /// </summary>
        private static Process _process;
        private bool _releaseLicense;

        public string Name { get { return "Network License Monitoring Service"; } }

        /// <summary>
        /// InstallWindowsService reads the three values by position: [0] display name, [1]
        /// description, [2] instance id. It treats a null entry as absent and falls back to a
        /// default for each.
        /// </summary>
        [Argument(ArgumentOptions.FullNameRequired, ShortName="", ValueName= "displayName,description,instanceId", Parameters=3, RequiredParameters=0, 
            Group=SERVICE_GROUP, HelpText="Installs the network monitor as a Windows Service. <instanceId> is used to distinguish multiple installations of the service on the same machine.")]
        public string[] Install
        {
            get { return _install; }
            set { _install = value; }
        }

        /// <summary>
        /// Read only by InstallWindowsService: [0] is the account name and [1] its password. When
        /// this switch is absent, WindowsServiceManager.Install uses its own default account.
        /// </summary>
        [Argument(ArgumentOptions.ValueRequired, ShortName="", ValueName="name,password", Parameters=2, RequiredParameters=1, 
            Group=SERVICE_GROUP, HelpText="The user account to install the service under when using /install.")]
        public string[] ServiceAccount
        {
            get { return _serviceAccount; }
            set { _serviceAccount = value; }
        }

        /// <summary>
        /// Go runs this before every other command. When /releaseLicense is also given, the license
        /// is released only if the uninstall returned 0.
        /// </summary>
        [Argument(ArgumentOptions.FullNameRequired | ArgumentOptions.HidesAll, ShortName="", ValueName="instanceId", Parameters=1, RequiredParameters=0, 
            Group=SERVICE_GROUP, HelpText="Uninstalls the network monitor as a Windows Service use /releaseLicense to also deactivate the network license service license . <instanceId> if provided during install must match the value used to install the service.")]
        public string[] Uninstall
        {
            get { return _uninstall; }
            set { _uninstall = value; }
        }

        /// <summary>
        /// On its own (without /uninstall) this runs RemoveServerLicense and nothing else.
        /// </summary>
        [Argument(ArgumentOptions.FullNameRequired|ArgumentOptions.HidesAll, ShortName = "", Parameters = 0, RequiredParameters = 0, Group = SERVICE_GROUP, 
            HelpText = "Releases the license for the network license server so that it can be installed on another server.")]
        public bool ReleaseLicense
        {
            get { return _releaseLicense; }
            set { _releaseLicense = value; }
        }

        [Argument(ArgumentOptions.FullNameRequired|ArgumentOptions.HidesAll, ShortName="", Parameters=1, RequiredParameters=0, ValueName="instanceId", Group=SERVICE_GROUP, 
            HelpText="Starts the network monitor service. <instanceId> if provided during install of the instance to start.")]
        public string[] Start
        {
            get { return _start; }
            set { _start = value; }
        }

        [Argument(ArgumentOptions.FullNameRequired|ArgumentOptions.HidesAll, ShortName="", Parameters = 1, RequiredParameters = 0, ValueName = "instanceId", Group=SERVICE_GROUP, 
            HelpText="Restarts the network monitor service. <instanceId> if provided during install of the instance to start.")]
        public string[] Restart
        {
            get { return _restart; }
            set { _restart = value; }
        }

        [Argument(ArgumentOptions.FullNameRequired|ArgumentOptions.HidesAll, ShortName="", Parameters=1, RequiredParameters=0, ValueName="instanceId", Group=SERVICE_GROUP, 
            HelpText="Stops the network monitor service.  <instanceId> if provided during install of the instance to stop.")]
        public string[] Stop
        {
            get { return _stop; }
            set { _stop = value; }
        }

        /// <summary>
        /// WindowServiceStatus turns the result into exit code 0 when the service is running and 1
        /// when it is not.
        /// </summary>
        [Argument(ArgumentOptions.FullNameRequired, Name="status", ValueName="instanceId", RequiredParameters=0, Parameters=1, Group=SERVICE_GROUP, 
            HelpText="Checks the status of the service. Returns 0 for running, otherwise non-zero.")]
        public string[] Status { get; set; }

        /// <summary>
        /// Register[1] is read with Boolean.TryParse, so auto-activation is requested only for a
        /// value that parses as true, such as "true". Any other value, or a missing one, leaves it
        /// off.
        /// </summary>
        [Argument(Name="register", ValueName="serialNumber,autoActivate", RequiredParameters=1, Parameters=2, Group=SERVICE_GROUP, 
            HelpText="Unlock the network license service with your <serialNumber>. If <autoActivate> is 'yes', the service will be activated with the central license server.")]
        public string[] Register { get; set; }

        /// <summary>
        /// Only Extend[0] is used; it is sent to the authority as a single extension code.
        /// </summary>
        [Argument(Name="extend", ValueName="extensioncodes", RequiredParameters=1, Parameters = 1, Group = SERVICE_GROUP, 
            HelpText="Process a license extension code to increase the number of licenses that this network license service can authorize.")]
        public string[] Extend { get; set; }

        [Argument(ArgumentOptions.HidesAll, ShortName="?", HelpText="Shows this help text.", Group=GENERAL_GROUP)]
        public bool Help { get; set; }

        [Argument(ArgumentOptions.HidesAll, ShortName=@"q", Group=GENERAL_GROUP, HelpText="Turns off status messages when processing command line requests.")]
        public bool Quiet
        {
            get { return _quiet; }
            set { _quiet = value; }
        }

        [Argument(ArgumentOptions.FullName | ArgumentOptions.FullNameRequired, ShortName = "d", Name="discoverable", 
            HelpText = "Indicates if the service should publish it's metadata exchange information over HTTP.")]
        public bool IsDiscoverable { get; set; }

        /// <summary>
        /// InstallWindowsService writes this switch, with the instance id, into the service's
        /// registered command line, so the service control manager launches the program in this
        /// mode.
        /// </summary>
        [Argument(ArgumentOptions.FullNameRequired | ArgumentOptions.HidesAll | ArgumentOptions.FullName, ShortName="", ValueName="instanceId", RequiredParameters=0, Parameters=1, 
            Group=SERVICE_GROUP, HelpText="Indicates the monitor is being run as a Windows Service.")]
        public string[] Service
        {
            get { return _service; }
            set { _service = value; }
        }

        /// <summary>
        /// Besides enabling logging for this run, InstallWindowsService adds /debug to the
        /// installed service's command line so the service logs as well.
        /// </summary>
        [Argument(Name="debug", HelpText="Turns on debug logging. Log written to [AppData]\\Fabrikam Software\\Nlm\\Service Debug Log.txt")]
        public bool Debug { get; set; }

        [STAThread]
        static int Main()
        {
            // Go's return value becomes the exit code: 0 on success, 1 for errors or a failed
            // command, 2 when usage is shown or the license authority refuses.
            return new Program().Go();
        }

        /// <summary>
        /// Creates the log file on first use, then writes a separator and the working directory,
        /// user and raw arguments, so each run is easy to find in the shared log.
        /// </summary>
        public static void InitDebugLog()
        {
            if (!_debugMode) return;

            if (_debugLogPath == null)
                _debugLogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                             @"Fabrikam Software\Nlm\Service Debug Log.txt");

            // File.Create needs the folder to exist already; if it does not, the exception goes up
            // to Go's catch block.
            if (!File.Exists(_debugLogPath))
            {
                // The stream is disposed at once, so the file is closed before its access rules
                // are changed.
                using (File.Create(_debugLogPath)) { }
                FileSecurity sec = File.GetAccessControl(_debugLogPath);
                // Grants the world SID read, write, append and attribute rights on a newly created
                // log. Processes under other accounts, such as the service under its service
                // account and the tool under an interactive user, can then append to the same
                // file.
                sec.SetAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                    FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | 
                    FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions, AccessControlType.Allow));
                File.SetAccessControl(_debugLogPath, sec);
            }

            WriteDebugLog("==================================================");
            WriteDebugLog("Working Directory: {0}", Environment.CurrentDirectory);
            WriteDebugLog("User: {0}", System.Threading.Thread.CurrentPrincipal.Identity.Name);
            WriteDebugLog("Args: {0}", String.Join(" ", Environment.GetCommandLineArgs()));
        }

        /// <summary>
        /// Opens the file in append mode, writes one line and closes it on every call. Each line
        /// starts with a yy-MM-dd HH:mm:ss timestamp and the process id padded to four digits. For
        /// example, process 412 shows as [0412], while 12345 stays [12345] because "0000" only pads
        /// and never cuts.
        /// </summary>
        public static void WriteDebugLog(string txt, params object[] args)
        {
            if (!_debugMode) return;

            // Any failure while writing, including a bad format string, is swallowed, so logging
            // can never break the calling command or the service.
            try
            {
                using (StreamWriter wr = new StreamWriter(_debugLogPath, true))
                {
                    wr.Write(DateTime.Now.ToString("yy-MM-dd HH:mm:ss: ["));
                    if (_process == null) _process = Process.GetCurrentProcess();
                    wr.Write(_process.Id.ToString("0000"));
                    wr.Write(@"]:  ");
                    // txt is used as a composite format string with args, so literal braces in txt
                    // must be doubled.
                    wr.WriteLine(txt, args);
                    wr.Flush();
                    wr.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Order matters. Parse fills the properties, Debug is then copied into _debugMode, and
        /// only then can InitDebugLog and later commands log. If parsing fails or no command switch
        /// is set, control falls through to the error report or usage text.
        /// </summary>
        public int Go()
        {
            try
            {
                bool parsed = CommandLine.Parse(this);
                _debugMode = Debug;
                InitDebugLog();

                if (parsed)
                {
                    int retVal;
                    // Uninstall is checked first, so it wins over every other command given on the
                    // same line. It may be followed by a license release.
                    if (_uninstall != null)
                    {
                        retVal = UninstallWindowsService(_uninstall[0]);
                        if (retVal == 0 && _releaseLicense)
                            return RemoveServerLicense();
                        else
                            return retVal;
                    }

                    if (_releaseLicense)
                        return RemoveServerLicense();

                    // Only the first switch present in this chain runs; for example, /start
                    // together with /stop only starts the service.
                    if (_install != null)
                        return InstallWindowsService(_install[2]);
                    else if (_start != null)
                        return StartWindowsService(_start[0]);
                    else if (_stop != null)
                        return StopWindowsService(_stop[0]);
                    else if (_restart != null)
                        return RestartWindowsService(_restart[0]);
                    else if (Status != null)
                        return WindowServiceStatus(Status[0]);
                    else if (Register != null)
                        return RegisterWindowsService();
                    else if (Extend != null)
                        return ExtendWindowsService();
                    else if (_service != null)
                    {
                        // A /service switch with no value runs the default instance, matching
                        // InstallWindowsService's default.
                        string instanceId = _service[0] ?? WindowsService.DefaultInstanceId;
                        WriteDebugLog("Running service '{0}'", instanceId);
                        // ServiceBase.Run blocks until the service has stopped, so 0 is returned
                        // only when the hosted service shuts down.
                        ServiceBase.Run(new WindowsService(instanceId));
                        return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any command is written to the debug log and reported through
                // the parser's error reporting, so it can appear in the error report below.
                WriteDebugLog(ex.Message);
                CommandLine.ReportError(ex.Message);
            }

            // With /? set, errors are not printed and the usage text is shown instead.
            if (!Help && CommandLine.HasErrors)
            {
                Console.WriteLine(CommandLine.MakeErrorReport());
                return 1;
            }

            // Reached when no command returned, including /? and an empty command line; the usage
            // text is printed and the exit code is 2.
            Console.WriteLine(CommandLine.MakeUsageString(this, Console.BufferWidth, 
                CommandLineUsageFormat.UseCommaSeperatedValuesFormat, "nlmservice.exe [/?] | [service commands]"));
            return 2;
        }

        /// <summary>
        /// Sends a license request that carries only the extension code to the authority; if
        /// DemandLicense returns without throwing, the code was accepted. Returns 0 on success, 2
        /// when no authority is found or a NoLicenseException is thrown, and 1 for any other
        /// exception.
        /// </summary>
        private int ExtendWindowsService()
        {
            try
            {
                LicenseValidationRequestInfo reqInfo = new LicenseValidationRequestInfo();
                reqInfo.ExtensionCodes = new string[] { Extend[0] };

                INetworkLicenseAuthority lic = NetworkLicenseAuthority.GetAuthority();
                if (lic == null)
                {
                    // The string is a resource key that WriteMessage turns into text through SR.
                    WriteMessage("E_CouldNotFindAuthority");
                    return 2;
                }

                lic.DemandLicense(reqInfo);
            }
            catch (NoLicenseException ex)
            {
                WriteMessage(ex.Message);
                return 2;
            }
            catch (Exception ex)
            {
                WriteMessage(ex.Message);
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Same flow and exit codes as ExtendWindowsService, but the request carries the serial
        /// number. SaveExternalSerials is set, and the auto-activate entry is added only when
        /// Register[1] parses as true.
        /// </summary>
        private int RegisterWindowsService()
        {
            try
            {
                LicenseValidationRequestInfo reqInfo = new LicenseValidationRequestInfo(); 
                reqInfo.SerialNumbers = new string[] { Register[0] };
                reqInfo.SaveExternalSerials = true;

                bool autoActivate;
                if (Boolean.TryParse(Register[1], out autoActivate) && autoActivate)
                    reqInfo.RegistrationInfo["_autoactivate"] = "true";

                INetworkLicenseAuthority lic = NetworkLicenseAuthority.GetAuthority();
                if (lic == null)
                {
                    WriteMessage("E_CouldNotFindAuthority");
                    return 2;
                }

                lic.DemandLicense(reqInfo);
            }
            catch (NoLicenseException ex)
            {
                WriteMessage(ex.Message);
                return 2;
            }
            catch (Exception ex)
            {
                WriteMessage(ex.Message);
                return 1;
            }

            return 0;
        }

        private int WindowServiceStatus(string instanceId)
        {
            // A null instance id means the default instance. A service that is not installed makes
            // IsRunning throw, and the exception goes to Go's catch instead of returning 1.
            bool isRunning = WindowsServiceManager.IsRunning(instanceId ?? WindowsService.DefaultInstanceId);
            if (isRunning)
            {
                WriteMessage("Running");
                return 0;
            }

            WriteMessage("Not Running");
            return 1;
        }

        /// <summary>
        /// The message is a resource key, formatted with args through SR.GetString. The text always
        /// goes to the debug log, and to the console only when /q was not given.
        /// </summary>
        private void WriteMessage(string message, params object[] args)
        {
            message = ZaltaVex.Licensing.Nlm.Core.v5.SR.GetString(message, args);
            WriteDebugLog(message);
            if (!_quiet) System.Console.WriteLine(message);
        }
        
        /// <summary>
        /// Stops and then starts the instance. Either call can throw to Go. Otherwise 0 is returned
        /// after the message, and the value StartWindowsService returns is not used.
        /// </summary>
        private int RestartWindowsService(string instanceId)
        {
            StopWindowsService(instanceId);
            StartWindowsService(instanceId);
            WriteMessage("M_ServiceRestartedSuccess");
            return 0;
        }

        private int StopWindowsService(string instanceId)
        {
            WindowsServiceManager.Stop(instanceId ?? WindowsService.DefaultInstanceId); 
            WriteMessage("M_ServiceStoppedSuccess");
            return 0;
        }

        /// <summary>
        /// Starts the service, then checks once a second whether it has reached the running state.
        /// </summary>
        private int StartWindowsService(string instanceId)
        {
            if (instanceId == null) instanceId = WindowsService.DefaultInstanceId;
            WindowsServiceManager.Start(instanceId);

            // Trace: the counter is decremented before each check. If the service is running at
            // the first check, the counter is 14 and the method reports success. If it never runs,
            // there are 15 checks with a 1-second sleep after each, about 15 s in all, and the
            // counter ends at 0.
            int timeout = 15;
            while (timeout > 0)
            {
                --timeout;
                if (WindowsServiceManager.IsRunning(instanceId))
                    break;

                System.Threading.Thread.Sleep(1000);
            }

            // A counter of 0 is read as the service not having reached the running state, and the
            // method returns 1.
            if (timeout == 0)
            {
                WriteMessage("E_WindowsServiceStartedAndStopped");
                return 1;
            }

            WriteMessage("M_ServiceStartedSuccess");
            return 0;
        }

        /// <summary>
        /// Any failure in WindowsServiceManager.Uninstall throws, so the success message and 0 are
        /// reached only when the service was deleted.
        /// </summary>
        private int UninstallWindowsService(string instanceId)
        {
            WindowsServiceManager.Uninstall(instanceId ?? WindowsService.DefaultInstanceId);
            WriteMessage("M_ServiceUninstalledSuccess");
            return 0;
        }

        /// <summary>
        /// Returns 0 only when the authority implements INetworkLicenseAuthorityControl and
        /// FreeLicense succeeds. In every other case it returns 1, including a NoLicenseException.
        /// Any other exception goes to Go.
        /// </summary>
        private int RemoveServerLicense()
        {
            INetworkLicenseAuthority authority = NetworkLicenseAuthority.GetAuthority();
            try
            {
                LicenseValidationRequestInfo reqInfo = new LicenseValidationRequestInfo();
                // Asks the authority not to show any forms, since this runs from the command line.
                reqInfo.DontShowForms = true;

                // The license is needed only as the argument to FreeLicense and is disposed when
                // the block ends, whether or not it was freed.
                using (SecureLicense license = authority.DemandLicense(reqInfo))
                {
                    var lt = authority as INetworkLicenseAuthorityControl;
                    if (lt != null && lt.FreeLicense(license, null))
                    {
                        WriteMessage("M_ServiceLicenseReleased");
                        return 0;
                    }
                }
            }
            catch (NoLicenseException) { return 1; }

            return 1;
        }

        /// <summary>
        /// Builds the command line the service control manager will launch, registers the service,
        /// and then creates an event log source named after the instance id.
        /// </summary>
        private int InstallWindowsService(string instanceId)
        {
            if (instanceId == null) 
                instanceId = WindowsService.DefaultInstanceId;

            string serviceAccount = null,
                   serviceAccountPassword = null;

            // Without /serviceaccount both values stay null, and WindowsServiceManager.Install
            // then uses its own default account.
            if (_serviceAccount != null)
            {
                serviceAccount = _serviceAccount[0];
                serviceAccountPassword = _serviceAccount[1];
            }

            // Example: with instance id NLM2 and /debug, the result is "<dir>\nlmservice.exe"
            // /debug /service "NLM2". If the first command-line argument is already an absolute
            // path, Path.Combine returns it unchanged; a relative one is joined to the base
            // directory.
            string cmd = string.Format(@"""{0}""" + (Debug ? " /debug" : "") + @" /service ""{1}""", 
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Environment.GetCommandLineArgs()[0]), 
                        instanceId);

            // A missing display name falls back to Name, and a missing description falls back to a
            // resource string.
            string name = _install[0] ?? this.Name ?? "NLMService";
            string description = _install[1] ?? ZaltaVex.Licensing.Nlm.Core.v5.SR.GetString("M_ServiceDescription");
            WindowsServiceManager.Install(cmd, instanceId, name, description, serviceAccount, serviceAccountPassword);

            // The source name matches the ServiceName that WindowsService uses, so its EventLog
            // entries go to the Application log. A failure here is only written to the debug log
            // and does not fail the install.
            try
            {
                if (!EventLog.SourceExists(instanceId))
                    EventLog.CreateEventSource(instanceId, "Application");
            }
            catch (Exception ex)
            {
                WriteDebugLog(ex.Message);
            }
            
            WriteMessage("M_ServiceInstalledSuccess");
            return 0;
        }
    }
}
