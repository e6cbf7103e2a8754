/*
 * Coordinates one update cycle for a syndicate and leaves the console or UI work to subclasses
 * through four abstract steps. The constructor builds the service and UpdateManager from the
 * options and settings and prepares the download folder, which also holds the history file. Run
 * serialises runners across processes with a named global mutex, loads and compacts the history,
 * and decides from the AutoRun settings whether to check or download. It then calls the abstract
 * steps, merges what was downloaded, and saves the history. The protected helpers delete downloads
 * or run one installer and drop its record on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Elrora;
using Elrora.Shared;

namespace ZaltaVex.Herald.v5
{
	public abstract class RunnerBase
	{
		/// <summary>
		/// The download folder is resolved in order: options.DownloadFolder, then the syndicate's
		/// setting, then the current directory. It is created if missing and opened to everyone; a
		/// Win32Exception from that grant is ignored.
		/// </summary>
		protected RunnerBase(RunnerOptions options, IHeraldSyndicate syndicate)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			this.Options = options;
            this.Syndicate = syndicate;
			this.Service = syndicate.CreateService(options.Server);
			this.Manager = new UpdateManager(this.Service)
			{
                DownloadPath = options.DownloadFolder ?? syndicate.Settings.DownloadFolder ?? Environment.CurrentDirectory,
				OverwriteExistingUpdates = options.OverwriteDownloads
			};
			// Keeping the history beside the downloads means each download folder tracks its own
			// pending installs.
			this.HistoryFilePath = Path.Combine(this.Manager.DownloadPath, "herald.dat");
			this.Username = options.Username;
			this.Password = options.Password;

			if (!Directory.Exists(this.Manager.DownloadPath))
				Directory.CreateDirectory(this.Manager.DownloadPath);
			try
			{
				Toolbox.GrantEveryoneAccess(this.Manager.DownloadPath);
			}
			catch (Win32Exception) { }
		}

		public IHeraldSyndicate Syndicate { get; private set; }
		public string Username { get; set; }
		public string Password { get; set; }
		/// <summary>
		/// Set by subclasses, such as on Ctrl+C in ConsoleRunner, and checked by Run between steps.
		/// </summary>
		public bool IsCanceled { get; set; }
		public RunnerOptions Options { get; private set; }
		public UpdateManager Manager { get; private set; }
		public IHeraldService Service { get; private set; }
		public string HistoryFilePath { get; private set; }

		public void Run()
		{
			bool createdNew;
			var mutexSecurity = new MutexSecurity();
			mutexSecurity.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow));
			// The Global name spans sessions, and the access rule lets any user's process open and
			// wait on it. WaitOne blocks until another running cycle releases it.
			var mutex = new Mutex(false, "Global\\Herald_Runner", out createdNew, mutexSecurity);
			mutex.WaitOne();
			try
			{
				DownloadHistory ready = null;
				var history = new DownloadHistory();
				// LastChecked is set to the current time right after loading, before
				// CheckForUpdates reads it.
				if (File.Exists(this.HistoryFilePath))
				{
					history.Load(this.HistoryFilePath);
					history.LastChecked = DateTime.UtcNow;
					history.Compress();
				}

				if (this.Options.AutoRun)
				{
					// Make sure the last check is at least 7 (weekly) or 30 (monthly) days old.
					var compare = this.Syndicate.Settings.LastChecked; // utc
					// With automatic checks on, a check runs when the last check is over 7 days
					// old (Weekly) or over 30 days old (any other frequency), or when forced. For
					// example, a check 8 days ago qualifies for Weekly but not Monthly.
					if (this.Syndicate.Settings.CheckAutomatically)
					{
						bool should;
						if (this.Syndicate.Settings.Frequency == UpdateFrequency.Weekly)
							should = DateTime.UtcNow - compare > TimeSpan.FromDays(7d);
						else
							should = DateTime.UtcNow - compare > TimeSpan.FromDays(30d);
						if (should || this.Options.ForceCheck)
						{
							this.Options.Check = true;

							if (this.Syndicate.Settings.DownloadAutomatically)
								this.Options.Download = true;
						}
					}

					var notified = this.Syndicate.Settings.LastNotified;
					// Pending downloads are offered again at most once per UTC calendar day,
					// counted from LastNotified.
					var ct = DateTime.UtcNow.Date > notified.Date;
					if (ct && history.GetDownloads().Any())
						// list of updates pending already, show them.
						ready = history;
				}

				if (this.Options.Check || this.Options.Download)
				{
					this.Syndicate.Settings.LastChecked = DateTime.UtcNow;
					var updates = this.CheckForUpdates(history);

					// A cancelled run returns without saving the history; the finally block still
					// releases the mutex.
					if (this.IsCanceled)
						return;

					if (this.Options.Download && updates.Any())
						ready = this.DownloadUpdates(updates);
				}

				if (this.IsCanceled)
					return;

				if (!this.Options.Install && ready != null && ready.GetDownloads().Any())
				{
					this.Syndicate.Settings.LastNotified = DateTime.UtcNow;
					this.DownloadsReady(ready);
				}

				if (this.IsCanceled)
					return;

				// Without a new download batch, installing falls back to the stored history. A
				// separate batch is merged in afterwards so any failed installs stay recorded.
				if (this.Options.Install)
				{
					if (ready == null)
						ready = history;
					if (ready.GetDownloads().Any())
						this.InstallUpdates(ready);
					if (!ReferenceEquals(ready, history))
						history.Merge(ready);
				}
				else if (ready != null)
					history.Merge(ready);
				// History is compacted and saved on every run that is not cancelled, then opened
				// to everyone; grant failures are ignored.
				history.LastChecked = DateTime.UtcNow;
				history.Compress();
				history.Save(this.HistoryFilePath);
				try
				{
					Toolbox.GrantEveryoneAccess(this.HistoryFilePath);
				}
				catch (Win32Exception) { }
			}
			finally
			{
				mutex.ReleaseMutex();
			}
		}
		
		public abstract IEnumerable<RetrievedProductUpdate> CheckForUpdates(DownloadHistory history);

		public abstract DownloadHistory DownloadUpdates(IEnumerable<RetrievedProductUpdate> updates);

		public abstract void DownloadsReady(DownloadHistory history);

		public abstract void InstallUpdates(DownloadHistory history);

		/// <summary>
		/// Administrators get the dialog directly. Other users relaunch this executable with
		/// /preferences through the runas verb and wait for it to exit.
		/// </summary>
		public void ShowPreferences(IWin32Window owner)
		{
			WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
			if (principal.IsInRole(WindowsBuiltInRole.Administrator))
			{
				using (UpdatePreferencesForm form = new UpdatePreferencesForm()
				                                    	{
                                                            Syndicate = this.Syndicate
				                                    	})
				{
					form.ShowDialog(owner);
				}
			}
			else
			{
				try
				{
					ProcessStartInfo startInfo = new ProcessStartInfo()
					{
						UseShellExecute = true,
						Verb = "runas",
						Arguments = "/preferences",
						FileName = Environment.GetCommandLineArgs()[0]
					};
					Process proc = Process.Start(startInfo);
					proc.WaitForExit();
				}
				catch (Win32Exception ex)
				{
					// One native error code is silently ignored here; every other failure is shown
					// to the user.
					if (ex.NativeErrorCode != 0x000004C7)
					{
						MessageBoxEx.ShowException(owner, ex, true);
					}
				}
				catch (Exception ex)
				{
					MessageBoxEx.ShowException(owner, ex, true);
				}
			}
		}

		/// <summary>
		/// Deletes each download's file if it still exists and removes its record from the history.
		/// </summary>
		protected void RemoveAll(DownloadHistory history)
		{
			foreach (var download in history.GetDownloads())
			{
				if (File.Exists(download.Path))
					File.Delete(download.Path);
				history.DeleteRecord(download);
			}
		}

		protected bool InstallDownload(DownloadHistory history, DownloadRecord record)
		{
			Process process = Process.Start(record.Path);
			if (process != null)
				process.WaitForExit();
			if (process == null || process.ExitCode != 0)
				return false;
			// The record is removed only when the installer exits with code 0. The file delete
			// that follows may fail on IO or access errors without undoing that removal.
			history.DeleteRecord(record);
			try
			{
				File.Delete(record.Path);
			}
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
			return true;
		}
	}
}
