/*
 * Edits the license agreement resource address as the page added last to the license settings
 * host. A ResourceTextBox is registered with the inherited Mapper under EulaAddress.
 * UpdateFromLicense hands the current license to that text box each time the base class refreshes.
 * The box therefore always works against the license being edited, and receives null when there is
 * none.
 */
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class MiscSettingsEditorControl : LicenseSettingsEditorControl
	{
		private System.ComponentModel.IContainer components;
		private ZaltaVex.AppDom.v5.SizeableLabel sizeableLabel2;
		/// <summary>
		/// Text box for the EulaAddress value; it is also given the current license through
		/// UpdateFromLicense.
		/// </summary>
		private ResourceTextBox _eulaText;

		public MiscSettingsEditorControl ()
		{
			InitializeComponent();
		}

        public override string FeatureHelpUrl
        {
            get { return "Misc Properties.html"; }
        }

        protected override void UpdateFromLicense ()
        {
			base.UpdateFromLicense();
			// Runs after the empty base refresh, and passes null straight through when no license
			// is loaded.
			_eulaText.License = this.License;
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only one mapping is made here, and it names the source property but no control property,
		/// unlike the mappings on the other pages.
		/// </summary>
		private void InitializeComponent ()
		{
			Elrora.Shared.ObjectMapper.MapInfo mapInfo1 = new Elrora.Shared.ObjectMapper.MapInfo();
			this._eulaText = new ResourceTextBox();
			this.sizeableLabel2 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this.ControlSettingsHost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._eulaText)).BeginInit();
			this.SuspendLayout();
			// 
			// OptionsHeader
			// 
			this.OptionsHeader.Header = "Miscellaneous Properties";
			this.OptionsHeader.Size = new System.Drawing.Size(691, 29);
			// 
			// ControlSettingsHost
			// 
			this.ControlSettingsHost.Controls.Add(this._eulaText);
			this.ControlSettingsHost.Controls.Add(this.sizeableLabel2);
			this.ControlSettingsHost.Size = new System.Drawing.Size(671, 50);
			// 
			// _eulaText
			// 
			this._eulaText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._eulaText.IsSingleAddress = false;
			// The box starts without a license, and UpdateFromLicense supplies one once the page
			// is initialized.
			this._eulaText.License = null;
			this._eulaText.Limit = null;
			// The box starts at x 6 and is 662 wide, ending at 668 inside the 671-pixel host; its
			// top, left and right anchors let it widen along with the host.
			this._eulaText.Location = new System.Drawing.Point(6, 23);
			this._eulaText.Name = "_eulaText";
			mapInfo1.SourceProperty = "EulaAddress";
			this.Mapper.SetObjectMapping(this._eulaText, mapInfo1);
			this._eulaText.Size = new System.Drawing.Size(662, 23);
			this._eulaText.TabIndex = 5;
			// 
			// sizeableLabel2
			// 
			this.sizeableLabel2.AutoSize = true;
			// The label sits at y 0, and the box at y 23 with height 23 ends at 46, which fits
			// inside the host's 50-pixel height.
			this.sizeableLabel2.Location = new System.Drawing.Point(3, 0);
			this.sizeableLabel2.Name = "sizeableLabel2";
			this.sizeableLabel2.Size = new System.Drawing.Size(207, 14);
			// The label's tab index of 4 comes before the box's 5.
			this.sizeableLabel2.TabIndex = 4;
			this.sizeableLabel2.Text = "License agreement resource address";
			// 
			// MiscSettingsEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "MiscSettingsEditorControl";
			this.Size = new System.Drawing.Size(707, 120);
			this.Title = "Miscellaneous Properties";
			this.ControlSettingsHost.ResumeLayout(false);
			this.ControlSettingsHost.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._eulaText)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
