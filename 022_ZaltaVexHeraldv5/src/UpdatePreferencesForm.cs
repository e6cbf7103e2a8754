using System;
using System.Windows.Forms;

namespace ZaltaVex.Herald.v5 {
  /// <summary>
  /// Edits a syndicate's update preferences: whether and how often to check, whether to
  /// download automatically, and the download folder. OK saves them.
  /// </summary>
  public class UpdatePreferencesForm : Form {
    private readonly CheckBox _checkAutomatically = new CheckBox { Text = "Check for updates automatically", AutoSize = true };
    private readonly ComboBox _frequency = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(UpdateFrequency)) };
    private readonly CheckBox _downloadAutomatically = new CheckBox { Text = "Download updates automatically", AutoSize = true };
    private readonly TextBox _downloadFolder = new TextBox { Width = 280 };

    public UpdatePreferencesForm() {
      Text = "Update Preferences";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = MaximizeBox = false;
      AutoSize = true;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      ok.Click += (s, e) => Apply();
      AcceptButton = ok;
      CancelButton = cancel;
      var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
      layout.Controls.AddRange(new Control[] { _checkAutomatically, _frequency, _downloadAutomatically, new Label { Text = "Download folder:", AutoSize = true }, _downloadFolder });
      var buttons = new FlowLayoutPanel { AutoSize = true };
      buttons.Controls.AddRange(new Control[] { ok, cancel });
      layout.Controls.Add(buttons);
      Controls.Add(layout);
    }

    public IHeraldSyndicate Syndicate { get; set; }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      var settings = Syndicate.Settings;
      _checkAutomatically.Checked = settings.CheckAutomatically;
      _frequency.SelectedItem = settings.Frequency;
      _downloadAutomatically.Checked = settings.DownloadAutomatically;
      _downloadFolder.Text = settings.DownloadFolder ?? "";
    }

    private void Apply() {
      var settings = Syndicate.Settings;
      settings.CheckAutomatically = _checkAutomatically.Checked;
      settings.Frequency = (UpdateFrequency)_frequency.SelectedItem;
      settings.DownloadAutomatically = _downloadAutomatically.Checked;
      settings.DownloadFolder = _downloadFolder.Text.Length == 0 ? null : _downloadFolder.Text;
    }
  }
}
