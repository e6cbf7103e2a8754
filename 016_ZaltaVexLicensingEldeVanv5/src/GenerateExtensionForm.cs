/*
 * Runs a dialog that turns a client's limit code into an extension code for one extendable limit
 * of a license. The constructor stores the license, and InitializeForm then fills the serial
 * number field and sets default values. CheckState is re-run whenever the limit code or the
 * selected limit changes, and each of its exits sets whether Generate is enabled. On Generate, the
 * inputs are trimmed and checked again, and the license servers can optionally be contacted. The
 * new limit value is then computed from the parsed limit code and the selected value, and the
 * resulting code is shown read-only.
 */
using System;
using System.Windows.Forms;

using ZaltaVex.Licensing;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using Elrora.Shared;

using ZaltaVex.AppDom.v5 ;
using Elrora.Shared.Skinning ;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public partial class GenerateExtensionForm : BaseDialog
    {
        #region ' Constructor '

        /// <summary>
        /// The license being extended; it is read but never modified, because server calls work on
        /// a decrypted clone.
        /// </summary>
        readonly SecureLicense _license;

        public GenerateExtensionForm(SecureLicense license)
        {
            _license = license;

            this.InitializeComponent();

            this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Generate%20Extension%20Code%20Form.html";
            this.InitializeForm();

            _serialNumberText.Font = this.GetFont(SizeableFontSize.Extended, true, false);
            _resultText.Font = this.GetFont(SizeableFontSize.Extended, true, false);

            // Presets the 3.x checkbox for v3_0 licenses; the flag is later passed to
            // ParseLimitCode to choose how the limit code is read.
            _threeXCode.Checked = (license.Version == SecureLicense.v3_0) ? true : false;

            // Replaces the designer's filter text; {0} is filled in by the limit control.
            _selectLimit1.FilterMessage = "{0} is not allowed, select an extendable limit.";
        }

        #endregion

        #region ' Methods '

        protected void InitializeForm()
        {
            this.InitializeKeys();

            if (_license != null)
            {
                _serialNumberText.Text = _license.SerialNumber;
                // The serial can only be edited for licenses that unlock by serial, and only those
                // get a mask from their registration limit.
                _serialNumberText.Enabled = _license.CanUnlockBySerial;
                if (_license.CanUnlockBySerial)
                {
                    RegistrationLimit lim = _license.FindRegistrationLimit();
                    if(lim != null)
                        _serialNumberText.Mask = lim.SerialNumberMask;
                }

                _serialNumberText.CharacterSet = _license.SerialNumberInfo.CharacterSet;

                // Starts disabled; CheckState enables it only when the selected limit lists at
                // least one server.
                _connectToServer.Enabled = false;
            }

            // Must run before the final CheckState, because the limit selection checked there
            // comes from this license.
            _selectLimit1.License = _license;

            // Default code expiry is three days from today.
            _codeExpiresSelect.Value = SharedToolbox.GetToday(false).AddDays(3);

            this.CheckState(false);
        }

        protected void InitializeKeys()
        {
            LicenseKey key = KeyManager.SelectKeys(_license.LicenseFile, false);
            // The notice with the Pick Keys link shows only while no signing key is found for the
            // license file.
            _noKeysPanel.Visible = key == null;

            this.CheckState(false);
        }

        protected bool CheckState(bool showNotice)
        {
            bool result = true;

            try
            {
                if (_license != null)
                {
                    // A license with no extendable limit disables the whole input area, and
                    // nothing else is checked.
                    if (_license.Limits[typeof(IExtendableLimit)] == null)
                    {
                        _dataGroup.Enabled = false;
                        result = false;
                        return false;
                    }
                    else
                        _dataGroup.Enabled = true;
                }
                else
                {
                    return false;
                }

                if (_selectLimit1.MatchesFilter == false || _selectLimit1.SelectedLimit == null)
                {
                    if (showNotice)
                        this.ShowError(_selectLimit1, "Please select a limit to extend.");
                    result = false;
                    return false;
                }

                IExtendableLimit extendable = _selectLimit1.SelectedLimit as IExtendableLimit;
                _connectToServer.Enabled = extendable.Servers.Count > 0;
                // Tag marks that the automatic check was already done, so the box is ticked only
                // the first time it becomes enabled and the user's later choice is kept.
                if (_connectToServer.Tag == null && _connectToServer.Enabled)
                {
                    _connectToServer.Checked = true;
                    _connectToServer.Tag = true;
                }

                LicenseKey key = KeyManager.SelectKeys(_license.LicenseFile, false);
                if (key == null)
                {
                    result = false;
                    return false;
                }

                if (_limitCodeText.Text.Length == 0)
                {
                    if (showNotice)
                        this.ShowError(_limitCodeText, "Please enter a limit code.");
                    result = false;
                    return false;
                }
                else if (_selectLimit1.MatchesFilter == false)
                {
                    if (showNotice)
                        this.ShowError(_selectLimit1, "You must select an extendable limit.");

                    result = false;
                    return false;
                }

                return result;
            }
            catch (Exception ex)
            {
                result = false;
                MessageBoxEx.ShowException(ex);
                return false;
            }
            finally
            {
                // Runs on every exit, including the exception path, so the Generate button always
                // reflects the last result.
                _ok.Enabled = result;
            }
        }

        private void _pickKeys_Click(object sender, EventArgs e)
        {
            KeyManager.SelectKeys(_license.LicenseFile, true);
            // Re-runs the key lookup so the notice and the button state match the keys just
            // picked.
            this.InitializeKeys();
        }

        private void _ok_Click(object sender, EventArgs e)
        {
            base.ErrorProvider.Clear();

            // Trimming before CheckState(true) means text made only of spaces is reported as an
            // empty limit code.
            _serialNumberText.Text = _serialNumberText.Text.Trim();
            _limitCodeText.Text = _limitCodeText.Text.Trim();

            if (this.CheckState(true) == false)
                return;

            LicenseKey key = KeyManager.SelectKeys(_license.LicenseFile);

            // The bytes are used only to reject a limit code that cannot be read with the
            // license's character set.
            byte[] code = SharedToolbox.StringToByte(_limitCodeText.Text, _license.SerialNumberInfo.CharacterSet);

            if (code == null)
            {
                ShowError(_limitCodeText, "Invalid limit code.");
                return;
            }

            if (_connectToServer.Enabled && _connectToServer.Checked)
            {
                if (MessageBoxEx.Show(this, "ExtendCodeServerNotice", "You have selected to contact the server. This will automatically submit a request to the server as if the user has made the request from their machine so that the request can be stored in the database.", "Contacting Server", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxExOptions.MakeChoiceHistoric) == DialogResult.Cancel)
                {
                    // Cancelling clears the remembered answer for this notice.
                    MessageBoxEx.ClearHistoricChoice("ExtendCodeServerNotice");
                    return;
                }

                bool contacted = false;
                Exception lastError = null;


                // The license file is cloned so that decrypting it and changing its serial number
                // leave the dialog's license untouched.
                LicenseFile lf = _license.LicenseFile.Clone() as LicenseFile;

                SecureLicense license = lf.Licenses[_license.LicenseId];

                key.DecryptLicense(license);

                if (_serialNumberText.Enabled)
                    license.SerialNumber = _serialNumberText.Text;

                IExtendableLimit limit = license.Limits[_selectLimit1.SelectedLimit.LimitId] as IExtendableLimit;

                this.Cursor = Cursors.WaitCursor;
                // Servers are tried in order until one succeeds; only the first failure's
                // exception is kept for display.
                foreach (string server in limit.Servers)
                {

                    LicenseValuesDictionary values = new LicenseValuesDictionary();
                    ServerResult res = LicenseServer.CallServer("EXTEND", server, null, limit as Limit, null, values);

                    if (res.Success)
                    {
                        contacted = true;
                        break;
                    }
                    else if (lastError == null)
                        lastError = res.Exception;
                }

                this.Cursor = Cursors.Default;

                // If no server accepted the request, the error is shown and no code is generated.
                if (contacted == false)
                {
                    MessageBoxEx.ShowException(lastError, null, MessageBoxExOptions.UseCustomTitle);
                    return;
                }
            }


            IExtendableLimit limit1 = _selectLimit1.SelectedLimit as IExtendableLimit;

            int baseValue = 0;

            int currentValue = key.ParseLimitCode(limit1, _limitCodeText.Text, _threeXCode.Checked);

            // For a date-type time limit in Add mode, base is the selected value minus the current
            // one, so adding the current value back gives exactly the selected value. For example,
            // with a selected value of 20 and a current value of 5, base is 15 and the new value
            // is 20.
            if (limit1 is TimeLimit)
            {
                int testValue = _selectLimit1.SelectedValue;

                if (((TimeLimit)limit1).TimeLimitType == TimeLimitType.Date && _addOption.Checked)
                    baseValue = testValue - currentValue;
                else
                    baseValue = testValue;
            }
            else
                baseValue = _selectLimit1.SelectedValue;

            int newValue = baseValue;
            // In Add mode for any other limit, the selected amount is added to the current one
            // (selected 10, current 5 gives 15). In Absolute mode, the selected value is used as
            // it is.
            if (this._addOption.Checked)
                newValue += currentValue;

            // Builds the code from the serial prefix, limit id, serial text, new value, expiry
            // date, character set and the limit's code algorithm.
            _resultText.Text = key.MakeLicenseExtension(_license.SerialNumberInfo.Prefix, ((Limit)limit1).LimitId, _serialNumberText.Text, newValue, _codeExpiresSelect.DateTime, _license.SerialNumberInfo.CharacterSet, limit1.CodeAlgorithm);
        }

        private void _limitCodeText_TextChanged(object sender, EventArgs e)
        {
            this.CheckState(false);
        }

        private void _selectLimit1_StateUpdated(object sender, EventArgs e)
        {
            this.CheckState(false);
        }
        #endregion
    }
}
