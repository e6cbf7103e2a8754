/*
 * Extension helpers that give licenses, license files and keys their display names and summarize
 * the licensing runtime versions a file's licenses target. They also answer questions about
 * extendable and registration limits. Names fall back in steps: an encrypted license, or one whose
 * details throw SecureLicenseException, shows its LicenseId, and a file without a Location uses
 * its KeyName or "Unknown". The minimum and maximum versions feed LicenseRuntime's short label.
 */
using System;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using System.IO;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public static class LicenseExtensions
    {
        public static string Name(this SecureLicense license)
        {
            try
            {
                // Example: a decrypted license with Edition "Pro" and serial prefix "AB" yields
                // "Pro (AB)".
                return license.IsStillEncrypted ? license.LicenseId : string.Format("{0} ({1})", license.Edition, license.SerialNumberInfo.Prefix);
            }
            catch (SecureLicenseException)
            {
                // If building the name throws SecureLicenseException, the license id is used
                // instead.
                return license.LicenseId;
            }
        }

        public static string Name(this LicenseFile licenseFile)
        {
            if (licenseFile.Location != null)
                return Path.GetFileNameWithoutExtension(licenseFile.Location);

            return licenseFile.KeyName ?? "Unknown";
        }

        public static string FullName(this SecureLicense license)
        {
            if (license.LicenseFile != null)
                return license.LicenseFile.Name() + ": " + license.Name();

            return license.Name();
        }

        public static string Name(this LicenseKey key)
        {
            return key.Name ?? key.KeyId.ToString();
        }

        public static Version MinLicensingRuntime(this LicenseFile licenseFile)
        {
            // Starts from the current runtime version, so a file with no licenses, or only newer
            // ones, reports CurrentVersion.
            Version min = SecureLicense.CurrentVersion;
            foreach (SecureLicense lic in licenseFile.Licenses)
            {
                if (lic.Version < min)
                    min = lic.Version;
            }

            return min;
        }

        public static Version MaxLicensingRuntime(this LicenseFile licenseFile)
        {
            // Starts from v3_0, so a file with no licenses, or only older ones, reports v3_0.
            Version v = SecureLicense.v3_0;
            foreach (SecureLicense lic in licenseFile.Licenses)
            {
                if (lic.Version > v)
                    v = lic.Version;
            }

            return v;
        }

        public static string LicenseRuntime(this LicenseFile licenseFile)
        {
            Version min = licenseFile.MinLicensingRuntime();
            Version max = licenseFile.MaxLicensingRuntime();

            // Example: licenses at 3.1 and 4.0 give "v3.1-4.0", and licenses all at 4.0 give
            // "v4.0". Build and revision still count in this equality check, so 3.1.0 and 3.1.5
            // give "v3.1-3.1".
            if (min == max)
                return string.Format("v{0}.{1}", min.Major, min.Minor);

            return string.Format("v{0}.{1}-{2}.{3}", min.Major, min.Minor, max.Major, max.Minor);
        }

        /// <summary>
        /// True when any license that can be unlocked by serial has an extendable limit that can be
        /// extended by code.
        /// </summary>
        public static bool HasSerialNumberExtendableLimits(this LicenseFile licenseFile)
        {
            foreach (SecureLicense lic in licenseFile.Licenses)
            {
                if (lic.CanUnlockBySerial && lic.HasSerialNumberExtendableLimits())
                    return true;
            }

            return false;
        }

        public static bool HasSerialNumberExtendableLimits(this SecureLicense license)
        {
            if (license == null)
                return false;

            Limit[] extendable = license.Limits.FindExtendableLimits();
            if (extendable != null)
                foreach (IExtendableLimit lm in extendable)
                    if (lm.CanExtend && lm.CanExtendByCode)
                    {
                        return true;
                    }

            return false;
        }

        /// <summary>
        /// Searches every license in the same file, not only this one, and returns the first
        /// RegistrationLimit found in a license that cannot be unlocked by serial. It returns null
        /// if there is none. license.LicenseFile is dereferenced directly, so it must be set.
        /// </summary>
        public static RegistrationLimit FindRegistrationLimit(this SecureLicense license)
        {
            foreach (SecureLicense lic in license.LicenseFile.Licenses)
            {
                if (!lic.CanUnlockBySerial)
                {
                    RegistrationLimit lmt = lic.Limits[typeof(RegistrationLimit)] as RegistrationLimit;
                    if (lmt != null)
                        return lmt;
                }
            }
            return null;
        }

        public static string NameAndShortSummary(this Limit limit)
        {
            return limit.GetNameAndSummary(30);
        }
        
    }
}
