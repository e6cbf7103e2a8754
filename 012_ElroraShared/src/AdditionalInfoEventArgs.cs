using System;
using System.Collections.Specialized;

namespace Elrora.Shared
{
    public delegate void AdditionalInfoEventHandler(object sender, AdditionalInfoEventArgs e);

    /// <summary>
    /// Lets handlers add values and files to an exception report before it is processed.
    /// </summary>
    public class AdditionalInfoEventArgs : EventArgs
    {
        private readonly NameValueCollection _additionalInfo;
        private readonly Exception _exception;
        private readonly SecurePackageFileCollection _files = new SecurePackageFileCollection();

        public AdditionalInfoEventArgs(NameValueCollection additionalInfo, Exception exception)
        {
            _additionalInfo = additionalInfo;
            _exception = exception;
        }

        public NameValueCollection AdditionalInfo
        {
            get { return _additionalInfo; }
        }

        public Exception Exception
        {
            get { return _exception; }
        }

        public bool IsInteractive { get; set; }

        public SecurePackageFileCollection Files
        {
            get { return _files; }
        }
    }
}
