using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class ValuesEditorForm : BaseDialog
	{
        private ValuesCollectionEditor _valuesEditor;
        private System.Windows.Forms.Button _ok;


        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand UltraDataBand40 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraDataColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraDataColumn63 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            this._ok = new System.Windows.Forms.Button();
            this._valuesEditor = new ValuesCollectionEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._valuesEditor)).BeginInit();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new System.Drawing.Point(0, 272);
            this.Footer.Size = new System.Drawing.Size(439, 37);
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._valuesEditor);
            this.Body.RenderGlass = true;
            this.Body.Size = new System.Drawing.Size(439, 271);
            // 
            // _ok
            // 
            this._ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(327, 6);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 0;
            this._ok.Text = "&Close";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _valuesEditor
            // 
            this._valuesEditor.AutoDelete = true;
            this._valuesEditor.AutoDeletePrompt = null;
            UltraDataColumn62.Header.VisiblePosition = 0;
            UltraDataColumn63.Header.VisiblePosition = 1;
            UltraDataBand40.Columns.AddRange(new object[] {
            UltraDataColumn62,
            UltraDataColumn63});
            this._valuesEditor.DisplayLayout.BandsSerializer.Add(UltraDataBand40);
            this._valuesEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this._valuesEditor.Location = new System.Drawing.Point(10, 16);
            this._valuesEditor.Name = "_valuesEditor";
            this._valuesEditor.NewPrompt = "New Value...";
            this._valuesEditor.PropertyName = "Name";
            this._valuesEditor.SelectedObject = null;
            this._valuesEditor.Size = new System.Drawing.Size(419, 245);
            this._valuesEditor.TabIndex = 0;
            // 
            // ValuesEditorForm
            // 
            this.AcceptButton = this._ok;
            this.CancelButton = this._ok;
            this.ClientSize = new System.Drawing.Size(439, 309);
            this.Name = "ValuesEditorForm";
            this.Text = "Values";
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._valuesEditor)).EndInit();
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
