/*
 * Compares two machine-code hashes and shows how far apart they are, which hardware entries
 * differ, and whether the gap needs reactivation. The hardware entry list used for the comparison
 * comes from an activation profile picked from a license, from the Select Hardware button, or from
 * the default profile when Compare is pressed with nothing chosen. If a license was passed in, the
 * profile prompt appears once, when the form first activates. Any text change runs CheckState
 * silently to clear stale results, while Compare runs it with notices and then fills the result
 * labels and grid from CompareHash. When _profile is set it supplies the tolerance; otherwise 3 is
 * used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Elrora.Shared;
using Elrora.Shared.Skinning;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class CompareMachineHashesForm : BaseDialog
	{
		/// <summary>
		/// Hardware entries passed to CompareHash. This stays null until chosen, and in that case
		/// Compare offers the default profile's list.
		/// </summary>
		MachineProfileEntryCollection _hardware;
		/// <summary>
		/// Profile whose Tolerance decides "Requires Activation?". The manual-edit path sets
		/// _hardware without touching this, so a tolerance from an earlier pick stays in effect.
		/// </summary>
		ActivationProfile _profile;
		SecureLicense _license;
		private System.Windows.Forms.Button _ok;
		private Grid _hardwareList;
		private SkinnedPanel _keysGroup;
		private OfficeTextBox _machineTwoText;
		private OfficeTextBox _machineOneText;
		private SizeableLabel _machineTwoLabel;
		private SizeableLabel _machineOneLabel;
		private System.Windows.Forms.Button _compare;
		private GroupBox _resultsGroup;
		private SizeableLabel _differenceRatingLabel;
		private SizeableLabel _differenceRating;
		private SizeableLabel _requiresActivationLabel;
		private SizeableLabel _requiresActivation;
		private SkinnedButton _selectHardware;
		private SizeableLabel _machineTypeLabel;
		private SizeableLabel _machineType;
		private CollectionMapper _hardwareCollection;
		/// <summary>
		/// Cleared on the first automatic prompt so that later activations of the form don't prompt
		/// again.
		/// </summary>
		bool _firstPrompt = true;

		/// <summary>
		/// A null license means hardware is chosen through the Select Hardware prompt instead of
		/// from this license.
		/// </summary>
		public CompareMachineHashesForm(SecureLicense license)
		{
			InitializeComponent();

			this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Compare%20Machine%20Hashes%20Form.html";

			_license = license;

			// Fonts are set after InitializeComponent because the controls exist only from that
			// point on.
			_machineOneText.Font = GetFont(SizeableFontSize.Small, true, false);
			_machineTwoText.Font = GetFont(SizeableFontSize.Small, true, false);
			_differenceRating.Font = GetFont(SizeableFontSize.Small, false, true);
			_requiresActivation.Font = GetFont(SizeableFontSize.Small, false, true);
			_machineType.Font = GetFont(SizeableFontSize.Small, false, true);
		}

		#region Component Designer generated code

		/// <summary>
		/// Both text boxes share one ValueChanged handler, and Compare starts disabled until
		/// CheckState first runs.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance gridAppearance = new Infragistics.Win.Appearance();
			UltraGridBand hardwareBand = new UltraGridBand("_hardwareCollection", -1);
			UltraGridColumn typeColumn = new UltraGridColumn("Type");
			UltraGridColumn matchColumn = new UltraGridColumn("Match");
			Infragistics.Win.Appearance activeCellAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance headerAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance selectedCellAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance selectedRowAppearance = new Infragistics.Win.Appearance();
			CollectionMapper.MappedProperty typeProperty = new CollectionMapper.MappedProperty();
			CollectionMapper.MappedProperty matchProperty = new CollectionMapper.MappedProperty();
			this._selectHardware = new SkinnedButton();
			this._ok = new System.Windows.Forms.Button();
			this._hardwareList = new Grid();
			this._hardwareCollection = new CollectionMapper();
			this._keysGroup = new SkinnedPanel();
			this._machineTwoText = new OfficeTextBox();
			this._machineOneText = new OfficeTextBox();
			this._machineTwoLabel = new SizeableLabel();
			this._machineOneLabel = new SizeableLabel();
			this._compare = new System.Windows.Forms.Button();
			this._differenceRatingLabel = new SizeableLabel();
			this._differenceRating = new SizeableLabel();
			this._resultsGroup = new GroupBox();
			this._machineTypeLabel = new SizeableLabel();
			this._machineType = new SizeableLabel();
			this._requiresActivationLabel = new SizeableLabel();
			this._requiresActivation = new SizeableLabel();
			this.Footer.SuspendLayout();
			this.Body.SuspendLayout();
			((ISupportInitialize)(this.InfoTip)).BeginInit();
			((ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((ISupportInitialize)(this.ErrorTips)).BeginInit();
			((ISupportInitialize)(this._hardwareList)).BeginInit();
			((ISupportInitialize)(this._hardwareCollection)).BeginInit();
			this._keysGroup.SuspendLayout();
			((ISupportInitialize)(this._machineTwoText)).BeginInit();
			((ISupportInitialize)(this._machineOneText)).BeginInit();
			this._resultsGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// Footer
			// 
			this.Footer.Controls.Add(this._ok);
			this.Footer.Controls.Add(this._compare);
			this.Footer.Location = new Point(0, 393);
			this.Footer.Size = new Size(721, 37);
			this.Footer.Controls.SetChildIndex(this._compare, 0);
			this.Footer.Controls.SetChildIndex(this._ok, 0);
			// 
			// Body
			// 
			this.Body.Controls.Add(this._resultsGroup);
			this.Body.Controls.Add(this._selectHardware);
			this.Body.Controls.Add(this._keysGroup);
			this.Body.Controls.Add(this._hardwareList);
			this.Body.Location = new Point(0, 65);
			this.Body.Size = new Size(721, 328);
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.Size = new Size(721, 64);
			// 
			// _selectHardware
			// 
			this._selectHardware.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._selectHardware.Location = new Point(27, 199);
			this._selectHardware.Name = "_selectHardware";
			this._selectHardware.Size = new Size(134, 25);
			this._selectHardware.TabIndex = 0;
			this._selectHardware.Text = "Select Hardware";
			this._selectHardware.UseVisualStyleBackColor = true;
			this._selectHardware.Click += new EventHandler(this._selectHardware_Click);
			// 
			// _ok
			// 
			this._ok.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._ok.DialogResult = DialogResult.OK;
			this._ok.FlatStyle = FlatStyle.System;
			this._ok.ForeColor = SystemColors.ControlText;
			this._ok.Location = new Point(609, 6);
			this._ok.Name = "_ok";
			this._ok.Size = new Size(100, 25);
			this._ok.TabIndex = 0;
			this._ok.Text = "&Close";
			this._ok.UseVisualStyleBackColor = true;
			// 
			// _hardwareList
			// 
			this._hardwareList.AutoDeletePrompt = null;
			this._hardwareList.DataSource = this._hardwareCollection;
			gridAppearance.BorderColor = Color.FromArgb(141, 178, 227);
			this._hardwareList.DisplayLayout.Appearance = gridAppearance;
			typeColumn.Header.VisiblePosition = 0;
			typeColumn.Width = 158;
			matchColumn.Header.VisiblePosition = 1;
			matchColumn.Width = 78;
			hardwareBand.Columns.AddRange(new object[] {
				typeColumn,
				matchColumn});
			this._hardwareList.DisplayLayout.BandsSerializer.Add(hardwareBand);
			this._hardwareList.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
			activeCellAppearance.BackColor = SystemColors.Window;
			this._hardwareList.DisplayLayout.Override.ActiveCellAppearance = activeCellAppearance;
			this._hardwareList.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.Solid;
			this._hardwareList.DisplayLayout.Override.ButtonStyle = (UIElementButtonStyle)23;
			headerAppearance.BackColor = Color.FromArgb(231, 242, 255);
			headerAppearance.BackColor2 = Color.FromArgb(201, 217, 237);
			headerAppearance.BackGradientStyle = GradientStyle.Vertical;
			headerAppearance.BorderColor = Color.FromArgb(141, 178, 227);
			headerAppearance.ForeColor = Color.FromArgb(21, 66, 139);
			this._hardwareList.DisplayLayout.Override.HeaderAppearance = headerAppearance;
			this._hardwareList.DisplayLayout.Override.HeaderStyle = HeaderStyle.Standard;
			this._hardwareList.DisplayLayout.Override.RowSelectorStyle = HeaderStyle.WindowsXPCommand;
			selectedCellAppearance.BackColor = Color.FromArgb(255, 245, 209);
			this._hardwareList.DisplayLayout.Override.SelectedCellAppearance = selectedCellAppearance;
			selectedRowAppearance.BackColor = Color.FromArgb(253, 238, 179);
			selectedRowAppearance.BackColor2 = Color.FromArgb(255, 245, 209);
			selectedRowAppearance.BackGradientStyle = GradientStyle.Vertical;
			selectedRowAppearance.BorderColor = Color.FromArgb(255, 216, 107);
			this._hardwareList.DisplayLayout.Override.SelectedRowAppearance = selectedRowAppearance;
			this._hardwareList.ListMode = true;
			this._hardwareList.Location = new Point(461, 16);
			this._hardwareList.Name = "_hardwareList";
			this._hardwareList.SelectedObject = null;
			this._hardwareList.Size = new Size(248, 298);
			this._hardwareList.TabIndex = 0;
			// 
			// _hardwareCollection
			// 
			this._hardwareCollection.AllowEdit = false;
			this._hardwareCollection.AllowNew = false;
			this._hardwareCollection.AllowRemove = false;
			this._hardwareCollection.Name = "_hardwareCollection";
			typeProperty.SourceProperty = "Type";
			typeProperty.VirtualType = "System.String";
			matchProperty.SourceProperty = "Match";
			matchProperty.VirtualType = "System.String";
			this._hardwareCollection.Properties.Add(typeProperty);
			this._hardwareCollection.Properties.Add(matchProperty);
			// 
			// _keysGroup
			// 
			this._keysGroup.BackColor = Color.Transparent;
			this._keysGroup.BackgroundImageLayout = ImageLayout.None;
			this._keysGroup.Controls.Add(this._machineTwoText);
			this._keysGroup.Controls.Add(this._machineOneText);
			this._keysGroup.Controls.Add(this._machineTwoLabel);
			this._keysGroup.Controls.Add(this._machineOneLabel);
			this._keysGroup.Location = new Point(12, 14);
			this._keysGroup.Name = "_keysGroup";
			this._keysGroup.Size = new Size(444, 167);
			this._keysGroup.TabIndex = 1;
			this._keysGroup.Text = "Machine Codes";
			// 
			// _machineTwoText
			// 
			this._machineTwoText.CharacterCasing = CharacterCasing.Upper;
			this._machineTwoText.Location = new Point(15, 111);
			this._machineTwoText.Name = "_machineTwoText";
			this._machineTwoText.Size = new Size(411, 23);
			this._machineTwoText.TabIndex = 1;
			this._machineTwoText.ValueChanged += new EventHandler(this._machineOneText_ValueChanged);
			// 
			// _machineOneText
			// 
			this._machineOneText.CharacterCasing = CharacterCasing.Upper;
			this._machineOneText.Location = new Point(15, 59);
			this._machineOneText.Name = "_machineOneText";
			this._machineOneText.Size = new Size(411, 23);
			this._machineOneText.TabIndex = 1;
			this._machineOneText.ValueChanged += new EventHandler(this._machineOneText_ValueChanged);
			// 
			// _machineTwoLabel
			// 
			this._machineTwoLabel.AutoSize = true;
			this._machineTwoLabel.Location = new Point(14, 92);
			this._machineTwoLabel.Name = "_machineTwoLabel";
			this._machineTwoLabel.Size = new Size(116, 13);
			this._machineTwoLabel.TabIndex = 0;
			this._machineTwoLabel.Text = "Second Machine Code";
			// 
			// _machineOneLabel
			// 
			this._machineOneLabel.AutoSize = true;
			this._machineOneLabel.Location = new Point(13, 40);
			this._machineOneLabel.Name = "_machineOneLabel";
			this._machineOneLabel.Size = new Size(98, 13);
			this._machineOneLabel.TabIndex = 0;
			this._machineOneLabel.Text = "First Machine Code";
			// 
			// _compare
			// 
			this._compare.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._compare.Enabled = false;
			this._compare.FlatStyle = FlatStyle.System;
			this._compare.ForeColor = SystemColors.ControlText;
			this._compare.Location = new Point(503, 6);
			this._compare.Name = "_compare";
			this._compare.Size = new Size(100, 25);
			this._compare.TabIndex = 0;
			this._compare.Text = "Com&pare";
			this._compare.UseVisualStyleBackColor = true;
			this._compare.Click += new EventHandler(this._compare_Click);
			// 
			// _differenceRatingLabel
			// 
			this._differenceRatingLabel.AutoSize = true;
			this._differenceRatingLabel.BackColor = Color.Transparent;
			this._differenceRatingLabel.Location = new Point(13, 24);
			this._differenceRatingLabel.Name = "_differenceRatingLabel";
			this._differenceRatingLabel.Size = new Size(90, 13);
			this._differenceRatingLabel.TabIndex = 0;
			this._differenceRatingLabel.Text = "Difference Rating";
			// 
			// _differenceRating
			// 
			this._differenceRating.AutoSize = true;
			this._differenceRating.BackColor = Color.Transparent;
			this._differenceRating.Bold = true;
			this._differenceRating.Location = new Point(130, 24);
			this._differenceRating.Name = "_differenceRating";
			this._differenceRating.Size = new Size(0, 14);
			this._differenceRating.TabIndex = 0;
			// 
			// _resultsGroup
			// 
			this._resultsGroup.BackColor = Color.Transparent;
			this._resultsGroup.Controls.Add(this._machineTypeLabel);
			this._resultsGroup.Controls.Add(this._machineType);
			this._resultsGroup.Controls.Add(this._requiresActivationLabel);
			this._resultsGroup.Controls.Add(this._requiresActivation);
			this._resultsGroup.Controls.Add(this._differenceRatingLabel);
			this._resultsGroup.Controls.Add(this._differenceRating);
			this._resultsGroup.Location = new Point(238, 199);
			this._resultsGroup.Name = "_resultsGroup";
			this._resultsGroup.Size = new Size(200, 100);
			this._resultsGroup.TabIndex = 2;
			this._resultsGroup.TabStop = false;
			this._resultsGroup.Text = "Results";
			// 
			// _machineTypeLabel
			// 
			this._machineTypeLabel.AutoSize = true;
			this._machineTypeLabel.BackColor = Color.Transparent;
			this._machineTypeLabel.Location = new Point(13, 72);
			this._machineTypeLabel.Name = "_machineTypeLabel";
			this._machineTypeLabel.Size = new Size(75, 13);
			this._machineTypeLabel.TabIndex = 0;
			this._machineTypeLabel.Text = "Machine Type";
			// 
			// _machineType
			// 
			this._machineType.AutoSize = true;
			this._machineType.BackColor = Color.Transparent;
			this._machineType.Bold = true;
			this._machineType.Location = new Point(130, 72);
			this._machineType.Name = "_machineType";
			this._machineType.Size = new Size(0, 14);
			this._machineType.TabIndex = 0;
			// 
			// _requiresActivationLabel
			// 
			this._requiresActivationLabel.AutoSize = true;
			this._requiresActivationLabel.BackColor = Color.Transparent;
			this._requiresActivationLabel.Location = new Point(13, 49);
			this._requiresActivationLabel.Name = "_requiresActivationLabel";
			this._requiresActivationLabel.Size = new Size(105, 13);
			this._requiresActivationLabel.TabIndex = 0;
			this._requiresActivationLabel.Text = "Requires Activation?";
			// 
			// _requiresActivation
			// 
			this._requiresActivation.AutoSize = true;
			this._requiresActivation.BackColor = Color.Transparent;
			this._requiresActivation.Bold = true;
			this._requiresActivation.Location = new Point(130, 49);
			this._requiresActivation.Name = "_requiresActivation";
			this._requiresActivation.Size = new Size(0, 14);
			this._requiresActivation.TabIndex = 0;
			// 
			// CompareMachineHashesForm
			// 
			this.AcceptButton = this._compare;
			this.CancelButton = this._ok;
			this.ClientSize = new Size(721, 430);
			this.Name = "CompareMachineHashesForm";
			this.SubTitle = "Details the hardware differences between two activation machine hashes";
			this.Text = "Machine Hash Comparison";
			this.Title = "Machine Hash Comparison";
			this.Footer.ResumeLayout(false);
			this.Body.ResumeLayout(false);
			((ISupportInitialize)(this.InfoTip)).EndInit();
			((ISupportInitialize)(this.ErrorProvider)).EndInit();
			((ISupportInitialize)(this.ErrorTips)).EndInit();
			((ISupportInitialize)(this._hardwareList)).EndInit();
			((ISupportInitialize)(this._hardwareCollection)).EndInit();
			this._keysGroup.ResumeLayout(false);
			this._keysGroup.PerformLayout();
			((ISupportInitialize)(this._machineTwoText)).EndInit();
			((ISupportInitialize)(this._machineOneText)).EndInit();
			this._resultsGroup.ResumeLayout(false);
			this._resultsGroup.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets _hardware, and _profile when a profile is picked, from the form's license. Without
		/// one, it asks whether to open a license file or edit a list by hand. Cancelling any step
		/// leaves both fields unchanged.
		/// </summary>
		private void _selectHardware_Click(object sender, EventArgs e)
		{
			if (_license != null)
			{
				//application license file
				ActivationLimit limit = PickActivationLimit(_license);
				if (limit != null)
				{
					ActivationProfile profile = PickProfile(limit);
					if (profile != null)
					{
						_profile = profile;
						_hardware = profile.Hardware;
					}
				}
			}
			else
			{
				//manual
				MessageBoxEx manual = new MessageBoxEx("M_CompareSelectHardware", "You can select hardware by picking the license that already defines the hardware or by manually editing the hardware list. Which would you like to do?", null);
				manual.AddButton("&Open License", DialogResult.OK);
				manual.AddButton("&Manually Select Hardware", DialogResult.Retry);
				manual.AddButton("&Cancel", DialogResult.Cancel);
				manual.SetOptions(MessageBoxExOptions.DontShowAgainButton);
				manual.SetIcon(MessageBoxIcon.Question);
				switch (manual.ShowDialog(this))
				{
					case DialogResult.OK:
						{
							//use a file
							SecureLicense license = LicenseComponent.PickLicense(null);
							if (license == null)
								return;
							ActivationLimit limit = PickActivationLimit(license);
							if (limit == null)
								return;

							ActivationProfile profile = PickProfile(limit);
							if (profile != null)
							{
								_profile = profile;
								_hardware = profile.Hardware;
							}
						}
						break;
					case DialogResult.Retry:
						{
							// The editor works on a new collection seeded with the default
							// profile's entries, and _hardware takes it only when the editor
							// returns OK.
							MachineProfileEntryCollection list = new MachineProfileEntryCollection();
							list.AddRange(MachineProfile.GetDefaultProfile().HardwareList);
							using (HardwareListEditorForm dlg = new HardwareListEditorForm(list))
							{
								if (dlg.ShowDialog(this) == DialogResult.OK)
									_hardware = list;
							}
						}
						break;
					default:
						return;
				}
			}
		}

		/// <summary>
		/// A single activation limit is returned directly; with several, the user picks one with
		/// radio buttons. Returns null when there are no limits, on Cancel, or on OK with nothing
		/// checked.
		/// </summary>
		private ActivationLimit PickActivationLimit(SecureLicense license)
		{

			Limit[] limits = license.Limits.FindLimitsByType(typeof(ActivationLimit), true);
			if (limits == null || limits.Length == 0)
				return null;

			if (limits.Length == 1)
				return limits[0] as ActivationLimit;

			MessageBoxEx box = new MessageBoxEx(null, "Which activation limit would you like to use?", null);
			box.SetIcon(MessageBoxIcon.Question);
			box.SetButtons(MessageBoxButtons.OKCancel);

			List<RadioButton> buttons = new List<RadioButton>();
			foreach (ActivationLimit limit in limits)
			{
				RadioButton button = new RadioButton();
				button.Text = limit.SummaryText;
				button.AutoSize = false;
				button.Width = 400;
				box.AddCustomControl(button);
				button.Tag = limit;
				buttons.Add(button);
			}

			if (box.ShowDialog(this) == DialogResult.OK)
				foreach (RadioButton button in buttons)
					if (button.Checked)
						return button.Tag as ActivationLimit;

			return null;
		}
		/// <summary>
		/// A single profile is returned without asking. Otherwise, including when there are none, a
		/// radio-button prompt is shown, and null comes back on Cancel or when nothing is selected.
		/// </summary>
		private ActivationProfile PickProfile(ActivationLimit limit)
		{
			if (limit.Profiles.Count == 1)
				return limit.Profiles[0];

			MessageBoxEx box = new MessageBoxEx(null, "Which machine profile would you like to use?", null);
			box.SetIcon(MessageBoxIcon.Question);
			box.SetButtons(MessageBoxButtons.OKCancel);

			List<RadioButton> buttons = new List<RadioButton>();
			foreach (ActivationProfile profile in limit.Profiles)
			{
				RadioButton button = new RadioButton();
				button.Text = profile.ToString();
				button.AutoSize = false;
				button.Width = 400;
				box.AddCustomControl(button);
				button.Tag = profile;
				buttons.Add(button);
			}

			if (box.ShowDialog(this) == DialogResult.OK)
				foreach (RadioButton button in buttons)
					if (button.Checked)
						return button.Tag as ActivationProfile;

			return null;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Modal pickers reactivate the form when they close, so _firstPrompt is cleared before
		/// they open to keep this block from running again.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			if (_hardware == null && _license != null && _firstPrompt)
			{
				_firstPrompt = false;
				ActivationLimit limit = PickActivationLimit(_license);
				if (limit != null)
				{
					_profile = PickProfile(limit);
					if (_profile != null)
					{
						_hardware = _profile.Hardware;
					}
				}
			}
			base.OnActivated(e);
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Validates both hashes and the hardware choice, and clears the results on every call.
		/// With showNotice false nothing is prompted or flagged, and _hardware may stay null.
		/// Returns false if the default-hardware notice is cancelled.
		/// </summary>
		protected bool CheckState(bool showNotice)
		{
			ErrorProvider.Clear();

			bool valid = true;
			try
			{

				if (_hardware == null)
				{
					if (showNotice)
					{
						if (MessageBoxEx.Show(this, "M_NoHardwareSelected", "You haven't selected the hardware to use yet. The default hardware profile and settings will be used.\r\n\r\nTo use custom hardware settings use the Select Hardware button to pick the hardware profile to use for comparison.", null, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxExOptions.DontShowAgainButton, null) == DialogResult.OK)
						{
							_hardware = MachineProfile.GetDefaultProfile().HardwareList;
						}
						else
							return false;
					}
				}

				// Trimming here means CompareHash receives the same text that IsHashValid checked.
				_machineOneText.Text = _machineOneText.Text.Trim();
				_machineTwoText.Text = _machineTwoText.Text.Trim();
				if (_machineOneText.Text.Length == 0)
				{
					if (showNotice)
						ShowError(_machineOneText, "Please enter a machine profile hash.");
					valid = false;
				}
				else if (!MachineProfile.IsHashValid(_machineOneText.Text))
				{
					if (showNotice)
						ShowError(_machineOneText, "Invalid machine profile hash.");
					valid = false;
				}

				if (_machineTwoText.Text.Length == 0)
				{
					if (showNotice)
						ShowError(_machineTwoText, "Please enter a machine profile hash.");
					valid = false;
				}
				else if (!MachineProfile.IsHashValid(_machineTwoText.Text))
				{
					if (showNotice)
						ShowError(_machineTwoText, "Invalid machine profile hash.");
					valid = false;
				}

				// Results are cleared even when the input is valid, so any edit to a hash wipes
				// the previous comparison.
				_requiresActivation.Text = null;
				_differenceRating.Text = null;
				_machineType.Text = null;
				_hardwareCollection.Clear();

				return valid;
			}
			catch (Exception ex)
			{
				valid = false;
				MessageBoxEx.ShowException(ex);
				return false;
			}
			finally
			{
				// Runs on every exit path, including the early return and exceptions, so Compare
				// is enabled after the first check of any kind.
				_compare.Enabled = true;
			}
		}
		#endregion

		#region UI Events

		private void _machineOneText_ValueChanged(object sender, EventArgs e)
		{
			CheckState(false);
		}

		private void _compare_Click(object sender, EventArgs e)
		{
			//validate
			if (!CheckState(true))
				return;

			try
			{
				MachineProfileEntryType[] types;
				int differenceRating = MachineProfile.CompareHash(_machineOneText.Text, _machineTwoText.Text, false, _hardware, out types);
				_differenceRating.Text = differenceRating.ToString();
				// Example: a rating of 4 with no profile is compared against 3 and shows "Yes",
				// while a rating of 3 shows "No".
				int tolerance = (_profile == null) ? 3 : _profile.Tolerance;
				_requiresActivation.Text = (differenceRating > tolerance) ? "Yes" : "No";

				//machine type
				if (MachineProfile.IsLaptopHash(_machineOneText.Text))
				{
					if (MachineProfile.IsLaptopHash(_machineTwoText.Text))
						_machineType.Text = "Laptop";
					else
						_machineType.Text = "No Match";
				}
				else
				{
					if (MachineProfile.IsLaptopHash(_machineTwoText.Text))
						_machineType.Text = "No Match";
					else
						_machineType.Text = "Desktop";
				}

				// With no differing types, a rating of 0 is shown as "Identical" and any other
				// rating as "Invalid Comparison". Otherwise each type is listed with its top four
				// bits masked off, and bit 0x40000000 picks the label. For example, 0x40000002
				// shows entry 2 as "Partial", while 0x00000002 shows entry 2 as "No Match".
				if (types == null || types.Length == 0)
				{
					if (differenceRating == 0)
						_hardwareCollection.Add(new object[] { "Identical", "" });
					else
						_hardwareCollection.Add(new object[] { "Invalid Comparison", "" });
				}
				else
					foreach (MachineProfileEntryType type in types)
						_hardwareCollection.Add(new object[] {
							(MachineProfileEntryType)((int)type & 0x0FFFFFFF),
							(((int)type & 0x40000000) == 0) ? "No Match" : "Partial" });
			}
			catch (Exception ex)
			{
				// Failures during comparison go to ExceptionManager, and any labels already filled
				// before the failure keep their values.
				ExceptionManager.Process(ex);
			}
		}
		#endregion
	}
}
