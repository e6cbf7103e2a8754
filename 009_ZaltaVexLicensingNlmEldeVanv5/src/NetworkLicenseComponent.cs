using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using ZaltaVex.AppDom.Controls.v5;
using ZaltaVex.AppDom.Resources.v5;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.EldeVan.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.Management.Controls.v5;
using ZaltaVex.Licensing.Nlm.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Nlm.Core.v5;
using System.IO;
using System.Text.RegularExpressions;

namespace ZaltaVex.Licensing.Nlm.EldeVan.v5
{
    [ComponentDependsOn(typeof(LicenseComponent))]
    [Description(".NET Network License Management")]
    public class NetworkLicenseComponent : ApplicationComponent
    {
        internal static NetworkLicenseComponent instance;
        internal static NetworkLicenseLimit sharedLimit;
        internal static TargetElementEventHandler TargetElementHandler;

        public NetworkLicenseComponent()
            : base(false)
        {
            if (instance == null)
                instance = this;
        }

        public static NetworkLicenseComponent Instance
        {
            get { return instance; }
        }

        #region Component Overrides

        public override string Description
        {
            get { 
                return GarrovelStringTable.Default.GetText("NetLm_Comp_Desc");
            }
        }

        public override ImageOrIndex Icon
        {
            get
            {
                return Common.GetImage(CommonIconIndex.Key, 32);
            }
        }

        public override string Name
        {
            get { 
               return Library.Table.GetTextFormatted("NetLm_Comp_Name", Containee.GetMemberName(this.GetType()), ""); 
            }
        }

        public override string ShortName
        {
            get { 
                return GarrovelStringTable.Default.GetText("NetLm_Comp_Short_Name"); 
            }
        }

        private static string GetLocalLicensePath(LicenseFile license)
        {
            if (license.FileName != null)
                return license.FileName;
            else
            {
                string file = Path.GetTempFileName();
                (Containee.SaveContainers(license) as LicenseFile).Save(file);
                return file;
            }
        }

        private static string GetLocalKeyPath(LicenseKey key)
        {
            if (key.FileName != null)
                return key.FileName;
            else
            {   
                string file = Path.GetTempFileName();
                key.Save(file, true);
                return key.FileName;
            }
        }

        private void EditingCompleted(object sender, TargetElementEventArgs e)
        {
            ShowCreateAuthorityForm(null);
        }

        #endregion

        public void ShowCreateAuthorityForm(Control owner)
        {
            SecureLicense testLicense = SecureLicense.LoadLicense(false);
            if (testLicense == null)
                return;
            if (testLicense.Limits.Find("ZaltaVex.Licensing.Nlm.Core.v5.NetworkLicenseAuthority") != null)
            {
                UserNotification.Notify(testLicense.Limits.Find("ZaltaVex.Licensing.Nlm.Core.v5.NetworkLicenseAuthority").Notes, "The license has already been used.");
                return;
            }
            CreateNetworkAuthorityForm frm = new CreateNetworkAuthorityForm();
            try
            {
                frm.ShowDialog(owner ?? CurrentTargetControl);
            }
            finally
            {
                if (frm != null)
                    (frm as IDisposable).Dispose();
            }
        }

        public static bool CreateAuthority(LicenseKey key, LicenseFile serverLicense, LicenseFile clientLicense, SupportInfo supportInfo, string fileName)
        {
            SecureLicense testLicense = SecureLicense.LoadLicense(false);
            if (testLicense == null) 
                return false;
            if (testLicense.Limits.Find("ZaltaVex.Licensing.Nlm.Core.v5.NetworkLicenseAuthority") != null) 
            {
                UserNotification.Notify(testLicense.Limits.Find("ZaltaVex.Licensing.Nlm.Core.v5.NetworkLicenseAuthority").Notes, "The license has already been used.");
                return false;
            }
            if (key == null)
                throw new ArgumentNullException("key");
            if (serverLicense == null)
                throw new ArgumentNullException("licenseFile");
            if (fileName == null || fileName.Length == 0)
                throw new ArgumentNullException("fileName");
            StringBuilder sb = new StringBuilder();
            
            sb.Append(" -license \"" + EscapeArgument(GetLocalLicensePath(serverLicense)) + "\"");
            if (clientLicense != null && serverLicense.FileName != clientLicense.FileName)
                sb.Append(" -select \"" + EscapeArgument(GetLocalLicensePath(clientLicense)) + "\"");
            sb.Append(" -key \"" + EscapeArgument(GetLocalKeyPath(key)) + "\"");
            AppendSupportInfo(sb, supportInfo);
            sb.Append(" -save \"" + EscapeArgument(fileName) + "\"");
            ProcessStartInfo info = new ProcessStartInfo();
            info.Arguments = sb.ToString();
            info.UseShellExecute = true;
            info.WorkingDirectory = Common.GetDirectoryName();
            info.CreateNoWindow = false;
            info.WindowStyle = ProcessWindowStyle.Minimized;
            info.FileName = FileSystem.Combine(Common.GetDirectoryName(), "garrovelAuthBuilder.exe");
            Process process = Process.Start(info);
            process.WaitForExit();
            if (process.ExitCode != 0)
                return false;
            return true;
        }

        private static string EscapeArgument(string value)
        {
            if (value == null)
                return value;
            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            return Regex.Replace(escaped, @"(\\+)$", "$1$1");
        }

        private static void AppendSupportInfo(StringBuilder sb, SupportInfo info)
        {
            if (info == null)
                return;
            if (info.CompanyName != null && info.CompanyName.Length > 0)
                sb.AppendFormat(" -cn \"{0}\"", EscapeArgument(info.CompanyName));
            if (info.Support1 != null && info.Support1.Length > 0)
                sb.AppendFormat(" -sup \"{0}\"", EscapeArgument(info.Support1));
            if (info.Support2 != null && info.Support2.Length > 0)
                sb.AppendFormat(" -sup2 \"{0}\"", EscapeArgument(info.Support2));
            if (info.Support3 != null && info.Support3.Length > 0)
                sb.AppendFormat(" -sup3 \"{0}\"", EscapeArgument(info.Support3));
            if (info.Support4 != null && info.Support4.Length > 0)
                sb.AppendFormat(" -sup4 \"{0}\"", EscapeArgument(info.Support4));
        }

        private static void NewNetworkLicenseTool_EditingCompleted(object sender, TargetElementEventArgs e)
        {
            SecureLicense testLicense = SecureLicense.LoadLicense(false);
            if (testLicense == null)
                return;
            if (testLicense.Limits.Find("ZaltaVex.Licensing.Nlm.Core.v5.NetworkLicenseAuthority") != null)
            {
                UserNotification.Notify(testLicense.Limits.Find("ZaltaVex.Licensing.Nlm.Core.v5.NetworkLicenseAuthority").Notes, "A network license authority is already present.");
                return;
            }
            LicenseDocument document = new LicenseDocument(Path.Combine(Path.GetTempPath(), "NetworkLicense.lsl"));
            AdvancedLicenseDocumentEditor editor = new AdvancedLicenseDocumentEditor();
            document.Editors.Add(editor);
            LicenseFile licenseFile = new LicenseFile();

            SecureLicense license = new SecureLicense();
            license.SerialNumberInfo.Prefix = "NLS";
            document.InitializeLicense(license);
            license.CanUnlockBySerial = true;
            licenseFile.Licenses.Add(license);
            license.Description = "Network License Server";
            NetworkLicenseLimit networkLimit = new NetworkLicenseLimit();
            networkLimit.ProtectedLicense = NetworkLicenseCertificate.CreateDefault();
            networkLimit.Settings.RetryCount = 5;
            license.Limits.Add(networkLimit);
            TypeLimit typeLimit = new TypeLimit();
            typeLimit.Types.Insert(0, typeof(NetworkLicenseAuthority).FullName);
            typeLimit.Features = typeLimit.Features | FeatureFlags.Feature1;
            license.Limits.Add(typeLimit);
            ActivationLimit activation = document.InitializeLimit(new ActivationLimit()) as ActivationLimit;
            activation.CanDeactivate = true;
            activation.CanReactivate = true;
            license.Limits.Add(activation);

            license = new SecureLicense();
            license.SerialNumberInfo.Prefix = "NLA";
            document.InitializeLicense(license);
            license.Description = "Network License Authority";
            typeLimit = new TypeLimit();
            typeLimit.Types.Insert(0, typeof(NetworkLicenseAuthority).FullName);
            typeLimit.Features = typeLimit.Features | FeatureFlags.Feature1;
            license.Limits.Add(typeLimit);
            RegistrationLimit registration = new RegistrationLimit();
            registration.RequiredFields.Add("Name");
            registration.RequiredFields.Add("Organization");
            registration.IsMandatory = true;
            license.Limits.Add(registration);
            licenseFile.Licenses.Add(license);

            license = new SecureLicense();
            license.SerialNumberInfo.Prefix = "NLC";
            document.InitializeLicense(license);
            licenseFile.Licenses.Add(license);
            license.Description = "Network License Client";
            NetworkLicenseClientLimit clientLimit = new NetworkLicenseClientLimit();
            clientLimit.ProtectedLicense = NetworkLicenseCertificate.CreateDefault();
            license.Limits.Add(clientLimit);

            document.LicenseFile = licenseFile;
            document.Title = document.FileInfo.Name;
            DocumentManager.Documents.Add(document);
            document.Activate();
        }

        static void LicenseAuthorityTool_EditingCompleted(object sender, TargetElementEventArgs e)
        {
            Common.Launch("http://www.zaltavex.com/support/documentation/tools/authority-builder/", false);
        }

        private static Limit HandleCreatingLimit(Limit sender)
        {
            NetworkLicenseLimit NetLimit = sender as NetworkLicenseLimit;
            if (NetLimit != null)
            {
                NetLimit.GracePeriod = TimeSpan.FromDays(15);
                NetLimit.TimeExtension = TimeSpan.FromMinutes(15);
                NetLimit.Settings.RetryCount = 1;
            }
            return sender;
        }
    }
}
namespace ZaltaVex.Licensing.Nlm.EldeVan.v5 {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class ResourceStrings {

        internal static global::System.Resources.ResourceManager resourceManager;

        internal static global::System.Globalization.CultureInfo resourceCulture;

        internal ResourceStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceManager, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZaltaVex.Licensing.Nlm.EldeVan.Resources", typeof(ResourceStrings).Assembly);
                    resourceManager = temp;
                }
                return resourceManager;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap PrimaryBitmap {
            get {
                object obj = ResourceManager.GetObject("NET2019_lic32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SecondaryBitmap {
            get {
                object obj = ResourceManager.GetObject("net_key48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
