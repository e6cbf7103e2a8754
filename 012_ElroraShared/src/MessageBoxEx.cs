using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>
    /// A message box with its own buttons, an optional id for remembered choices, and exception
    /// display. The static Show methods build one and show it modally.
    /// </summary>
    public class MessageBoxEx : Form
    {
        private readonly string _id;
        private readonly Label _text;
        private readonly FlowLayoutPanel _buttons;
        private readonly MessageBoxExOptions _options;
        private readonly IMessageBoxHelper _helper;
        private MessageBoxDefaultButton _defaultButton;

        /// <summary>When set, ShowException also hands the exception to ExceptionManager.</summary>
        public static bool AutoProcessExceptions { get; set; }

        public static string HistoryRegistryPath { get; set; }

        /// <summary>The colours of the button area: its background, gradient end and top line.</summary>
        public static Color ButtonsBackColor { get; set; } = SystemColors.Control;
        public static Color ButtonsBackColorGradient { get; set; } = SystemColors.Control;
        public static Color ButtonsBackColorSeparator { get; set; } = SystemColors.ControlDark;

        private static readonly Dictionary<string, DialogResult> _history = new Dictionary<string, DialogResult>();

        /// <summary>Forgets the remembered answer of the box with that id.</summary>
        public static void ClearHistoricChoice(string id)
        {
            if (id != null)
                _history.Remove(id);
        }

        /// <summary>Forgets every remembered answer.</summary>
        public static void ClearHistory()
        {
            _history.Clear();
        }

        /// <summary>Plays the sound of the event.</summary>
        public static void Beep(SoundEvent sound)
        {
            if (sound == SoundEvent.SystemHand) System.Media.SystemSounds.Hand.Play();
            else if (sound == SoundEvent.SystemQuestion) System.Media.SystemSounds.Question.Play();
            else if (sound == SoundEvent.SystemAsterisk) System.Media.SystemSounds.Asterisk.Play();
            else if (sound != SoundEvent.NoSound && sound != SoundEvent.NotSet) System.Media.SystemSounds.Exclamation.Play();
        }

        /// <summary>
        /// Shows the box modally; for a box with an id whose answer was remembered, returns that
        /// answer without showing it.
        /// </summary>
        public DialogResult ShowDialogEx(IWin32Window owner)
        {
            DialogResult result;
            if (_id != null && (_options & MessageBoxExOptions.DontUseHistory) == 0 && _history.TryGetValue(_id, out result))
                return result;
            result = ShowDialog(owner);
            if (_id != null && (_options & (MessageBoxExOptions.AllowRememberChoice | MessageBoxExOptions.AllowDontShowAgain)) != 0)
                _history[_id] = result;
            return result;
        }

        public MessageBoxEx(string id, string text, string caption)
            : this(id, text, caption, (MessageBoxButtons)(-1), MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxExOptions.None, null)
        { }

        public MessageBoxEx(string id, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            : this(id, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, MessageBoxExOptions.None, null)
        { }

        public MessageBoxEx(string id, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxExOptions options, IMessageBoxHelper helper = null)
        {
            _id = id;
            _options = options;
            _helper = helper;
            _defaultButton = defaultButton;
            Text = caption ?? Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            _text = new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0), Dock = DockStyle.Top, Padding = new Padding(0, 0, 0, 12) };
            _buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, WrapContents = false, BackColor = ButtonsBackColor };
            Controls.Add(_text);
            Controls.Add(_buttons);
            if ((int)buttons >= 0)
                AddButtons(buttons);
            if (icon == MessageBoxIcon.Error)
                Tag = SystemIcons.Error;
        }

        public string Id
        {
            get { return _id; }
        }

        public string Message
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public MessageBoxExOptions Options
        {
            get { return _options; }
        }

        /// <summary>Shows the image to the left of the text.</summary>
        public void SetIcon(Image icon)
        {
            PictureBox picture = new PictureBox { Image = icon, SizeMode = PictureBoxSizeMode.AutoSize, Dock = DockStyle.Left, Padding = new Padding(0, 0, 12, 0) };
            Controls.Add(picture);
        }

        /// <summary>Adds a control below the text, above the buttons.</summary>
        public void AddCustomControl(Control control)
        {
            control.Dock = DockStyle.Top;
            Controls.Add(control);
            control.BringToFront();
            _buttons.SendToBack();
        }

        public Button AddButton(string text, DialogResult result)
        {
            Button button = new Button { Text = text, DialogResult = result, AutoSize = true };
            _buttons.Controls.Add(button);
            _buttons.Controls.SetChildIndex(button, 0);
            if (result == DialogResult.Cancel || result == DialogResult.No && CancelButton == null)
                CancelButton = button;
            return button;
        }

        private void AddButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OK: AddButton("OK", DialogResult.OK); break;
                case MessageBoxButtons.OKCancel: AddButton("OK", DialogResult.OK); AddButton("Cancel", DialogResult.Cancel); break;
                case MessageBoxButtons.YesNo: AddButton("&Yes", DialogResult.Yes); AddButton("&No", DialogResult.No); break;
                case MessageBoxButtons.YesNoCancel: AddButton("&Yes", DialogResult.Yes); AddButton("&No", DialogResult.No); AddButton("Cancel", DialogResult.Cancel); break;
                case MessageBoxButtons.RetryCancel: AddButton("&Retry", DialogResult.Retry); AddButton("Cancel", DialogResult.Cancel); break;
                case MessageBoxButtons.AbortRetryIgnore: AddButton("&Abort", DialogResult.Abort); AddButton("&Retry", DialogResult.Retry); AddButton("&Ignore", DialogResult.Ignore); break;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            int index = _buttons.Controls.Count - 1 - ((int)_defaultButton >> 8);
            if (index >= 0 && index < _buttons.Controls.Count)
            {
                AcceptButton = (Button)_buttons.Controls[index];
                _buttons.Controls[index].Focus();
            }
            if (_buttons.Controls.Count == 0)
                AcceptButton = AddButton("OK", DialogResult.OK);
        }

        /// <summary>Shows the box modally and returns the button chosen.</summary>
        public new DialogResult Show(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        public new DialogResult Show()
        {
            return ShowDialog();
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, null, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, null, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, null, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(string id, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, MessageBoxExOptions options = MessageBoxExOptions.None, IMessageBoxHelper helper = null)
        {
            return Show(null, id, text, caption, buttons, icon, defaultButton, options, helper);
        }

        public static DialogResult Show(IWin32Window owner, string id, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, MessageBoxExOptions options = MessageBoxExOptions.None, IMessageBoxHelper helper = null)
        {
            using (MessageBoxEx box = new MessageBoxEx(id, text, caption, buttons, icon, defaultButton, options, helper))
                return box.ShowDialogEx(owner);
        }

        public static DialogResult ShowException(Exception ex)
        {
            return ShowException(null, ex);
        }

        public static DialogResult ShowException(IWin32Window owner, Exception ex)
        {
            return ShowException(ex, owner, MessageBoxExOptions.None);
        }

        /// <summary>With showDetails, the exception's full text follows its message.</summary>
        public static DialogResult ShowException(Exception ex, bool showDetails)
        {
            return ShowException(null, ex, showDetails);
        }

        public static DialogResult ShowException(IWin32Window owner, Exception ex, bool showDetails)
        {
            return ShowException(ex, owner, showDetails ? MessageBoxExOptions.ExpandErrorText : MessageBoxExOptions.None);
        }

        /// <summary>
        /// Shows the exception's message (with ExpandErrorText, its full text); unless NoReport,
        /// AutoProcessExceptions also hands it to ExceptionManager.
        /// </summary>
        public static DialogResult ShowException(Exception ex, IWin32Window owner, MessageBoxExOptions options)
        {
            return ShowException(owner, null, ex, null, options);
        }

        /// <summary>
        /// Shows message (or the exception's own) with the exception's message under it, or its
        /// full text with ExpandErrorText; unless NoReport, AutoProcessExceptions also hands it to
        /// ExceptionManager.
        /// </summary>
        public static DialogResult ShowException(IWin32Window owner, string message, Exception ex, string id, MessageBoxExOptions options = MessageBoxExOptions.None, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            if (ex == null)
                throw new ArgumentNullException("ex");
            if (AutoProcessExceptions && (options & MessageBoxExOptions.NoReport) == 0)
                ExceptionManager.Process(ex, true);
            string detail = (options & MessageBoxExOptions.ExpandErrorText) != 0 ? ex.ToString() : ex.Message;
            string text = message == null || message == ex.Message ? detail : message + Environment.NewLine + Environment.NewLine + detail;
            return Show(owner, id, text, "Error", buttons, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, options);
        }
    }

    public static class MessageBoxExExtensions
    {
        public static DialogResult ShowException(this Exception ex, IWin32Window owner, MessageBoxExOptions options)
        {
            return MessageBoxEx.ShowException(ex, owner, options);
        }
    }
}
