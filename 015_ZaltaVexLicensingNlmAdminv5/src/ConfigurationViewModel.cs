/*
 * Edits the connected license service's configuration in a dialog. On construction, and again
 * whenever the application model reports an IsConnected change, UpdateFromController fetches the
 * service configuration and copies its values into the editable properties. It then clears IsDirty
 * and enables OK. OkCmd builds a new ServiceConfiguration from the edited properties and sends it
 * through the controller only when something changed and a controller exists. ShowPortWarning is
 * re-raised whenever Port or the active license list changes, so the view can flag a pending port
 * change while licenses are active, and BootAllCmd opens a dialog seeded with the current active
 * licenses.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ZaltaVex.Licensing.Nlm.v5;
using Elrora.Shared.Wpf.v5;
using ZaltaVex.Licensing.Nlm.v5.Contract;
using ZaltaVex.Licensing.Nlm.Core.v5;
using ZaltaVex.Licensing;
using ZaltaVex.Licensing.Nlm.Admin.v5.Requests;
using System.ServiceModel.Channels;
using System.ServiceModel;
using Elrora.Shared;

namespace ZaltaVex.Licensing.Nlm.Admin.v5
{
    public class ConfigurationViewModel : WindowViewModel
    {
        private readonly ApplicationViewModel _appModel;
        private int _port;
        private TimeSpan _maxCheckoutLength;
        private TimeSpan _heartbeatInterval;
        private ICommand _okCmd;
        private ICommand _cancelCmd;
        /// <summary>
        /// Set to true after the first successful load and never reset here; it is OkCmd's
        /// can-execute condition, so OK stays disabled until a configuration has been read from the
        /// service.
        /// </summary>
        private bool _gotExistingConfig;
        /// <summary>
        /// Last configuration read from the service. It is null until the first successful
        /// UpdateFromController, and the getters that read it require that load to have happened.
        /// </summary>
        private ServiceConfiguration _config;
        private TimeSpan _deadConnectionTimeout;
        private int _reservedMachines;
        private ICommand _bootAllCmd;

        public ConfigurationViewModel()
        {
            _appModel = StaticActivator.GetNamedViewModel<ApplicationViewModel>();

            // Reloads whenever the connection state changes, so after a reconnect the fields show
            // the new server's values and any edits made before it are overwritten.
            _appModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "IsConnected")
                    this.UpdateFromController();
            };

            // The active license count is one input to ShowPortWarning, so every change to the
            // collection must re-raise it.
            this._appModel.ActiveLicenses.CollectionChanged += (x,ec) => this.OnPropertyChanged(() => this.ShowPortWarning);
            // Initial load; if the application is not connected yet, nothing is loaded and the
            // IsConnected handler does it later.
            this.UpdateFromController();

        }


        public ApplicationViewModel AppModel { get { return _appModel; } }
        public TimeSpan DeadConnectionTimeout
        {
            get { return _deadConnectionTimeout; }
            set 
            {
                if (_deadConnectionTimeout == value) return;
                _deadConnectionTimeout = value;
                OnPropertyChanged(() => DeadConnectionTimeout);
            }
        }

        /// <summary>
        /// Time between checkout heartbeat requests
        /// </summary>
        public TimeSpan HeartbeatInterval
        {
            get { return _heartbeatInterval; }
            set {
                if (_heartbeatInterval == value) return;

                _heartbeatInterval = value; 
                OnPropertyChanged(() => HeartbeatInterval); 
            }
        }

        /// <summary>
        /// Read straight from the loaded configuration rather than from an editable field, so user
        /// edits never change it.
        /// </summary>
        public TimeSpan MaxAllowedCheckoutLength
        {
            get { return _config.MaxAllowedCheckoutLength; }
        }
        public TimeSpan MaxCheckoutLength
        {
            get { return _maxCheckoutLength; }
            set
            {
                if (_maxCheckoutLength == value) return;
                _maxCheckoutLength = value;
                OnPropertyChanged(() => MaxCheckoutLength);
            }
        }

        public TimeSpan MinAllowedDeadConnectionTimeout
        {
            get { return _config.MinAllowedDeadConnectionTimeout; }
        }

        public int Port
        {
            get { return _port; }
            set
            {
                if (_port == value) return;
                _port = value;
                OnPropertyChanged(() => Port);
                // ShowPortWarning depends on Port, so every accepted port change re-raises it as
                // well.
                OnPropertyChanged(() => ShowPortWarning);
            }
        }

        public int ReservedMachines
        {
            get { return _reservedMachines; }
            set
            {
                if (_reservedMachines == value) return;
                _reservedMachines = value;
                OnPropertyChanged(() => ReservedMachines);
            }
        }

        /// <summary>
        /// True only when the edited port differs from the loaded one and licenses are active. For
        /// example, with a loaded port of 5000, an edit to 5001 and two active licenses, this gives
        /// true; setting the port back to 5000, or having no active licenses, gives false.
        /// </summary>
        public bool ShowPortWarning
        {
            get
            {
                if (Port == _config.Port) return false;
                if (_appModel.ActiveLicenses.Count == 0) return false;
                return true;
            }
        }


        public ICommand BootAllCmd
        {
            get 
            {
                if (_bootAllCmd == null)
                {
                    _bootAllCmd = new LambdaCommand(p =>
                    {
                        var vm = new BootViewModel();
                        // Takes a snapshot of the shared collection, and the licenses are added to
                        // the new BootViewModel one by one rather than handing it the live list.
                        var licenses = _appModel.ActiveLicenses.ToArray();
                        foreach (var license in licenses)
                            vm.Licenses.Add(license);
                        var view = this.CreateViewOf(vm) as IWindowView;
                        // Shown modally, with this window's view as owner.
                        view.ShowDialog(this.View);
                    });
                }
                return _bootAllCmd;
            }
        }

        public ICommand CancelCmd
        {
            get
            {
                if (_cancelCmd == null)
                {
                    _cancelCmd = new LambdaCommand(p =>
                    {
                        this.Close();
                    });
                }
                return _cancelCmd;
            }
        }

        public ICommand OkCmd
        {
            get 
            {
                if (_okCmd == null)
                {
                    _okCmd = new LambdaCommand(p =>
                        {
                            // Built from the current property values before any checks; members
                            // not set in the initializer keep their ServiceConfiguration defaults.
                            var config = new ServiceConfiguration
                            {
                                HeartbeatInterval = HeartbeatInterval,
                                MaxCheckoutLength = MaxCheckoutLength,
                                Port = Port,
                                DeadConnectionTimeout = DeadConnectionTimeout,
                                ReservedMachines = ReservedMachines,
                            };
                            try
                            {
                                
                                // If nothing was edited since the last load, close without
                                // contacting the service.
                                if (!this.IsDirty)
                                {
                                    this.Close();
                                    return;
                                }

                                if (_appModel.Controller == null)
                                {
                                    this.Close();
                                    return;
                                }

                                // The controller's reply becomes the dialog result, so the code
                                // that opened this dialog can see the outcome of the update.
                                this.WindowView.DialogResult = _appModel.Controller.SetConfiguration(config);
                                this.Close();
                            }
                            catch (NetworkLicenseException e)
                            {
                                // E_CouldNotReconnect closes the dialog without a message; other
                                // license errors, and any other exception, are shown and leave the
                                // dialog open for another try.
                                if (e.ErrorId == "E_CouldNotReconnect")
                                    this.Close();
                                else
                                    MessageBoxEx.ShowException(e);
                            }
                            catch (Exception e)
                            {
                                MessageBoxEx.ShowException(e);
                            }
                        },
                        p => _gotExistingConfig
                    );

                }
                return _okCmd;
            }
        }


        /// <summary>
        /// Loads only when a controller exists and the application is connected; if the fetch
        /// throws, the error is shown and the fields and flags keep their previous values.
        /// </summary>
        private void UpdateFromController ()
        {
            try
            {
                if (_appModel.Controller != null && _appModel.IsConnected)
                {
                    // _config is assigned before the setters run because the Port setter raises
                    // ShowPortWarning, whose getter compares against _config.Port.
                    _config = _appModel.Controller.GetConfiguration();
                    HeartbeatInterval = _config.HeartbeatInterval;
                    MaxCheckoutLength = _config.MaxCheckoutLength;
                    DeadConnectionTimeout = _config.DeadConnectionTimeout;
                    Port = _config.Port;
                    ReservedMachines = _config.ReservedMachines;
                    // Reset after all the copies so the freshly loaded values count as unedited
                    // and OK closes without a call until the user changes something.
                    this.IsDirty = false;
                    _gotExistingConfig = true;
                }
            }
            catch (Exception e)
            {
                MessageBoxEx.ShowException(e);
            }

        }

    }
}
