/*
 * Turns a NetworkLicenseUsage value into a display label for WPF bindings that target a string.
 * Any other target type or value passes through unchanged, and ConvertBack also returns its input
 * as it is.
 */
using System;
using System.Windows.Data;
using ZaltaVex.Licensing.Nlm.v5;
using System.Windows;

namespace ZaltaVex.Licensing.Nlm.Core.v5 {
	// ========================================================
	public class NetworkLicenseUsageToNameConverter : IValueConverter {
		// ========================================================
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// ========================================================
			if (targetType != typeof(string) || !(value is NetworkLicenseUsage))
                return value;

            // Reached only when a string is wanted and the value is a usage; for example, OverUse
            // becomes "Limit Exceeded".
            var usage = (NetworkLicenseUsage)value;
            switch (usage) {
                case NetworkLicenseUsage.CheckedOut:
                    return "Checked out";
                case NetworkLicenseUsage.InUse:
                    return "In-Use";
                case NetworkLicenseUsage.NotSet:
                    return "Not Set";
                case NetworkLicenseUsage.OverUse:
                    return "Limit Exceeded";
                // A usage value not listed above is returned as the enum value itself, not as a
                // string.
                default:
                    return value;
            }
        }

		// ========================================================
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// ========================================================
            return value;
        }

    }
}
