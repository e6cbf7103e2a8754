/*
 * Builds an activation unlock code for a user's machine from a secure license, using the signing
 * keys picked for its license file. The constructor fills the fields from the license's activation
 * limit, serial number settings and profiles, and sets the expiry to three days after today.
 * CheckState validates the inputs and is rerun whenever the serial number, machine code or profile
 * changes. On Generate, the inputs are trimmed and checked, and keys are selected. The request can
 * optionally be reported to the license servers, and then the key writes the code into the
 * read-only result box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using Infragistics.Win.UltraWinEditors;
using Elrora.Shared.Skinning;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class GenerateActivationForm : BaseDialog
	{
		private readonly ZaltaVex.Licensing.v5.SecureLicense _license;
		/// <summary>
		/// Taken from the license's serial number info in InitializeForm and passed to
		/// MakeActivationCode.
		/// </summary>
		private string _selectedCharacterSet;
		private IContainer components;
		private Button _cancel;
		private Button _ok;
		private SkinnedPanel _dataGroup;
		private LicenseCodeTextBox _serialNumberText;
		private SizeableLabel _serialNumberLabel;
		private SizeableLabel _machineIDLabel;
		private SizeableLabel _machineCodeLabel;
		private OfficeComboBox _machineIdSelect;
		private OfficeDateTimePicker _codeExpiresSelect;
		private SizeableLabel _codeExpiresLabel;
		private SkinnedPanel _resultGroup;
		private OfficeTextBox _resultText;
		private LicenseCodeTextBox _machineCodeText;
		private CheckBox _connectToServer;
		private NoticePanel _noKeysPanel;

		public GenerateActivationForm(ZaltaVex.Licensing.v5.SecureLicense license)
		{
			if (license == null) { throw new ArgumentNullException("license"); }
			_license = license;
			// Must run before InitializeForm, which fills controls that InitializeComponent
			// creates.
			InitializeComponent();

			this.ContextHelpAddress = @"garrovel-help://DLXL/5/html/Reference/UI/Generate%20Activation%20Unlock%20Code%20Form.html";

			this.InitializeForm();
			_serialNumberText.Font = this.GetFont(Elrora.Shared.SizeableFontSize.Small, true, false);
			_machineCodeText.Font = this.GetFont(Elrora.Shared.SizeableFontSize.Small, true, false);
			_resultText.Font = this.GetFont(Elrora.Shared.SizeableFontSize.Small, true, false);
		}

		protected void InitializeForm()
		{
			this.InitializeKeys();

			if (_license != null)
			{
				// Null when the license has no activation limit; the profile list then stays empty
				// and CheckState disables the data group.
				var act = _license.Limits[typeof(ActivationLimit)] as ActivationLimit;

				_selectedCharacterSet = _license.SerialNumberInfo.CharacterSet;
				_serialNumberText.Text = _license.SerialNumber;
				// The serial number can be edited only for licenses unlocked by serial; the
				// registration limit's mask applies when one is found.
				_serialNumberText.Enabled = _license.CanUnlockBySerial;
				if (_license.CanUnlockBySerial)
				{
					var rl = LicenseExtensions.FindRegistrationLimit(_license);
					if (rl != null) { _serialNumberText.Mask = rl.SerialNumberMask; }
				}
				_serialNumberText.CharacterSet = _license.SerialNumberInfo.CharacterSet;
				_machineCodeText.CharacterSet = _license.SerialNumberInfo.CharacterSet;

				// DropDown style lets the user type a numeric reference id instead of picking a
				// profile; CheckState and _ok_Click parse that text.
				_machineIdSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
				if (act != null)
				{
					foreach (var profile in act.Profiles)
					{
						_machineIdSelect.Items.Add(profile);
					}
					if (_machineIdSelect.Items.Count == 0)
					{
						_machineIdSelect.Items.Add(SR.GetString("M_ProfileNone"));
					}
					if (_machineIdSelect.SelectedIndex == -1) { _machineIdSelect.SelectedIndex = 0; }
					// With exactly one item, whether a single profile or the placeholder, the
					// choice is fixed.
					_machineIdSelect.Enabled = (_machineIdSelect.Items.Count != 1);

					_connectToServer.Checked = act.Servers.Count > 0;
				} // end if act != null
			} // end if license != null

			// For example, if today is the 10th, the code expires on the 13th.
			_codeExpiresSelect.Value = SharedToolbox.GetToday(false).AddDays(3);
			this.CheckState(false);
		}

		protected void InitializeKeys()
		{
			var key = KeyManager.SelectKeys(_license.LicenseFile, false);
			// The notice's Pick Keys link runs _pickKeys_Click, which reruns this check after an
			// interactive selection.
			_noKeysPanel.Visible = (key == null);

			this.CheckState(false);
		}

		/// <summary>
		/// Returns true only if every check passes; showNotice false is used for live updates
		/// without error marks, true from Generate to mark the failing controls.
		/// </summary>
		protected bool CheckState(bool showNotice)
		{
			this.ErrorProvider.Clear();
			var result = true;
			try
			{
				if (_license != null)
				{
					var act = _license.Limits[typeof(ActivationLimit)] as ActivationLimit;
					if (act == null)
					{
						_dataGroup.Enabled = false;
						result = false;
					}
					else
					{
						_dataGroup.Enabled = true;
					}

					if (_machineIdSelect.Items.Count == 0)
					{
						// Shouldn't happen, item would've been added if nothing else stated.
						result = false;
					}

					int refId;
					// A selected item must hold an ActivationProfile; with no selection the typed
					// text must parse as an integer, so "12" passes and "abc" fails.
					if (_machineIdSelect.SelectedItem != null)
					{
						var profile = _machineIdSelect.SelectedItem.DataValue as ActivationProfile;
						if (profile == null)
						{
							if (showNotice) { this.ShowError(_machineIdSelect, "Invalid reference id."); }
							result = false;
						}
					}
					else if (!Int32.TryParse(_machineIdSelect.Text, out refId))
					{
						if (showNotice) { this.ShowError(_machineIdSelect, "Invalid reference id."); }
						result = false;
					}
					// The serial number is required only when the field is editable.
					if (_serialNumberText.Enabled && _serialNumberText.Text.Trim().Length == 0)
					{
						if (showNotice) { this.ShowError(_serialNumberText, "Please enter a the users serial number."); }
						result = false;
					}
					if (_machineCodeText.Text.Trim().Length == 0)
					{
						if (showNotice) { this.ShowError(_machineCodeText, "Please enter the machine code."); }
						result = false;
					}

					if (!MachineProfile.IsHashValid(_machineCodeText.Text))
					{
						if (showNotice) { this.ShowError(_machineCodeText, "Invalid hash."); }
						result = false;
					}

					// Reporting to a server is offered only when the activation limit lists at
					// least one server.
					_connectToServer.Enabled = (act != null && act.Servers.Count > 0);
				}
				else
				{
					_connectToServer.Enabled = false;
				}
				return result;
			}
			catch (Exception ex)
			{
				result = false;
				Elrora.Shared.MessageBoxEx.ShowException(ex);
				return false;
			}
			finally
			{
				// Runs on every path, including a caught exception, so Generate stays clickable.
				_ok.Enabled = true;
			}
		}

		private void _pickKeys_Click(object sender, EventArgs e)
		{
			var key = KeyManager.SelectKeys(_license.LicenseFile, true);
			this.InitializeKeys();
		}

		private void _ok_Click(object sender, EventArgs e)
		{
			// Trimmed before validation so surrounding spaces neither pass the empty checks nor
			// reach the server or the code.
			_serialNumberText.Text = _serialNumberText.Text.Trim();
			_machineCodeText.Text = _machineCodeText.Text.Trim();

			if (!this.CheckState(true)) { return; }
			ActivationLimit act;

			var key = KeyManager.SelectKeys(_license.LicenseFile);
			// Without keys no code can be made, so Generate does nothing.
			if (key == null) { return; }

			if (_connectToServer.Checked)
			{
				if (Elrora.Shared.MessageBoxEx.Show(this, "ActivateCodeServerNotice", "You have selected to contact the server. This will automatically submit a request to the server as if the user has made the request from their machine so that the request can be stored in the database.", "Contacting Server",
					MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
					Elrora.Shared.MessageBoxExOptions.ShowNeverAgain) == DialogResult.Cancel)
				{
					// Cancelling clears the remembered "never again" choice, so the notice shows
					// again next time.
					Elrora.Shared.MessageBoxEx.ClearHistoricChoice("ActivateCodeServerNotice");
					return;
				}

				var verified = false;
				Exception lastEx = null;

				// The server request uses the license from a clone of the license file, decrypted
				// with the selected key and given the entered serial number when that field is
				// editable.
				var newFile = _license.LicenseFile.Clone() as ZaltaVex.Licensing.v5.LicenseFile;
				var newLicense = newFile.Licenses[_license.LicenseId];
				key.DecryptLicense(newLicense);
				if (_serialNumberText.Enabled)
				{
					newLicense.SerialNumber = _serialNumberText.Text;
				}
				act = newLicense.Limits[typeof(ActivationLimit)] as ActivationLimit;


				Cursor = Cursors.WaitCursor;
				// Servers are tried in listed order until one succeeds; the first failure's
				// exception is kept to show if none do.
				foreach (string serverStr in act.Servers)
				{
					var values = new LicenseValuesDictionary();
					if (_machineIdSelect.SelectedItem != null)
					{
						var profile = _machineIdSelect.SelectedItem.DataValue as ZaltaVex.Licensing.v5.ActivationProfile;
						// The server receives the profile's reference id as text, or the typed
						// text when nothing is selected.
						values["ActiveProfile"] = profile.ReferenceId.ToString();
					}
					else
					{
						values["ActiveProfile"] = _machineIdSelect.Text;
					}
					values["MachineProfile"] = _machineCodeText.Text;

					var result = LicenseServer.CallServer("ACTIVATE", serverStr, null, act, null, values);
					if (result.Success)
					{
						verified = true;
						break;
					}

					if (lastEx == null) { lastEx = result.Exception; }
				}
				Cursor = Cursors.Default;

				if (!verified)
				{
					try
					{
						// Errors raised while showing the message go to ExceptionManager instead
						// of leaving the click handler.
						Elrora.Shared.MessageBoxEx.ShowException(lastEx, null, Elrora.Shared.MessageBoxExOptions.NoReport);
					}
					catch (Exception ex) {
						Elrora.Shared.ExceptionManager.Process(ex);
					}

					return;
				}
			}

			// Comes from the selected profile or the typed integer; with no server report this is
			// the only place it is resolved.
			int refId = -1;
			if (_machineIdSelect.SelectedItem != null)
			{
				var profile = _machineIdSelect.SelectedItem.DataValue as ZaltaVex.Licensing.v5.ActivationProfile;
				refId = profile.ReferenceId;
			}
			else if (!Int32.TryParse(_machineIdSelect.Text, out refId))
			{
				/* Shouldn't happen, CheckState should validate */
				return;
			}

			act = _license.Limits[typeof(ActivationLimit)] as ActivationLimit;
			// The activation limit and algorithm come from _license itself; an empty serial number
			// is passed as null.
			_resultText.Text = key.MakeActivationCode(
				_license.SerialNumberInfo.Prefix,
				_serialNumberText.Text.Length > 0 ? _serialNumberText.Text : null,
				_machineCodeText.Text, refId, _codeExpiresSelect.DateTime,
				_selectedCharacterSet, act.CodeAlgorithm);
		}

		/// <summary>
		/// Shared by the serial number text, the machine code text and the profile selection; it
		/// reruns validation without showing errors.
		/// </summary>
		private void _serialNumberText_TextChanged(object sender, EventArgs e)
		{
			this.CheckState(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the footer, data and result panels, wires the change handlers, the Generate
		/// click and the Pick Keys link, and sets the accept and cancel buttons.
		/// </summary>
		private void InitializeComponent()
		{
			Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateActivationForm));
			this._connectToServer = new System.Windows.Forms.CheckBox();
			this._ok = new System.Windows.Forms.Button();
			this._cancel = new System.Windows.Forms.Button();
			this._dataGroup = new Elrora.Shared.Skinning.SkinnedPanel();
			this._codeExpiresSelect = new ZaltaVex.AppDom.v5.OfficeDateTimePicker();
			this._machineIdSelect = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this._serialNumberLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._codeExpiresLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._machineIDLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._machineCodeLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._resultGroup = new Elrora.Shared.Skinning.SkinnedPanel();
			this._resultText = new ZaltaVex.AppDom.v5.OfficeTextBox();
			this._noKeysPanel = new ZaltaVex.AppDom.v5.NoticePanel();
			this._machineCodeText = new ZaltaVex.Licensing.v5.LicenseCodeTextBox();
			this._serialNumberText = new ZaltaVex.Licensing.v5.LicenseCodeTextBox();
			this.Footer.SuspendLayout();
			this.Body.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			this._dataGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._codeExpiresSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._machineIdSelect)).BeginInit();
			this._resultGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._resultText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._noKeysPanel)).BeginInit();
			this.SuspendLayout();
			// 
			// Footer
			// 
			this.Footer.Controls.Add(this._connectToServer);
			this.Footer.Controls.Add(this._cancel);
			this.Footer.Controls.Add(this._ok);
			this.Footer.Location = new System.Drawing.Point(0, 347);
			this.Footer.Size = new System.Drawing.Size(452, 37);
			this.Footer.TabIndex = 0;
			this.Footer.Controls.SetChildIndex(this._ok, 0);
			this.Footer.Controls.SetChildIndex(this._cancel, 0);
			this.Footer.Controls.SetChildIndex(this._connectToServer, 0);
			// 
			// Body
			// 
			this.Body.Controls.Add(this._noKeysPanel);
			this.Body.Controls.Add(this._resultGroup);
			this.Body.Controls.Add(this._dataGroup);
			this.Body.Location = new System.Drawing.Point(0, 65);
			this.Body.Size = new System.Drawing.Size(452, 282);
			this.Body.TabIndex = 0;
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.Size = new System.Drawing.Size(452, 64);
			// 
			// _connectToServer
			// 
			this._connectToServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._connectToServer.AutoSize = true;
			this._connectToServer.BackColor = System.Drawing.Color.Transparent;
			this._connectToServer.Location = new System.Drawing.Point(75, 11);
			this._connectToServer.Name = "_connectToServer";
			powerTipInfo1.Control = this._connectToServer;
			powerTipInfo1.Hint = null;
			powerTipInfo1.Tip = "Report the activation request to the associated license server on behalf of the user.";
			this.InfoTip.SetPowerTip(this._connectToServer, powerTipInfo1);
			this._connectToServer.Size = new System.Drawing.Size(162, 19);
			this._connectToServer.TabIndex = 0;
			this._connectToServer.Text = "Report to license server";
			this._connectToServer.UseVisualStyleBackColor = true;
			// 
			// _ok
			// 
			this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ok.Location = new System.Drawing.Point(239, 7);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size(100, 25);
			this._ok.TabIndex = 1;
			this._ok.Text = "&Generate";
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
			this._cancel.Location = new System.Drawing.Point(345, 7);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(100, 25);
			this._cancel.TabIndex = 2;
			this._cancel.Text = "&Close";
			this._cancel.UseVisualStyleBackColor = true;
			// 
			// _dataGroup
			// 
			this._dataGroup.BackColor = System.Drawing.Color.Transparent;
			this._dataGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._dataGroup.Controls.Add(this._codeExpiresSelect);
			this._dataGroup.Controls.Add(this._machineIdSelect);
			this._dataGroup.Controls.Add(this._machineCodeText);
			this._dataGroup.Controls.Add(this._serialNumberText);
			this._dataGroup.Controls.Add(this._serialNumberLabel);
			this._dataGroup.Controls.Add(this._codeExpiresLabel);
			this._dataGroup.Controls.Add(this._machineIDLabel);
			this._dataGroup.Controls.Add(this._machineCodeLabel);
			this._dataGroup.Location = new System.Drawing.Point(2, 5);
			this._dataGroup.Name = "_dataGroup";
			this._dataGroup.Size = new System.Drawing.Size(450, 190);
			this._dataGroup.TabIndex = 0;
			// 
			// _codeExpiresSelect
			// 
			this._codeExpiresSelect.Location = new System.Drawing.Point(114, 138);
			this._codeExpiresSelect.Name = "_codeExpiresSelect";
			this._codeExpiresSelect.Size = new System.Drawing.Size(200, 23);
			this._codeExpiresSelect.TabIndex = 7;
			// 
			// _machineIdSelect
			// 
			this._machineIdSelect.Location = new System.Drawing.Point(114, 109);
			this._machineIdSelect.Name = "_machineIdSelect";
			this._machineIdSelect.Size = new System.Drawing.Size(200, 23);
			this._machineIdSelect.TabIndex = 5;
			this._machineIdSelect.SelectionChanged += new System.EventHandler(this._serialNumberText_TextChanged);
			// 
			// _serialNumberLabel
			// 
			this._serialNumberLabel.AutoSize = true;
			this._serialNumberLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._serialNumberLabel.Location = new System.Drawing.Point(19, 16);
			this._serialNumberLabel.Name = "_serialNumberLabel";
			this._serialNumberLabel.Size = new System.Drawing.Size(73, 13);
			this._serialNumberLabel.TabIndex = 0;
			this._serialNumberLabel.Text = "Serial Number";
			// 
			// _codeExpiresLabel
			// 
			this._codeExpiresLabel.AutoSize = true;
			this._codeExpiresLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._codeExpiresLabel.Location = new System.Drawing.Point(19, 142);
			this._codeExpiresLabel.Name = "_codeExpiresLabel";
			this._codeExpiresLabel.Size = new System.Drawing.Size(69, 13);
			this._codeExpiresLabel.TabIndex = 6;
			this._codeExpiresLabel.Text = "Code Expires";
			// 
			// _machineIDLabel
			// 
			this._machineIDLabel.AutoSize = true;
			this._machineIDLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._machineIDLabel.Location = new System.Drawing.Point(19, 112);
			this._machineIDLabel.Name = "_machineIDLabel";
			this._machineIDLabel.Size = new System.Drawing.Size(62, 13);
			this._machineIDLabel.TabIndex = 4;
			this._machineIDLabel.Text = "Machine ID";
			// 
			// _machineCodeLabel
			// 
			this._machineCodeLabel.AutoSize = true;
			this._machineCodeLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._machineCodeLabel.Location = new System.Drawing.Point(19, 61);
			this._machineCodeLabel.Name = "_machineCodeLabel";
			this._machineCodeLabel.Size = new System.Drawing.Size(104, 13);
			this._machineCodeLabel.TabIndex = 2;
			this._machineCodeLabel.Text = "Machine Hash Code";
			// 
			// _resultGroup
			// 
			this._resultGroup.BackColor = System.Drawing.Color.Transparent;
			this._resultGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._resultGroup.Controls.Add(this._resultText);
			this._resultGroup.Location = new System.Drawing.Point(2, 194);
			this._resultGroup.Name = "_resultGroup";
			this._resultGroup.Size = new System.Drawing.Size(450, 84);
			this._resultGroup.TabIndex = 1;
			this._resultGroup.Text = "Result";
			// 
			// _resultText
			// 
			this._resultText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			this._resultText.Appearance = appearance1;
			this._resultText.BackColor = System.Drawing.SystemColors.Window;
			this._resultText.Location = new System.Drawing.Point(15, 36);
			this._resultText.Name = "_resultText";
			this._resultText.ReadOnly = true;
			this._resultText.Size = new System.Drawing.Size(415, 23);
			this._resultText.TabIndex = 0;
			// 
			// _noKeysPanel
			// 
			this._noKeysPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._noKeysPanel.IsImportant = true;
			this._noKeysPanel.LearnMorePrompt = "Pick Keys";
			this._noKeysPanel.Location = new System.Drawing.Point(0, 245);
			this._noKeysPanel.Message = "The license has not been signed.";
			this._noKeysPanel.Name = "_noKeysPanel";
			this._noKeysPanel.NoticeIcon = ((System.Drawing.Image)(resources.GetObject("_noKeysPanel.NoticeIcon")));
			this._noKeysPanel.Size = new System.Drawing.Size(449, 38);
			this._noKeysPanel.TabIndex = 27;
			this._noKeysPanel.Title = "Notice";
			this._noKeysPanel.LearnMoreClicked += new System.EventHandler(this._pickKeys_Click);
			// 
			// _machineCodeText
			// 
			this._machineCodeText.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._machineCodeText.CharacterSet = null;
			this._machineCodeText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
			this._machineCodeText.Location = new System.Drawing.Point(18, 80);
			this._machineCodeText.Mask = null;
			this._machineCodeText.Name = "_machineCodeText";
			this._machineCodeText.Prompt = null;
			this._machineCodeText.Size = new System.Drawing.Size(412, 22);
			this._machineCodeText.TabIndex = 3;
			this._machineCodeText.TextChanged += new System.EventHandler(this._serialNumberText_TextChanged);
			// 
			// _serialNumberText
			// 
			this._serialNumberText.CharacterSet = null;
			this._serialNumberText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
			this._serialNumberText.Location = new System.Drawing.Point(18, 35);
			this._serialNumberText.Mask = null;
			this._serialNumberText.Name = "_serialNumberText";
			this._serialNumberText.Prompt = null;
			this._serialNumberText.Size = new System.Drawing.Size(412, 22);
			this._serialNumberText.TabIndex = 1;
			this._serialNumberText.TextChanged += new System.EventHandler(this._serialNumberText_TextChanged);
			// 
			// GenerateActivationForm
			// 
			this.AcceptButton = this._ok;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.CancelButton = this._cancel;
			this.ClientSize = new System.Drawing.Size(452, 384);
			this.Name = "GenerateActivationForm";
			this.SubTitle = "Generate an activation unlock code for a user's machine";
			this.Text = " ";
			this.Title = "Generate Activation Unlock Code";
			this.Footer.ResumeLayout(false);
			this.Footer.PerformLayout();
			this.Body.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			this._dataGroup.ResumeLayout(false);
			this._dataGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._codeExpiresSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._machineIdSelect)).EndInit();
			this._resultGroup.ResumeLayout(false);
			this._resultGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._resultText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._noKeysPanel)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
