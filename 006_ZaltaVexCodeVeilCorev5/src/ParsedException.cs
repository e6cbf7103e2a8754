using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Schema;
using System.IO.Compression;
using Elrora.Shared;
namespace ZaltaVex.CodeVeil.Core.v5 {
    // ///////////////////////////////////////////////////////////////////////
    // 
    // 	Classes
    // 

    public sealed class ParsedException
	{
        /// <summary>
        /// Unparsed report as given to Parse; it is set on the outer object only, and the inner
        /// objects built in ParseText leave it null.
        /// </summary>
        internal string originalText;      // The original text
        /// <summary>
        /// Next level of the chain built from the " ---&gt; " pieces; null at the innermost level.
        /// </summary>
        internal ParsedException innerError;
        internal string rawMessage;
        /// <summary>
        /// Set only when TranslateMessage finds a type for the message prefix, so TranslatedMessage
        /// falls back to rawMessage otherwise.
        /// </summary>
        internal string translatedText;
        /// <summary>
        /// Set by Translate and cleared by ParseText; ToString returns the plain original text
        /// until it is set.
        /// </summary>
        internal bool translated;
        /// <summary>
        /// Word that opens each stack line, such as "at". Parsing compares it with the start of
        /// each line and uses its length to cut it off.
        /// </summary>
        internal string atWordName;
        /// <summary>
        /// Holds the stack lines of this level only; lines after a "---" marker go to the inner
        /// exception.
        /// </summary>
        internal readonly List<ParsedStackLine> stackLines = new List<ParsedStackLine>();

        ParsedException()
        {
        }

        ParsedException(string originalText, string atWord)
        {
            this.originalText = originalText;
            this.atWordName = atWord;
        }

        // ///////////////////////////////////////////////////////////////////////
        // 
        // 	Properties
        // 

        public string OriginalText
        {
            get
            {
                return this.originalText;
            }
        }

        public ParsedException InnerException
        {
            get
            {
                return this.innerError;
            }
        }

        public string Message
        {
            get
            {
                return this.rawMessage;
            }
        }

        public string TranslatedMessage
        {
            get
            {
                return this.translatedText ?? this.rawMessage;
            }
        }

        public bool IsTranslated
        {
            get
            {
                return this.translated;
            }
        }

        /// <summary>
        /// True only after Translate, and only when one of this level's own stack lines matched
        /// just a type; inner exceptions are not consulted.
        /// </summary>
        public bool IsPartiallyTranslated
        {
            get
            {
                if (!this.translated)
                   return false;
                foreach (ParsedStackLine line in this.stackLines)
                    if (line.IsPartiallyTranslated)
                        return true;
                return false;
            }
        }

        public string AtWord
        {
            get
            {
                return this.atWordName ?? "at";
            }
        }

        public IList<ParsedStackLine> Stack
        {   
            get
            {
                // Read-only wrapper over the live list, so callers see a later reparse but cannot
                // add lines themselves.
                return this.stackLines.AsReadOnly();
            }
        }

        // ///////////////////////////////////////////////////////////////////////
        // 
        // 	Methods
        // 

		public void Translate(ProjectMap map, DateTime fromDate, DateTime toDate)
		{
			if (map == null)
				throw new ArgumentNullException("map");
			
			// Set before any lookup, so ToString switches to the rebuilt text even when the map
			// matches nothing.
			this.translated = true;

			// Translate the exception message

			this.TranslateMessage(map, fromDate, toDate);

            // Translate inner exceptions

            if (this.innerError != null)
                this.innerError.Translate(map, fromDate, toDate);
            
            // Translate stack lines

			foreach (ParsedStackLine line in this.stackLines)
				line.TranslateLine(this, map, fromDate, toDate);
		}

        void TranslateMessage(ProjectMap map, DateTime from, DateTime to)
        {
            if (this.rawMessage == null || this.rawMessage.Length <= 0)
                return;

            int index = this.rawMessage.IndexOf(':');
            if (index <= -1)
                return;

            string typename = this.rawMessage.Substring(0, index);
            ObfuscationMapEntry[] entries = map.GetByName(typename, ObfuscationMapEntryTypes.TypeMask, true, false, from, to);

            if (entries != null && entries.Length >= 1)
                this.translatedText = this.rawMessage.Replace(typename, entries[0].FullValue);
        }

        public void Translate(ProjectMap map)
        {
            // MinValue for both dates makes the range lookups search every batch.
            this.Translate(map, DateTime.MinValue, DateTime.MinValue);
        }

        /// <summary>
        /// Rebuilds the report: the messages of the whole chain on one line joined by " ---&gt; ",
        /// then each level's stack lines written with the literal "at" rather than AtWord, with an
        /// end-of-inner-trace line between levels. Returns null before Translate has run.
        /// </summary>
        public string GetTranslatedText()
		{
			if (!this.translated)
				return null;

			StringBuilder translated = new StringBuilder(this.originalText.Length);

            for (ParsedException ex = this; ex != null; ex = ex.InnerException)
            {
                if (translated.Length > 0)
                    translated.Append(" ---> ");

                translated.Append(ex.TranslatedMessage);
            }

            translated.Append(Environment.NewLine);

            for (ParsedException ex = this; ex != null; ex = ex.InnerException)
            {
                foreach (ParsedStackLine line in ex.Stack)
                {
                    translated.Append("\tat ");
                    translated.Append(line.TranslatedText);
                    // A line with three candidate entries gets " (+2 more)" after the chosen one.
                    if (line.Translations.Count > 1)
                        translated.AppendFormat(" (+{0} more)", line.Translations.Count - 1);

                    // An asterisk marks a line where only the declaring type could be resolved.
                    if (line.IsPartiallyTranslated)
                        translated.Append("*");

                    translated.Append(Environment.NewLine);
                }

                // Stops here so that no separator follows the innermost level.
                if (ex.InnerException == null)
                    break;

                translated.Append(" --- End of inner exception stack trace ---");
                translated.Append(Environment.NewLine);
            }

			return translated.ToString();
		}

        /// <summary>
        /// Resets all parse and translation state first, so calling it again on the same object
        /// rebuilds everything from originalText alone.
        /// </summary>
        void ParseText()
        {
            this.translated = false;
            this.translatedText = null;
            this.innerError = null;
            this.stackLines.Clear();

            StringBuilder sb = new StringBuilder(this.originalText);
            AsciiSanitizer.ReplaceNonAsciiChars(sb);
            // Tokens are cut at carriage returns only, so the text is expected to use CR or CRLF
            // line ends.
            StringTokenizer st = new StringTokenizer(sb.ToString(), new char[] { '\r' });
            sb.Length = 0;
            st.QuoteChar = '\0';
            st.IncludeEmptyTokens = false;
            st.TrimTokens = true;
            int skippedLines = 0;
            // Tracks which level of the chain receives stack lines; starts at the outer object.
            ParsedException activeErrorGroup = this;

            // Add message, inner exceptions, and stack lines to the clean text.

            while (st.HasMoreTokens)
            {
                // The first line that starts with the at-word ends the message part.
                if (st.Starts(this.atWordName, false, true))
                    break;	// We've reached a line in the stack trace.  We're done.

                // Tokens for which the tokenizer reports no lines read are counted rather than
                // kept. Before the next kept token they are replayed as line breaks, one more than
                // the count, so two held tokens give three NewLines.
                if (st.LinesRead == 0)
                {
                    skippedLines++;
                    continue;
                }

                if (skippedLines > 0)
                {
                    sb.Append(Environment.NewLine);
                    for (; skippedLines > 0; skippedLines--)
                        sb.Append(Environment.NewLine);
                }

                sb.Append(st.Content);
            }

            // Split the error messages, if any, into multiple ParsedException
            // objects, one for each inner exception.  Set the text of each to
            // the message.

            int pos = 0;
            // Messages are separated by " ---> ", so "A ---> B ---> C" puts A on this object, B as
            // its inner exception and C as B's inner exception.
            string[] errors = sb.ToString().Split(new string[] { " ---> " }, StringSplitOptions.RemoveEmptyEntries);
            activeErrorGroup.rawMessage = errors[pos++];
            while (pos < errors.Length)
            {
                ParsedException ex = new ParsedException();
                ex.rawMessage = errors[pos++];
                activeErrorGroup.innerError = ex;
                activeErrorGroup = ex;
            }
            // Reset so that stack lines are filed from the outer level downward, the same order in
            // which GetTranslatedText writes them.
            activeErrorGroup = this;

            // Parse each line of the stack trace into a ParsedStackLine object

            if (!st.End())
            {
                do
                {
                    st.Move();
                    // Lines without the at-word are ignored, except a "---" line, the
                    // end-of-inner-trace marker, which moves filing on to the next inner level.
                    if (!st.Starts(this.atWordName))
                    {
                        if (st.Starts("---"))
                            activeErrorGroup = activeErrorGroup.InnerException;

                        continue;
                    }

                    // The offset is the at-word length plus one, 3 for "at", which skips the word
                    // and the separator after it and leaves just the frame text.
                    string text = st.Substring(this.atWordName.Length + 1);

                    ParsedStackLine line = new ParsedStackLine(text);

                    activeErrorGroup.stackLines.Add(line);
                }
                while (st.HasMoreTokens);
            }
        }

        /// <summary>
        /// Takes the stack-line word from the first token of the second non-empty line, so "   at
        /// A.B()" gives "at". Falls back to "at" for empty text, single-line text or a second line
        /// made only of spaces.
        /// </summary>
        static string GetAtWord(string exceptionText)
        {
            if (exceptionText == null || exceptionText.Length == 0)
                return "at";

            string[] lines = exceptionText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            if (lines.Length > 1)
            {
                string[] tokens = lines[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                if (tokens.Length > 0)
                    return tokens[0];
            }

            return "at";
        }

        /// <summary>
        /// Empty text is rejected like null; a null atWord is derived with GetAtWord before the
        /// text is parsed.
        /// </summary>
        public static ParsedException Parse(string exceptionText, string atWord)
        {
            if (exceptionText == null || exceptionText.Length == 0)
                throw new ArgumentNullException("exceptionText");
            
            ParsedException ex = new ParsedException(exceptionText, atWord ?? GetAtWord(exceptionText));
            ex.ParseText();
            return ex;
        }

        public static ParsedException Parse(string exceptionText)
        {
            return Parse(exceptionText, null);
        }

        /// <summary>
        /// Returns the input text until Translate has run, and the rebuilt report after that.
        /// </summary>
        public override string ToString()
        {
            if (!this.translated)
                return this.originalText;
            else
                return this.GetTranslatedText();
        }
    }

    /// <summary>
    /// One frame of a parsed stack trace: it keeps the frame text and the map entries that
    /// TranslateLine found for it, and renders the preferred entry.
    /// </summary>
    public sealed class ParsedStackLine
    {
	    internal readonly string originalText;
	    /// <summary>
	    /// Candidates gathered by the last TranslateLine call; the list is cleared at the start of
	    /// each call.
	    /// </summary>
	    internal readonly List<ObfuscationMapEntry> entries = new List<ObfuscationMapEntry>();
		/// <summary>
		/// True when a type matched but none of its members did; cleared again when any method
		/// candidate survives deduplication.
		/// </summary>
		internal bool hasPartialTranslation = false;

	    internal ParsedStackLine(string originalText)
	    {
		    this.originalText = originalText;
	    }

		public string OriginalText
		{
			get
			{
				return this.originalText;
			}
		}

		public bool IsPartiallyTranslated
		{
			get
			{
				return this.hasPartialTranslation;
			}
		}

		public string TranslatedText
		{
			get
			{
				if (this.entries.Count == 0)
					return this.originalText;

				ObfuscationMapEntry entry = this.BestTranslation;
                MethodObfuscationMapEntry me = entry as MethodObfuscationMapEntry;
				if (me != null)
					return me.GetSignature(true, false, true);

				TypeObfuscationMapEntry te = entry as TypeObfuscationMapEntry;
                return te.FullValue + this.originalText.Substring(te.FullObfuscatedValue.Length);
            }
		}

		/// <summary>
		/// Prefers the first method entry; otherwise takes the first entry, which yields null if
		/// that entry is not a type entry.
		/// </summary>
		public ObfuscationMapEntry BestTranslation
		{
			get
			{
				if (this.entries.Count == 0)
					return null;

				foreach (ObfuscationMapEntry entry in this.entries)
				{
                    MethodObfuscationMapEntry me = entry as MethodObfuscationMapEntry;
                    if (me != null)
						return me;
                }

                return this.entries[0] as TypeObfuscationMapEntry;
			}
        }

        public IList<ObfuscationMapEntry> Translations
        {
            get
            {
                return this.entries.AsReadOnly();
            }
        }

        public override string ToString()
        {
            return this.TranslatedText;
        }
    
        // ///////////////////////////////////////////////////////////////////////
	    // 
	    // 	Methods
	    // 

	    internal void TranslateLine(ParsedException exception, ProjectMap map, DateTime fromDate, DateTime toDate)
	    {
			this.entries.Clear();
			this.hasPartialTranslation = false;

            string cleanName = this.originalText;

            // A set fromDate with an unset toDate selects the single-batch lookup for that exact
            // date; every other combination, including both unset, uses the range lookup.
            if (fromDate == DateTime.MinValue || toDate != DateTime.MinValue)
                this.TranslateFuzzy(map, cleanName, fromDate, toDate);
            else
                this.TranslateFuzzy(map, cleanName, fromDate);
	    }

        /// <summary>
        /// Collects one candidate from each matching map in the date range. A method match is kept
        /// as it is. A type match is refined by asking that type entry's own map for a method or
        /// property with the same text, and only when that fails is the type itself kept and the
        /// line flagged partial. Duplicates are then removed: methods by signature and types by
        /// full name.
        /// </summary>
        void TranslateFuzzy(ProjectMap map, string name, DateTime fromDate, DateTime toDate)
        {
            ObfuscationMapEntry[] entries = map.GetByName(name, ObfuscationMapEntryTypes.Method | ObfuscationMapEntryTypes.Property, true, true, fromDate, toDate);
            foreach (ObfuscationMapEntry entry in entries)
            {
                if (entry == null)
                    continue;

                MethodObfuscationMapEntry me = entry as MethodObfuscationMapEntry;
                if (me != null)
                {
                    this.entries.Add(me);
                    continue;
                }

                TypeObfuscationMapEntry te = entry as TypeObfuscationMapEntry;
                if (te == null)
                    continue;

                ObfuscationMapEntry anEntry = te.Map.GetByName(name, ObfuscationMapEntryTypes.Method | ObfuscationMapEntryTypes.Property, false, false);
                if (anEntry != null)
                {
                    this.entries.Add(anEntry);
                    continue;
                }

                this.entries.Add(te);
                this.hasPartialTranslation = true;
            }

            // A single candidate needs no deduplication.
            if (this.entries.Count == 1)
                return;

            // Weed out any overloads (i.e. translations reporting the same name)

            for (int a = 0; a < this.entries.Count; a++)
            {
                MethodObfuscationMapEntry me = this.entries[a] as MethodObfuscationMapEntry;
                if (me == null)
                    continue;
                string signature = me.GetSignature(true, false);
                for (int i = a + 1; i < this.entries.Count; i++)
                {
                    MethodObfuscationMapEntry me2 = this.entries[i] as MethodObfuscationMapEntry;
                    if (me2 != null && me2.GetSignature(true, false) == signature)
                    {
                        this.entries.RemoveAt(i);
                        // Steps back so the element that shifted into slot i is compared too.
                        i--;
                    }
                }
            }

            for (int a = 0; a < this.entries.Count; a++)
            {
                TypeObfuscationMapEntry te = this.entries[a] as TypeObfuscationMapEntry;
                if (te == null)
                    continue;
                string fullName = te.FullValue;
                for (int i = a + 1; i < this.entries.Count; i++)
                {
                    TypeObfuscationMapEntry te2 = this.entries[i] as TypeObfuscationMapEntry;
                    if (te2 != null && te2.FullValue == fullName)
                    {
                        this.entries.RemoveAt(i);
                        i--;
                    }
                }
            }

            // Any surviving method becomes BestTranslation, so the partial flag no longer applies.
            foreach (ObfuscationMapEntry entry in this.entries)
                if (entry is MethodObfuscationMapEntry)
                    this.hasPartialTranslation = false;
        }

        /// <summary>
        /// Exact-date variant that takes only the first match in that batch, so at most one
        /// candidate results and no deduplication is needed. A type match triggers a second lookup
        /// across the project for that date, with both flags off.
        /// </summary>
        void TranslateFuzzy(ProjectMap map, string name, DateTime exactDate)
        {
            ObfuscationMapEntry entry;
            MethodObfuscationMapEntry me;
            TypeObfuscationMapEntry te;

            entry = map.GetByName(name, ObfuscationMapEntryTypes.Method | ObfuscationMapEntryTypes.Property, true, true, exactDate);

            if (entry == null)
                return;

            if ((me = entry as MethodObfuscationMapEntry) != null)
            {
                this.entries.Add(me);
                return;
            }

            if ((te = entry as TypeObfuscationMapEntry) == null)
                return;

            entry = map.GetByName(name, ObfuscationMapEntryTypes.Method | ObfuscationMapEntryTypes.Property, false, false, exactDate);

            if (entry != null)
            {
                this.entries.Add(entry);
                return;
            }

            this.entries.Add(te);
            this.hasPartialTranslation = true;
        }
    }
}
