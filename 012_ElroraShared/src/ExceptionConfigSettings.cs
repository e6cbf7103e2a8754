using System;
using System.Collections;
using System.Collections.Specialized;

namespace Elrora.Shared
{
    /// <summary>
    /// The "exceptionManagement" configuration section, read by ExceptionManager.Create.
    /// </summary>
    public class ExceptionConfigSettings
    {
        internal bool _enabled = true;
        internal bool _debugMode;
        internal bool _getScreenShot;
        /// <summary>ProcessorConfigSettings by key.</summary>
        internal readonly Hashtable _processors = new Hashtable();
    }

    /// <summary>
    /// One processor element of the section; attributes other than key, enabled, getScreenShot
    /// and type are handed to the processor as config values.
    /// </summary>
    public class ProcessorConfigSettings
    {
        internal string _key;
        internal bool _enabled = true;
        internal bool _getScreenShot;
        internal Type _type;
        internal IExceptionProcessor _processor;
        internal readonly NameValueCollection _configValues = new NameValueCollection();
    }
}
