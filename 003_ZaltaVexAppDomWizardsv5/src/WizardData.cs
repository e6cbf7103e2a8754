/*
 * Keeps the data for one wizard run: shared values, the user's groups of stages, a startup group,
 * a cleanup group and a temporary folder, and drives them through init, execute, commit and
 * rollback. Execute inits Startup, then Cleanup, then each group. It then executes and commits
 * Startup before the groups, and rolls all three back on any failure. Cleanup always runs last,
 * and the temporary folder is deleted if it was ever created. WorkStep is set only while Execute
 * runs, so the progress and time-remaining calls need it to be in progress.
 */
#region Using Directives

using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using Elrora.Shared;

#endregion

namespace ZaltaVex.AppDom.Wizards.v5
{
	public sealed class WizardData : IDisposable
	{
        WorkStep _workStep;
        Hashtable _sharedData;
        GroupCollection _groups;
        Group _cleanup;
        Group _startup;
        Stage _temporaryFiles;
        string _temporaryFolder;
        int _stageDelay;
        int _taskDelay;

        /// <summary>
        /// Static counters shared by every instance. They advance on each name tried, including
        /// names already taken, so later calls skip ahead.
        /// </summary>
        static int _lastTempFolderIndex;
        static int _lastTempFileIndex;

        public WizardData()
		{
            // On first construction every field is still null, so Reset skips its disposal and
            // only builds the objects.
            Reset();
		}

        public void Dispose()
        {
            if (Groups != null)
                Groups.Dispose();
            if (Cleanup != null)
                Cleanup.Dispose();
            if (Startup != null)
                Startup.Dispose();
            if (TemporaryFiles != null)
                TemporaryFiles.Dispose();
        }

        public Hashtable SharedData
        {
            get { return _sharedData; }
        }

        public GroupCollection Groups
        {
            get { return _groups; }
        }

        public Group Cleanup
        {
            get { return _cleanup; }
        }

        public Group Startup
        {
            get { return _startup; }
        }

        public Stage TemporaryFiles
        {
            get { return _temporaryFiles; }
        }

        public WorkStep WorkStep
        {
            get { return _workStep; }
        }

        public string TemporaryFolder
        {
            get 
            {
                // The folder is created on first access, under the system temp path. Execute
                // deletes it only when this has happened.
                if (_temporaryFolder == null)
                    _temporaryFolder = GetNewTemporaryFolder(Path.GetTempPath());
                
                return _temporaryFolder; 
            }
        }

        public int StageDelay
        {
            get { return _stageDelay; }
            // Negative delays are clamped to 0 so GetTimeRemaining never subtracts time.
            set { _stageDelay = (value < 0) ? 0 : value; }
        }

        public int TaskDelay
        {
            get { return _taskDelay; }
            set { _taskDelay = (value < 0) ? 0 : value; }
        }

        /// <summary>
        /// Disposes the current groups and stages, then builds new ones. Cleanup owns the
        /// TemporaryFiles stage under the key "TemporaryFiles", and IgnoreCancel lets cleanup run
        /// even when the user cancels.
        /// </summary>
        public void Reset()
        {
            // "Clear" the existing objects
            if (Groups != null)
                Groups.Dispose();
            if (Cleanup != null)
                Cleanup.Dispose();
            if (Startup != null)
                Startup.Dispose();
            if (TemporaryFiles != null)
                TemporaryFiles.Dispose();
            
            _sharedData = new Hashtable();
            // The collection gets this instance, while Cleanup and Startup get it through their
            // WizardData property below.
            _groups = new GroupCollection(this);
            _cleanup = new Group("Clean up");
            _startup = new Group("Initialize");
            _temporaryFiles = new Stage("Clean up temporary files");
            
            _cleanup.WizardData = this;
            _startup.WizardData = this;

            Cleanup.Stages.Add("TemporaryFiles", TemporaryFiles);
            Cleanup.IgnoreCancel = true;
        }

        /// <summary>
        /// Returns true only when every init, execute and commit step succeeded.
        /// </summary>
        public bool Execute(WorkStep step)
        {
            bool error = false;
            int totalTasks = 0;

            _workStep = step;
            // A 0-of-1 range shows progress during init, before the real task count is known.
            this.WorkStep.SetProgressValues(0, 1);
            this.WorkStep.UpdateProgress("Initializing...", "", "");

            try
            {
                error = !Startup.DoInit();

                if (!error)
                    error = !Cleanup.DoInit();

                if (!error)
                {
                    foreach (Group group in Groups)
                    {
                        error = !group.DoInit();

                        if (error)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);

                error = true;

                // A thread abort is rethrown after the message. The cleanup and temp-folder
                // deletion at the end of this method are then skipped.
                if (ex is System.Threading.ThreadAbortException)
                    throw;
            }


            // The progress range counts tasks from all groups plus Startup and Cleanup. For
            // example, groups with 3 and 4 tasks, Startup with 1 and Cleanup with 2 give a range
            // of 0 to 10.
            if (!error)
            {
                foreach (Group group in Groups)
                {
                    foreach (Stage stage in group.Stages)
                        totalTasks += stage.Tasks.Count;
                }

                foreach (Stage stage in Startup.Stages)
                    totalTasks += stage.Tasks.Count;

                foreach (Stage stage in Cleanup.Stages)
                    totalTasks += stage.Tasks.Count;

                this.WorkStep.SetProgressValues(0, totalTasks);

                try                
                {
                    error = !Startup.DoExecute();
                }
                catch (Exception ex)
                {
                    ShowException(ex);

                    error = true;

                    if (ex is System.Threading.ThreadAbortException)
                        throw;
                }

                if (error)
                {
                    // Startup has failed, so the groups never execute, but they are still asked to
                    // roll back.
                    RollBack();
                }
                else
                {
                    try
                    {
                        foreach (Group group in Groups)
                        {
                            error = !group.DoExecute();

                            if (error)
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowException(ex);

                        error = true;

                        if (ex is System.Threading.ThreadAbortException)
                            throw;
                    }

                    if (error)
                    {
                        RollBack();
                    }
                    else
                    {
                        try
                        {
                            // Cancel is turned off before committing, because a commit that stops
                            // partway could not be undone cleanly. It is turned back on near the
                            // end of the method.
                            this.WorkStep.Wizard.CancelEnabled = false;

                            if (!Startup.DoCommit())
                            {
                                MessageBoxEx.Show(this.WorkStep, "Could not commit changes.", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                                RollBack();
                            }
                            else
                            {
                                foreach (Group group in Groups)
                                {
                                    if (!group.DoCommit())
                                    {
                                        error = true;
                                        RollBack();
                                        // Groups after the failing one are not committed; RollBack
                                        // reverses all of them.
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ShowException(ex);

                            if (ex is System.Threading.ThreadAbortException)
                                throw;

                            RollBack();
                        }
                    }
                }
            }

            this.WorkStep.UpdateProgress("", "", "Cleaning up...");

            // Cleanup runs whether the run succeeded or failed. Its results are ignored, so they
            // do not change the return value.
            Cleanup.DoExecute();
            Cleanup.DoCommit();

            this.WorkStep.UpdateProgress("Deleting temporary files...");

            // The delete is recursive and removes any files created through GetTemporaryFileName.
            if (_temporaryFolder != null)
                Directory.Delete(_temporaryFolder, true);

            this.WorkStep.Wizard.CancelEnabled = true;

            _workStep = null;

            return !error;
        }

        /// <summary>
        /// Any failure while showing the message is swallowed, so reporting an error cannot throw
        /// out of a catch block.
        /// </summary>
        private void ShowException(Exception ex)
        {
            try
            {
                MessageBoxEx.Show(this.WorkStep, String.Format("An unexpected error has occurred while processing the requested tasks.\n\n{0}", ex.Message),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception) { }
        }

        private void RollBack()
        {
            // Despite its name, this flag holds true while every rollback succeeds; any false
            // result clears it.
            bool error = false;

            this.WorkStep.Wizard.CancelEnabled = false;
            this.WorkStep.UpdateProgress("", "", "Rolling back changes...");

            // Rollback runs in reverse of setup: Cleanup first, then the groups, then Startup.
            // Every group is rolled back even after an earlier one fails.
            error = Cleanup.DoRollBack();

            foreach (Group group in Groups)
                error = group.DoRollBack() ? error : false;

            error = Startup.DoRollBack() ? error : false;

            if (!error)
            {
                MessageBoxEx.Show(this.WorkStep, "Could not roll back changes.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Only the user's groups are counted; Startup and Cleanup are left out. Each stage adds
        /// StageDelay whether or not it is done, and each incomplete task adds its estimate plus
        /// TaskDelay. For example, 2 stages with StageDelay 100 and 3 incomplete tasks of 50 with
        /// TaskDelay 10 give 200 + 180 = 380.
        /// </summary>
        private int GetTimeRemaining()
        {
            int timeRemaining = 0;

            foreach (Group group in Groups)
            {
                foreach (Stage stage in group.Stages)
                {
                    timeRemaining += StageDelay;

                    foreach (Task task in stage.Tasks)
                    {
                        if (!task.IsComplete)
                            timeRemaining += task.EstimatedTimeRemaining + TaskDelay;
                    }
                }
            }

            return timeRemaining;
        }

        public void RefreshTimeRemaining()
        {
            this.WorkStep.UpdateTimeRemaining(GetTimeRemaining());
        }

        #region Temporary File Management

        /// <summary>
        /// The suffix is appended to the full path itself, not placed inside it. For example, the
        /// temp path ending in a separator followed by counter 10 gives a folder named "_TMP000A"
        /// inside it. The loop tries further numbers until a name is free.
        /// </summary>
        public static string GetNewTemporaryFolder(string path)
        {
            string temporaryFolder = Path.GetFullPath(path);
            string tmpFilePath = null;

            do
            {
                tmpFilePath = string.Format("{0}_TMP{1:X4}", temporaryFolder, _lastTempFolderIndex++);
            }
            while (Directory.Exists(tmpFilePath));

            Directory.CreateDirectory(tmpFilePath);

            return tmpFilePath;
        }

        public static string GetTemporaryFileName(string path)
        {
            string tmpFilePath = null;

            do
            {
                // Five hex digits and a literal backslash separator. For example, counter 26 gives
                // "tmp0001A.tmp" in the given folder.
                tmpFilePath = String.Format(@"{0}\tmp{1:X5}.tmp", path, _lastTempFileIndex++);
            }
            while (File.Exists(tmpFilePath));

            // An empty file is created and its handle closed at once, so the name is claimed on
            // disk before it is returned.
            File.Create(tmpFilePath).Close();

            return tmpFilePath;
        }

        public string GetTemporaryFileName()
        {
            // Uses the instance's temporary folder, which creates that folder if it does not exist
            // yet.
            return GetTemporaryFileName(TemporaryFolder);
        }

        #endregion
    }
}
