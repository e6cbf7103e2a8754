/*
 * Shows an about window that lists every loaded assembly and scrolls the collected license text
 * over a fixed rectangle of its background image. The constructor reads a machine hash and a
 * report source by reflection, builds the license text from each licensed application component,
 * and fills the assembly list in AssemblyComparer order. Two timers drive the scroll: _scrollTimer
 * moves the text one pixel every 50 ms, and _scrollZeroTimer holds it at the top for 3 seconds
 * before scrolling resumes. Hovering pauses the scroll, and a click, Escape or Return closes the
 * form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5;
using Infragistics.Win;
using Elrora.Shared;
using Infragistics.Win.Misc;
using System.Reflection;
using System.Collections;
using ZaltaVex.Manager.Properties;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Text;

namespace ZaltaVex.Manager {
	internal class AboutForm : TransparentForm {
		/// <summary>
		/// Sorts null entries first, then orders by simple name and then by version; ties fall
		/// through to key-pair and code-base checks.
		/// </summary>
		class AssemblyComparer : IComparer {
			public AssemblyComparer() {
			}

			public int Compare(object x, object y) {
				if (x == null) {
					if (y != null) return -1;
					return 0;
				}
				if (y == null) return 1;

				if (object.ReferenceEquals(x, y)) return 0;

				Assembly asmx = x as Assembly;
				Assembly asmy = y as Assembly;
				AssemblyName anx = asmx.GetName();
				AssemblyName any = asmy.GetName();

				int i;

				i = anx.Name.CompareTo(any.Name);
				if (i != 0) return i;

				i = anx.Version.CompareTo(any.Version);
				if (i != 0) return i;

				if (anx.KeyPair == null && any.KeyPair != null) return -1;
				if (any.KeyPair == null) return 1;

				string x1 = anx.CodeBase;
				string y1 = any.CodeBase;
				if (x1 == null) {
					if (y1 != null) return -1;
					return 0;
				}
				if (y1 == null) return 1;

				return x1.CompareTo(y1);
			}
		}

		private System.ComponentModel.IContainer components;
		private string _licenseInfo;

		private Bitmap _base;
		private ListView _assemblyList;
		private ColumnHeader _assemblyHeader;
		private ColumnHeader _versionHeader;
		private ColumnHeader _fileVersionHeader;
		private ColumnHeader _frameworkVersionHeader;
		private ColumnHeader _locationHeader;
		private ShadowLabel _machineId;
		private LinkButton _copy;
		/// <summary>
		/// Fires every 50 ms; each tick redraws the license text one pixel higher.
		/// </summary>
		readonly Timer _scrollTimer;
		/// <summary>
		/// Fires once after 3 seconds to restart scrolling from just below the top.
		/// </summary>
		readonly Timer _scrollZeroTimer;
		/// <summary>
		/// Vertical translation applied to the license text; it decreases by one per tick and wraps
		/// to 159, the clip height, once the text has moved fully above the window.
		/// </summary>
		private int _scrollOffset;

		public AboutForm() {
			this.InitializeComponent();

			this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.Opaque | ControlStyles.OptimizedDoubleBuffer, false);

			_base = ResourceUtility.GetEmbeddedImage("Resources.Graphics.About.png", typeof(ZaltaVex.Manager.AboutForm)) as Bitmap;

			new DropShadow();

			Assembly licensingAssembly = Assembly.Load("ZaltaVex.Licensing.v5");
			Type machineProfileType = licensingAssembly.GetType("ZaltaVex.Licensing.v5.MachineProfile");
			// Reads the static Profile property first; Hash is then read as an instance property
			// on that object.
			object profile = machineProfileType.InvokeMember("Profile", BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty, null, null, null);

			// Formatting with "{0}" turns a null hash into an empty string instead of throwing.
			_machineId.Text = string.Format("{0}", machineProfileType.InvokeMember("Hash", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, profile, null));


			StringBuilder licenseInfo = new StringBuilder();
			foreach (ApplicationComponent component in DomApplication.Components) {
				ILicensedComponent l = component as ILicensedComponent;
				if (l == null) continue;

				// Puts a blank line between components; Trim below drops the trailing newline of
				// the last one.
				if (licenseInfo.Length > 0) licenseInfo.AppendLine();

				licenseInfo.AppendLine(component.Name);
				string linfo = l.GetLicenseInfo();
				if (linfo != null) licenseInfo.AppendLine(linfo);
			}

			_licenseInfo = licenseInfo.ToString().Trim();

			_scrollTimer = new Timer();
			_scrollTimer.Tick += new EventHandler(t_Tick);
			_scrollTimer.Interval = 50;
			_scrollTimer.Enabled = false;

			_scrollZeroTimer = new Timer();
			_scrollZeroTimer.Tick += new EventHandler(_scrollZeroTimer_Tick);
			_scrollZeroTimer.Interval = 3000;
			_scrollZeroTimer.Enabled = true;

			// Both branches start from _base as the background, which is what t_Tick tests to
			// build its working bitmap on the first tick. Without fade-in, scrolling starts at
			// once; otherwise OnFadeIn starts it.
			if (SettingsManager.IsTerminalServices) {
				BackgroundImage = _base;

				this.FadeInForm = false;
				_scrollTimer.Enabled = true;
			} else {
				BackgroundImage = _base;
				FadeInForm = true;
			}

			Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
			Array.Sort(asms, new AssemblyComparer());

			Font altFont = new System.Drawing.Font(this.Font, FontStyle.Bold);

			foreach (Assembly asm in asms) {
				ListViewItem item = new ListViewItem();
				item.UseItemStyleForSubItems = false;

				try {
					AssemblyName name = asm.GetName();
					ParsedVersion pv = TypeHelper.GetAssemblyVersion(asm);

					item.Text = name.Name;
					// Framework-like names and assemblies whose parsed version is 0.0 are greyed.
					// Names containing either of the two fragments tested below are shown in bold.
					if (
						item.Text.StartsWith("mscorlib") ||
						item.Text.StartsWith("System") ||
						item.Text.StartsWith("Microsoft.") ||
						item.Text.StartsWith("vshost") ||
						(pv.Major == 0 && pv.Minor == 0)
					)
						item.ForeColor = SystemColors.GrayText;
					else {
						if (name.Name.Contains("Elrora") || name.Name.Contains("ZaltaVex"))
							item.SubItems[0].Font = altFont;
					}

					item.SubItems.Add(name.Version.ToString(), SystemColors.GrayText, System.Drawing.Color.Empty, null);
					item.SubItems.Add(pv.ToString());
					item.SubItems.Add(pv.ToString("f"));


					// Location and CodeBase throw NotSupportedException on an AssemblyBuilder, so
					// dynamic assemblies get a localized label instead.
					if ((asm is System.Reflection.Emit.AssemblyBuilder) == false) {
						if (asm.GlobalAssemblyCache) {
							item.SubItems.Add("GAC");
						} else if (String.Compare(@"file://", 0, asm.CodeBase, 0, 7, true, System.Globalization.CultureInfo.InvariantCulture) == 0) {
							item.SubItems.Add(asm.Location);
						} else {
							item.SubItems.Add(asm.CodeBase);
						}
					} else {
						item.SubItems.Add(ZaltaVex.Manager.SR.GetString("M_DynamicAssembly"), SystemColors.GrayText, System.Drawing.Color.Empty, null);
					}
				} catch (Exception ex) {
					item.Text = "ERROR: " + ex.Message;
					item.ForeColor = Color.Red;
				}


				_assemblyList.Items.Add(item);
			}

			// Width -1 sizes a column to its longest item and -2 to its header.
			_assemblyHeader.Width = -1;
			_versionHeader.Width= -1;
			_fileVersionHeader.Width = -2;
			_locationHeader.Width = -1;
		}

		private void _scrollZeroTimer_Tick(object sender, EventArgs e) {
			_scrollTimer.Enabled = true;
			_scrollZeroTimer.Enabled = false;
			_scrollOffset = -1;
		}

		/// <summary>
		/// The timers are stopped before they are disposed so that no tick runs on a disposed form;
		/// the decoded background bitmap is released here as well.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				_scrollTimer.Enabled = false;
				_scrollTimer.Dispose();

				_scrollZeroTimer.Enabled = false;
				_scrollZeroTimer.Dispose();

				if (components != null) {
					components.Dispose();
				}

				if (_base != null) _base.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			Infragistics.Win.Appearance btncpyAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance copyHoverAppearance = new Infragistics.Win.Appearance();
			this._assemblyList = new System.Windows.Forms.ListView();
			this._assemblyHeader = new System.Windows.Forms.ColumnHeader();
			this._versionHeader = new System.Windows.Forms.ColumnHeader();
			this._fileVersionHeader =new System.Windows.Forms.ColumnHeader();
			this._frameworkVersionHeader = new System.Windows.Forms.ColumnHeader();
			this._locationHeader = new System.Windows.Forms.ColumnHeader();
			this._machineId = new Elrora.Shared.ShadowLabel();
			this._copy = new ZaltaVex.AppDom.v5.LinkButton();
			this.SuspendLayout();
			// 
			// _assemblyList
			// 
			this._assemblyList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._assemblyList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._assemblyHeader,
            this._versionHeader,
            this._fileVersionHeader,
            this._frameworkVersionHeader,
            this._locationHeader});
			this._assemblyList.FullRowSelect = true;
			this._assemblyList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._assemblyList.Location = new System.Drawing.Point(38, 271);
			this._assemblyList.Name = "_assemblyList";
			this._assemblyList.Size = new System.Drawing.Size(601, 114);
			this._assemblyList.TabIndex = 1;
			this._assemblyList.UseCompatibleStateImageBehavior = false;
			this._assemblyList.View = System.Windows.Forms.View.Details;
			// 
			// _assemblyHeader
			// 
			this._assemblyHeader.Text = "Assembly";
			this._assemblyHeader.Width = 200;
			// 
			// _versionHeader
			// 
			this._versionHeader.Text = "Version";
			this._versionHeader.Width = 90;
			// 
			// _fileVersionHeader
			// 
			this._fileVersionHeader.Text = "File Version";
			this._fileVersionHeader.Width = 110;
			// 
			// _frameworkVersionHeader
			// 
			this._frameworkVersionHeader.Text = ".NET";
			this._frameworkVersionHeader.Width = 37;
			// 
			// _locationHeader
			// 
			this._locationHeader.Text = "Location";
			this._locationHeader.Width = 300;
			// 
			// _machineId
			// 
			this._machineId.AutoSize = true;
			this._machineId.BackColor = System.Drawing.Color.Transparent;
			this._machineId.Font = new System.Drawing.Font("Lucida Console", 9F);
			this._machineId.ForeColor = System.Drawing.Color.PowderBlue;
			this._machineId.Location = new System.Drawing.Point(39, 396);
			this._machineId.Name = "_machineId";
			this._machineId.Size = new System.Drawing.Size(117, 12);
			this._machineId.TabIndex = 2;
			this._machineId.Text = "XXXXXXXXXXXXXXXX";
			// 
			// _copy
			// 
			this._copy.AcceptsFocus = false;
			btncpyAppearance.BorderColor = System.Drawing.Color.Transparent;
			btncpyAppearance.ForeColor = System.Drawing.Color.White;
			btncpyAppearance.Image = global::ZaltaVex.Manager.Properties.Resources.Copy;
			btncpyAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
			this._copy.Appearance = btncpyAppearance;
			this._copy.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
			this._copy.Cursor = System.Windows.Forms.Cursors.Hand;
			copyHoverAppearance.FontData.Underline = Infragistics.Win.DefaultableBoolean.True;
			copyHoverAppearance.ForeColor = System.Drawing.Color.White;
			this._copy.HotTrackAppearance = copyHoverAppearance;
			this._copy.Location = new System.Drawing.Point(544, 241);
			this._copy.Name = "_copy";
			this._copy.ShowOutline = false;
			this._copy.Size = new System.Drawing.Size(95, 24);
			this._copy.TabIndex = 3;
			this._copy.Text = "Copy Details";
			this._copy.UseAppStyling = false;
			this._copy.UseButtonHoverStyle = false;
			this._copy.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this._copy.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this._copy.Click += new System.EventHandler(this._copy_Click);

			// 
			// AboutForm
			// 
			this.ClientSize = new System.Drawing.Size(685, 449);
			this.BackgroundImage = global::ZaltaVex.Manager.Properties.Resources.About;
			this.Controls.Add(this._copy);
			this.Controls.Add(this._machineId);
			this.Controls.Add(this._assemblyList);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "AboutForm";
			this.Load += new System.EventHandler(this.AboutForm_Load);
			this.Click += new System.EventHandler(this.AboutForm_Click);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutForm_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				// Marks the window as layered so it can be drawn from the composed bitmap.
				cp.ExStyle |= 0x80000; /* WS_EX_LAYERED */
				return cp;
			}
		}


		protected override void OnFadeIn(EventArgs e) {
			base.OnFadeIn(e);
			_scrollTimer.Enabled = true;
		}
		private void AboutForm_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void AboutForm_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return) this.Close();
		}

		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			_scrollTimer.Enabled = false;
		}

		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			_scrollTimer.Enabled = true;
		}

		/// <summary>
		/// Composes one frame: it restores the scroll rectangle from _base, draws the text at
		/// _scrollOffset with a 1-pixel blue shadow, and then updates the offset and the timer
		/// state.
		/// </summary>
		private void t_Tick(object sender, EventArgs e) {
			if (IsDisposed) {
				_scrollTimer.Enabled = false;
				_scrollZeroTimer.Enabled = false;
				return;
			}

			try {
				 Bitmap bitmap;
				 // On the first tick it allocates a bitmap the size of _base and clears
				 // BackgroundImage, so the whole image is painted once. Later ticks reuse that
				 // bitmap and repaint only the 603×159 area at (36,106).
				 if (BackgroundImage == _base) {
					bitmap = new Bitmap(_base.Width, _base.Height, _base.PixelFormat);
					BackgroundImage = null;
				} else {
					bitmap = (Bitmap)this.BackgroundImage;
				}

				SizeF size;
				using (Graphics g = Graphics.FromImage(bitmap)) {
					if (BackgroundImage == null) {
						g.DrawImage(_base, 0, 0);
					} else {
						g.DrawImage(_base, 36, 106, new Rectangle(36, 106, 603, 159), GraphicsUnit.Pixel);
					}

					g.SetClip(new Rectangle(36, 106, 603, 159));

					using (Font font = new System.Drawing.Font("Tahoma", 10F)) {
						size = g.MeasureString(_licenseInfo, font, 603);
						g.TranslateTransform(0, _scrollOffset);

						using (SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(27, 115, 190))) {
							g.DrawString(_licenseInfo, font, shadowBrush, new RectangleF(37, 107, 603, size.Height + 5));
						}
						g.DrawString(_licenseInfo, font, Brushes.White, new RectangleF(36, 106, 603, size.Height + 5));
					}

					// For example, with 300 px of text the offset runs from -1 down to -301, jumps
					// to 159 and climbs back to 0, where it pauses.
					if (_scrollOffset < -size.Height) {
						_scrollOffset = 159;
					}

					// Text shorter than the window does not scroll: the offset is pinned to 0 and
					// only the 3-second timer triggers redraws.
					if (size.Height < 159) {
						_scrollTimer.Enabled = false;
						_scrollOffset = 0;
					}

					if (_scrollOffset == 0) {
						_scrollTimer.Enabled = false;
						_scrollZeroTimer.Enabled = true;
					}

					_scrollOffset--;
				}

				this.BackgroundImage = bitmap;
				// The frame is passed to UseBitmap at full opacity only while the form is visible;
				// an exception in a tick drops that frame.
				if (Visible) this.UseBitmap(bitmap, 255);
			} catch {
			}
		}

		private void _copy_Click(object sender, EventArgs e) {
			Assembly licensingAssembly = Assembly.Load("ZaltaVex.Licensing.v5");
			Type machineProfileType = licensingAssembly.GetType("ZaltaVex.Licensing.v5.SecureLicenseManager");
			// Calls a public static method with no arguments by reflection; the result is joined
			// to the license text after a blank line.
			string sysInfo = machineProfileType.InvokeMember("MakeSystemReport", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, null) as string;

			Clipboard.SetData(DataFormats.Text, _licenseInfo + "\r\n\r\n" + sysInfo);
		}

		private void AboutForm_Load(object sender, EventArgs e) {

		}
	}
}
