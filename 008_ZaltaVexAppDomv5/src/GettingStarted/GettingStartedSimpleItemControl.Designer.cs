namespace ZaltaVex.AppDom.v5.GettingStarted
{
    partial class GettingStartedSimpleItemControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this._descriptionLabel = new Elrora.Shared.SizedLabel();
            this._titleLink = new ZaltaVex.AppDom.v5.LinkButton();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._descriptionLabel.FontSize = Elrora.Shared.SizeableFontSize.x5Pt;
            this._descriptionLabel.Location = new System.Drawing.Point(6, 24);
            this._descriptionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Size = new System.Drawing.Size(665, 50);
            this._descriptionLabel.TabIndex = 2;
            this._descriptionLabel.Text = "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Pellentesque nisi lacus," +
    " volutpat et lacinia vitae, pulvinar vitae lorem. \r\n";
            this._descriptionLabel.Click += new System.EventHandler(this._control_Clicked);
            // 
            // _titleLink
            // 
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(97)))), ((int)(((byte)(193)))));
            appearance2.TextHAlignAsString = "Left";
            this._titleLink.Appearance = appearance2;
            this._titleLink.AutoSize = true;
            this._titleLink.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this._titleLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this._titleLink.Dock = System.Windows.Forms.DockStyle.Top;
            appearance3.FontData.UnderlineAsString = "True";
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(169)))), ((int)(((byte)(248)))));
            this._titleLink.HotTrackAppearance = appearance3;
            this._titleLink.Location = new System.Drawing.Point(6, 6);
            this._titleLink.Name = "_titleLink";
            this._titleLink.ShowOutline = false;
            this._titleLink.Size = new System.Drawing.Size(665, 18);
            this._titleLink.TabIndex = 3;
            this._titleLink.Text = "ultraButton1";
            this._titleLink.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this._titleLink.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // GettingStartedSimpleItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this._titleLink);
            this.Name = "GettingStartedSimpleItemControl";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.Size = new System.Drawing.Size(677, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private Elrora.Shared.SizedLabel _descriptionLabel;
        private LinkButton _titleLink;

    }
}
