/*
 * Downloads one HTTP resource as a wizard task. Execute streams the response into a temporary file
 * while reporting progress through WorkStep, then backs up the final destination and copies the
 * temporary file over it. The target is worked out at run time from Destination: empty means a
 * temporary file, an existing directory means a name taken from the Content-Disposition header or
 * the URL path, and anything else is a file path. Execute writes the resolved path back into
 * Destination, and Commit and RollBack then clean or restore the backup at that same path, so they
 * rely on Execute having run first.
 */
using System;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// Task to download a file from an HTTP server.
	/// </summary>
	public class DownloadFileTask : Task
	{
		#region Fields
		private string _url;
		private string _destination;
		private string _username;
		private string _password;
		/// <summary>
		/// Number of bytes requested per Read call in Execute; only the five-argument constructor
		/// replaces this default.
		/// </summary>
		private int _bufferSize = 1024;
		#endregion

		#region Constructors
		/// <summary>
		/// Every constructor seeds EstimatedTime with 5000 and assigns through the properties, so
		/// the URL is validated and the destination made absolute at construction.
		/// </summary>
		public DownloadFileTask(string url, string destination, string username, string password, int bufferSize) 
		{
			Url = url;
			Destination = destination;
			Username = username;
			Password = password;
			BufferSize = bufferSize;
			EstimatedTime = 5000;
		}

		public DownloadFileTask(string url, string destination, string username, string password) 
		{
			Url = url;
			Destination = destination;
			Username = username;
			Password = password;
			EstimatedTime = 5000;
		}

		public DownloadFileTask(string url, string destination) 
		{
			Url = url;
			Destination = destination;
			EstimatedTime = 5000;
		}

		public DownloadFileTask(string url) 
		{
			Url = url;
			// The Destination setter ignores null, so this leaves the destination unset and
			// Execute falls back to a temporary file.
			Destination = null;
			EstimatedTime = 5000;
		}
		#endregion

		#region Properties
		public string Url 
		{
			get 
			{
				return _url;
			}
			set 
			{
				if (value == null)
					throw new ArgumentNullException("Url");

				// Passing the value through Uri makes a malformed address throw UriFormatException
				// here rather than in Execute, and stores the normalized form.
				_url = new Uri(value).ToString();
			}
		}
		
		public string Destination 
		{
			get
			{
				// Returns an empty string instead of null when unset, which Execute treats as
				// "download to a temporary file".
				if (_destination != null) return _destination;
				return "";
			}
			set 
			{
				// Null is ignored, so an earlier destination is kept; any other value is made
				// absolute against the current directory.
				if (value != null)
					_destination = Path.GetFullPath(value);
			}
		}

		/// <summary>
		/// Username and Password never return null, so Execute can pass them straight into
		/// NetworkCredential.
		/// </summary>
		public string Username 
		{
			get 
			{
				if (_username != null)
					return _username;
				else
					return "";
			}
			set 
			{
				_username = value;
			}
		}

		public string Password 
		{
			get 
			{
				if (_password != null)
					return _password;
				else
					return "";
			}
			set 
			{
				_password = value;
			}
		}

		public int BufferSize 
		{
			get
			{
				return _bufferSize;
			}
			set
			{
				_bufferSize = value;
			}
		}
		#endregion

		#region Public Methods
		public override string GetTaskDescription(bool presentTense)
		{
			#region Verify.
			Debug.Assert(Url != null && Url.Length > 0);
			#endregion

			return String.Format("{0} {1} from {2}", presentTense ? "Downloading" : "Download", Path.GetFileName(Url), new Uri(Url).Host);
		}
		#endregion

		#region Protected Methods
		protected override bool Execute() 
		{
			WebRequest request = null;
			WebResponse response = null;
			FileStream output = null;
			Stream input = null;
			string destFile = null;
			int bytesRead = 0;

			try 
			{
				int progress = 0;
				int bytesReadTotal = 0;
				int lastBufferRead = 0;
				int bufferSize = BufferSize;
				byte[] buffer = new byte[bufferSize];
				long elapsedTicks = 0;
				long startTicks = 0;

				// The 0..1 range covers the connect phase; it is widened to 0..100 once the
				// response length is known.
				WorkStep.SetSubProgressValues(0, 1);
				WorkStep.UpdateSubProgress("Connecting...");

				request = WebRequest.Create(Url);
				request.Credentials = new NetworkCredential(Username, Password);

				//Kick out cuz we are canceling.
				if (Group.Canceled) return false;

				response = request.GetResponse();
				input = response.GetResponseStream();

				//Determine the destination file path.
				if (Destination == null || Destination == "") 
				{
					//No destination... use a temporary file.
					destFile = WizardData.GetTemporaryFileName();
					Destination = destFile;
				}
				else if (Directory.Exists(Destination)) 
				{
					//It's a directory... determine the name and then just the full path.
					//Check the Content-Disposition header for the file name.

					string dispHeader = response.Headers["Content-Disposition"];
					if (dispHeader != null && dispHeader != "") 
					{
						// For `attachment; filename="setup.msi"` the start moves past "filename="
						// and the opening quote, and the end is the next quote, giving setup.msi;
						// an unquoted value ends at the next ';' or at the end of the header.
						int nameStart = dispHeader.IndexOf("filename=");
						int nameEnd = -1;

						if (nameStart > -1) 
						{
							nameStart += 9; //Needed since "filename=" == 9.
							if (dispHeader[nameStart] == '"') 
							{
								nameStart++;
								nameEnd = dispHeader.IndexOf('"', nameStart);
							} 
							else 
							{
								nameEnd = dispHeader.IndexOf(';', nameStart);
							}
							if (nameEnd == -1)
								nameEnd = dispHeader.Length;
							// GetFileName drops any directory part sent in the header, and the
							// check below rejects empty, "." and ".." names so the file stays
							// inside Destination.
							string headerName = Path.GetFileName(dispHeader.Substring(nameStart, nameEnd - nameStart));
							if (headerName.Length > 0 && headerName != "." && headerName != "..")
								destFile = Destination + "\\" + headerName;
						}
					}

					// With no usable header name, the last segment of the URL path is used, e.g.
					// "/files/app.zip" gives app.zip.
					if (destFile == null)
						destFile = Destination + "\\" + Path.GetFileName(new Uri(Url).AbsolutePath);
						
				}  
				else 
				{
					//It's a filename...
					destFile = Destination;
				}
		
				//Output is to a temporary file...
				output = new FileStream(WizardData.GetTemporaryFileName(), FileMode.Create, FileAccess.Write, FileShare.None);
				// Seeded with the content length before any data arrives; the loop overwrites it
				// after each chunk.
				EstimatedTimeRemaining = (int)response.ContentLength;
				startTicks = DateTime.Now.Ticks;

				//Set up the progress bar with info...
				WorkStep.SetSubProgressValues(0, 100);
				WorkStep.UpdateSubProgress(String.Format("0% of {0}KB", response.ContentLength / 1024));

				//Kick out cuz we are canceling.
				if (Group.Canceled) return false;

				//This is the real chunk of the code that does the work.
				do
				{
					// Read returns 0 at the end of the stream; writing that empty chunk does
					// nothing, and the loop condition then stops.
					lastBufferRead = input.Read(buffer, 0, bufferSize);
					output.Write(buffer, 0, lastBufferRead);
					bytesRead += lastBufferRead;
					bytesReadTotal = bytesRead;

					// With 512 of 2048 bytes read, 512 / 2048 * 100 = 25 after flooring.
					progress = (int)Math.Floor((double)bytesReadTotal / (double)response.ContentLength * 100);
					WorkStep.UpdateSubProgress(String.Format("{0}% of {1}KB", progress, response.ContentLength / 1024), progress);

					//Calculate the estimated time remaining.
					elapsedTicks = DateTime.Now.Ticks - startTicks;
					EstimatedTimeRemaining = (int)(((double)bytesReadTotal / (double)elapsedTicks) * (response.ContentLength - bytesReadTotal));
					
					//Update the wizard to new time remaining.
					WizardData.RefreshTimeRemaining();

				} while (lastBufferRead > 0 && !Group.Canceled);

				// The temporary file is opened with FileShare.None, so it has to be closed before
				// its timestamps are set and it is copied.
				output.Close();

				//If not canceling...
				if (Group.Canceled) 
				{
					WorkStep.UpdateSubProgress("Canceled...");
				} 
				else 
				{
					//Set file info on temp copy to match that of downloaded file..
					WorkStep.UpdateSubProgress("Done");
					// Stores the resolved file path so that Commit and RollBack act on the file
					// actually written rather than on the directory.
					Destination = destFile;

					//Save off hte modified date.
					if (response.Headers["Last-Modified"] != null) 
					{
						// DateTime.Parse throws FormatException on an unparseable header, and that
						// exception is not caught by the WebException handler below.
						DateTime date = DateTime.Parse(response.Headers["Last-Modified"]);
						File.SetCreationTime(output.Name, date);
						File.SetLastWriteTime(output.Name, date);
					}

					// The backup is taken before CopyFile overwrites Destination; RollBack later
					// calls RestoreFile, and Commit calls CleanBackupFile, on the same path.
					BackupFile(Destination, true);
					CopyFile(output.Name, Destination);
				}
			} 
			catch (WebException ex) 
			{
				// Only WebException is wrapped; other exceptions propagate unchanged, and the
				// finally block runs in either case.
				throw new ApplicationException(String.Format("Could not download file:\n{0}", ex.Message), ex);
			} 
			finally 
			{
				if (input != null) input.Close();
				if (response != null) response.Close();
				if (output != null) 
				{
					output.Close();
					// The temporary file is deleted on every path, including cancel and success,
					// because by then its data has already been copied to Destination.
					File.Delete(output.Name);
				}

				WorkStep.SetSubProgressValues(0, 0);
			}

			// A cancel during the loop yields false even though no exception was thrown.
			return !Group.Canceled;
		}

		protected override bool Commit()
		{
			CleanBackupFile(Destination);
			return true;
		}

		protected override bool RollBack()
		{
			// Once committed, the backup has been cleaned by Commit, so there is nothing left to
			// restore.
			if (IsCommitted)
				return false;

			RestoreFile(Destination);
			return true;
		}
		#endregion
	}
}
