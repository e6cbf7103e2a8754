using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Elrora.App.v5
{
    /// <summary>
    /// Base of a program's start. Run calls RunInstance; when SingleInstance is true, a second
    /// launch hands its arguments to the first instance, which gets them through
    /// RunInstance(arguments, false), and the second launch then ends.
    /// </summary>
    public abstract class ApplicationInstance
    {
        private TcpListener _listener;

        public virtual bool SingleInstance
        {
            get { return false; }
        }

        public abstract string ApplicationName { get; }

        protected abstract int RunInstance(string[] arguments, bool firstInstance);

        public static int Run(string[] args, ApplicationInstance instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");
            args = args ?? new string[0];

            if (instance.SingleInstance && !instance.TryListen())
            {
                instance.HandOn(args);
                return 0;
            }

            try
            {
                CommandLine.Arguments = args;
                return instance.RunInstance(args, true);
            }
            finally
            {
                if (instance._listener != null)
                    instance._listener.Stop();
            }
        }

        /// <summary>
        /// The loopback port that the first instance listens on, from the application and user
        /// names.
        /// </summary>
        private int Port
        {
            get
            {
                int hash = 17;
                foreach (char c in ApplicationName + "|" + Environment.UserName)
                    hash = unchecked(hash * 31 + c);
                return 49152 + (int)((uint)hash % 16000);
            }
        }

        private bool TryListen()
        {
            try
            {
                _listener = new TcpListener(IPAddress.Loopback, Port);
                _listener.Start();
            }
            catch (SocketException)
            {
                _listener = null;
                return false;
            }
            Thread thread = new Thread(Listen) { IsBackground = true, Name = ApplicationName + " instance listener" };
            thread.Start();
            return true;
        }

        private void Listen()
        {
            while (true)
            {
                string[] args;
                try
                {
                    using (TcpClient client = _listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                    {
                        if (reader.ReadLine() != ApplicationName)
                            continue;
                        int count = int.Parse(reader.ReadLine());
                        args = new string[count];
                        for (int i = 0; i < count; i++)
                            args[i] = Uri.UnescapeDataString(reader.ReadLine());
                    }
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (Exception)
                {
                    continue;
                }

                MethodInvoker run = () =>
                {
                    CommandLine.Arguments = args;
                    RunInstance(args, false);
                };
                Form form = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
                if (form != null && form.IsHandleCreated)
                    form.BeginInvoke(run);
                else
                    run();
            }
        }

        private void HandOn(string[] args)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, Port);
                using (StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)))
                {
                    writer.WriteLine(ApplicationName);
                    writer.WriteLine(args.Length);
                    foreach (string arg in args)
                        writer.WriteLine(Uri.EscapeDataString(arg));
                }
            }
        }
    }
}
