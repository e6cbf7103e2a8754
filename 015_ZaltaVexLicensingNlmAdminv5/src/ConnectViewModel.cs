/*
 * Lets the user choose a license server and connect to it. A server can come from the
 * application's current address, from a NetworkLicenseDiscoverer run, or be typed in as a hostname
 * and port. Selecting a Uri in the Servers view copies its host and port into those fields.
 * OnConnect builds an unsecure control HTTP endpoint from them, asks the application model to
 * connect, and closes on success. Discovery handlers are wrapped with MarshalEvent; the discoverer
 * is disposed and cleared when it finishes, or stopped when the window closes.
 */
using System;
using System.Windows.Input;
using Elrora.Shared.Wpf.v5;
using System.Windows.Data;
using System.ComponentModel;
using System.Collections.ObjectModel;
using ZaltaVex.Licensing.Nlm.v5;
using ZaltaVex.Licensing.Nlm.v5.Contract;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows;
using ZaltaVex.Licensing.Nlm.Admin.v5.Requests;
using ZaltaVex.Licensing.Nlm.Core.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.Nlm.Admin.v5
{
    public class ConnectViewModel : WindowViewModel
    {
        private readonly ApplicationViewModel _appModel;
        private ICommand _connectCmd;
        private string _hostname;
        private int _port;
        /// <summary>
        /// Non-null exactly while a discovery run is in progress; it gates DiscoverServersCmd so
        /// only one run exists at a time, and the Finished handler clears it.
        /// </summary>
        private NetworkLicenseDiscoverer _discoverer;
        private ICommand _discoverServersCmd;
        private ICollectionView _servers;

        public ConnectViewModel()
        {
            _appModel = StaticActivator.GetNamedViewModel<ApplicationViewModel>();

           


            // Must exist before Servers is first read, because that getter builds its view over
            // this collection.
            this.KnownServers = new ObservableCollection<Uri>();
            var current = _appModel.ServerAddress;
            if (current != null)
            {
                // Reading Servers here creates the view and hooks CurrentChanged before the
                // address is added, so MoveCurrentToLast then fires the handler and fills Hostname
                // and Port from the current address.
                this.Servers.MoveCurrentToFirst();
                this.KnownServers.Add(current);
                this.Servers.MoveCurrentToLast();
            }
            else
                Port = Settings.Nlm.Service.ResolvedPort;

            // Stops any discovery still running when the window closes.
            this.Closed += (sender, e) =>
            {
                if (_discoverer != null)
                    _discoverer.Stop();
            };
        }

        public ICommand ConnectCmd
        {
            get
            {
                if (_connectCmd == null)
                {
                    // Enabled once Hostname is non-null (an empty string still passes) and Port is
                    // non-zero.
                    _connectCmd = new LambdaCommand(OnConnect, p => Hostname != null && Port != 0);
                }
                return _connectCmd;
            }
        }

        public ICommand DiscoverServersCmd
        {
            get
            {
                if (_discoverServersCmd == null)
                {
                    _discoverServersCmd = new LambdaCommand(OnDiscoverServer, p => _discoverer == null);
                }
                return _discoverServersCmd;
            }
        }

        public string Hostname
        {
            get { return _hostname; }
            set 
            {
                if (_hostname == value) return;
                _hostname = value; 
                OnPropertyChanged(() => Hostname); 
            }
        }

        public ObservableCollection<Uri> KnownServers { get; private set; }

        public int Port
        {
            get { return _port; }
            set 
            {
                if (_port == value) return;
                // Values outside 1 to 65535 are dropped, but the notification still fires, so a
                // bound field reverts to the last valid port; entering 70000 leaves the old value
                // showing.
                if (value > 0 && value <= ushort.MaxValue)
                    _port = value;
                OnPropertyChanged(() => Port); 
            }
        }

        public ICollectionView Servers
        {
            get
            {
                if (_servers == null)
                {
                    _servers = CollectionViewSource.GetDefaultView(this.KnownServers);
                    _servers.CurrentChanged += this.OnCurrentServersChanged;
                }
                return _servers;
            }
        }

        private void OnConnect(object parameter)
        {

            var address = Toolbox.MakeEndpointUri(this.Hostname, this.Port, NlmEndpointType.UnsecureControlHTTP);
            try
            {
                _appModel.ConnectTo(address);
                this.Close();
            }
            catch (Exception e)
            {
                MessageBoxEx.ShowException(e);
            }

        }

        private void OnCurrentServersChanged(object sender, EventArgs e)
        {
            // Moves to no item, such as after the list is cleared, leave the fields as they are.
            var current = this.Servers.CurrentItem as Uri;
            if (current == null) return;
            this.Hostname = current.Host;
            this.Port = current.Port;
        }

        private void OnDiscoverServer(object parameter)
        {
            var invoke = new DispatcherEventDelegater<EventArgs>(
                (sender, e) => this.KnownServers.Clear(),
                this.Dispatcher);

            var port = Settings.Nlm.Service.ResolvedPort;
            // A command parameter given as text overrides the port to probe; otherwise the
            // configured service port is used.
            if (parameter is string)
                port = int.Parse(parameter as string); // will throw if not valid

            _discoverer = new NetworkLicenseDiscoverer(port, NlmEndpointType.UnsecureControlHTTP);
            _discoverer.FoundServer += this.MarshalEvent<FoundServerEventArgs>((sender, e) =>
                {
                    this.KnownServers.Add(e.Server);
                    // The first server found becomes the selection when nothing is selected, which
                    // fills Hostname and Port; later finds leave the selection alone.
                    if (this.Servers.CurrentItem == null)
                        this.Servers.MoveCurrentToLast();
                    // Makes WPF requery CanExecute so ConnectCmd reflects the hostname and port
                    // just filled in.
                    CommandManager.InvalidateRequerySuggested();
                });
            _discoverer.Finished += this.MarshalEvent<EventArgs>((sender, e) =>
                {
                    (sender as NetworkLicenseDiscoverer).Dispose();
                    // Clearing the field re-enables DiscoverServersCmd once the requery below
                    // runs.
                    _discoverer = null;
                    CommandManager.InvalidateRequerySuggested();
                });
            _discoverer.Discover();
        }
    }
}
