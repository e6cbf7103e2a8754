/*
 * Runs the update check, download and install steps through Windows Forms dialogs, using the
 * Manager and Syndicate from RunnerBase. In auto-run mode a check runs silently first, and a
 * result dialog appears only when some update is not yet in the download history; otherwise the
 * check runs inside the dialog via InitCallback. ProcessUpdatesResult turns the dialog's result
 * into Options.Download, Options.Install and IsCanceled. Downloads start together and are then
 * collected into a DownloadHistory. In auto-run mode an access-denied failure sets _reshowUpdates,
 * which makes DownloadUpdates show the check dialog once more and run a second download pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.Herald.v5
{
  public class GuiRunner : RunnerBase
  {
    #region Fields

    /// <summary>
    /// Set by DownloadUpdatesCallback after an access-denied download failure in auto-run mode,
    /// read by DownloadUpdates to decide on a second pass, and reset before each check and each
    /// pass.
    /// </summary>
    private bool _reshowUpdates;
    /// <summary>
    /// Once true, Manager_Authenticate prompts for credentials even in auto-run mode.
    /// </summary>
    private bool _updatesShown;

    #endregion

    #region Constructors

    public GuiRunner(RunnerOptions options, IHeraldSyndicate syndicate) : base(options, syndicate)
    {
    }

    #endregion

    #region Methods

    public override IEnumerable<RetrievedProductUpdate> CheckForUpdates(DownloadHistory history)
    {
      // Clears a flag a previous download pass may have left set.
      _reshowUpdates = false;
      if (Options.AutoRun && !Options.ForceCheck)
      {
        var updates = CheckForUpdatesInternal(history);

        // With automatic download no dialog is shown and Options.Download is left as it was.
        if (Syndicate.Settings.DownloadAutomatically)
          return updates;
        
        _updatesShown = true;
        // If every found update is already in the history, no dialog appears and the list is
        // returned unchanged.
        if (updates.Any(x => !history.HasUpdate(x)))
        {
            using (var resultForm = new CheckForUpdatesForm { Runner = this })
            {
              resultForm.Updates = updates;
              resultForm.ShowUpdates();
              var result = resultForm.ShowDialog();
              ProcessUpdatesResult(result);
            }
        }

        return updates;
      }

      // Interactive path: the form runs the check through CheckForUpdatesCallback and keeps the
      // result in its Updates, which is returned.
      using (var form = new CheckForUpdatesForm())
      {
        form.Runner = this;
        form.InitCallback = f => CheckForUpdatesCallback(f, history);

        var result = form.ShowDialog();
        ProcessUpdatesResult(result);

        return form.Updates;
      }
    }

    public override DownloadHistory DownloadUpdates(IEnumerable<RetrievedProductUpdate> updates)
    {
      // Will only loop more than once when a network access error occurs.
      // In that instance we will reshow the check updates form.
      for (var i = 0; i < 2; i++)
      {
        AuthenticationEventHandler l = null;
        using (var downloadForm = new DownloadUpdatesForm())
        {
          downloadForm.Runner = this;
          downloadForm.InitCallback = f => DownloadUpdatesCallback(f, updates);

          // The handler captures this pass's form so the credential prompt has an owner. It is
          // removed after the loop ends so a second pass doesn't add a second handler.
          l = (o, e) => Manager_Authenticate(downloadForm, e);

          Manager.Authenticate += l;
          _reshowUpdates = false;

          // Application.Run blocks until the download form closes; its DialogResult and History
          // are read only after that.
          Application.Run(downloadForm);
          Manager.Authenticate -= l;

          var result = downloadForm.DialogResult;
          // Cancel marks the whole run as canceled, which stops the checks, downloads and installs
          // that test IsCanceled.
          if (result == DialogResult.Cancel) IsCanceled = true;

          var history = downloadForm.History;
          // The reshow happens only on the first pass, so there are at most two download passes.
          if (_reshowUpdates && i < 1)
          {
            _updatesShown = true;
            using (var resultForm = new CheckForUpdatesForm())
            {
              resultForm.Runner = this;
              resultForm.InitCallback = f => CheckForUpdatesCallback(f, history);

              result = resultForm.ShowDialog();

              ProcessUpdatesResult(result);

              // The second pass downloads the new selection. If the user cancels here, IsCanceled
              // is set and the first pass's history is returned.
              updates = resultForm.Updates;

              if (!IsCanceled)
                continue;
            }
          }

          return history;
        }
      }

      return null;
    }

    public override void DownloadsReady(DownloadHistory history)
    {
      using (var form = new DownloadsReadyForm { Runner = this, DownloadHistory = history })
      {
        var result = form.ShowDialog();

        switch (result)
        {
          case DialogResult.OK:
            // OK installs, Cancel removes the downloaded files, and No keeps them without
            // installing.
            Options.Install = true;
            break;
          case DialogResult.Cancel:
            this.RemoveAllSafe(history);
            break;
          case DialogResult.No:
            break;
        }
      }
    }

    public override void InstallUpdates(DownloadHistory history)
    {
      foreach (var record in history.GetDownloads())
      {
        if (IsCanceled)
          break;

        // Retries a failed install for as long as the user answers Yes; No moves on to the next
        // download.
        while (!InstallDownload(history, record))
        {
          if (MessageBoxEx.Show("The installer did not complete successfully.\r\n\r\nRetry?", "Install Failed", MessageBoxButtons.YesNo, MessageBoxIcon.Error) !=
              DialogResult.Yes)
            break;
        }
      }
    }

    /// <summary>
    /// OK means download and install, Yes means download only, and Cancel stops the run. Any other
    /// result leaves the options unchanged.
    /// </summary>
    void ProcessUpdatesResult(DialogResult result)
    {
      switch (result)
      {
        case DialogResult.OK:
          Options.Download = true;
          Options.Install = true;
          break;
        case DialogResult.Yes:
          Options.Download = true;
          Options.Install = false;
          break;
        case DialogResult.Cancel:
          Options.Download = false;
          IsCanceled = true;
          break;
      }
    }

    /// <summary>
    /// A failure while removing files is shown to the user rather than thrown out of
    /// DownloadsReady.
    /// </summary>
    void RemoveAllSafe(DownloadHistory history)
    {
      try
      {
        this.RemoveAll(history);
      }
      catch (Exception ex)
      {
        MessageBoxEx.ShowException(ex, true);
      }
    }

    void Manager_Authenticate(Form form, AuthenticationEventArgs e)
    {
      // In auto-run mode no prompt appears before any update dialog; e is returned with its
      // credentials untouched.
      if (Options.AutoRun && !_updatesShown)
        return;

      // When raised off the UI thread, this re-invokes itself on the form's thread and waits
      // there.
      if (form != null && form.InvokeRequired)
      {
        form.Invoke(new Action<Form, AuthenticationEventArgs>(Manager_Authenticate), form, e);
        return;
      }

      using (var authForm = new AuthenticationForm())
      {
        form.Show();
        // Ideally we should use the form's invoking. But there is currently a
        // very strange problem where ShowDialog() does not actually load the form.
        var result = authForm.ShowDialog(form);
        // Credentials are copied only on OK, so a cancelled prompt leaves e unchanged.
        if (result == DialogResult.OK)
        {
          e.Username = authForm.Username;
          e.Password = authForm.Password;
        }
      }
    }

    /// <summary>
    /// Works in two phases: it starts every download first, then waits on each one in order,
    /// recording its files in a fresh history.
    /// </summary>
    void DownloadUpdatesCallback(DownloadUpdatesForm form, IEnumerable<RetrievedProductUpdate> updates)
    {
      var history = new DownloadHistory();
      var asyncResults = new List<object[]>();
      IAsyncResult result;
      foreach (var update in updates)
      {
        // After a cancel no further downloads start, but the ones already started are still
        // collected below.
        if (IsCanceled)
          break;
        var tUpdate = update;
        result = Manager.BeginDownloadUpdates(update, Username, Password, p => form.ReportProgress(tUpdate.Product, tUpdate, p), null, null);
        // Pairs each async handle with its update so the second loop records files against the
        // right product.
        asyncResults.Add(new object[] { result, update });
      }

      var networkError = false;
      foreach (var record in asyncResults)
      {
        var ar = record[0] as IAsyncResult;
        var update = record[1] as RetrievedProductUpdate;

        try
        {
          // Any failure from this update's download surfaces inside this try. Each downloaded file
          // is recorded with its local path.
          var downloads = Manager.EndDownloadUpdates(ar);
          foreach (var download in downloads)
            history.RecordDownload(update.Product, update, download, Manager.GetDownloadPath(download));
        }
        catch (Exception ex)
        {
          // Check if the exception is an access denied error. This can occurr when
          // a failure to cleanup a file from a previous version leaves a lock on a file
          if (Options.AutoRun && ex.InnerException is UnauthorizedAccessException)
            networkError = true;
          else
            ex.ShowException(null, MessageBoxExOptions.IsError);
        }
      }

      // Failed updates are left out, so the history holds only the downloads that succeeded.
      form.History = history;

      form.DownloadsComplete();
      // Closing the form on its own thread ends Application.Run in DownloadUpdates, and the flag
      // asks it to show the check dialog again.
      if (networkError)
      {
        form.Invoke(new MethodInvoker(form.Close));
        _reshowUpdates = true;
      }
    }

    void CheckForUpdatesCallback(CheckForUpdatesForm form, DownloadHistory history)
    {
      var result = CheckForUpdatesInternal(history);

      form.Updates = result;
      form.ShowUpdates();
    }

    List<RetrievedProductUpdate> CheckForUpdatesInternal(DownloadHistory history)
    {
      var products = Manager.GetProducts();
      var dict = Options.InstalledVersions;
      var updates = new List<RetrievedProductUpdate>();
      try
      {
        InstalledVersion install;
        foreach (var product in products)
        {
          if (IsCanceled)
            break;

          // A product with no installed entry leaves install null.
          dict.TryGetValue(product.ID, out install);

          // IDs are upper-cased before the query. An uninstalled product passes null for both
          // version and date. An installed product without an InstallDate falls back to
          // history.LastChecked.
          var result = Manager.CheckForUpdates(product.ID.ToUpperInvariant(), install?.Version, 
                                                install != null ? (install.InstallDate ?? history.LastChecked) : (DateTime?)null);
          
          foreach (var update in Syndicate.FilterUpdates(result))
          {
            var rUpdate = new RetrievedProductUpdate(update, product);
            
            // The current version comes from the installed record, or from the Syndicate when the
            // product isn't installed.
            if (install != null)
              rUpdate.CurrentVersion = install.Version;
            else
              rUpdate.CurrentVersion = Syndicate.GetCurrentVersion(product);

            updates.Add(rUpdate);
          }
        }
      }
      catch (Exception ex)
      {
        // On an error the updates collected so far are still returned; for example, if the third
        // product throws, the first two products' updates remain. The error is shown only outside
        // auto-run.
        if (!Options.AutoRun)
          ex.ShowException(null, MessageBoxExOptions.IsError);
      }

      return updates;
    }


    #endregion
  }
}
