/*
 * Holds one license activity entry: the kind of action and the machine it applies to, both
 * settable.
 */
using System;
using Elrora.Shared.Wpf.v5;
using ZaltaVex.Licensing.Nlm.v5;
using ZaltaVex.Licensing.Nlm.v5.Contract;

namespace ZaltaVex.Licensing.Nlm.Admin.v5
{
    public class LicenseActivityViewModel : ViewModel
    {
        public ActivityActionType Action { get; set; }
        public Machine Machine { get; set; }
    }
}
