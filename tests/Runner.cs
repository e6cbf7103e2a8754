using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NUnit.Framework;
using NUnit.Framework.Api;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;

namespace Tests
{
    /// <summary>
    /// Runs every test in this assembly, prints each failure and a closing count, and exits
    /// non-zero when a test failed or none ran.
    /// </summary>
    public static class Runner
    {
        private sealed class Listener : ITestListener
        {
            public void TestStarted(ITest test) { }
            public void TestOutput(TestOutput output) { }
            public void SendMessage(TestMessage message) { }

            public void TestFinished(ITestResult result)
            {
            }
        }

        public static int Main(string[] args)
        {
            var runner = new NUnitTestAssemblyRunner(new DefaultTestAssemblyBuilder());
            runner.Load(typeof(Runner).Assembly, new Dictionary<string, object>());
            ITestResult result = runner.Run(new Listener(), args.Length == 0 ? TestFilter.Empty : TestFilter.FromXml("<filter><test re=\"1\">" + args[0] + "</test></filter>"));
            Report(result);
            Console.WriteLine("{0} passed, {1} failed, {2} skipped", result.PassCount, result.FailCount, result.SkipCount);
            return result.FailCount > 0 || result.PassCount == 0 ? 1 : 0;
        }

        private static void Report(ITestResult result)
        {
            if (result.ResultState.Status == TestStatus.Failed && (!result.HasChildren || result.ResultState.Site != FailureSite.Child))
                Console.WriteLine("FAILED {0}\n  {1}\n{2}", result.FullName, result.Message, result.StackTrace);
            foreach (ITestResult child in result.Children)
                Report(child);
        }

        /// <summary>
        /// Creates a program's own class (often internal) from its exe and calls one method.
        /// </summary>
        public static object Call(string assembly, string type, string method, params object[] args)
        {
            Type t = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assembly)).GetType(type, true);
            object target = Activator.CreateInstance(t, true);
            return t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>Compiles C# source into an assembly at path.</summary>
        public static string Compile(string path, string source, params string[] references)
        {
            var options = new System.CodeDom.Compiler.CompilerParameters(references) { OutputAssembly = path, GenerateExecutable = false };
            var results = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            if (results.Errors.HasErrors)
                throw new InvalidOperationException(string.Join("\n", results.Output.Cast<string>()));
            return path;
        }

        /// <summary>
        /// Starts a stand-in server from stubs/ on a free loopback port, with its arguments before
        /// the port, and waits until it listens.
        /// </summary>
        public static System.Diagnostics.Process StartServer(string script, out int port, params string[] args)
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", script);
            string arguments = string.Join(" ", new[] { path }.Concat(args).Select(a => "\"" + a + "\"")) + " " + port;
            var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3", arguments) { UseShellExecute = false });
            for (int i = 0; i < 50; i++)
            {
                try { using (new System.Net.Sockets.TcpClient("127.0.0.1", port)) break; }
                catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(100); }
            }
            return server;
        }

        /// <summary>A new empty folder under the temp path.</summary>
        public static string TempFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "zvtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
