/*
 * Builds the administrator dashboard, which opens the connection, log, active-licence, shutdown
 * and configuration windows from commands created on first use, and keeps a short, newest-first
 * activity feed. The constructor subscribes to the shared application model's active-licence
 * collection. When licences are added or removed it records Granted or Released entries and
 * attaches or detaches a per-licence handler, which records CheckedOut or CheckedIn when a
 * licence's Usage changes. Both handlers switch to the dispatcher thread before touching Activity
 * and trim the feed before inserting. LicenseViewModel wraps a status snapshot and raises change
 * notifications only for the fields that differ when a new snapshot replaces it.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ZaltaVex.Licensing.Nlm.Core.v5;
using ZaltaVex.Licensing.Nlm.v5;
using Elrora.Shared;
using Elrora.Shared.Wpf.v5;

namespace ZaltaVex.Licensing.Nlm.Admin.v5
{
  public class DashboardViewModel : WindowViewModel
  {
    /// <summary>
    /// Limit used by NormalizeActivityCount. Because its test is &gt;=, single inserts leave the
    /// feed at 24 entries at most: with 24 present, one entry is removed, then one is inserted.
    /// </summary>
    private const int MaxActivities = 25;
    private ICommand _showConnectionCmd;

    /// <summary>
    /// The cast requires ActiveLicenses to be an ObservableCollection at runtime, or it throws
    /// InvalidCastException.
    /// </summary>
    public DashboardViewModel()
    {
      AppModel = StaticActivator.GetNamedViewModel<ApplicationViewModel>();
      Activity = new ObservableCollection<LicenseActivityViewModel>();
      ((ObservableCollection<LicenseViewModel>) AppModel.ActiveLicenses).CollectionChanged += OnActiveLicensesChanged;
    }

    private ICommand _showLogCmd;
    private ICommand _showActiveLicensesCmd;
    private ICommand _shutdownCmd;
    private ActiveLicensesViewModel _activeLicenses;

    /// <summary>
    /// Each command is built on first read and then reused, and opens a modeless window owned by
    /// this window's View.
    /// </summary>
    public ICommand ShowConnectionCmd
    {
      get
      {
        if (_showConnectionCmd == null)
          _showConnectionCmd = new LambdaCommand(p =>
                                                 {
                                                   ConnectViewModel vm = new ConnectViewModel();
                                                   IWindowView view = CreateViewOf(vm) as IWindowView;
                                                   view.Show(View);
                                                 });
        return _showConnectionCmd;
      }
    }

    public ICommand ShowLogCmd
    {
      get
      {
        if (_showLogCmd == null)
          _showLogCmd = new LambdaCommand(p =>
                                          {
                                            LogViewModel vm = new LogViewModel();
                                            IWindowView view = CreateViewOf(vm) as IWindowView;
                                            view.Show(View);
                                          });
        return _showLogCmd;
      }
    }

    private ICommand _showConfigureCmd;

    public ICommand ShowActiveLicensesCmd
    {
      get
      {
        if (_showActiveLicensesCmd == null)
          _showActiveLicensesCmd = new LambdaCommand(p =>
                                                     {
                                                       // Passes null as the source, unlike the
                                                       // ActiveLicenses property, which wraps
                                                       // AppModel.ActiveLicenses.
                                                       ActiveLicensesViewModel vm = new ActiveLicensesViewModel(null);
                                                       IWindowView view = CreateViewOf(vm) as IWindowView;
                                                       view.Show(View);
                                                     });
        return _showActiveLicensesCmd;
      }
    }

    /// <summary>
    /// Enabled only while AppModel.IsConnected. Only a true dialog result closes the dashboard;
    /// false or null leaves it open.
    /// </summary>
    public ICommand ShutdownCmd
    {
      get
      {
        if (_shutdownCmd == null)
        {
          _shutdownCmd = new LambdaCommand(p =>
                                           {
                                             ShutdownViewModel vm = new ShutdownViewModel();
                                             IWindowView view = CreateViewOf(vm) as IWindowView;
                                             if (view.ShowDialog(View) == true) Close(false);
                                           }, p => AppModel.IsConnected);
        }
        return _shutdownCmd;
      }
    }

    /// <summary>
    /// Modal and enabled only while connected; the dialog result is ignored.
    /// </summary>
    public ICommand ShowConfigureCmd
    {
      get
      {
        if (_showConfigureCmd == null)
        {
          _showConfigureCmd = new LambdaCommand(p =>
                                                {
                                                  ConfigurationViewModel vm = new ConfigurationViewModel();
                                                  IWindowView view = CreateViewOf(vm) as IWindowView;
                                                  view.ShowDialog(View);
                                                }, p => AppModel.IsConnected);
        }
        return _showConfigureCmd;
      }
    }

    /// <summary>
    /// Wraps the shared collection the first time it is read. The setter replaces the wrapper
    /// without raising a change notification.
    /// </summary>
    public ActiveLicensesViewModel ActiveLicenses
    {
      get { return _activeLicenses ?? (_activeLicenses = new ActiveLicensesViewModel(AppModel.ActiveLicenses)); }
      set { _activeLicenses = value; }
    }

    private void OnActiveLicensesChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // CollectionChanged can arrive off the UI thread, so the handler re-runs itself
      // synchronously on the dispatcher before changing the bound Activity collection.
      if (!Dispatcher.CheckAccess())
      {
        Dispatcher.Invoke(new NotifyCollectionChangedEventHandler(OnActiveLicensesChanged), sender, e);
        return;
      }

      // Only Add and Remove create entries and move handlers. Replace, Move and Reset are ignored.
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          // Trimming by the whole batch first makes room before the inserts. Each insert goes to
          // index 0, so the newest entry is always on top.
          NormalizeActivityCount(e.NewItems.Count);
          foreach (LicenseViewModel license in e.NewItems)
          {
            // Subscribing here is what lets Usage changes reach OnLicensePropertyChanged. The
            // matching unsubscribe on removal stops released licences from adding entries.
            license.PropertyChanged += OnLicensePropertyChanged;
            Activity.Insert(0, new LicenseActivityViewModel() {Action = ActivityActionType.Granted, Machine = license.Machine});
          }
          break;

        case NotifyCollectionChangedAction.Remove:
          NormalizeActivityCount(e.OldItems.Count);
          foreach (LicenseViewModel license in e.OldItems)
          {
            license.PropertyChanged -= OnLicensePropertyChanged;
            Activity.Insert(0, new LicenseActivityViewModel() { Action = ActivityActionType.Released, Machine = license.Machine});
          }
          break;
      }
    }

    private void OnLicensePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Other properties are dropped before any marshalling, so only Usage changes cost a
      // dispatcher call.
      if (e.PropertyName != "Usage") return;

      if (!Dispatcher.CheckAccess())
      {
        Dispatcher.Invoke(new PropertyChangedEventHandler(OnLicensePropertyChanged), sender, e);
        return;
      }

      LicenseViewModel license = sender as LicenseViewModel;
      // Any change to InUse is logged as CheckedIn, whatever the earlier usage was. Usage values
      // other than these two add nothing.
      switch (license.Usage)
      {
        case NetworkLicenseUsage.CheckedOut:
          NormalizeActivityCount(1);
          Activity.Insert(0, new LicenseActivityViewModel() { Action = ActivityActionType.CheckedOut, Machine = license.Machine });
          break;

        case NetworkLicenseUsage.InUse:
          NormalizeActivityCount(1);
          Activity.Insert(0, new LicenseActivityViewModel() { Action = ActivityActionType.CheckedIn, Machine = license.Machine });
          break;
      }
    }

    public ObservableCollection<LicenseActivityViewModel> Activity { get; private set; }

    public ApplicationViewModel AppModel { get; private set; }

    /// <summary>
    /// Removes the oldest entries from the end until the count plus the incoming items is below
    /// MaxActivities. For example, Count 24 with newItems 1 gives 25, so one entry is removed and
    /// 23 remain.
    /// </summary>
    private void NormalizeActivityCount(int newItems)
    {
      while (Activity.Count + newItems >= MaxActivities) Activity.RemoveAt(Activity.Count - 1);
    }
  }

  /// <summary>
  /// Change notifications come from UpdateFromINetworkLicenseStatus. Every getter reads the current
  /// snapshot.
  /// </summary>
  public class LicenseViewModel : ViewModel
  {
    private NetworkLicenseStatus _status;

    public LicenseViewModel()
    {
      // The empty snapshot gives the getters and the first update comparison a non-null previous
      // status.
      _status = new NetworkLicenseStatus();
    }

    public String Username
    {
      get { return _status.Username; }
    }

    /// <summary>
    /// Splits Username on every read and returns only the name part, dropping the domain.
    /// </summary>
    public string SanitizedUsername
    {
      get
      {
        string name, domain;
        StringUtility.SplitUserName(Username, out name, out domain);
        return name;
      }
    }

    public String CheckedOutReason
    {
      get { return _status.CheckedOutReason; }
    }

    public String CheckedOutSummary
    {
      // Null unless the licence is checked out. Otherwise it reads like "Until <local time>.
      // <reason>", using the current culture's DateTime format.
      get
      {
        if (_status.Usage != NetworkLicenseUsage.CheckedOut) return null;
        return "Until " + CheckedOutUntil.ToString() + ". " + CheckedOutReason;
      }
    }

    public DateTime CheckedOutUntil
    {
      // Converted with ToLocalTime on each read, so CheckedOutSummary shows machine-local time.
      get { return _status.CheckedOutUntil.ToLocalTime(); }
    }

    public Guid InstanceId
    {
      get { return _status.InstanceId; }
    }

    public Machine Machine
    {
      get { return _status.Machine; }
    }

    public NetworkLicenseUsage Usage
    {
      get { return _status.Usage; }
    }

    public string IsolationKey
    {
      get { return _status.IsolationKey; }
    }

    private bool _isSelected;

    public bool IsSelected
    {
      get { return _isSelected; }
      set
      {
        if (_isSelected == value) return;
        _isSelected = value;
        OnPropertyChanged(() => IsSelected);
      }
    }

    /// <summary>
    /// The snapshot is swapped before any notification, so handlers that read properties already
    /// see the new values. Dependent properties are raised together: SanitizedUsername with
    /// Username, and CheckedOutSummary with the reason and date. The Usage notification is what the
    /// dashboard listens for.
    /// </summary>
    public void UpdateFromINetworkLicenseStatus(NetworkLicenseStatus status)
    {
      NetworkLicenseStatus prev = _status;
      _status = status;
      if (prev.InstanceId != status.InstanceId) OnPropertyChanged<Guid>(() => InstanceId);
      if (prev.Username != status.Username)
      {
        OnPropertyChanged(() => Username);
        OnPropertyChanged(() => SanitizedUsername);
      }
      if (prev.CheckedOutReason != status.CheckedOutReason || prev.CheckedOutUntil != status.CheckedOutUntil)
      {
        OnPropertyChanged(() => CheckedOutReason);
        OnPropertyChanged(() => CheckedOutUntil);
        OnPropertyChanged(() => CheckedOutSummary);
      }
      if (prev.Machine != status.Machine) OnPropertyChanged<Machine>(() => Machine);
      if (prev.Usage != status.Usage) OnPropertyChanged<NetworkLicenseUsage>(() => Usage);
      if (prev.IsolationKey != status.IsolationKey) OnPropertyChanged(() => IsolationKey);
    }
  }

  /// <summary>
  /// None is the default value; the dashboard only assigns one of the other four.
  /// </summary>
  public enum ActivityActionType
  {
    None = 0,
    Granted,
    Released,
    CheckedOut,
    CheckedIn
  }
}
