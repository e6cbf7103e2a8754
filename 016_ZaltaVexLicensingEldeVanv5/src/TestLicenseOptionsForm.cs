/*
 * Collects the options for a license test run: a test serial number, a test date and time, and
 * whether to ignore earlier test state. The constructor fills the controls from the document's
 * editor state and the stored settings. Clicking Test writes both checkbox settings back and
 * closes the dialog with OK. The caller then reads the public properties.
 */
using System;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using System.Windows.Forms;
using Elrora.Shared;
using ZaltaVex.Licensing.Management.v5;

namespace ZaltaVex.Licensing.EldeVan.v5 {
  public class TestLicenseOptionsForm : BaseDialog {

    #region · Properties ·
    public LicenseDocument Document { get; private set; }
    public string TestSerialNumber { get { return _serialText.Text; } }
    public bool IgnoreState { get { return _ignoreState.Checked; } }
    /// <summary>
    /// Takes the date from _dateText and the time from _timeText, treats the result as local time,
    /// and returns it as UTC. For example, a date of 3 Oct and a time of 14:05:00 give local 3 Oct
    /// 14:05:00 converted to UTC.
    /// </summary>
    public DateTime TestDate { get { 
      DateTime date = _dateText.DateTime;
      return new DateTime(date.Year, _dateText.DateTime.Month, _dateText.DateTime.Day, _timeText.DateTime.Hour, _timeText.DateTime.Minute, _timeText.DateTime.Second).ToUniversalTime();
    }}
    #endregion

    #region · Constructors ·
    public TestLicenseOptionsForm(LicenseDocument document) {
      InitializeComponent();
      this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Test%20License%20Options%20Form.html";

      this._serialText.Font = GetFont(SizeableFontSize.Monospace, true, false);

      this.Document = document;
      this._serialText.Enabled = true;
      // Each license with a RegistrationLimit overwrites the mask and character set, so the last
      // such license wins. If there are none, the designer's null mask stays.
      foreach (SecureLicense license in document.LicenseFile.Licenses) {
        RegistrationLimit reg = license.Limits[typeof(RegistrationLimit)] as RegistrationLimit;
        if (reg != null) {
          _serialText.Mask = reg.SerialNumberMask;
          _serialText.CharacterSet = license.SerialNumberInfo.CharacterSet;
        }
      }
      _serialText.Text = document.LicenseFile.EditorState["TestSerial"];
      String s = document.LicenseFile.EditorState["TestDate"];
      DateTime d;
      // A missing or empty stored date falls back to the current time.
      if (s != null && s.Length > 0) d = DateTime.Parse(s);
      else
        d = DateTime.Now;
      // A parsed value of unspecified kind is treated as UTC here and shown in local time. A
      // DateTime.Now value is already local and stays unchanged.
      d = d.ToLocalTime();
      // Both pickers get the same value; TestDate later reads only the date part of one and the
      // time part of the other.
      this._dateText.Value = d;
      this._timeText.Value = d;

      this._ignoreState.Checked = Settings.LicensingEldeVan.State.IgnorePreviousTestState;
      this._allwaysShow.Checked = Settings.LicensingEldeVan.State.PromptForTestOptions;
    }
    #endregion

    #region · Events ·
    /// <summary>
    /// Settings are saved only here, so closing with Close discards checkbox changes.
    /// </summary>
    private void _test_Click(object sender, EventArgs e) {
      Settings.LicensingEldeVan.State.PromptForTestOptions = _allwaysShow.Checked;
      Settings.LicensingEldeVan.State.IgnorePreviousTestState = _ignoreState.Checked;

      DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    /// <summary>
    /// Shared by the four day buttons; each button's Tag string ("1", "10", "30", "60") gives the
    /// day count. For example, 27 Sep with +30 becomes 27 Oct. The time picker is not touched.
    /// </summary>
    private void _plusDays(object sender, EventArgs e) {
      Button b = sender as Button;
      _dateText.Value = _dateText.DateTime.AddDays(Convert.ToInt32(b.Tag));
    }
    #endregion

    private void InitializeComponent() {
      Infragistics.Shared.DateTimeIncrement dateTimeIncrement1 = new Infragistics.Shared.DateTimeIncrement();
      this._ignoreState = new System.Windows.Forms.CheckBox();
      this._close = new System.Windows.Forms.Button();
      this._plus60Days = new Elrora.Shared.SkinnedButton();
      this._plus30days = new Elrora.Shared.SkinnedButton();
      this._plus10Days = new Elrora.Shared.SkinnedButton();
      this._plusOneDay = new Elrora.Shared.SkinnedButton();
      this._timeText = new ZaltaVex.AppDom.v5.OfficeDateTimePicker();
      this._dateText = new ZaltaVex.AppDom.v5.OfficeDateTimePicker();
      this._serialLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
      this._dateTextLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
      this._test = new System.Windows.Forms.Button();
      this._allwaysShow = new System.Windows.Forms.CheckBox();
      this._serialText = new ZaltaVex.Licensing.v5.LicenseCodeTextBox();
      this.Footer.SuspendLayout();
      this.Body.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._timeText)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._dateText)).BeginInit();
      this.SuspendLayout();
      // 
      // Footer
      // 
      this.Footer.Controls.Add(this._allwaysShow);
      this.Footer.Controls.Add(this._test);
      this.Footer.Controls.Add(this._close);
      this.Footer.Location = new System.Drawing.Point(0, 169);
      this.Footer.Size = new System.Drawing.Size(495, 37);
      this.Footer.Controls.SetChildIndex(this._close, 0);
      this.Footer.Controls.SetChildIndex(this._test, 0);
      this.Footer.Controls.SetChildIndex(this._allwaysShow, 0);
      // 
      // Body
      // 
      this.Body.Controls.Add(this._ignoreState);
      this.Body.Controls.Add(this._plus60Days);
      this.Body.Controls.Add(this._plus30days);
      this.Body.Controls.Add(this._plus10Days);
      this.Body.Controls.Add(this._plusOneDay);
      this.Body.Controls.Add(this._serialText);
      this.Body.Controls.Add(this._timeText);
      this.Body.Controls.Add(this._dateText);
      this.Body.Controls.Add(this._serialLabel);
      this.Body.Controls.Add(this._dateTextLabel);
      this.Body.RenderGlass = true;
      this.Body.Size = new System.Drawing.Size(495, 168);
      // 
      // _ignoreState
      // 
      this._ignoreState.AutoSize = true;
      this._ignoreState.BackColor = System.Drawing.Color.Transparent;
      this._ignoreState.Location = new System.Drawing.Point(139, 125);
      this._ignoreState.Name = "_ignoreState";
      this._ignoreState.Size = new System.Drawing.Size(189, 19);
      this._ignoreState.TabIndex = 3;
      this._ignoreState.Text = "&Ignore previous license state";
      this._ignoreState.UseVisualStyleBackColor = true;
      // 
      // _close
      // 
      this._close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._close.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._close.ForeColor = System.Drawing.SystemColors.ControlText;
      this._close.Location = new System.Drawing.Point(388, 6);
      this._close.Name = "_close";
      this._close.Size = new System.Drawing.Size(100, 25);
      this._close.TabIndex = 0;
      this._close.Text = "&Close";
      this._close.UseVisualStyleBackColor = true;
      // 
      // _plus60Days
      // 
      this._plus60Days.Location = new System.Drawing.Point(277, 52);
      this._plus60Days.Name = "_plus60Days";
      this._plus60Days.Size = new System.Drawing.Size(40, 25);
      this._plus60Days.TabIndex = 0;
      this._plus60Days.Tag = "60";
      this._plus60Days.Text = "+60";
      this._plus60Days.UseVisualStyleBackColor = true;
      this._plus60Days.Click += new System.EventHandler(this._plusDays);
      // 
      // _plus30days
      // 
      this._plus30days.Location = new System.Drawing.Point(231, 52);
      this._plus30days.Name = "_plus30days";
      this._plus30days.Size = new System.Drawing.Size(40, 25);
      this._plus30days.TabIndex = 0;
      this._plus30days.Tag = "30";
      this._plus30days.Text = "+30";
      this._plus30days.UseVisualStyleBackColor = true;
      this._plus30days.Click += new System.EventHandler(this._plusDays);
      // 
      // _plus10Days
      // 
      this._plus10Days.Location = new System.Drawing.Point(185, 52);
      this._plus10Days.Name = "_plus10Days";
      this._plus10Days.Size = new System.Drawing.Size(40, 25);
      this._plus10Days.TabIndex = 0;
      this._plus10Days.Tag = "10";
      this._plus10Days.Text = "+10";
      this._plus10Days.UseVisualStyleBackColor = true;
      this._plus10Days.Click += new System.EventHandler(this._plusDays);
      // 
      // _plusOneDay
      // 
      this._plusOneDay.Location = new System.Drawing.Point(139, 52);
      this._plusOneDay.Name = "_plusOneDay";
      this._plusOneDay.Size = new System.Drawing.Size(40, 25);
      this._plusOneDay.TabIndex = 0;
      this._plusOneDay.Tag = "1";
      this._plusOneDay.Text = "+1";
      this._plusOneDay.UseVisualStyleBackColor = true;
      this._plusOneDay.Click += new System.EventHandler(this._plusDays);
      // 
      // _timeText
      // 
      this._timeText.DateTime = new System.DateTime(2011, 9, 27, 0, 0, 0, 0);
      this._timeText.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
      this._timeText.FormatString = "hh:mm:ss";
      this._timeText.Location = new System.Drawing.Point(345, 23);
      this._timeText.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
      this._timeText.MaskInput = "{longtime}";
      this._timeText.Name = "_timeText";
      this._timeText.Size = new System.Drawing.Size(124, 23);
      this._timeText.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
      dateTimeIncrement1.Minutes = 1;
      this._timeText.SpinIncrement = dateTimeIncrement1;
      this._timeText.TabIndex = 3;
      this._timeText.Value = new System.DateTime(2011, 9, 27, 0, 0, 0, 0);
      // 
      // _dateText
      // 
      this._dateText.DateTime = new System.DateTime(2011, 9, 27, 0, 0, 0, 0);
      this._dateText.Location = new System.Drawing.Point(139, 23);
      this._dateText.Name = "_dateText";
      this._dateText.Size = new System.Drawing.Size(200, 23);
      this._dateText.TabIndex = 3;
      this._dateText.Value = new System.DateTime(2011, 9, 27, 0, 0, 0, 0);
      // 
      // _serialLabel
      // 
      this._serialLabel.AutoSize = true;
      this._serialLabel.BackColor = System.Drawing.Color.Transparent;
      this._serialLabel.Location = new System.Drawing.Point(24, 99);
      this._serialLabel.Name = "_serialLabel";
      this._serialLabel.Size = new System.Drawing.Size(111, 14);
      this._serialLabel.TabIndex = 2;
      this._serialLabel.Text = "Test &Serial Number";
      // 
      // _dateTextLabel
      // 
      this._dateTextLabel.AutoSize = true;
      this._dateTextLabel.BackColor = System.Drawing.Color.Transparent;
      this._dateTextLabel.Location = new System.Drawing.Point(24, 26);
      this._dateTextLabel.Name = "_dateTextLabel";
      this._dateTextLabel.Size = new System.Drawing.Size(62, 14);
      this._dateTextLabel.TabIndex = 2;
      this._dateTextLabel.Text = "Test &Date";
      // 
      // _test
      // 
      this._test.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._test.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._test.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._test.ForeColor = System.Drawing.SystemColors.ControlText;
      this._test.Location = new System.Drawing.Point(282, 6);
      this._test.Name = "_test";
      this._test.Size = new System.Drawing.Size(100, 25);
      this._test.TabIndex = 0;
      this._test.Text = "&Test";
      this._test.UseVisualStyleBackColor = true;
      this._test.Click += new System.EventHandler(this._test_Click);
      // 
      // _allwaysShow
      // 
      this._allwaysShow.AutoSize = true;
      this._allwaysShow.BackColor = System.Drawing.Color.Transparent;
      this._allwaysShow.Location = new System.Drawing.Point(44, 8);
      this._allwaysShow.Name = "_allwaysShow";
      this._allwaysShow.Size = new System.Drawing.Size(181, 19);
      this._allwaysShow.TabIndex = 3;
      this._allwaysShow.Text = "Always show these options";
      this._allwaysShow.UseVisualStyleBackColor = true;
      // 
      // _serialText
      // 
      this._serialText.CharacterSet = null;
      this._serialText.ForeColor = System.Drawing.Color.Black;
      this._serialText.Location = new System.Drawing.Point(139, 96);
      this._serialText.Mask = null;
      this._serialText.Name = "_serialText";
      this._serialText.Prompt = null;
      this._serialText.Size = new System.Drawing.Size(330, 22);
      this._serialText.TabIndex = 4;
      // 
      // TestLicenseOptionsForm
      // 
      this.AcceptButton = this._test;
      this.CancelButton = this._close;
      this.ClientSize = new System.Drawing.Size(495, 206);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "TestLicenseOptionsForm";
      this.Text = "License Test Options";
      this.Footer.ResumeLayout(false);
      this.Footer.PerformLayout();
      this.Body.ResumeLayout(false);
      this.Body.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._timeText)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._dateText)).EndInit();
      this.ResumeLayout(false);

    }

    private System.Windows.Forms.Button _test;
    private ZaltaVex.AppDom.v5.SizeableLabel _dateTextLabel;
    private ZaltaVex.AppDom.v5.OfficeDateTimePicker _dateText;
    private ZaltaVex.AppDom.v5.SizeableLabel _serialLabel;
    private ZaltaVex.Licensing.v5.LicenseCodeTextBox _serialText;
    private System.Windows.Forms.CheckBox _allwaysShow;
    private System.Windows.Forms.CheckBox _ignoreState;
    private ZaltaVex.AppDom.v5.OfficeDateTimePicker _timeText;
    private Elrora.Shared.SkinnedButton _plus30days;
    private Elrora.Shared.SkinnedButton _plus10Days;
    private Elrora.Shared.SkinnedButton _plusOneDay;
    private Elrora.Shared.SkinnedButton _plus60Days;
    private System.Windows.Forms.Button _close;
  }
}
