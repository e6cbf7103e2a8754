/*
 * A dialog that edits a StringCollection in place through a one-column grid. The constructor
 * copies each string into the CollectionMapper as a one-element row and optionally shows a notice.
 * The Close button clears the original collection, refills it from the mapper rows in grid order
 * and sets DialogResult to OK. Closing the dialog any other way leaves the collection as it was.
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class StringsEditorForm : BaseDialog
	{
        private CollectionMapper _stringsMapper;
        private Grid _stringsGrid;
		private StringCollection _collection;
        private Button _ok;

		public StringsEditorForm() 
        {
			InitializeComponent();
		}
		public StringsEditorForm(StringCollection strings, string notice)
			: this()
        {
			if (strings == null)
			   throw new ArgumentNullException("strings");
			
			_collection = strings;
			foreach (string s in strings)
               _stringsMapper.Add(new object[] { s });
		   
		   if (notice != null)
           {
               Notice.Visible = true;
               Notice.IsImportant = true;

			   // The notice is split at its first hyphen, so "Expired - renew now" gives the title
			   // "Expired" and the message "renew now". Without a hyphen the title is "Notice" and
			   // the whole string is the message.
			   int pos = notice.IndexOf('-');
			   if (pos == -1)
			   {
                   Notice.Title = "Notice";
                   Notice.Message = notice;
			   }
			   else
               {
                   Notice.Title = notice.Substring(0, pos).Trim();
                   Notice.Message = notice.Substring(pos + 1).Trim();
               }
           }
        }

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand UltraDataBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_stringsMapper", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraDataColumn58 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            CollectionMapper.MappedProperty MappedProperty61 = new CollectionMapper.MappedProperty();
            this._ok = new System.Windows.Forms.Button();
            this._stringsMapper = new Elrora.Shared.CollectionMapper();
            this._stringsGrid = new ZaltaVex.AppDom.v5.Grid();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._stringsMapper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._stringsGrid)).BeginInit();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new System.Drawing.Point(0, 322);
            this.Footer.Size = new System.Drawing.Size(538, 37);
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._stringsGrid);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(538, 252);
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(538, 64);
            // 
            // _ok
            // 
            this._ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(426, 6);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 3;
            this._ok.Text = "&Close";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _stringsMapper
            // 
            this._stringsMapper.Name = "_stringsMapper";
            MappedProperty61.Name = "Value";
            MappedProperty61.VirtualType = "System.String";
            this._stringsMapper.Properties.Add(MappedProperty61);
            // 
            // _stringsGrid
            // 
            this._stringsGrid.AutoDelete = true;
            this._stringsGrid.AutoDeletePrompt = null;
            this._stringsGrid.DataSource = this._stringsMapper;
            appearance46.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
            this._stringsGrid.DisplayLayout.Appearance = appearance46;
            UltraDataColumn58.Header.VisiblePosition = 0;
            UltraDataBand3.Columns.AddRange(new object[] {
            UltraDataColumn58});
            this._stringsGrid.DisplayLayout.BandsSerializer.Add(UltraDataBand3);
            this._stringsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance47.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            this._stringsGrid.DisplayLayout.Override.ActiveCellAppearance = appearance47;
            appearance48.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            appearance48.BackColor2 = System.Drawing.Color.FromArgb(255, 230, 147);
            appearance48.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalWithGlassTop50;
            appearance48.BorderColor = System.Drawing.Color.FromArgb(219, 197, 123);
            this._stringsGrid.DisplayLayout.Override.ActiveRowAppearance = appearance48;
            this._stringsGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance49.BackColor = System.Drawing.Color.FromArgb(231, 242, 255);
            appearance49.BackColor2 = System.Drawing.Color.FromArgb(201, 217, 237);
            appearance49.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance49.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
            appearance49.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this._stringsGrid.DisplayLayout.Override.HeaderAppearance = appearance49;
            this._stringsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance50.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            this._stringsGrid.DisplayLayout.Override.SelectedCellAppearance = appearance50;
            appearance51.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            appearance51.BackColor2 = System.Drawing.Color.FromArgb(255, 230, 147);
            appearance51.BackGradientStyle = Infragistics.Win.GradientStyle.GlassBottom20;
            appearance51.BorderColor = System.Drawing.Color.FromArgb(219, 197, 123);
            this._stringsGrid.DisplayLayout.Override.SelectedRowAppearance = appearance51;
            this._stringsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._stringsGrid.Location = new System.Drawing.Point(10, 16);
            this._stringsGrid.Name = "_stringsGrid";
            this._stringsGrid.SelectedObject = null;
            this._stringsGrid.Size = new System.Drawing.Size(518, 226);
            this._stringsGrid.TabIndex = 0;
            // 
            // StringsEditorForm
            // 
            this.ClientSize = new System.Drawing.Size(538, 359);
            this.Name = "StringsEditorForm";
            this.SubTitle = "Edit the string list, add, modify or remove items";
            this.Text = "Edit List";
            this.Title = "Edit List";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Notice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._stringsMapper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._stringsGrid)).EndInit();
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		private void _ok_Click(object sender, EventArgs e)
        {
			// Needs _collection, which only the two-argument constructor sets.
			_collection.Clear();
            foreach (object i in _stringsMapper)
            {
                object[] row = _stringsMapper.GetRealObject(i) as object[];
                // Each row is a one-element array whose only cell is the edited string.
                _collection.Add(row[0] as string);
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

	}
}
