/*
 * Copies a single file as a wizard task. When prompting is enabled and the destination already
 * exists, it consults the overwrite choices remembered on the owning FileCopyStage, asks the user
 * through CopyFilePrompt when no remembered choice applies, and records the answer on the stage
 * for later tasks in that stage. The copy itself always overwrites.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// Copies a file, optionally prompting before overwriting an existing or newer file.
	/// </summary>
	public class FileCopyTask : Task
	{
		#region Fields
		private string _source;
		private string _destination;
		private bool _promptExisting;
		private bool _promptNewer;
		#endregion

		#region Constructors
		public FileCopyTask(string source, string destination) : this(source, destination, false, false)
		{
		}

		/// <summary>
		/// Note the parameter order: promptNewer comes before promptExisting.
		/// </summary>
		public FileCopyTask(string source, string destination, bool promptNewer, bool promptExisting) 
		{
			_source 		= source;
			_destination 	= destination;
			_promptExisting = promptExisting;
			_promptNewer 	= promptNewer;
		}
		#endregion

		#region Properties
		public string Source 
		{
			get
			{
				return _source;
			}
			set 
			{
				_source = value;
			}
		}

		public string Destination 
		{
			get 
			{
				return _destination;
			}
			set 
			{
				_destination = value;
			}
		}

		public bool PromptNewer 
		{
			get 
			{
				return _promptNewer;
			}
			set 
			{
				_promptNewer = value;
			}
		}

		public bool PromptExisting 
		{
			get 
			{
				return _promptExisting;
			}
			set 
			{
				_promptExisting = value;
			}
		}
		#endregion

		#region Methods
		protected override bool Execute() 
		{
			if (PromptNewer || PromptExisting) 
			{
				if (File.Exists(Destination)) 
				{
					//hacked to handle both the prompting of newer and existing.
						
					FilePromptResult result = FilePromptResult.Nothing;

					// True only when PromptNewer is set and the destination was last written after
					// the source. PromptNewer therefore only chooses which remembered choice is
					// consulted; any existing destination still goes to the prompt unless a
					// remembered choice applies.
					bool isNewer = ((PromptNewer && File.GetLastWriteTime(Destination) > File.GetLastWriteTime(Source)) ? true : false);
					bool doPrompt = true;

					// A remembered YesToAll copies without asking, and a remembered NoToAll skips
					// the copy while still reporting success.
					if (this.Stage is FileCopyStage) 
					{
						if (isNewer && ((FileCopyStage)this.Stage).OverwriteNewer == FilePromptResult.YesToAll) 
						{
							doPrompt = false;
						}
						if (isNewer && ((FileCopyStage)this.Stage).OverwriteNewer == FilePromptResult.NoToAll) 
						{
							return true;
						}
						if (!isNewer && ((FileCopyStage)this.Stage).OverwriteExisting == FilePromptResult.YesToAll) 
						{
							doPrompt = false;
						}
						if (!isNewer && ((FileCopyStage)this.Stage).OverwriteExisting == FilePromptResult.NoToAll) 
						{
							return true;
						}
					}


					if (doPrompt) 
					{
						result = CopyFilePrompt.Prompt(Source, Destination, isNewer, true);

						// The answer is stored separately for newer and for plain existing files;
						// only YesToAll and NoToAll change what later tasks do.
						if (result != FilePromptResult.Nothing && this.Stage is FileCopyStage) 
						{
							if (isNewer) 
							{
								((FileCopyStage)this.Stage).OverwriteNewer = result;
							} 
							else 
							{
								((FileCopyStage)this.Stage).OverwriteExisting = result;
							}
						}

						if (result == FilePromptResult.Cancel) 
						{
							// Cancel fails the task without copying.
							return false;
						}
					}
				}
			}

			// File.Copy with overwrite set replaces the destination; a missing source throws and
			// the exception propagates.
			File.Copy(Source, Destination, true);
			return true;
		}

		public override string GetTaskDescription(bool presentTense) 
		{
			// Names the destination file, not the source, e.g. "Copy file 'app.exe'".
			return String.Format("{0} file '{1}'", (presentTense ? "Copying" : "Copy"), Path.GetFileName(Destination));
		}
		#endregion
	}
}
