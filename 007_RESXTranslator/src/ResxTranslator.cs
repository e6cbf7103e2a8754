/*
 * Translates the string entries of a RESX document through the Microsoft Translator HTTP API, one
 * entry at a time. Translate loads the XML and walks each data element directly under the root. It
 * sends each translatable value to the service and writes the result back into the same loaded
 * document, which it returns and hands to the Completed event. Progress is reported through
 * TranslatingResource and TranslatedResource and failures through Error. A Cancel on the progress
 * events or a call to Stop sets a shared stop flag that ends the loop. TranslateAsync runs the
 * same work on a new thread, so its caller gets the document only through Completed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace RESX_Translator
{
    internal delegate void TranslationEventHandler(object sender, TranslationEventArgs e);
    internal delegate void TranslationErrorEventHandler(object sender, TranslationErrorEventArgs e);

    internal class ResxTranslator
    {
        private const string TranslateRootUri = "http://api.microsofttranslator.com/V2/Http.svc/Translate";
        /// <summary>
        /// The translation service's address: the RESX_TRANSLATOR_SERVICE environment setting when
        /// set, else TranslateRootUri.
        /// </summary>
        private static readonly string ServiceUri = Environment.GetEnvironmentVariable("RESX_TRANSLATOR_SERVICE") ?? TranslateRootUri;
        /// <summary>
        /// Shared by the RESX load and the service response: a document that contains a DTD makes
        /// the reader throw instead of processing it, and whitespace-only nodes are dropped.
        /// </summary>
        private static readonly XmlReaderSettings SafeXmlSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, IgnoreWhitespace = true };
        /// <summary>
        /// Matches only single-digit placeholders, {0} to {9}; forms such as {10} or {0:N2} are not
        /// matched and get no fix-up.
        /// </summary>
        private Regex _formatMatcher = new Regex(@"{\d}");
        private readonly string _appId;
        /// <summary>
        /// Set by Stop or by any cancelled progress event and checked before each entry; it stays
        /// set until the next Translate call clears it.
        /// </summary>
        private bool _stop;
        private int _total;
        /// <summary>
        /// Starts at _total and drops by one for each skipped entry, and for each translated entry
        /// just before its service call, so events see how many entries have not yet been started.
        /// </summary>
        private int _remaining;
        private string _targetLanguage;
        private string _fromLanguage;
        private bool _async;
        private int _queued;

        public ResxTranslator(string appId)
        {
            _appId = appId;
        }

        public bool Stopped
        {
            get { return _stop; }
        }

        public event TranslationEventHandler TranslatingResource;
        public event TranslationEventHandler TranslatedResource;
        public event TranslationEventHandler Completed;
        public event TranslationErrorEventHandler Error;

        private bool OnTranslatingResource(string name, XDocument translated)
        {
            return InvokeTranslationEvent(name, _total, _remaining, translated, TranslatingResource);
        }

        private bool OnTranslatedResource(string name, XDocument translated)
        {
            return InvokeTranslationEvent(name, _total, _remaining, translated, TranslatedResource);
        }

        /// <summary>
        /// Opens the file with its encoding detected from the byte order mark, and closes it once
        /// translation has finished.
        /// </summary>
        public XDocument Translate(string resxSource, string fromLanguage, string targetLanguage)
        {
            using(var reader = new StreamReader(resxSource, true))
                return Translate(reader, fromLanguage, targetLanguage);
        }

        public XDocument Translate(TextReader resxSource, string fromLanguage, string targetLanguage)
        {
            // Reset for another run.
            _stop = false;

            // Load the document...
            XDocument doc;
            using (var xmlReader = XmlReader.Create(resxSource, SafeXmlSettings))
                doc = XDocument.Load(xmlReader);

            // Find the "root" node.
            var datas = doc.Root.Elements("data");
            // Count enumerates the lazy data sequence once, and the foreach below enumerates it
            // again.
            _total = datas.Count();
            _remaining = _total;
            _fromLanguage = fromLanguage;
            _targetLanguage = targetLanguage;

            // Loop over all the data nodes...
            foreach (var data in datas)
            {
                // Abort?
                if (_stop)
                    break;

                // See if this has a translatable data...
                var nameAttr = data.Attribute("name");
                var value = data.Element("value");

                // An entry is translated only when it has a name, a value child and no type
                // attribute; in RESX a type attribute marks non-string resources such as images,
                // whose values must stay untouched.
                if (nameAttr != null && value != null && data.Attribute("type") == null)
                {
                    // Translate this element.
                    TranslateResource(nameAttr, value);
                }
                else
                    Interlocked.Decrement(ref _remaining);
            }

            // Wait for threads to finish.
            if (_async)
            {
                // Polls every 100 ms for as long as the _queued counter is positive.
                while (_queued > 0)
                    Thread.Sleep(100);
            }
            
            // Raised after the loop, including after a stopped run, with zero remaining and the
            // whole document.
            InvokeTranslationEvent(null, _total, 0, doc, Completed);
            return doc;
        }
        
        public void TranslateAsync(string resxSource, string fromLanguage, string targetLanguage)
        {
            _async = true;

            // The return value of Translate is discarded, so the only output is the Completed
            // event. Its handlers run on this worker thread, not on the caller's thread.
            var thread = new Thread(o => Translate(resxSource, fromLanguage, targetLanguage));
            thread.Start();
        }

        public void TranslateAsync(TextReader resxSource, string fromLanguage, string targetLanguage)
        {
            _async = true;

            var thread = new Thread(o => Translate(resxSource, fromLanguage, targetLanguage));
            thread.Start();
        }

        public void Stop()
        {
            // Only sets the flag: the entry in progress finishes, and the loop stops before the
            // next one.
            _stop = true;
        }

        private void TranslateResource(XAttribute name, XElement value)
        {
            TranslateResourceImp(name, value);
        }

        private void TranslateResourceImp(XAttribute name, XElement value)
        {
            try
            {
                if (_stop)
                    return;
                
                // Notify the listeners that we are about to translate
                if (OnTranslatingResource(name.Value, null))
                    return;

                // We we translated by now.
                Interlocked.Decrement(ref _remaining);

                // Do the actual translation.
                value.Value = TranslateString(value.Value);

                OnTranslatedResource(name.Value, null);
            }
            catch (Exception ex)
            {
                // With no Error handler, the exception is swallowed and the entry keeps its source
                // text.
                if (Error == null)
                    return;

                var args = new TranslationErrorEventArgs {Exception = ex};
                Error(this, args);

                // Unless the handler cancels, the same entry is sent again. This repeats for as
                // long as the call keeps failing and the handler does not cancel.
                if (!args.Cancel)
                    TranslateResource(name, value);  // Try again...
            }
            finally
            {
                Interlocked.Decrement(ref _queued);
            }
        }

        private string TranslateString(string value)
        {
            // Naive implementation, just going to use the REST API.
            // Format: http://api.microsofttranslator.com/V2/Http.svc/Translate?appId={appId}&contentType=text/html&from={from}&to={to}&text={text}
            string uri = string.Format("{0}?appId={1}&contentType=text/html&from={2}&to={3}&text={4}", 
                ServiceUri, _appId, _fromLanguage, _targetLanguage, 
                Uri.EscapeDataString(value));

            XDocument xmlResult;
            // XmlReader.Create with a URI string performs the HTTP GET itself, and the translated
            // text is the root element's value. Network and XML errors propagate to the catch in
            // TranslateResourceImp.
            using (var xmlReader = XmlReader.Create(uri, SafeXmlSettings))
                xmlResult = XDocument.Load(xmlReader);

            // Fix bad translations for format placeholders.
            // For example: 'clients - {0} English' becomes 'clients - English {0}' unless you fix it up.
            var fixedUp = FixupFormatPlaceholders(value, xmlResult.Root.Value);
            return fixedUp;
        }

        /// <summary>
        /// Handles each source placeholder that does not appear verbatim in the translation. It
        /// looks for the placeholder's digit followed by '}', for example "0}" for "{0}". It writes
        /// the full placeholder over the two characters found there, then deletes the last '}' in
        /// the string. With no placeholders in the source, or with all of them present, the
        /// translation comes back unchanged.
        /// </summary>
        private string FixupFormatPlaceholders(string value, string translated)
        {
            var matches = _formatMatcher.Matches(value);

            foreach(Match m in matches)
            {
                // Got a match, see if it exists in the translated string.
                if (translated.IndexOf(m.Value) <= -1)
                {
                    // It doesn't, not exactly, find it's position.
                    var pos = translated.IndexOf(m.Value.Substring(1));
                    if (pos != -1)
                    {
                        // Find the closing bracket.
                        var close = translated.IndexOf('}', pos);
                        if (close != -1)
                        {
                            // Replace this found position with our own.
                            translated = translated.Substring(0, pos) + m.Value + translated.Substring(pos + m.Value.Length - 1);

                            // Now find the last closing and remove it.
                            pos = translated.LastIndexOf('}');
                            translated = translated.Substring(0, pos) + translated.Substring(pos + 1);
                        }
                    }
                }
            }

            return translated;
        }

        private bool InvokeTranslationEvent(string name, int total, int remaining, XDocument translated, TranslationEventHandler handler)
        {
            // With no subscribers there is no cancel, so the run continues.
            if (handler == null)
                return false;

            var args = new TranslationEventArgs {ResourceName = name, TotalResources = total, ResourcesRemaining = remaining, TranslatedDocument = translated};
            handler(this, args);

            // We got the cancel...
            _stop |= args.Cancel;
            return args.Cancel;
        }
    }

    /// <summary>
    /// Cancel, inherited from CancelEventArgs, lets a handler stop the run. The per-resource events
    /// pass a null TranslatedDocument, and only Completed fills it.
    /// </summary>
    internal class TranslationEventArgs : System.ComponentModel.CancelEventArgs
    {
        public int TotalResources { get; set; }
        public int ResourcesRemaining { get; set; }
        public string ResourceName { get; set; }
        public XDocument TranslatedDocument { get; set; }
    }

    /// <summary>
    /// Setting Cancel gives up on the failing entry instead of retrying it; because it does not set
    /// the stop flag, the loop goes on to the next entry.
    /// </summary>
    internal class TranslationErrorEventArgs : System.ComponentModel.CancelEventArgs
    {
        public Exception Exception { get; set; }
    }
}
