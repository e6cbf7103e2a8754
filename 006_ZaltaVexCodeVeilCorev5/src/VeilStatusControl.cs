/*
 * A WinForms status panel with an overall progress bar and a per-item progress bar, plus a header
 * label, a log button and an expand icon. Callers push state through UpdateOverallProgress and
 * UpdateItemProgress. A new overall status clears the item row. Error or Warning levels in either
 * call go to Log, which records the entry, tracks the worst level and switches the header and
 * button images. The button opens a dialog listing the logged entries, and clicking the icon calls
 * ShowItemProgress to show or hide the item row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;
using Elrora.Shared;
using GradientStyle = Infragistics.Win.GradientStyle;
using ProgressBarStyle = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle;

namespace ZaltaVex.CodeVeil.Core.v5
{
    public class VeilStatusControl : UserControl
    {
        /// <summary>
        /// Filled by Log in call order. Its count decides whether Done may show the success image,
        /// and the log dialog lists it.
        /// </summary>
        readonly List<NotificationEntry> notifications = new List<NotificationEntry>();
        readonly Image labelBaseImage = Reflection.GetResource(EmbeddedResourceIcons.infobig32, typeof(VeilStatusControl));
        readonly Image errorLabelImage = Reflection.GetResource(EmbeddedResourceIcons.errorbig32, typeof(VeilStatusControl));
        readonly Image doneLabelImage = Reflection.GetResource(EmbeddedResourceIcons.goodbig32, typeof(VeilStatusControl));
        readonly Image warningLabelImage = Reflection.GetResource(EmbeddedResourceIcons.warningbig32, typeof(VeilStatusControl));
        readonly Image errorButtonImage = Reflection.GetResource(EmbeddedResourceIcons.error, typeof(VeilStatusControl));
        /// <summary>
        /// Loaded from the warning icon. It marks warning entries in the dialog, and marks the
        /// button when no error has been logged.
        /// </summary>
        readonly Image okButtonImage = Reflection.GetResource(EmbeddedResourceIcons.warning, typeof(VeilStatusControl));
        readonly Image expandedIconImage = Reflection.GetResource(EmbeddedResourceIcons.hideitem, typeof(VeilStatusControl));
        readonly Image collapsedIconImage = Reflection.GetResource(EmbeddedResourceIcons.showitem, typeof(VeilStatusControl));

        /// <summary>
        /// These two only ever grow, even when the bar's own Maximum or Value is set lower.
        /// MaxProgress and Progress report them.
        /// </summary>
        int overallMaxProgress = 0;
        int overallProgress = 0;
        string overallStatus = null;
        string currentItem = null;
        /// <summary>
        /// The item bar's fill width in pixels at the last applied update. It lets small steps that
        /// would not move the fill be skipped.
        /// </summary>
        int itemLastStep = 0;
        /// <summary>
        /// Log keeps the numerically smallest level seen here. The code then checks it against
        /// Error to choose between error and warning visuals.
        /// </summary>
        NotificationLevel worstLevel = NotificationLevel.Verbose;
        bool hasWarnings = false;
        bool hasErrors = false;

        Label overallLabel;
        UltraProgressBar overallBar;
        Label itemLabel;
        UltraProgressBar itemBar;
        SkinnedButton detailsButton;
        PictureBox expandIcon;
        ShadowLabel headerLabel;
        
        /// <summary>
        /// InitializeComponent must run first, because every control field is null until it does.
        /// </summary>
        public VeilStatusControl(bool showItemProgress)
        {
            InitializeComponent();
            detailsButton.Image = errorButtonImage;
            headerLabel.Image = labelBaseImage;
            ShowItemProgress(showItemProgress);
        }

        public int MaxProgress
        {
            get { return overallMaxProgress; }
        }

        public int Progress
        {
            get { return overallProgress; }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // The bold header font is derived from the control's font once a parent is set, so it
            // follows the font inherited there.
            headerLabel.Font = new Font(this.Font, FontStyle.Bold);
        }

        public void UpdateOverallProgress(string status, int progress, int maxProgress, NotificationLevel statusLevel)
        {
            bool draw = false;
            if (status != overallStatus)
            {
                // A Batch status becomes the header text, and any other level goes to the overall
                // label.
                if (statusLevel == NotificationLevel.Batch)
                    headerLabel.Text = status;
                else
                    overallLabel.Text = status;
                
                overallStatus = status;
                itemBar.Value = 0;
                itemLabel.Text = null;
                // Clearing currentItem makes the next UpdateItemProgress rewrite the label, even
                // for an item name that repeats.
                currentItem = null;

                draw = true;
            }            
            // This compares against the bar, not the tracked field. For example, a max of 100
            // followed by 50 sets the bar to 50 while MaxProgress stays 100.
            if (overallBar.Maximum != maxProgress)
            {
                if (maxProgress > this.overallMaxProgress)
                    this.overallMaxProgress = maxProgress;

                overallBar.Maximum = maxProgress;
                draw = true;
            }
            if (overallBar.Value != progress)
            {
                if (progress > this.overallProgress)
                    this.overallProgress = progress;

                overallBar.Value = progress;
                // Each overall step restarts the item bar from its minimum.
                itemBar.Value = itemBar.Minimum;

                draw = true;
            }
            // Done fills both bars whatever numbers were passed. The success image is set only if
            // nothing was logged, so a warning or error image stays.
            if (statusLevel == NotificationLevel.Done)
            {
                overallBar.Value = overallBar.Maximum;
                itemBar.Value = itemBar.Maximum;
                if (notifications.Count == 0)
                    headerLabel.Image = doneLabelImage;
            }

            if (statusLevel == NotificationLevel.Error || statusLevel == NotificationLevel.Warning)
                Log(status, statusLevel);

            if (draw)
            {
                // The control is repainted immediately and the colours are reapplied only when
                // something actually changed.
                this.Update();
                VisualNotificationProcessor.ApplyProgressBarColors(overallBar, hasErrors, hasWarnings);
            }
        }

        public void UpdateItemProgress(string item, int progress, int maxProgress, NotificationLevel statusLevel)
        {
            // Levels at or below Verbose show the item name. Higher levels hide the item label and
            // stretch the overall label across to the item bar's right edge.
            if (statusLevel <= NotificationLevel.Verbose)
            {
                if (item != currentItem)
                {
                    itemLabel.Text = item;
                    currentItem = item;
                    if (!itemLabel.Visible)
                    {
                        itemLabel.Visible = true;
                        overallLabel.Width = overallBar.Right - overallBar.Left;
                        overallLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    }
                }
            }
            else if (itemLabel.Visible)
            {
                itemLabel.Visible = false;
                overallLabel.Width = itemBar.Right - overallBar.Left;
                overallLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }

            if (itemBar.Maximum != maxProgress)
            {
                itemBar.Maximum = maxProgress;
                // Resetting the last step makes the next value under the new scale always apply.
                itemLastStep = 0;
            }
            if (itemBar.Value != progress)
            {
                // This is the fill width in pixels. With a 376-pixel bar and a max of 1000,
                // progress 500 gives 188, and progress 501 also gives 188, so it is skipped. A
                // value equal to max always applies, so the bar ends full.
                int newDraw = progress * this.itemBar.Width / maxProgress;
                if (newDraw != itemLastStep || progress == maxProgress)
                {
                    itemBar.Value = progress;
                    itemLastStep = newDraw;
                }
            }

            if (statusLevel == NotificationLevel.Error || statusLevel == NotificationLevel.Warning)
                Log(item, statusLevel);
        }

        /// <summary>
        /// When shown, both overall controls get a fixed width of 182, are anchored left, and the
        /// icon sits at 194 between the rows. When hidden, they widen to the item row's right edge
        /// minus 16, leaving room for the icon at the right.
        /// </summary>
        public void ShowItemProgress(bool itemVisible)
        {
            if (itemVisible)
            {
                itemBar.Visible = true;
                itemLabel.Visible = true;
                overallLabel.Anchor &= ~(AnchorStyles.Right);
                overallBar.Anchor &= ~(AnchorStyles.Right);

                overallLabel.Width = 182;
                overallBar.Width = 182;

                expandIcon.Left = 194;
                expandIcon.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                expandIcon.Image = expandedIconImage;
            }
            else
            {
                itemBar.Visible = false;
                itemLabel.Visible = false;
                // The hidden item controls keep their positions, so their Right values still mark
                // where the overall row should end.
                overallLabel.Width = itemLabel.Right - overallLabel.Left - 16;
                overallLabel.Anchor |= AnchorStyles.Right;
                overallBar.Width = itemBar.Right - overallLabel.Left - 16;
                overallBar.Anchor |= AnchorStyles.Right;

                expandIcon.Left = this.Right - 16;
                expandIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                expandIcon.Image = collapsedIconImage;
            }

            // The item bar's colours are reset with no error or warning flags each time the row is
            // toggled.
            VisualNotificationProcessor.ApplyProgressBarColors(itemBar, false, false);
        }

        /// <summary>
        /// The dialog's image list holds the warning image at index 0 and the error image at index
        /// 1. Each entry picks its image from its level.
        /// </summary>
        void buttonError_Click(object sender, EventArgs e)
        {
            string text = Strings.ClickLogButton;
            MessageBoxEx box = new MessageBoxEx(Strings.ErrorsOccurred, text,
                Strings.ErrorsOccurredLog, MessageBoxButtons.OK, MessageBoxIcon.Error);

            ListView logView = new ListView();
            logView.Columns.Add(Strings.Message, Strings.Message, 800);
            logView.View = View.Details;
            logView.Width = 750;
            logView.Height = 300;
            logView.FullRowSelect = true;

            ImageList list = new ImageList();
            list.ColorDepth = ColorDepth.Depth32Bit;
            list.ImageSize = new Size(16, 16);
            list.Images.Add(okButtonImage);
            list.Images.Add(errorButtonImage);

            logView.LargeImageList = list;

            foreach (NotificationEntry entry in notifications)
                logView.Items.Add(null, entry.ItemOrStatus, entry.Level == NotificationLevel.Error ? 1 : 0);

            // A width of -2 asks the list view to size the column automatically.
            logView.Columns[0].Width = -2;

            box.Controls.Add(logView);

            box.Show(this);
        }

        void buttonHide_Click(object sender, EventArgs e)
        {
            // The current visibility of the item bar decides which way to toggle.
            this.ShowItemProgress(!itemBar.Visible);
        }

        void Log(string item, NotificationLevel level)
        {
            notifications.Add(new NotificationEntry(item, level));
            if (level == NotificationLevel.Warning)
                hasWarnings = true;
            else if (level == NotificationLevel.Error)
                hasErrors = true;

            if (level < worstLevel)
                worstLevel = level;

            // Once an error is logged, later warnings cannot bring back the warning visuals,
            // because worstLevel never rises.
            if (worstLevel == NotificationLevel.Error )
            {
                headerLabel.Image = errorLabelImage;
                detailsButton.Image = errorButtonImage;
                detailsButton.Text = Strings.ViewLog;
            }
            else
            {
                headerLabel.Image = warningLabelImage;
                detailsButton.Image = okButtonImage;
                detailsButton.Text = Strings.ViewLogs;
            }

            // The button stays hidden until the first entry is logged.
            detailsButton.Visible = true;
        }

        /// <summary>
        /// Builds the fixed pixel layout. The details button starts hidden, a click on the icon
        /// toggles the item row, and a click on the button opens the log dialog.
        /// </summary>
        void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            DropShadow dropShadow1 = new DropShadow();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VeilStatusControl));
            this.overallLabel = new Label();
            this.overallBar = new UltraProgressBar();
            this.itemLabel = new Label();
            this.itemBar = new UltraProgressBar();
            this.detailsButton = new SkinnedButton();
            this.headerLabel = new ShadowLabel();
            this.expandIcon = new PictureBox();
            ((ISupportInitialize)this.expandIcon).BeginInit();
            this.SuspendLayout();
            // 
            // overallLabel
            // 
            this.overallLabel.BackColor = Color.Transparent;
            this.overallLabel.ForeColor = Color.Black;
            this.overallLabel.Location = new Point(10, 14);
            this.overallLabel.Name = "overallLabel";
            this.overallLabel.Size = new Size(183, 16);
            this.overallLabel.TabIndex = 6;
            this.overallLabel.TextAlign = ContentAlignment.BottomLeft;
            // 
            // overallBar
            // 
            this.overallBar.BorderStyle = UIElementBorderStyle.InsetSoft;
            appearance1.BackGradientStyle = GradientStyle.Vertical;
            this.overallBar.FillAppearance = appearance1;
            this.overallBar.Location = new Point(11, 31);
            this.overallBar.Name = "overallBar";
            this.overallBar.Size = new Size(182, 18);
            this.overallBar.Style = ProgressBarStyle.SegmentedPartial;
            this.overallBar.TabIndex = 8;
            this.overallBar.Text = "[Formatted]";
            this.overallBar.UseAppStyling = false;
            this.overallBar.UseOsThemes = DefaultableBoolean.False;
            // 
            // itemLabel
            // 
            this.itemLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.itemLabel.BackColor = Color.Transparent;
            this.itemLabel.ForeColor = Color.Gray;
            this.itemLabel.Location = new Point(206, 14);
            this.itemLabel.Name = "itemLabel";
            this.itemLabel.Size = new Size(380, 16);
            this.itemLabel.TabIndex = 7;
            this.itemLabel.TextAlign = ContentAlignment.BottomLeft;
            // 
            // itemBar
            // 
            this.itemBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.itemBar.BorderStyle = UIElementBorderStyle.InsetSoft;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            this.itemBar.FillAppearance = appearance2;
            this.itemBar.Location = new Point(208, 31);
            this.itemBar.Name = "itemBar";
            this.itemBar.Size = new Size(376, 18);
            this.itemBar.TabIndex = 9;
            this.itemBar.Text = "[Formatted]";
            this.itemBar.UseAppStyling = false;
            this.itemBar.UseOsThemes = DefaultableBoolean.False;
            this.itemBar.Value = 50;
            // 
            // detailsButton
            // 
            this.detailsButton.AllowDrop = false;
            this.detailsButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.detailsButton.FlatStyle = FlatStyle.Popup;
            this.detailsButton.Location = new Point(484, 5);
            this.detailsButton.Name = "detailsButton";
            this.detailsButton.TabStop = false;
            this.detailsButton.Size = new Size(100, 24);
            this.detailsButton.TabIndex = 0;
            this.detailsButton.Text = Strings.ViewLog;
            this.detailsButton.UseVisualStyleBackColor = true;
            this.detailsButton.Visible = false;
            this.detailsButton.Click += new EventHandler(this.buttonError_Click);
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dropShadow1.Visible = false;
            this.headerLabel.DropShadow = dropShadow1;
            this.headerLabel.Location = new Point(0, 0);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new Size(584, 16);
            this.headerLabel.TabIndex = 11;
            this.headerLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // expandIcon
            // 
            this.expandIcon.BackColor = Color.Transparent;
            this.expandIcon.Image = (Image)resources.GetObject("expandIcon.Image");
            this.expandIcon.Location = new Point(194, 35);
            this.expandIcon.Name = "expandIcon";
            this.expandIcon.Size = new Size(12, 12);
            this.expandIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            this.expandIcon.TabIndex = 10;
            this.expandIcon.TabStop = false;
            this.expandIcon.Click += new EventHandler(this.buttonHide_Click);
            // 
            // VeilStatusControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.detailsButton);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.overallLabel);
            this.Controls.Add(this.overallBar);
            this.Controls.Add(this.itemLabel);
            this.Controls.Add(this.itemBar);
            this.Controls.Add(this.expandIcon);
            this.Name = "VeilStatusControl";
            this.Size = new Size(586, 65);
            ((ISupportInitialize)this.expandIcon).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
