namespace RESX_Translator
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._bingLogo = new Elrora.Shared.SystemCursorPictureBox();
            this._getAppId = new Elrora.Shared.SystemCursorLinkLabel();
            label2 = new System.Windows.Forms.Label();
            this._welcomeNext = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            this._appIdText = new System.Windows.Forms.TextBox();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._toCombo = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this._fromCombo = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this._resxFileText = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._browseResx = new System.Windows.Forms.Button();
            this._sourceBack = new System.Windows.Forms.Button();
            this._sourceNext = new System.Windows.Forms.Button();
            this._elroraLogo = new Elrora.Shared.SystemCursorPictureBox();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._translatingLabel = new System.Windows.Forms.Label();
            this._translationProgress = new System.Windows.Forms.ProgressBar();
            this._processingBack = new System.Windows.Forms.Button();
            this._stop = new System.Windows.Forms.Button();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._saveResxText = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this._browseSave = new System.Windows.Forms.Button();
            this._startOver = new System.Windows.Forms.Button();
            this._save = new System.Windows.Forms.Button();
            this._wizard = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._bingLogo)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._elroraLogo)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._wizard)).BeginInit();
            this._wizard.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTab1
            // 
            ultraTab1.Key = "Welcome";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Welcome";
            // 
            // ultraTab2
            // 
            ultraTab2.Key = "Select Translation";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Select Translation";
            // 
            // ultraTab3
            // 
            ultraTab3.Key = "Translate";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Translate";
            // 
            // ultraTab4
            // 
            ultraTab4.Key = "Complete";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "Complete";
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this._elroraLogo);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(469, 196);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this._getAppId);
            this.ultraTabPageControl1.Controls.Add(this._welcomeNext);
            this.ultraTabPageControl1.Controls.Add(this._appIdText);
            this.ultraTabPageControl1.Controls.Add(label2);
            this.ultraTabPageControl1.Controls.Add(label1);
            this.ultraTabPageControl1.Controls.Add(this._bingLogo);
            this.ultraTabPageControl1.Controls.Add(this._elroraLogo);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(469, 196);
            // 
            // _bingLogo
            // 
            this._bingLogo.BackColor = System.Drawing.Color.Transparent;
            this._bingLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this._bingLogo.Image = global::RESX_Translator.Properties.Resources.binglogosmall;
            this._bingLogo.Location = new System.Drawing.Point(19, 102);
            this._bingLogo.Name = "_bingLogo";
            this._bingLogo.Size = new System.Drawing.Size(42, 16);
            this._bingLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._bingLogo.TabIndex = 0;
            this._bingLogo.TabStop = false;
            this._bingLogo.Click += new System.EventHandler(this._bingLogo_Click);
            // 
            // _getAppId
            // 
            this._getAppId.AutoSize = true;
            this._getAppId.BackColor = System.Drawing.Color.Transparent;
            this._getAppId.Cursor = System.Windows.Forms.Cursors.Hand;
            this._getAppId.Location = new System.Drawing.Point(16, 160);
            this._getAppId.Name = "_getAppId";
            this._getAppId.Size = new System.Drawing.Size(98, 13);
            this._getAppId.TabIndex = 5;
            this._getAppId.TabStop = true;
            this._getAppId.Text = "Get a BING App ID";
            this._getAppId.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._getAppId_LinkClicked);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(67, 102);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(46, 13);
            label2.TabIndex = 2;
            label2.Text = "App ID";
            // 
            // _welcomeNext
            // 
            this._welcomeNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._welcomeNext.Location = new System.Drawing.Point(349, 153);
            this._welcomeNext.Name = "_welcomeNext";
            this._welcomeNext.Size = new System.Drawing.Size(100, 26);
            this._welcomeNext.TabIndex = 4;
            this._welcomeNext.Text = "&Next >>";
            this._welcomeNext.UseVisualStyleBackColor = true;
            this._welcomeNext.Click += new System.EventHandler(this._welcomeNext_Click);
            // 
            // label1
            // 
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Location = new System.Drawing.Point(16, 63);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(441, 36);
            label1.TabIndex = 1;
            label1.Text = "Automatic RESX translations are provided by the Microsoft BING translation services.\r\n" +
    "You\'ll need your own API key to start translating";
            // 
            // _appIdText
            // 
            this._appIdText.Location = new System.Drawing.Point(16, 119);
            this._appIdText.Name = "_appIdText";
            this._appIdText.Size = new System.Drawing.Size(433, 20);
            this._appIdText.TabIndex = 3;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this._toCombo);
            this.ultraTabPageControl2.Controls.Add(this.label5);
            this.ultraTabPageControl2.Controls.Add(this._fromCombo);
            this.ultraTabPageControl2.Controls.Add(this.label4);
            this.ultraTabPageControl2.Controls.Add(this._resxFileText);
            this.ultraTabPageControl2.Controls.Add(this.label3);
            this.ultraTabPageControl2.Controls.Add(this._browseResx);
            this.ultraTabPageControl2.Controls.Add(this._sourceBack);
            this.ultraTabPageControl2.Controls.Add(this._sourceNext);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(469, 196);
            // 
            // _toCombo
            // 
            this._toCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._toCombo.FormattingEnabled = true;
            this._toCombo.Location = new System.Drawing.Point(267, 108);
            this._toCombo.Name = "_toCombo";
            this._toCombo.Size = new System.Drawing.Size(150, 21);
            this._toCombo.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(239, 111);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(22, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "To";
            // 
            // _fromCombo
            // 
            this._fromCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._fromCombo.FormattingEnabled = true;
            this._fromCombo.Location = new System.Drawing.Point(56, 108);
            this._fromCombo.Name = "_fromCombo";
            this._fromCombo.Size = new System.Drawing.Size(150, 21);
            this._fromCombo.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(16, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "From";
            // 
            // _resxFileText
            // 
            this._resxFileText.Location = new System.Drawing.Point(16, 79);
            this._resxFileText.Name = "_resxFileText";
            this._resxFileText.Size = new System.Drawing.Size(401, 20);
            this._resxFileText.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(13, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "RESX File to Translate";
            // 
            // _browseResx
            // 
            this._browseResx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._browseResx.Location = new System.Drawing.Point(423, 75);
            this._browseResx.Name = "_browseResx";
            this._browseResx.Size = new System.Drawing.Size(26, 26);
            this._browseResx.TabIndex = 5;
            this._browseResx.Text = "...";
            this._browseResx.UseVisualStyleBackColor = true;
            this._browseResx.Click += new System.EventHandler(this._browseResx_Click);
            // 
            // _sourceBack
            // 
            this._sourceBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._sourceBack.Location = new System.Drawing.Point(16, 153);
            this._sourceBack.Name = "_sourceBack";
            this._sourceBack.Size = new System.Drawing.Size(100, 26);
            this._sourceBack.TabIndex = 5;
            this._sourceBack.Text = "<< &Back";
            this._sourceBack.UseVisualStyleBackColor = true;
            this._sourceBack.Click += new System.EventHandler(this._sourceBack_Click);
            // 
            // _sourceNext
            // 
            this._sourceNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._sourceNext.Location = new System.Drawing.Point(349, 153);
            this._sourceNext.Name = "_sourceNext";
            this._sourceNext.Size = new System.Drawing.Size(100, 26);
            this._sourceNext.TabIndex = 5;
            this._sourceNext.Text = "&Next >>";
            this._sourceNext.UseVisualStyleBackColor = true;
            this._sourceNext.Click += new System.EventHandler(this._sourceNext_Click);
            // 
            // _elroraLogo
            // 
            this._elroraLogo.BackColor = System.Drawing.Color.Transparent;
            this._elroraLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this._elroraLogo.Image = global::RESX_Translator.Properties.Resources.elrora;
            this._elroraLogo.Location = new System.Drawing.Point(16, 14);
            this._elroraLogo.Name = "_elroraLogo";
            this._elroraLogo.Size = new System.Drawing.Size(254, 30);
            this._elroraLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._elroraLogo.TabIndex = 1;
            this._elroraLogo.TabStop = false;
            this._elroraLogo.Click += new System.EventHandler(this._elroraLogo_Click);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this._translatingLabel);
            this.ultraTabPageControl3.Controls.Add(this._translationProgress);
            this.ultraTabPageControl3.Controls.Add(this._processingBack);
            this.ultraTabPageControl3.Controls.Add(this._stop);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(469, 196);
            // 
            // _translatingLabel
            // 
            this._translatingLabel.BackColor = System.Drawing.Color.Transparent;
            this._translatingLabel.Location = new System.Drawing.Point(19, 87);
            this._translatingLabel.Name = "_translatingLabel";
            this._translatingLabel.Size = new System.Drawing.Size(430, 17);
            this._translatingLabel.TabIndex = 8;
            this._translatingLabel.Text = "label6";
            // 
            // _translationProgress
            // 
            this._translationProgress.Location = new System.Drawing.Point(16, 106);
            this._translationProgress.Name = "_translationProgress";
            this._translationProgress.Size = new System.Drawing.Size(433, 23);
            this._translationProgress.TabIndex = 7;
            // 
            // _processingBack
            // 
            this._processingBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._processingBack.Location = new System.Drawing.Point(16, 153);
            this._processingBack.Name = "_processingBack";
            this._processingBack.Size = new System.Drawing.Size(100, 26);
            this._processingBack.TabIndex = 6;
            this._processingBack.Text = "<< Back";
            this._processingBack.UseVisualStyleBackColor = true;
            this._processingBack.Click += new System.EventHandler(this._processingBack_Click);
            // 
            // _stop
            // 
            this._stop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._stop.Location = new System.Drawing.Point(349, 153);
            this._stop.Name = "_stop";
            this._stop.Size = new System.Drawing.Size(100, 26);
            this._stop.TabIndex = 6;
            this._stop.Text = "&Stop";
            this._stop.UseVisualStyleBackColor = true;
            this._stop.Click += new System.EventHandler(this._stop_Click);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this._saveResxText);
            this.ultraTabPageControl4.Controls.Add(this.label7);
            this.ultraTabPageControl4.Controls.Add(this._browseSave);
            this.ultraTabPageControl4.Controls.Add(this._startOver);
            this.ultraTabPageControl4.Controls.Add(this._save);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(469, 196);
            // 
            // _saveResxText
            // 
            this._saveResxText.Location = new System.Drawing.Point(16, 106);
            this._saveResxText.Name = "_saveResxText";
            this._saveResxText.Size = new System.Drawing.Size(401, 20);
            this._saveResxText.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(16, 90);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(176, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Save Translated RESX File to";
            // 
            // _browseSave
            // 
            this._browseSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._browseSave.Location = new System.Drawing.Point(423, 102);
            this._browseSave.Name = "_browseSave";
            this._browseSave.Size = new System.Drawing.Size(26, 26);
            this._browseSave.TabIndex = 8;
            this._browseSave.Text = "...";
            this._browseSave.UseVisualStyleBackColor = true;
            this._browseSave.Click += new System.EventHandler(this._browseSave_Click);
            // 
            // _startOver
            // 
            this._startOver.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._startOver.Location = new System.Drawing.Point(16, 153);
            this._startOver.Name = "_startOver";
            this._startOver.Size = new System.Drawing.Size(100, 26);
            this._startOver.TabIndex = 7;
            this._startOver.Text = "<< Start &Over";
            this._startOver.UseVisualStyleBackColor = true;
            this._startOver.Click += new System.EventHandler(this._startOver_Click);
            // 
            // _save
            // 
            this._save.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._save.Location = new System.Drawing.Point(349, 153);
            this._save.Name = "_save";
            this._save.Size = new System.Drawing.Size(100, 26);
            this._save.TabIndex = 7;
            this._save.Text = "&Save";
            this._save.UseVisualStyleBackColor = true;
            this._save.Click += new System.EventHandler(this._save_Click);
            // 
            // _wizard
            // 
            this._wizard.Controls.Add(this.ultraTabSharedControlsPage1);
            this._wizard.Controls.Add(this.ultraTabPageControl1);
            this._wizard.Controls.Add(this.ultraTabPageControl2);
            this._wizard.Controls.Add(this.ultraTabPageControl3);
            this._wizard.Controls.Add(this.ultraTabPageControl4);
            this._wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizard.Location = new System.Drawing.Point(0, 0);
            this._wizard.Name = "_wizard";
            this._wizard.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this._elroraLogo});
            this._wizard.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this._wizard.Size = new System.Drawing.Size(469, 196);
            this._wizard.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this._wizard.TabIndex = 0;
            this._wizard.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            this._wizard.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            this._errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("_errorProvider.Icon")));
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 196);
            this.Controls.Add(this._wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RESX Translator";
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._bingLogo)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._elroraLogo)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._wizard)).EndInit();
            this._wizard.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabControl _wizard;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private System.Windows.Forms.TextBox _appIdText;
        private System.Windows.Forms.Button _welcomeNext;
        private Elrora.Shared.SystemCursorLinkLabel _getAppId;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.ComboBox _toCombo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox _fromCombo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _resxFileText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button _browseResx;
        private System.Windows.Forms.Button _sourceNext;
        private System.Windows.Forms.Button _sourceBack;
        private System.Windows.Forms.Button _processingBack;
        private System.Windows.Forms.Button _stop;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private System.Windows.Forms.Label _translatingLabel;
        private System.Windows.Forms.ProgressBar _translationProgress;
        private System.Windows.Forms.Button _startOver;
        private System.Windows.Forms.Button _save;
        private System.Windows.Forms.TextBox _saveResxText;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button _browseSave;
        private Elrora.Shared.SystemCursorPictureBox _elroraLogo;
        private Elrora.Shared.SystemCursorPictureBox _bingLogo;
    }
}
