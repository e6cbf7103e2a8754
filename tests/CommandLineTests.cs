using System;
using System.IO;
using Elrora.App.v5;
using NUnit.Framework;

namespace Tests
{
    public class CommandLineTests
    {
        private class Options
        {
            [Argument(ArgumentOptions.Required | ArgumentOptions.EnsureExists, Default = true, Name = "file")]
            public string File;
            [Argument(ShortName = "c", Name = "count")]
            public int Count = 7;
            [Argument(ArgumentOptions.Switch, ShortName = "q")]
            public bool Quiet;
            [Argument(ShortName = "m", Name = "map")]
            public string[] Maps;
            [Argument(Name = "pair", ShortName = "", Parameters = 2, RequiredParameters = 1)]
            public string[] Pair;
            [Argument(ArgumentOptions.HidesAll, ShortName = "?")]
            public bool Help;
        }

        private string _file;

        [SetUp]
        public void MakeFile()
        {
            _file = Path.Combine(Runner.TempFolder(), "a.txt");
            System.IO.File.WriteAllText(_file, "x");
        }

        [Test]
        public void ParsesPositionalSwitchesValuesAndRepeats()
        {
            var o = new Options();
            Assert.IsTrue(CommandLine.Parse(o, new[] { _file, "/c:3", "-q", "/m", "x.omp", "/map:y.omp", "/pair:a,b" }), CommandLine.MakeErrorReport());
            Assert.AreEqual(_file, o.File);
            Assert.AreEqual(3, o.Count);
            Assert.IsTrue(o.Quiet);
            CollectionAssert.AreEqual(new[] { "x.omp", "y.omp" }, o.Maps);
            CollectionAssert.AreEqual(new[] { "a", "b" }, o.Pair);
        }

        [Test]
        public void DefaultStaysWhenNotGiven()
        {
            var o = new Options();
            Assert.IsTrue(CommandLine.Parse(o, new[] { _file }));
            Assert.AreEqual(7, o.Count);
            Assert.IsNull(o.Maps);
        }

        [Test]
        public void RequiredMissingIsAnError()
        {
            Assert.IsFalse(CommandLine.Parse(new Options(), new string[0]));
            StringAssert.Contains("'file' is required", CommandLine.MakeErrorReport());
        }

        [Test]
        public void FileThatDoesNotExistIsAnError()
        {
            Assert.IsFalse(CommandLine.Parse(new Options(), new[] { _file + ".missing" }));
            StringAssert.Contains("does not exist", CommandLine.MakeErrorReport());
        }

        [Test]
        public void UnknownSwitchIsAnError()
        {
            Assert.IsFalse(CommandLine.Parse(new Options(), new[] { _file, "/bogus" }));
            StringAssert.Contains("Unknown argument '/bogus'", CommandLine.MakeErrorReport());
        }

        [Test]
        public void BadValueAndTooFewParametersAreErrors()
        {
            Assert.IsFalse(CommandLine.Parse(new Options(), new[] { _file, "/c:many" }));
            Assert.IsFalse(CommandLine.Parse(new Options(), new[] { _file, "/pair:a,b,c" }));
            StringAssert.Contains("takes 1 to 2 values", CommandLine.MakeErrorReport());
        }

        [Test]
        public void HelpSkipsRequiredAndShowsUsage()
        {
            var o = new Options();
            Assert.IsFalse(CommandLine.Parse(o, new[] { "/?" }));
            Assert.IsFalse(CommandLine.HasErrors);
            string usage = CommandLine.MakeUsageString(o, 80, CommandLineUsageFormat.EachOnItsOwnLine, "t.exe");
            StringAssert.Contains("/count:<value> (/c)", usage);
            Assert.AreEqual(0, CommandLine.ShowErrorOrUsage(o, o.Help));
        }

        [Test]
        public void WildcardsExpandToMatchingFiles()
        {
            string folder = Path.GetDirectoryName(_file);
            System.IO.File.WriteAllText(Path.Combine(folder, "b.txt"), "y");
            string[] files = CommandLine.ResolveFileArgument(new[] { Path.Combine(folder, "*.txt") }, null, true);
            Assert.AreEqual(2, files.Length);
            Assert.Throws<FileNotFoundException>(() => CommandLine.ResolveFileArgument(new[] { Path.Combine(folder, "*.omp") }, null, true));
        }
    }
}
