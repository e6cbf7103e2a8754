namespace ZaltaVex.CodeVeil.EldeVan.v5
{
    partial class TranslateExceptionForm
    {
        private void InitializeComponent()
        {
            global::Infragistics.Win.UltraWinEditors.EditorButton acy = new global::Infragistics.Win.UltraWinEditors.EditorButton(global::ZaltaVex.Localization.v5.LocalizableString.Ref(41));
            this.cancelButton = new global::System.Windows.Forms.Button();
            this.okButton = new global::System.Windows.Forms.Button();
            this.endDatePicker = new global::System.Windows.Forms.DateTimePicker();
            this.startDatePicker = new global::System.Windows.Forms.DateTimePicker();
            this.filterByDateCheckBox = new global::System.Windows.Forms.CheckBox();
            this.tabControl = new global::System.Windows.Forms.TabControl();
            this.inputTab = new global::System.Windows.Forms.TabPage();
            this.exceptionTextBox = new global::System.Windows.Forms.TextBox();
            this.resultTab = new global::System.Windows.Forms.TabPage();
            this.parsedExceptionView = new global::ZaltaVex.CodeVeil.Core.v5.ParsedExceptionView();
            this.dateRangeLabel = new global::System.Windows.Forms.Label();
            this.projectLabel = new global::System.Windows.Forms.Label();
            this.projectPathBox = new global::ZaltaVex.AppDom.v5.OfficeTextBox();
            this.bottomPanel = new global::ZaltaVex.AppDom.v5.OfficeGradientPanel();
            this.statusLabel = new global::System.Windows.Forms.Label();
            this.helpButton = new global::System.Windows.Forms.Button();
            this.headerPanel = new global::System.Windows.Forms.Panel();
            this.installLink = new global::System.Windows.Forms.LinkLabel();
            this.logoBox = new global::System.Windows.Forms.PictureBox();
            this.Footer.SuspendLayout();
            this.Body.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            this.HeaderPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.inputTab.SuspendLayout();
            this.resultTab.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.projectPathBox)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.headerPanel.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.logoBox)).BeginInit();
            this.SuspendLayout();
            // 
            // Footer
            // 
            this.Footer.Controls.Add(this.okButton);
            this.Footer.Controls.Add(this.cancelButton);
            this.Footer.Location = new global::System.Drawing.Point(0, 461);
            this.Footer.Size = new global::System.Drawing.Size(794, 37);
            this.Footer.TabIndex = 0;
            this.Footer.Controls.SetChildIndex(this.cancelButton, 0);
            this.Footer.Controls.SetChildIndex(this.okButton, 0);
            // 
            // Body
            // 
            this.Body.Controls.Add(this.bottomPanel);
            this.Body.Controls.Add(this.endDatePicker);
            this.Body.Controls.Add(this.startDatePicker);
            this.Body.Controls.Add(this.filterByDateCheckBox);
            this.Body.Controls.Add(this.tabControl);
            this.Body.Controls.Add(this.dateRangeLabel);
            this.Body.Controls.Add(this.projectLabel);
            this.Body.Controls.Add(this.projectPathBox);
            this.Body.Location = new global::System.Drawing.Point(0, 65);
            this.Body.Size = new global::System.Drawing.Size(794, 396);
            this.Body.TabIndex = 1;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Controls.Add(this.headerPanel);
            this.HeaderPanel.Size = new global::System.Drawing.Size(794, 64);
            this.HeaderPanel.Controls.SetChildIndex(this.headerPanel, 0);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.cancelButton.Location = new global::System.Drawing.Point(687, 6);
            this.cancelButton.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(531);
            this.cancelButton.Size = new global::System.Drawing.Size(100, 25);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(532);
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.okButton.Location = new global::System.Drawing.Point(581, 6);
            this.okButton.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(533);
            this.okButton.Size = new global::System.Drawing.Size(100, 25);
            this.okButton.TabIndex = 0;
            this.okButton.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(534);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new global::System.EventHandler(this.okButton_Click);
            // 
            // endDatePicker
            // 
            this.endDatePicker.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.endDatePicker.CustomFormat = global::ZaltaVex.Localization.v5.LocalizableString.Ref(535);
            this.endDatePicker.Enabled = false;
            this.endDatePicker.Format = global::System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDatePicker.Location = new global::System.Drawing.Point(682, 12);
            this.endDatePicker.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(536);
            this.endDatePicker.Size = new global::System.Drawing.Size(95, 22);
            this.endDatePicker.TabIndex = 12;
            // 
            // startDatePicker
            // 
            this.startDatePicker.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.startDatePicker.CustomFormat = global::ZaltaVex.Localization.v5.LocalizableString.Ref(535);
            this.startDatePicker.Enabled = false;
            this.startDatePicker.Format = global::System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDatePicker.Location = new global::System.Drawing.Point(557, 12);
            this.startDatePicker.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(537);
            this.startDatePicker.Size = new global::System.Drawing.Size(95, 22);
            this.startDatePicker.TabIndex = 12;
            // 
            // filterByDateCheckBox
            // 
            this.filterByDateCheckBox.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.filterByDateCheckBox.AutoSize = true;
            this.filterByDateCheckBox.BackColor = global::System.Drawing.Color.Transparent;
            this.filterByDateCheckBox.Location = new global::System.Drawing.Point(464, 15);
            this.filterByDateCheckBox.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(538);
            this.filterByDateCheckBox.Size = new global::System.Drawing.Size(87, 18);
            this.filterByDateCheckBox.TabIndex = 11;
            this.filterByDateCheckBox.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(539);
            this.filterByDateCheckBox.UseVisualStyleBackColor = false;
            this.filterByDateCheckBox.CheckedChanged += new global::System.EventHandler(this.filterByDateCheckBox_CheckedChanged);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.inputTab);
            this.tabControl.Controls.Add(this.resultTab);
            this.tabControl.Location = new global::System.Drawing.Point(15, 43);
            this.tabControl.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(540);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new global::System.Drawing.Size(763, 330);
            this.tabControl.TabIndex = 10;
            // 
            // inputTab
            // 
            this.inputTab.Controls.Add(this.exceptionTextBox);
            this.inputTab.Location = new global::System.Drawing.Point(4, 23);
            this.inputTab.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(541);
            this.inputTab.Padding = new global::System.Windows.Forms.Padding(3);
            this.inputTab.Size = new global::System.Drawing.Size(755, 303);
            this.inputTab.TabIndex = 0;
            this.inputTab.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(542);
            this.inputTab.UseVisualStyleBackColor = true;
            // 
            // exceptionTextBox
            // 
            this.exceptionTextBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.exceptionTextBox.Location = new global::System.Drawing.Point(3, 3);
            this.exceptionTextBox.Multiline = true;
            this.exceptionTextBox.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(543);
            this.exceptionTextBox.ScrollBars = global::System.Windows.Forms.ScrollBars.Both;
            this.exceptionTextBox.Size = new global::System.Drawing.Size(749, 297);
            this.exceptionTextBox.TabIndex = 9;
            this.exceptionTextBox.WordWrap = false;
            // 
            // resultTab
            // 
            this.resultTab.Controls.Add(this.parsedExceptionView);
            this.resultTab.Location = new global::System.Drawing.Point(4, 23);
            this.resultTab.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(544);
            this.resultTab.Padding = new global::System.Windows.Forms.Padding(3);
            this.resultTab.Size = new global::System.Drawing.Size(755, 303);
            this.resultTab.TabIndex = 1;
            this.resultTab.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(545);
            this.resultTab.UseVisualStyleBackColor = true;
            // 
            // parsedExceptionView
            // 
            this.parsedExceptionView.AutoScroll = true;
            this.parsedExceptionView.BackColor = global::System.Drawing.SystemColors.Window;
            this.parsedExceptionView.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.parsedExceptionView.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.parsedExceptionView.Location = new global::System.Drawing.Point(3, 3);
            this.parsedExceptionView.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(546);
            this.parsedExceptionView.Padding = new global::System.Windows.Forms.Padding(8);
            this.parsedExceptionView.Exception = null;
            this.parsedExceptionView.Size = new global::System.Drawing.Size(729, 276);
            this.parsedExceptionView.TabIndex = 0;
            // 
            // dateRangeLabel
            // 
            this.dateRangeLabel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.dateRangeLabel.AutoSize = true;
            this.dateRangeLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.dateRangeLabel.Location = new global::System.Drawing.Point(658, 16);
            this.dateRangeLabel.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(547);
            this.dateRangeLabel.Size = new global::System.Drawing.Size(19, 14);
            this.dateRangeLabel.TabIndex = 7;
            this.dateRangeLabel.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(548);
            // 
            // projectLabel
            // 
            this.projectLabel.AutoSize = true;
            this.projectLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.projectLabel.Location = new global::System.Drawing.Point(13, 16);
            this.projectLabel.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(549);
            this.projectLabel.Size = new global::System.Drawing.Size(98, 14);
            this.projectLabel.TabIndex = 7;
            this.projectLabel.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(550);
            // 
            // projectPathBox
            // 
            this.projectPathBox.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            acy.ButtonStyle = ((global::Infragistics.Win.UIElementButtonStyle)(23));
            acy.Key = global::ZaltaVex.Localization.v5.LocalizableString.Ref(41);
            acy.Text = "";
            acy.Width = 24;
            this.projectPathBox.ButtonsRight.Add(acy);
            this.projectPathBox.Location = new global::System.Drawing.Point(118, 12);
            this.projectPathBox.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(394);
            this.projectPathBox.Size = new global::System.Drawing.Size(317, 23);
            this.projectPathBox.TabIndex = 6;
            this.projectPathBox.ValueIsDbNull = false;
            this.projectPathBox.EditorButtonClick += new global::Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.projectPathBox_EditorButtonClick);
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
            this.bottomPanel.Controls.Add(this.statusLabel);
            this.bottomPanel.Controls.Add(this.helpButton);
            this.bottomPanel.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new global::System.Drawing.Point(10, 355);
            this.bottomPanel.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(551);
            this.bottomPanel.Size = new global::System.Drawing.Size(774, 31);
            this.bottomPanel.TabIndex = 20;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.statusLabel.Location = new global::System.Drawing.Point(8, 10);
            this.statusLabel.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(517);
            this.statusLabel.Size = new global::System.Drawing.Size(597, 14);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(552);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton.Location = new global::System.Drawing.Point(694, 3);
            this.helpButton.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(553);
            this.helpButton.Size = new global::System.Drawing.Size(76, 25);
            this.helpButton.TabIndex = 7;
            this.helpButton.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(554);
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new global::System.EventHandler(this.helpButton_Click);
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = global::System.Drawing.Color.Transparent;
            this.headerPanel.Controls.Add(this.installLink);
            this.headerPanel.Controls.Add(this.logoBox);
            this.headerPanel.Location = new global::System.Drawing.Point(557, 0);
            this.headerPanel.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(555);
            this.headerPanel.Size = new global::System.Drawing.Size(237, 49);
            this.headerPanel.TabIndex = 2;
            // 
            // installLink
            // 
            this.installLink.AutoSize = true;
            this.installLink.Location = new global::System.Drawing.Point(4, 18);
            this.installLink.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(556);
            this.installLink.Size = new global::System.Drawing.Size(152, 14);
            this.installLink.TabIndex = 1;
            this.installLink.TabStop = true;
            this.installLink.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(557);
            this.installLink.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            this.installLink.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.installLink_LinkClicked);
            // 
            // logoBox
            // 
            this.logoBox.Image = global::ZaltaVex.CodeVeil.EldeVan.v5.Assets.AppResources.Icon30;
            this.logoBox.Location = new global::System.Drawing.Point(162, 13);
            this.logoBox.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(516);
            this.logoBox.Size = new global::System.Drawing.Size(58, 24);
            this.logoBox.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.logoBox.TabIndex = 0;
            this.logoBox.TabStop = false;
            // 
            // TranslateExceptionForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new global::System.Drawing.Size(794, 498);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimumSize = new global::System.Drawing.Size(500, 300);
            this.Name = global::ZaltaVex.Localization.v5.LocalizableString.Ref(558);
            this.SubTitle = global::ZaltaVex.Localization.v5.LocalizableString.Ref(559);
            this.Text = global::ZaltaVex.Localization.v5.LocalizableString.Ref(44);
            this.Title = global::ZaltaVex.Localization.v5.LocalizableString.Ref(44);
            this.Footer.ResumeLayout(false);
            this.Body.ResumeLayout(false);
            this.Body.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            this.HeaderPanel.ResumeLayout(false);
            this.HeaderPanel.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.inputTab.ResumeLayout(false);
            this.inputTab.PerformLayout();
            this.resultTab.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.projectPathBox)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.logoBox)).EndInit();
            this.ResumeLayout(false);

        }

        internal global::System.Windows.Forms.Button okButton;
        internal global::ZaltaVex.AppDom.v5.OfficeTextBox projectPathBox;
        internal global::System.Windows.Forms.Label projectLabel;
        internal global::ZaltaVex.AppDom.v5.OfficeGradientPanel bottomPanel;
        internal global::System.Windows.Forms.Label statusLabel;
        internal global::System.Windows.Forms.Button helpButton;
        internal global::System.Windows.Forms.TabControl tabControl;
        internal global::System.Windows.Forms.TabPage inputTab;
        internal global::System.Windows.Forms.TextBox exceptionTextBox;
        internal global::System.Windows.Forms.TabPage resultTab;
        internal global::ZaltaVex.CodeVeil.Core.v5.ParsedExceptionView parsedExceptionView;
        internal global::System.Windows.Forms.DateTimePicker endDatePicker;
        internal global::System.Windows.Forms.DateTimePicker startDatePicker;
        internal global::System.Windows.Forms.CheckBox filterByDateCheckBox;
        internal global::System.Windows.Forms.Label dateRangeLabel;
        internal global::System.Windows.Forms.Panel headerPanel;
        internal global::System.Windows.Forms.LinkLabel installLink;
        internal global::System.Windows.Forms.PictureBox logoBox;
        internal global::System.Windows.Forms.Button cancelButton;
    }
}
