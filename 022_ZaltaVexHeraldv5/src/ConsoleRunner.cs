/*
 * Runs the console side of the update cycle that RunnerBase.Run drives: it checks for updates,
 * downloads them, installs them and reports when downloads are ready, all through the
 * UpdateManager. It writes progress text unless Options.Quiet is set. Items found by
 * CheckForUpdates become RetrievedProductUpdate items. DownloadUpdates turns those into a
 * DownloadHistory, which Run then merges or installs. Ctrl+C sets IsCanceled, which every loop
 * checks before its next item, and it also aborts the download request in flight through the
 * stored cancel action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elrora;
using System.IO;

namespace ZaltaVex.Herald.v5
{
	public class ConsoleRunner : RunnerBase
	{
        /// <summary>
        /// Holds the abort callback for the download request now in progress and is replaced for
        /// each update. It is null until the first download starts, so a Ctrl+C before then only
        /// sets IsCanceled.
        /// </summary>
        private Action _cancelAction;

		public ConsoleRunner(RunnerOptions options, IHeraldSyndicate syndicate)
			: base(options, syndicate)
		{
            Console.CancelKeyPress += Console_CancelKeyPress;
		}

		public override DownloadHistory DownloadUpdates(IEnumerable<RetrievedProductUpdate> updates)
		{
			DownloadHistory result = new DownloadHistory();

			foreach (RetrievedProductUpdate retrievedUpdate in updates)
            {
                if (this.IsCanceled) break;
				// The progress callback is wired only when not quiet, so quiet runs print nothing
				// while downloading.
				DownloadProgressDelegate progress = null;
				if (!this.Options.Quiet)
					progress = new DownloadProgressDelegate(ShowDownloadProgress);
				var request = this.Manager.BeginDownloadUpdates(retrievedUpdate, this.Username, this.Password, progress, null, null);
                // This is stored before EndDownloadUpdates blocks, so a Ctrl+C during that wait
                // can abort this very request.
                this._cancelAction = () => this.Manager.AbortDownloadUpdates(request);
				IEnumerable<IProductDownload> downloads = this.Manager.EndDownloadUpdates(request);

				foreach (IProductDownload download in downloads)
				{
					result.RecordDownload(retrievedUpdate.Product, retrievedUpdate, download,
						this.Manager.GetDownloadPath(download));
				}
			}

			return result;
		}

		public override IEnumerable<RetrievedProductUpdate> CheckForUpdates(DownloadHistory history)
		{
			if (!this.Options.Quiet)
			{
				var color = Console.ForegroundColor;
				Console.ForegroundColor = ConsoleColor.Cyan;
				Console.WriteLine("Checking for Updates");
				Console.ForegroundColor = color;
            }

            var products = this.Manager.GetProducts();
            var installedVersions = this.Options.InstalledVersions;
            var list = new List<RetrievedProductUpdate>();
            foreach (var product in products)
            {
                if (this.IsCanceled)
                    break;
                InstalledVersion installedVersion;
                // Keys in InstalledVersions are upper-cased product IDs (see
                // GetInstalledVersions), so the lookup upper-cases too. A miss leaves
                // installedVersion null.
                installedVersions.TryGetValue(product.ID.ToUpperInvariant(), out installedVersion);

                // With a known installed version, the reference date is its install date or else
                // history.LastChecked. Run sets that to the current time whenever the history file
                // exists. With no entry, both version and date are passed as null.
                var updates = this.Syndicate.FilterUpdates(
                    this.Manager.CheckForUpdates(
                        product.ID,
                        installedVersion != null ? installedVersion.Version : null,
                        installedVersion != null ? installedVersion.InstallDate ?? history.LastChecked : (DateTime?)null));

                if (!updates.Any())
				{
					if (!this.Options.Quiet)
						Console.WriteLine("No updates for '{0}'.", product.Title);
				}
				else
				{
					foreach (var update in updates)
					{
						if (!this.Options.Quiet)
						{
							Console.WriteLine("Update for '{0}' available. Version {1}, released {2}", product.Title,
							                                update.Version, update.ReleaseDate.ToShortDateString());
							if (update.Description != null)
							{
								var color = Console.ForegroundColor;
								Console.ForegroundColor = ConsoleColor.DarkGray;
								Console.WriteLine(update.Description);
								Console.ForegroundColor = color;
							}
						}
						var retrieved = new RetrievedProductUpdate(update, product);
						// A version given on the command line wins; otherwise the syndicate
						// supplies the current version.
						if (installedVersion != null)
							retrieved.CurrentVersion = installedVersion.Version;
                        else
                            retrieved.CurrentVersion = this.Syndicate.GetCurrentVersion(product);
						list.Add(retrieved);
					}
				}
			}
			
			return list;
		}

		public override void InstallUpdates(DownloadHistory history)
		{
			if (!this.Options.Quiet)
			{
				var color = Console.ForegroundColor;
				Console.ForegroundColor = ConsoleColor.Cyan;
				Console.WriteLine("Running Installers");
				Console.ForegroundColor = color;
			}

			foreach (var download in history.GetDownloads())
			{
				if (this.IsCanceled)
					break;
				if (!this.Options.Quiet)
					Console.WriteLine("Starting {0}", Path.GetFileName(download.Path));
				// A failure is printed even in quiet mode. InstallDownload keeps the record, so
				// the download stays pending.
				if (!this.InstallDownload(history, download))
				{
					var color = Console.ForegroundColor;
					Console.ForegroundColor = ConsoleColor.Red;
					Console.WriteLine("Installer did not complete successfully.");
					Console.ForegroundColor = color;
				}
			}
		}

		public override void DownloadsReady(DownloadHistory history)
		{
			if (!this.Options.Quiet)
			{
				if (this.Options.Install)
					Console.WriteLine("Updates are ready to install.");
				else
					Console.WriteLine("Updates are ready to install. Use herald-console /install to install pending updates.");
			}
		}

		private void ShowDownloadProgress(DownloadProgress progress)
		{
		    string fileName = progress.Download.FileName ?? "";
		    // The bar line uses 66 columns before the file name: '[', 50 bar characters, ']' and
		    // 14 spaces. The name is cut so the line fits the buffer width.
		    int maxLength = Math.Max(0, Console.BufferWidth - 66);
		    if (fileName.Length > maxLength) fileName = fileName.Substring(0, maxLength);
		    if (progress.DownloadedBytes == 0)
			{
				if (progress.TotalBytes > 0)
					Console.Write("[--------------------------------------------------]              " + fileName);
				else
					Console.Write("Downloading please wait");
			}
			// SetCursorPosition throws ArgumentOutOfRangeException when the target column falls
			// outside the buffer. That one redraw is then dropped rather than ending the download.
			try 
			{
				// When the total is unknown, the byte count is right-aligned into the last 11
				// columns. On the first call these are exactly "please wait".
				if (progress.TotalBytes == 0)
				{
					Console.SetCursorPosition(Console.CursorLeft - 11, Console.CursorTop);
					Console.Write("{0,11}", progress.DownloadedBytes);
				}
				else
				{
					// For example, 250 of 1000 bytes gives 0.25 × 50 = 12.5, truncated to 12 '#'
					// followed by 38 '-'.
					int dashCount = (int)((float)progress.DownloadedBytes / progress.TotalBytes * 50f);
					// Moving back 65 plus the name length lands just after '['. The tail then
					// rewritten is ']', a space, an 11-wide count and 2 spaces, 15 columns in all,
					// which is the same width as the first ']' plus 14 spaces.
					Console.SetCursorPosition(Console.CursorLeft - 65 - fileName.Length, Console.CursorTop);
					Console.Write(new string('#', dashCount));
					if (dashCount < 50)
						Console.Write(new string('-', 50 - dashCount));
					Console.Write("] {0,11}  {1}", progress.DownloadedBytes, fileName);
				}
			}
			catch (ArgumentOutOfRangeException) { }
			// The line ends only on completion, so earlier calls keep redrawing the same line.
			if (progress.IsComplete)
				Console.WriteLine();
		}

		void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
		{
			// Setting the flag stops the check, download and install loops before their next item.
			// Run also returns between steps without saving history.
			this.IsCanceled = true;
            if (this._cancelAction != null)
                this._cancelAction();
			Console.WriteLine();
		}
	}
}
