/*
 * Shows a modal dialog for choosing which of a FeatureLimit's options are enabled. The grid is
 * bound to a CollectionMapper whose rows are indices into limit.Names. Ticking a row changes
 * limit.Features directly. The constructor saves the original flags so Cancel can put them back.
 */
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class PickFeaturesForm : BaseDialog
    {
        /// <summary>
        /// Rows must be added after InitializeComponent creates the mapper. Features is copied
        /// before any edit can change it.
        /// </summary>
        public PickFeaturesForm(FeatureLimit limit, string itemName)
        {
            this.InitializeComponent();

            this._limit = limit;
            this._itemName = itemName;

            for (var i = 0; i < limit.Names.Count; i++)
                this._featuresCollection.Add(i);
            this._features = limit.Features;

            // itemName sets the wording; for "Feature" the subtitle reads "Select the features to
            // enable."
            this.SubTitle = $"Select the {itemName.ToLowerInvariant()}s to enable.";
            this.Text = "Pick " + itemName + "s";
            this.Title = this.Text;
        }

        private Button _cancel;
        private Button _ok;
        private CollectionMapper _featuresCollection;
        private ZaltaVex.AppDom.v5.Grid _featuresList;

        private void InitializeComponent()
        {
            var _keysCollection_Band_0 = new UltraGridBand("_keysCollection", -1);
            var Enabled = new UltraGridColumn("Enabled");
            var Name = new UltraGridColumn("Feature");
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var enabledProp = new CollectionMapper.MappedProperty();
            var nameProp = new CollectionMapper.MappedProperty();

            this._featuresList = new ZaltaVex.AppDom.v5.Grid();
            this._featuresCollection = new CollectionMapper();
            this._cancel = new System.Windows.Forms.Button();
            this._ok = new System.Windows.Forms.Button();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.InfoTip).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ErrorProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ErrorTips).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._featuresList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._featuresCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this._cancel);
            this.Footer.Controls.Add(this._ok);
            this.Footer.Location = new System.Drawing.Point(0, 293);
            this.Footer.Size = new System.Drawing.Size(497, 37);
            this.Footer.Controls.SetChildIndex(this._ok, 0);
            this.Footer.Controls.SetChildIndex(this._cancel, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this._featuresList);
            this.Body.Location = new System.Drawing.Point(0, 65);
            this.Body.Size = new System.Drawing.Size(497, 228);
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Size = new System.Drawing.Size(497, 64);
            // 
            // _featuresList
            // 
            this._featuresList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._featuresList.AutoDeletePrompt = null;
            this._featuresList.DataSource = this._featuresCollection;
            // 
            // Enabled
            // 
            Enabled.Header.VisiblePosition = 0;
            // 
            // Name
            // 
            Name.Header.VisiblePosition = 1;
            // 
            // _keysCollection_Band_0
            // 
            _keysCollection_Band_0.Columns.AddRange(new object[] {
            Enabled,
            Name});
            this._featuresList.DisplayLayout.BandsSerializer.Add(_keysCollection_Band_0);
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            this._featuresList.DisplayLayout.Override.ActiveCellAppearance = appearance1;
            appearance2.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(255, 230, 147);
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.Color.FromArgb(219, 197, 123);
            this._featuresList.DisplayLayout.Override.ActiveRowAppearance = appearance2;
            this._featuresList.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this._featuresList.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            appearance3.BackColor = System.Drawing.Color.FromArgb(231, 242, 255);
            appearance3.BackColor2 = System.Drawing.Color.FromArgb(201, 217, 237);
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.BorderColor = System.Drawing.Color.FromArgb(141, 178, 227);
            appearance3.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this._featuresList.DisplayLayout.Override.HeaderAppearance = appearance3;
            appearance4.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            this._featuresList.DisplayLayout.Override.SelectedCellAppearance = appearance4;
            appearance5.BackColor = System.Drawing.Color.FromArgb(255, 241, 195);
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(255, 230, 147);
            appearance5.BorderColor = System.Drawing.Color.FromArgb(219, 197, 123);
            this._featuresList.DisplayLayout.Override.SelectedRowAppearance = appearance5;
            this._featuresList.Location = new System.Drawing.Point(7, 7);
            this._featuresList.Name = "_featuresList";
            this._featuresList.SelectedObject = null;
            this._featuresList.Size = new System.Drawing.Size(481, 212);
            this._featuresList.TabIndex = 0;
            this._featuresList.InitializeLayout += this._featureList_InitializeLayout;
            // 
            // _featuresCollection
            // 
            this._featuresCollection.AllowNew = false;
            this._featuresCollection.AllowRemove = false;
            this._featuresCollection.Name = "_keysCollection";
            // 
            // enabledProp
            // 
            enabledProp.Name = "Enabled";
            enabledProp.VirtualType = "System.Boolean";
            // 
            // nameProp
            // 
            nameProp.Name = "Feature";
            nameProp.VirtualType = "System.String";
            this._featuresCollection.Properties.Add(enabledProp);
            this._featuresCollection.Properties.Add(nameProp);
            this._featuresCollection.GetValue += _featuresCollection_GetValue;
            this._featuresCollection.SetValue += _featuresCollection_SetValue;
            // 
            // _cancel
            // 
            this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancel.Location = new System.Drawing.Point(385, 6);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(100, 25);
            this._cancel.TabIndex = 3;
            this._cancel.Text = "&Cancel";
            this._cancel.UseVisualStyleBackColor = true;
            this._cancel.Click += this._cancel_Click;
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ok.Location = new System.Drawing.Point(279, 6);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(100, 25);
            this._ok.TabIndex = 3;
            this._ok.Text = "O&K";
            this._ok.UseVisualStyleBackColor = true;
            // 
            // PickFeaturesForm
            // 
            this.AcceptButton = this._ok;
            this.CancelButton = this._cancel;
            this.ClientSize = new System.Drawing.Size(497, 330);
            this.Name = "PickFeaturesForm";
            this.SubTitle = "Select the features to enable";
            this.Text = "Pick Features";
            this.Title = "Pick Features";
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.InfoTip).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ErrorProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ErrorTips).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._featuresList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._featuresCollection)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Reads bit `index` of Features for Enabled and entry `index` of Names for the Feature
        /// column. With a null limit, every cell reads false.
        /// </summary>
        private void _featuresCollection_GetValue(object sender, CollectionMapperEventArgs e)
        {
            if (_limit == null)
            {
                e.Value = false;
                e.Handled = true;
                return;
            }

            var index = (int)e.Instance;
            switch (e.Property)
            {
                case "Feature":
                    e.Value = _limit.Names[index];
                    break;
                case "Enabled":
                    e.Value = ((int)_limit.Features & (1 << index)) != 0;
                    break;
            }
        }

        /// <summary>
        /// Edits apply to the live limit at once; only the Enabled case changes anything, by
        /// setting or clearing bit `index`.
        /// </summary>
        private void _featuresCollection_SetValue(object sender, CollectionMapperEventArgs e)
        {
            if (_limit == null) return;

            var index = (int)e.Instance;
            switch (e.Property)
            {
                case "Name":
                    break;
                case "Enabled":
                    if ((bool)e.Value)
                        _limit.Features |= (FeatureFlags)(1 << index);
                    else
                        _limit.Features &= ~(FeatureFlags)(1 << index);
                    break;
            }
        }

        /// <summary>
        /// The limit that is edited in place; it is the same object the caller passed in.
        /// </summary>
        FeatureLimit _limit;
        readonly string _itemName;
        /// <summary>
        /// Snapshot of Features taken in the constructor; the cancel handler restores it.
        /// </summary>
        FeatureFlags _features;

        /// <summary>
        /// The Feature column is read-only and captioned with itemName; Enabled enters edit mode on
        /// the first click, so one click toggles it.
        /// </summary>
        private void _featureList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            var column = e.Layout.Bands[0].Columns["Feature"];
            column.CellActivation = Activation.NoEdit;
            column.Header.Caption = this._itemName;

            column = e.Layout.Bands[0].Columns["Enabled"];
            column.CellActivation = Activation.AllowEdit;
            column.AutoEdit = true;
        }

        /// <summary>
        /// Undoes every toggle made in the dialog, because SetValue has already written each one
        /// into the limit.
        /// </summary>
        private void _cancel_Click(object sender, EventArgs e)
        {
            this._limit.Features = this._features;
        }

    }
}
