/*
 * Copies limits and whole licenses to and from the Windows clipboard as XML strings, with one
 * custom format name for each kind. A limit is cloned and written through IXmlPersistable on the
 * way out, then read back with Limit.ReadLimit against a license the caller supplies. A license
 * uses its own ToXmlString and FromXmlString pair. Callers can test for data with the static Has
 * properties; both getters return null when their format holds nothing or an empty string.
 */
using System;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;
using System.IO;
using System.Xml;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    class LicenseClipboard
    {
        public static readonly string LimitFormat = "ZaltaVex.Limit.Xml";

        public static bool HasLimitData { get { return System.Windows.Forms.Clipboard.ContainsData(LimitFormat); } }

        public void AddToClipboard(Limit limit)
        {
            if (limit == null)
                return;

            using (StringWriter sw = new StringWriter())
            {
                using (XmlTextWriter w = new XmlTextWriter(sw))
                {
                    // The clone is written instead of the limit itself, using the default
                    // LicenseSaveType value as the save mode.
                    object clone = ((ICloneable)limit).Clone();
                    ((IXmlPersistable)clone).WriteToXml(w, default(LicenseSaveType));
                    Toolbox.SetClipboard(LimitFormat, sw.ToString());
                }
            }
        }

        public Limit GetLimitFromClipboard(SecureLicense license)
        {
            string limitData = Toolbox.GetClipboard<string>(LimitFormat);
            if (limitData == null || limitData.Length == 0)
                return null;

            // XmlNodeType.Element makes the reader parse the string as an element fragment rather
            // than a full document.
            using (XmlTextReader reader = new XmlTextReader(limitData, XmlNodeType.Element, null))
            {
                return Limit.ReadLimit(reader, license);
            }
        }

        public static bool HasLicenseData { get { return System.Windows.Forms.Clipboard.ContainsData(LicenseFormat); } }
        public static readonly string LicenseFormat = "ZaltaVex.License.Xml";

        public void AddToClipboard(SecureLicense license)
        {
            if (license == null)
                return;

            Toolbox.SetClipboard(LicenseFormat, license.ToXmlString());

        }

        public SecureLicense GetLicenseFromClipboard()
        {
            string licenseData = Toolbox.GetClipboard<string>(LicenseFormat);
            if (licenseData == null || licenseData.Length == 0)
                return null;

            SecureLicense lic = new SecureLicense();
            lic.FromXmlString(licenseData);
            return lic;
        }
    }
}
