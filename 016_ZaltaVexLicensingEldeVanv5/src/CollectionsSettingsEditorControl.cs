/*
 * Shows a row of four buttons, each opening a modal editor over one of the current license's
 * collections. Three of them open named-value collections through ValuesEditorForm, and the fourth
 * opens the component class list through StringsEditorForm. The base class calls UpdateFromLicense
 * when the page is initialized and after each root-object change; here that call decides whether
 * the Components button is shown. Every click handler creates its form, shows it owned by this
 * control, and disposes it when the dialog closes.
 */
using System;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class CollectionsSettingsEditorControl : LicenseSettingsEditorControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Button for the components collection; UpdateFromLicense hides it for licenses that have
		/// no entries and are not version v3_0.
		/// </summary>
		private Elrora.Shared.SkinnedButton _components;
		private Elrora.Shared.SkinnedButton _registrationInfo;
		private Elrora.Shared.SkinnedButton _metaValues;
		private Elrora.Shared.SkinnedButton _secureValues;

		public CollectionsSettingsEditorControl ()
		{
			InitializeComponent();
		}

		private void _components_Click (object sender, EventArgs e)
		{
			// The message passed to the form marks the collection as obsolete and points to the
			// Type limit, while the list itself is still passed so existing entries stay
			// reachable.
			using (StringsEditorForm frm = new StringsEditorForm(License.Classes, "The components collection is obsolete. Use the Type limit instead."))
				frm.ShowDialog(this);
		}

        public override string FeatureHelpUrl
        {
            get { return "Collections Settings.html"; }
        }

        protected override void UpdateFromLicense ()
        {
			base.UpdateFromLicense();
			// With no license it returns before touching the button, so the button keeps whatever
			// visibility it had from the previous license or from the designer.
			if (License == null)
				return;
			// A license of another version with zero classes hides the button, while the same
			// license with one class shows it; a v3_0 license shows it even when empty.
			_components.Visible = License.Classes.Count > 0 || License.Version == SecureLicense.v3_0;
        }

		private void _secureValues_Click (object sender, EventArgs e)
		{
			// The using block disposes the form once ShowDialog returns, whether the user accepted
			// or cancelled.
			using (ValuesEditorForm frm = new ValuesEditorForm(License.Values))
				frm.ShowDialog(this);
		}

		/// <summary>
		/// The meta values and registration info buttons follow the same pattern, each over its own
		/// license collection.
		/// </summary>
		private void _metaValues_Click (object sender, EventArgs e)
		{
			using (ValuesEditorForm frm = new ValuesEditorForm(License.MetaValues))
				frm.ShowDialog(this);
		}

		private void _registrationInfo_Click (object sender, EventArgs e)
		{
			using (ValuesEditorForm frm = new ValuesEditorForm(License.RegistrationInfo))
				frm.ShowDialog(this);
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent ()
		{
			this._secureValues = new Elrora.Shared.SkinnedButton();
			this._metaValues = new Elrora.Shared.SkinnedButton();
			this._registrationInfo = new Elrora.Shared.SkinnedButton();
			this._components = new Elrora.Shared.SkinnedButton();
			this.ControlSettingsHost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			this.SuspendLayout();
			// 
			// OptionsHeader
			// 
			this.OptionsHeader.Header = "Named Value Collections";
			this.OptionsHeader.Size = new System.Drawing.Size(691, 29);
			// 
			// ControlSettingsHost
			// 
			this.ControlSettingsHost.Controls.Add(this._components);
			this.ControlSettingsHost.Controls.Add(this._registrationInfo);
			this.ControlSettingsHost.Controls.Add(this._metaValues);
			this.ControlSettingsHost.Controls.Add(this._secureValues);
			this.ControlSettingsHost.Size = new System.Drawing.Size(671, 30);
			// 
			// _secureValues
			// 
			this._secureValues.Location = new System.Drawing.Point(3, 3);
			this._secureValues.Name = "_secureValues";
			// Buttons are 120 pixels wide with a 6-pixel gap, so the next one starts at 3 + 120 +
			// 6 = 129, and the last two at 255 and 381.
			this._secureValues.Size = new System.Drawing.Size(120, 23);
			this._secureValues.TabIndex = 0;
			this._secureValues.Text = "Secure Values";
			this._secureValues.UseVisualStyleBackColor = true;
			this._secureValues.Click += new System.EventHandler(this._secureValues_Click);
			// 
			// _metaValues
			// 
			this._metaValues.Location = new System.Drawing.Point(129, 3);
			this._metaValues.Name = "_metaValues";
			this._metaValues.Size = new System.Drawing.Size(120, 23);
			this._metaValues.TabIndex = 1;
			this._metaValues.Text = "Meta Values";
			this._metaValues.UseVisualStyleBackColor = true;
			this._metaValues.Click += new System.EventHandler(this._metaValues_Click);
			// 
			// _registrationInfo
			// 
			this._registrationInfo.Location = new System.Drawing.Point(255, 3);
			this._registrationInfo.Name = "_registrationInfo";
			this._registrationInfo.Size = new System.Drawing.Size(120, 23);
			this._registrationInfo.TabIndex = 2;
			this._registrationInfo.Text = "Registration Info";
			this._registrationInfo.UseVisualStyleBackColor = true;
			this._registrationInfo.Click += new System.EventHandler(this._registrationInfo_Click);
			// 
			// _components
			// 
			this._components.Location = new System.Drawing.Point(381, 3);
			this._components.Name = "_components";
			this._components.Size = new System.Drawing.Size(120, 23);
			this._components.TabIndex = 3;
			this._components.Text = "Components";
			this._components.UseVisualStyleBackColor = true;
			this._components.Click += new System.EventHandler(this._components_Click);
			// 
			// CollectionsSettingsEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "CollectionsSettingsEditorControl";
			this.Size = new System.Drawing.Size(707, 100);
			this.Title = "Named Value Collections";
			this.ControlSettingsHost.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
