/*
 * Themed split-panel form that previews the current theme: title, body and glass-panel sample
 * labels in the body, a sample bottom button and footer link, and a side button that shows or
 * hides the header. InitializePanel turns the header on, and each click of the side button flips
 * it using the stored flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class PreviewPanel : SplitPanel
    {
        /// <summary>
        /// Last header state passed to ShowHeader; the toggle button reads it to choose the
        /// opposite state.
        /// </summary>
        bool _headerVisible;

        public PreviewPanel() : base(null)
        {
            InitializeComponent();
        }

        public void ShowHeader(bool show)
        {
            if (show)
                SetHeader("Preview", "This form contains a preview of the colors and images selected by the current theme.");
            else
            {
                SetHeader(null, null);
                // Only the hide branch forces a repaint after clearing the header text.
                this.Invalidate();
            }
            // Recorded after SetHeader so the next toggle flips the state just applied.
            _headerVisible = show;
        }

        protected override void InitializePanel()
        {
            ShowHeader(true);
            AddBottomButton("Sample Button");
            AddBottomLabel("Sample footer link", "#", null);
        }

        #region Designer

        private void InitializeComponent()
        {
			this.shadowLabel1 = new ZaltaVex.Licensing.v5.ShadowLabel();
			this._toggleHeader = new ZaltaVex.Licensing.v5.SkinnedButton();
			this.skinnedPanel1 = new ZaltaVex.Licensing.v5.SkinnedPanel();
			this._machineCode = new ZaltaVex.Licensing.v5.ThemeLabel();
			this.shadowLabel2 = new ZaltaVex.Licensing.v5.ThemeLabel();
			this.shadowLabel3 = new ZaltaVex.Licensing.v5.ShadowLabel();
			this.SidePanel.SuspendLayout();
			this.BodyPanel.SuspendLayout();
			this.skinnedPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// SidePanel
			// 
			this.SidePanel.Controls.Add(this._toggleHeader);
			this.SidePanel.Location = new System.Drawing.Point(0, 0);
			this.SidePanel.Size = new System.Drawing.Size(170, 421);
			this.SidePanel.Controls.SetChildIndex(this._toggleHeader, 0);
			// 
			// BodyPanel
			// 
			this.BodyPanel.Controls.Add(this.skinnedPanel1);
			this.BodyPanel.Controls.Add(this.shadowLabel3);
			this.BodyPanel.Controls.Add(this.shadowLabel1);
			this.BodyPanel.Location = new System.Drawing.Point(170, 0);
			this.BodyPanel.Size = new System.Drawing.Size(514, 421);
			// 
			// shadowLabel1
			// 
			this.shadowLabel1.Location = new System.Drawing.Point(16, 50);
			this.shadowLabel1.Name = "shadowLabel1";
			this.shadowLabel1.Size = new System.Drawing.Size(482, 64);
			this.shadowLabel1.TabIndex = 0;
			this.shadowLabel1.Text = "This form demonstrates the colors and images that will be used with the currently" +
    " selected theme.";
			this.shadowLabel1.ThemeFont = ZaltaVex.Licensing.v5.ThemeFont.Body;
			// 
			// _toggleHeader
			// 
			this._toggleHeader.Location = new System.Drawing.Point(20, 151);
			this._toggleHeader.Name = "_toggleHeader";
			this._toggleHeader.ShouldDrawFocus = false;
			this._toggleHeader.Size = new System.Drawing.Size(130, 25);
			this._toggleHeader.TabIndex = 1;
			this._toggleHeader.Text = "Toggle Header";
			this._toggleHeader.UseVisualStyleBackColor = true;
			this._toggleHeader.Click += new System.EventHandler(this._toggleHeader_Click);
			// 
			// skinnedPanel1
			// 
			this.skinnedPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.skinnedPanel1.Controls.Add(this._machineCode);
			this.skinnedPanel1.Controls.Add(this.shadowLabel2);
			this.skinnedPanel1.Location = new System.Drawing.Point(13, 122);
			this.skinnedPanel1.Name = "skinnedPanel1";
			this.skinnedPanel1.PaintFakeBackground = true;
			this.skinnedPanel1.Size = new System.Drawing.Size(488, 153);
			this.skinnedPanel1.TabIndex = 2;
			// 
			// _machineCode
			// 
			this._machineCode.Font = new System.Drawing.Font("Lucida Console", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._machineCode.Location = new System.Drawing.Point(32, 46);
			this._machineCode.Name = "_machineCode";
			this._machineCode.Size = new System.Drawing.Size(414, 19);
			this._machineCode.TabIndex = 5;
			this._machineCode.Text = "GlassPanelHighlightText";
			this._machineCode.ThemeColor = new string[] {
        "GlassPanelHighlightText",
        "GlassPanelText"};
			// 
			// shadowLabel2
			// 
			this.shadowLabel2.Location = new System.Drawing.Point(16, 23);
			this.shadowLabel2.Name = "shadowLabel2";
			this.shadowLabel2.Size = new System.Drawing.Size(100, 23);
			this.shadowLabel2.TabIndex = 0;
			this.shadowLabel2.Text = "GlassPanelText";
			this.shadowLabel2.ThemeFont = ZaltaVex.Licensing.v5.ThemeFont.BodyBold;
			// 
			// shadowLabel3
			// 
			this.shadowLabel3.AutoEllipsis = true;
			this.shadowLabel3.Location = new System.Drawing.Point(14, 16);
			this.shadowLabel3.Name = "shadowLabel3";
			this.shadowLabel3.Size = new System.Drawing.Size(482, 34);
			this.shadowLabel3.TabIndex = 0;
			this.shadowLabel3.Text = "Theme Preview Panel and now with some extras it should wrap";
			this.shadowLabel3.ThemeColor = new string[] {
        "PanelTitleText",
        "Text"};
			this.shadowLabel3.ThemeFont = ZaltaVex.Licensing.v5.ThemeFont.Title;
			// 
			// PreviewPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Name = "PreviewPanel";
			this.SidePanel.ResumeLayout(false);
			this.BodyPanel.ResumeLayout(false);
			this.skinnedPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        private SkinnedButton _toggleHeader;
        private SkinnedPanel skinnedPanel1;
        private ThemeLabel shadowLabel2;
        private ThemeLabel _machineCode;
        private ShadowLabel shadowLabel1;
        private ShadowLabel shadowLabel3;


        #endregion

        private void _toggleHeader_Click(object sender, EventArgs e)
        {
            ShowHeader(!_headerVisible);
        }
    }
}
