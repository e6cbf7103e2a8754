using System;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Answers the modal message boxes that a call shows, as a user would.</summary>
    public static class Dialogs
    {
        /// <summary>
        /// Runs action; each MessageBoxEx it shows is handed to seen (its text) and closed with
        /// its first button's result.
        /// </summary>
        public static void CloseEach(Action<string> seen, Action action)
        {
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<Elrora.Shared.MessageBoxEx>().ToList())
                    {
                        if (!box.Visible)
                            continue;
                        seen(box.Message);
                        box.DialogResult = DialogResult.OK;
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
        }
    }
}
