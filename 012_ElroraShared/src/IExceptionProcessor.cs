/*
 * Declares a pluggable handler that takes an exception with extra information, configuration
 * settings and shared state, and returns a bool.
 */
using System;

namespace Elrora.Shared
{
    public interface IExceptionProcessor
    {
        bool ProcessException(System.Exception ex, System.Collections.Specialized.NameValueCollection additionalInformation, System.Collections.Specialized.NameValueCollection configSettings, System.Collections.Hashtable state);

        bool Enabled { get; set; }
        bool IsInteractive { get; }
    }


}
