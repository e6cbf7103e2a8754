/*
 * Runs the network license manager as a Windows service and manages that service through the
 * service control manager. WindowsService is what ServiceBase.Run hosts: it starts and stops the
 * NetworkLicenseManager singleton, writes its warnings and errors to the event log, and refuses
 * suspend requests. WindowsServiceManager wraps the native service API for installing,
 * uninstalling, starting, stopping and querying by instance id. Each call opens a manager handle
 * and then a service handle, both closed by ScmSafeHandle when their using blocks end. Failures
 * are turned into exceptions from the last Win32 error.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using ZaltaVex.Licensing.Nlm.Core.v5;
using ZaltaVex.Licensing.Nlm.v5;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;

namespace ZaltaVex.Licensing.Nlm.Service.v5
{
    //
    // Service Instance being managed
    //
    public class WindowsService: ServiceBase
    {
        /// <summary>
        /// Used both as the installed service name and as the fallback wherever an instance id is
        /// omitted.
        /// </summary>
        public const string DefaultInstanceId = "NLMService";

        /// <summary>
        /// ServiceName must equal the instance id the service was installed under. The
        /// unhandled-exception handler sends any uncaught exception to the debug log, which writes
        /// only in debug mode.
        /// </summary>
        public WindowsService(string instanceId) 
        {
            this.CanHandlePowerEvent = true;
            this.CanPauseAndContinue = false;
            this.CanStop = true;
            this.ServiceName = instanceId ?? DefaultInstanceId;
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
                {
                    var ex = args.ExceptionObject as Exception;
                    if (ex != null)
                        Program.WriteDebugLog(ex.ToString());
                };
        }

        /// <summary>
        /// Messages below Warning are dropped. Warning and Error keep their entry type, and any
        /// other severity that passes the filter is logged as Information.
        /// </summary>
        private void OnLoggedMessage(LogMessage msg)
        {
            if (msg == null || msg.Severity < MessageSeverity.Warning)
                return;

            if (msg.Severity == MessageSeverity.Warning)
                Log(msg.Text, EventLogEntryType.Warning);
            else if (msg.Severity == MessageSeverity.Error)
                Log(msg.Text, EventLogEntryType.Error);
            else
                Log(msg.Text, EventLogEntryType.Information);
        }

        /// <summary>
        /// For QuerySuspend and Suspend the method logs a warning and returns false; every other
        /// power event goes to the base handler.
        /// </summary>
        protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus)
        {
            switch(powerStatus)
            {
                case PowerBroadcastStatus.QuerySuspend:
                case PowerBroadcastStatus.Suspend:
                    Log(SR.GetString("M_PreventingPowerChange", powerStatus), EventLogEntryType.Warning);
                    return false;
            }

            return base.OnPowerEvent(powerStatus);
        }

        /// <summary>
        /// LoggedMessage and Started are subscribed before Start so messages and the started notice
        /// raised during startup are caught. If startup throws, the exception chain is logged and
        /// Stop() asks the service control manager to stop the service.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            Program.WriteDebugLog(SR.GetString("M_StatusStarting"), "");

            try
            {
                NetworkLicenseManager.Instance.LoggedMessage += OnLoggedMessage;
                NetworkLicenseManager.Instance.Started += (sender, e) => Log(SR.GetString("M_StatusStartedOnPort", "license monitor", NetworkLicenseManager.Instance.Config.Port), System.Diagnostics.EventLogEntryType.Information);
                NetworkLicenseManager.Instance.Start(false, null);
                // When the manager stops by itself, the service stops too.
                NetworkLicenseManager.Instance.Stopped += (sender, e) => Stop();
            }
            catch (Exception ex)
            {
                Log(ex);
                Stop();
            }
        }

        protected override void OnStop()
        {
            // OnStop can also be reached through the Stopped handler or the failure path in
            // OnStart; when the manager is not running, it skips the shutdown.
            if (!NetworkLicenseManager.Instance.IsRunning)
                return;

            Program.WriteDebugLog(SR.GetString("M_StatusStopping"), "");
            NetworkLicenseManager.Instance.Stop();
            NetworkLicenseManager.NewInstance();
        }

        /// <summary>
        /// Writes through the service's own EventLog; a failure there goes only to the debug log.
        /// Every message is also written to the debug log with its time and entry type, separated
        /// by tabs.
        /// </summary>
        private void Log(string message, EventLogEntryType type)
        {
            try
            {
                EventLog.WriteEntry(message, type);
            }
            catch (Exception ex)
            {
                Program.WriteDebugLog(ex.ToString());
            }

            Program.WriteDebugLog("{0}\t[{1}]\t{2}", DateTime.Now, type, message);
        }

        /// <summary>
        /// Walks the InnerException chain recursively until it reaches null, one Error entry per
        /// level. For example, an exception with one inner exception gives two entries, outer
        /// first. A NetworkLicenseServiceException logs its Details instead of Message.
        /// </summary>
        private void Log(Exception ex)
        {
            if (ex == null) return;

            var nlmex = ex as NetworkLicenseServiceException;
            if (nlmex == null)
                Log(ex.Message, EventLogEntryType.Error);
            else
                Log(nlmex.Details.ToString(), EventLogEntryType.Error);

            Log(ex.InnerException);
        }
    }

    //
    // Class for managing Windows Services
    //
    [SuppressUnmanagedCodeSecurity]
    class WindowsServiceManager
    {
        /// <summary>
        /// Checks its inputs, opens the service control manager, creates the service with fixed
        /// type, start and error-control values, and then sets its description. Each native failure
        /// is turned into an HRESULT and thrown as the matching exception.
        /// </summary>
        static public void Install(string command, string instanceId, string name, string description, string username, string password)
        {
            if (command == null || command.Length == 0)
                throw new ArgumentNullException("command");
            if (instanceId == null || instanceId.Length == 0)
                throw new ArgumentNullException("instanceId");

            using (ScmSafeHandle scmHandle = OpenSCManager(null, null, 3))
            { 
                // SafeHandleZeroOrMinusOneIsInvalid reports a handle of 0 or -1 as invalid, which
                // is how a failed open shows up here.
                if (scmHandle.IsInvalid)
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

                // With no username, the service runs as NetworkService with an empty password, and
                // any password passed in is discarded.
                if (username == null)
                {
                    username = @"NT AUTHORITY\NetworkService";
                    password = "";
                }

                using (ScmSafeHandle svcHandle = CreateService(scmHandle, instanceId, name ?? instanceId, 
                        983551, 0x00000010, 2, 1, command, null, IntPtr.Zero, null, username, password))
                {
                    if (svcHandle.IsInvalid)
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

                    if (description != null)
                    {
                        // The description is written as UTF-16 text with a trailing null
                        // character, so "abc" becomes 8 bytes: 3 characters plus the terminator, 2
                        // bytes each.
                        byte[] pDesc = System.Text.Encoding.Unicode.GetBytes(description + '\0');
                        ChangeServiceConfig2(svcHandle, 1, ref pDesc);
                    }
                }
            }
        }

        /// <summary>
        /// Installs with the display name equal to the instance id, no description and the default
        /// account.
        /// </summary>
        static public void Install(string command, string instanceId)
        {
            Install(command, instanceId, null, null, null, null);
        }

        /// <summary>
        /// Sends a stop control first, then deletes the service. One specific error code from the
        /// stop request is tolerated so deletion can still go ahead; any other stop failure throws
        /// before DeleteService runs.
        /// </summary>
        static public void Uninstall(string instanceId)
        {
            if (instanceId == null || instanceId.Length == 0)
                throw new ArgumentNullException("instanceId");
             
            using (ScmSafeHandle scmHandle = OpenSCManager(null, null, 3))
            { 
                if (scmHandle.IsInvalid)
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

                using (ScmSafeHandle svcHandle = OpenService(scmHandle, instanceId, 983551))
                {
                    if (svcHandle.IsInvalid)
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                    
                    // Send stop signal to service
                    byte[] status = new byte[256];
                    if (!ControlService(svcHandle, 1, status))
                    {
                        int err = Marshal.GetHRForLastWin32Error();
                        if (err != -2147023834)
                            Marshal.ThrowExceptionForHR(err);
                    }
                   
                    if (!DeleteService(svcHandle))   
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
            }
        }

        /// <summary>
        /// StartService returns without waiting for the service to reach the running state;
        /// StartWindowsService in Program does the waiting.
        /// </summary>
        static public void Start(string instanceId)
        {
            if (instanceId == null || instanceId.Length == 0)
                throw new ArgumentNullException("instanceId");
                       
            // Open Handle to SCM
            using (ScmSafeHandle scmHandle = OpenSCManager(null, null, 3))
            { 
            
                if (scmHandle.IsInvalid)
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

                // Open handle to service
                using (ScmSafeHandle svcHandle = OpenService(scmHandle, instanceId, 983551))
                {
                    if (svcHandle.IsInvalid)
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

                    // Send start signal to service
                    if (!StartService(svcHandle, 0, null))   
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
            }
        }

        /// <summary>
        /// Sends the stop control and returns without waiting for the service to stop. Unlike
        /// Uninstall, any failure of the stop request, whatever its error code, throws.
        /// </summary>
        static public void Stop(string instanceId)
        {
            if (instanceId == null || instanceId.Length == 0)
                throw new ArgumentNullException("instanceId");
                       
            // Open Handle to SCM
            using (ScmSafeHandle scmHandle = OpenSCManager(null, null, 3))
            {
                if (scmHandle.IsInvalid)
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

                // Open handle to service
                using (ScmSafeHandle svcHandle = OpenService(scmHandle, instanceId, 983551))
                {
                    if (svcHandle.IsInvalid)
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

                    byte[] status = new byte[256];
                    if (!ControlService(svcHandle, 1, status))
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
            }
        }

        /// <summary>
        /// Opens the manager and the service with narrower access values than the other methods. A
        /// service that cannot be opened, for example one that is not installed, throws instead of
        /// returning false.
        /// </summary>
        static public bool IsRunning(string instanceId)
        {
            if (instanceId == null || instanceId.Length == 0)
                throw new ArgumentNullException("instanceId");
                       
            // Open Handle to SCM
            using (ScmSafeHandle scmHandle = OpenSCManager(null, null, 1))
            {
                if (scmHandle.IsInvalid)
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                
                // Open handle to service
                using (ScmSafeHandle svcHandle = OpenService(scmHandle, instanceId, int.MinValue))
                {
                    if (svcHandle.IsInvalid)
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

                    byte[] status = new byte[255];
                    if (!QueryServiceStatus(svcHandle, status))
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

                    // Reads the 32-bit value at byte offset 4 of the status buffer, the second
                    // field of the status record, and compares it with 4.
                    int state = BitConverter.ToInt32(status, 4);

                    return (state == 4);
                }
            }
        }

        //
        // Win32 import wrappers
        //

        [DllImport("Advapi32", SetLastError=true, CharSet=CharSet.Auto)]
        static extern ScmSafeHandle CreateService(ScmSafeHandle hManager, string serviceName, string displayName, 
            int desiredAccess, int serviceType, int startType, int errorControl, string binaryPathName, 
            string loadOrderGroup, IntPtr tagId, string dependencies, string serviceStartName, string password);

        [DllImport("Advapi32", SetLastError=true, CharSet=CharSet.Auto)]
        static extern bool ChangeServiceConfig2(ScmSafeHandle service, int infoLevel, ref byte[] info);

        [DllImport("Advapi32", SetLastError=true, CharSet=CharSet.Auto)]
        static extern ScmSafeHandle OpenSCManager(string machineName, string databaseName, int desiredAccess);

        /// <summary>
        /// Takes a raw IntPtr because ScmSafeHandle.ReleaseHandle passes its own handle field.
        /// </summary>
        [DllImport("Advapi32", SetLastError=true, CharSet=CharSet.Auto)]
        static extern bool CloseServiceHandle(IntPtr handle);

        [DllImport("Advapi32", SetLastError=true, CharSet=CharSet.Auto)]
        static extern bool DeleteService(ScmSafeHandle handle);

        [DllImport("Advapi32", SetLastError=true, CharSet=CharSet.Auto)]
        static extern ScmSafeHandle OpenService(ScmSafeHandle hManager, string serviceName, int desiredAccess);
       
        [DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool ControlService(ScmSafeHandle service, int control, byte[] serviceStatus);

        [DllImport("Advapi32", SetLastError=true, CharSet=CharSet.Auto)]
        static extern bool StartService(ScmSafeHandle service, int numServiceArgs, string[] serviceArgVectors);

        [DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool QueryServiceStatus(ScmSafeHandle service, byte[] status);

        //
        // Safe SCM handle
        //
        [SecurityPermission(SecurityAction.Demand, UnmanagedCode=true)]
        [SecurityPermission(SecurityAction.InheritanceDemand, UnmanagedCode=true)]
        class ScmSafeHandle: SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// The marshaller needs this parameterless constructor to create the handle objects
            /// that the imports return. base(true) makes the handle own, and so close, the native
            /// handle.
            /// </summary>
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
            public ScmSafeHandle(): base(true)
            {
            }
 
            /// <summary>
            /// The flag makes ReleaseHandle close the native handle at most once; a repeat call
            /// returns false without closing it again.
            /// </summary>
            private bool _released;
            protected override bool ReleaseHandle()
            {
                if (_released)
                    return false;

                _released = true;
                return WindowsServiceManager.CloseServiceHandle(this.handle);
            }
        }
    }
}
