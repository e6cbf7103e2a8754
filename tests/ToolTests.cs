using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Elrora.App.v5;
using NUnit.Framework;
using ZaltaVex.CodeVeil.Core.v5;

namespace Tests
{
    /// <summary>The command-line programs, each through its own Program class.</summary>
    public class ToolTests
    {
        private static object Go(string exe, string type, params string[] args)
        {
            CommandLine.Arguments = args;
            try
            {
                return Runner.Call(exe, type, "Go");
            }
            finally
            {
                CommandLine.Arguments = null;
            }
        }

        [Test]
        public void FindHighestVersionEncodesTheRuntimeOfTheAssemblies()
        {
            string folder = Runner.TempFolder();
            File.Copy(typeof(CommandLine).Assembly.Location, Path.Combine(folder, "lib.dll"));
            File.WriteAllText(Path.Combine(folder, "broken.dll"), "not an assembly");
            Assert.AreEqual(0x400, Runner.Call("FindHighestVersion.exe", "FindHighestVersion.Program", "Go", (object)new[] { folder }));
            Assert.AreEqual(-1, Runner.Call("FindHighestVersion.exe", "FindHighestVersion.Program", "Go", (object)new[] { folder + "/missing" }));
        }

        [Test]
        public void CsgenWritesSerializersForAProxyAssembly()
        {
            string folder = Runner.TempFolder();
            string proxy = Runner.Compile(Path.Combine(folder, "Proxy.dll"), @"
                using System.Web.Services; using System.Web.Services.Protocols;
                [WebServiceBinding(Name = ""S"", Namespace = ""http://t/"")]
                public class Svc : SoapHttpClientProtocol {
                    [SoapDocumentMethod(""http://t/Add"")]
                    public int Add(int a, int b) { return (int)Invoke(""Add"", new object[] { a, b })[0]; }
                }", "System.dll", "System.Web.Services.dll", "System.Xml.dll");
            Assert.AreEqual(0, Go("csgen.exe", "csgen.Program", proxy, "/nologo"));
            Assert.IsTrue(File.Exists(Path.Combine(folder, "Proxy.XmlSerializers.dll")));
            Assert.AreEqual(1, Go("csgen.exe", "csgen.Program", "/nologo"));
        }

        [Test]
        public void TranslationCompilerWritesSatelliteAssemblies()
        {
            string folder = Runner.TempFolder();
            string target = Runner.Compile(Path.Combine(folder, "App.dll"), "[assembly: System.Reflection.AssemblyVersion(\"1.2.0.0\")] public class App {}", "System.dll");
            string project = Path.Combine(folder, "app.xml");
            File.WriteAllText(project, "<Project target='" + target + "'><Source path='Strings.resx'><root>" +
                "<data name='Hello'><value>Hello</value></data><data name='Bye'><value>Bye</value></data></root></Source>" +
                "<Translation code='de'><root><data name='Hello'><value>Hallo</value></data></root></Translation></Project>");
            Assert.AreEqual(0, Go("TranslationCompiler.exe", "TranslationCompiler.Program", "/nologo", project));

            Assembly satellite = Assembly.LoadFile(Path.Combine(folder, "de", "App.resources.dll"));
            Assert.AreEqual("de", satellite.GetName().CultureName);
            using (var reader = new ResourceReader(satellite.GetManifestResourceStream("Strings.de.resources")))
            {
                var values = new System.Collections.Generic.Dictionary<string, object>();
                foreach (System.Collections.DictionaryEntry e in reader)
                    values[(string)e.Key] = e.Value;
                Assert.AreEqual("Hallo", values["Hello"]);
                Assert.AreEqual("Bye", values["Bye"], "an untranslated entry keeps the source text");
            }

            File.WriteAllText(project, "<Project/>");
            Assert.AreEqual(1, Go("TranslationCompiler.exe", "TranslationCompiler.Program", "/nologo", project));
            StringAssert.Contains("does not contain any translations", CommandLine.MakeErrorReport());
        }

        internal static ObfuscationMap MakeMap(string assembly, string type, string obfuscatedType, string method, string obfuscatedMethod)
        {
            var map = new ObfuscationMap { ForAssembly = assembly + ", Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" };
            var t = new TypeObfuscationMapEntry(type, ObfuscationMapEntryTypes.Type) { ObfuscatedValue = obfuscatedType };
            var m = new MethodObfuscationMapEntry(method, ObfuscationMapEntryTypes.Method) { ObfuscatedValue = obfuscatedMethod };
            m.Add(new ParameterObfuscationMapEntry("count") { ObfuscatedValue = "a", ParameterType = "Int32" });
            t.Add(m);
            map.Add(t);
            return map;
        }

        [Test]
        public void OpmMergeMergesDatedMapsIntoAProjectMap()
        {
            string folder = Runner.TempFolder();
            MakeMap("Lib", "Acme.Widget", "a", "Spin", "b").Save(Path.Combine(folder, "Lib_110315.omp"), false);
            MakeMap("App", "Acme.Main", "c", "Run", "d").Save(Path.Combine(folder, "App_110316.omp"), true);
            string project = Path.Combine(folder, "all.ppm");

            Assert.AreEqual(0, Go("OpmMerge.exe", "OpmMerge.Program", "/nologo", project, "/m:" + Path.Combine(folder, "*.omp")));

            var merged = new ProjectMap();
            merged.Load(project);
            Assert.AreEqual(2, merged.Batches.Count);
            CollectionAssert.AreEquivalent(new[] { new DateTime(2011, 3, 15), new DateTime(2011, 3, 16) }, merged.Batches.Select(b => b.Date));
            Assert.AreEqual("Acme.Widget.Spin", merged.GetByName("a.b", ObfuscationMapEntryTypes.Method, true, false, DateTime.MinValue).FullValue);

            Assert.AreEqual(1, Go("OpmMerge.exe", "OpmMerge.Program", "/nologo", project));
            StringAssert.Contains("Must provide a list of obfuscation maps", CommandLine.MakeErrorReport());
        }

        [Test]
        public void LaunchHelpOpensTheDocumentation()
        {
            string folder = Runner.TempFolder();
            string log = Path.Combine(folder, "opened.txt");
            string opener = Path.Combine(folder, "xdg-open");
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > '" + log + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                Assert.AreEqual(0, Runner.Call("LaunchHelp.exe", "Launch_Help.Program", "Go"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            StringAssert.StartsWith("http://goto.docs.example/documentation", File.ReadAllText(log));
        }
    }
}
