using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>
    /// Writes the formatted exception and its additional information to the trace listeners.
    /// </summary>
    public class DefaultExceptionProcessor : IExceptionProcessor
    {
        private bool _enabled = true;

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public virtual bool IsInteractive
        {
            get { return false; }
        }

        public virtual bool ProcessException(Exception ex, NameValueCollection additionalInformation, NameValueCollection configSettings, Hashtable state)
        {
            Trace.WriteLine(ExceptionManager.FormatException(ex));
            if (additionalInformation != null)
                foreach (string key in additionalInformation.AllKeys)
                    Trace.WriteLine(string.Format("  {0}: {1}", key, additionalInformation[key]));
            return true;
        }
    }

    /// <summary>
    /// Shows the exception to the user.
    /// </summary>
    public class InteractiveExceptionProcessor : DefaultExceptionProcessor
    {
        public override bool IsInteractive
        {
            get { return true; }
        }

        public override bool ProcessException(Exception ex, NameValueCollection additionalInformation, NameValueCollection configSettings, Hashtable state)
        {
            if (!Environment.UserInteractive)
                return false;
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
        }
    }

    /// <summary>
    /// Handles the reports made by ExceptionManager.GenerateSystemReport: builds the report
    /// package and saves it to the temp folder.
    /// </summary>
    public class SystemReportExceptionProcessor : DefaultExceptionProcessor
    {
        public override bool ProcessException(Exception ex, NameValueCollection additionalInformation, NameValueCollection configSettings, Hashtable state)
        {
            if (additionalInformation == null || additionalInformation["SystemReport"] != "true")
                return false;
            SecurePackage package = ExceptionManager.MakeReportPackage(ex, additionalInformation, state);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SystemReport.xml");
            System.IO.File.WriteAllBytes(path, package.Files["__Report.xml"].Data);
            return true;
        }
    }
}
