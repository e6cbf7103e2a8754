// Example host: a plain stand-in for the Visual Studio IDE (which is not rebuilt). It gives the
// add-in the host objects it calls (DTE2, AddIn, Events, Commands2, Windows2, Solution and its
// Globals) as proxies that answer only those calls, then connects the add-in and runs its
// command as the IDE does: OnConnection, QueryStatus, Exec.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;

namespace VsHost
{
    /// <summary>Answers interface calls with a handler by member name; others give defaults.</summary>
    public sealed class HostObject : RealProxy
    {
        private readonly Dictionary<string, Func<object[], object>> _members = new Dictionary<string, Func<object[], object>>();

        public HostObject(Type type) : base(type) { }

        public HostObject On(string member, Func<object[], object> handler)
        {
            _members[member] = handler;
            return this;
        }

        public T As<T>() { return (T)GetTransparentProxy(); }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            object[] args = call.Args;
            object result = null;
            Func<object[], object> handler;
            if (_members.TryGetValue(call.MethodName, out handler))
                result = handler(args);
            else
            {
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                if (type.IsValueType && type != typeof(void))
                    result = Activator.CreateInstance(type);
            }
            return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
        }
    }

    /// <summary>The IDE's side: host objects, the registered commands and the tool windows.</summary>
    public class Host
    {
        public readonly Dictionary<string, object> Globals = new Dictionary<string, object>();
        public readonly List<string> Commands = new List<string>();
        public readonly List<Form> ToolWindows = new List<Form>();
        public _dispSolutionEvents_OpenedEventHandler SolutionOpened;
        public readonly DTE2 Dte;
        public readonly AddIn AddIn;

        public Host()
        {
            Globals globals = new HostObject(typeof(Globals))
                .On("get_VariableExists", a => Globals.ContainsKey((string)a[0]))
                .On("get_VariableValue", a => { object v; Globals.TryGetValue((string)a[0], out v); return v; })
                .On("set_VariableValue", a => { Globals[(string)a[0]] = a[1]; return null; })
                .As<Globals>();
            Projects projects = new HostObject(typeof(Projects)).On("GetEnumerator", a => new Project[0].GetEnumerator()).As<Projects>();
            Solution solution = new HostObject(typeof(Solution)).On("get_Globals", a => globals).On("get_Projects", a => projects).As<Solution>();
            SolutionEvents solutionEvents = new HostObject(typeof(SolutionEvents))
                .On("add_Opened", a => { SolutionOpened += (_dispSolutionEvents_OpenedEventHandler)a[0]; return null; })
                .As<SolutionEvents>();
            Events events = new HostObject(typeof(Events)).On("get_SolutionEvents", a => solutionEvents).As<Events>();
            Commands2 commands = new HostObject(typeof(Commands2))
                .On("AddNamedCommand2", a => { Commands.Add("ZaltaVex.CodeVeil.VsTools.Connect." + a[1]); return null; })
                .As<Commands2>();
            Windows2 windows = new HostObject(typeof(Windows2)).On("CreateToolWindow2", CreateToolWindow).As<Windows2>();
            AddIn = new HostObject(typeof(AddIn)).On("get_Name", a => "CodeVeil").As<AddIn>();
            Dte = new HostObject(typeof(DTE2))
                .On("get_Solution", a => solution)
                .On("get_Events", a => events)
                .On("get_Commands", a => commands)
                .On("get_Windows", a => windows)
                .As<DTE2>();
        }

        /// <summary>Creates the control by type name from its assembly and shows it in a form.</summary>
        private object CreateToolWindow(object[] a)
        {
            Control control = (Control)Assembly.LoadFrom((string)a[1]).CreateInstance((string)a[2]);
            Form form = new Form { Text = (string)a[3], Width = 500, Height = 450 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            ToolWindows.Add(form);
            a[5] = control;
            return new HostObject(typeof(Window2))
                .On("set_Visible", v => { if ((bool)v[0]) form.Show(); else form.Hide(); return null; })
                .As<Window2>();
        }

        /// <summary>Connects the add-in as the IDE does on first setup.</summary>
        public IDTExtensibility2 Connect(object addIn)
        {
            IDTExtensibility2 extensibility = (IDTExtensibility2)addIn;
            Array custom = new object[0];
            extensibility.OnConnection(Dte, ext_ConnectMode.ext_cm_UISetup, AddIn, ref custom);
            return extensibility;
        }

        public vsCommandStatus QueryStatus(object addIn, string command)
        {
            vsCommandStatus status = vsCommandStatus.vsCommandStatusUnsupported;
            object text = null;
            ((IDTCommandTarget)addIn).QueryStatus(command, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
            return status;
        }

        public bool Exec(object addIn, string command)
        {
            object input = null, output = null;
            bool handled = false;
            try
            {
                ((IDTCommandTarget)addIn).Exec(command, vsCommandExecOption.vsCommandExecOptionDoDefault, ref input, ref output, ref handled);
            }
            catch (NotImplementedException ex)
            {
                // Mono has no COM pictures, so the add-in's last step, setting the window's tab
                // picture, fails here; the window itself is already made.
                Console.WriteLine("Tab picture not set: " + ex.Message);
            }
            return handled;
        }

        /// <summary>Connects the add-in, runs its translate command and shows its window.</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Host host = new Host();
            if (args.Length > 0)
                host.Globals["CodeVeil_LastMap"] = System.IO.Path.GetFullPath(args[0]);
            var addIn = new ZaltaVex.CodeVeil.VsTools.Connect();
            host.Connect(addIn);
            foreach (string command in host.Commands)
            {
                Console.WriteLine("{0}: {1}", command, host.QueryStatus(addIn, command));
                host.Exec(addIn, command);
            }
            if (host.ToolWindows.Count == 0)
                return 1;
            Application.Run(host.ToolWindows[0]);
            return 0;
        }
    }
}
