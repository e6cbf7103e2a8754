/*
 * Shows a choice between the easy and advanced license editors and records it. Both buttons carry
 * DialogResult OK, so a click runs its handler and then closes the dialog. Each handler saves
 * whether to keep asking and which editor is the default, then sets the flag the caller reads
 * through UseAdvanced afterward. The advanced button is also the CancelButton, so Escape takes the
 * advanced path and saves those settings too.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
	using System;
	using ZaltaVex.AppDom.v5;

	public class LicenseEditorFirstTimeForm : BaseDialog
	{
		#region Designer Generated Code
		
		private System.Windows.Forms.CheckBox _letMeChooseOption;
		private Elrora.Shared.ShadowLabel shadowLabel1;
		private Elrora.Shared.ShadowLabel shadowLabel6;
		private Elrora.Shared.ShadowLabel shadowLabel8;
		private Elrora.Shared.ShadowLabel shadowLabel4;
		private Elrora.Shared.ShadowLabel shadowLabel2;
		private Elrora.Shared.ShadowLabel shadowLabel10;
		private Elrora.Shared.ShadowLabel shadowLabel9;
		private Elrora.Shared.ShadowLabel shadowLabel11;
		private System.Windows.Forms.CheckBox _unlockBySerialOption;
		private Elrora.Shared.SkinnedButton _easy;
		private Elrora.Shared.SkinnedButton _advanced;
		#endregion
		/// <summary>
		/// Stays false unless the advanced button is clicked.
		/// </summary>
		private bool _useAdvanced;

		public LicenseEditorFirstTimeForm()
		{
			InitializeComponent();
			ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Editor%20Style%20Form.html";
			// Starts checked, so the saved setting keeps asking unless the user clears the box.
			this._letMeChooseOption.Checked = true;
			this._easy.Font = GetFont(Elrora.Shared.SizeableFontSize.Size12, false, true);
			this._advanced.Font = GetFont(Elrora.Shared.SizeableFontSize.Size12, false, true);
		}
		#region Designer Generated Code
		private void InitializeComponent()
		{
            Elrora.Shared.Skin skin1 = new Elrora.Shared.Skin();
            Elrora.Shared.DropShadow dropShadow1 = new Elrora.Shared.DropShadow();
            Elrora.Shared.Skin skin2 = new Elrora.Shared.Skin();
            Elrora.Shared.DropShadow dropShadow2 = new Elrora.Shared.DropShadow();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseEditorFirstTimeForm));
            this._advanced = new Elrora.Shared.SkinnedButton();
            this.shadowLabel11 = new Elrora.Shared.ShadowLabel();
            this.shadowLabel4 = new Elrora.Shared.ShadowLabel();
            this.shadowLabel2 = new Elrora.Shared.ShadowLabel();
            this.shadowLabel1 = new Elrora.Shared.ShadowLabel();
            this.shadowLabel10 = new Elrora.Shared.ShadowLabel();
            this.shadowLabel9 = new Elrora.Shared.ShadowLabel();
            this.shadowLabel6 = new Elrora.Shared.ShadowLabel();
            this.shadowLabel8 = new Elrora.Shared.ShadowLabel();
            this._letMeChooseOption = new System.Windows.Forms.CheckBox();
            this._unlockBySerialOption = new System.Windows.Forms.CheckBox();
            this._easy = new Elrora.Shared.SkinnedButton();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            this.InfoTip.BeginInit();
            this.ErrorProvider.BeginInit();
            this.ErrorTips.BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._letMeChooseOption);
            this.Footer.Location = new System.Drawing.Point(0, 197);
            this.Footer.Size = new System.Drawing.Size(613, 37);
            this.Footer.Controls.SetChildIndex(this._letMeChooseOption, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this.shadowLabel1);
            this.Body.Controls.Add(this.shadowLabel2);
            this.Body.Controls.Add(this._easy);
            this.Body.Controls.Add(this.shadowLabel11);
            this.Body.Controls.Add(this._advanced);
            this.Body.Controls.Add(this.shadowLabel4);
            this.Body.Controls.Add(this.shadowLabel8);
            this.Body.Controls.Add(this.shadowLabel6);
            this.Body.Controls.Add(this.shadowLabel10);
            this.Body.Controls.Add(this.shadowLabel9);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(613, 132);
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(613, 64);
            // 
            // _advanced
            // 
            this._advanced.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._advanced.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.AdvancedIcon;
            this._advanced.Location = new System.Drawing.Point(313, 19);
            this._advanced.Name = "_advanced";
            this._advanced.Size = new System.Drawing.Size(82, 82);
            skin1.EdgeBottomHeight = 4;
            skin1.EdgeLeftWidth = 6;
            skin1.EdgeRightWidth = 6;
            skin1.EdgeTopHeight = 4;
            skin1.FlatImage = null;
            skin1.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.SkinnedButton_Prompt;
            dropShadow1.OffsetY = 0;
            dropShadow1.Opacity = 32;
            dropShadow1.Size = 2;
            dropShadow1.Visible = false;
            skin1.Shadow = dropShadow1;
            skin1.TextColor = System.Drawing.Color.Black;
            this._advanced.Skin = skin1;
            this._advanced.TabIndex = 0;
            this._advanced.Text = "&Advanced";
            this._advanced.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._advanced.UseVisualStyleBackColor = false;
            this._advanced.Click += new System.EventHandler(this._advanced_Click);
            // 
            // shadowLabel11
            // 
            this.shadowLabel11.BackColor = System.Drawing.Color.Transparent;
            this.shadowLabel11.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Bullet;
            this.shadowLabel11.Location = new System.Drawing.Point(104, 82);
            this.shadowLabel11.Name = "shadowLabel11";
            this.shadowLabel11.Size = new System.Drawing.Size(203, 18);
            this.shadowLabel11.TabIndex = 0;
            this.shadowLabel11.Text = "Switch to Advanced at any time";
            // 
            // shadowLabel4
            // 
            this.shadowLabel4.BackColor = System.Drawing.Color.Transparent;
            this.shadowLabel4.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Bullet;
            this.shadowLabel4.Location = new System.Drawing.Point(104, 62);
            this.shadowLabel4.Name = "shadowLabel4";
            this.shadowLabel4.Size = new System.Drawing.Size(203, 18);
            this.shadowLabel4.TabIndex = 0;
            this.shadowLabel4.Text = "Complete license in 5 minutes";
            // 
            // shadowLabel2
            // 
            this.shadowLabel2.BackColor = System.Drawing.Color.Transparent;
            this.shadowLabel2.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Bullet;
            this.shadowLabel2.Location = new System.Drawing.Point(104, 42);
            this.shadowLabel2.Name = "shadowLabel2";
            this.shadowLabel2.Size = new System.Drawing.Size(203, 18);
            this.shadowLabel2.TabIndex = 0;
            this.shadowLabel2.Text = "Common licenses rules built in";
            // 
            // shadowLabel1
            // 
            this.shadowLabel1.BackColor = System.Drawing.Color.Transparent;
            this.shadowLabel1.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Bullet;
            this.shadowLabel1.Location = new System.Drawing.Point(104, 22);
            this.shadowLabel1.Name = "shadowLabel1";
            this.shadowLabel1.Size = new System.Drawing.Size(203, 18);
            this.shadowLabel1.TabIndex = 0;
            this.shadowLabel1.Text = "Easy to use";
            // 
            // shadowLabel10
            // 
            this.shadowLabel10.BackColor = System.Drawing.Color.Transparent;
            this.shadowLabel10.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Bullet;
            this.shadowLabel10.Location = new System.Drawing.Point(401, 83);
            this.shadowLabel10.Name = "shadowLabel10";
            this.shadowLabel10.Size = new System.Drawing.Size(203, 18);
            this.shadowLabel10.TabIndex = 0;
            this.shadowLabel10.Text = "Cannot switch to Easy Editor";
            // 
            // shadowLabel9
            // 
            this.shadowLabel9.BackColor = System.Drawing.Color.Transparent;
            this.shadowLabel9.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Bullet;
            this.shadowLabel9.Location = new System.Drawing.Point(401, 62);
            this.shadowLabel9.Name = "shadowLabel9";
            this.shadowLabel9.Size = new System.Drawing.Size(203, 18);
            this.shadowLabel9.TabIndex = 0;
            this.shadowLabel9.Text = "Custom rules for each edition";
            // 
            // shadowLabel6
            // 
            this.shadowLabel6.BackColor = System.Drawing.Color.Transparent;
            this.shadowLabel6.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Bullet;
            this.shadowLabel6.Location = new System.Drawing.Point(401, 22);
            this.shadowLabel6.Name = "shadowLabel6";
            this.shadowLabel6.Size = new System.Drawing.Size(203, 18);
            this.shadowLabel6.TabIndex = 0;
            this.shadowLabel6.Text = "No limit to what you can design";
            // 
            // shadowLabel8
            // 
            this.shadowLabel8.BackColor = System.Drawing.Color.Transparent;
            this.shadowLabel8.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.Bullet;
            this.shadowLabel8.Location = new System.Drawing.Point(401, 42);
            this.shadowLabel8.Name = "shadowLabel8";
            this.shadowLabel8.Size = new System.Drawing.Size(203, 18);
            this.shadowLabel8.TabIndex = 0;
            this.shadowLabel8.Text = "Use all 35 limits";
            // 
            // _letMeChooseOption
            // 
            this._letMeChooseOption.AutoSize = true;
            this._letMeChooseOption.BackColor = System.Drawing.Color.Transparent;
            this._letMeChooseOption.Location = new System.Drawing.Point(343, 10);
            this._letMeChooseOption.Name = "_letMeChooseOption";
            this._letMeChooseOption.Size = new System.Drawing.Size(255, 19);
            this._letMeChooseOption.TabIndex = 1;
            this._letMeChooseOption.Text = "Ask me each time I create a new license";
            this._letMeChooseOption.UseVisualStyleBackColor = false;
            // 
            // _unlockBySerialOption
            // 
            this._unlockBySerialOption.Location = new System.Drawing.Point(0, 0);
            this._unlockBySerialOption.Name = "_unlockBySerialOption";
            this._unlockBySerialOption.Size = new System.Drawing.Size(104, 24);
            this._unlockBySerialOption.TabIndex = 0;
            // 
            // _easy
            // 
            this._easy.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._easy.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.EasyIcon;
            this._easy.Location = new System.Drawing.Point(16, 19);
            this._easy.Name = "_easy";
            this._easy.Size = new System.Drawing.Size(82, 82);
            skin2.EdgeBottomHeight = 4;
            skin2.EdgeLeftWidth = 6;
            skin2.EdgeRightWidth = 6;
            skin2.EdgeTopHeight = 4;
            skin2.FlatImage = null;
            skin2.Image = global::ZaltaVex.Licensing.EldeVan.v5.Properties.Resources.SkinnedButton_Prompt;
            dropShadow2.OffsetY = 0;
            dropShadow2.Opacity = 32;
            dropShadow2.Size = 2;
            skin2.Shadow = dropShadow2;
            skin2.TextColor = System.Drawing.Color.Black;
            this._easy.Skin = skin2;
            this._easy.TabIndex = 0;
            this._easy.Text = "&Easy";
            this._easy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._easy.UseVisualStyleBackColor = true;
            this._easy.Click += new System.EventHandler(this._easy_Click);
            // 
            // LicenseEditorFirstTimeForm
            // 
            this.CancelButton = this._advanced;
            this.ClientSize = new System.Drawing.Size(613, 234);
            this.Name = "LicenseEditorFirstTimeForm";
            this.SubTitle = "Select the editor style you would like to use when editing licenses";
            this.Text = "Select Your Editor Style";
            this.Title = "Select Your Editor Style";
            this.Footer.ResumeLayout(false);
            this.Footer.PerformLayout();
            this.Body.ResumeLayout(false);
            this.InfoTip.EndInit();
            this.ErrorProvider.EndInit();
            this.ErrorTips.EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		[System.ComponentModel.DefaultValue(false)]
		public bool UseAdvanced
		{
			get
			{
				return _useAdvanced;
			}
			set
			{
				_useAdvanced = value;
			}
		}

		private void _advanced_Click(object sender, System.EventArgs e)
		{
			Settings.LicensingEldeVan.PickEditorType = _letMeChooseOption.Checked;
			Settings.LicensingEldeVan.AdvancedEditorIsDefault = true;
			_useAdvanced = true;
		}

		private void _easy_Click(object sender, System.EventArgs e)
		{
			Settings.LicensingEldeVan.PickEditorType = _letMeChooseOption.Checked;
			Settings.LicensingEldeVan.AdvancedEditorIsDefault = false;
			_useAdvanced = false;
		}
	}
}
