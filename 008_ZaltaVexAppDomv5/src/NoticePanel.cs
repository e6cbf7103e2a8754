/*
 * A notice bar: an inner gradient panel fills the control and holds an icon, a bold title, a
 * message and a link that is hidden until needed, while a 22-pixel column on the right holds a
 * close button and a 6-pixel strip at the bottom leaves a gap. Setting Title, Message or
 * NoticeIcon, resizing, reparenting, Show(title, message) and EndInit all call LayoutText, which
 * places the items from left to right. The close button raises HideNotice with cancellable
 * arguments and hides the bar unless a handler cancels. Controls added to the outer panel at run
 * time are moved into the inner panel.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.Misc;

namespace ZaltaVex.AppDom.v5
{
    public class NoticePanel : Panel, ISupportInitialize
    {
        public NoticePanel()
        {
            // Required so that the outer panel and its transparent children can use
            // Color.Transparent as a back colour.
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            
            _noticePanel = new OfficeGradientPanel();
            _noticePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _noticePanel.ShowBorder = true;
            this.Controls.Add(_noticePanel);

            _messageText = new SizeableLabel();
            _messageText.AutoSize = true;
            _messageText.BackColor = Color.Transparent;
            _messageText.Top = 8;
            _noticePanel.Controls.Add(_messageText);

            _titleLabel = new SizeableLabel();
            _titleLabel.Bold = true;
            _titleLabel.AutoSize = true;
            _titleLabel.BackColor = Color.Transparent;
            _titleLabel.Top = 8;
            _noticePanel.Controls.Add(_titleLabel);

            // Starts hidden. LayoutText shows it only when LearnMoreClicked has subscribers or, in
            // the designer, when the prompt is non-null.
            _learnMoreLink = new LinkLabel() { AutoSize = true, BackColor = Color.Transparent, Top = 8, TextAlign = ContentAlignment.MiddleRight, Text = "Learn More", Visible = false};
            _learnMoreLink.LinkClicked += new LinkLabelLinkClickedEventHandler(_learnMoreLink_LinkClicked);
            _noticePanel.Controls.Add(_learnMoreLink);

            _noticeIcon = new PictureBox();
            _noticeIcon.Image = Properties.Resources.Warning;
            _noticeIcon.Location = new Point(8, 8);
            _noticeIcon.Size = new Size(16, 16);
            _noticeIcon.BackColor = Color.Transparent;
            _noticePanel.Controls.Add(_noticeIcon);

            _bottomBuffer = new Panel();
            _bottomBuffer.BackColor = Color.Transparent;
            _bottomBuffer.Height = 6;
            _bottomBuffer.Dock = DockStyle.Bottom;
            this.Controls.Add(_bottomBuffer);

            _close = new UltraButton();
            _close.AcceptsFocus = false;
            _close.Size = new Size(20, 20);
            // The 20-pixel button starts 2 pixels into the 22-pixel column, so it ends at the
            // column's right edge.
            _close.Left = 2;
            _close.Appearance.Image = Properties.Resources.WindowCloseLight;
            _close.Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            _close.Appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            _close.HotTrackAppearance.Image = Properties.Resources.WindowClose;
            _close.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            _close.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            _close.Click += new EventHandler(_close_Click);

            _closePanel = new Panel();
            _closePanel.BackColor = Color.Transparent;
            _closePanel.Controls.Add(_close);
            _closePanel.Dock = DockStyle.Right;
            _closePanel.Width = 22;
            this.Controls.Add(_closePanel);
        }
        
        private readonly UltraButton _close;
        private readonly PictureBox _noticeIcon;
        private readonly OfficeGradientPanel _noticePanel;
        private readonly SizeableLabel _messageText;
        private readonly SizeableLabel _titleLabel;
        private readonly Control _closePanel;
        private readonly Control _bottomBuffer;
        private readonly LinkLabel _learnMoreLink;

        public string Title
        {
            get { return _titleLabel.Text; }
            set
            {
                _titleLabel.Text = value;
                LayoutText();
            }
        }

        public string Message
        {
            get { return _messageText.Text; }
            set
            {
                _messageText.Text = value;
                LayoutText();
            }
        }

        [DefaultValue("Learn More")]
        public string LearnMorePrompt
        {
            get { return _learnMoreLink.Text; }
            set { _learnMoreLink.Text = value; }
        }

        public Image NoticeIcon
        {
            get { return _noticeIcon.Image; }
            set
            {
                _noticeIcon.Image = value;
                LayoutText();
            }
        }

        [DefaultValue(false)]
        public bool IsImportant
        {
            get { return _noticePanel.IsImportant; }
            set
            {
                _noticePanel.IsImportant = value;
                // Only the normal close image changes here. The hot-track image stays the same for
                // both states.
                _close.Appearance.Image = value ? Properties.Resources.WindowCloseLightIntense : Properties.Resources.WindowCloseLight;
            }
        }

        public event CancelEventHandler HideNotice;
        /// <summary>
        /// Handlers receive the same CancelEventArgs that _close_Click checks afterwards, so
        /// setting Cancel keeps the bar visible.
        /// </summary>
        protected void OnHideNotice(CancelEventArgs e)
        {
            if (HideNotice != null)
                HideNotice(this, e);
        }

        public event EventHandler LearnMoreClicked;
        protected virtual void OnLearnMoreClicked(EventArgs e)
        {
            if (LearnMoreClicked != null)
                LearnMoreClicked(this, e);
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            LayoutText();
        }

        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The built-in parts must stay where the constructor put them. Without this check, the
            // fill panel would be moved into itself. In the designer, added controls stay on the
            // outer panel.
            if (DesignMode || e.Control == _noticePanel || e.Control == _closePanel || e.Control == _bottomBuffer || e.Control == _learnMoreLink)
                return;

            // Moving the control here makes it a child of the inner panel, so it is drawn over the
            // gradient rather than beside it.
            _noticePanel.Controls.Add(e.Control);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            LayoutText();
        }

        /// <summary>
        /// Sets both label texts directly so that layout runs once rather than twice, then calls
        /// Control.Show to make the bar visible.
        /// </summary>
        public void Show(string title, string message)
        {
            _titleLabel.Text = title;
            _messageText.Text = message;
            LayoutText();
            Show();
        }

        private void _learnMoreLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnLearnMoreClicked(e);
        }

        /// <summary>
        /// ShouldSerializeNoticeIcon and ResetNoticeIcon follow the designer's
        /// ShouldSerialize/Reset naming pattern. Through it, the designer writes NoticeIcon only
        /// when the image is a different reference from the Warning resource.
        /// </summary>
        private bool ShouldSerializeNoticeIcon()
        {
            return _noticeIcon.Image != global::ZaltaVex.AppDom.v5.Properties.Resources.Warning;
        }

        private void ResetNoticeIcon()
        {
            _noticeIcon.Image = global::ZaltaVex.AppDom.v5.Properties.Resources.Warning;
        }

        /// <summary>
        /// Positions are relative to the inner panel. With an icon, the title starts at 8 + 24 =
        /// 32. If the title is 60 pixels wide, it ends at 92 and the message starts at 102. With no
        /// icon and no title, the message starts at 8.
        /// </summary>
        private void LayoutText()
        {
            var spaceNeeded = 8;

            // The link's visibility is only recomputed here. Subscribing to LearnMoreClicked takes
            // effect at the next layout, such as a resize or EndInit.
            var isLearnMoreVisible = LearnMoreClicked != null || (DesignMode && LearnMorePrompt != null);
            _learnMoreLink.Visible = isLearnMoreVisible;
            if (_noticeIcon.Image != null)
            {
                _noticeIcon.Visible = true;
                spaceNeeded += 24;
            }
            else
            {
                _noticeIcon.Visible = false;
            }

            // An empty title hides the title label and moves the message into the title's slot.
            if (_titleLabel.Text.Length > 0)
            {
                _titleLabel.Visible = true;
                _titleLabel.Left = spaceNeeded;
                _messageText.Left = _titleLabel.Right + 10;
            }
            else
            {
                _titleLabel.Visible = false;
                _messageText.Left = spaceNeeded;
            }

            if (isLearnMoreVisible)
            {
                // Right-aligns the link with an 8-pixel margin. For example, with a 400-pixel
                // panel and a 70-pixel link, Left is 322. BringToFront keeps the link drawn above
                // a long message that reaches under it.
                _learnMoreLink.Left = _noticePanel.Width - _learnMoreLink.Width - 8;
                _learnMoreLink.BringToFront();
            }
        }

        private void _close_Click(object sender, EventArgs e)
        {
            var ev = new CancelEventArgs();
            OnHideNotice(ev);
            if (ev.Cancel) return;

            Hide();
        }

        void ISupportInitialize.BeginInit()
        {
            //No op
        }

        void ISupportInitialize.EndInit()
        {
            // Layout is deferred to the end of designer initialisation, when all properties and
            // event subscriptions are in place.
            LayoutText();
        }
    }


}
