using System;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// One unit of work in a Stage. The wizard initializes, executes, commits and, when anything
	/// fails, rolls back every task; subclasses override the steps they need.
	/// </summary>
	public abstract class Task : IDisposable
	{
		private bool _isComplete;
		private bool _isCommitted;

		public string Key { get; set; }

		public Stage Stage { get; set; }

		public Group Group
		{
			get { return this.Stage == null ? null : this.Stage.Group; }
		}

		/// <summary>Whether the confirm step lists the task.</summary>
		public bool ShowInSummary { get; set; } = true;

		/// <summary>The task's estimate of the milliseconds it needs in all.</summary>
		public int EstimatedTime { get; set; }

		public WizardData WizardData
		{
			get { return this.Stage.WizardData; }
		}

		public WorkStep WorkStep
		{
			get { return this.Stage.WorkStep; }
		}

		public bool IsComplete
		{
			get { return _isComplete; }
			set { _isComplete = value; }
		}

		public bool IsCommitted
		{
			get { return _isCommitted; }
			set { _isCommitted = value; }
		}

		private int _remaining = -1;
		private readonly System.Collections.Generic.Dictionary<string, string> _backups = new System.Collections.Generic.Dictionary<string, string>();

		/// <summary>The task's estimate of the milliseconds it still needs; EstimatedTime until set.</summary>
		public int EstimatedTimeRemaining
		{
			get { return _remaining >= 0 ? _remaining : EstimatedTime; }
			protected set { _remaining = value; }
		}

		/// <summary>
		/// Keeps a copy of the file (moved there when move) so RestoreFile can put it back; a
		/// missing file has nothing to keep.
		/// </summary>
		protected void BackupFile(string path, bool move)
		{
			if (!System.IO.File.Exists(path))
				return;
			string backup = System.IO.Path.GetTempFileName();
			System.IO.File.Copy(path, backup, true);
			if (move)
				System.IO.File.Delete(path);
			_backups[path] = backup;
		}

		/// <summary>Puts back the file kept by BackupFile.</summary>
		protected void RestoreFile(string path)
		{
			string backup;
			if (!_backups.TryGetValue(path, out backup))
				return;
			System.IO.File.Copy(backup, path, true);
			CleanBackupFile(path);
		}

		/// <summary>Drops the copy kept by BackupFile.</summary>
		protected void CleanBackupFile(string path)
		{
			string backup;
			if (!_backups.TryGetValue(path, out backup))
				return;
			System.IO.File.Delete(backup);
			_backups.Remove(path);
		}

		/// <summary>Copies source over destination, making its folder when missing.</summary>
		protected void CopyFile(string source, string destination)
		{
			string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(destination));
			System.IO.Directory.CreateDirectory(folder);
			System.IO.File.Copy(source, destination, true);
		}

		/// <summary>What the task does, e.g. "Copying file 'a.txt'" or "Copy file 'a.txt'".</summary>
		public abstract string GetTaskDescription(bool presentTense);

		protected virtual bool Init()
		{
			return true;
		}

		protected abstract bool Execute();

		protected virtual bool Commit()
		{
			return true;
		}

		protected virtual bool RollBack()
		{
			return true;
		}

		private bool Canceled
		{
			get { return this.Stage != null && this.Stage.Group != null && this.Stage.Group.Canceled && !this.Stage.Group.IgnoreCancel; }
		}

		internal protected bool DoInit()
		{
			return !Canceled && Init();
		}

		/// <summary>Shows the task's description, runs it and counts it in the progress.</summary>
		internal protected bool DoExecute()
		{
			if (Canceled)
				return false;
			WorkStep workStep = this.Stage.Group == null ? null : this.WorkStep;
			if (workStep != null)
				workStep.UpdateProgress(GetTaskDescription(true));
			_isComplete = Execute();
			if (workStep != null)
				workStep.IncrementProgress();
			return _isComplete;
		}

		internal protected bool DoCommit()
		{
			if (Canceled)
				return false;
			_isCommitted = Commit();
			return _isCommitted;
		}

		/// <summary>Undoes a task that ran; one that did not run has nothing to undo.</summary>
		internal protected bool DoRollBack()
		{
			if (!_isComplete)
				return true;
			bool result = RollBack();
			if (result)
				_isComplete = false;
			return result;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
