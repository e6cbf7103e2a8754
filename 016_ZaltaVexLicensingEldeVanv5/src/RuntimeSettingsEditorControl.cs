/*
 * Provides the Runtime Settings panel of a license settings editor, where the inherited Mapper
 * binds controls to license properties: the runtime dropdown to Version, the checkbox to
 * HardFailureIfFormShown and the storage dropdown's index to SecureStorageRequirement. Format
 * turns the stored Version into its list item, and Parse turns a chosen item back into a Version.
 */
#region Using Directives

using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elrora.Shared;

#endregion Using Directives

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class RuntimeSettingsEditorControl : LicenseSettingsEditorControl
	{
		public RuntimeSettingsEditorControl()
		{
			InitializeComponent();

            // Adds release versions with the highest major first, labelled by major only, e.g.
            // major 5 shows as "5.x"; each item's DataValue is the Version that Format and Parse
            // use.
            foreach(var version in from x in SecureLicense.ReleaseVersions orderby x.Major descending select x)
                _runtimeSelect.Items.Add(version, string.Format("{0}.x", version.Major));
		}

		public override string FeatureHelpUrl
		{
			get { return "Runtime Settings.html"; }
		}

        private void Mapper_Parse(object sender, DataEventArgs e)
        {
            if (e.Property == "Version")
            {
                var ver = (Version)((ValueListItem)e.Value).DataValue;
                // Only choosing a version lower than the license's current one asks for
                // confirmation; declining cancels the parse.
                if (ver < License.Version && !Confirm("M_OlderVersion", "Saving in an older format may result in the loss of settings that apply only to the newer version. Are you sure you want to change?"))
                {
                    e.Cancel = true;
                    return;
                }
                // Replaces the selected list item with the Version it carries.
                e.Value = ver;
            }
        }

        private void Mapper_Format(object sender, DataEventArgs e)
        {
            if (e.Property == "Version")
                e.Value = _runtimeSelect.Items.ValueList.FindByDataValue(e.Value);
        }

	    protected override void UpdateFromLicense()
		{
			base.UpdateFromLicense();
			// The base refresh runs first, and the label is left unchanged when no license is
			// loaded.
			if (License == null) return;

			_skipFormsOption.Text = string.Format("Stop looking for licenses if '{0}' shows a form and fails validation.", License.Type);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            Elrora.Shared.ObjectMapper.MapInfo mapInfo1 = new Elrora.Shared.ObjectMapper.MapInfo();
            Elrora.Shared.ObjectMapper.MapInfo mapInfo2 = new Elrora.Shared.ObjectMapper.MapInfo();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Elrora.Shared.ObjectMapper.MapInfo mapInfo3 = new Elrora.Shared.ObjectMapper.MapInfo();
            this.label1 = new ZaltaVex.AppDom.v5.SizeableLabel();
            this._runtimeSelect = new ZaltaVex.AppDom.v5.OfficeComboBox();
            this._skipFormsOption = new ZaltaVex.AppDom.v5.Controls.OfficeInheritedTriStateCheckBox();
            this.sizeableLabel1 = new ZaltaVex.AppDom.v5.SizeableLabel();
            this.officeComboBox1 = new ZaltaVex.AppDom.v5.OfficeComboBox();
            this.ControlSettingsHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._runtimeSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.officeComboBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // OptionsHeader
            // 
            this.OptionsHeader.Header = "Runtime Settings";
            this.OptionsHeader.RoundBottom = false;
            this.OptionsHeader.Size = new System.Drawing.Size(691, 29);
            // 
            // ControlSettingsHost
            // 
            this.ControlSettingsHost.Controls.Add(this._skipFormsOption);
            this.ControlSettingsHost.Controls.Add(this.sizeableLabel1);
            this.ControlSettingsHost.Controls.Add(this.label1);
            this.ControlSettingsHost.Controls.Add(this.officeComboBox1);
            this.ControlSettingsHost.Controls.Add(this._runtimeSelect);
            this.ControlSettingsHost.Location = new System.Drawing.Point(18, 48);
            this.ControlSettingsHost.Size = new System.Drawing.Size(671, 94);
            this.ControlSettingsHost.TabIndex = 0;
            // 
            // Mapper
            // 
            this.Mapper.Format += new Elrora.Shared.DataHandler(this.Mapper_Format);
            this.Mapper.Parse += new Elrora.Shared.DataHandler(this.Mapper_Parse);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(209, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Minimum supported licensing runtime";
            // 
            // _runtimeSelect
            // 
            this._runtimeSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._runtimeSelect.Location = new System.Drawing.Point(218, 5);
            this._runtimeSelect.Name = "_runtimeSelect";
            mapInfo1.ControlProperty = "SelectedItem";
            mapInfo1.SourceProperty = "Version";
            this.Mapper.SetObjectMapping(this._runtimeSelect, mapInfo1);
            this._runtimeSelect.Size = new System.Drawing.Size(72, 23);
            this._runtimeSelect.TabIndex = 1;
            // 
            // _skipFormsOption
            // 
            this._skipFormsOption.AutoSize = true;
            this._skipFormsOption.Location = new System.Drawing.Point(6, 38);
            this._skipFormsOption.Name = "_skipFormsOption";
            mapInfo2.ControlProperty = "Checked";
            mapInfo2.SourceProperty = "HardFailureIfFormShown";
            this.Mapper.SetObjectMapping(this._skipFormsOption, mapInfo2);
            this._skipFormsOption.Size = new System.Drawing.Size(96, 15);
            this._skipFormsOption.TabIndex = 2;
            this._skipFormsOption.Text = "Stop looking...";
            // 
            // sizeableLabel1
            // 
            this.sizeableLabel1.AutoSize = true;
            this.sizeableLabel1.Location = new System.Drawing.Point(6, 67);
            this.sizeableLabel1.Name = "sizeableLabel1";
            this.sizeableLabel1.Size = new System.Drawing.Size(251, 14);
            this.sizeableLabel1.TabIndex = 17;
            this.sizeableLabel1.Text = "Secure storage on the end-user\'s machine is";
            // 
            // officeComboBox1
            // 
            this.officeComboBox1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem1.DataValue = "optional";
            valueListItem2.DataValue = "required, optional in ASP.NET";
            valueListItem3.DataValue = "required";
            this.officeComboBox1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.officeComboBox1.Location = new System.Drawing.Point(263, 63);
            this.officeComboBox1.Name = "officeComboBox1";
            mapInfo3.ControlProperty = "SelectedIndex";
            mapInfo3.SourceProperty = "SecureStorageRequirement";
            this.Mapper.SetObjectMapping(this.officeComboBox1, mapInfo3);
            this.officeComboBox1.Size = new System.Drawing.Size(198, 23);
            this.officeComboBox1.TabIndex = 3;
            // 
            // RuntimeSettingsEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.IsImportant = true;
            this.Name = "RuntimeSettingsEditorControl";
            this.Size = new System.Drawing.Size(707, 160);
            this.Title = "Runtime Settings";
            this.Controls.SetChildIndex(this.OptionsHeader, 0);
            this.Controls.SetChildIndex(this.ControlSettingsHost, 0);
            this.ControlSettingsHost.ResumeLayout(false);
            this.ControlSettingsHost.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._runtimeSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.officeComboBox1)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion Windows Form Designer generated code

        private IContainer components;
        private SizeableLabel label1;
        private OfficeComboBox _runtimeSelect;
        private ZaltaVex.AppDom.v5.Controls.OfficeInheritedTriStateCheckBox _skipFormsOption;
        private SizeableLabel sizeableLabel1;
        private OfficeComboBox officeComboBox1;
    }
}
