/*
 * Lets the user name the eight flags kept in a license's serial-number info. The constructor loads
 * eight rows of flag index and name into the collection mapper that feeds the grid. OK writes the
 * rows back to the license, and Default blanks every name in the grid without touching the
 * license.
 */
using System;
using System.Collections.Generic;
using ZaltaVex.Licensing.v5;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class FlagsEditorForm : BaseDialog
	{
		private readonly SecureLicense _license;
		private System.Windows.Forms.Button _ok;
		private Elrora.Shared.Skinning.SkinnedPanel skinnedPanel1;
		private ZaltaVex.AppDom.v5.SizeableLabel shadowLabel1;
		private Elrora.Shared.CollectionMapper _flagMapper;
		private ZaltaVex.AppDom.v5.Grid _flagList;
		private Elrora.Shared.SkinnedButton _default;
		private System.Windows.Forms.Button _cancel;

		public FlagsEditorForm()
		{
			this.InitializeComponent();
			this.ContextHelpAddress = "garrovel-help://DLXL/5/html/Reference/UI/Flags%20Edior%20Form.html";
		}

		public FlagsEditorForm(SecureLicense license)
			: this()
		{
			_license = license;

			// There are always eight rows. An index past the end of FlagNames gets a null name, so
			// with three names, rows 3 to 7 start blank.
			for(int lp=0;lp<8;lp++)
				_flagMapper.Add(new object[] { lp, license.SerialNumberInfo.FlagNames.Count > lp ? license.SerialNumberInfo.FlagNames[lp] : null});
		}

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_flagMapper", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Flag");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
			Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
			this._cancel = new System.Windows.Forms.Button();
			this._ok = new System.Windows.Forms.Button();
			this.skinnedPanel1 = new Elrora.Shared.Skinning.SkinnedPanel();
			this._flagList = new ZaltaVex.AppDom.v5.Grid();
			this._flagMapper = new Elrora.Shared.CollectionMapper();
			this.shadowLabel1 = new ZaltaVex.AppDom.v5.SizeableLabel();
			this._default = new Elrora.Shared.SkinnedButton();
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
			this.Footer.SuspendLayout();
			this.Body.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
			this.skinnedPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._flagList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._flagMapper)).BeginInit();
			this.SuspendLayout();
			// 
			// Footer
			// 
			this.Footer.Controls.Add(this._ok);
			this.Footer.Controls.Add(this._cancel);
			this.Footer.Location = new System.Drawing.Point(0, 272);
			this.Footer.Size = new System.Drawing.Size(439, 37);
			this.Footer.Controls.SetChildIndex(this._cancel, 0);
			this.Footer.Controls.SetChildIndex(this._ok, 0);
			// 
			// Body
			// 
			this.Body.Controls.Add(this._default);
			this.Body.Controls.Add(this.shadowLabel1);
			this.Body.Controls.Add(this.skinnedPanel1);
			this.Body.RenderGlass = true;
			this.Body.Size = new System.Drawing.Size(439, 266);
			// 
			// Notice
			// 
			this.Notice.Location = new System.Drawing.Point(0, 1);
			this.Notice.Message = "Use the new Feature Limit for added control.";
			this.Notice.NoticeIcon = Properties.Resources.Info;
			this.Notice.Size = new System.Drawing.Size(439, 37);
			this.Notice.Title = "Notice";
			this.Notice.Visible = true;
			// 
			// _cancel
			// 
			this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cancel.Location = new System.Drawing.Point(332, 6);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(100, 25);
			this._cancel.TabIndex = 0;
			this._cancel.Text = "&Cancel";
			this._cancel.UseVisualStyleBackColor = true;
			// 
			// _ok
			// 
			this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ok.Location = new System.Drawing.Point(226, 6);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size(100, 25);
			this._ok.TabIndex = 0;
			this._ok.Text = "O&K";
			this._ok.UseVisualStyleBackColor = true;
			this._ok.Click += new System.EventHandler(this._ok_Click);
			// 
			// skinnedPanel1
			// 
			this.skinnedPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.skinnedPanel1.BackColor = System.Drawing.Color.Transparent;
			this.skinnedPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.skinnedPanel1.Controls.Add(this._flagList);
			this.skinnedPanel1.Location = new System.Drawing.Point(142, 9);
			this.skinnedPanel1.Name = "skinnedPanel1";
			this.skinnedPanel1.Size = new System.Drawing.Size(292, 249);
			this.skinnedPanel1.TabIndex = 0;
			// 
			// _flagList
			// 
			this._flagList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._flagList.AutoDeletePrompt = null;
			this._flagList.DataSource = this._flagMapper;
			appearance1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
			this._flagList.DisplayLayout.Appearance = appearance1;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1,
			ultraGridColumn2});
			this._flagList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this._flagList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this._flagList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
			this._flagList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
			appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(255)))));
			appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(237)))));
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
			appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this._flagList.DisplayLayout.Override.HeaderAppearance = appearance2;
			this._flagList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			this._flagList.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this._flagList.Location = new System.Drawing.Point(13, 14);
			this._flagList.Name = "_flagList";
			this._flagList.SelectedObject = null;
			this._flagList.Size = new System.Drawing.Size(265, 218);
			this._flagList.TabIndex = 0;
			this._flagList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._flagList_InitializeLayout);
			// 
			// _flagMapper
			// 
			this._flagMapper.Name = "_flagMapper";
			mappedProperty1.Name = "Flag";
			mappedProperty1.VirtualType = "System.Int32";
			mappedProperty2.Name = "Name";
			mappedProperty2.VirtualType = "System.String";
			this._flagMapper.Properties.Add(mappedProperty1);
			this._flagMapper.Properties.Add(mappedProperty2);
			// 
			// shadowLabel1
			// 
			this.shadowLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.shadowLabel1.BackColor = System.Drawing.Color.Transparent;
			this.shadowLabel1.Cursor = System.Windows.Forms.Cursors.Default;
			this.shadowLabel1.Location = new System.Drawing.Point(13, 9);
			this.shadowLabel1.Name = "shadowLabel1";
			this.shadowLabel1.Size = new System.Drawing.Size(122, 249);
			this.shadowLabel1.TabIndex = 1;
			this.shadowLabel1.Text = "Serial numbers can have up to 8 true/false values embedded in them. You can name these flags for easy use within code.";
			// 
			// _default
			// 
			this._default.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._default.Location = new System.Drawing.Point(36, 224);
			this._default.Name = "_default";
			this._default.Size = new System.Drawing.Size(100, 25);
			this._default.TabIndex = 0;
			this._default.Text = "&Default";
			this._default.UseVisualStyleBackColor = true;
			this._default.Click += new System.EventHandler(this._default_Click);
			// 
			// FlagsEditorForm
			// 
			this.AcceptButton = this._ok;
			this.CancelButton = this._cancel;
			this.ClientSize = new System.Drawing.Size(439, 309);
			this.Name = "FlagsEditorForm";
			this.Text = "Serial Number Flags Editor";
			((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
			this.Footer.ResumeLayout(false);
			this.Body.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
			this.skinnedPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._flagList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._flagMapper)).EndInit();
			this.ResumeLayout(false);
		}

		private void _flagList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			this._flagList.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
			// Column 0 holds the flag index, so it is read-only and only names can be edited.
			e.Layout.Bands[0].Columns[0].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		}

		private void _ok_Click(object sender, EventArgs e)
		{
			_license.SerialNumberInfo.FlagNames.Clear();

			// Holds the index of the last named row, or -1 if every row is blank.
			int last = -1;
			for (int lp = 0; lp < _flagMapper.Count; lp++)
			{
				object[] values = _flagMapper.GetRealObject(_flagMapper[lp]) as object[];
				string val = values[1] as string;
				// A blank name becomes a placeholder built from its index, so row 2 is stored as
				// "F2" and later names keep their positions.
				if (val != null && val.Length > 0)
					last = lp;
				else
					val = "F" + lp;
				_license.SerialNumberInfo.FlagNames.Add(val);
			}

			// If no row was named, the license is left with no names at all rather than only
			// placeholders.
			if (last == -1)
				_license.SerialNumberInfo.FlagNames.Clear();

			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void _default_Click(object sender, EventArgs e)
		{
			_flagMapper.BeginUpdate();
			foreach (object mapped in (System.Collections.IEnumerable)_flagMapper)
			{
				object[] values = _flagMapper.GetRealObject(mapped) as object[];
				// This writes into the mapper's backing arrays, so the license changes only if OK
				// is pressed afterwards.
				values[1] = null;
			}
			_flagMapper.EndUpdate();
		}
	}
}
