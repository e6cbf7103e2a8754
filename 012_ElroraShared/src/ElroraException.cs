using System;
using System.Runtime.Serialization;
using System.Security;

namespace Elrora.Shared
{
    /// <summary>
    /// Base of the library's errors. errorId is a resource name such as "E_SettingsError"; the
    /// message is its text from the callers' resources, formatted with args, or errorId itself
    /// when no resource has it.
    /// </summary>
    [Serializable]
    public class ElroraException : Exception
    {
        private readonly string _errorId;
        private readonly ErrorSeverity _severity;

        public ElroraException(string errorId)
            : this(errorId, null, ErrorSeverity.Normal, null)
        { }

        public ElroraException(string errorId, params object[] args)
            : this(errorId, null, ErrorSeverity.Normal, args)
        { }

        public ElroraException(string errorId, Exception innerException)
            : this(errorId, innerException, ErrorSeverity.Normal, null)
        { }

        public ElroraException(string errorId, Exception innerException, params object[] args)
            : this(errorId, innerException, ErrorSeverity.Normal, args)
        { }

        public ElroraException(string errorId, Exception innerException, ErrorSeverity severity, params object[] args)
            : base(Resolve(errorId, args), innerException)
        {
            _errorId = errorId;
            _severity = severity;
        }

        protected ElroraException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _errorId = info.GetString("ErrorId");
            _severity = (ErrorSeverity)info.GetInt32("Severity");
        }

        public string ErrorId
        {
            get { return _errorId; }
        }

        public ErrorSeverity Severity
        {
            get { return _severity; }
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorId", _errorId);
            info.AddValue("Severity", (int)_severity);
        }

        private static string Resolve(string errorId, object[] args)
        {
            if (errorId == null)
                return null;
            return new StaticResources("Elrora.Shared").GetString(errorId, true, args);
        }
    }

    /// <summary>
    /// Raised when processing an exception failed; carries both exceptions.
    /// </summary>
    [Serializable]
    public class ExceptionManagementException : Exception
    {
        private readonly Exception _original;

        public ExceptionManagementException(Exception original, Exception processingError)
            : base("The exception could not be processed: " + (processingError == null ? "" : processingError.Message), processingError)
        {
            _original = original;
        }

        public Exception OriginalException
        {
            get { return _original; }
        }
    }
}
