using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using ZaltaVex.CodeVeil.Core.v5;

namespace Tests
{
    /// <summary>CodeVeil's exception translation (006) and its Visual Studio add-in (020).</summary>
    public class CodeVeilTests
    {
        private const string Trace = "System.InvalidOperationException: boom\n   at a.b(Int32 a)\n   at c.d()\n";

        private static string MakeProjectMap()
        {
            var project = new ProjectMap();
            project.AddObfuscationMap(ToolTests.MakeMap("Lib", "Acme.Widget", "a", "Spin", "b"), new DateTime(2011, 3, 15));
            string path = Path.Combine(Runner.TempFolder(), "project.ppm");
            project.Save(path);
            return path;
        }

        [Test]
        public void ObfuscatedTraceTranslatesThroughTheProjectMap()
        {
            var map = new ProjectMap();
            map.Load(MakeProjectMap());
            ParsedException parsed = ParsedException.Parse(Trace);
            parsed.Translate(map);
            Assert.AreEqual("Acme.Widget.Spin(Int32 count)", parsed.Stack[0].TranslatedText);
            Assert.AreEqual("c.d()", parsed.Stack[1].TranslatedText, "a name not in the map is kept");
            StringAssert.Contains("at Acme.Widget.Spin(Int32 count)", parsed.GetTranslatedText());
        }

        [Test]
        public void MapFilesThatAreNotMapsAreRefused()
        {
            string path = Path.Combine(Runner.TempFolder(), "bad.ppm");
            File.WriteAllText(path, "<NotAMap/>");
            var ex = Assert.Throws<EncodingException>(() => new ProjectMap().Load(path));
            StringAssert.Contains("couldn't be read", ex.Message);
            Assert.Throws<ArgumentNullException>(() => ParsedException.Parse(""));
        }

        [Test]
        public void AddInConnectsAndItsCommandTranslates()
        {
            var host = new VsHost.Host();
            host.Globals["CodeVeil_LastMap"] = MakeProjectMap();
            var addIn = new ZaltaVex.CodeVeil.VsTools.Connect();
            host.Connect(addIn);
            string command = host.Commands.Single();
            Assert.AreEqual(EnvDTE.vsCommandStatus.vsCommandStatusEnabled | EnvDTE.vsCommandStatus.vsCommandStatusSupported, host.QueryStatus(addIn, command));

            host.Exec(addIn, command);
            Form window = host.ToolWindows.Single();
            try
            {
                Control control = window.Controls[0];
                Type type = control.GetType();
                var text = (TextBox)type.GetField("_exceptionText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                text.Text = Trace;
                type.GetMethod("_translate_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { null, EventArgs.Empty });
                var view = (ParsedExceptionView)type.GetField("_exceptionView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                CollectionAssert.Contains(view.Lines, "   at Acme.Widget.Spin(Int32 count)");
            }
            finally
            {
                window.Dispose();
            }
        }
    }
}
