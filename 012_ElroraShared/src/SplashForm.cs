/*
 * Shows a borderless, topmost splash window whose pixels, per-pixel alpha included, come from a
 * bitmap pushed through the Win32 layered-window API rather than from painting. UseBitmap copies
 * the bitmap into a GDI memory context and hands it to the window at a given overall opacity. On
 * load, a timer calls it again with rising opacity and then raises FadeIn. ShowOnNewThread creates
 * and runs the form on its own background thread with its own message loop, so the splash keeps
 * updating while the caller's thread is busy.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Elrora.Shared {
    public class SplashForm : Form {
        #region User32 and GDI32 calls
        [DllImport("user32", SetLastError = true)]
        private static extern bool UpdateLayeredWindow(IntPtr hWnd, IntPtr hdcDst, ref Point pptDst,
            ref Size psize, IntPtr hdcSrc, ref Point pptSrc, IntPtr crKey, ref uint pblend, uint dwFlags);
        [DllImport("user32")]
        private static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32")]
        private static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("gdi32")]
        private static extern IntPtr CreateCompatibleDC(IntPtr hDC);
        [DllImport("gdi32")]
        private static extern bool DeleteDC(IntPtr hDC);
        [DllImport("gdi32")]
        private static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
        [DllImport("gdi32")]
        private static extern bool DeleteObject(IntPtr hObject);
        [DllImport("gdi32")]
        private static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);
        #endregion

        public SplashForm() {
            SuspendLayout();
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.Opaque, false);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout();
        }

        #region Event
        private EventHandler _onFadeIn;
        public event EventHandler FadeIn {
            add { _onFadeIn = (EventHandler)Delegate.Combine(_onFadeIn, value); }
            remove { _onFadeIn = (EventHandler)Delegate.Remove(_onFadeIn, value); }
        }
        /// <summary>
        /// FinishedFading is set before the handlers run, so any handler that reads it already sees
        /// true.
        /// </summary>
        protected virtual void OnFadeIn(EventArgs e) {
            _finishedFading = true;
            if (_onFadeIn != null) {
                _onFadeIn(this, e);
            }
        }
        #endregion

        /// <summary>
        /// UpdateLayeredWindow in UseBitmap only works on a window whose handle was created with
        /// this extended style.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x00080000; // WS_EX_LAYERED
                return cp;
            }
        }

        private bool _finishedFading;
        public bool FinishedFading {
            get { return _finishedFading; }
        }

        /// <summary>
        /// Under Terminal Services the fade is skipped and FadeIn is raised at once. The Windows
        /// Forms timer ticks every 10 ms on this form's own thread.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if (SettingsManager.IsTerminalServices) {
                OnFadeIn(EventArgs.Empty);
                return;
            }

            System.Windows.Forms.Timer fade = new System.Windows.Forms.Timer();
            fade.Interval = 10;
            fade.Tick += new EventHandler(DoFadeIn);
            fade.Start();
        }

        private Bitmap _theBitmap;
        private int _opacity = 0;
        /// <summary>
        /// Each tick adds 8 to the opacity and redraws _theBitmap, which UseBitmap must already
        /// have set. The values run 8, 16 ... 248, then 256 is clamped to 255, and the tick after
        /// that raises FadeIn and stops the timer. _opacity always starts at 0, whatever opacity
        /// UseBitmap was first given.
        /// </summary>
        private void DoFadeIn(object sender, EventArgs e) {
            if (_opacity < 255) {
                _opacity += 8;
                if (_opacity > 255)
                    _opacity = 255;

                UseBitmap(_theBitmap, _opacity);
            } else {
                OnFadeIn(EventArgs.Empty);
                ((System.Windows.Forms.Timer)sender).Stop();
            }
        }
        public void UseBitmap(Bitmap bmp) {
            UseBitmap(bmp, 255);
        }
        /// <summary>
        /// Per-pixel alpha needs 32-bit ARGB, so any other format is redrawn into a premultiplied
        /// ARGB copy, and the caller's bitmap is not modified.
        /// </summary>
        public void UseBitmap(Bitmap bmp, int opacity) {
            if (bmp == null)
                throw new ArgumentNullException("bmp");

            if (bmp.PixelFormat != PixelFormat.Format32bppPArgb &&
                bmp.PixelFormat != PixelFormat.Format32bppArgb) {
                Bitmap newBitmap = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppPArgb);

                using (Graphics g = Graphics.FromImage(newBitmap)) {
                    g.DrawImage(bmp, 0, 0);
                }

                bmp = newBitmap;
            }

            SuspendLayout();
            // For example, a 1920x1040 working area and a 400x300 bitmap give the location (760,
            // 370); the working area's own offset is not added.
            Rectangle workingArea = Screen.GetWorkingArea(this);
            SetBounds((workingArea.Width - bmp.Width) / 2, (workingArea.Height - bmp.Height) / 2, bmp.Width, bmp.Height);

            IntPtr screenDc = IntPtr.Zero;
            IntPtr memDc = IntPtr.Zero;
            IntPtr hBitmap = IntPtr.Zero;
            try {
                _theBitmap = bmp;
                screenDc = GetDC(IntPtr.Zero);
                memDc = CreateCompatibleDC(screenDc);
                // GetHbitmap creates a new GDI bitmap filled over a black background, and the
                // finally block frees it along with both device contexts.
                hBitmap = bmp.GetHbitmap(Color.Black);
                SelectObject(memDc, hBitmap);

                Point topPos = new Point(Left, Top);
                Point pointSource = new Point(0, 0);
                Size windowSize = new Size(bmp.Width, bmp.Height);

                // The uint packs a BLENDFUNCTION. Bits 16-23 hold SourceConstantAlpha, which
                // scales the whole image, and 0x01000000 is AC_SRC_ALPHA. Opacity 128 therefore
                // gives 0x01800000. The flag 2 is ULW_ALPHA.
                int blend = opacity & 0xff;
                uint nBlend = (uint)(blend << 16) | 0x01000000;
                if (!UpdateLayeredWindow(Handle, screenDc, ref topPos, ref windowSize, memDc, ref pointSource, IntPtr.Zero, ref nBlend, 2)) {
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
            } finally {
                if (hBitmap != IntPtr.Zero)
                    DeleteObject(hBitmap);

                if (memDc != IntPtr.Zero)
                    DeleteDC(memDc);

                if (screenDc != IntPtr.Zero)
                    ReleaseDC(IntPtr.Zero, screenDc);
            }
            ResumeLayout();
        }

        /// <summary>
        /// Polls every 100 ms until the thread has created the form, which may happen before its
        /// bitmap is applied or its message loop runs. The form belongs to the splash thread, so
        /// other threads should reach it through Invoke.
        /// </summary>
        public static SplashForm ShowOnNewThread(Bitmap bmp, bool doFadeIn) {
            Starter s = new Starter(bmp, doFadeIn);
            new Thread(s.Start) { Name = "Splash Thread", IsBackground = true }.Start();
            while (s.Form == null)
                Thread.Sleep(100);
            return s.Form;
        }

        class Starter {
            #region Data
            private Bitmap _bmp;
            private bool _doFade;
            public SplashForm Form;
            #endregion

            #region Constructor
            public Starter(Bitmap bmp, bool doFade) {
                _bmp = bmp;
                _doFade = doFade;
            }
            #endregion

            #region Members
            /// <summary>
            /// doFade only picks the first opacity, 0 or 255. Application.Run then blocks this
            /// thread in the form's message loop until the form closes.
            /// </summary>
            public void Start() {
                Form = new SplashForm();
                Form.UseBitmap(_bmp, _doFade ? 0 : 255);

                Application.Run(Form);
            }
            #endregion
        }
    }
}
