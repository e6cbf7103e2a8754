/*
 * GenerateExtensionControl builds an extension code from the customer's serial number, limit code,
 * a chosen limit, an add or exact mode and an expiry date, and stores it in Result. Most input
 * changes and every limit-selection change call Generate(true). That implicit call validates
 * without showing errors and never contacts a server. An explicit Generate(false) shows validation
 * errors and, when the report option is checked and enabled, first sends an EXTEND request to each
 * server of the selected limit. UpdateFromLicense must run when the license changes so the limit
 * list, serial character set, mask and default expiry match it.
 */
using System;
using ZaltaVex.AppDom.v5;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.EldeVan.v5;
using System.Drawing;
using Elrora.Shared;

namespace ZaltaVex.Licensing.SalesTool.v5
{
   [System.ComponentModel.ToolboxItem(false)]
   public partial class GenerateExtensionControl : GenerateEditorControl
   {
      public GenerateExtensionControl()
      {
         InitializeComponent();
      }

      public GenerateExtensionControl(MainForm mainForm)
         : base(mainForm)
      {
         InitializeComponent();         
      }

      protected override void OnParentChanged(EventArgs e)
      {
         base.OnParentChanged(e);
         _serialNumberText.Font = SizedLabel.DetermineFont(_serialNumberText, SizeableFontSize.PointSize14, true, false);
         _limitCodeText.Font = SizedLabel.DetermineFont(_serialNumberText, SizeableFontSize.PointSize14, true, false);
      }

      protected override void UpdateFromLicense()
      {
         base.UpdateFromLicense();
         _extendLimit.License = this.License;
         // The mask is cleared first so a license without a registration limit does not keep the
         // previous license's mask.
         _serialNumberText.Mask = null;
         _serialNumberText.CharacterSet = this.License.SerialNumberInfo.CharacterSet;
         _serialNumberText.Enabled = this.License.CanUnlockBySerial;
         // The default deadline is three days after today's UTC date.
         _expiresPicker.Value = DateTime.UtcNow.Date.AddDays(3);
         RegistrationLimit limit = this.License.FindRegistrationLimit();
         if(limit != null)
            _serialNumberText.Mask = limit.SerialNumberMask;
      }      

      public override void Generate(bool isImplicitCall)
      {
         // The trimmed values are written back so validation and the generated code both use text
         // without surrounding spaces.
         _serialNumberText.Text = _serialNumberText.Text.Trim();
         _limitCodeText.Text = _limitCodeText.Text.Trim();

         if (!ValidateOptions(isImplicitCall))
            return;

         LicenseKey key = this.MainForm.Repository.GetKeyFor(this.License);
         // Only explicit calls report to the server, so typing never contacts it; a failed report
         // stops generation.
         if (!isImplicitCall && !ReportToServer(key))
            return;

         IExtendableLimit limit = _extendLimit.SelectedLimit as IExtendableLimit;         
         // limitAmount is the customer's current value, decoded from the limit code they supplied.
         int limitAmount = key.ParseLimitCode(limit, _limitCodeText.Text, _threeXRuntimeOption.Checked);
         int extensionAmount = 0;
         if (limit as TimeLimit != null)
         {
            // For a launch time limit in add mode, the extension is the difference, so adding
            // limitAmount back gives the selected value: selected 10, current 4 gives extension 6
            // and newAmount 10. Any other limit in add mode gives 10 + 4 = 14. Exact mode always
            // gives the selected value.
            if (((TimeLimit)limit).TimeLimitType == TimeLimitType.Launch && _addOption.Checked)               
               extensionAmount = _extendLimit.SelectedValue - limitAmount;
            else
               extensionAmount = _extendLimit.SelectedValue;
         }
         else
            extensionAmount = _extendLimit.SelectedValue;
         
         int newAmount = extensionAmount;

         if (_addOption.Checked)
            newAmount += limitAmount;

         DateTime expires = _expiresPicker.DateTime.Date;
         // The deadline becomes the last second of the picked day: midnight plus one day minus one
         // second is 23:59:59.
         expires = expires.AddDays(1).AddSeconds(-1);

         this.Result = key.MakeLicenseExtension(this.License.SerialNumberInfo.Prefix,
            this._extendLimit.SelectedLimit.LimitId, _serialNumberText.Text, newAmount,
            expires, this.License.SerialNumberInfo.CharacterSet, limit.CodeAlgorithm);
      }

      private bool ReportToServer(LicenseKey key)
      {
         // Returning true when reporting is off or disabled lets Generate continue.
         if (!_reportToLicenseServerOption.Checked || !_reportToLicenseServerOption.Enabled)
            return true;

         bool success = true;
         if (MessageBoxEx.Show(this, "ExtendCodeServerNotice", "You have selected to contact the server. This will automatically " +
            "submit a request to the server as if the user has made the request from their machine so that the request can be stored in the database.",
            "Contacting Server", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxExOptions.AlwaysShow) == DialogResult.Cancel)
         {
            // On Cancel the stored choice for this notice is cleared so it appears again next
            // time, and generation continues without contacting any server.
            MessageBoxEx.ClearHistoricChoice("ExtendCodeServerNotice");
            return true;
         }
         
         Cursor = Cursors.WaitCursor;

         try
         {
            // Decryption and the serial number change are applied to a clone of the license file
            // rather than to this.License directly.
            LicenseFile file = this.License.LicenseFile.Clone() as LicenseFile;
            SecureLicense license = file.Licenses[this.License.LicenseId];
            key.DecryptLicense(license);
            if (_serialNumberText.Enabled)
               license.SerialNumber = _serialNumberText.Text; //User may have typed a different serial number			
            IExtendableLimit limit = license.Limits[_extendLimit.SelectedLimit.LimitId] as IExtendableLimit;
            Exception ex = null;

            // Every server is called even after one fails; success is false if any call fails, and
            // only the first exception is shown.
            foreach (string server in limit.Servers)
            {
               LicenseValuesDictionary values = new LicenseValuesDictionary();
               ServerResult result = LicenseServer.CallServer("EXTEND", server, null, limit as Limit, null, values);
               if(!result.Success)
               {
                  success = false;
                  if (ex == null)
                     ex = result.Exception;
               }
            }

            if (!success)
               MessageBoxEx.ShowException(this, ex);

            return success;
         }
         finally
         {
            // The cursor is restored even if a server call throws.
            Cursor = Cursors.Default;         
         }
      }

      protected override bool ValidateOptions(bool isImplicitCall)
      {         
         if (!base.ValidateOptions(isImplicitCall))
            return false;

         bool valid = true;

         // All checks run, so every missing field is flagged in one pass. The serial number is
         // required only while its box is enabled, which is set from CanUnlockBySerial.
         if (_serialNumberText.Enabled && _serialNumberText.Text.Length == 0)
         {
            if (!isImplicitCall)
               this._serialNumberText.ShowErrorOnContainer("Please enter the customer's serial number.");            
            valid = false;
         }

         if (_limitCodeText.Text.Length == 0)
         {
            if (!isImplicitCall)
               this._limitCodeText.ShowErrorOnContainer("Please enter the customer's limit code.");
            valid = false;
         }

         if (_extendLimit.SelectedLimit == null)
         {
            if (!isImplicitCall)
               this._extendLimit.ShowErrorOnContainer("Please select a limit");
            valid = false;
         }
         else if (!_extendLimit.Filter(_extendLimit.SelectedLimit))
         {
            if (!isImplicitCall)
               this._extendLimit.ShowErrorOnContainer("Please select an extendable limit.");
            valid = false;
         }

         return valid;            
      }

      void _extendLimit_StateUpdated(object sender, EventArgs e)
      {
         IExtendableLimit limit = _extendLimit.SelectedLimit as IExtendableLimit;
         _reportToLicenseServerOption.Enabled = (limit != null && limit.Servers.Count > 0);
         // Tag records that the option was auto-checked once, so a user who later unchecks it is
         // not overridden on the next selection change.
         if (_reportToLicenseServerOption.Tag == null && _reportToLicenseServerOption.Enabled)
         {
            _reportToLicenseServerOption.Checked = true;
            _reportToLicenseServerOption.Tag = true;
         }

         this.Generate(true);
      }

      void _control_TextChanged(object sender, EventArgs e)
      {
         this.Generate(true);
      }

      private void Host_Paint(object sender, PaintEventArgs e)
      {
      }
   }
}
