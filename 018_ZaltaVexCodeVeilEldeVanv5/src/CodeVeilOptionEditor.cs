/*
 * Binds the logging and progress settings in Settings.CodeVeilEldeVan.Options to a panel of
 * controls: LoadOptions copies each stored value into its control, and SaveOptions writes the
 * controls back. The log-file box has a browse button that opens a save dialog, and the install
 * button calls CodeVeilComponent.InstallVsAddIn. InitializeComponent must run before anything
 * touches the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;

namespace ZaltaVex.CodeVeil.EldeVan.v5
{
    public class CodeVeilOptionEditor : OptionEditor
    {
        internal System.ComponentModel.IContainer components;
        internal System.Windows.Forms.GroupBox logGroup;
        internal System.Windows.Forms.CheckBox keepLogCheckBox;
        internal System.Windows.Forms.GroupBox progressGroup;
        internal System.Windows.Forms.CheckBox closeProgressCheckBox;
        internal System.Windows.Forms.CheckBox showItemProgressCheckBox;
        internal ZaltaVex.AppDom.v5.OfficeTextBox logFileTextBox;
        internal System.Windows.Forms.Label threadsLabel;
        internal ZaltaVex.AppDom.v5.OfficeNumericEditor threadsEditor;
        internal Elrora.Shared.SkinnedButton installButton;
        internal System.Windows.Forms.CheckBox beepOnCompletionCheckBox;

        public CodeVeilOptionEditor()
        {
            this.InitializeComponent();
            // EditorButtons[0] exists only because InitializeComponent has just added
            // editorButton1, so this line must stay after that call.
            this.logFileTextBox.EditorButtons[0].Appearance.Image = ImageDepot.Default.GetImage(CommonIconIndex.Browse);
        }

        public override void LoadOptions()
        {
            this.keepLogCheckBox.Checked = Settings.CodeVeilEldeVan.Options.KeepLog;
            this.logFileTextBox.Text = Settings.CodeVeilEldeVan.Options.LogFile;
            this.threadsEditor.Value = Settings.CodeVeilEldeVan.Options.Threads;
            this.closeProgressCheckBox.Checked = Settings.CodeVeilEldeVan.Options.CloseProgress;
            this.showItemProgressCheckBox.Checked = Settings.CodeVeilEldeVan.Options.ShowItemProgress;
            this.beepOnCompletionCheckBox.Checked = Settings.CodeVeilEldeVan.Options.BeepOnCompletion;
        }

        /// <summary>
        /// Each assignment goes through a Settings setter that updates its cache and, while
        /// PersistChanges is true, writes the value out at once.
        /// </summary>
        public override void SaveOptions()
        {
            Settings.CodeVeilEldeVan.Options.KeepLog = this.keepLogCheckBox.Checked;
            // An empty box is saved as null rather than as an empty string.
            Settings.CodeVeilEldeVan.Options.LogFile = this.logFileTextBox.Text.Length > 0 ? this.logFileTextBox.Text : null;
            Settings.CodeVeilEldeVan.Options.Threads = Convert.ToInt32(this.threadsEditor.Value);
            Settings.CodeVeilEldeVan.Options.CloseProgress = this.closeProgressCheckBox.Checked;
            Settings.CodeVeilEldeVan.Options.ShowItemProgress = this.showItemProgressCheckBox.Checked;
            Settings.CodeVeilEldeVan.Options.BeepOnCompletion = this.beepOnCompletionCheckBox.Checked;
        }

        public override void ValidateOptions(ErrorReporter reporter)
        {
        }

        private void OfficeTextBox1_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // The using block disposes the dialog once the choice has been read.
            using (System.Windows.Forms.SaveFileDialog saveFileDialog1 = new SaveFileDialog())
            {
                saveFileDialog1.DefaultExt = ".log";
                saveFileDialog1.FileName = this.logFileTextBox.Text;
                // The text box changes only on OK; cancelling keeps the previous path.
                if (saveFileDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.logFileTextBox.Text = saveFileDialog1.FileName;
                }
            }
        }

        private void skinnedButton1_Click(object sender, EventArgs e)
        {
            CodeVeilComponent.InstallVsAddIn();
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing in InitializeComponent assigns components, so it can be null here.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The BeginInit and SuspendLayout calls at the start pair with the EndInit and
        /// ResumeLayout calls at the end. Both event handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("");
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo1 = new Elrora.Shared.PowerTip.PowerTipInfo();
            Elrora.Shared.PowerTip.PowerTipInfo powerTipInfo2 = new Elrora.Shared.PowerTip.PowerTipInfo();
            this.logFileTextBox = new ZaltaVex.AppDom.v5.OfficeTextBox();
            this.threadsEditor = new ZaltaVex.AppDom.v5.OfficeNumericEditor();
            this.keepLogCheckBox = new System.Windows.Forms.CheckBox();
            this.showItemProgressCheckBox = new System.Windows.Forms.CheckBox();
            this.closeProgressCheckBox = new System.Windows.Forms.CheckBox();
            this.installButton = new Elrora.Shared.SkinnedButton();
            this.logGroup = new System.Windows.Forms.GroupBox();
            this.progressGroup = new System.Windows.Forms.GroupBox();
            this.threadsLabel = new System.Windows.Forms.Label();
            this.beepOnCompletionCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logFileTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.threadsEditor)).BeginInit();
            this.logGroup.SuspendLayout();
            this.progressGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // logFileTextBox
            // 
            this.logFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            editorButton1.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)23;
            editorButton1.Key = "";
            editorButton1.Text = "";
            editorButton1.Width = 24;
            this.logFileTextBox.EditorButtons.Add(editorButton1);
            this.logFileTextBox.Location = new System.Drawing.Point(38, 50);
            this.logFileTextBox.Name = "logFileTextBox";
            powerTipInfo1.Control = this.logFileTextBox;
            powerTipInfo1.Title = null;
            powerTipInfo1.Body = "";
            this.InfoTip.SetPowerTip(this.logFileTextBox, powerTipInfo1);
            this.logFileTextBox.Size = new System.Drawing.Size(379, 23);
            this.logFileTextBox.TabIndex = 6;
            this.logFileTextBox.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OfficeTextBox1_EditorButtonClick);
            // 
            // threadsEditor
            // 
            this.threadsEditor.Location = new System.Drawing.Point(71, 34);
            this.threadsEditor.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.threadsEditor.MinValue = -1;
            this.threadsEditor.Name = "threadsEditor";
            powerTipInfo2.Control = this.threadsEditor;
            powerTipInfo2.Title = null;
            powerTipInfo2.Body = "";
            this.InfoTip.SetPowerTip(this.threadsEditor, powerTipInfo2);
            this.threadsEditor.Size = new System.Drawing.Size(54, 23);
            this.threadsEditor.TabIndex = 2;
            // 
            // keepLogCheckBox
            // 
            this.keepLogCheckBox.AutoSize = true;
            this.keepLogCheckBox.Location = new System.Drawing.Point(19, 25);
            this.keepLogCheckBox.Name = "keepLogCheckBox";
            this.keepLogCheckBox.Size = new System.Drawing.Size(183, 17);
            this.keepLogCheckBox.TabIndex = 1;
            this.keepLogCheckBox.Text = "";
            this.keepLogCheckBox.UseVisualStyleBackColor = true;
            // 
            // showItemProgressCheckBox
            // 
            this.showItemProgressCheckBox.AutoSize = true;
            this.showItemProgressCheckBox.Location = new System.Drawing.Point(19, 99);
            this.showItemProgressCheckBox.Name = "showItemProgressCheckBox";
            this.showItemProgressCheckBox.Size = new System.Drawing.Size(262, 18);
            this.showItemProgressCheckBox.TabIndex = 1;
            this.showItemProgressCheckBox.Text = "";
            this.showItemProgressCheckBox.UseVisualStyleBackColor = true;
            // 
            // closeProgressCheckBox
            // 
            this.closeProgressCheckBox.AutoSize = true;
            this.closeProgressCheckBox.Location = new System.Drawing.Point(19, 74);
            this.closeProgressCheckBox.Name = "closeProgressCheckBox";
            this.closeProgressCheckBox.Size = new System.Drawing.Size(290, 18);
            this.closeProgressCheckBox.TabIndex = 1;
            this.closeProgressCheckBox.Text = "";
            this.closeProgressCheckBox.UseVisualStyleBackColor = true;
            // 
            // installButton
            // 
            this.installButton.Location = new System.Drawing.Point(0, 259);
            this.installButton.Name = "installButton";
            this.installButton.Size = new System.Drawing.Size(108, 25);
            this.installButton.TabIndex = 2;
            this.installButton.Text = "";
            this.installButton.UseVisualStyleBackColor = true;
            this.installButton.Click += new System.EventHandler(this.skinnedButton1_Click);
            // 
            // logGroup
            // 
            this.logGroup.Controls.Add(this.logFileTextBox);
            this.logGroup.Controls.Add(this.keepLogCheckBox);
            this.logGroup.Location = new System.Drawing.Point(0, 0);
            this.logGroup.Name = "logGroup";
            this.logGroup.Size = new System.Drawing.Size(438, 88);
            this.logGroup.TabIndex = 1;
            this.logGroup.TabStop = false;
            this.logGroup.Text = "";
            // 
            // progressGroup
            // 
            this.progressGroup.Controls.Add(this.threadsLabel);
            this.progressGroup.Controls.Add(this.threadsEditor);
            this.progressGroup.Controls.Add(this.beepOnCompletionCheckBox);
            this.progressGroup.Controls.Add(this.showItemProgressCheckBox);
            this.progressGroup.Controls.Add(this.closeProgressCheckBox);
            this.progressGroup.Location = new System.Drawing.Point(0, 94);
            this.progressGroup.Name = "progressGroup";
            this.progressGroup.Size = new System.Drawing.Size(438, 159);
            this.progressGroup.TabIndex = 1;
            this.progressGroup.TabStop = false;
            this.progressGroup.Text = "";
            // 
            // threadsLabel
            // 
            this.threadsLabel.AutoSize = true;
            this.threadsLabel.Location = new System.Drawing.Point(16, 36);
            this.threadsLabel.Name = "threadsLabel";
            this.threadsLabel.Size = new System.Drawing.Size(51, 14);
            this.threadsLabel.TabIndex = 3;
            this.threadsLabel.Text = "";
            // 
            // beepOnCompletionCheckBox
            // 
            this.beepOnCompletionCheckBox.AutoSize = true;
            this.beepOnCompletionCheckBox.Location = new System.Drawing.Point(19, 123);
            this.beepOnCompletionCheckBox.Name = "beepOnCompletionCheckBox";
            this.beepOnCompletionCheckBox.Size = new System.Drawing.Size(239, 18);
            this.beepOnCompletionCheckBox.TabIndex = 1;
            this.beepOnCompletionCheckBox.Text = "";
            this.beepOnCompletionCheckBox.UseVisualStyleBackColor = true;
            // 
            // CodeVeilOptionEditor
            // 
            this.Controls.Add(this.installButton);
            this.Controls.Add(this.progressGroup);
            this.Controls.Add(this.logGroup);
            this.Name = "CodeVeilOptionEditor";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logFileTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.threadsEditor)).EndInit();
            this.logGroup.ResumeLayout(false);
            this.logGroup.PerformLayout();
            this.progressGroup.ResumeLayout(false);
            this.progressGroup.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
