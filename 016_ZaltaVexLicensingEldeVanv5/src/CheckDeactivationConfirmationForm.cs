/*
 * A dialog that checks whether a deactivation confirmation code is valid for a SecureLicense. The
 * constructor shows the license's serial number, sets the date picker to its MinDate to mean "no
 * date chosen", and disables the Check button. CheckState runs on every change to the code box,
 * the serial box or the date picker. It enables Check only when the code is not blank and a date
 * other than MinDate is selected. On Check, the keys selected from the license file verify the
 * code against the claimed date, the serial text, and the license's prefix and character set. The
 * result is reported in a message box and the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class CheckDeactivationConfirmationForm : BaseDialog
	{
		private ZaltaVex.Licensing.v5.SecureLicense _license;

        public CheckDeactivationConfirmationForm(ZaltaVex.Licensing.v5.SecureLicense license)
        {
			Check.NotNull(license, "license");
            this._license = license;

            this.InitializeComponent();
            this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Check%20Deactivation%20Confirmation%20Code%20Form.html";
            this._confirmationCodeText.Font = this.GetFont(SizeableFontSize.Body, true);
            this._serialNumberText.Font = this.GetFont(SizeableFontSize.Body, true);
            this._serialNumberText.Text = this._license.SerialNumber;
            // CheckState treats a value equal to MinDate as "not selected", so the user must pick
            // a date before Check can be enabled.
            this._deactivationDate.Value = this._deactivationDate.MinDate;
			// Both inputs start empty, so Check starts disabled until CheckState finds both
			// filled.
			this._ok.Enabled = false;
		}

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The finally block copies the result into _ok.Enabled on every path, including the
        /// exception path, where it is false. With showNotice false only the button changes. With
        /// true, an error is shown for each missing input, so both can appear at once.
        /// </summary>
        protected bool CheckState(bool showNotice)
        {
            bool result = true;
            try
            {
                // A code made only of whitespace counts as empty.
                if (this._confirmationCodeText.Text.Trim().Length == 0)
                {
                    // disable OK
                    result = false;
                    if (showNotice)
                    {
						this.ShowError(this._confirmationCodeText, "Please enter the confirmation code.");
					}
                }

                if (this._deactivationDate.DateTime == this._deactivationDate.MinDate)
                {
                    // disable OK
                    result = false;
                    if (showNotice)
                    {
						this.ShowError(this._deactivationDate, "Please select the date when the software was deactivated.");
					}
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
                this._ok.Enabled = result;
            }
        }

        private void _ok_Click(object sender, EventArgs e)
        {
            // Runs again with notices so any missing field is flagged before verification.
            if (!this.CheckState(true))
                return;

            LicenseKey key = KeyManager.SelectKeys(this._license.LicenseFile);
            int index;
            DateTime actualDeactivationDate;

            // The serial number comes from the editable text box, while the prefix and character
            // set come from the license. The out date is the deactivation date carried by the
            // code, and index is not used afterwards.
            bool valid = key.CheckDeactivationConfirmationCode(this._confirmationCodeText.Text.Trim(), this._deactivationDate.DateTime, this._serialNumberText.Text.Trim(), this._license.SerialNumberInfo.Prefix, this._license.SerialNumberInfo.CharacterSet, out index, out actualDeactivationDate);

            if(!valid)
            {
                MessageBoxEx.Show(this,"The confirmation code is INVALID.", "Invalid" ,MessageBoxButtons.OK ,MessageBoxIcon.Error);
                return;
            }

            // The difference is taken in both directions. For example, a claimed date of the 10th
            // against an actual date of the 12th gives 2 days, which is under 3 and reports
            // plainly valid. An actual date of the 14th gives 4 days and shows the warning with
            // the actual date.
            if(Math.Abs((this._deactivationDate.DateTime - actualDeactivationDate).TotalDays) < 3.0)
                MessageBoxEx.Show(this, "The confirmation code is valid.", "Valid", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBoxEx.Show(this, "The confirmation code is valid, howevever the date claimed is more than 3 days different than the actual deactivation date (" + actualDeactivationDate.ToShortDateString() + ").", "Valid", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        }

        /// <summary>
        /// Also wired to the serial box's TextChanged and the date picker's ValueChanged, so OK
        /// tracks all inputs.
        /// </summary>
        private void _confirmationCodeText_TextChanged(object sender, EventArgs e)
        {
            this.CheckState(false);
        }
	    private ZaltaVex.Licensing.v5.LicenseCodeTextBox _confirmationCodeText;
	    private SizeableLabel _confirmationCodeLabel;
	    private SizeableLabel _serialNumberLabel;
	    private OfficeDateTimePicker _deactivationDate;
	    private SizeableLabel _deactivationDateLabel;
	    private ZaltaVex.Licensing.v5.LicenseCodeTextBox _serialNumberText;
	    private Button _cancel;
	    private Button _ok;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo2 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo3 = new Elrora.Shared.PowerTip.PowerTipInfo();
            this._deactivationDate = new ZaltaVex.AppDom.v5.OfficeDateTimePicker();
            this._serialNumberText = new ZaltaVex.Licensing.v5.LicenseCodeTextBox();
            this._confirmationCodeText = new ZaltaVex.Licensing.v5.LicenseCodeTextBox();
            this._ok = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this._confirmationCodeLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._deactivationDateLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._serialNumberLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new System.Drawing.Point(0, 245);
            this.Footer.Size = new System.Drawing.Size(428, 37);
            this.Footer.TabIndex = 0;
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._deactivationDate);
            this.Body.Controls.Add(this._serialNumberText);
            this.Body.Controls.Add(this._confirmationCodeText);
            this.Body.Controls.Add(this._confirmationCodeLabel);
            this.Body.Controls.Add(this._deactivationDateLabel);
            this.Body.Controls.Add(this._serialNumberLabel);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(428, 180);
            this.Body.TabIndex = 0;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(428, 64);
            // 
            // _deactivationDate
            // 
            this._deactivationDate.Location = new System.Drawing.Point(123, 125);
            this._deactivationDate.Name = "_deactivationDate";
            powerTipInfo1.Control = this._deactivationDate;
            powerTipInfo1.Hint = null;
            powerTipInfo1.Tip = "Date when the user claims they deactivated the software.";
            this.InfoTip.SetPowerTip(this._deactivationDate, powerTipInfo1);
            this._deactivationDate.Size = new System.Drawing.Size(192, 22);
            this._deactivationDate.TabIndex = 5;
            this._deactivationDate.ValueChanged += new System.EventHandler(this._confirmationCodeText_TextChanged);
            // 
            // _serialNumberText
            // 
            this._serialNumberText.CharacterSet = null;
            this._serialNumberText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this._serialNumberText.Location = new System.Drawing.Point(15, 91);
            this._serialNumberText.Mask = null;
            this._serialNumberText.Name = "_serialNumberText";
            powerTipInfo2.Control = this._serialNumberText;
            powerTipInfo2.Hint = null;
            powerTipInfo2.Tip = "The serial number of the license that was deactivated.";
            this.InfoTip.SetPowerTip(this._serialNumberText, powerTipInfo2);
            this._serialNumberText.Prompt = null;
            this._serialNumberText.Size = new System.Drawing.Size(391, 22);
            this._serialNumberText.TabIndex = 3;
            this._serialNumberText.TextChanged += new System.EventHandler(this._confirmationCodeText_TextChanged);
            // 
            // _confirmationCodeText
            // 
            this._confirmationCodeText.CharacterSet = null;
            this._confirmationCodeText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this._confirmationCodeText.Location = new System.Drawing.Point(15, 44);
            this._confirmationCodeText.Mask = null;
            this._confirmationCodeText.Name = "_confirmationCodeText";
            powerTipInfo3.Control = this._confirmationCodeText;
            powerTipInfo3.Hint = null;
            powerTipInfo3.Tip = "Confirmation code received at the end of the deactivation wizard.";
            this.InfoTip.SetPowerTip(this._confirmationCodeText, powerTipInfo3);
            this._confirmationCodeText.Prompt = null;
            this._confirmationCodeText.Size = new System.Drawing.Size(391, 22);
            this._confirmationCodeText.TabIndex = 1;
            this._confirmationCodeText.TextChanged += new System.EventHandler(this._confirmationCodeText_TextChanged);
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(215, 7);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 0;
            this._ok.Text = "Chec&k";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.CausesValidation = false;
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(321, 7);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(100, 25);
            this._cancel.TabIndex = 1;
            this._cancel.Text = "&Close";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _confirmationCodeLabel
            // 
            this._confirmationCodeLabel.AutoSize = true;
            this._confirmationCodeLabel.BackColor = System.Drawing.Color.Transparent;
            this._confirmationCodeLabel.Location = new System.Drawing.Point(16, 27);
            this._confirmationCodeLabel.Name = "_confirmationCodeLabel";
            this._confirmationCodeLabel.Size = new System.Drawing.Size(107, 14);
            this._confirmationCodeLabel.TabIndex = 0;
            this._confirmationCodeLabel.Text = "Confirmation Code";
            // 
            // _deactivationDateLabel
            // 
            this._deactivationDateLabel.AutoSize = true;
            this._deactivationDateLabel.BackColor = System.Drawing.Color.Transparent;
            this._deactivationDateLabel.Location = new System.Drawing.Point(16, 129);
            this._deactivationDateLabel.Name = "_deactivationDateLabel";
            this._deactivationDateLabel.Size = new System.Drawing.Size(104, 14);
            this._deactivationDateLabel.TabIndex = 4;
            this._deactivationDateLabel.Text = "Deactivation Date";
            // 
            // _serialNumberLabel
            // 
            this._serialNumberLabel.AutoSize = true;
            this._serialNumberLabel.BackColor = System.Drawing.Color.Transparent;
            this._serialNumberLabel.Location = new System.Drawing.Point(16, 74);
            this._serialNumberLabel.Name = "_serialNumberLabel";
            this._serialNumberLabel.Size = new System.Drawing.Size(82, 14);
            this._serialNumberLabel.TabIndex = 2;
            this._serialNumberLabel.Text = "Serial Number";
            // 
            // CheckDeactivationConfirmationForm
            // 
            this.AcceptButton = this._ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(428, 282);
            this.Name = "CheckDeactivationConfirmationForm";
            this.SubTitle = "Confirm the validity of a deactivation confirmation code";
            this.Text = "Check Deactivation Confirmation Code";
            this.Title = "Check Deactivation Confirmation Code";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
