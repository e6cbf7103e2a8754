using System.Windows.Forms;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// This stage overrides the Stage class to just simply some common tasks.
	/// </summary>
	public class FileCopyStage : Stage
	{
		/// <summary>
		/// Remembers answers across the FileCopyTasks of this stage. Nothing means ask again.
		/// </summary>
		private FilePromptResult _overwriteExisting = FilePromptResult.Nothing;
		private FilePromptResult _overwriteNewer = FilePromptResult.Nothing;


		public FileCopyStage() : base("Copy files")
		{
		}

		public FileCopyStage(string name) : base(name)
		{
		}

		public FilePromptResult OverwriteExisting 
		{
			get
			{
				return _overwriteExisting;
			}
			set
			{
				_overwriteExisting = value;
			}
		}

		public FilePromptResult OverwriteNewer 
		{
			get
			{
				return _overwriteNewer;
			}
			set
			{
				_overwriteNewer = value;
			}
		}
	}
}
