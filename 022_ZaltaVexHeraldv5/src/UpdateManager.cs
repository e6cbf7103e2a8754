/*
 * Runs update checks and update downloads against an IHeraldService on thread-pool threads, using
 * the Begin/End IAsyncResult pattern. Each Begin method builds an operation object that holds its
 * inputs, queues its Run method and returns that object as the IAsyncResult. The matching End
 * method casts it back, blocks on its wait handle, wraps any captured exception in
 * ApplicationException, and otherwise returns the result or an empty array. A download streams
 * each remote file into the download folder and reports progress through a delegate. On access
 * errors it asks for credentials through the Authenticate event, and AbortDownloadUpdates can stop
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;

namespace ZaltaVex.Herald.v5
{
	public class UpdateManager : IUpdateManager
	{
		private readonly IHeraldService _heraldService;

		public UpdateManager(IHeraldService heraldService)
		{
			// Checked here so the operations can use Manager._heraldService without checking it
			// again.
			if (heraldService == null)
			{
				throw new ArgumentNullException("heraldService");
			}

			this._heraldService = heraldService;
		}

		/// <summary>
		/// Read only when a download begins. Null or empty means the process's current directory.
		/// </summary>
		public string DownloadPath { get; set; }
		/// <summary>
		/// When false, an existing file is kept and the new one is saved under a numbered name.
		/// </summary>
		public bool OverwriteExistingUpdates { get; set; }

		/// <summary>
		/// Raised on the worker thread when the service refuses a download with
		/// UnauthorizedAccessException, so a handler can supply new credentials.
		/// </summary>
		public event AuthenticationEventHandler Authenticate;

		public IEnumerable<IProduct> GetProducts()
		{
			return this._heraldService.GetManagedProducts();
		}

		public IAsyncResult BeginCheckForUpdates(string productID, Version currentVersion, DateTime? installDate, AsyncCallback callback, object state)
		{
			CheckForUpdatesOperation operation = new CheckForUpdatesOperation(this, productID, currentVersion, installDate, callback, state);
			// Run always executes on a pool thread, which is why CompletedSynchronously is always
			// false.
			ThreadPool.QueueUserWorkItem(operation.Run);
			return operation;
		}

		public IEnumerable<IProductUpdate> EndCheckForUpdates(IAsyncResult result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			// The cast throws InvalidCastException if the result came from a different Begin
			// method.
			CheckForUpdatesOperation operation = (CheckForUpdatesOperation)result;
			// Returns at once if Run has already finished, as it has when this is called from the
			// completion callback.
			operation.AsyncWaitHandle.WaitOne();
			if (operation.Exception != null)
			{
				throw new ApplicationException("Could not check for updates.", operation.Exception);
			}

			// Falls back to an empty array so callers never get null.
			return operation.Updates ?? new ProductUpdate[0];
		}

		public IAsyncResult BeginDownloadUpdates(IProductUpdate update, string username, string password, DownloadProgressDelegate progressDelegate, AsyncCallback callback, object state)
		{
			// The folder is resolved now, so a later change to DownloadPath or to the current
			// directory does not affect this operation.
			string downloadPath = (string.IsNullOrEmpty(this.DownloadPath)) ? Environment.CurrentDirectory : Path.GetFullPath(this.DownloadPath);
			DownloadUpdatesOperation operation = new DownloadUpdatesOperation(this, update, username, password, downloadPath, progressDelegate, callback, state);
			ThreadPool.QueueUserWorkItem(operation.Run);
			return operation;
		}

		public IEnumerable<IProductDownload> EndDownloadUpdates(IAsyncResult result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			DownloadUpdatesOperation operation = (DownloadUpdatesOperation)result;
			operation.AsyncWaitHandle.WaitOne();
			if (operation.Exception != null)
			{
				throw new ApplicationException("Could not download updates.", operation.Exception);
			}

			// An aborted run never sets Downloads, so it yields an empty array here rather than a
			// partial list.
			return operation.Downloads ?? new ProductDownload[0];
		}

		public void AbortDownloadUpdates(IAsyncResult result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			DownloadUpdatesOperation operation = (DownloadUpdatesOperation)result;
			// Abort only raises a flag that the worker checks between files and between blocks.
			// The wait therefore lasts until the current block is written and the file is closed.
			operation.Abort();
			operation.AsyncWaitHandle.WaitOne();
		}

		public string GetDownloadPath(IProductDownload download)
		{
            // Only downloads produced by DownloadUpdatesOperation carry a local path. Any other
            // IProductDownload gives null.
            var downloadedProductDownload = download as DownloadedProductDownload;
            if (downloadedProductDownload != null)
			{
				return downloadedProductDownload.Path;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Shared IAsyncResult for both operations: runs the subclass's work, keeps any exception,
		/// and signals completion.
		/// </summary>
		abstract class UpdateManagerOperation : IAsyncResult
		{
			private readonly UpdateManager _manager;
			protected readonly AsyncCallback _asyncCallback;
			/// <summary>
			/// A manual-reset event stays signalled once set, so any number of End or Abort calls
			/// can wait on it, before or after completion.
			/// </summary>
			private readonly ManualResetEvent _event;

			public bool IsCompleted { get; private set; }
			public WaitHandle AsyncWaitHandle { get { return _event; } }
			public object AsyncState { get; private set; }
			public bool CompletedSynchronously { get { return false; } }
			public Exception Exception { get; private set; }
			public UpdateManager Manager { get { return _manager; } }

            protected UpdateManagerOperation(UpdateManager manager, AsyncCallback asyncCallback, object stateObject)
			{
				this._manager = manager;
				this._asyncCallback = asyncCallback;
				AsyncState = stateObject;
				_event = new ManualResetEvent(false);
			}

			public void Run(object state)
			{
				try
				{
					// A failure is stored for the End method to rethrow instead of going unhandled
					// on the pool thread.
					ExecuteOperation();
				}
				catch (Exception ex)
				{
					Exception = ex;
				}
				finally
				{
					// The flag and the event are set before the callback runs, so a callback that
					// calls End does not block.
					this.IsCompleted = true;
					_event.Set();
					if (_asyncCallback != null)
					{
						_asyncCallback(this);
					}
				}
			}

			protected abstract void ExecuteOperation();
		}

		class CheckForUpdatesOperation : UpdateManagerOperation
		{
			private readonly string _productID;
			private readonly Version _currentVersion;
			private readonly DateTime? _installDate;

			public CheckForUpdatesOperation(UpdateManager manager, string productID, Version currentVersion, DateTime? installDate, AsyncCallback asyncCallback, object stateObject)
				: base(manager, asyncCallback, stateObject)
			{
				this._productID = productID;
				this._currentVersion = currentVersion;
				this._installDate = installDate;
			}

			public IEnumerable<IProductUpdate> Updates { get; private set; }

			protected override void ExecuteOperation()
			{
				// ToList makes the service query run here on the worker thread instead of lazily
				// when the caller enumerates.
				Updates = Manager._heraldService.GetUpdates(_productID, _currentVersion, _installDate).ToList();
			}
		}

		class DownloadUpdatesOperation : UpdateManagerOperation
		{
			private readonly IProductUpdate _update;
			private readonly string _path;
			private readonly DownloadProgressDelegate _progressDelegate;
			private string _username;
			private string _password;

			/// <summary>
			/// Written by Abort on the caller's thread and read by the worker before each file and
			/// each block.
			/// </summary>
			private bool _aborted;

			public DownloadUpdatesOperation(UpdateManager manager, IProductUpdate update, string username, string password, string path, DownloadProgressDelegate progressDelegate, AsyncCallback asyncCallback, object stateObject)
				: base(manager, asyncCallback, stateObject)
			{
				this._update = update;
				this._username = username;
				this._password = password;
				this._path = path;
				this._progressDelegate = progressDelegate;
			}

			public IEnumerable<IProductDownload> Downloads { get; private set; }

			public void Abort()
			{
				_aborted = true;
			}

			protected override void ExecuteOperation()
			{
				// Materialised so its Count can be reported as the total number of files.
				var remoteDownloads = Manager._heraldService.GetDownloads(_update.ID).ToList();
				var downloads = new List<IProductDownload>();
				// 1-based position of the current file, passed to the progress reports.
				int downloadIndex = 1;

				foreach (var remoteDownload in remoteDownloads)
				{
					if (_aborted)
					{
						break;
					}

					Stream downloadStream = null;

					// Makes up to three attempts. Each UnauthorizedAccessException raises
					// Authenticate and retries with the returned credentials. If either value is
					// then null, the error is rethrown and the whole operation fails. With no
					// handler, the same credentials are retried until three attempts are used.
					for (int i = 0; i < 3; i++)
					{
						try
						{
							downloadStream = Manager._heraldService.Download(remoteDownload.ID, _username, _password);
							break;
						}
						catch (UnauthorizedAccessException)
						{
							if (Manager.Authenticate != null)
							{
								var eventArgs = new AuthenticationEventArgs();
								Manager.Authenticate(Manager, eventArgs);
								_username = eventArgs.Username;
								_password = eventArgs.Password;
							}

							if (_username == null || _password == null)
							{
								throw;
							}
						}
					}

					// A null stream is allowed in using. It means all three attempts were refused
					// with credentials still set, and the file is skipped.
					using (downloadStream)
					{
						if (downloadStream == null)
						{
							continue;
						}

						try
						{
							// Errors while opening or copying are caught below and reported for
							// this file only, so the remaining files are still tried.
							using (var destinationStream = OpenDestinationStream(remoteDownload))
							{
								long length = downloadStream.Length;
								if (_progressDelegate != null)
								{
									// First report comes before any bytes are copied, and its
									// position is 0 for a newly created file.
									InvokeProgressUpdate(remoteDownloads, remoteDownload, downloadIndex, length, destinationStream.Position, false, null);
								}

								// Copies in 16 KB blocks. The abort flag is checked after each
								// block.
								byte[] blockBuffer = new byte[16384];
								int blockLength = downloadStream.Read(blockBuffer, 0, blockBuffer.Length);

								while (blockLength > 0 && !_aborted)
								{
									destinationStream.Write(blockBuffer, 0, blockLength);
									if (_progressDelegate != null)
									{
										InvokeProgressUpdate(remoteDownloads, remoteDownload, downloadIndex, length, destinationStream.Position, false, null);
									}

									blockLength = downloadStream.Read(blockBuffer, 0, blockBuffer.Length);
								}

								// Final report with complete set. The saved entry records the real
								// file name, which may be a numbered copy.
								InvokeProgressUpdate(remoteDownloads, remoteDownload, downloadIndex, length, destinationStream.Position, true, null);
								downloads.Add(new DownloadedProductDownload(remoteDownload) { Path = destinationStream.Name });
							}
						}
						catch (Exception e)
						{
							if (_progressDelegate != null)
							{
								// A failure is reported with zero byte counts and the exception,
								// and the file is not added to the results.
								InvokeProgressUpdate(remoteDownloads, remoteDownload, downloadIndex, 0L, 0L, true, e);
							}
						}
					}

					downloadIndex++;
				}

				if (!_aborted)
				{
					Downloads = downloads;
				}
			}

			/// <summary>
			/// Any exception from the progress handler is swallowed so a faulty handler cannot
			/// interrupt the copy. The total passed is the number of remote files.
			/// </summary>
			private void InvokeProgressUpdate(List<IProductDownload> downloads, IProductDownload download, int downloadIndex, long totalBytes, long downloadedBytes, bool complete, Exception exception)
			{
				try
				{
					_progressDelegate(new DownloadProgress(download, this, downloadIndex, downloads.Count, totalBytes, downloadedBytes, complete, exception));
				}
				catch { }
			}

			/// <summary>
			/// Creates the folder if needed. A download without a file name gets a random GUID name
			/// with a .dat extension.
			/// </summary>
			private FileStream OpenDestinationStream(IProductDownload download)
			{
				if (!Directory.Exists(_path))
				{
					Directory.CreateDirectory(_path);
				}

				string destinationPath = GetDestinationPath(download.FileName ?? Guid.NewGuid().ToString("N") + ".dat");
				if (Manager.OverwriteExistingUpdates || !File.Exists(destinationPath))
				{
					return new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None);
				}

				// Numbered names start at 2. If "setup.exe" exists it tries "setup [2].exe", then
				// "setup [3].exe", until one is free.
				int copyCount = 2;
				while (true)
				{
					destinationPath = GetDestinationPath(Path.GetFileNameWithoutExtension(download.FileName) + " [" + copyCount + "]" + Path.GetExtension(download.FileName));
					if (!File.Exists(destinationPath))
					{
						return new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None);
					}

					copyCount++;
				}
			}

			/// <summary>
			/// Resolves the name under the download folder and refuses one that leaves it. For
			/// example "..\other.exe" throws InvalidOperationException, which ExecuteOperation
			/// reports as a failure of that file.
			/// </summary>
			private string GetDestinationPath(string fileName)
			{
				string basePath = Path.GetFullPath(_path);
				string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
				// The trailing separator keeps a sibling folder such as "C:\Updates2" from
				// matching the prefix "C:\Updates".
				string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
				if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				{
					throw new InvalidOperationException("The download file name resolves outside the download folder.");
				}

				return fullPath;
			}
		}

		/// <summary>
		/// A ProductDownload that also records where the file was saved. Its constructor copies the
		/// remote entry's data through the XML round trip in CopyTo.
		/// </summary>
		class DownloadedProductDownload : ProductDownload
		{
			public DownloadedProductDownload(IProductDownload download)
			{
				download.CopyTo(this);
			}

			public string Path { get; set; }
		}
	}
}
