using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Elrora.Shared
{
    /// <summary>
    /// Small shared helpers: opening addresses and file access.
    /// </summary>
    public static class Toolbox
    {
        /// <summary>
        /// Opens the address with the system's handler (xdg-open where there is no shell);
        /// with throwOnError false a failure is ignored.
        /// </summary>
        public static void OpenUrl(string url, bool throwOnError)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
                else
                    Process.Start(url);
            }
            catch (Exception)
            {
                if (throwOnError)
                    throw;
            }
        }

        /// <summary>
        /// Splits a name at its capitals, underscores and digits into words: "MaxUseCount" gives
        /// "Max Use Count", or "Max use count" without titleCase.
        /// </summary>
        public static string MakeFriendlyName(string name, bool titleCase)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            var words = System.Text.RegularExpressions.Regex.Matches(name.Replace('_', ' '), "[A-Z]+(?![a-z])|[A-Z]?[a-z]+|[0-9]+")
                .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).ToList();
            for (int i = 0; i < words.Count; i++)
            {
                string w = words[i];
                bool acronym = w.Length > 1 && w.ToUpperInvariant() == w;
                if (!acronym)
                    words[i] = (titleCase || i == 0) ? char.ToUpperInvariant(w[0]) + w.Substring(1) : w.ToLowerInvariant();
            }
            return string.Join(" ", words);
        }

        /// <summary>
        /// Lets every local user read and write the file, so a log or settings file written by one
        /// account can be updated by another.
        /// </summary>
        public static void GrantEveryoneAccess(string path)
        {
            if (!File.Exists(path))
                return;
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                using (Process chmod = Process.Start(new ProcessStartInfo("chmod", "a+rw \"" + path.Replace('\\', '/') + "\"") { UseShellExecute = false }))
                    chmod.WaitForExit();
                return;
            }
            var security = File.GetAccessControl(path);
            var everyone = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
            security.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(everyone, System.Security.AccessControl.FileSystemRights.Modify, System.Security.AccessControl.AccessControlType.Allow));
            File.SetAccessControl(path, security);
        }
    }
}
