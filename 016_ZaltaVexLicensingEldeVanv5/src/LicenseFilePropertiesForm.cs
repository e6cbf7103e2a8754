/*
 * Edits the properties of one license file. The mapper binds the release version, the
 * auto-increment box and the persistence combo to a wrapper around the file. The code-mask box is
 * instead kept by hand in the file's EditorState entry "DontRecalculateMasks".
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using ZaltaVex.AppDom.v5;
	using ZaltaVex.Licensing.v5;

	public class LicenseFilePropertiesForm : BaseDialog
	{
		#region Designer Generated Code
		private LicenseFile _licenseFile;
		private Elrora.Shared.ObjectMapper _licenseFileMapper;
		private ZaltaVex.AppDom.v5.OfficeNumericEditor _releaseVersion;
		private ZaltaVex.AppDom.v5.SizeableLabel _releaseVersionLabel;
		private System.Windows.Forms.CheckBox _autoIncrement;
		private ZaltaVex.AppDom.v5.OfficeComboBox comboBox1;
		private ZaltaVex.AppDom.v5.SizeableLabel shadowLabel1;
		private System.Windows.Forms.CheckBox _generateCodeMasksOption;
		private System.Windows.Forms.Button _close;
		#endregion
		public LicenseFilePropertiesForm(LicenseFile licenseFile)
		{
			InitializeComponent();
			ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/License%20File%20Properties%20Form.html";
			_licenseFile = licenseFile;
			_licenseFileMapper.ObjectInstance = new DataChangeWrapper(_licenseFile);
			// A missing entry or any value other than "true", such as "false", checks the box.
			// That change fires the handler, which removes the entry.
			_generateCodeMasksOption.Checked = _licenseFile.EditorState["DontRecalculateMasks"] != "true";
		}
		#region Designer Generated Code
		private void InitializeComponent()
		{
            Elrora.Shared.ObjectMapper.MapInfo mapInfo1 = new Elrora.Shared.ObjectMapper.MapInfo();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo2 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Elrora.Shared.ObjectMapper.MapInfo mapInfo2 = new Elrora.Shared.ObjectMapper.MapInfo();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseFilePropertiesForm));
            Elrora.Shared.ObjectMapper.MapInfo mapInfo3 = new Elrora.Shared.ObjectMapper.MapInfo();
            this._releaseVersion = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
            this.comboBox1 = new ZaltaVex.AppDom.v5.OfficeComboBox();
            this._autoIncrement = new System.Windows.Forms.CheckBox();
            this._generateCodeMasksOption = new System.Windows.Forms.CheckBox();
            this._close = new System.Windows.Forms.Button();
            this.shadowLabel1 = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._releaseVersionLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._licenseFileMapper = new Elrora.Shared.ObjectMapper();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            this.InfoTip.BeginInit();
            this.ErrorProvider.BeginInit();
            this.ErrorTips.BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._releaseVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._close);
            this.Footer.Location = new System.Drawing.Point(0, 145);
            this.Footer.Size = new System.Drawing.Size(286, 37);
            this.Footer.Controls.SetChildIndex(this._close, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._generateCodeMasksOption);
            this.Body.Controls.Add(this.comboBox1);
            this.Body.Controls.Add(this._autoIncrement);
            this.Body.Controls.Add(this._releaseVersionLabel);
            this.Body.Controls.Add(this._releaseVersion);
            this.Body.Controls.Add(this.shadowLabel1);
            this.Body.RenderGlass = true;
            this.Body.Size = new System.Drawing.Size(286, 144);
            // 
            // _releaseVersion
            // 
            this._releaseVersion.Location = new System.Drawing.Point(140, 14);
            this._releaseVersion.MinValue = 0;
            this._releaseVersion.Name = "_releaseVersion";
            mapInfo1.SourceProperty = "ReleaseVersion";
            this._licenseFileMapper.SetObjectMapping(this._releaseVersion, mapInfo1);
            powerTipInfo2.Control = this._releaseVersion;
            powerTipInfo2.Hint = null;
            powerTipInfo2.Tip = resources.GetString("powerTipInfo2.Tip");
            this.InfoTip.SetPowerTip(this._releaseVersion, powerTipInfo2);
            this._releaseVersion.Size = new System.Drawing.Size(127, 23);
            this._releaseVersion.TabIndex = 2;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem1.DataValue = "Default";
            valueListItem2.DataValue = "Original Location";
            valueListItem3.DataValue = "Shared Folder";
            this.comboBox1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.comboBox1.Location = new System.Drawing.Point(140, 68);
            this.comboBox1.Name = "comboBox1";
            mapInfo2.ControlProperty = "SelectedIndex";
            mapInfo2.SourceProperty = "SaveTo";
            this._licenseFileMapper.SetObjectMapping(this.comboBox1, mapInfo2);
            powerTipInfo1.Control = this.comboBox1;
            powerTipInfo1.Hint = null;
            powerTipInfo1.Tip = resources.GetString("powerTipInfo1.Tip");
            this.InfoTip.SetPowerTip(this.comboBox1, powerTipInfo1);
            this.comboBox1.Size = new System.Drawing.Size(127, 23);
            this.comboBox1.TabIndex = 4;
            // 
            // _autoIncrement
            // 
            this._autoIncrement.AutoSize = true;
            this._autoIncrement.BackColor = System.Drawing.Color.Transparent;
            this._autoIncrement.Location = new System.Drawing.Point(140, 43);
            this._autoIncrement.Name = "_autoIncrement";
            mapInfo3.ControlProperty = "Checked";
            mapInfo3.SourceProperty = "AutoIncrementReleaseVersion";
            this._licenseFileMapper.SetObjectMapping(this._autoIncrement, mapInfo3);
            this._autoIncrement.Size = new System.Drawing.Size(120, 19);
            this._autoIncrement.TabIndex = 3;
            this._autoIncrement.Text = "Auto Increment";
            this._autoIncrement.UseVisualStyleBackColor = false;
            // 
            // _generateCodeMasksOption
            // 
            this._generateCodeMasksOption.AutoSize = true;
            this._generateCodeMasksOption.BackColor = System.Drawing.Color.Transparent;
            this._generateCodeMasksOption.Location = new System.Drawing.Point(15, 104);
            this._generateCodeMasksOption.Name = "_generateCodeMasksOption";
            this._generateCodeMasksOption.Size = new System.Drawing.Size(224, 19);
            this._generateCodeMasksOption.TabIndex = 5;
            this._generateCodeMasksOption.Text = "Generate code masks automatically";
            this._generateCodeMasksOption.UseVisualStyleBackColor = false;
            this._generateCodeMasksOption.CheckedChanged += new System.EventHandler(this._generateCodeMasksOption_CheckedChanged);
            // 
            // _close
            // 
            this._close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._close.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._close.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._close.ForeColor = System.Drawing.SystemColors.ControlText;
            this._close.Location = new System.Drawing.Point(179, 6);
            this._close.Name = "_close";
            this._close.Size = new System.Drawing.Size(100, 25);
            this._close.TabIndex = 0;
            this._close.Text = "&Close";
            this._close.UseVisualStyleBackColor = true;
            // 
            // shadowLabel1
            // 
            this.shadowLabel1.AutoSize = true;
            this.shadowLabel1.BackColor = System.Drawing.Color.Transparent;
            this.shadowLabel1.Location = new System.Drawing.Point(12, 71);
            this.shadowLabel1.Name = "shadowLabel1";
            this.shadowLabel1.Size = new System.Drawing.Size(103, 14);
            this.shadowLabel1.TabIndex = 1;
            this.shadowLabel1.Text = "Client Persistence";
            // 
            // _releaseVersionLabel
            // 
            this._releaseVersionLabel.AutoSize = true;
            this._releaseVersionLabel.BackColor = System.Drawing.Color.Transparent;
            this._releaseVersionLabel.Location = new System.Drawing.Point(12, 16);
            this._releaseVersionLabel.Name = "_releaseVersionLabel";
            this._releaseVersionLabel.Size = new System.Drawing.Size(92, 14);
            this._releaseVersionLabel.TabIndex = 1;
            this._releaseVersionLabel.Text = "&Release Version";
            // 
            // _licenseFileMapper
            // 
            this._licenseFileMapper.ObjectInstance = null;
            this._licenseFileMapper.ObjectSource = null;
            // 
            // LicenseFilePropertiesForm
            // 
            this.CancelButton = this._close;
            this.ClientSize = new System.Drawing.Size(286, 182);
            this.Name = "LicenseFilePropertiesForm";
            this.Text = "License File Properties";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            this.InfoTip.EndInit();
            this.ErrorProvider.EndInit();
            this.ErrorTips.EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._releaseVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		private void _generateCodeMasksOption_CheckedChanged(object sender, System.EventArgs e)
		{
			// Removing the entry, rather than storing "false", keeps a missing entry meaning that
			// masks are generated.
			if (_generateCodeMasksOption.Checked)
				_licenseFile.EditorState.Remove("DontRecalculateMasks");
			else
				_licenseFile.EditorState["DontRecalculateMasks"] = "true";
		}
	}
}
