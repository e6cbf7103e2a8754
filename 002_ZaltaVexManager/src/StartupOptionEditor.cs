/*
 * Edits two startup settings with check boxes: whether the splash screen is shown, and whether the
 * Getting Started page is shown. LoadOptions copies the stored values into the boxes and
 * SaveOptions copies them back. The two values live in separate stores, Settings.Manager and
 * DomSettings.Dom.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Elrora.Shared;

using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Manager
{
    public class StartupOptionEditor : OptionEditor
    {
        private System.ComponentModel.IContainer components = null;
        private CheckBox _showSplashScreen;
        private GroupBox _startupGroup;
        private CheckBox _showGettingStartedOption;

        public StartupOptionEditor()
            : base()
        {
            InitializeComponent();
        }

        public override void LoadOptions()
        {
            // The boxes reflect the stored values each time options are loaded, discarding unsaved
            // edits.
            _showSplashScreen.Checked = Settings.Manager.ShowSplashScreen;
            _showGettingStartedOption.Checked = ZaltaVex.AppDom.v5.DomSettings.Dom.ShowGettingStarted;
        }

        public override void SaveOptions()
        {
            Settings.Manager.ShowSplashScreen = _showSplashScreen.Checked;
            // Both values are written together on save; nothing changes until then.
            ZaltaVex.AppDom.v5.DomSettings.Dom.ShowGettingStarted = _showGettingStartedOption.Checked;
        }

        /// <summary>
        /// Both values are booleans from check boxes, so there is nothing to report.
        /// </summary>
        public override void ValidateOptions(ZaltaVex.AppDom.v5.ErrorReporter reporter)
        {
        }

        private void _showSplashScreen_CheckedChanged(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._showSplashScreen = new System.Windows.Forms.CheckBox();
            this._startupGroup = new System.Windows.Forms.GroupBox();
            this._showGettingStartedOption = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            this._startupGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // _showSplashScreen
            // 
            this._showSplashScreen.AutoSize = true;
            this._showSplashScreen.Location = new System.Drawing.Point(19, 26);
            this._showSplashScreen.Name = "_showSplashScreen";
            this._showSplashScreen.Size = new System.Drawing.Size(191, 18);
            this._showSplashScreen.TabIndex = 0;
            this._showSplashScreen.Text = "Show &splash screen at startup";
            this._showSplashScreen.UseVisualStyleBackColor = true;
            this._showSplashScreen.CheckedChanged += new System.EventHandler(this._showSplashScreen_CheckedChanged);
            // 
            // _startupGroup
            // 
            this._startupGroup.Controls.Add(this._showSplashScreen);
            this._startupGroup.Controls.Add(this._showGettingStartedOption);
            this._startupGroup.Location = new System.Drawing.Point(3, 3);
            this._startupGroup.Name = "_startupGroup";
            this._startupGroup.Size = new System.Drawing.Size(432, 113);
            this._startupGroup.TabIndex = 0;
            this._startupGroup.TabStop = false;
            this._startupGroup.Text = "Startup Options";
            // 
            // _showGettingStartedOption
            // 
            this._showGettingStartedOption.AutoSize = true;
            this._showGettingStartedOption.Location = new System.Drawing.Point(19, 51);
            this._showGettingStartedOption.Name = "_showGettingStartedOption";
            this._showGettingStartedOption.Size = new System.Drawing.Size(265, 19);
            this._showGettingStartedOption.TabIndex = 2;
            this._showGettingStartedOption.Text = "Show the Getting Started page at startup";
            this._showGettingStartedOption.UseVisualStyleBackColor = true;
            // 
            // StartupOptionEditor
            // 
            this.Controls.Add(this._startupGroup);
            this.Name = "StartupOptionEditor";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            this._startupGroup.ResumeLayout(false);
            this._startupGroup.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
