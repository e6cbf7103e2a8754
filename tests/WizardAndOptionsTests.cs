using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elrora.Shared;
using NUnit.Framework;
using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.Wizards.v5;

namespace Tests
{
    /// <summary>The Manager's options (002) and the wizards (003).</summary>
    [NonParallelizable]
    public class WizardAndOptionsTests
    {
        private static Control Field(object owner, string name)
        {
            return (Control)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Test]
        public void GeneralOptionsAreValidatedSavedAndReadBack()
        {
            using (var editor = new ZaltaVex.Manager.GeneralOptionEditor())
            {
                editor.LoadOptions();
                string error = null;
                ErrorReporter reporter = (control, label, message) => error = message;

                Field(editor, "_historyCount").Text = "many";
                editor.ValidateOptions(reporter);
                Assert.IsNotNull(error, "a count that is not a number is refused");

                error = null;
                Field(editor, "_historyCount").Text = "7";
                editor.ValidateOptions(reporter);
                Assert.IsNull(error);
                editor.SaveOptions();
            }
            Assert.AreEqual(7, SettingsManager.Application.GetSetting(@"Dom\RecentFiles\@maxCount"));
        }

        [Test]
        public void WizardRunsItsStepsAndTheirTasks()
        {
            string file = Path.Combine(Runner.TempFolder(), "out", "written.txt");
            using (var wizard = new Wizard())
            {
                var confirm = new ConfirmStep();
                wizard.Steps.Add("confirm", confirm, "work");
                wizard.Steps.Add("work", new WorkStep(), "finish", "confirm");
                wizard.Steps.Add("finish", new FinishStep());
                wizard.FirstStep = "confirm";
                // A step builds its stages when it is committed, as the wizards' steps do.
                confirm.CommitStep += (s, e) => confirm.Group.Stages.Add("write", "Write the file").Tasks.Add("file", new WriteToFileTask(file, "written by the wizard", false));

                using (Timer timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        if (wizard.IsOnFinishStep)
                        {
                            timer.Stop();
                            wizard.Close();
                        }
                        else if (wizard.NextEnabled)
                            wizard.MoveNext();
                    };
                    timer.Start();
                    wizard.ShowDialog();
                }
            }
            Assert.AreEqual("written by the wizard", File.ReadAllText(file));
        }
    }
}
