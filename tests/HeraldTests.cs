using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Elrora.App.v5;
using NUnit.Framework;
using ZaltaVex.Herald.v5;

namespace Tests
{
    /// <summary>Herald (022) and its runner (013) against the stand-in update server.</summary>
    [NonParallelizable]
    public class HeraldTests
    {
        private const string SyndicateType = "ZaltaVex.AppDom.v5.ZaltaVexHeraldSyndicate";
        private Process _server;
        private string _feedFolder;
        private int _port;

        [SetUp]
        public void StartServer()
        {
            Environment.SetEnvironmentVariable("HERALD_SETTINGS_FOLDER", Runner.TempFolder());
            _feedFolder = Runner.TempFolder();
            File.WriteAllText(Path.Combine(_feedFolder, "setup.sh"), "#!/bin/sh\necho installed > \"$(dirname \"$0\")/installed.txt\"\n");
            File.WriteAllText(Path.Combine(_feedFolder, "feed.xml"),
                "<Feed><Product id='P1' title='Tool'>" +
                "<ProductUpdate id='U1' version='5.1.0.0' releaseDate='2026-01-02T00:00:00Z'>" +
                "<ProductDownload id='D1' fileName='setup.sh' address='files/setup.sh'/></ProductUpdate>" +
                "</Product></Feed>");
            _server = Runner.StartServer("herald_server.py", out _port, Path.Combine(_feedFolder, "feed.xml"));
        }

        [TearDown]
        public void StopServer()
        {
            _server.Kill();
            _server.WaitForExit();
            Environment.SetEnvironmentVariable("HERALD_SETTINGS_FOLDER", null);
        }

        private IHeraldSyndicate AddSyndicate()
        {
            var manager = new SyndicateManager();
            manager.AddSyndicate("zv", SyndicateType, true);
            var syndicate = manager.InstantiateSyndicate(null);
            syndicate.Settings.Server = "http://127.0.0.1:" + _port + "/herald";
            return syndicate;
        }

        /// <summary>Parses console arguments as the console runner takes them and runs it, returning its output.</summary>
        private string RunConsole(IHeraldSyndicate syndicate, params string[] args)
        {
            var arguments = new ConsoleArguments();
            Assert.IsTrue(CommandLine.Parse(arguments, args), CommandLine.MakeErrorReport());
            var options = new RunnerOptions();
            arguments.CopyToRunnerOptions(options);
            var output = new StringWriter();
            TextWriter original = Console.Out;
            Console.SetOut(output);
            try
            {
                new ConsoleRunner(options, syndicate).Run();
            }
            finally
            {
                Console.SetOut(original);
            }
            return output.ToString();
        }

        [Test]
        public void CheckListsANewerUpdateAndNoneWhenCurrent()
        {
            var syndicate = AddSyndicate();
            string folder = Runner.TempFolder();
            StringAssert.Contains("Update for 'Tool' available. Version 5.1.0.0", RunConsole(syndicate, "/check", "/version:P1,5.0.0.0", "/df:" + folder));
            StringAssert.Contains("No updates for 'Tool'.", RunConsole(syndicate, "/check", "/version:P1,5.1.0.0", "/df:" + folder));
        }

        [Test]
        public void DownloadIsRecordedAndInstallRunsTheInstaller()
        {
            var syndicate = AddSyndicate();
            string folder = Runner.TempFolder();
            RunConsole(syndicate, "/download", "/version:P1,5.0.0.0", "/df:" + folder);
            Assert.IsTrue(File.Exists(Path.Combine(folder, "setup.sh")));
            var history = new DownloadHistory();
            history.Load(Path.Combine(folder, "herald.dat"));
            Assert.AreEqual(1, history.GetDownloads().Count());

            Process.Start("chmod", "+x " + Path.Combine(folder, "setup.sh")).WaitForExit();
            StringAssert.Contains("Starting setup.sh", RunConsole(syndicate, "/install", "/df:" + folder));
            Assert.IsTrue(File.Exists(Path.Combine(folder, "installed.txt")));
        }

        [Test]
        public void RunnerAddsAndRemovesSyndicates()
        {
            Assert.AreEqual(0, Go("/addSyndicate:zv," + SyndicateType + ",true"));
            Assert.IsTrue(new SyndicateManager().SyndicateExists("zv"));
            Assert.AreEqual(0, Go("/removeSyndicate:zv"));
            Assert.IsFalse(new SyndicateManager().SyndicateExists("zv"));

            string shown = null;
            Dialogs.CloseEach(text => shown = text, () => Assert.AreEqual(1, Go("/removeSyndicate:zv")));
            StringAssert.Contains("Unknown syndicate 'zv'", shown);
        }

        [Test]
        public void ConsoleArgumentsRejectAnUnknownSwitch()
        {
            Assert.IsFalse(CommandLine.Parse(new ConsoleArguments(), new[] { "/bogus" }));
            StringAssert.Contains("/check", CommandLine.MakeUsageString(new ConsoleArguments(), 80, CommandLineUsageFormat.EachOnItsOwnLine, null));
        }

        private static int Go(params string[] args)
        {
            CommandLine.Arguments = args;
            try
            {
                return (int)Runner.Call("HeraldRunner.exe", "ZaltaVex.Herald.Runner.v5.Program", "Go");
            }
            finally
            {
                CommandLine.Arguments = null;
            }
        }
    }
}
