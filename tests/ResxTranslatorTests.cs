using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Elrora.App.v5;
using NUnit.Framework;

namespace Tests
{
    /// <summary>RESX Translator (007) against the stand-in translation service.</summary>
    [NonParallelizable]
    public class ResxTranslatorTests
    {
        private static int Go(params string[] args)
        {
            CommandLine.Arguments = args;
            try
            {
                return (int)Runner.Call("RESXTranslator.exe", "RESX_Translator.Program", "Go");
            }
            finally
            {
                CommandLine.Arguments = null;
            }
        }

        [Test]
        public void TranslatesStringsIntoTwoLanguagesAndKeepsOtherResources()
        {
            int port;
            Process server = Runner.StartServer("translator_server.py", out port);
            Environment.SetEnvironmentVariable("RESX_TRANSLATOR_SERVICE", "http://127.0.0.1:" + port + "/Translate");
            try
            {
                string folder = Runner.TempFolder();
                string source = Path.Combine(folder, "Strings.resx");
                File.WriteAllText(source, "<root><data name='Hello' xml:space='preserve'><value>Hello {0}</value></data>" +
                    "<data name='Size' type='System.Drawing.Size, System.Drawing'><value>10, 20</value></data></root>");
                foreach (string language in new[] { "de", "fr" })
                {
                    string output = Path.Combine(folder, "Strings." + language + ".resx");
                    Assert.AreEqual(0, Go("/resxFile:" + source, "/o:" + output, "/appId:test", "/s:en", "/t:" + language, "/auto", "/nologo"));
                    var data = XDocument.Load(output).Root.Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
                    Assert.AreNotEqual("Hello {0}", data["Hello"]);
                    StringAssert.EndsWith(" {0}", data["Hello"]);
                    Assert.AreEqual("10, 20", data["Size"]);
                }
                Assert.AreNotEqual(XDocument.Load(Path.Combine(folder, "Strings.de.resx")).ToString(), XDocument.Load(Path.Combine(folder, "Strings.fr.resx")).ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("RESX_TRANSLATOR_SERVICE", null);
                server.Kill();
            }
        }

        [Test]
        public void MissingAppIdIsRefused()
        {
            Assert.AreEqual(1, Go("/resxFile:x.resx", "/o:y.resx", "/s:en", "/t:de", "/nologo"));
            StringAssert.Contains("'appId' is required", CommandLine.MakeErrorReport());
        }
    }
}
