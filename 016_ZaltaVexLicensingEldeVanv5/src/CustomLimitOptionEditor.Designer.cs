namespace ZaltaVex.Licensing.EldeVan.v5
{
    partial class CustomLimitOptionEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("_customLimitCollection", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Load");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Assembly");
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty1 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty2 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty3 = new Elrora.Shared.CollectionMapper.MappedProperty();
            Elrora.Shared.CollectionMapper.MappedProperty mappedProperty4 = new Elrora.Shared.CollectionMapper.MappedProperty();
            this._customLimitList = new ZaltaVex.AppDom.v5.Grid();
            this._customLimitCollection = new Elrora.Shared.CollectionMapper();
            this._add = new Elrora.Shared.SkinnedButton();
            this._remove = new Elrora.Shared.SkinnedButton();
            ((System.ComponentModel.ISupportInitialize)this.InfoTip).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._customLimitList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._customLimitCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // _customLimitList
            // 
            this._customLimitList.AutoDeletePrompt = null;
            this._customLimitList.DataSource = this._customLimitCollection;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this._customLimitList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this._customLimitList.F2ToEdit = true;
            this._customLimitList.Location = new System.Drawing.Point(0, 0);
            this._customLimitList.Name = "_customLimitList";
            this._customLimitList.SelectedObject = null;
            this._customLimitList.Size = new System.Drawing.Size(438, 269);
            this._customLimitList.TabIndex = 0;
            this._customLimitList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._customLimitList_InitializeLayout);
            // 
            // _customLimitCollection
            // 
            this._customLimitCollection.AllowNew = false;
            this._customLimitCollection.AllowRemove = false;
            this._customLimitCollection.CollectionType = typeof(ZaltaVex.Licensing.EldeVan.v5.Settings.LicensingEldeVan.CustomLimit);
            this._customLimitCollection.Name = "_customLimitCollection";
            mappedProperty1.Name = "Load";
            mappedProperty1.SourceProperty = "ShowInGallery";
            mappedProperty2.SourceProperty = "Name";
            mappedProperty3.SourceProperty = "Type";
            mappedProperty4.SourceProperty = "Assembly";
            this._customLimitCollection.Properties.Add(mappedProperty1);
            this._customLimitCollection.Properties.Add(mappedProperty2);
            this._customLimitCollection.Properties.Add(mappedProperty3);
            this._customLimitCollection.Properties.Add(mappedProperty4);
            this._customLimitCollection.WrapperType = typeof(Elrora.Shared.GenericDataChangeWrapper);
            // 
            // _add
            // 
            this._add.Location = new System.Drawing.Point(0, 275);
            this._add.Name = "_add";
            this._add.Size = new System.Drawing.Size(80, 25);
            this._add.TabIndex = 1;
            this._add.Text = "Add...";
            this._add.UseVisualStyleBackColor = true;
            this._add.Click += new System.EventHandler(this._add_Click);
            // 
            // _remove
            // 
            this._remove.Location = new System.Drawing.Point(86, 275);
            this._remove.Name = "_remove";
            this._remove.Size = new System.Drawing.Size(80, 25);
            this._remove.TabIndex = 1;
            this._remove.Text = "Remove";
            this._remove.UseVisualStyleBackColor = true;
            this._remove.Click += new System.EventHandler(this._remove_Click);
            // 
            // CustomLimitOptionEditor
            // 
            this.Controls.Add(this._remove);
            this.Controls.Add(this._add);
            this.Controls.Add(this._customLimitList);
            this.Name = "CustomLimitOptionEditor";
            ((System.ComponentModel.ISupportInitialize)this.InfoTip).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._customLimitList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._customLimitCollection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ZaltaVex.AppDom.v5.Grid _customLimitList;
        private Elrora.Shared.CollectionMapper _customLimitCollection;
        private Elrora.Shared.SkinnedButton _add;
        private Elrora.Shared.SkinnedButton _remove;


    }
}
