using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ZaltaVex.CodeVeil.Core.v5
{
    /// <summary>
    /// Reads text one token at a time, split at the deliminators; '\r', "\r\n" and '\n' each end
    /// a line when '\r' is a deliminator. HasMoreTokens moves to the next token.
    /// </summary>
    internal sealed class StringTokenizer
    {
        private readonly string _text;
        private readonly char[] _deliminators;
        private int _position;
        private string _current;

        public StringTokenizer(string text, char[] deliminators)
        {
            _text = text ?? "";
            _deliminators = Array.IndexOf(deliminators, '\r') >= 0 && Array.IndexOf(deliminators, '\n') < 0 ? deliminators.Concat(new[] { '\n' }).ToArray() : deliminators;
        }

        /// <summary>Quoting character; '\0' for none. Lines are not quoted.</summary>
        public char QuoteChar { get; set; }
        public bool IncludeEmptyTokens { get; set; }
        public bool TrimTokens { get; set; }

        /// <summary>The current token.</summary>
        public string Content
        {
            get { return _current; }
        }

        /// <summary>How many non-empty lines the current token holds: 0 or 1.</summary>
        public int LinesRead
        {
            get { return string.IsNullOrEmpty(_current) ? 0 : 1; }
        }

        /// <summary>Moves to the next token; false when there is none.</summary>
        public bool HasMoreTokens
        {
            get
            {
                while (_position < _text.Length)
                {
                    int end = _text.IndexOfAny(_deliminators, _position);
                    if (end < 0)
                        end = _text.Length;
                    string token = _text.Substring(_position, end - _position);
                    _position = end + 1;
                    if (end < _text.Length && _text[end] == '\r' && _position < _text.Length && _text[_position] == '\n')
                        _position++;
                    if (TrimTokens)
                        token = token.Trim();
                    if (token.Length > 0 || IncludeEmptyTokens)
                    {
                        _current = token;
                        return true;
                    }
                }
                _current = null;
                return false;
            }
        }

        /// <summary>True when there is no current token.</summary>
        public bool End()
        {
            return _current == null;
        }

        /// <summary>Keeps the current token for Starts and Substring; a no-op past the end.</summary>
        public void Move()
        {
        }

        public bool Starts(string word)
        {
            return Starts(word, false, false);
        }

        /// <summary>
        /// Whether the current token starts with word; with wholeWord, only when a space or the
        /// token's end follows it.
        /// </summary>
        public bool Starts(string word, bool ignoreCase, bool wholeWord)
        {
            if (_current == null || word == null || !_current.StartsWith(word, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                return false;
            return !wholeWord || _current.Length == word.Length || char.IsWhiteSpace(_current[word.Length]);
        }

        public string Substring(int startIndex)
        {
            return startIndex >= _current.Length ? "" : _current.Substring(startIndex);
        }
    }

    /// <summary>
    /// Writes characters outside ASCII as \uXXXX, so a pasted trace compares with names written
    /// the same way in a map.
    /// </summary>
    internal static class AsciiSanitizer
    {
        public static void ReplaceNonAsciiChars(StringBuilder sb)
        {
            for (int i = sb.Length - 1; i >= 0; i--)
            {
                char c = sb[i];
                if (c > 127)
                {
                    sb.Remove(i, 1);
                    sb.Insert(i, "\\u" + ((int)c).ToString("X4", CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
