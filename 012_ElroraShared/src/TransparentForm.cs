/*
 * Shows a borderless window whose whole look comes from a 32-bit alpha bitmap pushed to the screen
 * with UpdateLayeredWindow. The child controls are moved onto a second, owned HostForm laid over
 * it. UseBitmap is the one path that pushes pixels, and it also decides when the host is hidden or
 * shown. The optional fade calls UseBitmap from a timer with rising opacity and ends in OnFadeIn.
 * Position, size, visibility, closing and dialog results are kept in step between the two windows,
 * and each moved control sits in a ControlWrapper that paints the matching slice of the bitmap
 * behind it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Elrora.Shared
{
    public class TransparentForm : Form
    {
        #region Values in UseBitmap
        /// <summary>
        /// Win32 calls used by UseBitmap to get screen and memory device contexts, select a GDI
        /// bitmap and push it, and by ShowNoActivate to change z-order without activating.
        /// </summary>
        [DllImport("user32", EntryPoint = "GetDC")]
        private static extern IntPtr
            GetDC(IntPtr hWnd);

        [DllImport("user32", EntryPoint = "ReleaseDC")]
        private static extern IntPtr
            ReleaseDC(IntPtr hWnd, IntPtr hdc);

        [DllImport("gdi32", EntryPoint = "DeleteDC")]
        private static extern bool
            DeleteDC(IntPtr hdc);

        [DllImport("gdi32", EntryPoint = "DeleteObject")]
        private static extern bool
            DeleteObject(
            IntPtr hobject);

        [DllImport("gdi32", EntryPoint = "CreateCompatibleBitmap")]
        private static extern IntPtr
            CreateCompatibleBitmap(IntPtr hdc, int width, int height);

        [DllImport("gdi32", EntryPoint = "CreateCompatibleDC")]
        private static extern IntPtr
            CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32", EntryPoint = "SelectObject")]
        private static extern IntPtr
            SelectObject(IntPtr hdc, IntPtr hobject);

        /// <summary>
        /// SetLastError is on so the failure path in UseBitmap can read the Win32 error code.
        /// </summary>
        [DllImport("user32", EntryPoint = "UpdateLayeredWindow", SetLastError = true)]
        private static extern bool
            UpdateLayeredWindow(
            IntPtr hWnd,
            IntPtr hdcDst,
            ref Point pptDst,
            ref Size psize,
            IntPtr hdcSrc,
            ref Point pptSrc,
            IntPtr crKey,
            ref UInt32 pblend,
            UInt32 dwFlags);

        [DllImport("user32", EntryPoint = "SetWindowPos")]
        private static extern bool SetWindowPos(
            IntPtr hWnd,
            IntPtr hwndAfter,
            int x, int y, int cx, int cy,
            uint flags);
        #endregion

        private EventHandler _fadeIn;
        /// <summary>
        /// Opacity given to the whole host form and so to every moved control; kept here so a host
        /// created later still gets it.
        /// </summary>
        private double _childOpacity = 1.0;
        /// <summary>
        /// Stored key used until the host exists; after that the getter reads the host's
        /// TransparencyKey instead.
        /// </summary>
        private Color _hostTransparencyKey;
        /// <summary>
        /// Set only by OnFadeIn, whether it runs after the timer or at once from OnLoad.
        /// </summary>
        private bool _finishedFading;
        private bool _fadeInForm;
        /// <summary>
        /// Fade duration in milliseconds; OnLoad derives the step and timer interval from it.
        /// </summary>
        private int _fadeSpeed = 200;
        private HostForm _hostForm;
        /// <summary>
        /// Amount added to _opacity on each fade tick; OnLoad overwrites this default.
        /// </summary>
        private int _fadeStep = 8;
        /// <summary>
        /// Last opacity passed to UseBitmap, 0 to 255; SetVisibleCore shows the host only once this
        /// reaches 255.
        /// </summary>
        private int _opacity;
        /// <summary>
        /// Bitmap currently on screen, possibly a converted copy of BackgroundImage; ControlWrapper
        /// paints its backgrounds from it.
        /// </summary>
        private Bitmap _theBitmap;
        private bool _easyMove = true;
        private bool _mouseDown;
        /// <summary>
        /// Press point in client coordinates, used as the anchor for drag offsets.
        /// </summary>
        private Point _firstClick = Point.Empty;
        /// <summary>
        /// Set during a drag so the Click that follows the release is dropped.
        /// </summary>
        private bool _swallowClick;

        public TransparentForm()
        {
            this.ControlBox =
                this.MinimizeBox =
                this.MaximizeBox = false;
            // No host exists yet, so this only stores the key; CreateHostForm later pushes it to
            // the host.
            this.HostTransparencyKey =
                Color.FromArgb(254, 254, 254);

            this.SuspendLayout();
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.FixedWidth |
                ControlStyles.FixedHeight |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            this.BackColor = Color.Transparent;
            this.FormBorderStyle = FormBorderStyle.None;
            this.BackgroundImageLayout =
                ImageLayout.None;
            this.ResumeLayout();

            // Outside design mode, every control added to this form is moved straight onto the
            // host form through this handler.
            this.ControlAdded += new ControlEventHandler(TransparentForm_ControlAdded);
        }

        public event EventHandler FadeIn
        {
            add { _fadeIn += value; }
            remove { _fadeIn -= value; }
        }

        /// <summary>
        /// Marks the fade as done, raises FadeIn, then pushes the bitmap at 255, which also lets
        /// UseBitmap show the host if this form is visible.
        /// </summary>
        protected virtual void OnFadeIn(EventArgs e)
        {
            _finishedFading = true;
            if (_fadeIn != null)
                _fadeIn(this, e);
            if (_theBitmap != null)
                UseBitmap(_theBitmap, 255);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                if (DesignMode)
                    return base.CreateParams;

                CreateParams retVal = base.CreateParams;
                // Outside design mode this adds the extended style bit 0x00080000 to the window;
                // design mode keeps the base parameters so the designer shows an ordinary form.
                retVal.ExStyle |= 0x00080000;
                return retVal;
            }
        }

        #region Properties

        [Category("Appearance")]
        [ParenthesizePropertyName(true)]
        [Description("The color to use for the background of the host form. Any transparent controls will use this as their base for soft edges.")]
        public Color HostTransparencyKey
        {
            get
            {
                if (_hostForm == null)
                    return _hostTransparencyKey;
                else
                    return _hostForm.TransparencyKey;
            }
            set
            {
                // The old color is captured before the change so controls still using it can
                // follow the new one.
                Color oldColor = (_hostForm == null) ? _hostTransparencyKey : _hostForm.TransparencyKey;
                _hostTransparencyKey = value;
                if (_hostForm != null)
                {
                    _hostForm.TransparencyKey = value;
                    _hostForm.BackColor = value;
                    // Each host child is a ControlWrapper whose first child is the wrapped
                    // control; only wrapped controls whose back color still equals the old key are
                    // recolored, so colors set by hand stay.
                    foreach (Control c in _hostForm.Controls)
                    {
                        if (c.Controls[0].BackColor == oldColor)
                            c.Controls[0].BackColor = value;
                    }
                }
            }
        }

        [Category("Appearance")]
        [Description("The opacity of the controls on top of the bitmap.")]
        [TypeConverter(typeof(OpacityConverter))]
        public double ControlsOpacity
        {
            get { return _childOpacity; }
            set
            {
                // Applied to the whole host form, so every moved control fades together.
                if (_hostForm != null)
                {
                    _hostForm.Opacity = value;
                }
                _childOpacity = value;
            }
        }

        [Browsable(false)]
        public bool FinishedFading
        {
            get { return _finishedFading; }
        }

        [Category("Behavior")]
        [Description("Indicates if the form should fade in when it is first displayed.")]
        public bool FadeInForm
        {
            get { return _fadeInForm; }
            set { _fadeInForm = value; }
        }

        [Category("Behavior")]
        [Description("The time in milliseconds it takes to fade in the form.")]
        [NotifyParentProperty(true)]
        [DefaultValue(200)]
        public int FadeSpeed
        {
            get { return _fadeSpeed; }
            set { _fadeSpeed = value; }
        }

        /// <summary>
        /// When true, a left-button drag anywhere on the bitmap moves the form.
        /// </summary>
        public bool EasyMove
        {
            get { return _easyMove; }
            set { _easyMove = value; }
        }

        /// <summary>
        /// Null until CreateHostForm runs.
        /// </summary>
        public Form ControlHostForm
        {
            get { return _hostForm; }
        }
        #endregion

        protected override void OnBackgroundImageChanged(EventArgs e)
        {
            base.OnBackgroundImageChanged(e);
            if (this.BackgroundImage != null)
            {
                // Only the size is applied; BoundsSpecified.Size makes the 0, 0 location ignored.
                this.SetBounds(0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height, BoundsSpecified.Size);
            }
        }

        protected override void OnCreateControl()
        {
            // Pushes the bitmap before base.OnCreateControl, starting at 0 when fading in,
            // otherwise at Opacity scaled to 0 to 255 (0.5 gives 127). A background image that is
            // not a Bitmap becomes null here and makes UseBitmap throw.
            if (this.BackgroundImage != null && _theBitmap != this.BackgroundImage)
                UseBitmap(this.BackgroundImage as Bitmap, _fadeInForm ? 0 : (int)(this.Opacity * 255));
            base.OnCreateControl();
        }

        /// <summary>
        /// Pushes bmp at a constant opacity, resizes the form to it and then hides or shows the
        /// host; _theBitmap and _opacity record the last call.
        /// </summary>
        protected void UseBitmap(Bitmap bmp, int opacity)
        {
            if (bmp == null)
                throw new ArgumentNullException("bmp");

            // Calls after disposal, such as from a still-running fade timer, do nothing.
            if (IsDisposed)
                return;

            // Formats other than 32-bit ARGB and premultiplied ARGB are redrawn onto a new
            // premultiplied 32-bit bitmap so the pixels carry alpha; that copy becomes _theBitmap.
            if (bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb &&
                bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                Bitmap b = new Bitmap(bmp.Width, bmp.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.DrawImage(bmp, 0, 0);
                }
                bmp = b;
            }

            this.SetBounds(0, 0, bmp.Width, bmp.Height, BoundsSpecified.Size);

            IntPtr screenDc = IntPtr.Zero;
            IntPtr memDc = IntPtr.Zero;
            IntPtr hBitmap = IntPtr.Zero;
            try
            {
                // Assigned before the GDI calls, so it is set even if the push throws.
                _theBitmap = bmp;
                screenDc = GetDC(IntPtr.Zero);
                memDc = CreateCompatibleDC(screenDc);
                // GetHbitmap makes a separate GDI bitmap, freed in finally; Black is the
                // background color it is given.
                hBitmap = bmp.GetHbitmap(Color.Black);
                SelectObject(memDc, hBitmap);

                // The current screen position is passed, so the push changes size and content but
                // not location.
                Point dest = new Point(this.Left, this.Top);
                Point src = new Point(0, 0);
                Size size = new Size(bmp.Width, bmp.Height);
                // Puts opacity in the third byte of the blend value with 0x01 in the top byte;
                // only the low eight bits count, so 128 gives 0x01800000 and 300 would wrap to 44.
                uint blend = (uint)(0x01000000 | ((opacity & 0x000000FF) << 16));

                // On failure the last Win32 error becomes an exception, and the finally block
                // still frees the GDI objects.
                if (!UpdateLayeredWindow(
                    this.Handle,
                    screenDc,
                    ref dest, ref size,
                    memDc,
                    ref src,
                    IntPtr.Zero,
                    ref blend, 0x00000002))
                {
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
            }
            finally
            {
                if (hBitmap != IntPtr.Zero)
                    DeleteObject(hBitmap);
                if (memDc != IntPtr.Zero)
                    DeleteDC(memDc);
                if (screenDc != IntPtr.Zero)
                    ReleaseDC(this.Handle, screenDc);
            }

            // Below 255 an existing host, and so every control, is hidden; otherwise, if this form
            // is visible, the host is lined up with it and ShowHostForm brings it up.
            if (opacity < 255 && _hostForm != null)
            {
                _hostForm.Visible = false;
            }
            else if (this.Visible)
            {
                if (_hostForm != null)
                    _hostForm.SetBounds(this.Left, this.Top, Width, Height);
                ShowHostForm();
            }
            _opacity = opacity;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            // Without a bitmap there is nothing to fade and OnFadeIn is not called, so
            // FinishedFading stays false.
            if (_theBitmap == null)
                return;

            // Skips the fade when it is off or when SettingsManager reports Terminal Services, and
            // finishes at once.
            if (!_fadeInForm || SettingsManager.IsTerminalServices)
            {
                OnFadeIn(EventArgs.Empty);
                return;
            }

            // Shorter fade times get larger steps, and the interval spreads the time over 256 /
            // step ticks: FadeSpeed 200 gives step 16 and 200 / 16 = 12 ms. FadeSpeed 0 or less
            // gives step 64 and is raised to the 1 ms minimum. This Windows Forms timer ticks on
            // the UI thread, so DoFadeIn can touch the form directly.
            Timer t = new Timer();
            if (_fadeSpeed < 100)
                _fadeStep = 64;
            else if (_fadeSpeed < 200)
                _fadeStep = 32;
            else if (_fadeSpeed < 400)
                _fadeStep = 16;
            else if (_fadeSpeed < 800)
                _fadeStep = 8;
            else if (_fadeSpeed < 1600)
                _fadeStep = 4;
            else
                _fadeStep = 2;
            t.Interval = Math.Max(_fadeSpeed / (256 / _fadeStep), 1);
            t.Tick += new EventHandler(DoFadeIn);
            t.Start();
        }

        /// <summary>
        /// Each tick raises _opacity by the step, capped at 255, and pushes the bitmap; the tick
        /// after 255 is reached calls OnFadeIn and stops the timer. With step 16 from 0 that is 15
        /// ticks to 240, one to 255 and one more to finish.
        /// </summary>
        private void DoFadeIn(object sender, EventArgs e)
        {
            if (_opacity < 255)
            {
                _opacity += _fadeStep;
                if (_opacity > 255)
                    _opacity = 255;
                this.UseBitmap(_theBitmap, _opacity);
            }
            else
            {
                OnFadeIn(EventArgs.Empty);
                ((Timer)sender).Stop();
            }
        }

        /// <summary>
        /// The host follows visibility, but is shown only at full opacity and when controls sit on
        /// the host or still on this form; hiding, or showing mid-fade, hides the host.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (DesignMode)
            {
                base.SetVisibleCore(value);
                return;
            }

            base.SetVisibleCore(value);
            if (value && _opacity >= 255)
            {
                if (_hostForm != null && _hostForm.Controls.Count > 0)
                {
                    ShowHostForm();
                }
                else if (this.Controls.Count > 0)
                {
                    ShowHostForm();
                }
            }
            else
            {
                if (_hostForm != null)
                    _hostForm.Visible = false;
            }
        }

        private void TransparentForm_ControlAdded(object sender, ControlEventArgs e)
        {
            if (DesignMode)
                return;

            AddChildControl(e.Control);
        }

        /// <summary>
        /// Acts only when the host exists and is visible, moving any controls still on this form to
        /// it and then bringing the host to the front.
        /// </summary>
        private void AddChildControls()
        {
            if (_hostForm != null && _hostForm.Visible)
            {
                if (this.Controls.Count > 0)
                {
                    foreach (Control ctl in this.Controls)
                    {
                        AddChildControl(ctl);
                    }
                    _hostForm.BringToFront();
                }
            }
        }

        /// <summary>
        /// Ensures the host exists and gives controls with an empty or default Control back color
        /// the host key, which the host's TransparencyKey makes see-through. It then detaches ctl
        /// from this form, wraps it and adds the wrapper to the host, showing the host if this form
        /// is already visible.
        /// </summary>
        private void AddChildControl(Control ctl)
        {
            CreateHostForm();
            if (ctl.BackColor == Color.Empty || ctl.BackColor == SystemColors.Control)
                ctl.BackColor = HostTransparencyKey;
            if (ctl.Parent == this)
                this.Controls.Remove(ctl);
            _hostForm.Controls.Add(new ControlWrapper(this, ctl));
            if (!_hostForm.Visible)
                if (this.Visible)
                    ShowHostForm();
        }

        /// <summary>
        /// Public route onto the same path; the control goes to the host without passing through
        /// this form's Controls collection.
        /// </summary>
        public void AddControl(Control ctl)
        {
            this.AddChildControl(ctl);
        }

        /// <summary>
        /// Returns early if the host is already up. Otherwise the host is created if needed and,
        /// when controls exist on either form, placed over this form, shown, owned by it and given
        /// the same TopMost. Controls still on this form are then moved over if the host has none.
        /// </summary>
        private void ShowHostForm()
        {
            if (_hostForm != null && _hostForm.Visible)
            {
                return;
            }

            CreateHostForm();
            if (_hostForm.Controls.Count > 0 || this.Controls.Count > 0)
            {
                _hostForm.StartPosition = FormStartPosition.Manual;
                _hostForm.SetBounds(this.Left, this.Top, Width, Height, BoundsSpecified.All);
                _hostForm.Show();
                // Ownership keeps the host above this form and ties it to this form's minimizing
                // and closing.
                _hostForm.Owner = this;
                _hostForm.TopMost = TopMost;
            }
            if (_hostForm.Controls.Count == 0 && this.Controls.Count > 0)
            {
                AddChildControls();
            }
        }

        /// <summary>
        /// Creates the host once, as a borderless, taskbar-less owned window; setting
        /// HostTransparencyKey again is what copies the stored key into the host's TransparencyKey
        /// and BackColor.
        /// </summary>
        private void CreateHostForm()
        {
            if (_hostForm == null)
            {
                _hostForm = new HostForm(this);
                _hostForm.FormBorderStyle = FormBorderStyle.None;
                _hostForm.ShowInTaskbar = false;
                // The 10 by 10 size only lasts until ShowHostForm sets the host's bounds to this
                // form's.
                _hostForm.Size = new Size(10, 10);
                _hostForm.StartPosition = FormStartPosition.Manual;
                this.HostTransparencyKey = _hostTransparencyKey;
                AddChildControls();
                _hostForm.Owner = this;
                _hostForm.TopMost = this.TopMost;
                _hostForm.Opacity = _childOpacity;
            }
        }

        /// <summary>
        /// Closes the host along with this form unless the host started the close, which IsClosing
        /// marks, so the close does not bounce back to the host.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (DesignMode)
                return;

            if (_hostForm != null && !_hostForm.IsClosing)
                _hostForm.Close();
        }

        /// <summary>
        /// A left press with EasyMove on starts a drag; the mouse is captured so move events keep
        /// arriving when the pointer leaves the window.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left && _easyMove)
            {
                _mouseDown = true;
                _firstClick = new Point(e.X, e.Y);
                this.Capture = true;
            }
        }

        /// <summary>
        /// Ends a drag on any left release, even with EasyMove off; then the host is activated and
        /// focus returned to this form.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                _mouseDown = false;
                _firstClick = Point.Empty;
                this.Capture = false;
                if (_hostForm != null)
                {
                    _hostForm.Activate();
                    _hostForm.Focus();
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Drops the one Click that follows a drag and clears the flag, so the next real click goes
        /// through.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (_swallowClick)
            {
                _swallowClick = false;
                return;
            }
            base.OnClick(e);
        }

        /// <summary>
        /// During a drag the host is first set to where this form stands, then this form moves by
        /// the pointer's offset from the press point: a press at (10, 10) and a move to (15, 12)
        /// shifts it by (5, 2).
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (_mouseDown)
            {
                if (_hostForm != null)
                    _hostForm.SetBounds(
                        this.Left,
                        this.Top,
                        -1, -1, BoundsSpecified.Location);
                this.SetBounds(
                    (Left + (e.X - _firstClick.X)),
                    (Top + (e.Y - _firstClick.Y)),
                    -1, -1, BoundsSpecified.Location);
                _swallowClick = true;
            }
        }

        /// <summary>
        /// Outside a drag, keeps the host's size equal to this form's while visible; location is
        /// left to OnMove.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (!_mouseDown)
                if (Visible && _hostForm != null)
                    _hostForm.SetBounds(
                        this.Left,
                        this.Top,
                        this.Width,
                        this.Height,
                        BoundsSpecified.Size);
        }

        /// <summary>
        /// Outside a drag, moves the host to this form's location; BoundsSpecified.Location makes
        /// the size passed ignored.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);

            if (!_mouseDown)
                if (_hostForm != null)
                    _hostForm.SetBounds(
                        this.Left,
                        this.Top,
                        this.Width,
                        this.Height,
                        BoundsSpecified.Location);
        }

        /// <summary>
        /// Shows the window through SetWindowPos without activating it, with the insert-after
        /// handle picked by topMost, then sets Visible so Windows Forms' state matches and
        /// SetVisibleCore can show the host.
        /// </summary>
        public void ShowNoActivate(bool topMost)
        {
            const UInt32 SWP_NOSIZE = 0x0001;
            const UInt32 SWP_NOMOVE = 0x0002;
            const UInt32 SWP_NOACTIVATE = 0x0010;
            const UInt32 SWP_SHOWWINDOW = 0x0040;

            SetWindowPos(
                this.Handle,
                (IntPtr)(topMost ? -1 : -2),
                0, 0, 0, 0,
                SWP_NOACTIVATE | SWP_NOMOVE | SWP_NOSIZE | SWP_SHOWWINDOW);
            this.Visible = true;
        }

        /// <summary>
        /// Owned window that carries the moved controls; closing it is turned into closing the
        /// owner.
        /// </summary>
        private class HostForm : Form
        {
            private TransparentForm _tf;
            private bool _isClosing;

            public HostForm(TransparentForm tf)
                : base()
            {
                _tf = tf;
            }

            public bool IsClosing
            {
                get { return _isClosing; }
                set { _isClosing = value; }
            }

            /// <summary>
            /// Marks the close so the owner's OnClosing leaves the host alone, then copies the
            /// DialogResult to the owner and closes it. If the owner is still alive, its close was
            /// cancelled, so the host's close is cancelled too and the controls stay. The flag is
            /// cleared at the end.
            /// </summary>
            protected override void OnClosing(CancelEventArgs e)
            {
                _isClosing = true;
                base.OnClosing(e);
                if (!e.Cancel)
                {
                    Owner.DialogResult = this.DialogResult;
                    Owner.Close();
                    if (Owner != null && !Owner.IsDisposed)
                        e.Cancel = true;
                }
                _isClosing = false;
            }
        }

        /// <summary>
        /// Holds one moved control at its own origin and paints, as its background, the part of the
        /// form's bitmap under its bounds, so the control's transparent parts show the bitmap.
        /// </summary>
        private class ControlWrapper : Control
        {
            TransparentForm _tf;
            Control _ctl;

            public ControlWrapper(TransparentForm tf, Control ctl)
                : base()
            {
                _tf = tf;
                _ctl = ctl;

                // Takes the control's bounds as its own and moves the control to 0, 0 inside, so
                // it stays where it was relative to the form.
                this.SetBounds(ctl.Left, ctl.Top, ctl.Width, ctl.Height);
                this.Controls.Add(_ctl);
                _ctl.Location = new Point(0, 0);
                this.SetStyle(
                    ControlStyles.ContainerControl |
                    ControlStyles.UserPaint |
                    ControlStyles.ResizeRedraw |
                    ControlStyles.SupportsTransparentBackColor |
                    ControlStyles.AllPaintingInWmPaint,
                    true);
                this.BackColor = Color.Transparent;
                Button b = ctl as Button;
                // Such a button's own form is the host, so its click is forwarded to also set the
                // transparent form's DialogResult.
                if (b != null && b.DialogResult != DialogResult.None)
                    b.Click += new EventHandler(btn_Click);
                // The wrapper's visibility and size follow the control through these handlers.
                Visible = ctl.Visible;
                ctl.SizeChanged += new EventHandler(ctl_SizeChanged);
                ctl.VisibleChanged += new EventHandler(ctl_VisibleChanged);
            }

            private void btn_Click(object sender, EventArgs e)
            {
                Button b = sender as Button;
                _tf.DialogResult = b.DialogResult;
            }

            /// <summary>
            /// The base Control constructor can read DefaultSize before _ctl is assigned, hence the
            /// null check.
            /// </summary>
            protected override Size DefaultSize
            {
                get
                {
                    if (_ctl != null)
                        return _ctl.Size;
                    return base.DefaultSize;
                }
            }

            private void ctl_VisibleChanged(object sender, EventArgs e)
            {
                if (this.Visible != _ctl.Visible)
                    Visible = _ctl.Visible;
            }

            private void ctl_SizeChanged(object sender, EventArgs e)
            {
                this.Size = _ctl.Size;
            }

            protected override void OnPaintBackground(PaintEventArgs e)
            {
                // Draws the slice of _theBitmap given by Bounds at the wrapper's origin; host
                // client coordinates match bitmap coordinates because the borderless host is
                // placed and sized over the form.
                e.Graphics.DrawImage(_tf._theBitmap, 0, 0, this.Bounds, GraphicsUnit.Pixel);
            }
        }
    }
}
