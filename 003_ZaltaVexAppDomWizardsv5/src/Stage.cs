using System;
using System.ComponentModel;
using System.Threading;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// A stage of a group that runs a collection of tasks.
	/// </summary>
	public class Stage : IDisposable
	{
		private bool _isComplete;
		private bool _isCommitted;
		private string _name;
		private TaskCollection _tasks;
		private Group _group;
		private bool _showInSummary = true;
		private string _key;

		#region" Events "
		/// <summary>
		/// Occurs before the Stage is initialized.
		/// </summary>
		public event CancelEventHandler Initializing;
		/// <summary>
		/// Raised when the Stage is about to initialize its tasks.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnInitializing(CancelEventArgs e)
		{
			if (this.Initializing != null)
				Initializing(this, e);
		}

		/// <summary>
		/// Occurs after the Stage has been initialized.
		/// </summary>
		public event EventHandler Initialized;
		/// <summary>
		/// Raised after the Stage has initialized its tasks.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnInitialized(EventArgs e)
		{
			if (this.Initialized != null)
				Initialized(this, e);
		}

		/// <summary>
		/// Occurs before an stage Stage is executed.
		/// </summary>
		/// <remarks>The <see cref="Executing"/> and <see cref="Executed"/> events wrap
		/// every call to the <see cref="Execute()"/> method of this stage. The <see cref="Executing"/> event occurs before
		/// <see cref="Execute()"/> is called, and the <see cref="Executed"/> event occurs after Execute() has completed.
		/// </remarks>
		public event CancelEventHandler Executing;
		/// <summary>
		/// Raised when the the Step is about to execute it's tasks.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnExecuting(CancelEventArgs e)
		{
			if (this.Executing != null)
				Executing(this, e);
		}

		/// <summary>
		/// Occurs after an stage Stage completes executes it.
		/// </summary>
		/// <remarks>The <see cref="Executing"/> and <see cref="Executed"/> events wrap
		/// every call to the <see cref="Execute()"/> method of this stage. The <see cref="Executing"/> event occurs before
		/// <see cref="Execute()"/> is called, and the <see cref="Executed"/> event occurs after Execute() has completed.
		/// </remarks>
		public event EventHandler Executed;
		/// <summary>
		/// Raised after the the Step has completed executing it's tasks.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnExecuted(EventArgs e)
		{
			if (this.Executed != null)
				Executed(this, e);
		}

		/// <summary>
		/// Occurs before the Stage is rolled back.
		/// </summary>
		public event CancelEventHandler RollingBack;
		/// <summary>
		/// Raised when the Stage is about to roll back its tasks.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnRollingBack(CancelEventArgs e)
		{
			if (this.RollingBack != null)
				RollingBack(this, e);
		}

		/// <summary>
		/// Occurs after the Stage has been rolled back.
		/// </summary>
		public event EventHandler RolledBack;
		/// <summary>
		/// Raised after the Stage has rolled back its tasks.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnRolledBack(EventArgs e)
		{
			if (this.RolledBack != null)
				RolledBack(this, e);
		}

		/// <summary>
		/// Occurs before the Stage is committed.
		/// </summary>
		public event CancelEventHandler Committing;
		/// <summary>
		/// Raised when the Stage is about to commit its tasks.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCommitting(CancelEventArgs e)
		{
			if (this.Committing != null)
				Committing(this, e);
		}

		/// <summary>
		/// Occurs after the Stage has been committed.
		/// </summary>
		public event EventHandler Committed;
		/// <summary>
		/// Raised after the Stage has committed its tasks.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCommitted(EventArgs e)
		{
			if (this.Committed != null)
				Committed(this, e);
		}
		#endregion

		public Stage()
		{
			_tasks = new TaskCollection(this);
		}

		public Stage(string name)
		{
			_tasks = new TaskCollection(this);
			_name = name;
		}

			#region IDisposable Implementation
		///<remarks>
		///Dispose here.
		///</remarks>
		public void Dispose()
		{	
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		///<remarks>
		///Override this function to clean up resources that you know you should clean up.
		///</remarks>
		protected virtual void Dispose(bool disposing)
		{	
			// Disposing the stage also disposes its task collection.
			if (disposing)
			{
				this.Tasks.Dispose();
			}
		}
		#endregion
		#region" Public Methods and Properties "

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

		public bool ShowInSummary
		{
			get { return _showInSummary; }
			set { _showInSummary = value; }
		}

		public TaskCollection Tasks
		{
			get { return _tasks; }
		}
        
		/// <summary>
		/// The group can be set only once. Assigning the same group again is allowed, but changing
		/// it or clearing it to null throws.
		/// </summary>
		public Group Group
		{
			get { return _group; }
			set 
			{ 
				if (_group != null && _group != value)
					throw new InvalidOperationException("The Group for this Stage has already been set and cannot be changed.");
				_group = value; 
			}
		}

		/// <summary>
		/// Requires Group to be set, and WorkStep has the same requirement.
		/// </summary>
		public WizardData WizardData
		{
			get { return this.Group.WizardData; }
		}

		public WorkStep WorkStep
		{
			get { return this.Group.WorkStep; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Null is always rejected. Once the stage has a Group and a key, only the same key may be
		/// assigned again.
		/// </summary>
		public string Key
		{
			get { return _key; }
			set 
			{ 
				if (value == null)
					throw new ArgumentNullException("Key");
				if (this.Group != null && _key != null && _key != value)
					throw new InvalidOperationException("Key cannot be changed once added to a collection.");
				_key = value; 
			}
		}
        
		/// <summary>
		/// Performs the initialization operations for this Stage.
		/// </summary>
		/// <returns></returns>
		protected virtual bool Init() 
		{
			// Stops at the first task whose init fails, unless the group ignores cancel. In that
			// case every task runs and true is returned even if some failed.
			for (int i = 0; i < this.Tasks.Count; i++)
			{
				if (!Tasks[i].DoInit() && !this.Group.IgnoreCancel)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Performs the execute operations for this Wizard Stage.
		/// </summary>
		public virtual bool Execute()
		{
			// Follows the same stop rule as Init. The delay follows every task, including a failed
			// one that is being ignored.
			for (int i = 0; i < Tasks.Count; i++)
			{
				if (!Tasks[i].DoExecute() && !this.Group.IgnoreCancel)
					return false;
				Thread.Sleep(this.WizardData.TaskDelay);
			}
			this.IsComplete = true;
			return true;
		}

		/// <summary>
		/// Performs the roll back operations for this Wizard Stage.
		/// </summary>
		/// <returns></returns>
		public virtual bool RollBack()
		{
			// Runs the tasks in reverse, so later work is undone first; with 3 tasks the indexes
			// are 2, 1, 0. Every task is rolled back whether or not it completed. The first
			// failure stops the loop even when the group ignores cancel.
			for (int i = this.Tasks.Count; i > 0; i--)
			{
				if (!Tasks[i - 1].DoRollBack())
					return false;
				Thread.Sleep(this.WizardData.TaskDelay);
			}		
			return true;
		}

		/// <summary>
		/// Performs the commit operations for this Wizard Stage.
		/// </summary>
		public virtual bool Commit()
		{
			for (int i = 0; i < Tasks.Count; i++)
			{
				// Only completed tasks are committed. Incomplete ones are skipped and do not count
				// as a failure.
				if (Tasks[i].IsComplete && !Tasks[i].DoCommit() && !this.Group.IgnoreCancel)
					return false;
			}
			this.IsCommitted = true;
			return true;
		}
		#endregion

		#region" Protected Methods and Properties "
		internal protected bool DoInit() 
		{	
			// A canceled group fails this step before any event is raised.
			if (_group.Canceled)
				return false;
			CancelEventArgs e = new CancelEventArgs();
			this.OnInitializing(e);  
			// A handler's cancel is overridden when the group ignores cancel. Initialized is
			// raised even if Init returns false.
			if (e.Cancel && !_group.IgnoreCancel)
				return false; 
			bool result = Init();
			this.OnInitialized(EventArgs.Empty); 
			return result;
		}

		/// <summary>
		/// Performs the execute operations for this Wizard Stage.
		/// </summary>
		internal protected bool DoExecute() 
		{	
			if (_group.Canceled)
				return false;
			CancelEventArgs e = new CancelEventArgs();
			// Progress is reported before Executing, so the display changes even if a handler then
			// cancels the stage.
			this.WorkStep.UpdateProgress("", Name, _group.Name);
			this.OnExecuting(e);  
			if (e.Cancel && !_group.IgnoreCancel)
				return false; 
			// This overwrites the flag, so a failed Execute leaves IsComplete false.
			this.IsComplete = Execute();
			this.OnExecuted(EventArgs.Empty);
			return this.IsComplete;
		}

		/// <summary>
		/// Performs the roll back operations for this Wizard Stage.
		/// </summary>
		internal protected bool DoRollBack() 
		{	
			// Unlike the other steps, rollback does not check Group.Canceled or IgnoreCancel. It
			// still runs after the group is canceled, and a handler's cancel is always honored.
			CancelEventArgs e = new CancelEventArgs();
			this.OnRollingBack(e);  
			if (e.Cancel)
				return false; 
			bool result = RollBack();
			this.OnRolledBack(EventArgs.Empty); 
			return result;
		}

		internal protected bool DoCommit() 
		{	
			if (_group.Canceled)
				return false;
			CancelEventArgs e = new CancelEventArgs();
			this.OnCommitting(e);  
			if (e.Cancel && !_group.IgnoreCancel)
				return false; 
			// Commit's result becomes IsCommitted, so a failed commit leaves it false.
			this.IsCommitted = Commit();
			this.OnCommitted(EventArgs.Empty); 
			return this.IsCommitted;
		}
		#endregion
	}
}
