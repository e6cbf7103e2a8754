/*
 * Shows a borderless, per-pixel-alpha splash window. The constructor decodes AboutBack.Bytes into
 * a bitmap, draws the title, subtitle, version and license text onto it, each with a one-pixel
 * drop shadow, and passes the result to UseBitmap. UseBitmap makes sure the bitmap is 32bpp ARGB,
 * centres the form on the bitmap's size and pushes the pixels to the layered window with a
 * constant alpha. OnLoad then starts a timer whose ticks call UseBitmap again with rising opacity
 * until the window is opaque. Under Terminal Services there is no fade and the window appears
 * fully opaque at once. A click, Escape or Return closes it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Elrora.Shared
{
    public partial class AboutForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Bitmap last handed to UseBitmap, after any format conversion; each fade tick reuses it,
        /// and Dispose releases it.
        /// </summary>
        private Bitmap _theBitmap = null;
        /// <summary>
        /// Current fade level from 0 to 255. It starts at 0 to match the constructor's first
        /// UseBitmap(newBitmap, 0) call.
        /// </summary>
        private int _opacity;


        /// <summary>
        /// Win32 GDI and layered-window entry points, used only by UseBitmap to copy the bitmap
        /// onto the window.
        /// </summary>
        [DllImport("user32", EntryPoint = "GetDC")] 
        private static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32", EntryPoint = "ReleaseDC")]
        private static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hdc);
        [DllImport("gdi32", EntryPoint = "DeleteDC")] 
        private static extern bool DeleteDC(IntPtr hdc);
        [DllImport("gdi32", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(IntPtr hobject);
        [DllImport("gdi32", EntryPoint = "CreateCompatibleBitmap")] 
        private static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height);
        [DllImport("gdi32", EntryPoint = "CreateCompatibleDC")] 
        private static extern IntPtr CreateCompatibleDC(IntPtr hdc);
        [DllImport("gdi32", EntryPoint = "SelectObject")] 
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hobject);
        [DllImport("user32", EntryPoint = "UpdateLayeredWindow", SetLastError = true)]
        private static extern bool UpdateLayeredWindow(IntPtr hWnd, IntPtr hdcDst, ref Point pptDst, ref Size psize, IntPtr hdcSrc, ref Point pptSrc, IntPtr crKey, ref uint pblend, uint dwFlags);


        public AboutForm(string title, string subTitle, string version, string licenseInfo)
        {
            // This must run first, because the version and license text below are drawn with the
            // form's Font, which is set here (Tahoma 8.25).
            InitializeComponent();

            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint,
                true);
            SetStyle(
                ControlStyles.Opaque |
                ControlStyles.OptimizedDoubleBuffer,
                false);
            
            // GenericTypographic drops the default padding, so the text lands at the given pixel
            // positions. Clearing LineLimit lets a partly clipped last line still be drawn.
            using (var sf = new StringFormat(StringFormat.GenericTypographic))
            {
                sf.FormatFlags &= ~StringFormatFlags.LineLimit;

                // AboutBack.Bytes must be assigned before the form is built; the whole drawing
                // sequence depends on decoding it.
                using (System.IO.MemoryStream memBitmap = new System.IO.MemoryStream(AboutBack.Bytes))
                {
                    Bitmap newBitmap = Image.FromStream(memBitmap) as Bitmap;
                    using (var g = Graphics.FromImage(newBitmap))
                    {
                        // Every string is drawn twice. First comes 25%-black (alpha 64) one pixel
                        // right and down as a shadow, then white on top. For example, the title
                        // shadow is at (59,44) and the title at (58,43).
                        using (var shadowBrush = new SolidBrush(Color.FromArgb(64, 0, 0, 0)))
                        {
                            if (title != null)
                            {
                                using (var titleFont = new Font("Impact", 18.0f))
                                {
                                    g.DrawString(title, titleFont, shadowBrush, 59, 44, sf);
                                    g.DrawString(title, titleFont, Brushes.White, 58, 43, sf);
                                }

                                // The subtitle is only drawn when a title is also given.
                                if (subTitle != null)
                                {
                                    using (var subTitleFont = new Font("Tahoma", 10.0f, FontStyle.Bold))
                                    {
                                        g.DrawString(subTitle, subTitleFont, shadowBrush, 56, 70);
                                        g.DrawString(subTitle, subTitleFont, Brushes.White, 55, 69);
                                    }
                                }
                            }

                            if (version != null)
                            {
                                // Far alignment right-aligns the version inside a 121-pixel-wide
                                // box, so its right edge sits at x = 330 + 121 = 451.
                                sf.Alignment = StringAlignment.Far;
                                g.DrawString(version, Font, shadowBrush, new RectangleF(331, 34, 121, 20), sf);
                                g.DrawString(version, Font, Brushes.White, new RectangleF(330, 33, 121, 20), sf);
                            }

                            if (licenseInfo != null)
                            {
                                g.DrawString(licenseInfo, Font, shadowBrush, 109, 136);
                                g.DrawString(licenseInfo, Font, Brushes.White, 108, 135);
                            }
                        }
                    }
                    // Under Terminal Services the bitmap is shown at full opacity and OnLoad skips
                    // the fade. Otherwise it starts fully transparent (0) so the fade timer can
                    // bring it in.
                    if (SettingsManager.IsTerminalServices)
                    {
                        this.UseBitmap(newBitmap);
                    }
                    else
                    {
                        this.UseBitmap(newBitmap, 0);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) { components.Dispose(); }
                // _theBitmap is either the decoded background itself or the 32bpp copy UseBitmap
                // made of it.
                if (_theBitmap != null) { _theBitmap.Dispose(); }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.ClientSize = new System.Drawing.Size(580, 375);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AboutForm";
            this.Click += new System.EventHandler(this.AboutForm_Click);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutForm_KeyDown);

            this.ResumeLayout(false);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The layered style is what lets UpdateLayeredWindow supply the window's pixels
                // and alpha straight from the bitmap.
                cp.ExStyle |= 0x00080000; // WS_EX_LAYERED
                return cp;
            }
        }

        public void UseBitmap(Bitmap bmp)
        {
            // Shows the bitmap fully opaque.
            UseBitmap(bmp, 255);
        }

        public void UseBitmap(Bitmap bmp, int opacity)
        {
            if (bmp == null) { throw new ArgumentNullException("bmp"); }
            // UpdateLayeredWindow needs per-pixel alpha. Any other format is redrawn onto a new
            // premultiplied 32bpp bitmap, and that copy is used from here on.
            if (bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb &&
                bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                Bitmap newbmp = new Bitmap(bmp.Width, bmp.Height,
                    System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                using (Graphics gfx = Graphics.FromImage(newbmp))
                {
                    gfx.DrawImage(bmp, 0, 0);
                }

                bmp = newbmp;
            }

            SuspendLayout();

            Rectangle scrn = Screen.GetWorkingArea(this);

            // Centres the window in the working area of the screen holding the form and sizes it
            // to the bitmap. For example, with a 1920x1040 area at (0,0) and a 580x375 bitmap, the
            // left edge is (1920-580)/2 = 670 and the top is (1040-375)/2 = 332.
            SetBounds(
                scrn.Left + (scrn.Width - bmp.Width) / 2,
                scrn.Top + (scrn.Height - bmp.Height) / 2,
                bmp.Width,
                bmp.Height
            );

            IntPtr screenDc = IntPtr.Zero;
            IntPtr memDc = IntPtr.Zero;
            IntPtr hBitmap = IntPtr.Zero;

            try
            {
                // Stored before the GDI calls, so later fade ticks reuse the converted bitmap
                // rather than converting again.
                _theBitmap = bmp;

                screenDc = GetDC(IntPtr.Zero);
                memDc = CreateCompatibleDC(screenDc);
                // GetHbitmap creates a GDI bitmap that this method owns; it is selected into the
                // memory DC as the copy source and deleted in the finally block.
                hBitmap = bmp.GetHbitmap(Color.Black);

                SelectObject(memDc, hBitmap);

                Point dstPos = new Point(Left, Top);
                Point srcPos = new Point(0, 0);
                Size size = new Size(bmp.Width, bmp.Height);

                // Packs a BLENDFUNCTION into one value: blend op and flags are 0, the constant
                // source alpha sits in the third byte and AC_SRC_ALPHA (1) in the top byte. For
                // example, opacity 128 gives 0x01800000. Only the low 8 bits of opacity are used.
                uint argb = (uint)(opacity & 0xff) << 16 | 0x01000000;

                // Flag 2 is ULW_ALPHA, which applies the blend function. On failure, the last
                // Win32 error is turned into an exception.
                if (!UpdateLayeredWindow(Handle, screenDc, ref dstPos, ref size, memDc, ref srcPos, IntPtr.Zero, ref argb, 2))
                {
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
            }
            finally
            {
                // The GDI bitmap, memory DC and screen DC are released even if the update throws.
                if (hBitmap != IntPtr.Zero) { DeleteObject(hBitmap); }
                if (memDc != IntPtr.Zero) { DeleteDC(memDc); }
                if (screenDc != IntPtr.Zero) { ReleaseDC(IntPtr.Zero, screenDc); }
            }

            ResumeLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The window is brought forward and focused so the key handler receives Escape and
            // Return.
            BringToFront();
            Activate();
            
            if (SettingsManager.IsTerminalServices) { return; }

            // Each tick fires about every 10 ms and raises the opacity through DoFadeIn.
            Timer fadeInTimer = new Timer();
            fadeInTimer.Interval = 10;
            fadeInTimer.Tick += new EventHandler(DoFadeIn);
            fadeInTimer.Start();
        }

        private void DoFadeIn(object sender, EventArgs e)
        {
            // The opacity rises by 16 per tick and is clamped: 0, 16, and so on up to 240, then
            // 256 becomes 255. After 16 steps it is opaque, and the next tick stops the timer.
            if (_opacity < 255)
            {
                _opacity += 16;
                if (_opacity > 255) { _opacity = 255; }
                UseBitmap(_theBitmap, _opacity);
            }
            else
            {
                ((Timer)sender).Stop();
            }
        }

        private void AboutForm_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AboutForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
            {
                Close();
            }
        }
    }
}
