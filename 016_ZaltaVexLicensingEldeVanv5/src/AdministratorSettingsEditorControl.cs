/*
 * Edits a license's administrator-approval options as one page of the license settings editor.
 * InitializeComponent builds a sentence-style row made of a label and a three-item combo box, then
 * an ASP.NET-only section with two tri-state check boxes. Each input is registered with the
 * inherited Mapper against a named license property. When the root object reports a change to
 * RequireAdminOnFirstRun, RootObjectChanged copies the edited license's value onto every license
 * in its license file, so that one setting matches across the file.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using Elrora.Shared;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class AdministratorSettingsEditorControl : LicenseSettingsEditorControl
	{
		private System.ComponentModel.IContainer components;
		private ZaltaVex.AppDom.v5.SizeableLabel label1;
		/// <summary>
		/// Its SelectedIndex is mapped to RequireAdminOnFirstRun, so an item's position in the list
		/// is the value that gets stored, not the item's text.
		/// </summary>
		private ZaltaVex.AppDom.v5.OfficeComboBox _adminSelect;
		private ZaltaVex.AppDom.v5.Controls.OfficeInheritedTriStateCheckBox officeInheritedTriStateCheckBox1;
		private ZaltaVex.AppDom.v5.Controls.OfficeInheritedTriStateCheckBox _skipFormsOption;
		private ZaltaVex.AppDom.v5.SizeableLabel sizeableLabel1;

		public AdministratorSettingsEditorControl ()
		{
			InitializeComponent();
		}

        public override string FeatureHelpUrl
        {
            get
            {
                return "Administrative Requirements.html";
            }
        }

		/// <summary>
		/// The base call runs first, and it refreshes the page through UpdateFromLicense before any
		/// copying below.
		/// </summary>
		protected override void RootObjectChanged (object sender, DataChangeEventArgs e)
		{
			base.RootObjectChanged(sender, e);
			// e.Name is compared with the exact, case-sensitive property name, so renaming the
			// property without updating this string silently stops the copy.
			if (e.Name=="RequireAdminOnFirstRun")
			{
				// Each license in the file is assigned the edited license's value one by one; with
				// three licenses in the file, all three end up with the same setting, and the
				// edited license receives its own value if it is in the list.
				foreach (SecureLicense lic in License.LicenseFile.Licenses)
					lic.RequireAdminOnFirstRun = License.RequireAdminOnFirstRun;
			}
		}

		/// <summary>
		/// Disposes the designer container when one exists, then lets the base class dispose its
		/// own resources.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout of the host and this control is suspended, and initialization of the InfoTip and
		/// combo box is held, until every property is set; they are resumed at the end.
		/// </summary>
		private void InitializeComponent ()
		{
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Elrora.Shared.ObjectMapper.MapInfo mapInfo1 = new Elrora.Shared.ObjectMapper.MapInfo();
			Elrora.Shared.ObjectMapper.MapInfo mapInfo2 = new Elrora.Shared.ObjectMapper.MapInfo();
			Elrora.Shared.ObjectMapper.MapInfo mapInfo3 = new Elrora.Shared.ObjectMapper.MapInfo();
			this.label1 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._adminSelect = new ZaltaVex.AppDom.v5.OfficeComboBox();
			this._skipFormsOption = new ZaltaVex.AppDom.v5.Controls.OfficeInheritedTriStateCheckBox();
			this.sizeableLabel1 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.officeInheritedTriStateCheckBox1 = new ZaltaVex.AppDom.v5.Controls.OfficeInheritedTriStateCheckBox();
			this.ControlSettingsHost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._adminSelect)).BeginInit();
			this.SuspendLayout();
			// 
			// OptionsHeader
			// 
			this.OptionsHeader.Header = "Administrative Requirements";
			this.OptionsHeader.Size = new System.Drawing.Size(691, 29);
			// 
			// ControlSettingsHost
			// 
			this.ControlSettingsHost.Controls.Add(this.officeInheritedTriStateCheckBox1);
			this.ControlSettingsHost.Controls.Add(this._skipFormsOption);
			this.ControlSettingsHost.Controls.Add(this.sizeableLabel1);
			this.ControlSettingsHost.Controls.Add(this.label1);
			this.ControlSettingsHost.Controls.Add(this._adminSelect);
			this.ControlSettingsHost.Size = new System.Drawing.Size(671, 113);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(194, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "The first time a license is validated";
			// 
			// _adminSelect
			// 
			this._adminSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			// Item order fixes what each index means: index 0 runs as the user, 1 requires
			// approval except for ASP.NET, 2 requires approval, so inserting or reordering items
			// changes what already-saved values mean.
			valueListItem1.DataValue = "run as the user";
			valueListItem2.DataValue = "require admin approval, except for ASP.NET";
			valueListItem3.DataValue = "require admin approval";
			this._adminSelect.Items.AddRange(new Infragistics.Win.ValueListItem[] {
				valueListItem1,
				valueListItem2,
				valueListItem3});
			this._adminSelect.Location = new System.Drawing.Point(203, 3);
			this._adminSelect.Name = "_adminSelect";
			// The mapping pairs the control property with the source property, so the displayed
			// strings can be reworded without affecting stored values.
			mapInfo1.ControlProperty = "SelectedIndex";
			mapInfo1.SourceProperty = "RequireAdminOnFirstRun";
			this.Mapper.SetObjectMapping(this._adminSelect, mapInfo1);
			this._adminSelect.Size = new System.Drawing.Size(273, 23);
			this._adminSelect.TabIndex = 1;
			// 
			// _skipFormsOption
			// 
			this._skipFormsOption.AutoSize = true;
			// Tab indexes run 0 to 4 down the page: label, combo box, section heading, this box,
			// then the credentials box.
			this._skipFormsOption.Location = new System.Drawing.Point(8, 69);
			this._skipFormsOption.Name = "_skipFormsOption";
			// Checked is tied to DisallowImpersonationForWeb, so this box's state follows that
			// license property.
			mapInfo2.ControlProperty = "Checked";
			mapInfo2.SourceProperty = "DisallowImpersonationForWeb";
			this.Mapper.SetObjectMapping(this._skipFormsOption, mapInfo2);
			this._skipFormsOption.Size = new System.Drawing.Size(337, 15);
			this._skipFormsOption.TabIndex = 3;
			this._skipFormsOption.TabStop = true;
			this._skipFormsOption.Text = "Require an admin to approve before allowing impersonation";
			// 
			// sizeableLabel1
			// 
			this.sizeableLabel1.AutoSize = true;
			this.sizeableLabel1.Bold = true;
			this.sizeableLabel1.Location = new System.Drawing.Point(3, 46);
			this.sizeableLabel1.Name = "sizeableLabel1";
			this.sizeableLabel1.Size = new System.Drawing.Size(245, 14);
			this.sizeableLabel1.TabIndex = 2;
			this.sizeableLabel1.Text = "Additional ASP.NET Only Requirements";
			// 
			// officeInheritedTriStateCheckBox1
			// 
			this.officeInheritedTriStateCheckBox1.AutoSize = true;
			this.officeInheritedTriStateCheckBox1.Location = new System.Drawing.Point(8, 91);
			this.officeInheritedTriStateCheckBox1.Name = "officeInheritedTriStateCheckBox1";
			// The credentials box follows the same pattern, tying Checked to
			// DemandAuthenticationForWeb.
			mapInfo3.ControlProperty = "Checked";
			mapInfo3.SourceProperty = "DemandAuthenticationForWeb";
			this.Mapper.SetObjectMapping(this.officeInheritedTriStateCheckBox1, mapInfo3);
			this.officeInheritedTriStateCheckBox1.Size = new System.Drawing.Size(123, 15);
			this.officeInheritedTriStateCheckBox1.TabIndex = 4;
			this.officeInheritedTriStateCheckBox1.TabStop = true;
			this.officeInheritedTriStateCheckBox1.Text = "Request credentials";
			// 
			// AdministratorSettingsEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AdministratorSettingsEditorControl";
			this.Size = new System.Drawing.Size(707, 183);
			this.Title = "Administrative Requirements";
			// The inner host resumes and lays out its children before the outer control resumes.
			this.ControlSettingsHost.ResumeLayout(false);
			this.ControlSettingsHost.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._adminSelect)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
