/*
 * Progress view for a shutdown that closes licenses one by one. It watches the application's
 * active license list, and each change re-raises ClosedCount, computed as InitialCount minus the
 * licenses still active. When the list is empty or the application is no longer connected, it
 * waits one second and closes itself. For example, with InitialCount 5 and 2 licenses left,
 * ClosedCount is 3.
 */
using Elrora.Shared.Wpf.v5;
using System.Windows.Input;
using System.Collections.ObjectModel;
using ZaltaVex.Licensing.Nlm.v5;
using Microsoft.Win32;

namespace ZaltaVex.Licensing.Nlm.Admin.v5
{
    public class ShuttingDownViewModel : ViewModel
    {
        private readonly ApplicationViewModel _appModel;
        private ICommand _closeCmd;

        public ShuttingDownViewModel()
        {
            _appModel = StaticActivator.GetNamedViewModel<ApplicationViewModel>();

            Licenses.CollectionChanged += (sender, e) =>
                {
                    this.OnPropertyChanged(() => ClosedCount);

                    if (Licenses.Count == 0 || !_appModel.IsConnected)
                    {
                        System.Threading.Thread.Sleep(1000);
                        Close();
                    }
                };

        }

        public ICommand CloseCmd
        {
            get
            {
                if (_closeCmd == null)
                {
                    _closeCmd = new LambdaCommand(p =>
                    {
                        this.Close();
                    });
                }
                return _closeCmd;
            }
        }


        public int ClosedCount
        {
            get { return InitialCount - Licenses.Count; }
        }

        /// <summary>
        /// Must be set by the creator before licenses start leaving the list, since ClosedCount is
        /// measured against it.
        /// </summary>
        public int InitialCount { get; set; }

        public ObservableCollection<LicenseViewModel> Licenses
        {
            get { return _appModel.ActiveLicenses; }
        }

    }
}
