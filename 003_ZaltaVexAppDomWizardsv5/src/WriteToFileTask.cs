/*
 * Writes a byte buffer to a file as one task; the text is turned into bytes when the task is
 * built. Execute creates a missing folder and backs up an existing file before writing. RollBack
 * uses those two recorded facts to restore the backup and delete a folder it created.
 */
#region Imports

using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Elrora.Shared;

#endregion

namespace ZaltaVex.AppDom.Wizards.v5
{
	public class WriteToFileTask : Task
	{
		public WriteToFileTask(string filename, string data, bool append)
		{
			Filename = filename;
			// Encodes the string once, with the platform's default encoding, when the task is
			// created.
			Data = Encoding.Default.GetBytes(data);
			Append = append;
		}
		#region Fields

		private byte[] _data;
		private string _filename;
		private bool _fileExisted;
		private bool _folderExisted;
		
		#endregion
		
		#region Properties

		public string Filename
		{
			get {return _filename;}
			set
			{
				// Null and empty both throw; the value is stored as a full path, resolved against
				// the current directory at the moment it is set.
				if (value == null || value == "")
				{
					throw new ArgumentNullException("Filename");
				}
				
				_filename = Path.GetFullPath(value);
			}
		}

		public byte[] Data
		{
			get {return _data;}
			set {_data = value;}
		}
		
		private bool _append = true;
		public bool Append
		{
			get { return _append; }
			set { _append = value; }
		}
		
		#endregion

		#region Task Members

		protected override bool Execute()
		{
		    try
			{
				// Recorded before anything changes, so RollBack knows what existed beforehand.
				_fileExisted = File.Exists(Filename);
				_folderExisted = Directory.Exists(Path.GetDirectoryName(Filename));

				if (!_folderExisted)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(Filename));
				}
		
				if (_fileExisted)
				{
					BackupFile(Filename, false);
				}
	
				// Append adds to the end of an existing file; otherwise the file is created or
				// truncated.
				FileStream fs = new FileStream(Filename, Append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.None);
				fs.Write(Data, 0, Data.Length);
				fs.Close();

				return true;
			}
			catch (Exception x)
			{
				MessageBoxEx.Show(WorkStep, string.Format(CultureInfo.InvariantCulture, "Could not write to {0}: {1}", Filename, x.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			return false;		
		}

	    protected override bool RollBack()
	    {
	        // Nothing is undone when the task did not complete.
	        if (!IsComplete)
	        {
	            return true;
	        }

	        if (_fileExisted)
	        {
	            RestoreFile(Filename);
	        }

	        if (!_folderExisted)
	        {
	            // Removes the created folder recursively, along with anything else written into it
	            // since.
	            Directory.Delete(Path.GetDirectoryName(Filename), true);
	        }

	        return true;
	    }

	    public override string GetTaskDescription(bool presentTense)
		{
			return string.Format("{0} to file '{1}'", presentTense ? "Writing" : "Write", Filename);
		}
		
		#endregion
	}
}
