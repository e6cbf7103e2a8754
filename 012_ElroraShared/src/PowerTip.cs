using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>
    /// Rich tool tips for controls: each control gets a PowerTipInfo (its text and hint), shown on
    /// hover; notices and errors are shown at a control on request.
    /// </summary>
    [ProvideProperty("PowerTip", typeof(Control))]
    public class PowerTip : Component, IExtenderProvider, ISupportInitialize
    {
        private readonly Dictionary<Control, PowerTipInfo> _tips = new Dictionary<Control, PowerTipInfo>();
        private readonly ToolTip _toolTip = new ToolTip();
        private readonly ToolTip _noticeTip = new ToolTip { IsBalloon = true };
        private Control _noticeControl;

        public PowerTip() { }

        public PowerTip(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>What a control's tip shows.</summary>
        public class PowerTipInfo
        {
            public PowerTipInfo() { }
            public PowerTipInfo(PowerTip owner) { Owner = owner; }
            public PowerTip Owner { get; }
            public Control Control { get; set; }
            public string Tip { get; set; }
            public string Hint { get; set; }
            public string Title { get; set; }
            public string HeaderText { get; set; }
            public string Header { get { return HeaderText; } set { HeaderText = value; } }
            public System.Drawing.Image Image { get; set; }
            public int InitialDelay { get; set; }
            public PowerTipStyle Style { get; set; }
            public string Body { get { return Tip; } set { Tip = value; } }
            public string Text { get { return Tip; } set { Tip = value; } }
            public override string ToString() { return string.IsNullOrEmpty(Hint) ? Tip : Tip + Environment.NewLine + Hint; }
        }

        public bool Enabled { get { return _toolTip.Active; } set { _toolTip.Active = value; } }
        public int InitialDelay { get { return _toolTip.InitialDelay; } set { _toolTip.InitialDelay = value; } }
        public int ReshowDelay { get { return _toolTip.ReshowDelay; } set { _toolTip.ReshowDelay = value; } }
        public int AutoPopDelay { get { return _toolTip.AutoPopDelay; } set { _toolTip.AutoPopDelay = value; } }
        public bool UseFading { get { return _toolTip.UseFading; } set { _toolTip.UseFading = value; } }
        public PowerTipStyle Style { get; set; }
        public Color Color { get; set; }
        public Color GradientColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public string Footer { get; set; }
        public PowerTipIcon StandardIcon { get; set; }
        public PowerTipIcon StandardFooterIcon { get; set; }
        public bool UseErrorColors { get; set; }
        public bool ShowArrow { get; set; }
        public int FixedWidth { get; set; }
        public bool InterceptSystemTooltips { get; set; }
        public Control InterceptContainer { get; set; }
        public List<IntPtr> SkipHandles { get; } = new List<IntPtr>();
        public bool IsTipVisible { get; private set; }

        public event EventHandler NoticeShown;
        public event EventHandler NoticeClosed;

        public bool CanExtend(object extendee)
        {
            return extendee is Control;
        }

        public PowerTipInfo GetPowerTip(Control control)
        {
            PowerTipInfo info;
            return _tips.TryGetValue(control, out info) ? info : null;
        }

        public void SetPowerTip(Control control, string tip)
        {
            SetPowerTip(control, new PowerTipInfo(this) { Tip = tip });
        }

        public void SetPowerTip(Control control, PowerTipInfo info)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            if (info == null || (string.IsNullOrEmpty(info.Tip) && string.IsNullOrEmpty(info.Hint)))
            {
                _tips.Remove(control);
                _toolTip.SetToolTip(control, null);
                return;
            }
            info.Control = control;
            _tips[control] = info;
            _toolTip.SetToolTip(control, info.ToString());
        }

        public void SetPowerTipInfo(Control control, PowerTipInfo info)
        {
            SetPowerTip(control, info);
        }

        /// <summary>Registers the form whose controls the tips appear over.</summary>
        public void SupplyForm(Form form)
        {
            if (InterceptContainer == null)
                InterceptContainer = form;
        }

        public void ShowTip(Control control)
        {
            PowerTipInfo info = GetPowerTip(control);
            if (info == null)
                return;
            _toolTip.Show(info.ToString(), control, 0, control.Height);
            IsTipVisible = true;
        }

        /// <summary>
        /// Shows a tip with its title, footer, hint and image at the location (over control, or
        /// the screen when control is null).
        /// </summary>
        public void ShowTip(Control control, PowerTipAlignment alignment, string text, string title, string footer, string hint, Image image, Point location, bool reshow)
        {
            string tip = string.Join(Environment.NewLine, new[] { title, text, hint, footer }.Where(s => !string.IsNullOrEmpty(s)));
            Control target = control ?? InterceptContainer;
            if (target == null || !target.IsHandleCreated)
                return;
            Point at = control == null ? target.PointToClient(location) : location;
            _toolTip.Show(tip, target, at);
            IsTipVisible = true;
        }

        public void CloseTip()
        {
            foreach (Control control in _tips.Keys)
                _toolTip.Hide(control);
            IsTipVisible = false;
        }

        /// <summary>Shows message in a balloon at the control until CloseNotice.</summary>
        public void ShowNotice(Control control, string message)
        {
            CloseNotice();
            _noticeControl = control;
            if (control.IsHandleCreated)
                _noticeTip.Show(message, control, control.Width / 2, control.Height);
            NoticeShown?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Shows message (with title and footer when given) at the control.</summary>
        public void ShowNotice(Control control, PowerTipAlignment alignment, string message, string title, string footer, Point location)
        {
            string text = message;
            if (!string.IsNullOrEmpty(title)) text = title + Environment.NewLine + text;
            if (!string.IsNullOrEmpty(footer)) text = text + Environment.NewLine + footer;
            ShowNotice(control, text);
        }

        public void CloseNotice()
        {
            if (_noticeControl == null)
                return;
            _noticeTip.Hide(_noticeControl);
            _noticeControl = null;
            NoticeClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Marks the control with the error (clearing it when null) and shows it as a notice.</summary>
        public void ShowError(Control control, object error, ErrorProvider provider)
        {
            string text = error is Exception ex ? ex.Message : error as string;
            ShowError(control, text, provider);
        }

        public void ShowError(Control control, string error, ErrorProvider provider)
        {
            provider?.SetError(control, error ?? "");
            if (string.IsNullOrEmpty(error))
                CloseNotice();
            else
                ShowNotice(control, error);
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
                _noticeTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
