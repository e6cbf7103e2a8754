/*
 * Confirms and starts a shutdown of the connected license service, with an optional reason. If
 * AutoBoot is off or no licenses are active, the controller is told to shut down at once with the
 * flag false. Otherwise it shows a ShuttingDownViewModel window seeded with the current license
 * count. A pool thread then waits two seconds and requests shutdown with the flag true, while that
 * window counts licenses as they leave the shared list. A request that raises no exception sets
 * the dialog result to true and closes; an exception is shown and keeps the dialog open.
 */
using System;
using Elrora.Shared.Wpf.v5;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZaltaVex.Licensing.Nlm.v5;
using System.ServiceModel;
using System.Threading;
using Elrora.Shared;

namespace ZaltaVex.Licensing.Nlm.Admin.v5
{
    public class ShutdownViewModel : WindowViewModel
    {
        private readonly ApplicationViewModel _appModel;
        private string _reason;
        private ICommand _shutdownCmd;
        private ICommand _cancelCmd;
        /// <summary>
        /// Defaults to true, so the progress path runs whenever licenses are active unless the user
        /// clears this.
        /// </summary>
        private bool _autoBoot = true;

        public ShutdownViewModel()
        {
            _appModel = StaticActivator.GetNamedViewModel<ApplicationViewModel>();
        }


        public bool AutoBoot
        {
            get { return _autoBoot; }
            set 
            {
                if (_autoBoot == value) return;
                _autoBoot = value;
                OnPropertyChanged(() => AutoBoot);
            }
        }

        /// <summary>
        /// The application model's live collection, not a copy, so the count checked at shutdown is
        /// the current one.
        /// </summary>
        public ObservableCollection<LicenseViewModel> Licenses
        {
            get { return _appModel.ActiveLicenses; }
        }


        public string Reason  {
            get { return _reason; }
            set {
                if (_reason == value) return;
                _reason = value;
                OnPropertyChanged(() => Reason);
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
        
        public ICommand ShutdownCmd
        {
            get
            {
                if (_shutdownCmd == null)
                {
                    _shutdownCmd = new LambdaCommand(p =>
                    {
                        try
                        {
                            if (!this.AutoBoot || this.Licenses.Count == 0)
                                _appModel.Controller.Shutdown(this.Reason, false);
                            else
                            {
                                var vm = new ShuttingDownViewModel()
                                {
                                    InitialCount = this.Licenses.Count
                                };

                                var view = this.CreateViewOf(vm) as IWindowView;

                                view.Show();
                                // The reason is passed as the work item's state, so it is the
                                // value at click time even if Reason is edited afterwards.
                                ThreadPool.QueueUserWorkItem(reason =>
                                {
                                    Thread.Sleep(2000);
                                    _appModel.Controller.Shutdown(reason as string, true);
                                }, this.Reason);
                                
                            }

                        }
                        catch (Exception e)
                        {
                            MessageBoxEx.ShowException(e);
                            return;
                        }
                        // Reached only when no exception was caught; on the auto-boot path this
                        // happens as soon as the work is queued, before the shutdown request
                        // itself runs.
                        this.WindowView.DialogResult = true;

                        this.Close();
                    });
                }
                return _shutdownCmd;
            }
        }
    }
}
