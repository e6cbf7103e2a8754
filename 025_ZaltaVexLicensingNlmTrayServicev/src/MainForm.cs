/*
 * Runs a tray window that controls the shared NetworkLicenseManager singleton: it starts and stops
 * the service and shows its port, the certificate holder, the licensed and in-use counts, and the
 * latest log line. Manager events are moved onto the UI thread with Invoke, which calls
 * UpdateStatus or Close, and log messages are queued there with BeginInvoke. UpdateStatus caches
 * the NetworkLicenseLimit in _licenseLimit while the service runs and clears it when it stops. The
 * count label, the license menus and their handlers all read that cache, and the handlers pass the
 * license work to the authority control returned by NetworkLicenseAuthority.GetAuthority.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZaltaVex.Licensing.Nlm.Core.v5;
using Elrora.Shared;
using System.Diagnostics;
using ZaltaVex.Licensing.Nlm.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.Nlm.TrayService.v5 {
	public partial class MainForm : Form {
		/// <summary>
		/// Each handled log message starts this timer, and its Tick empties the last-message label.
		/// </summary>
		readonly System.Windows.Forms.Timer _timer;
		bool _shuttingDown;
		/// <summary>
		/// Taken from the manager's logger only while the service runs, so it stays null until the
		/// service has run once, and until then the Log button does nothing.
		/// </summary>
		string _logPath;
		/// <summary>
		/// Null when the service is stopped or its license has no network limit; every license
		/// handler returns early on null.
		/// </summary>
		NetworkLicenseLimit _licenseLimit;

		public MainForm() {
			InitializeComponent();
			// Puts the window 5 pixels in from the bottom-right of the primary screen's working
			// area; the designer sets StartPosition to Manual so this Location is kept.
			this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - this.Width - 5, Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 5);
			// Invoke runs UpdateStatus on the UI thread and blocks the thread that raised the
			// event until it finishes.
			NetworkLicenseManager.Instance.Stopped += (sender, e) => this.Invoke(new MethodInvoker(this.UpdateStatus));
			NetworkLicenseManager.Instance.Started += (sender, e) => this.Invoke(new MethodInvoker(this.UpdateStatus));
			// Closing here ends the shutdown that _shutdown_Click starts while the service is
			// running.
			NetworkLicenseManager.Instance.ShutdownComplete += (sender, e) => this.Invoke(new MethodInvoker(this.Close));
			NetworkLicenseManager.Instance.LoggedMessage += HandleLogMessage;
			this.UpdateStatus();
			// Bold marks Open as the default item, and a double-click on the tray icon calls the
			// same handler.
			this.openWindowMenuItem.Font = new Font(this.Font, FontStyle.Bold);

			_timer = new System.Windows.Forms.Timer();
			_timer.Interval = 3000;
			_timer.Tick += (sender, e) => _lastMessage.Text = "";
		}

		protected override void OnClosing(CancelEventArgs e) {
			base.OnClosing(e);
		}
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// Passing true allows one prompt for the authority DLL if the manager cannot find it.
			this.Start(true);
		}

		private void _log_Click(object sender, EventArgs e) {
			try {
				if (_logPath == null)
					return;
				// Quoting keeps a path with spaces as one Notepad argument.
				ProcessStartInfo si = new ProcessStartInfo("Notepad.exe", "\"" + _logPath + "\"");
				Process.Start(si);
			} catch (Exception ex) {
				MessageBoxEx.ShowException(this, ex, true);
			}
		}

		private void _shutdown_Click(object sender, EventArgs e) {
			// Disables the window so no other command can start during shutdown, and DoEvents
			// paints the status text before the blocking calls below.
			this.Enabled = false;
			this._shuttingDown = true;
			this._mainStatus.Text = "Shutting Down, Please Wait";
			this._start.Enabled = false;
			this._shutdown.Enabled = false;
			Application.DoEvents();
			// Unsubscribing stops new log messages from being queued onto a form that is about to
			// close.
			NetworkLicenseManager.Instance.LoggedMessage -= this.HandleLogMessage;
			if (NetworkLicenseManager.Instance.IsRunning)
				NetworkLicenseManager.Instance.Shutdown("Service has stopped.", true);
			else
				this.Close();
		}

		private void _start_Click(object sender, EventArgs e) {
			this.Cursor = Cursors.WaitCursor;
			try {
				if (NetworkLicenseManager.Instance.IsRunning)
					this.Stop();
				else
					this.Start(true);
			}
			finally {
				this.Cursor = Cursors.Default;
			}
		}

		void HandleLogMessage(LogMessage m) {
			// This handler can be called from any thread; BeginInvoke queues the update without
			// blocking the logger. The InvalidOperationException is ignored when the window handle
			// does not exist at the time of the call.
			if (this.IsDisposed)
				return;
			try {
				this.BeginInvoke(new LogMessageHandler(msg => {
					_timer.Start();
					_lastMessage.Text = msg.Text;
					this.UpdateActiveCount();
				}), m);
			} catch (InvalidOperationException) { }
		}

		private void UpdateActiveCount() {
			if (_licenseLimit != null) {
				// Shows the total in use for the cached pool, and does nothing when no limit is
				// cached.
				_activeCountLabel.Text = NetworkLicenseManager.Instance.GetInUseCount(_licenseLimit.LicensePoolId).Total.ToString();
			}
		}

		private void openWindowMenuItem_Click(object sender, EventArgs e) {
			this.WindowState = FormWindowState.Normal;
			this.Show();
			this.BringToFront();
		}

		private bool SelectAuthority() {
			using (OpenFileDialog ofd = new OpenFileDialog()) {
				ofd.Filter = "Network License Authority|NlmAuthority.dll";
				ofd.Title = "Select Network Authority";
				ofd.FileName = "NlmAuthority.dll";
				if (ofd.ShowDialog(this) != DialogResult.OK)
					return false;
				// Stores the chosen DLL path as the service authority; a cancelled dialog returns
				// false and leaves the setting unchanged.
				Settings.Nlm.Service.Authority = ofd.FileName;
				return true;
			}
		}

		/// <summary>
		/// selectAuthority limits the authority prompt to one retry: the recursive Start(false)
		/// sends a second E_CouldNotFindAuthority to the generic error box. The finally block also
		/// runs after the early returns, and twice when the method recurses.
		/// </summary>
		private void Start(bool selectAuthority) {
			try {
				try {
					this._start.Enabled = false;
					this._mainStatus.Text = "Starting";
					Application.DoEvents();
					NetworkLicenseManager.Instance.Start(false, (INetworkLicenseAuthority)null);
					this._trayIcon.ShowBalloonTip(10000, "Service Started", "The network license service has started.", ToolTipIcon.Info);
				} catch (NoLicenseException) {
					this._lastMessage.Text = "This service is not authorized.";
					this._trayIcon.ShowBalloonTip(10000, "Authorization Failed", "This service is not authorized.", ToolTipIcon.Info);
				} catch (NetworkLicenseManagerException ex) {
					// When the MSI is in the application folder, the box gets an install button.
					// The button runs the installer and waits for it; exit code 0 sets the result
					// to Yes, which closes the box and leads to the restart notice and
					// Application.Exit.
					if (ex.ErrorId == "M_SqlCe35Required") {
						MessageBoxEx mb = new MessageBoxEx(null, "Microsoft SQL Server CE 3.5 is required to run the network license service.", "SQL Server CE required", MessageBoxButtons.OK, MessageBoxIcon.Error);
						string fn = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SSCERuntime-ENU-x86.msi");
						if (System.IO.File.Exists(fn)) {
							Button btn = new Button() { FlatStyle = FlatStyle.System, Text = "&Install SQL Server CE" };
							btn.Click += delegate {
								Process p = Process.Start(fn);
								p.WaitForExit();
								if (p.ExitCode == 0)
									mb.DialogResult = DialogResult.Yes;
							};
							mb.AddCustomControl(btn);
						}
						if (mb.ShowDialogEx(this) == DialogResult.Yes) {
							MessageBoxEx.Show(this, "You must restart the application to complete the update.", "Restart Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
							Application.Exit();
						}
						return;
					} else if(ex.ErrorId == "E_CouldNotFindAuthority" && selectAuthority) {
                        if (!this.SelectAuthority())
                            return;
                        this.Start(false);
					} else
                        MessageBoxEx.ShowException(this, ex.ToString(), ex);
				} catch (SecureLicenseException ex) {
					MessageBoxEx.ShowException(this, ex.ToString(), ex);
				}
			} finally {
				this.UpdateStatus();
				UpdateActiveCount();
			}
		}
		private void Stop() {
			try {
				this._mainStatus.Text = "Stopping, Please Wait";
				this._start.Enabled = false;
				Application.DoEvents();
                // Waits up to 30 seconds for the stop, and the finally block refreshes the display
                // whether or not it succeeds.
                NetworkLicenseManager.Instance.Stop(TimeSpan.FromSeconds(30));
			} finally {
				this.UpdateStatus();
			}
		}

		private void UpdateStatus() {
			// Called from the constructor before the form is shown, so the Visible check matters
			// at startup as well as after disposal.
			if (this.IsDisposed || !this.Visible)
				return;
			bool isRunning = NetworkLicenseManager.Instance.IsRunning;
			if (isRunning && NetworkLicenseManager.Instance.Logger != null)
				_logPath = NetworkLicenseManager.Instance.Logger.LocalLogPath;
			_mainStatus.Text = isRunning ? "Running on port " + NetworkLicenseManager.Instance.Config.Port : "Stopped";
			_start.Text = isRunning ? "&Stop" : "&Start";
			_start.Enabled = true;
			_trayIcon.Icon = isRunning ? Properties.Resources.Online : Properties.Resources.Offline;
			startToolStripMenuItem.Image = isRunning ? Properties.Resources.Stop : Properties.Resources.Start;
			startToolStripMenuItem.Text = _start.Text;
			if (!isRunning) {
				_authorizedLabel.Text = null;
				_activeCountLabel.Text = "0";
				_authorizeCountLabel.Text = "";
				_licenseLimit = null;
				_mainStatus.ForeColor = Color.Gray;
			} else {
				_mainStatus.ForeColor = Color.Black;
				if (_licenseLimit == null) {
					// The license is demanded only when nothing is cached, so repeated refreshes
					// while running reuse the same limit.
					SecureLicense license = NetworkLicenseManager.Instance.Authority.DemandLicense(null);
					_licenseLimit = license.Limits[typeof(NetworkLicenseLimit)] as NetworkLicenseLimit;
				}
				if (_licenseLimit == null) {
					_authorizedLabel.Text = null;
					_authorizeCountLabel.Text = null;
				} else {
					NetworkLicenseCertificate cert = _licenseLimit.Certificate;
					_authorizedLabel.Text = cert.IssuedTo;
					_authorizeCountLabel.Text = SR.GetString("M_AuthorizedCount", _licenseLimit.LicensedMachines.Uses);
				}
			}
			this.UpdateLicenseMenus();
		}

		private void UpdateLicenseMenus() {
			// Runs itself again on the UI thread when called from another thread; with no cached
			// limit the menus keep their current visibility.
			if (this.InvokeRequired) {
				this.Invoke(new MethodInvoker(this.UpdateLicenseMenus));
				return;
			}
			if (_licenseLimit == null)
				return;
			SecureLicense license = _licenseLimit.License;
			// Register shows for a trial license with a registration limit, or when any other
			// decrypted license in the same file can be unlocked by serial.
			registerToolStripMenuItem.Visible = (license.IsTrial && license.Limits[typeof(RegistrationLimit)] != null) ||
				license.LicenseFile.Licenses.Cast<SecureLicense>().Any(lic => !lic.IsStillEncrypted && lic.CanUnlockBySerial && lic != license);
			activateToolStripMenuItem.Visible = license.IsActivation && !license.IsActivated;
			// Deactivate also needs at least one activation limit on the license that reports
			// CanDeactivate.
			deactivateToolStripMenuItem.Visible = license.IsActivation && license.IsActivated && 
				license.Limits.FindLimitsByType(typeof(ActivationLimit), true).OfType<ActivationLimit>().Any(x => x.CanDeactivate);
			extendToolStripMenuItem.Visible = license.Limits.FindExtendableLimits(true).Length > 0;
		}

		private void activateToolStripMenuItem_Click(object sender, EventArgs e) {
			if (_licenseLimit == null)
				return;
			SecureLicense license = _licenseLimit.License;
			ActivationLimit activationLimit = license.Limits[typeof(ActivationLimit)] as ActivationLimit;
			if (activationLimit == null)
				return;
			INetworkLicenseAuthorityControl nlac = NetworkLicenseAuthority.GetAuthority() as INetworkLicenseAuthorityControl;
			if (nlac == null)
				return;
			var lic = nlac.ShowLicenseForm(activationLimit, null, null);
			// A null result keeps the cached limit; otherwise the cache takes the network limit of
			// the returned license.
			if (lic != null)
				_licenseLimit = lic.Limits[typeof(NetworkLicenseLimit)] as NetworkLicenseLimit;
			UpdateLicenseMenus();
		}

		private void deactivateToolStripMenuItem_Click(object sender, EventArgs e) {
			NetworkLicenseLimit nll = _licenseLimit;
			if (nll == null) {
				MessageBoxEx.Show(this, "The license service must be running to deactivate.", "Not Running", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			INetworkLicenseAuthorityControl nlac = NetworkLicenseAuthority.GetAuthority() as INetworkLicenseAuthorityControl;
			if (nlac == null)
				return;
			// The service is stopped before the license is freed. If freeing fails, a running
			// service is started again without the authority prompt; if it succeeds, the service
			// stays stopped.
			bool isRunning = NetworkLicenseManager.Instance.IsRunning;
			if(isRunning)
				this.Stop();
			if (!nlac.FreeLicense(nll.License, null)) {
				if (isRunning)
					this.Start(false);
			}
		}

		private void registerToolStripMenuItem_Click(object sender, EventArgs e) {
			if (_licenseLimit == null)
				return;
			SecureLicense license = _licenseLimit.License;
			INetworkLicenseAuthorityControl nlac = NetworkLicenseAuthority.GetAuthority() as INetworkLicenseAuthorityControl;
			if (nlac == null)
				return;
			var lic = nlac.ShowRegistrationForm(null);
			// The cache takes the network limit of the returned license, which is null if that
			// license has none.
			if (lic != null)
				_licenseLimit = lic.Limits[typeof(NetworkLicenseLimit)] as NetworkLicenseLimit;
            this.UpdateLicenseMenus();
		}

		private void extendToolStripMenuItem_Click(object sender, EventArgs e) {
			if (_licenseLimit == null)
				return;
			SecureLicense license = _licenseLimit.License;
			Limit[] x = license.Limits.FindExtendableLimits(true);
			if (x.Length == 0)
				return;
			INetworkLicenseAuthorityControl nlac = NetworkLicenseAuthority.GetAuthority() as INetworkLicenseAuthorityControl;
			if (nlac == null)
				return;
			// Only the first extendable limit is passed, cast to ISuperFormLimit, which gives null
			// if it does not implement that interface.
			nlac.ShowLicenseForm(x[0] as ISuperFormLimit, "EXTENDALL", null);
		}
	}
}
