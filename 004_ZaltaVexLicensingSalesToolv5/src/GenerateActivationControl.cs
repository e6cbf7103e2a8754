/*
 * Builds a hardware-locked activation code for the current license from a serial number, a machine
 * hash, a chosen activation profile and a deadline. UpdateFromLicense sets up the fields from the
 * license and stores its ActivationLimit, which ValidateOptions and Generate rely on later. Edits
 * to the inputs call Generate(true), which validates without showing errors and never contacts a
 * server. A call with isImplicitCall false shows validation errors and may record the activation
 * with a license server before the code is produced. The outcome is stored in Result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Elrora.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.EldeVan.v5;
using ZaltaVex.AppDom.v5;
using MC = ZaltaVex.Licensing.SalesTool.v5.MainForm;

namespace ZaltaVex.Licensing.SalesTool.v5
{
	public class GenerateActivationControl : GenerateEditorControl
	{
		#region Component Designer generated code
		/// <summary>
		/// Set by UpdateFromLicense; when null the license is marked not eligible and
		/// ValidateOptions always fails, so Generate never reads its LimitId.
		/// </summary>
		private ActivationLimit _activationLimit;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		private ZaltaVex.AppDom.v5.OfficeDateTimePicker _expiresPicker;
		private ZaltaVex.AppDom.v5.HeaderPanel panel4;
		private Elrora.Shared.AppleLabel _serialNumberLabel;
		private CheckBox _reportToLicenseServerOption;
		private Elrora.Shared.AppleLabel _expiresLabel;
		private Elrora.Shared.AppleLabel _machineHashCodeLabel;
		private LicenseCodeTextBox _serialNumberText;
		private LicenseCodeTextBox _machineHashCodeText;
		private Elrora.Shared.AppleLabel _machineIdLabel;
		private ZaltaVex.AppDom.v5.OfficeComboBox _machineIdPicker;
		#endregion

		public GenerateActivationControl()
		{
			InitializeComponent();

		}

		public GenerateActivationControl(MainForm mainForm) : base(mainForm)
		{
			InitializeComponent();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			_serialNumberText.Font = SizedLabel.DetermineFont(_serialNumberText); // Use the default label font rather than the defaul text box font
			_machineHashCodeText.Font = SizedLabel.DetermineFont(_serialNumberText); // Use the default label font rather than the defaul text box font
		}

		public override void Clear()
		{
			base.Clear();
			_serialNumberText.Text = null;
			_machineHashCodeText.Text = null;
			// The default deadline is three days after today's UTC date: clearing on day D gives
			// D+3, which Generate extends to 23:59:59 on D+3.
			_expiresPicker.Value = DateTime.UtcNow.Date.AddDays(3);
			// With several profiles nothing is preselected, so ValidateOptions makes the user
			// choose one; with a single profile it is selected.
			_machineIdPicker.SelectedIndex = _machineIdPicker.Items.Count > 1 ? -1 : 0;
			Result = null;
		}

		public override void Generate(bool isImplicitCall)
		{
			// Trimming before validation means text made only of spaces counts as empty.
			_serialNumberText.Text = _serialNumberText.Text.Trim();
			_machineHashCodeText.Text = _machineHashCodeText.Text.Trim();

			if (!ValidateOptions(isImplicitCall))
				return;

			LicenseKey key = MainForm.Repository.GetKeyFor(License);
			LicenseFile storedLicenseFile = (LicenseFile) this.License.LicenseFile.Clone();
			SecureLicense storedLicense = storedLicenseFile.Licenses[this.License.LicenseId];
			// Decryption is done on the copy taken from the cloned license file, not on
			// this.License itself.
			key.DecryptLicense(storedLicense); // This is in case we're editing a previously deployed license that was generated and edited in the sales tool

			if (_serialNumberText.Enabled)
				storedLicense.SerialNumber = _serialNumberText.Text;

			// The limit is looked up by the same LimitId in the decrypted copy, so the servers and
			// CodeAlgorithm used below come from that copy.
			ActivationLimit storedLimit = storedLicense.Limits[_activationLimit.LimitId] as ActivationLimit;

			// Only an explicit call reports to a server; if reporting fails, the method returns
			// and Result keeps its earlier value.
			if (!isImplicitCall && !this.ReportToServer(key, storedLimit))
				return;

			// SelectedItem is set here because ValidateOptions rejected SelectedIndex -1.
			int activePofileReferenceId = ((ActivationProfile) _machineIdPicker.SelectedItem.DataValue).ReferenceId;

			// Makes the chosen day inclusive: picking day D at midnight gives D+1 minus one
			// second, which is 23:59:59 on D.
			DateTime expiresAt = _expiresPicker.DateTime.AddDays(1).AddSeconds(-1);
			
			// An empty serial is passed as null; this only gets past validation when the serial
			// box is disabled.
			this.Result = key.MakeActivationCode(License.SerialNumberInfo.Prefix, _serialNumberText.Text.Length > 0 ? _serialNumberText.Text : null, _machineHashCodeText.Text, activePofileReferenceId, expiresAt, License.SerialNumberInfo.CharacterSet, storedLimit.CodeAlgorithm);
		}

		protected override void UpdateFromLicense()
		{
			base.UpdateFromLicense();

			// The mask is reset first so that a mask from a previous license does not remain when
			// this license has no registration limit.
			_serialNumberText.Mask = null;
			_serialNumberText.CharacterSet = this.License.SerialNumberInfo.CharacterSet;
			_serialNumberText.Enabled = this.License.CanUnlockBySerial;

			_expiresPicker.Value = DateTime.UtcNow.Date.AddDays(3);
			RegistrationLimit registrationLimit = License.FindRegistrationLimit();
			if (registrationLimit != null)
				_serialNumberText.Mask = registrationLimit.SerialNumberMask;

			_activationLimit = this.License.Limits[typeof(ActivationLimit)] as ActivationLimit;

			if (_activationLimit == null)
			{
				this.NotEligible = true;
				this.NotEligibleText = string.Format("{0} is not configured to use hardware locking.", this.License.Type);
				_machineIdPicker.Enabled = false;
				_reportToLicenseServerOption.Enabled = false;
				return;
			}
			else
			{
				this.NotEligible = false;
				_machineIdPicker.Enabled = true;
				_machineIdPicker.Clear();
				_machineIdPicker.Items.Clear();

				foreach (ActivationProfile profile in _activationLimit.Profiles)
					_machineIdPicker.Items.Add(profile);

				if (_machineIdPicker.Items.Count == 1)
					_machineIdPicker.SelectedIndex = 0;

				// Reporting can only be turned on when the limit lists at least one server.
				_reportToLicenseServerOption.Enabled = _activationLimit.Servers.Count > 0;

				if (_reportToLicenseServerOption.Enabled && _reportToLicenseServerOption.Tag == null)
				{
					// Checking the box raises CheckedChanged, which clears Result.
					_reportToLicenseServerOption.Checked = true;
					_reportToLicenseServerOption.Tag = null;
				}
			}
		}

		protected override bool ValidateOptions(bool isImplicitCall)
		{
			if (!base.ValidateOptions(isImplicitCall))
				return false;

			if (_activationLimit == null)
				return false;

			bool success = true;

			// The checks do not return early, so an explicit call shows every problem at once.
			if (_machineIdPicker.SelectedIndex == -1)
			{
				if (!isImplicitCall)
					_machineIdPicker.ShowErrorOnContainer("Please select the machine ID.");
				success = false;
			}

			if (_serialNumberText.Enabled && _serialNumberText.Text.Length == 0)
			{
				if (!isImplicitCall)
					_serialNumberText.ShowErrorOnContainer("Please enter the customer's serial number.");
				success = false;
			}

			if (_machineHashCodeText.Text.Length == 0)
			{
				if (!isImplicitCall)
					_machineHashCodeText.ShowErrorOnContainer("Please enterh the customer's machine profile hash.");
				success = false;
			}

			if (!MachineProfile.IsHashValid(_machineHashCodeText.Text))
			{
				if (!isImplicitCall)
					_machineHashCodeText.ShowErrorOnContainer("Invalid hash code.");
				success = false;
			}

			return success;
		}

		/// <summary>
		/// Returns true at once when reporting is off. Otherwise it sends ACTIVATE to each server
		/// in list order and stops at the first success. If every server fails, it shows the first
		/// server's exception and returns false.
		/// </summary>
		bool ReportToServer(LicenseKey key, ActivationLimit limit)
		{
			if (!_reportToLicenseServerOption.Enabled || !_reportToLicenseServerOption.Checked)
				return true;

			bool success = false;
			Exception firstException = null;

			foreach (string server in limit.Servers)
			{

				// The values are rebuilt for each server from the selected profile's reference id
				// and the machine hash.
				LicenseValuesDictionary values = new LicenseValuesDictionary();
				ActivationProfile profile = _machineIdPicker.SelectedItem.DataValue as ActivationProfile;
				values["ActiveProfile"] = profile.ReferenceId.ToString();
				values["MachineProfile"] = _machineHashCodeText.Text;

				ServerResult result = LicenseServer.CallServer("ACTIVATE", server, null, limit, null, values);
				if (result.Success)
				{
					success = true;
					break;
				}

				if (firstException == null)
					firstException = result.Exception;
			}

			this.Cursor = Cursors.Default;
			if (!success)
			{
				try
				{
					MessageBoxEx.ShowException(firstException);
				}
				catch(Exception ex1)
				{
					// An error while showing the message is passed to ExceptionManager, so the
					// method still returns false.
					ExceptionManager.Process(ex1);
				}
				return false;
			}

			return true;
		}

		/// <summary>
		/// Shared by the serial, hash and machine ID text boxes and by the deadline picker, so
		/// Result is regenerated quietly after each edit.
		/// </summary>
		private void _control_TextChanged(object sender, System.EventArgs e)
		{
			this.Generate(true);
		}

        private void _reportToLicenseServerOption_CheckedChanged(object sender, EventArgs e)
        {
            // The current code no longer matches the reporting choice, so it is cleared until
            // Generate runs again.
            Result = null;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this._expiresPicker = new ZaltaVex.AppDom.v5.OfficeDateTimePicker();
			this.panel4 = new ZaltaVex.AppDom.v5.HeaderPanel();
			this._serialNumberLabel = new Elrora.Shared.AppleLabel();
			this._reportToLicenseServerOption = new System.Windows.Forms.CheckBox();
			this._expiresLabel = new Elrora.Shared.AppleLabel();
			this._machineHashCodeLabel = new Elrora.Shared.AppleLabel();
			this._serialNumberText = new LicenseCodeTextBox();
			this._machineHashCodeText = new LicenseCodeTextBox();
			this._machineIdLabel = new Elrora.Shared.AppleLabel();
			this._machineIdPicker = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this.Host.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._expiresPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._machineIdPicker)).BeginInit();
			this.SuspendLayout();
			// 
			// Host
			// 
			this.Host.Controls.Add(this._machineIdPicker);
			this.Host.Controls.Add(this._expiresPicker);
			this.Host.Controls.Add(this.panel4);
			this.Host.Controls.Add(this._serialNumberLabel);
			this.Host.Controls.Add(this._reportToLicenseServerOption);
			this.Host.Controls.Add(this._expiresLabel);
			this.Host.Controls.Add(this._machineIdLabel);
			this.Host.Controls.Add(this._machineHashCodeLabel);
			this.Host.Controls.Add(this._serialNumberText);
			this.Host.Controls.Add(this._machineHashCodeText);
			// 
			// _expiresPicker
			// 
			this._expiresPicker.AutoFillDate = Infragistics.Win.UltraWinMaskedEdit.AutoFillDate.MonthAndYear;
			this._expiresPicker.AutoFillTime = Infragistics.Win.UltraWinMaskedEdit.AutoFillTime.MinutesAndSeconds;
			this._expiresPicker.InvalidTextBehavior = Infragistics.Win.UltraWinEditors.InvalidTextBehavior.RevertValue;
			this._expiresPicker.Location = new System.Drawing.Point(19, 191);
			this._expiresPicker.Name = "_expiresPicker";
			this._expiresPicker.Size = new System.Drawing.Size(233, 23);
			this._expiresPicker.TabIndex = 7;
			this._expiresPicker.ValueChanged += new System.EventHandler(this._control_TextChanged);
			// 
			// panel4
			// 
			this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panel4.Header = "Customer Information";
			this.panel4.IsLight = true;
			this.panel4.Location = new System.Drawing.Point(9, 9);
			this.panel4.Name = "panel4";
			this.panel4.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.panel4.Radius = 3;
			this.panel4.Size = new System.Drawing.Size(689, 29);
			this.panel4.TabIndex = 23;
			// 
			// _serialNumberLabel
			// 
			this._serialNumberLabel.Location = new System.Drawing.Point(17, 61);
			this._serialNumberLabel.Name = "_serialNumberLabel";
			this._serialNumberLabel.Size = new System.Drawing.Size(96, 15);
			this._serialNumberLabel.TabIndex = 0;
			this._serialNumberLabel.Text = "Serial Number";
			this._serialNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _reportToLicenseServerOption
			// 
			this._reportToLicenseServerOption.AutoSize = true;
			this._reportToLicenseServerOption.Location = new System.Drawing.Point(19, 230);
			this._reportToLicenseServerOption.Name = "_reportToLicenseServerOption";
			this._reportToLicenseServerOption.Size = new System.Drawing.Size(225, 18);
			this._reportToLicenseServerOption.TabIndex = 8;
			this._reportToLicenseServerOption.Text = "Record activation with license server";
			this._reportToLicenseServerOption.UseVisualStyleBackColor = true;
			this._reportToLicenseServerOption.CheckedChanged += new System.EventHandler(this._reportToLicenseServerOption_CheckedChanged);
			// 
			// _expiresLabel
			// 
			this._expiresLabel.Location = new System.Drawing.Point(17, 169);
			this._expiresLabel.Name = "_expiresLabel";
			this._expiresLabel.Size = new System.Drawing.Size(321, 18);
			this._expiresLabel.TabIndex = 6;
			this._expiresLabel.Text = "The customer must enter the activation code before";
			this._expiresLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _machineHashCodeLabel
			// 
			this._machineHashCodeLabel.AutoSize = true;
			this._machineHashCodeLabel.Location = new System.Drawing.Point(17, 97);
			this._machineHashCodeLabel.Name = "_machineHashCodeLabel";
			this._machineHashCodeLabel.Size = new System.Drawing.Size(113, 14);
			this._machineHashCodeLabel.TabIndex = 2;
			this._machineHashCodeLabel.Text = "Machine Hash Code";
			this._machineHashCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _serialNumberText
			// 
			this._serialNumberText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._serialNumberText.CharacterSet = null;
			this._serialNumberText.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
			this._serialNumberText.Location = new System.Drawing.Point(146, 56);
			this._serialNumberText.Mask = null;
			this._serialNumberText.Name = "_serialNumberText";
			this._serialNumberText.Prompt = null;
			this._serialNumberText.Size = new System.Drawing.Size(541, 22);
			this._serialNumberText.TabIndex = 1;
			this._serialNumberText.TextChanged += new System.EventHandler(this._control_TextChanged);
			// 
			// _machineHashCodeText
			// 
			this._machineHashCodeText.CharacterSet = null;
			this._machineHashCodeText.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
			this._machineHashCodeText.Location = new System.Drawing.Point(146, 90);
			this._machineHashCodeText.Mask = null;
			this._machineHashCodeText.Name = "_machineHashCodeText";
			this._machineHashCodeText.Prompt = null;
			this._machineHashCodeText.Size = new System.Drawing.Size(541, 22);
			this._machineHashCodeText.TabIndex = 3;
			this._machineHashCodeText.TextChanged += new System.EventHandler(this._control_TextChanged);
			// 
			// _machineIdLabel
			// 
			this._machineIdLabel.AutoSize = true;
			this._machineIdLabel.Location = new System.Drawing.Point(17, 129);
			this._machineIdLabel.Name = "_machineIdLabel";
			this._machineIdLabel.Size = new System.Drawing.Size(67, 14);
			this._machineIdLabel.TabIndex = 4;
			this._machineIdLabel.Text = "Machine ID";
			this._machineIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _machineIdPicker
			// 
			this._machineIdPicker.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			this._machineIdPicker.Location = new System.Drawing.Point(146, 125);
			this._machineIdPicker.Name = "_machineIdPicker";
			this._machineIdPicker.Size = new System.Drawing.Size(168, 23);
			this._machineIdPicker.TabIndex = 5;
			this._machineIdPicker.TextChanged += new System.EventHandler(this._control_TextChanged);
			// 
			// GenerateActivationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.Name = "GenerateActivationControl";
			this.ResultLabel = "Generated Activation Code";
			this.Host.ResumeLayout(false);
			this.Host.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._expiresPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._machineIdPicker)).EndInit();
			this.ResumeLayout(false);

		}

	}
}
