using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using Elrora.Shared;
using ZaltaVex.CodeVeil.EldeVan.v5.Assets;
using C = System.Drawing;
using W = System.Windows.Forms;
using I = Infragistics.Win;
using G = Infragistics.Win.UltraWinGrid;
using S = System.ComponentModel;

namespace ZaltaVex.CodeVeil.EldeVan.v5
{
    partial class SelectAssembliesForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private S::IContainer Components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.Components != null))
            {
                this.Components.Dispose();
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
            G::UltraGridBand ultraGridBand1 = new G::UltraGridBand(AppResources.bwy, -1);
            G::UltraGridColumn ultraGridColumn1 = new G::UltraGridColumn(AppResources.bw7);
            G::UltraGridColumn ultraGridColumn2 = new G::UltraGridColumn(AppResources.bw3);
            G::UltraGridColumn ultraGridColumn3 = new G::UltraGridColumn(AppResources.bw0);
            G::UltraGridColumn ultraGridColumn4 = new G::UltraGridColumn(AppResources.ay);
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
            CollectionMapper.MappedProperty mappedProperty1 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty2 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty3 = new CollectionMapper.MappedProperty();
            CollectionMapper.MappedProperty mappedProperty4 = new CollectionMapper.MappedProperty();
            this.AssemblyGrid = new Grid();
            this.AssemblyMapper = new CollectionMapper();
            this.OkButton = new W::Button();
            this.CancelButton = new W::Button();
            this.MessagePanel = new Elrora.Shared.RoundedPanel();
            this.MessageLabel = new W::Label();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((S::ISupportInitialize)(this.InfoTip)).BeginInit();
            ((S::ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((S::ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((S::ISupportInitialize)(this.AssemblyGrid)).BeginInit();
            ((S::ISupportInitialize)(this.AssemblyMapper)).BeginInit();
            this.MessagePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this.OkButton);
            this.Footer.Controls.Add(this.CancelButton);
            this.Footer.Location = new C::Point(0, 350);
            this.Footer.Controls.SetChildIndex(this.CancelButton, 0);
            this.Footer.Controls.SetChildIndex(this.OkButton, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this.MessagePanel);
            this.Body.Controls.Add(this.AssemblyGrid);
            this.Body.Location = new C::Point(0, 65);
            this.Body.Size = new C::Size(684, 285);
            // 
            // grid
            // 
            this.AssemblyGrid.Anchor = ((W::AnchorStyles)(((W::AnchorStyles.Top | W::AnchorStyles.Bottom)
                        | W::AnchorStyles.Left)
                        | W::AnchorStyles.Right));
            this.AssemblyGrid.DataSource = this.AssemblyMapper;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.AssemblyGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.AssemblyGrid.Location = new C::Point(12, 12);
            this.AssemblyGrid.Name = "grid";
            powerTipInfo1.Control = this.AssemblyGrid;
            powerTipInfo1.HeaderText = null;
            powerTipInfo1.Text = AppResources.bwd;
            this.InfoTip.SetPowerTip(this.AssemblyGrid, powerTipInfo1);
            this.AssemblyGrid.Size = new C::Size(660, 260);
            this.AssemblyGrid.TabIndex = 1;
            this.AssemblyGrid.Visible = false;
            this.AssemblyGrid.InitializeLayout += this.grid_InitializeLayout;
            // 
            // mapper
            // 
            this.AssemblyMapper.ItemType = typeof(SelectedAssembly);
            this.AssemblyMapper.Key = AppResources.bwy;
            mappedProperty1.Name = AppResources.bw7;
            mappedProperty2.Name = AppResources.bw3;
            mappedProperty3.Name = AppResources.bw0;
            mappedProperty4.Key = AppResources.ay;
            mappedProperty4.Name = AppResources.az;
            this.AssemblyMapper.Properties.Add(mappedProperty1);
            this.AssemblyMapper.Properties.Add(mappedProperty2);
            this.AssemblyMapper.Properties.Add(mappedProperty3);
            this.AssemblyMapper.Properties.Add(mappedProperty4);
            // 
            // btnInject
            // 
            this.OkButton.Anchor = ((W::AnchorStyles)((W::AnchorStyles.Top | W::AnchorStyles.Right)));
            this.OkButton.DialogResult = W::DialogResult.OK;
            this.OkButton.Enabled = false;
            this.OkButton.FlatStyle = W::FlatStyle.System;
            this.OkButton.Font = new C::Font("Segoe UI", 9F);
            this.OkButton.Location = new C::Point(466, 5);
            this.OkButton.Name = "btnInject";
            this.OkButton.Size = new C::Size(100, 25);
            this.OkButton.TabIndex = 3;
            this.OkButton.Text = AppResources.aq;
            this.OkButton.UseVisualStyleBackColor = true;
            // 
            // bntSelectAll
            // 
            this.CancelButton.Anchor = ((W::AnchorStyles)((W::AnchorStyles.Top | W::AnchorStyles.Right)));
            this.CancelButton.DialogResult = W::DialogResult.Cancel;
            this.CancelButton.FlatStyle = W::FlatStyle.System;
            this.CancelButton.Font = new C::Font("Segoe UI", 9F);
            this.CancelButton.Location = new C::Point(572, 5);
            this.CancelButton.Name = "bntSelectAll";
            this.CancelButton.Size = new C::Size(100, 25);
            this.CancelButton.TabIndex = 4;
            this.CancelButton.Text = AppResources.ay;
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // panInfo
            // 
            this.MessagePanel.Anchor = ((W::AnchorStyles)(((W::AnchorStyles.Top | W::AnchorStyles.Left)
                        | W::AnchorStyles.Right)));
            this.MessagePanel.BackgroundImageLayout = W::ImageLayout.None;
            this.MessagePanel.Controls.Add(this.MessageLabel);
            this.MessagePanel.Location = new C::Point(200, 100);
            this.MessagePanel.Name = "panInfo";
            this.MessagePanel.Size = new C::Size(284, 62);
            this.MessagePanel.TabIndex = 17;
            // 
            // labInfo
            // 
            this.MessageLabel.Dock = W::DockStyle.Fill;
            this.MessageLabel.Font = new C::Font("Segoe UI", 9f);
            this.MessageLabel.Location = new C::Point(0, 0);
            this.MessageLabel.Name = "labInfo";
            this.MessageLabel.Size = new C::Size(284, 62);
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.Text = "label1";
            this.MessageLabel.TextAlign = C::ContentAlignment.MiddleCenter;
            // 
            // SelectAssembliesForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new C::SizeF(7F, 14F);
            this.AutoScaleMode = W::AutoScaleMode.Font;
            base.CancelButton = this.CancelButton;
            this.ClientSize = new C::Size(684, 387);
            this.Name = AppResources.bax;
            this.Text = AppResources.bax;
            this.Title = AppResources.bax;
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            ((S::ISupportInitialize)(this.InfoTip)).EndInit();
            ((S::ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((S::ISupportInitialize)(this.ErrorTips)).EndInit();
            ((S::ISupportInitialize)(this.AssemblyGrid)).EndInit();
            ((S::ISupportInitialize)(this.AssemblyMapper)).EndInit();
            this.MessagePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private RoundedPanel MessagePanel;
        private W::Label MessageLabel;
        private W::Button OkButton;
        private new W::Button CancelButton;
        private Grid AssemblyGrid;
        private CollectionMapper AssemblyMapper;
    }
}
