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

        /// <summary>
        /// The Manager's UI starts once per process, so one run covers the start, the documents of
        /// the command line and of a second launch, and a new document.
        /// </summary>
        [Test]
        public void StartsToItsMainWindowOpensDocumentsAndCreatesANewOne()
        {
            string folder = Runner.TempFolder();
            string first = Path.Combine(folder, "first.url"), second = Path.Combine(folder, "second.url");
            File.WriteAllText(first, "one");
            File.WriteAllText(second, "two");
            string resx = Path.Combine(folder, "Strings.resx");
            using (var writer = new System.Resources.ResXResourceWriter(resx))
                writer.AddResource("Hello", "Hello");
            Form main = null;
            string[] tabs = null;
            int handedOn = -1;
            bool picked = false;
            Document created = null;
            Func<string, bool> isOpen = path => DomApplication.Documents.Cast<Document>().Any(d => d.Path == path);
            using (Timer timer = new Timer { Interval = 200 })
            using (Timer dialog = new Timer { Interval = 200 })
            {
                dialog.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != main);
                    if (form == null)
                        return;
                    if (form.GetType().FullName == "ZaltaVex.Manager.NewDocumentForm")
                    {
                        // The user picks "Translation" in the New Document form and presses New.
                        picked = true;
                        Grid grid = All(form).OfType<Grid>().Single();
                        grid.ActiveRow = grid.Rows.First(r => r.Cells.Cast<Infragistics.Win.UltraWinGrid.UltraGridCell>().Any(c => Equals(c.Value, "Translation")));
                        All(form).OfType<Button>().Single(b => b.Name == "_new").PerformClick();
                    }
                    else if (form is Elrora.Shared.MessageBoxEx)
                    {
                        // Its editor asks for a first culture; Mono lists no framework cultures, so none is added.
                        dialog.Stop();
                        All(form).OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                    }
                    else if (picked)
                    {
                        // A translation project starts from the .resx file chosen in the open dialog.
                        All(form).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = resx;
                        All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                    }
                };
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
                    dialog.Start();
                    DomApplication.New(null);
                    created = DomApplication.Documents.Cast<Document>().FirstOrDefault(d => d.DocumentType.TypeId == "TRANSLATION");
                    main.Close();
                };
                timer.Start();
                Assert.AreEqual(0, Run(first));
            }
            Assert.IsNotNull(tabs, "the main window was shown with both documents");
            CollectionAssert.Contains(tabs, "Home");
            Assert.AreEqual(0, handedOn);
            Assert.IsTrue(picked, "the New Document form was shown");
            Assert.IsNotNull(created, "a translation document was created");
            StringAssert.Contains(resx, ((TranslationDocument)created).Project.OuterXml);
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
