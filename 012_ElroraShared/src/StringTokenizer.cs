using System;
using System.Text;

namespace Elrora.Shared {
	/// <summary>
	/// Breaks a string up into tokens, deliminted by whatever
	/// deliminators you provide.. deliminators can be escaped
	/// by using an escape token before the deliminator
	/// </summary>
	public sealed class StringTokenizer {
		private bool _escaped;
		private bool _treatCrLfAsCr;
		private bool _ignoreWhiteSpace;
		private char[] _deliminators;
		private char _quoteChar;
		private char _escapeChar;
		private string _tokenString;
		private char _lastDeliminator;
		private int _lastDeliminatorIndex;
		private string _current;
		/// <summary>
		/// -1 means "none": _index of -1 means not started, and _tokenStart of -1 means the token
		/// has no characters yet.
		/// </summary>
		private int _tokenStart = -1;
		private int _tokenLength = -1;
		private int _index = -1;

        public StringTokenizer()
            : this(null) {
        }
		/// <summary>
		/// Defaults: ',' and '\r' as delimiters, '"' for quotes, '\\' for escapes, whitespace
		/// ignored around tokens, and CRLF treated as a single CR.
		/// </summary>
		public StringTokenizer(string tokenString, params char[] deliminators) {
			_tokenString = tokenString;
			if (deliminators == null || deliminators.Length == 0)
				_deliminators = new char[] { ',', '\r' };
			else
				_deliminators = deliminators;
			_quoteChar = '"';
			_ignoreWhiteSpace = true;
			_escapeChar = '\\';
			_treatCrLfAsCr = true;
		}

		public string Current {
			get {
				// Built lazily and cached until the next Read or trim.
				if (_current == null) {
					AssertStarted();
					AssertNotEof();
					// An empty token, such as one between two adjacent delimiters, reads as null
					// rather than "".
					if (_tokenStart == -1)
						return null;
					if (_escaped) {
						StringBuilder sb = new StringBuilder(_tokenString, _tokenStart, _tokenLength, _tokenLength);
						for (int i = 0; i < sb.Length; i++) {
							// Escape characters are removed only in the built string. The token's
							// start and length still refer to the raw text.
							if (sb[i] == _escapeChar)
								sb.Remove(i, 1);
						}

						_current = sb.ToString();
					} else {
						_current = _tokenString.Substring(_tokenStart, _tokenLength);
					}
				}
				return _current;
			}
		}
		/// <summary>
		/// The length of the <see cref="Current"/> token
		/// </summary>
		public int CurrentLength {
			// Measured on the raw text. It is -1 before the first Read and after Reset, and 0 for
			// an empty token.
			get { return _tokenLength; }
		}

		/// <summary>
		/// Gets or sets the collection of characters that this tokenizer will recognize as
		/// deliminators.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Once the tokenization has begun, this property is read-only.
		/// </exception>
		/// <value>An array of chars.</value>
		public char[] Deliminators {
			get { return _deliminators; }
			set {
				AssertNotStarted();
				_deliminators = value;
			}
		}
		public char EscapeChar {
			get { return _escapeChar; }
			set {
				AssertNotStarted();
				_escapeChar = value;
			}
		}
		public bool IgnoreWhiteSpace {
			get { return _ignoreWhiteSpace; }
			set {
				AssertNotStarted();
				_ignoreWhiteSpace = value;
			}
		}

		public int Index {
			get {
				return _index;
			}
		}

		public bool IsEof {
			get {
				// True only once Read has stepped past the end, or when no string is set.
				return _tokenString == null || _index > _tokenString.Length;
			}
		}

		/// <summary>
		/// Gets the last deliminator that followed a token
		/// </summary>
		public char LastDeliminator {
			get { return _lastDeliminator; }
		}

		/// <summary>
		/// Gets the index of the last deliminator that followed a token
		/// </summary>
		public int LastDeliminatorIndex {
			get { return _lastDeliminatorIndex; }
		}

		/// <summary>
		/// Gets or sets the character that indicates the starting and ending point of a
		/// token that may include any number of deliminators without them actually
		/// breaking the token into new tokens.
		/// </summary>
		public char QuoteChar {
			get { return _quoteChar; }
			set {
				AssertNotStarted();
				_quoteChar = value;
			}
		}
		public int TokenIndex {
			get {
				AssertStarted();
				AssertNotEof();
				return _tokenStart;
			}
		}
        public string TokenString {
			get { return _tokenString; }
			set {
				AssertNotStarted();
				_tokenString = value;
			}
		}
		public bool TreatCrLfAsCr {
			get { return _treatCrLfAsCr; }
			set { _treatCrLfAsCr = value; }
		}
		/// <summary>
		/// Reads the next token. This method must be run before doing anything useful with
		/// this tokenizer.
		/// </summary>
		/// <returns>
		/// True if another token has been found, otherwise false.
		/// </returns>
		public bool Read() {
			if (_tokenString == null || _tokenString.Length == 0)
				return false;
			// Reading past the final token returns false once and moves beyond the end. A string
			// ending in a delimiter therefore yields no trailing empty token.
			if (_index == _tokenString.Length) { ++_index; return false; } // Makes IsEof return true
			AssertNotEof();

			if (_index == -1) {
				// BinarySearch below needs a sorted array. Sorting happens once per run, which is
				// why the delimiter set is frozen after Read starts. The array is stored as given,
				// so the caller's array is sorted in place.
				Array.Sort(_deliminators);
				_index = 0;
			}

			_current = null;
			_tokenStart = -1;
			_tokenLength = 0;
			_escaped = false;

			bool escape = false;
			bool quote = false;
			int whitespace = 0;
			while (_index < _tokenString.Length) {
				// _index advances before the character is examined, so the character just read
				// sits at _index - 1.
				char c = _tokenString[_index++];
				// The escape character is not counted in the token. The next character is taken
				// literally, never as a delimiter, quote or whitespace.
				if (c == _escapeChar) {
					_escaped = true;
					escape = true;
				} else {
					if (!escape) {
						// Consumes the '\n' of a CRLF pair, so the pair acts as a single '\r' and
						// LastDeliminatorIndex points at the '\r'.
						if (_treatCrLfAsCr && c == '\r' && _index < _tokenString.Length && _tokenString[_index] == '\n') {
							++_index;
						}
						if (!quote) {
							// The token ends at the delimiter, and _index is left just past it for
							// the next Read.
							if (Array.BinarySearch(_deliminators, c) >= 0) {
								_lastDeliminator = c;
								_lastDeliminatorIndex = _index - 1;
								return true;
							} else if (_ignoreWhiteSpace && char.IsWhiteSpace(c)) {
								// Leading whitespace never starts a token. Inner whitespace is
								// only counted, and is added to the length when another character
								// follows, so whitespace before a delimiter is dropped. For " a b
								// ," the token is "a b".
								if (_tokenStart > -1) {
									if (this._tokenLength == -1)
										_tokenLength = _index - _tokenStart;
									else
										whitespace++;
								}
								continue;
							}
						}
						// A quote may only open the token, and the quote characters are not
						// counted. Inside quotes, delimiters and whitespace stay part of the
						// token, so a quoted " a,b " keeps both spaces and the comma.
						if (c == _quoteChar) {
							if (!quote && _tokenStart != -1) {
								throw new InvalidOperationException("The entire token must be quoted.");
							}

							quote = !quote;
							continue;
						}
					} else {
						escape = false;
					}
					if (_tokenStart == -1) {
						this._tokenStart = _index - 1;
					}
					++_tokenLength;
					if (this._ignoreWhiteSpace) {
						this._tokenLength += whitespace;
						whitespace = 0;
					}
				}
			}

			// Text that ends in an escape character with nothing after it throws.
			if (escape) {
				throw new InvalidOperationException("Invalid escape sequence.");
			}

			if (quote) {
				throw new InvalidOperationException("Unclosed quote.");
			}

			// Also reached for the last token when the text ends without a delimiter.
			// LastDeliminator then still holds the previous delimiter.
			return true;
		}

		#region Anonymous
		/// <summary>
		/// Trims any whitespace from both the beginning and the end
		/// without allocating a new string
		/// </summary>
		public void Trim() {
			TrimLeft();
			TrimRight();
		}
		/// <summary>
		/// Pushes the token start forward as long as it's a whitespace character
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// </exception>
		public void TrimLeft() {
			AssertStarted();
			AssertNotEof();
			if (_tokenLength == 0) // already trimmed to length 0
				return;
			// We use _tokenStart + _tokenLength so that we dont trim too far.
			int max = _tokenStart + _tokenLength;
			while (_tokenStart < _tokenString.Length && _tokenStart < max) {
				if (!char.IsWhiteSpace(_tokenString, _tokenStart))
					break;
				++_tokenStart;
				--_tokenLength;
			}
			_current = null;
		}
		/// <summary>
		/// Pulls the token end backward until it's beyond the end of this token and
		/// is a whitespace character
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// </exception>
		public void TrimRight() {
			AssertStarted();
			AssertNotEof();
			while (_tokenLength > 0) {
				if (!char.IsWhiteSpace(_tokenString, _tokenStart + _tokenLength - 1))
					break;
				--_tokenLength;
			}
			_current = null;
		}

		#region Ick. There's got to be a better way to do these

		public int Compare(string match, int index, int count, bool ignoreCase, int offset) {
			AssertStarted();
			AssertNotEof();
			// A token with no characters compares as equal (0) to anything.
			if (_tokenStart == -1 || _tokenLength == -1) {
				return 0;
			}
			// Escaped tokens compare on the unescaped Current text. Others compare directly
			// against the source string without allocating.
			if (_escaped) {
				return string.Compare(Current, offset, match, index, count, ignoreCase);
			}
			return string.Compare(_tokenString, _tokenStart + offset, match, index, count, ignoreCase);
		}
		public int Compare(string match, int index, int count, bool ignoreCase) {
			return Compare(match, index, count, ignoreCase, 0);
		}
		public int Compare(string match, bool ignoreCase) {
			return Compare(match, 0, match == null ? 0 : match.Length, ignoreCase);
		}
		public int Compare(string match) {
			return Compare(match, 0, match == null ? 0 : match.Length, false);
		}
		public int IndexOf(string search, int index, int count, StringComparison comparison) {
			// Empty or null search returns 0 even before Read, because the start checks come after
			// it.
			if (search == null || search.Length == 0) {
				return 0;
			}
			AssertStarted();
			AssertNotEof();
			if (this._tokenStart == -1 || _tokenLength == -1) {
				return -1;
			}
			if (_escaped) {
				// Searching the current token directly already yields the relative index
				return this.Current.IndexOf(search, index, count, comparison);
			} else {
				// The count is capped at the token length.
				index = _tokenString.IndexOf(search, _tokenStart + index,
					System.Math.Min(count, _tokenLength),
					comparison);
				if (index == -1)
					return index;
				// Converts the absolute position back to one relative to the token start.
				return index - _tokenStart;
			}
		}
		public int IndexOf(string search, StringComparison comparison) {
			if (search == null || search.Length == 0) return 0;
			return IndexOf(search, 0, this._tokenLength, comparison);
		}
		public int IndexOf(string search) {
			if (search == null || search.Length == 0) return 0;
			return IndexOf(search, 0, this._tokenLength, StringComparison.CurrentCulture);
		}
		#endregion
		/// <summary>
		/// Compares this token with the given token for equality
		/// </summary>
		/// <param name="tokenizer">The tokenized string to compare this token with</param>
		/// <param name="ignoreCase">
		/// True if the result should be case-insensitive, otherwise False
		/// </param>
		public int Compare(StringTokenizer tokenizer, bool ignoreCase) {
			if (tokenizer == null) {
				throw new ArgumentNullException("tokenizer");
			}

			this.AssertStarted();
			this.AssertNotEof();
			tokenizer.AssertStarted();
			tokenizer.AssertNotEof();

			// If either side is escaped, comparison falls back to unescaped text. The sign is
			// flipped when the roles are swapped, so the result still reads as this-versus-other.
			if (tokenizer._escaped) {
				return Compare(tokenizer.Current, ignoreCase);
			} else if (_escaped) {
				return -tokenizer.Compare(Current, ignoreCase);
			}

			return string.Compare(_tokenString,_tokenStart, tokenizer._tokenString, tokenizer._tokenStart,
				Math.Max(_tokenLength,tokenizer._tokenLength), ignoreCase);
		}
		/// <summary>
		/// Compares this token with the given token (case-sensitive)
		/// </summary>
		/// <param name="tokenizer">The tokenizer to compare this instance with</param>
		public int Compare(StringTokenizer tokenizer) {
			return Compare(tokenizer, false);
		}
		/// <summary>
		/// Returns a string representation of the token
		/// </summary>
		/// <param name="startIndex">The starting point in the token value</param>
		/// <param name="length">The length of the string desired</param>
		public string Substring(int startIndex, int length) {
			AssertStarted();
			AssertNotEof();
			// Prevents reading past the token end into the text that follows.
			if (startIndex + length > _tokenLength) {
				throw new ArgumentOutOfRangeException("length", length, null);
			}
			return _tokenString.Substring(_tokenStart + startIndex, length);
		}
		/// <summary>
		/// Returns a string representation of the token
		/// </summary>
		/// <param name="startIndex">
		/// The starting point in the token value
		/// </param>
		public string Substring(int startIndex) {
			return Substring(startIndex, _tokenLength - startIndex);
		}
		/// <summary>
		/// Determines if this token begins with the give character
		/// </summary>
		/// <param name="c">The character to compare this instance to.</param>
		/// <returns>
		/// True if this instance and the c parameter are the same, otherwise, false.
		/// </returns>
		public bool StartsWith(char c) {
			AssertStarted();
			AssertNotEof();
			if (_tokenLength == 0) {
				return false;
			}
			return _tokenString[_tokenStart] == c;
		}
		/// <summary>
		/// Determines if this token begins with the given string
		/// </summary>
		/// <param name="value">
		/// The case-sensitive string to compare the beginning of this instance against
		/// </param>
		/// <param name="ignoreCase">
		/// True if the comparison should be case-insensitive, otherwise false
		/// </param>
		/// <param name="skipWhiteSpace">
		/// True if the token should skip leading whitespace before performing the comparison,
		/// otherwise false
		/// </param>
		/// <returns>
		/// True if this instance begins with the value parameter, otherwise false.
		/// </returns>
		public bool StartsWith(string value, bool ignoreCase, bool skipWhiteSpace) {
			if (value == null || value.Length == 0) {
				throw new ArgumentNullException("value");
			}

			AssertStarted();
			AssertNotEof();

			if (_tokenLength == 0) {
				return false;
			}

			int offset = 0;
			if (skipWhiteSpace) {
				while (char.IsWhiteSpace(_tokenString[_tokenStart + offset])) {
					offset++;
				}
			}

			return Compare(value, 0, value.Length, ignoreCase, offset) == 0;
		}
		/// <summary>
		/// Determines if this token begins with the given string
		/// </summary>
		/// <param name="value">
		/// The case-sensitive string to compare the beginning of this instance against
		/// </param>
		/// <param name="ignoreCase">
		/// True if the comparison should be case-insensitive, otherwise false
		/// </param>
		/// <returns>
		/// True if this instance begins with the value parameter, otherwise false.
		/// </returns>
		public bool StartsWith(string value, bool ignoreCase) {
			return StartsWith(value, ignoreCase, false);
		}
		/// <summary>
		/// Determines if this token begins with the given string
		/// </summary>
		/// <param name="value">
		/// The case-sensitive string to compare the beginning of this instance against
		/// </param>
		/// <returns>
		/// True if this instance begins with the value parameter, otherwise false.
		/// </returns>
		public bool StartsWith(string value) {
			return StartsWith(value, false);
		}
		#endregion
		/// <summary>
		/// Restarts parsing
		/// </summary>
		public void Reset() {
			// Causes the deliminators to be sorted the next time Read is called
			_index = -1;
			_tokenStart = -1;
			this._tokenLength = -1;
			_current = null;
		}
		/// <summary>
		/// Throws an exception if the tokenizer has reached the end of its string
		/// </summary>
		private void AssertNotEof() {
			if (IsEof) {
				throw new InvalidOperationException("EOF");
			}
		}
		/// <summary>
		/// Throws an exception if the token has already been started
		/// </summary>
		private void AssertNotStarted() {
			// Reset puts _index back to -1, which unlocks the setters again.
			if (_index > -1) {
				throw new InvalidOperationException("The tokenization has already started, call Reset before modifying the property.");
			}
		}
		/// <summary>
		/// Throws an exception if the tokenizer has not started
		/// </summary>
		private void AssertStarted() {
			if (_index == -1) {
				throw new InvalidOperationException("Call Read first.");
			}
		}
	}
}
