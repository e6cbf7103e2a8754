using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrora.App.v5;
using NUnit.Framework;
using ZaltaVex.AppDom.v5;

namespace Tests
{
    /// <summary>The Manager (002) on the AppDom framework (008).</summary>
    [NonParallelizable]
    public class ManagerTests
    {
        private static int Run(params string[] args)
        {
            return ApplicationInstance.Run(args, new ZaltaVex.Manager.Program());
        }

        private static string ComponentAssembly(string source)
        {
            string folder = Runner.TempFolder();
            return Runner.Compile(Path.Combine(folder, "Component" + Guid.NewGuid().ToString("N") + ".dll"), source,
                "System.dll", typeof(ApplicationComponent).Assembly.Location, typeof(Elrora.Shared.ExceptionManager).Assembly.Location);
        }

        [Test]
        public void InstallAndUninstallRegisterTheComponentsOfAnAssembly()
        {
            string assembly = ComponentAssembly(
                "public class SampleComponent : ZaltaVex.AppDom.v5.ApplicationComponent { public SampleComponent() : base(false) {} public override void Initialize() {} }");
            Assert.AreEqual(0, Run("/install", assembly));
            Assert.IsNotNull(DomSettings.Dom.Components["SampleComponent"]);
            Assert.AreEqual(0, Run("/uninstall", assembly));
            Assert.IsNull(DomSettings.Dom.Components["SampleComponent"]);
        }

        [Test]
        public void InstallOfAComponentThatCannotBeMadeFails()
        {
            string assembly = ComponentAssembly(
                "public abstract class Broken : ZaltaVex.AppDom.v5.ApplicationComponent { public Broken() : base(false) {} }");
            string shown = null;
            Dialogs.CloseEach(text => shown = text, () => Assert.AreEqual(1, Run("/install", assembly)));
            Assert.IsNotNull(shown);
        }

        [Test]
        public void StartsToItsMainWindowOpensItsDocumentsAndTakesThoseOfASecondLaunch()
        {
            string folder = Runner.TempFolder();
            string first = Path.Combine(folder, "first.url"), second = Path.Combine(folder, "second.url");
            File.WriteAllText(first, "one");
            File.WriteAllText(second, "two");
            Form main = null;
            string[] tabs = null;
            int handedOn = -1;
            Func<string, bool> isOpen = path => DomApplication.Documents.Cast<Document>().Any(d => d.Path == path);
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    main = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "ZaltaVex.Manager.MainForm" && f.Visible);
                    if (main == null || !DomApplication.HasFinishedStarting || !isOpen(first))
                        return;
                    if (handedOn == -1)
                    {
                        // A second launch hands its document to this one and ends.
                        handedOn = Run(second);
                        return;
                    }
                    if (!isOpen(second))
                        return;
                    timer.Stop();
                    tabs = main.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<TabControl>()
                        .SelectMany(t => t.TabPages.Cast<TabPage>()).Select(p => p.Text).ToArray();
                    main.Close();
                };
                timer.Start();
                Assert.AreEqual(0, Run(first));
            }
            Assert.IsNotNull(tabs, "the main window was shown with both documents");
            CollectionAssert.Contains(tabs, "Home");
            Assert.AreEqual(0, handedOn);
        }
    }
}
