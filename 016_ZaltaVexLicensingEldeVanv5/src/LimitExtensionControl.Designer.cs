namespace ZaltaVex.Licensing.EldeVan.v5
{
	partial class LimitExtensionControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this._limitSelect = new ZaltaVex.Licensing.EldeVan.v5.LimitSelectControl();
			this.SuspendLayout();
			// 
			// _limitSelect
			// 
			this._limitSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			appearance1.TextHAlignAsString = "Left";
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this._limitSelect.Appearance = appearance1;
			this._limitSelect.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonQuickAccessToolbar;
			this._limitSelect.FilterMessage = null;
			this._limitSelect.Location = new System.Drawing.Point(0, 0);
			this._limitSelect.Name = "_limitSelect";
			this._limitSelect.Size = new System.Drawing.Size(296, 24);
			this._limitSelect.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
			this._limitSelect.TabIndex = 0;
			this._limitSelect.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this._limitSelect.LimitChanged += new System.EventHandler(this._limitSelect_LimitChanged);
			// 
			// LimitExtensionControl
			// 
			this.Controls.Add(this._limitSelect);
			this.Name = "LimitExtensionControl";
			this.Size = new System.Drawing.Size(296, 65);
			this.ResumeLayout(false);
		}

		private LimitSelectControl _limitSelect;
	}
}
