/*
 * Takes pasted exception text and a project map file, parses the text into a ParsedException,
 * translates its timestamps against the loaded map, and shows the result on the second tab. The
 * constructor gates the dialog on the license: with a license whose Edition differs from the
 * Ref(530) string, the bottom panel is hidden; otherwise OK and the path box are disabled.
 * Browsing for a map widens the date pickers to span its entries. The OK handler runs its checks
 * in a fixed order and stops at the first failure, showing it through ErrorProvider.
 */
using System;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.CodeVeil.Core.v5;
using Infragistics.Win.UltraWinEditors;
using Elrora.Shared;

namespace ZaltaVex.CodeVeil.EldeVan.v5
{
    public partial class TranslateExceptionForm : BaseDialog
    {
        public TranslateExceptionForm(AssemblyConfig asm)
            : base()
        {
            InitializeComponent();
            HelpTopic = Localization.v5.LocalizableString.Ref(46);
            projectPathBox.ButtonsRight[0].Appearance.Image = CommonIcons.GetImage(CommonIconIndex.OpenFile);
            exceptionTextBox.Font = GetFont(SizeableFontSize.H10, true, false);
            // A null config leaves the path box empty, so the user must browse or type a path
            // before OK passes validation.
            if (asm != null) projectPathBox.Text = asm.Project.FileName;
            var lic = CodeVeilComponent.GetLicense(false);
            if (lic != null && lic.Edition != Localization.v5.LocalizableString.Ref(530))
            {
                bottomPanel.Visible = false;
            }
            else
            {
                okButton.Enabled = false;
                projectPathBox.Enabled = false;
                // Adds 24 pixels of height in the branch where the bottom panel stays visible.
                Height += 24;
            }
        }

        private void filterByDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Both pickers start disabled in the designer, so they take input only while the date
            // filter is checked.
            startDatePicker.Enabled = filterByDateCheckBox.Checked;
            endDatePicker.Enabled = filterByDateCheckBox.Checked;
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            HelpTopics.Show(Localization.v5.LocalizableString.Ref(560), false);
        }

        private void projectPathBox_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            // Ref(41) is the key the designer gives the path box's only right-side button, so
            // clicks from any other button are ignored.
            if (e.Button.Key != Localization.v5.LocalizableString.Ref(41)) return;
            using (var d = new OpenFileDialog())
            {
                d.Filter = Localization.v5.LocalizableString.Ref(561);
                d.Title = Localization.v5.LocalizableString.Ref(562);
                d.FileName = projectPathBox.Text;
                if (d.ShowDialog(this) == DialogResult.OK)
                {
                    projectPathBox.Text = d.FileName;
                    try
                    {
                        var map = new ProjectMap();
                        map.Load(d.FileName);
                        foreach (var bme in map.Entries)
                        {
                            // The start picker only moves earlier and the end picker only later,
                            // so the range grows from the pickers' current values to cover every
                            // entry; with pickers at the current date and entries from earlier
                            // days, start drops to the oldest entry and end stays at the current
                            // date.
                            if (startDatePicker.Value > bme.Timestamp)
                            {
                                startDatePicker.Value = bme.Timestamp;
                            }
                            if (endDatePicker.Value < bme.Timestamp)
                            {
                                endDatePicker.Value = bme.Timestamp;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A map that fails to load here is only written out; the chosen path stays
                        // in the box, and OK reloads it and reports the error.
                        ex.WriteException();
                    }
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            ErrorProvider.Clear();
            // Trimmed text is written back so the length check and the parser both see it without
            // surrounding whitespace.
            exceptionTextBox.Text = exceptionTextBox.Text.Trim();
            if (exceptionTextBox.Text.Length == 0)
            {
                ErrorProvider.SetError(exceptionTextBox, Localization.v5.LocalizableString.Ref(563));
                return;
            }
            projectPathBox.Text = projectPathBox.Text.Trim();
            if (projectPathBox.Text.Length == 0)
            {
                ErrorProvider.SetError(projectPathBox, Localization.v5.LocalizableString.Ref(564));
                return;
            }
            // A non-empty path that does not name an existing file is rejected before any load
            // attempt.
            if (!projectPathBox.Text.IsFile())
            {
                ErrorProvider.SetError(projectPathBox, Localization.v5.LocalizableString.Ref(565));
                return;
            }
            var map = new ProjectMap();
            try
            {
                map.Load(projectPathBox.Text);
            }
            catch (Exception ex)
            {
                ErrorProvider.SetError(projectPathBox, ex.WriteExceptionAsString());
                return;
            }
            ParsedException ex2 = null;
            try
            {
                ex2 = ParsedException.Parse(exceptionTextBox.Text);
                // The picker values are passed only while the filter is checked; otherwise the
                // overload without a range is used.
                if (filterByDateCheckBox.Checked)
                    ex2.TranslateTimestamps(map, startDatePicker.Value, endDatePicker.Value);
                else ex2.TranslateTimestamps(map);
            }
            catch (Exception ex)
            {
                ErrorProvider.SetError(exceptionTextBox, ex.WriteExceptionAsString());
                return;
            }
            // The tab switches before the view is assigned, so if the assignment throws, the error
            // is only written out and the result tab is still shown.
            tabControl.SelectedTab = resultTab;
            try
            {
                parsedExceptionView.Exception = ex2;
            }
            catch (Exception ex4)
            {
                ex4.WriteException();
            }
        }

        private void installLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CodeVeilComponent.InstallVsAddIn();
        }
    }
}
