/*
 * Gathers diagnostic context for an exception and passes it to a set of pluggable processors, and
 * also renders exceptions as XML or plain text. Process collects environment values into a
 * NameValueCollection, adds web request data when an HttpContext is current, and raises
 * NeedAdditionalInfo so subscribers can add entries and files. On its first call it loads
 * processors from the "exceptionManagement" configuration section, or registers defaults when none
 * are configured, then may capture a screenshot and runs each enabled processor with a shared
 * state Hashtable whose "SecurePackage" entry carries attached files. Registration and that
 * one-time setup share _processors and lock its SyncRoot, and Create is the section handler that
 * builds the ExceptionConfigSettings read here.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace Elrora.Shared;

/// <summary>
/// Apart from Create, which the configuration system calls as IConfigurationSectionHandler, every
/// member is static.
/// </summary>
public class ExceptionManager : IConfigurationSectionHandler
{
    /// <summary>
    /// Maps each processor key to its IExceptionProcessor. Process enumerates it in Hashtable
    /// order, which is not insertion order, so processors run in no fixed sequence.
    /// </summary>
    static Hashtable _processors = new();
    /// <summary>
    /// Set once, under the _processors lock, on the first Process call; it gates loading the
    /// configured and default processors.
    /// </summary>
    private static bool _initialized;
    /// <summary>
    /// Settings used by the one-time setup in Process. They are read from the same section as
    /// _config, which backs DebugMode, but are loaded separately.
    /// </summary>
    private static ExceptionConfigSettings _settings;
    /// <summary>
    /// Processors run only when this and _settings._enabled are both true.
    /// </summary>
    private static bool _enabled = true;
    /// <summary>
    /// Backing delegate for NeedAdditionalInfo; Process and RequestAdditionalInfo invoke it with a
    /// null sender.
    /// </summary>
    static AdditionalInfoEventHandler EventHandler;
    /// <summary>
    /// Loaded lazily by the Config property.
    /// </summary>
    static ExceptionConfigSettings _config;

    private ExceptionManager() { }

    public static event AdditionalInfoEventHandler NeedAdditionalInfo
    {
        add
        {
            // Delegate.Combine returns a new delegate rather than changing the existing one, so
            // the field must be reassigned; Remove works the same way.
            EventHandler = (AdditionalInfoEventHandler)Delegate.Combine(EventHandler, value);
        }
        remove
        {
            EventHandler = (AdditionalInfoEventHandler)Delegate.Remove(EventHandler, value);
        }
    }

    /// <summary>Gets or sets whether or not to log exceptions (detailed stack trace) in debug mode.</summary>
    /// <value>
    /// 	<c>true</c> if enable debug mode; otherwise, <c>false</c>.
    /// </value>
    public static bool DebugMode
    {
        // Reading DebugMode triggers the lazy load in Config, so the configuration section is
        // parsed on first access.
        get => Config._debugMode;
        set
        {
            // Locks on the type object, the same lock Config takes for its first load.
            lock (typeof(ExceptionManager))
            {
                Config._debugMode = value;
            }
        }
    }

    private static ExceptionConfigSettings Config
    {
        get
        {
            // Double-checked loading: the outer test skips the lock once loaded, and the inner
            // test stops two threads that both saw null from loading twice.
            if (_config is null)
            {
                lock (typeof(ExceptionManager))
                {
                    if (_config is null)
                    {
                        // When the section is declared, GetSection goes through Create below; the
                        // as cast yields null when the section is absent or of another type.
                        _config = ConfigurationManager.GetSection("exceptionManagement") as ExceptionConfigSettings;
                        if (_config is null)
                        {
                            // Falls back to default settings, so DebugMode never reads from null.
                            _config = new ExceptionConfigSettings();
                        }
                    }
                }
            }
            return _config;
        }
    }

    /// <summary>
    /// Stores a processor under key. Hashtable.Add throws ArgumentException on a duplicate key, so
    /// registering twice under one key fails.
    /// </summary>
    public static void RegisterProcessor(string key, IExceptionProcessor processor)
    {
        if (processor is null)
        {
            throw new ArgumentNullException(nameof(processor));
        }

        // With a null key the assembly-qualified type name is used, so two unkeyed processors of
        // the same type collide. The defaults in Process are keyed this way.
        key ??= processor.GetType().AssemblyQualifiedName;

        // Monitor locks are reentrant, which matters because Process calls this method while
        // already holding the same SyncRoot lock.
        lock (_processors.SyncRoot)
        {
            _processors.Add(key, processor);
        }
    }

    /// <summary>
    /// Removing a key that is not registered does nothing in a Hashtable.
    /// </summary>
    public static void UnregisterProcessor(string key)
    {
        if (key is null)
        {
            throw new ArgumentNullException(nameof(key));
        }

        lock (_processors.SyncRoot)
        {
            _processors.Remove(key);
        }
    }

    /// <summary>
    /// Turns a registered processor on or off; Process skips processors whose Enabled is false.
    /// </summary>
    public static void EnableProcessor(string key, bool enabled)
    {
        if (key is null)
        {
            throw new ArgumentNullException(nameof(key));
        }

        lock (_processors.SyncRoot)
        {
            // The Hashtable indexer returns null for a missing key, which fails the pattern, so an
            // unknown key throws IndexOutOfRangeException.
            if (_processors[key] is not IExceptionProcessor processor)
            {
                throw new IndexOutOfRangeException();
            }

            processor.Enabled = enabled;
        }
    }

    /// <summary>
    /// Returns true when at least one invoked processor reports true, and false when processing is
    /// disabled or no processor handled it. With noInteractive set, processors flagged
    /// IsInteractive are skipped. The caller's additionalInformation collection is filled in place.
    /// </summary>
    public static bool Process(Exception ex, bool noInteractive, NameValueCollection? additionalInformation)
    {
        // This table is shared by every processor in one call. MakeReportPackage and
        // RequestAdditionalInfo read its "SecurePackage" entry, so that key must stay the same.
        Hashtable state = new();
        SecurePackage package = new();
        state["SecurePackage"] = package;

        if (ex is null)
        {
            throw new ArgumentNullException(nameof(ex));
        }

        // An exception thrown by this manager below counts as handled at once, so passing it back
        // into Process goes no further.
        if (ex is ExceptionManagementException)
        {
            return true;
        }

        additionalInformation ??= new NameValueCollection();

        // Each probe has its own try, so a failing lookup records its error message under the same
        // key and the later probes still run.
        try { additionalInformation.Add("Process.ClrVersion", Environment.Version.ToString()); }
        catch (Exception e) { additionalInformation.Add("Process.ClrVersion", e.Message); }

        try { additionalInformation.Add("Process.MachineName", Environment.MachineName); }
        catch (Exception e) { additionalInformation.Add("Process.MachineName", e.Message); }

        // The "s" pattern gives a sortable local time in the form yyyy-MM-ddTHH:mm:ss.
        try { additionalInformation.Add("Process.TimeStamp", DateTime.Now.ToString("s", CultureInfo.CurrentCulture)); }
        catch (Exception e) { additionalInformation.Add("Process.TimeStamp", e.Message); }

        try
        {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            // GetEntryAssembly can return null, for example when no managed entry point started
            // the process.
            additionalInformation.Add("Process.Assembly", entryAssembly is null ? "No Entery" : entryAssembly!.FullName!);
        }
        catch (Exception e)
        {
            additionalInformation.Add("Process.Assembly", e.Message);
        }

        try { additionalInformation.Add("Process.AppDomain", AppDomain.CurrentDomain.FriendlyName); }
        catch (Exception e) { additionalInformation.Add("Process.AppDomain", e.Message); }

        // A null principal or identity raises NullReferenceException, which is caught, and its
        // message is stored as the value.
        try { additionalInformation.Add("Process.ThreadIdentity", Thread.CurrentPrincipal.Identity!.Name); }
        catch (Exception e) { additionalInformation.Add("Process.ThreadIdentity", e.Message); }

        try { additionalInformation.Add("Process.WindowsIdentity", WindowsIdentity.GetCurrent().Name); }
        catch (Exception e) { additionalInformation.Add("Process.WindowsIdentity", e.Message); }

        try { additionalInformation.Add("Process.Culture", string.Format("{0} / {1}", CultureInfo.CurrentUICulture, CultureInfo.CurrentCulture)); }
        catch (Exception e) { additionalInformation.Add("Process.Culture", e.Message); }

        try { additionalInformation.Add("Process.Encoding", Encoding.Default.EncodingName); }
        catch (Exception e) { additionalInformation.Add("Process.Encoding", e.Message); }

        // The three OS values share one try, so on a failure the entries already added stay and
        // the error goes under "OS".
        try
        {
            additionalInformation.Add("OS.Platform", Environment.OSVersion.Platform.ToString());
            additionalInformation.Add("OS.Version", Environment.OSVersion.Version.ToString());
            additionalInformation.Add("OS.ServicePack", Environment.OSVersion.ServicePack);
        }
        catch (Exception e) { additionalInformation.Add("OS", e.Message); }

        HttpContext context;

        // Web data is gathered only when an ASP.NET request is current. Any failure silently drops
        // the rest of this block but keeps the entries already added.
        try
        {
            context = HttpContext.Current;
            if (context is not null)
            {
                // NameValueCollection
                CopyNVC("Web.Form.", context.Request.Form, additionalInformation);
                CopyNVC("Web.Query.", context.Request.QueryString, additionalInformation);

                // Each cookie becomes a "Web.Cookies.<name>" entry.
                foreach (string key in context.Request.Cookies)
                {
                    additionalInformation.Add("Web.Cookies." + key, context.Request.Cookies[key].Value);
                }

                if (context.Session is not null)
                {
                    foreach (string key in context.Session)
                    {
                        // Null session values are stored as null entries.
                        additionalInformation.Add("Web.Session." + key, context.Session[key]?.ToString());
                    }
                }

                foreach (DictionaryEntry entry in context.Items)
                {
                    // Context items with a null key go under plain "Web.Context"; Cache entries
                    // below follow the same rule.
                    additionalInformation.Add(entry.Key is null ? "Web.Context" : "Web.Context." + entry.Key.ToString(), entry.Value?.ToString());
                }

                foreach (DictionaryEntry entry in context.Cache)
                {
                    additionalInformation.Add(entry.Key is null ? "Web.Cache" : "Web.Cache." + entry.Key.ToString(), entry.Value?.ToString());
                }

                CopyNVC("Web.Variables.", context.Request.ServerVariables, additionalInformation);
                CopyNVC("Web.Headers.", context.Request.Headers, additionalInformation);
            }
        }
        catch
        {
        }

        AdditionalInfoEventArgs eventArgs;

        {
            // Subscribers may add entries to additionalInformation and files to eventArgs.Files,
            // which are appended to the package. A subscriber that throws stops any later
            // subscribers, and its message is recorded under "Error Gathering".
            try
            {
                // Set to false here; RequestAdditionalInfo lets a processor raise the event again
                // with IsInteractive true.
                eventArgs = new AdditionalInfoEventArgs(additionalInformation, ex)
                {
                    IsInteractive = false
                };
                EventHandler?.Invoke(null, eventArgs);

                foreach (SecurePackageFile file in eventArgs.Files)
                {
                    package.Files.Add(file);
                }
            }
            catch (Exception e)
            {
                additionalInformation.Add("Error Gathering", e.Message);
            }

            try
            {
                // The lock is held for the whole run, so concurrent Process calls run one after
                // another.
                lock (_processors.SyncRoot)
                {
                    if (!_initialized)
                    {
                        // The flag is set before loading, so if loading throws, setup is not
                        // attempted again on later calls, and the error is wrapped in the catch
                        // below.
                        _initialized = true;
                        _settings = ConfigurationManager.GetSection("exceptionManagement") as ExceptionConfigSettings;

                        if (_settings is not null)
                        {
                            // Each configured processor is registered under its configured key,
                            // and its Enabled value is then copied from the configuration.
                            foreach (DictionaryEntry entry in _settings._processors)
                            {
                                ProcessorConfigSettings pcs = entry.Value as ProcessorConfigSettings;
                                RegisterProcessor(pcs._key, pcs._processor);
                                pcs._processor.Enabled = pcs._enabled;
                            }
                        }
                        else
                        {
                            _settings = new ExceptionConfigSettings();
                        }

                        // The three defaults are added only when no processor has been registered
                        // by configuration or by code.
                        if (_processors.Count == 0)
                        {
                            RegisterProcessor(null, new DefaultExceptionProcessor());
                            RegisterProcessor(null, new XmlLogExceptionProcessor());
                            RegisterProcessor(null, new InteractiveExceptionProcessor());
                        }

                        // After setup a processor under "SystemReporter" is always present, added
                        // here unless one already uses that key.
                        if (_processors["SystemReporter"] is null)
                        {
                            RegisterProcessor("SystemReporter", new SystemReportExceptionProcessor());
                        }
                    }

                    if (_enabled && _settings._enabled)
                    {
                        // A screenshot is taken when the global flag is set or when any registered
                        // processor's configuration entry asks for one.
                        bool needScreenShot = _settings._getScreenShot;

                        if (!_settings._getScreenShot)
                        {
                            foreach (DictionaryEntry entry in _processors)
                            {
                                // Processors registered in code have no configuration entry, so
                                // this lookup yields null for them.
                                ProcessorConfigSettings pcs = _settings._processors[entry.Key] as ProcessorConfigSettings;

                                if (pcs is not null && pcs._getScreenShot)
                                {
                                    needScreenShot = true;
                                    break;
                                }
                            }
                        }

                        if (needScreenShot)
                        {
                            // A failure here only leaves the package without a screenshot.
                            // GetScreenShot returns null on failure, so image.Save then throws
                            // NullReferenceException, which is caught.
                            try
                            {
                                SecurePackageFile spf = new();
                                spf.Path = "Screenshot.png";

                                using Bitmap image = GetScreenShot();
                                using MemoryStream stream = new();
                                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                                spf.Data = stream.ToArray();
                                package.Files.Add(spf);
                            }
                            catch
                            {
                            }
                        }

                        // The |= operator runs every eligible processor even after one has
                        // returned true; a short-circuiting || would skip the processors that
                        // follow.
                        bool processed = false;
                        foreach (DictionaryEntry entry in _processors)
                        {
                            var processorConfig = _settings._processors[entry.Key] as ProcessorConfigSettings;
                            // Each processor gets a fresh copy of its configuration values, so
                            // changes it makes do not carry into the stored settings or into later
                            // calls.
                            NameValueCollection configValues = processorConfig is null ? new NameValueCollection() : new NameValueCollection(processorConfig._configValues);
                            var processor = (IExceptionProcessor)entry.Value;

                            if (processor.Enabled)
                            {
                                // Non-interactive processors always run; interactive ones run only
                                // when noInteractive is false.
                                if (!processor.IsInteractive || !noInteractive)
                                {
                                    processed |= processor.ProcessException(ex, additionalInformation, configValues, state);
                                }
                            }
                        }

                        return processed;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure in setup or in a processor is wrapped together with the original
                // exception; by the check above, passing that wrapper back to Process returns true
                // at once.
                throw new ExceptionManagementException(ex, e);
            }

            // Reached only when the manager or the settings are disabled.
            return false;
        }
    }

    public static bool Process(Exception ex, bool noInteractive)
        => Process(ex, noInteractive, null);

    /// <summary>
    /// Allows interactive processors to run.
    /// </summary>
    public static bool Process(Exception ex)
        => Process(ex, false, null);

    /// <summary>
    /// Multi-valued keys yield one entry per value. For example, a query string "a=1&amp;a=2" with
    /// prefix "Web.Query." gives two values under "Web.Query.a".
    /// </summary>
    private static void CopyNVC(string prefix, NameValueCollection src, NameValueCollection dst)
    {
        foreach (string key in src.AllKeys)
        {
            foreach (string value in src.GetValues(key))
            {
                dst.Add(prefix + key, value);
            }
        }
    }

    /// <summary>
    /// Runs the full pipeline non-interactively, so interactive processors are skipped, with a
    /// SystemReport=true marker. The synthetic exception is never thrown, so it has no stack trace.
    /// </summary>
    public static void GenerateSystemReport()
    {
        Exception ex = new("System report trigger.");
        NameValueCollection nvc = new() { { "SystemReport", "true" } };
        Process(ex, true, nvc);
    }

    /// <summary>
    /// The state must hold a "SecurePackage" entry, as the table built in Process does. An existing
    /// "__Report.xml" file is reused and its data overwritten, so repeated calls within one run
    /// leave a single report file.
    /// </summary>
    public static SecurePackage MakeReportPackage(Exception exception, NameValueCollection additionalInformation, Hashtable state)
    {
        SecurePackage package = state["SecurePackage"] as SecurePackage;
        SecurePackageFile file = package.Files["__Report.xml"];

        if (file is null)
        {
            file = new SecurePackageFile();
            file.Path = "__Report.xml";
            package.Files.Add(file);
        }

        // isRoot true adds the loaded-assembly list to the outermost exception.
        XmlNode node = MakeXmlForException(null, exception, additionalInformation, true);
        string report = MakeXmlString(node);
        file.Data = Encoding.UTF8.GetBytes(report);

        return package;
    }

    public static string MakeXmlString(XmlNode node)
    {
        // The byte[] pattern also covers a null result from MakeXmlData.
        return node is null ? null : (MakeXmlData(node) is byte[] data ? Encoding.UTF8.GetString(data) : null);
    }

    public static byte[] MakeXmlData(XmlNode node)
    {
        if (node is null)
        {
            return null;
        }

        using MemoryStream stream = new();
        // UTF8Encoding(false) writes no byte-order mark, so the string from MakeXmlString does not
        // begin with one. Output is indented one tab per level.
        using (XmlTextWriter writer = new(stream, new UTF8Encoding(false)) { Formatting = Formatting.Indented, Indentation = 1, IndentChar = '\t' })
        {
            // The whole owner document is written, not only the given node, so passing an inner
            // Exception node still serializes the full tree.
            node.OwnerDocument.WriteTo(writer);
        }

        // ToArray is read after the writer has closed the stream, which MemoryStream allows.
        return stream.ToArray();
    }

    /// <summary>
    /// Builds an Exception element for ex under parent, or under a new document whose root is
    /// Exceptions with version "2", and nests inner exceptions inside it recursively. Property
    /// values are read while the UI culture is en-US, so messages loaded from localized resources
    /// come out in English.
    /// </summary>
    public static XmlNode MakeXmlForException(XmlNode parent, Exception ex, NameValueCollection additionalInformation, bool isRoot)
    {
        CultureInfo cultureInfo = null;

        try
        {
            // The previous culture is kept only after the switch succeeds, so the finally block
            // restores it only when a switch took place.
            var previousCulture = CultureInfo.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("en-US");
            cultureInfo = previousCulture;

            // This check comes after the culture switch, but the finally block still restores the
            // culture when it throws.
            if (ex is null)
            {
                throw new ArgumentNullException(nameof(ex));
            }

            XmlDocument doc;
            if (parent is null)
            {
                doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                parent = doc.CreateElement("Exceptions");
                doc.AppendChild(parent);

                var version = doc.CreateAttribute("version");
                version.Value = "2";
                parent.Attributes.Append(version);
            }
            else
            {
                doc = parent.OwnerDocument;
            }

            var node = doc.CreateElement("Exception");
            XmlNode additional = null;

            var attr = doc.CreateAttribute("type");
            attr.Value = ex.GetType().FullName;
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute("id");
            // Each element gets a fresh random id, so two reports of the same exception differ in
            // this attribute.
            attr.Value = Guid.NewGuid().ToString("N");
            node.Attributes.Append(attr);

            // Each public instance property of the runtime type with a non-null value becomes a
            // child element named after it. InnerException is skipped here because it is handled
            // by the recursion below.
            foreach (PropertyInfo prop in ex.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.GetField))
            {
                if (prop.Name == "InnerException")
                {
                    continue;
                }

                object val = prop.GetValue(ex, null);
                if (val is not null)
                {
                    XmlNode item;
                    // A property named AdditionalInformation shares the element later filled from
                    // the additionalInformation argument.
                    if (prop.Name == "AdditionalInformation")
                    {
                        if (additional is null)
                        {
                            additional = doc.CreateElement("AdditionalInformation");
                        }
                        item = additional;
                    }
                    else
                    {
                        item = doc.CreateElement(prop.Name);
                    }

                    // NameValueCollection implements ICollection but not IDictionary, so it must
                    // be tested first; under the ICollection branch only its keys would be
                    // written. Strings do not implement ICollection and fall through to the last
                    // branch.
                    if (val is NameValueCollection nvc)
                    {
                        foreach (string key in nvc.Keys)
                        {
                            foreach (string value in nvc.GetValues(key))
                            {
                                var node3 = doc.CreateElement("Item");
                                attr = doc.CreateAttribute("key");
                                attr.Value = key;
                                node3.Attributes.Append(attr);
                                attr = doc.CreateAttribute("value");
                                attr.Value = value;
                                node3.Attributes.Append(attr);
                                item.AppendChild(node3);
                            }
                        }
                    }
                    else if (val is IDictionary dict)
                    {
                        foreach (DictionaryEntry de in dict)
                        {
                            var node3 = doc.CreateElement("Item");
                            attr = doc.CreateAttribute("key");
                            attr.Value = de.Key is null ? "" : de.Key.ToString();
                            node3.Attributes.Append(attr);
                            attr = doc.CreateAttribute("value");
                            attr.Value = de.Value is null ? "" : de.Value.ToString();
                            node3.Attributes.Append(attr);
                            item.AppendChild(node3);
                        }
                    }
                    else if (val is ICollection col)
                    {
                        foreach (object o in col)
                        {
                            var node3 = doc.CreateElement("Item");
                            attr = doc.CreateAttribute("value");
                            attr.Value = o is null ? "" : o.ToString();
                            node3.Attributes.Append(attr);
                            item.AppendChild(node3);
                        }
                    }
                    else
                    {
                        // A value whose text is empty adds no element, because continue skips the
                        // AppendChild below.
                        string text = val.ToString();
                        if (text is null || text.Length == 0)
                        {
                            continue;
                        }

                        // StackTrace may contain multi-line, so need CDATA
                        if (prop.Name == "StackTrace" || text.IndexOfAny(new char[] { '\r', '\n' }) > -1)
                        {
                            // Text containing a line break, or any StackTrace, goes into CDATA;
                            // single-line text becomes element content.
                            item.AppendChild(doc.CreateCDataSection(text));
                        }
                        else
                        {
                            item.InnerText = val.ToString();
                        }
                    }

                    node.AppendChild(item);
                }
            }

            // Keys starting with "#" lose the marker and get CDATA content, as does "Comments";
            // for example "#Log" holding "a\nb" becomes an Item with key "Log" and CDATA "a\nb".
            // Other keys get a value attribute.
            if (additionalInformation is not null)
            {
                if (additional is null)
                {
                    additional = doc.CreateElement("AdditionalInformation");
                }

                foreach (string key in additionalInformation.Keys)
                {
                    // Entries with a null key are skipped here, unlike in CopyNVC.
                    if (key is not null)
                    {
                        string[] values = additionalInformation.GetValues(key);

                        if (values is not null)
                        {
                            foreach (string val in values)
                            {
                                var item = doc.CreateElement("Item");
                                attr = doc.CreateAttribute("key");
                                attr.Value = key.StartsWith("#") ? key.Substring(1) : key;
                                item.Attributes.Append(attr);

                                if (key == "Comments" || key.StartsWith("#"))
                                {
                                    item.AppendChild(doc.CreateCDataSection(val));
                                }
                                else
                                {
                                    attr = doc.CreateAttribute("value");
                                    attr.Value = val;
                                    item.Attributes.Append(attr);
                                }

                                additional.AppendChild(item);
                            }
                        }
                    }
                }
            }

            // The ParentNode test keeps the element from being appended twice when it was already
            // added through the AdditionalInformation property, and an element with no items is
            // dropped.
            if (additional is not null && additional.ParentNode is null && additional.ChildNodes.Count > 0)
            {
                node.AppendChild(additional);
            }

            // Only the root call lists the loaded assemblies, sorted with AssemblyComparer.
            if (isRoot)
            {
                var asms = doc.CreateElement("Assemblies");
                try
                {
                    Assembly[] alist = AppDomain.CurrentDomain.GetAssemblies();
                    Array.Sort(alist, new AssemblyComparer());

                    foreach (Assembly asm in alist)
                    {
                        XmlNode asmNode = doc.CreateElement("Assembly");
                        try
                        {
                            // InnerXml parses the text as markup. Any error here or in the
                            // attributes below replaces this node's content with the error
                            // message.
                            asmNode.InnerXml = asm.FullName;
                            attr = doc.CreateAttribute("fileVersion");
                            attr.Value = TypeHelper.GetAssemblyVersion(asm).ToString();
                            asmNode.Attributes.Append(attr);

                            attr = doc.CreateAttribute("location");
                            if (asm.GlobalAssemblyCache)
                            {
                                attr.Value = "[GAC]";
                            }
                            else if (asm is not AssemblyBuilder)
                            {
                                attr.Value = asm.Location.Length > 0 && string.Compare("file://", 0, asm.CodeBase, 0, 7, ignoreCase: true, CultureInfo.InvariantCulture) is 0 ? asm.Location : asm.CodeBase;
                            }
                            else
                            {
                                attr.Value = "[DYNAMIC]";
                            }

                            asmNode.Attributes.Append(attr);

                            attr = doc.CreateAttribute("system");
                            string name = asm.FullName;
                            // Assemblies are flagged as system by name prefix only.
                            if (name.StartsWith("mscorlib") || name.StartsWith("System") || name.StartsWith("Microsoft.") || name.StartsWith("vshost"))
                            {
                                attr.Value = "true";
                            }
                            else
                            {
                                attr.Value = "false";
                            }

                            asmNode.Attributes.Append(attr);
                        }
                        catch (Exception e)
                        {
                            asmNode.InnerText = e.Message;
                        }

                        asms.AppendChild(asmNode);
                    }
                }
                catch (Exception e)
                {
                    // If listing assemblies fails entirely, the error message becomes the
                    // element's content.
                    asms.InnerXml = e.Message;
                }

                node.AppendChild(asms);
            }

            if (ex.InnerException is not null)
            {
                // Inner exceptions are nested inside this element with isRoot false and no
                // additional information, so the assembly list and the extra entries appear only
                // on the outermost exception.
                MakeXmlForException(node, ex.InnerException, null, isRoot: false);
            }

            // The node is attached to its parent only after all of its children are built.
            parent.AppendChild(node);
            return node;
        }
        finally
        {
            if (cultureInfo is not null)
            {
                // Restores the UI culture on every exit path, including exceptions.
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }
        }
    }

    /// <summary>
    /// Uses isRoot false, so no assembly list is written.
    /// </summary>
    public static XmlNode MakeXmlForException(XmlNode parent, Exception ex, NameValueCollection additionalInformation)
        => MakeXmlForException(parent, ex, additionalInformation, false);

    public static XmlNode MakeXmlForException(XmlNode parent, Exception ex)
        => MakeXmlForException(parent, ex, null);

    /// <summary>
    /// Starts a new document.
    /// </summary>
    public static XmlNode MakeXmlForException(Exception ex)
        => MakeXmlForException(null, ex, null);

    /// <summary>
    /// Lets a processor raise NeedAdditionalInfo again during processing, for example with
    /// isInteractive true. Unlike in Process, returned files replace package entries with the same
    /// path. The state must hold a "SecurePackage" entry.
    /// </summary>
    public static void RequestAdditionalInfo(Exception ex, NameValueCollection additionalInformation, Hashtable state, bool isInteractive)
    {
        if (EventHandler is not null)
        {
            var eventArgs = new AdditionalInfoEventArgs(additionalInformation, ex)
            {
                IsInteractive = isInteractive
            };

            EventHandler.Invoke(null, eventArgs);

            SecurePackage package = state["SecurePackage"] as SecurePackage;

            foreach (SecurePackageFile spf in eventArgs.Files)
            {
                var existing = package.Files[spf.Path];
                if (existing is not null)
                {
                    package.Files.Remove(existing);
                }

                package.Files.Add(spf);
            }
        }
    }

    /// <summary>
    /// Copies the desktop window into a GDI bitmap and converts it to a Bitmap, returning null on
    /// any failure. The size comes from the desktop window rectangle; for example, a rect from
    /// (0,0) to (1920,1080) gives 1920 by 1080.
    /// </summary>
    public static Bitmap GetScreenShot()
    {
        try
        {
            nint hDeskTopWnd = User32.GetDesktopWindow();
            nint hDesktopDC = User32.GetWindowDC(hDeskTopWnd);

            User32.RECT rect = new();
            _ = User32.GetWindowRect(hDeskTopWnd, ref rect);

            int width = rect.right - rect.left, height = rect.bottom - rect.top;
            nint target = GDI32.CreateCompatibleDC(hDesktopDC);
            nint hBmp = GDI32.CreateCompatibleBitmap(hDesktopDC, width, height);
            // The bitmap is selected into the memory DC so BitBlt draws into it, and the old
            // object is selected back before DeleteDC, as GDI requires.
            nint pOld = GDI32.SelectObject(target, hBmp);
            _ = GDI32.BitBlt(target, 0, 0, width, height, hDesktopDC, 0, 0, GDI32.SRCCOPY);
            _ = GDI32.SelectObject(target, pOld);
            _ = GDI32.DeleteDC(target);
            _ = User32.ReleaseDC(hDeskTopWnd, hDesktopDC);

            // FromHbitmap creates a GDI+ bitmap from the handle, so the GDI bitmap can be deleted
            // right after.
            var bmp = Image.FromHbitmap(hBmp);
            _ = GDI32.DeleteObject(hBmp);

            return bmp as Bitmap;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// P/Invoke declarations for the user32 window and device-context calls used by GetScreenShot.
    /// </summary>
    private class User32
    {
        [DllImport("user32", EntryPoint = "GetDesktopWindow", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern nint GetDesktopWindow();

        [DllImport("user32", EntryPoint = "GetWindowDC", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern nint GetWindowDC(nint hWnd);

        [DllImport("user32", EntryPoint = "ReleaseDC", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern nint ReleaseDC(nint hWnd, nint hDC);

        [DllImport("user32", EntryPoint = "GetWindowRect", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern nint GetWindowRect(nint hWnd, ref RECT rect);

        /// <summary>
        /// The field order must match the Win32 RECT layout: left, top, right, bottom.
        /// </summary>
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
    }

    /// <summary>
    /// P/Invoke declarations for the gdi32 calls used to create, copy and free the screenshot
    /// bitmap.
    /// </summary>
    private class GDI32
    {
        /// <summary>
        /// Raster operation passed to BitBlt to copy source pixels straight to the destination.
        /// </summary>
        public const int SRCCOPY = 0x00CC0020;

        [DllImport("gdi32", EntryPoint = "BitBlt", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool BitBlt(nint hObject, int nXDest, int nYDest, int nWidth, int nHeight, nint hObjectSource, int nXSrc, int nYSrc, int dwRop);

        [DllImport("gdi32", EntryPoint = "CreateCompatibleBitmap", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern nint CreateCompatibleBitmap(nint hDC, int nWidth, int nHeight);

        [DllImport("gdi32", EntryPoint = "CreateCompatibleDC", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern nint CreateCompatibleDC(nint hDC);

        [DllImport("gdi32", EntryPoint = "DeleteDC", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool DeleteDC(nint hDC);

        [DllImport("gdi32", EntryPoint = "DeleteObject", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool DeleteObject(nint hObject);

        [DllImport("gdi32", EntryPoint = "SelectObject", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern nint SelectObject(nint hDC, nint hObject);
    }

    /// <summary>
    /// Orders assemblies for the report by simple name, then version, then those without a KeyPair
    /// first, then CodeBase. A null assembly or CodeBase sorts before a non-null one.
    /// </summary>
    private class AssemblyComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            if (x is null)
            {
                return y is null ? 0 : -1;
            }

            if (y is null)
            {
                return 1;
            }

            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            Assembly xAssembly = x as Assembly;
            Assembly yAssembly = y as Assembly;
            AssemblyName xName = xAssembly.GetName();
            AssemblyName yName = yAssembly.GetName();

            int val = xName.Name.CompareTo(yName.Name);
            if (val != 0)
            {
                return val;
            }

            val = xName.Version.CompareTo(yName.Version);
            if (val != 0)
            {
                return val;
            }

            if (xName.KeyPair is null && yName.KeyPair is not null)
            {
                return -1;
            }
            else if (xName.KeyPair is not null && yName.KeyPair is null)
            {
                return 1;
            }

            string codeX = xName.CodeBase;
            string codeY = yName.CodeBase;

            if (codeX is null)
            {
                return codeY is null ? 0 : -1;
            }

            if (codeY is null)
            {
                return 1;
            }

            return codeX.CompareTo(codeY);
        }
    }


    /// <summary>
    /// Produces "TypeName: message", followed by a tab-indented DetailedMessage line when one is
    /// present. An inner exception follows after " ---&gt; " and is closed by "--- EOE ---", and
    /// the stack trace comes last. For example, an InvalidOperationException "x" wrapping an
    /// ArgumentException "y" starts "InvalidOperationException: x ---&gt; ArgumentException: y".
    /// </summary>
    public static string FormatException(Exception ex, bool debugMode)
    {
        if (ex is null)
        {
            return null;
        }

        StringBuilder sb = new();

        string message = ex.GetType().Name;

        if (ex.Message is not null && ex.Message.Length > 0)
        {
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1}", message, ex.Message);
        }
        else
        {
            sb.Append(message);
        }

        Type type = ex.GetType();
        // Any exception type with a DetailedMessage property contributes it, but only when the
        // value is a non-empty string.
        if (type.GetProperty("DetailedMessage") is PropertyInfo pi)
        {
            if (pi.GetValue(ex, null) is string detail && detail.Length > 0)
            {
                sb.Append(Environment.NewLine);
                sb.Append('\t');
                sb.Append(detail);
            }
        }

        if (ex.InnerException is not null)
        {
            sb.Append(" ---> ");
            sb.Append(FormatException(ex.InnerException));
            sb.Append(Environment.NewLine);
            sb.Append("   --- EOE ---");
            sb.Append(Environment.NewLine);
        }

        // The stack trace is null for exceptions that were never thrown, such as the one built in
        // GenerateSystemReport.
        if (ex.StackTrace is not null)
        {
            sb.Append(Environment.NewLine);
            sb.Append(FormatStackTrace(ex, debugMode));
        }

        return sb.ToString();
    }

    public static string FormatException(Exception ex)
        => FormatException(ex, DebugMode);

    /// <summary>
    /// When debugMode is off, ex.StackTrace is returned unchanged and may be null. When it is on,
    /// each frame is rebuilt from a StackTrace that reads file information.
    /// </summary>
    public static string FormatStackTrace(Exception ex, bool debugMode)
    {
        if (debugMode)
        {
            const string lineFormat = "{0}({1},{2}): {3} ";
            StackTrace trace = new(ex, true);

            string lineEnd = Environment.NewLine;

            StringBuilder sb = new(255);
            for (int i = 0; i < trace.FrameCount; i++)
            {
                StackFrame frame = trace.GetFrame(i);
                _ = sb.Append("    ");

                // An IL offset of -1 means the position is unknown. A file prefix is written only
                // when the offset is known and a file name is available.
                if (frame.GetILOffset() != -1)
                {
                    string filename = null;
                    try
                    {
                        // A SecurityException leaves the file name null, so the frame is printed
                        // without a location.
                        filename = frame.GetFileName();
                    }
                    catch (SecurityException)
                    {
                    }

                    if (filename is not null)
                    {
                        sb.AppendFormat(CultureInfo.InvariantCulture, lineFormat, filename, frame.GetFileLineNumber(), frame.GetFileColumnNumber() - 1, ex.Message);
                    }
                }

                MethodBase method = frame.GetMethod();
                Type type = method.DeclaringType;
                string s;

                // DeclaringType is null for global methods, which are printed by name only.
                if (type is not null)
                {
                    s = type.Namespace;
                    if (s is not null)
                    {
                        sb.Append(s);
                        // An empty namespace adds no dot.
                        if (s.Length > 0)
                        {
                            sb.Append(".");
                        }
                    }
                    sb.Append(type.Name);
                    sb.Append(".");
                }

                sb.Append(method.Name);
                if (method is MethodInfo && ((MethodInfo)method).IsGenericMethod)
                {
                    Type[] typeParameters = ((MethodInfo)method).GetGenericArguments();
                    sb.Append("<");
                    // Generic arguments are listed by simple name, for example "Map<T,U>".
                    for (int j = 0, l = 0; j < typeParameters.Length; j++)
                    {
                        if (l++ > 0)
                        {
                            sb.Append(",");
                        }
                        sb.Append(typeParameters[j].Name);
                    }
                    sb.Append(">");
                }

                sb.Append("(");
                ParameterInfo[] parameters = method.GetParameters();

                for (int j = 0; j < parameters.Length; j++)
                {
                    string typeText = "<UnknownType>";
                    if (parameters[j].ParameterType is not null)
                    {
                        typeText = parameters[j].ParameterType.Name;
                    }
                    // Parameters are written as type name and parameter name, for example
                    // "Run(String path, Int32 count)".
                    sb.Append((j > 0 ? ", " : "") + typeText + " " + parameters[j].Name);
                }

                sb.Append(")");

                // No line break follows the last frame.
                if (i != trace.FrameCount - 1)
                {
                    sb.Append(lineEnd);
                }
            }

            return sb.ToString();
        }

        return ex.StackTrace;
    }

    public static string FormatStackTrace(Exception ex)
        => FormatStackTrace(ex, DebugMode);

    /// <summary>
    /// Builds settings from the "exceptionManagement" section, starting from the parent settings
    /// when they exist. Root attributes are parsed with XmlConvert.ToBoolean, which accepts "true",
    /// "false", "1" and "0", and any other root attribute throws.
    /// </summary>
    public object Create(object parent, object configContext, XmlNode section)
    {
        ExceptionConfigSettings config = parent as ExceptionConfigSettings ?? new ExceptionConfigSettings();

        if (section is null)
        {
            return config;
        }

        // parse the attributes on the element
        foreach (XmlAttribute attribute in section.Attributes)
        {
            switch (attribute.LocalName)
            {
                case "enabled":
                    config._enabled = XmlConvert.ToBoolean(section.Attributes["enabled"].Value);
                    break;
                case "debugMode":
                    config._debugMode = XmlConvert.ToBoolean(section.Attributes["debugMode"].Value);
                    break;
                case "getScreenShot":
                    config._getScreenShot = XmlConvert.ToBoolean(section.Attributes["getScreenShot"].Value);
                    break;
                default:
                    throw new ConfigurationErrorsException(SR.GetString("E_UnknownConfigurationAttribute", attribute.LocalName, "exceptionManagement"), section);
            }
        }

        // parse all of the child sections into the corresponding inner data objects
        XmlNode node;
        foreach (XmlNode child in section.ChildNodes)
        {
            // Only child elements named "processor" are read; every other child node is ignored.
            if (child.Name == "processor")
            {
                ProcessorConfigSettings pc = new();
                // RemoveNamedItem takes each known attribute out of the node, so the loop at the
                // end sees only the remaining attributes as configuration values; that loop must
                // stay after these removals.
                if ((node = child.Attributes.RemoveNamedItem("key")) is not null)
                {
                    pc._key = node.Value.Trim();
                }
                if ((node = child.Attributes.RemoveNamedItem("enabled")) is not null)
                {
                    pc._enabled = XmlConvert.ToBoolean(node.Value);
                }
                if ((node = child.Attributes.RemoveNamedItem("getScreenShot")) is not null)
                {
                    pc._getScreenShot = XmlConvert.ToBoolean(node.Value);
                }

                if ((node = child.Attributes.RemoveNamedItem("type")) is not null)
                {
                    // The type is resolved as written, then prefixed with this namespace, then
                    // also with "ExceptionProcessor" appended, ignoring case. For example,
                    // type="XmlLog" resolves to XmlLogExceptionProcessor in this namespace.
                    pc._type = Type.GetType(node.Value.Trim(), false, true);
                    if (pc._type is null)
                    {
                        pc._type = Type.GetType(GetType().Namespace + '.' + node.Value.Trim(), false, true);
                    }
                    if (pc._type is null)
                    {
                        pc._type = Type.GetType(GetType().Namespace + '.' + node.Value.Trim() + "ExceptionProcessor", false, true);
                    }
                    if (pc._type is null)
                    {
                        throw new ConfigurationErrorsException(SR.GetString("E_InvalidConfigurationProcessor", node.Value), section);
                    }
                }
                else
                {
                    // A processor element with no type attribute uses DefaultExceptionProcessor.
                    pc._type = typeof(DefaultExceptionProcessor);
                }

                // Activator needs a public parameterless constructor, and the as cast yields null
                // when the type does not implement IExceptionProcessor.
                pc._processor = Activator.CreateInstance(pc._type) as IExceptionProcessor;

                // the rest of the attributes are just setting config values
                foreach (XmlNode att in child.Attributes)
                {
                    // Each remaining attribute becomes a trimmed configuration value; for example,
                    // path=" logs " is stored as path=logs and copied for each call to Process.
                    pc._configValues.Add(att.Name, att.Value.Trim());
                }

                // Hashtable.Add throws on a duplicate key, so two processor elements with the same
                // key make the section fail to load.
                config._processors.Add(pc._key, pc);
            }
        }

        return config;
    }
}
