/*
 * Keeps in-memory lists of license files (.lic) and keys (.lsk) read from the configured license
 * and key folders. Each list is loaded on first use and set back to null after any write, so the
 * next read rescans the folder. Loading licenses depends on keys: every license found is marked
 * for editing and decrypted with the key whose file name equals its KeyName. Adding a license
 * requires every contained license to be signed and to have such a key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using ZaltaVex.Licensing.EldeVan.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.SalesTool.v5
{
    public class LicenseRepository
    {
        /// <summary>
        /// Null means not loaded or stale; EnsureLicenses reloads it on the next read.
        /// </summary>
        private List<LicenseFile> _licenses;
        private List<ZaltaVex.Licensing.Management.v5.LicenseKey> _keys;

        public IEnumerable<LicenseFile> GetLicenses()
        {
            EnsureLicenses();
            return _licenses;
        }

        public IEnumerable<ZaltaVex.Licensing.Management.v5.LicenseKey> GetKeys()
        {
            EnsureKeys();
            return _keys;
        }

        /// <summary>
        /// Verification and naming happen before the file is written, so an unsigned or keyless
        /// license is never saved; clearing the cache makes the next GetLicenses pick up the new
        /// file.
        /// </summary>
        public void AddLicense(LicenseFile licenseFile, string name)
        {
            VerifyLicenseIsCompatible(licenseFile);
            name = ResolveLicenseName(licenseFile, name);
            if (name == null) throw new ArgumentNullException("name");

            string location = Path.Combine(Settings.LicensingEldeVan.LicenseFolder, name + ".lic");
            licenseFile.Save(location, false);
            _licenses = null;
        }

        /// <summary>
        /// A license with no Location has no file and is ignored; otherwise its file is deleted if
        /// present and the cache reset.
        /// </summary>
        public void RemoveLicense(LicenseFile license)
        {
            if (license.Location == null) return;
            if (File.Exists(license.Location))
            {
                File.Delete(license.Location);
            }
            _licenses = null;
        }

        /// <summary>
        /// Without an explicit name, the key keeps its current file name; with neither available
        /// the call throws before anything is saved.
        /// </summary>
        public void AddKey(ZaltaVex.Licensing.Management.v5.LicenseKey key, string name)
        {
            if (name == null && key.Location != null) name = Path.GetFileNameWithoutExtension(key.Location);
            if (name == null) throw new ArgumentNullException("name");           

            string location = Path.Combine(Settings.LicensingEldeVan.KeyFolder, name + ".lsk");
            key.Save(location, true);
            _keys = null;
        }

        public void RemoveKey(ZaltaVex.Licensing.Management.v5.LicenseKey key)
        {
            
        }

        /// <summary>
        /// Matches a key's file name without extension against the license's KeyName with a
        /// case-sensitive ==, so a key saved as Main.lsk serves KeyName "Main" only; the first
        /// match wins and null means no key.
        /// </summary>
        public ZaltaVex.Licensing.Management.v5.LicenseKey GetKeyFor(SecureLicense license)
        {
            EnsureKeys();
            foreach (ZaltaVex.Licensing.Management.v5.LicenseKey key in _keys)
            {
                if (Path.GetFileNameWithoutExtension(key.Location) == license.KeyName) return key;
            }
            return null;            
        }

        /// <summary>
        /// Builds a fresh list and assigns it at the end. A file whose constructor throws is
        /// skipped, but one that fails during decryption is already in the list and stays.
        /// </summary>
        public void RefreshLicenses()
        {
            List<LicenseFile> newLicenses = new List<LicenseFile>();
            if (Directory.Exists(Settings.LicensingEldeVan.LicenseFolder))
            {
                foreach (string location in Directory.GetFiles(Settings.LicensingEldeVan.LicenseFolder))
                {
                    if (location.EndsWith(".lic"))
                    {
                        try
                        {
                            LicenseFile licenseFile = new LicenseFile(location, false);
                            newLicenses.Add(licenseFile);
                            foreach (SecureLicense license in licenseFile.Licenses)
                            {
                                license.IsEditing = true;
                                ZaltaVex.Licensing.Management.v5.LicenseKey key = GetKeyFor(license);
                                if (key != null) key.DecryptLicense(license);
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            _licenses = newLicenses;
        }

        /// <summary>
        /// A supplied name is kept as is; a saved file keeps its file name; an unsaved one takes
        /// KeyName plus a counter on a case-insensitive clash, so "Main" taken gives "Main1", then
        /// "Main2".
        /// </summary>
        private string ResolveLicenseName(LicenseFile licenseFile, string name)
        {
            if (name == null)
            {
                if (licenseFile.Location == null)
                {
                    name = licenseFile.KeyName;
                    int i = 1;
                    string baseName = name;
                    while (GetLicenses().Any(x => string.Compare(x.Name(), name, true) == 0))
                    {
                        name = baseName + i;
                        i++;
                    }
                }
                else name = Path.GetFileNameWithoutExtension(licenseFile.Location);
            }
            return name;
        }

        /// <summary>
        /// Stops at the first license that is unsigned or whose key is not found, reporting which
        /// of the two failed.
        /// </summary>
        private void VerifyLicenseIsCompatible(LicenseFile licenseFile)
        {
            foreach (SecureLicense license in licenseFile.Licenses)
            {
                if (license.Signature == null)
                {
                    throw new ApplicationException("Invalid license, it has not been signed.");
                }
                else
                {
                    ZaltaVex.Licensing.Management.v5.LicenseKey key = GetKeyFor(license);
                    if (key == null)
                    {
                        throw new ApplicationException("Missing keys for license.");
                    }
                }
            }
        }

        private void EnsureLicenses()
        {
            if (_licenses == null)
            {
                RefreshLicenses();
            }
        }

        private void EnsureKeys()
        {
            if (_keys == null)
            {
                RefreshKeys();
            }
        }

        /// <summary>
        /// Same pattern as RefreshLicenses: only names ending in .lsk are read, and a key whose
        /// constructor throws is left out.
        /// </summary>
        private void RefreshKeys()
        {
            List<ZaltaVex.Licensing.Management.v5.LicenseKey> newKeys = new List<ZaltaVex.Licensing.Management.v5.LicenseKey>();
            if (Directory.Exists(Settings.LicensingEldeVan.KeyFolder))
            {
                foreach (string location in Directory.GetFiles(Settings.LicensingEldeVan.KeyFolder))
                {
                    if (location.EndsWith(".lsk"))
                    {
                        try
                        {
                            ZaltaVex.Licensing.Management.v5.LicenseKey key = new ZaltaVex.Licensing.Management.v5.LicenseKey(location);
                            newKeys.Add(key);
                        }
                        catch (Exception) { }
                    }
                }
            }
            _keys = newKeys;
        }

        /// <summary>
        /// Saves under the new name before removing the old file, and skips the delete when names
        /// differ only by case, since on a case-insensitive file system both paths point to the
        /// file just written.
        /// </summary>
        public void Rename(LicenseFile license, string name)
        {
            string originalName = license.Name();
            string originalLocation = license.Location;
            license.Save(Path.Combine(Settings.LicensingEldeVan.LicenseFolder, name + ".lic"));
            if (File.Exists(originalLocation) && string.Compare(name, originalName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                File.Delete(originalLocation);
            }
            _licenses = null;
        }
    }
}
