using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.AccessControl;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// Copies a file to a new directory.
	/// </summary>
	/// <remarks>
	/// <para>The new file name will be the same as the existing. <see cref="OverwriteExisting"/> allows you to specify
	/// what to do if a file by the same name already exists in the destination directory.</para>
	/// </remarks>
	public class CopyFileStage : Stage
	{
		/// <summary>
		/// Both settings default to Nothing. Only the three-argument constructor sets them, mapping
		/// each flag to Yes or No and never to Nothing.
		/// </summary>
		private FilePromptResult _overwriteExisting = FilePromptResult.Nothing;
		private FilePromptResult _overwriteNewer = FilePromptResult.Nothing;

		/// <summary>
		/// Gives the stage the name "Copy files" when none is supplied.
		/// </summary>
		public CopyFileStage() :
			base("Copy files")
		{}

		public CopyFileStage(string name) :
			base(name)
		{}

		public CopyFileStage(string name, bool overwriteExisting, bool overwriteNewer) :
			base(name)
		{
			this.OverwriteExisting = overwriteExisting ? FilePromptResult.Yes : FilePromptResult.No;
			this.OverwriteNewer = overwriteNewer ? FilePromptResult.Yes : FilePromptResult.No;
		}

		public FilePromptResult OverwriteExisting
		{
			get { return this._overwriteExisting; }
			set { this._overwriteExisting = value; }
		}

		public FilePromptResult OverwriteNewer
		{
			get { return this._overwriteNewer; }
			set { this._overwriteNewer = value; }
		}
	}
}
