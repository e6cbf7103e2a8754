/*
 * Wraps a NetworkLicenseAuthorityInfo for display, exposing its allowed license count and
 * certificate authority as read-only properties that read the wrapped object on each access.
 */
using Elrora.Shared.Wpf.v5;
using ZaltaVex.Licensing.Nlm.Core.v5;

namespace ZaltaVex.Licensing.Nlm.Admin.v5
{
    public class NetworkLicenseAuthorityInfoViewModel : ViewModel
    {
        private NetworkLicenseAuthorityInfo _info;

        public NetworkLicenseAuthorityInfoViewModel(NetworkLicenseAuthorityInfo info)
        {
            _info = info;
        }

        public int AllowedLicenses {
            get {
                return _info.AllowedLicenses;
            }
        }
        public string CertificateAuthority
        {
            get { return _info.CertificateAuthority; }
        }
    }
}
