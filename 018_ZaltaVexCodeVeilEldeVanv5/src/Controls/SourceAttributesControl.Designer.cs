using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using C = System.Drawing;
using W = System.Windows.Forms;
using I = Infragistics.Win;
using ED = Infragistics.Win.UltraWinEditors;
using S = System.ComponentModel;
using Elrora.Shared;
using ZaltaVex.CodeVeil.EldeVan.v5.Assets;

namespace ZaltaVex.CodeVeil.EldeVan.v5.Controls
{
    partial class SourceAttributesControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            I::Appearance appearance1 = new I::Appearance();
            I::ValueListItem valueListItem1 = new I::ValueListItem();
            I::ValueListItem valueListItem2 = new I::ValueListItem();
            this.SummaryLabel = new ZaltaVex.AppDom.v5.SizeableLabel();
            this.LanguageCombo = new ED::UltraComboEditor();
            this.CopyButton = new Elrora.Shared.SkinnedButton();
            ((S::ISupportInitialize)(this.LanguageCombo)).BeginInit();
            this.SuspendLayout();
            // 
            // labHeader
            // 
            this.SummaryLabel.Anchor = ((W::AnchorStyles)((((W::AnchorStyles.Top | W::AnchorStyles.Bottom)
                        | W::AnchorStyles.Left)
                        | W::AnchorStyles.Right)));
            this.SummaryLabel.AutoEllipsis = true;
            this.SummaryLabel.BackColor = C::Color.Transparent;
            this.SummaryLabel.FontSize = Elrora.Shared.SizeableFontSize.Smaller;
            this.SummaryLabel.Location = new C::Point(3, 9);
            this.SummaryLabel.Name = "labHeader";
            this.SummaryLabel.Size = new C::Size(643, 36);
            this.SummaryLabel.TabIndex = 1;
            this.SummaryLabel.UserMarkupEnabled = true;
            // 
            // cmbLanguages
            // 
            this.LanguageCombo.Anchor = ((W::AnchorStyles)((W::AnchorStyles.Top | W::AnchorStyles.Right)));
            appearance1.BackColor = C::Color.Transparent;
            appearance1.BackColorAlpha = I::Alpha.UseAlphaLevel;
            appearance1.ForeColor = C::Color.White;
            this.LanguageCombo.Appearance = appearance1;
            this.LanguageCombo.BackColor = C::Color.Transparent;
            this.LanguageCombo.DisplayStyle = I::EmbeddableElementDisplayStyle.Office2010;
            this.LanguageCombo.DropDownStyle = I::DropDownStyle.DropDownList;
            valueListItem1.DataValue = AppResources.f3;
            valueListItem2.DataValue = AppResources.f15;
            this.LanguageCombo.Items.AddRange(new I::ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.LanguageCombo.Location = new C::Point(652, 9);
            this.LanguageCombo.Name = "cmbLanguages";
            this.LanguageCombo.Size = new C::Size(40, 21);
            this.LanguageCombo.TabIndex = 6;
            this.LanguageCombo.Text = AppResources.f3;
            // 
            // btnCopy
            // 
            this.CopyButton.Anchor = ((W::AnchorStyles)((W::AnchorStyles.Top | W::AnchorStyles.Right)));
            this.CopyButton.FlatStyle = W::FlatStyle.Flat;
            this.CopyButton.ForeColor = C::Color.FromArgb(30, 57, 91);
            this.CopyButton.Image = AppResources.Icon10;
            this.CopyButton.Location = new C::Point(698, 8);
            this.CopyButton.Name = "btnCopy";
            this.CopyButton.Size = new C::Size(25, 25);
            this.CopyButton.TabIndex = 5;
            this.CopyButton.UseVisualStyleBackColor = true;
            // 
            // SourceAttributesControl
            // 
            this.Controls.Add(this.LanguageCombo);
            this.Controls.Add(this.CopyButton);
            this.Controls.Add(this.SummaryLabel);
            this.Name = AppResources.ax;
            this.Size = new C::Size(726, 45);
            ((S::ISupportInitialize)(this.LanguageCombo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private SizeableLabel SummaryLabel;
        private ED::UltraComboEditor LanguageCombo;
        private SkinnedButton CopyButton;
    }
}
