/*
 * Runs a wizard step's work on a separate STA worker thread while the UI thread shows progress.
 * Worker code calls the progress, time and SetComplete methods, and each of them re-invokes itself
 * on the UI thread through Invoke when it is called from another thread. Showing the step calls
 * Start, which subscribes to the wizard's Canceled event and launches DoWorkWrapper. When the work
 * ends, WorkFinished runs on the UI thread and either raises Completed and moves next, or raises
 * Canceled and moves incomplete. The fields _workThread and _workCompleted and the events
 * _canceled and _stopped are the state the two threads share during a run and a cancel.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;

using Elrora.Shared;

#endregion

namespace ZaltaVex.AppDom.Wizards.v5
{  
    /// <summary>
    /// DoWork and Start are the virtual hooks a subclass uses to supply the work; the rest of the
    /// class handles threading, cancellation and display.
    /// </summary>
    public class WorkStep : WizardStep
	{
		#region Events
	
        public event EventHandler Canceled;
		/// <summary>
		/// Unsubscribes from the wizard's Canceled event first, so a later cancel of the wizard
		/// does not call StopWork for a run that has already ended; it then raises Canceled and
		/// calls Wizard.MoveIncomplete.
		/// </summary>
		protected virtual void OnCanceled(EventArgs e)
		{
            Wizard.Canceled -= WorkCanceled;
            
            if (Canceled != null) Canceled(this, e);
            
            Wizard.MoveIncomplete();
		}
		
        public event EventHandler Completed;
		/// <summary>
		/// Does the same unsubscribe as OnCanceled, then raises Completed, re-enables Next (which
		/// StartWork disabled) and advances with Wizard.MoveNext.
		/// </summary>
		protected virtual void OnCompleted(EventArgs e)
		{
            Wizard.Canceled -= WorkCanceled;

			if (Completed != null) Completed(this, e);

            Wizard.NextEnabled = true;
            Wizard.MoveNext();
		}

		#endregion

		#region Fields

		/// <summary>
		/// Holds the worker thread of the current run; it is set from StartWork until the run ends,
		/// and StartWork only launches a new thread while it is null.
		/// </summary>
		private Thread _workThread;
		/// <summary>
		/// Holds the result reported through SetComplete; DoWorkWrapper reads it after DoWork
		/// returns and passes it to WorkFinished.
		/// </summary>
		private bool _workCompleted;
        /// <summary>
        /// Signalled by StopWork and polled by worker code through IsCanceled; WorkFinished also
        /// checks it, so a canceled run is reported as canceled even if it had set itself complete.
        /// </summary>
        private ManualResetEvent _canceled;

		#endregion

		#region Constructor
	
		public WorkStep()
		{
			InitializeComponent();

            // Both events start unsignalled and are created before any run can start, because
            // StopWork, IsCanceled and WorkFinished rely on them.
            _canceled = new ManualResetEvent(false);
            _stopped = new ManualResetEvent(false);
            
            // Gives the main and secondary progress bars the same two-colour vertical gradient and
            // border, taken from the Office 2010 colour table.
            Color secondaryColor = Office2010ColorTable.Colors.ApplicationMenu2010ButtonPressedGradientLight;
            Color mainColor = Office2010ColorTable.Colors.ApplicationMenu2010ButtonPressedGradientDark;
            
            _progress.FillAppearance.BackColor = secondaryColor;
            _progress.FillAppearance.BackColor2 = mainColor;
            _progress.Appearance.BorderColor = Office2010ColorTable.Colors.EditorBorder;

            bProgress.FillAppearance.BackColor = secondaryColor;
            bProgress.FillAppearance.BackColor2 = mainColor;
            bProgress.Appearance.BorderColor = Office2010ColorTable.Colors.EditorBorder;

            panel1.BackColor = Color.Transparent;
        }
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer Code
	
		/// <summary>
		/// Lays out the controls: panel1 is docked to the top and holds the note label, which fills
		/// its free space, with the group, stage, task, progress bar and time rows docked below it;
		/// bProgressPanel sits under panel1 with its own task label and bar, and starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this._progress = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this._note = new SizedLabel();
            this._group = new SizedLabel();
            this._stage = new SizedLabel();
            this._task = new SizedLabel();
            this._time = new SizedLabel();
            this.bProgressPanel = new System.Windows.Forms.Panel();
            this.bTask = new SizedLabel();
            this.bProgress = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.bProgressPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _progress
            // 
            appearance1.BackColor2 = System.Drawing.Color.White;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this._progress.Appearance = appearance1;
            this._progress.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._progress.Dock = System.Windows.Forms.DockStyle.Bottom;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this._progress.FillAppearance = appearance2;
            this._progress.Location = new System.Drawing.Point(0, 114);
            this._progress.Name = "_progress";
            this._progress.Size = new System.Drawing.Size(513, 23);
            this._progress.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
            this._progress.TabIndex = 0;
            this._progress.Text = "[Formatted]";
            this._progress.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._note);
            this.panel1.Controls.Add(this._group);
            this.panel1.Controls.Add(this._stage);
            this.panel1.Controls.Add(this._task);
            this.panel1.Controls.Add(this._progress);
            this.panel1.Controls.Add(this._time);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(513, 160);
            this.panel1.TabIndex = 1;
            // 
            // _note
            // 
            this._note.Dock = System.Windows.Forms.DockStyle.Fill;
            this._note.Location = new System.Drawing.Point(0, 0);
            this._note.Name = "_note";
            this._note.Size = new System.Drawing.Size(513, 36);
            this._note.TabIndex = 5;
            this._note.Text = "Please wait while the wizard performs the requested tasks...";
            // 
            // _group
            // 
            this._group.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._group.Location = new System.Drawing.Point(0, 36);
            this._group.Name = "_group";
            this._group.Size = new System.Drawing.Size(513, 23);
            this._group.TabIndex = 4;
            // 
            // _stage
            // 
            this._stage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._stage.Location = new System.Drawing.Point(0, 59);
            this._stage.Name = "_stage";
            this._stage.Size = new System.Drawing.Size(513, 23);
            this._stage.TabIndex = 3;
            // 
            // _task
            // 
            this._task.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._task.Location = new System.Drawing.Point(0, 82);
            this._task.Name = "_task";
            this._task.Size = new System.Drawing.Size(513, 32);
            this._task.TabIndex = 2;
            // 
            // _time
            // 
            this._time.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._time.Location = new System.Drawing.Point(0, 137);
            this._time.Name = "_time";
            this._time.Size = new System.Drawing.Size(513, 23);
            this._time.TabIndex = 1;
            // 
            // bProgressPanel
            // 
            this.bProgressPanel.Controls.Add(this.bTask);
            this.bProgressPanel.Controls.Add(this.bProgress);
            this.bProgressPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.bProgressPanel.Location = new System.Drawing.Point(0, 160);
            this.bProgressPanel.Name = "bProgressPanel";
            this.bProgressPanel.Size = new System.Drawing.Size(513, 56);
            this.bProgressPanel.TabIndex = 2;
            this.bProgressPanel.Visible = false;
            // 
            // bTask
            // 
            this.bTask.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bTask.Location = new System.Drawing.Point(0, 1);
            this.bTask.Name = "bTask";
            this.bTask.Size = new System.Drawing.Size(513, 32);
            this.bTask.TabIndex = 0;
            this.bTask.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // bProgress
            // 
            appearance3.BackColor2 = System.Drawing.Color.White;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.bProgress.Appearance = appearance3;
            this.bProgress.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.bProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bProgress.Location = new System.Drawing.Point(0, 33);
            this.bProgress.Name = "bProgress";
            this.bProgress.Size = new System.Drawing.Size(513, 23);
            this.bProgress.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
            this.bProgress.TabIndex = 1;
            this.bProgress.Text = "[Formatted]";
            this.bProgress.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // WorkStep
            // 
            this.Controls.Add(this.bProgressPanel);
            this.Controls.Add(this.panel1);
            this.Name = "WorkStep";
            this.SubTitle = "Now performing the requested tasks. You may cancel at any time.";
            this.Title = "Working...";
            ((System.ComponentModel.ISupportInitialize)(this.InfoTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorTips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.bProgressPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		
        private UltraProgressBar _progress;
        private Panel panel1;
        private SizedLabel _time;
        private SizedLabel _task;
        private SizedLabel _stage;
        private SizedLabel _group;
        private IContainer components;

		#endregion

        /// <summary>
        /// Signalled by WorkFinished on the UI thread; StopWork waits on it in 100 ms slices to
        /// learn that the worker has reported back.
        /// </summary>
        private ManualResetEvent _stopped;
        private SizedLabel bTask;
        private UltraProgressBar bProgress;
        private Panel bProgressPanel;
        private SizedLabel _note;
        
        
        public bool Working {get {return _workThread == null;}}
        
        public bool IsCanceled
        {
            // Polls without blocking: WaitOne with a zero timeout returns at once, and it is true
            // only after StopWork has set _canceled. Worker code can check it between units of
            // work to stop early.
            get {return _canceled.WaitOne(0, true);}
        }
        
        public string Note
        {
            get {return _note.Text;}
            set {_note.Text = value;}
        }

        #region Work Methods

        /// <summary>
        /// Virtual so a subclass can prepare before the work begins; OnShowStep calls it each time
        /// the step is shown.
        /// </summary>
        public virtual void Start()
        {
            StartWork();
        }
        
        public void Pause()
        {
            PauseWork();
        }
        
        public void Resume()
        {
            ResumeWork();
        }
        
        protected void StartWork()
        {
            // Subscribes on every call and is removed again in OnCompleted or OnCanceled, so a
            // wizard cancel during the run reaches StopWork.
            Wizard.Canceled += WorkCanceled;
            Wizard.BackEnabled = false;
            
            // A second call while a thread is recorded only repeats the subscription and the
            // button changes; it does not start a second worker.
            if (_workThread == null)
            {
                Wizard.NextEnabled = false;
                Wizard.BackEnabled = false;

                _workThread = new Thread(DoWorkWrapper);
                _workThread.Name = "Worker Thread";
                // The apartment state must be chosen before the thread is started, so it is set
                // here, ahead of Start.
                _workThread.SetApartmentState(ApartmentState.STA);
                _workThread.Start();
            }
        }
        
        /// <summary>
        /// Requests cancellation and blocks the calling UI thread until the worker reports back. A
        /// timeout of -1 waits with no limit; any other value is used up 100 ms per loop, and the
        /// thread is aborted once it reaches zero or below. For example, 250 goes to 150, then 50,
        /// then -50, and the thread is aborted on the third pass.
        /// </summary>
        protected void StopWork(int timeout)
        {
            if (_workThread != null)
            {
                // Cancel stays disabled while stopping; WorkFinished turns it back on.
                Wizard.CancelEnabled = false;
                _canceled.Set();
                
                while (_workThread != null && _workThread.IsAlive)
                {
                    // Waits up to 100 ms for _stopped, which WorkFinished sets once the worker has
                    // finished and reported on the UI thread.
                    if (WaitHandle.WaitAll(new ManualResetEvent[] { _stopped }, 100, true))
                    {
                        break;
                    }
                    
                    if (timeout != -1)
                    {
                        timeout -= 100;
                        
                        if (timeout <= 0)
                        {
                            _workThread.Abort();
                        }
                    }
                    
                    // Pumps messages so the worker's Invoke of WorkFinished, and of any progress
                    // update, can run on this UI thread. Without it the worker would block on
                    // Invoke while this loop waits for it, and _stopped would never be set.
                    Application.DoEvents();
                }
            }
        }
        
        protected void PauseWork()
        {
            if (_workThread != null)
            {
                _workThread.Suspend();
            }
        }
        
        protected void ResumeWork()
        {
            if (_workThread != null)
            {
                _workThread.Resume();
            }
        }
        
        /// <summary>
        /// Runs on the worker thread. The default hands this step to WizardData.Execute and records
        /// its result. Overrides should call SetComplete(true) on success, because a run ends as
        /// canceled unless _workCompleted is true.
        /// </summary>
        protected virtual void DoWork()
        {
            SetComplete(Wizard.WizardData.Execute(this));
        }
        
        private void DoWorkWrapper()
        {
            try
            {
                _workThread = Thread.CurrentThread;
                
                // Resets the display for a new run: a 0..0 sub-range hides the secondary panel,
                // the main bar goes back to 0 and all labels are cleared.
                SetSubProgressValues(0, 0);
                SetProgressValues(0, 0);
                UpdateProgress("", "", "", 0);
                UpdateSubProgress("", 0);
                
                DoWork();
                
                // Cleared before WorkFinished, so no running thread is recorded while the
                // completion handlers run.
                _workThread = null;
                
                WorkFinished(_workCompleted);
            }
            catch (ThreadAbortException x)
            {
                if (x != null)
                {
                    MessageBoxEx.Show(this, "The work progress was not able to stop cleanly.", "Warning", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Reached when StopWork's timeout runs out and aborts the thread; an aborted run
                // is reported as unsuccessful, so WorkFinished raises Canceled.
                SetComplete(false);
                WorkFinished(false);
            }
            catch (Exception err)
            {
                // Shows any other exception from DoWork to the user with its message; the run then
                // ends as unsuccessful and raises Canceled.
                MessageBoxEx.Show(this, string.Format("An unexpected error has occurred while processing " + 
                    "the requested tasks.\n\n{0}", err.Message), "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                SetComplete(false);
                WorkFinished(false);
            }
        }
        
        /// <summary>
        /// Moves to the UI thread, then signals _stopped to release StopWork and re-enables Cancel.
        /// It raises Completed only when the run reported success and no cancel was requested;
        /// every other outcome raises Canceled.
        /// </summary>
        private void WorkFinished(bool wasSucessful)
        {
            if (InvokeRequired)
            {
                Invoke(new WorkFinishedDelegate(WorkFinished), new object[] {wasSucessful});
            }
            else
            {
                _stopped.Set();
                Wizard.CancelEnabled = true;

                if (wasSucessful && !IsCanceled)
                {
                    OnCompleted(EventArgs.Empty);
                }
                else
                {
                    OnCanceled(EventArgs.Empty);
                }

                _workThread = null;
            }
        }
        
        /// <summary>
        /// Handles the wizard's Canceled event while a run is active by waiting for the worker with
        /// no timeout.
        /// </summary>
        private void WorkCanceled(object sender, EventArgs e)
        {
            StopWork(-1);
        }
        
        /// <summary>
        /// Runs on the UI thread through Invoke, so _workCompleted is only written there;
        /// DoWorkWrapper reads it after DoWork returns.
        /// </summary>
        protected void SetComplete(bool complete)
        {
            if (InvokeRequired)
            {
                Invoke(new BoolDelegate(SetComplete), new object[] {complete});
            }
            else
            {
                _workCompleted= complete;
            }
        }
        
        #endregion

        #region Progress Methods
        
        /// <summary>
        /// Sets the main bar's range and resets it to the minimum. Minimum is assigned before
        /// Maximum and Value last, so the value lands on the start of the new range.
        /// </summary>
        public void SetProgressValues(int minimum, int maximum)
        {
            if (InvokeRequired)
            {
                Invoke(new SetProgressValuesDelegate(SetProgressValues), new object[] {minimum, maximum});
            }
            else
            {
                _progress.Minimum = minimum;
                _progress.Maximum = maximum;
                _progress.Value = minimum;
            }
        }
        
        /// <summary>
        /// A 0..0 range hides the secondary panel entirely; any other range shows it and resets its
        /// bar to the minimum. For example, SetSubProgressValues(0, 10) shows the bar at 0 of 10.
        /// </summary>
        public void SetSubProgressValues(int minimum, int maximum)
        {
            if (InvokeRequired)
            {
                Invoke(new SetProgressValuesDelegate(SetSubProgressValues), new object[] {minimum, maximum});
            }
            else if (minimum == 0 && maximum == 0)
            {
                bProgressPanel.Visible = false;
            }
            else
            {
                bProgressPanel.Visible = true;
                bProgress.Minimum = minimum;
                bProgress.Maximum = maximum;
                bProgress.Value = minimum;
            }
        }
        
        /// <summary>
        /// Sets all three labels and the main bar value. Passing "~" for a label leaves its text
        /// unchanged, while an empty string clears it; the progress value is applied in every case.
        /// </summary>
        public void UpdateProgress(string task, string stage, string group, int progress)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateProgress1(UpdateProgress), new object[] {task, stage, group, progress});
            }
            else
            {
                UpdateProgress(task, stage, group);
                _progress.Value = progress;
            }
        }
        
        /// <summary>
        /// Uses the same "~" rule, with group, stage and task updated separately, so
        /// UpdateProgress("~", "Copying", "~") changes only the stage label.
        /// </summary>
        public void UpdateProgress(string task, string stage, string group)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateProgress2(UpdateProgress), new object[] {task, stage, group});
            }
            else
            {
                if (group != "~") _group.Text = group;
                if (stage != "~") _stage.Text = stage;
                if (task != "~") _task.Text = task;
            }
        }

        public void UpdateProgress(string task)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateProgress3(UpdateProgress), new object[] { task });
            }
            else
            {
                if (task != "~") _task.Text = task;
            }
        }

        /// <summary>
        /// Updates the task label unless it is "~", and sets the main bar value.
        /// </summary>
        public void UpdateProgress(string task, int progress)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateProgress4(UpdateProgress), new object[] { task, progress });
            }
            else
            {
                if (task != "~") _task.Text = task;
                _progress.Value = progress;
            }
        }

        /// <summary>
        /// These are the counterparts for the secondary bar: bTask follows the same "~" rule and
        /// bProgress takes the value. They only show while a non-zero range is set through
        /// SetSubProgressValues.
        /// </summary>
        public void UpdateSubProgress(string task)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateProgress3(UpdateSubProgress), new object[] { task });
            }
            else
            {
                if (task != "~") bTask.Text = task;
            }
        }
        
        public void UpdateSubProgress(string task, int progress)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateProgress4(UpdateSubProgress), new object[] { task, progress });
            }
            else
            {
                if (task != "~") bTask.Text = task;
                bProgress.Value = progress;
            }
        }
        
        /// <summary>
        /// Steps the main bar by one, up here and down in DecrementProgress, through
        /// IncrementValue; Invoke with MethodInvoker covers calls from the worker thread.
        /// </summary>
        public void IncrementProgress()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(IncrementProgress));
            }
            else
            {
                _progress.IncrementValue(1);
            }
        }
        
        public void DecrementProgress()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(DecrementProgress));
            }
            else
            {
                _progress.IncrementValue(-1);
            }
        }
        
        /// <summary>
        /// Does the same single steps for the secondary bar.
        /// </summary>
        public void IncrementSubProgress()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(IncrementSubProgress));
            }
            else
            {
                bProgress.IncrementValue(1);
            }
        }
        
        public void DecrementSubProgress()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(DecrementSubProgress));
            }
            else
            {
                bProgress.IncrementValue(-1);
            }
        }
        
        #endregion
        
        #region Time Remaining
        
        /// <summary>
        /// Turns a remaining time in milliseconds into the time label, using integer division so
        /// parts are cut off, not rounded. For example, 0 clears the label, 45000 shows 45 seconds,
        /// 150000 shows 2 minutes and 5400000 shows 1 hours, 30 minutes. A day or more falls back
        /// to TimeSpan's default text, so 90000000 gives 1.01:00:00.
        /// </summary>
        public void UpdateTimeRemaining(int remaining)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateTimeRemainingDelegate(UpdateTimeRemaining), new object[] {remaining});
            }
            else
            {
                if (remaining == 0)
                {
                    _time.Text = "";
                }
                else if (remaining < 60000)
                {
                    _time.Text = string.Format("Time remaining: {0} seconds", remaining / 1000);
                }
                else if (remaining < 3600000) 
                {
                    _time.Text = string.Format("Time remaining: {0} minutes", remaining / 60000);
                }
                else if (remaining < 86400000) 
                {
                    _time.Text = string.Format("Time remaining: {0} hours, {1} minutes", remaining / 3600000, (remaining % 3600000) / 60000);
                }
                else
                {
                    _time.Text = string.Format("Time remaining: {0}", TimeSpan.FromMilliseconds(remaining));
                }
            }
        }
        
        #endregion
        /// <summary>
        /// Typed delegates for Invoke: each matches one method or overload, so the method group
        /// converts to exactly one signature and the arguments array lines up with it.
        /// </summary>
        private delegate void BoolDelegate(bool complete);
	    private delegate void SetProgressValuesDelegate(int min, int max);
	    private delegate void UpdateProgress1(string task, string stage, string group, int progress);
		private delegate void UpdateProgress2(string task, string stage, string group);
	    private delegate void UpdateProgress3(string task);
        private delegate void UpdateProgress4(string task, int progress);
	    private delegate void UpdateTimeRemainingDelegate(int remaining);
		private delegate void WorkFinishedDelegate(bool wasSuccessful);
        
        /// <summary>
        /// Throws before the base call, and before any work starts, when PreviousStep is still
        /// AutoStep. Otherwise it shows the step and starts work at once, so every showing of the
        /// step begins a run.
        /// </summary>
        protected internal override void OnShowStep(EventArgs e)
        {
            if (PreviousStep == AutoStep)
            {
                throw new InvalidOperationException("You must explicitly assign a value to the PreviousStep value for WorkStep derived classes.");
            }
            
            base.OnShowStep(e);
            Start();
        }
    }
}
