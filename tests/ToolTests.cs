using System;
using System.IO;
using NUnit.Framework;

namespace Tests
{
    /// <summary>The command-line programs, each through its own Program class.</summary>
    public class ToolTests
    {
        [Test]
        public void FindHighestVersionEncodesTheRuntimeOfTheAssemblies()
        {
            string folder = Runner.TempFolder();
            File.Copy(typeof(Elrora.App.v5.CommandLine).Assembly.Location, Path.Combine(folder, "lib.dll"));
            File.WriteAllText(Path.Combine(folder, "broken.dll"), "not an assembly");
            Assert.AreEqual(0x400, Runner.Call("FindHighestVersion.exe", "FindHighestVersion.Program", "Go", (object)new[] { folder }));
            Assert.AreEqual(-1, Runner.Call("FindHighestVersion.exe", "FindHighestVersion.Program", "Go", (object)new[] { folder + "/missing" }));
        }
    }
}
