/*
 * Lets the user pick which kind of new document to create. The constructor fills a collection
 * mapper with the registered document types that are flagged for the open/save lists. The grid
 * bound to that mapper shows each type's NewFileName and Description beside an icon column.
 * Pressing New, or double-clicking a cell, maps the selected row back to its DocumentType, stores
 * it and closes the dialog with OK, after which the caller reads DocumentType.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using Elrora.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using Toolbox = ZaltaVex.AppDom.v5.Toolbox;

using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
namespace ZaltaVex.Manager
{
    public class NewDocumentForm : BaseDialog
    {
        /// <summary>
        /// Stays null unless New succeeds with a row selected or a caller sets the property.
        /// </summary>
        private DocumentType _documentType;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.Button _new;
        private ZaltaVex.AppDom.v5.Grid _newDocumentList;
        private Elrora.Shared.CollectionMapper _newDocumentCollection;

        public NewDocumentForm()
        {
            InitializeComponent();

            // The additions sit between BeginUpdate and EndUpdate on the mapper, and types with
            // ShowInOpenFileSave false are left out of the list.
            _newDocumentCollection.BeginUpdate();
            foreach (DocumentType type in DomApplication.DocumentTypes)
            {
                if (type.ShowInOpenFileSave) _newDocumentCollection.Add(type);
            }
            _newDocumentCollection.EndUpdate();
       }

        public DocumentType DocumentType
        {
            get { return _documentType; }
            set { _documentType = value; }
        }

        private void _new_Click(object sender, EventArgs e)
        {
            // With no row selected, the dialog stays open and shows an error beside the grid.
            if (_newDocumentList.SelectedRow == null)
            {
                ShowError(_newDocumentList, "Please select the document type to create.");
                return;
            }
            else
            {
                // Grid rows hold the mapper's list objects, so GetRealObject turns one back into
                // its DocumentType. Setting DialogResult then closes the modal dialog.
                _documentType = _newDocumentCollection.GetRealObject(_newDocumentList.SelectedRow.ListObject) as DocumentType;
                DialogResult = DialogResult.OK;
            }
        }

        private void _newDocumentList_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            // A double-click takes the same path as New, including the no-selection check.
            _new_Click(_new, e);
        }

        private void _newDocumentList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[0].Columns[0].Header.Caption = "Document Type";
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            // Adds a disabled icon column whose default image is the generic icon. InitializeRow
            // then sets an image from the type's icon on each row's cell at index 0.
            UltraGridColumn iconColumn = Toolbox.AddColumn(e.Layout, true, "Icon", 0);
            iconColumn.Style = ColumnStyle.Default;
            iconColumn.CellActivation = Activation.Disabled;
            iconColumn.CellAppearance.Image = Icons.GetIconAt(CommonIconIndex.Generic16);
        }

        private void _newDocumentList_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            DocumentType type = _newDocumentCollection.GetRealObject(e.Row.ListObject) as DocumentType;
            e.Row.Cells[0].Appearance.Image = type.Icon.Value;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_newDocumentCollection", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NewFileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
            this._cancel = new System.Windows.Forms.Button();
            this._new = new System.Windows.Forms.Button();
            this._newDocumentList = new ZaltaVex.AppDom.v5.Grid();
            this._newDocumentCollection = new Elrora.Shared.CollectionMapper();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._newDocumentList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._newDocumentCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._new);
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Location = new System.Drawing.Point(0, 311);
            this.Footer.Size = new System.Drawing.Size(533, 37);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            this.Footer.Controls.SetChildIndex(this._new, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._newDocumentList);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(533, 246);
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(446, 6);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(80, 25);
            this._cancel.TabIndex = 2;
            this._cancel.Text = "&Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _new
            // 
            this._new.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._new.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._new.ForeColor = System.Drawing.SystemColors.ControlText;
            this._new.Location = new System.Drawing.Point(360, 6);
            this._new.Name = "_new";
            this._new.Size = new System.Drawing.Size(80, 25);
            this._new.TabIndex = 2;
            this._new.Text = "&New";
            this._new.UseVisualStyleBackColor = true;
            this._new.Click += new System.EventHandler(this._new_Click);
            // 
            // _newDocumentList
            // 
            this._newDocumentList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._newDocumentList.DataSource = this._newDocumentCollection;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 692;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this._newDocumentList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
            this._newDocumentList.DisplayLayout.Override.SelectedCellAppearance = appearance1;
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(241)))), ((int)(((byte)(195)))));
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(230)))), ((int)(((byte)(147)))));
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.GlassBottom37;
            appearance2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(197)))), ((int)(((byte)(123)))));
            this._newDocumentList.DisplayLayout.Override.SelectedRowAppearance = appearance2;
            this._newDocumentList.ListMode = true;
            this._newDocumentList.Location = new System.Drawing.Point(3, 6);
            this._newDocumentList.Name = "_newDocumentList";
            this._newDocumentList.SelectedObject = null;
            this._newDocumentList.Size = new System.Drawing.Size(527, 237);
            this._newDocumentList.TabIndex = 0;
            this._newDocumentList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._newDocumentList_InitializeLayout);
            this._newDocumentList.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._newDocumentList_InitializeRow);
            this._newDocumentList.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this._newDocumentList_DoubleClickCell);
            // 
            // _newDocumentCollection
            // 
            this._newDocumentCollection.CollectionType = typeof(ZaltaVex.AppDom.v5.DocumentType);
            this._newDocumentCollection.Name = "_newDocumentCollection";
            mappedProperty1.SourceProperty = "NewFileName";
            mappedProperty2.SourceProperty = "Description";
            this._newDocumentCollection.Properties.Add(mappedProperty1);
            this._newDocumentCollection.Properties.Add(mappedProperty2);
            this._newDocumentCollection.WrapperType = typeof(Elrora.Shared.GenericDataChangeWrapper);
            // 
            // NewDocumentForm
            // 
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(533, 348);
            this.MinimumSize = new System.Drawing.Size(300, 224);
            this.Name = "NewDocumentForm";
            this.SubTitle = "Select the new file type to create from the list";
            this.Text = "New File";
            this.Title = "New File";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._newDocumentList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._newDocumentCollection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
   }
}
