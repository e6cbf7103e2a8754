/*
 * Provides static text helpers: it converts bytes to and from hex text and hex dumps, and turns
 * sizes, prices, dates and time spans into display strings. It also strips or translates HTML tags
 * and entities, splits account names, shortens text, and combines or relativizes file and web
 * paths. The class keeps no state, and every public method is static; most overload chains fill in
 * defaults and call one worker method. The two HTML methods share one tag pattern and pass each
 * regex match to a small private evaluator object, which returns the replacement text. Time-unit
 * words come from SR.GetString keys built from the unit name, and path-width trimming calls the
 * shell routine PathCompactPathExW.
 */
using System;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Elrora.Shared {
	public class StringUtility {
		/// <summary>
		/// Platform call into shlwapi; the buffer size passed as max counts the terminating
		/// character, and Trim with EllipsisPath is its only caller.
		/// </summary>
		[DllImport("shlwapi.dll", EntryPoint = "PathCompactPathExW")]
		private static extern int PathCompactPathExW([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder result, [MarshalAs(UnmanagedType.LPWStr)] string text, int max, int reserved);

		/// <summary>
		/// Protected, so code outside the class and its subclasses cannot create instances.
		/// </summary>
		protected StringUtility() {
		}

		/// <summary>
		/// Writes two uppercase hex digits per byte with no separators, and stops at the array end
		/// even when count runs past it; for example, {0x0A, 0xFF} gives "0AFF".
		/// </summary>
		public static string GetByteString(byte[] data, int index, int count) {
			StringBuilder byteString = new StringBuilder(data.Length * 2);
			int last = Math.Min(index + count, data.Length);
			for(int i = index; i < last; i++)
				byteString.AppendFormat("{0:X2}", data[i]);
			return byteString.ToString();
		}

		public static string GetByteString(byte[] data) {
			return GetByteString(data, 0, data.Length);
		}

		/// <summary>
		/// Reverses GetByteString: each pair of characters becomes one byte with the first
		/// character as the high nibble, so "0aFF" gives {0x0A, 0xFF}. An empty string gives an
		/// empty array, and any non-hex character makes ctob throw FormatException.
		/// </summary>
		public static byte[] GetStringBytes(string data) {
			if (data.Length % 2 != 0)
				throw new ElroraException("E_Data2Digit");

			ArrayList stringBytes = new ArrayList();
			int index = 0;

			while (index < data.Length) {
				byte aByte = (byte) ((ctob(data[index]) << 4) | ctob(data[index+1]));
				stringBytes.Add(aByte);

				index += 2;
			}
			byte[] bytes = new byte[stringBytes.Count];
			stringBytes.CopyTo(bytes);

			return bytes;
		}

		/// <summary>
		/// Builds one line per 16 bytes: the position plus indexAdjustment, then the hex bytes in
		/// groups of four, then the bytes as characters, with control bytes below 32 shown as '.';
		/// with offset 0 and count 20 there are two lines, labelled 0 and 16.
		/// </summary>
		public static string GetDumpString(byte[] data, int offset, int count, int indexAdjustment) {
			if (data == null)
				throw new ArgumentNullException("data");
			if (offset > data.Length || offset + count > data.Length || offset < 0)
				throw new ArgumentOutOfRangeException("data", offset, null);

			StringBuilder dump = new StringBuilder(data.Length * 5);

			int last = offset + count;
			for (int i = offset; i < last; i+=16) {
				// A width of 8 right-aligns the position number so the hex columns line up.
				dump.AppendFormat("{0,8:}: ", i + indexAdjustment);

				// first write the hex
				for (int j = 0; j < 16; j++) {
					// Short final rows are padded with three spaces per missing byte so the
					// character column stays aligned.
					if (i+j < last)
						dump.AppendFormat("{0:X2} ", data[i+j]);
					else
						dump.Append("   ");

					// The extra space after bytes 3, 7, 11 and 15 splits each row into four groups
					// of four.
					if ((j % 4) == 3)
						dump.Append(" ");
				}

				// then write the char
				for (int j = 0; j < 16; j++) {
					if (i+j < last) {
						if (data[i+j] < 32 || data[i+j] > 0xFF)
							dump.Append(".");
						else
							dump.Append((char)data[i+j]);
					}
					else
						dump.Append(" ");
				}
				dump.Append(Environment.NewLine);
			}
			return dump.ToString();
		}

		public static string GetDumpString(byte[] data, int offset, int count) {
			return GetDumpString(data, offset, count, 0);
		}

		public static string GetDumpString(byte[] data) {
			return GetDumpString(data, 0, data.Length, 0);
		}

		/// <summary>
		/// The thresholds are strict and the division is integral, so exactly 1024 stays "1,024
		/// bytes" and 1536 becomes "1 KB". Negative sizes give an empty string.
		/// </summary>
		public static string FormatSize(long sizeInBytes) {
			if (sizeInBytes > 1024*1024)
				return string.Format(CultureInfo.CurrentCulture, "{0:#,###} MB", sizeInBytes/(1024*1024));
			if (sizeInBytes > 1024)
				return string.Format(CultureInfo.CurrentCulture, "{0:#,###} KB", sizeInBytes/1024);
			if (sizeInBytes > -1)
				return string.Format(CultureInfo.CurrentCulture, "{0:#,###} bytes", sizeInBytes);
			return "";
		}

		/// <summary>
		/// Both times are compared in UTC, and numDays is positive for past dates; 1.5 days ago
		/// gives "Yesterday", and 3.5 days ago gives the weekday name. Dates beyond the relative
		/// cases, or any call made with shortDuration false, get "MMM dd, yyyy", and shortDuration
		/// comes back false so the caller knows a full date was used.
		/// </summary>
		public static string FormatDate(DateTime date, int offset, IFormatProvider provider, ref bool shortDuration) {
			DateTime currentTime = DateTime.UtcNow;
			// ToUniversalTime leaves a Utc-kind value unchanged and treats an Unspecified one as
			// local time.
			date = date.ToUniversalTime();

			// convert to the client's preferred time zone
			date.AddHours(offset);
			currentTime.AddHours(offset);

			TimeSpan diff = currentTime-date;
			double numDays = diff.TotalDays;
			if (numDays <= -32) {
				shortDuration = false;
				return date.ToString("MMM dd, yyyy", provider);
			} else if (shortDuration) {
				if (numDays < -32)
					return "Next Month";
				if (numDays < -7*2)
					return string.Format(provider, "Next {0:dddd}", date);
				if (numDays < -7)
					return date.ToString("dddd", provider);
				if (numDays < -1)
					return "Tomorrow";
				if (numDays < 1)
					return "Today";
				if (numDays < 2)
					return "Yesterday";
				if (numDays < 7)
					return date.ToString("dddd", provider);
				if (numDays < 7*2)
					return string.Format(provider, "Last {0:dddd}", date);
				if (numDays < 32)
					return "Last Month";
			}
			// Reached when the caller passed shortDuration false, or when the date lies 32 or more
			// days in the past.
			shortDuration = false;
			return date.ToString("MMM dd, yyyy", provider);
		}

		public static string FormatDate(DateTime date, int offset) {
			bool shortDuration = true;
			// A null provider makes the formatting calls use the current culture.
			return FormatDate(date, offset, null, ref shortDuration);
		}

		public static string FormatDate(DateTime date) {
			bool shortDuration = true;
			return FormatDate(date, 0, null, ref shortDuration);
		}

		public static string FormatShortDateAndTime(DateTime date, int offset, IFormatProvider provider, ref bool shortDuration) {
			date = date.ToUniversalTime();

			// convert to the client's preferred time zone
			date.AddHours(offset);

			// Appends the time of day to the date text, giving results like "Today @ 3:05 PM";
			// shortDuration goes back to the caller unchanged in meaning.
			return string.Format(provider, "{0} @ {1:h:mm tt}", FormatDate(date, offset, provider, ref shortDuration), date);
		}

		public static string FormatShortDateAndTime(DateTime date, int offset) {
			bool shortDuration = true;
			return FormatShortDateAndTime(date, offset, null, ref shortDuration);
		}

		public static string FormatShortDateAndTime(DateTime date) {
			bool shortDuration = true;
			return FormatShortDateAndTime(date, 0, null, ref shortDuration);
		}

		/// <summary>
		/// The item must be a boxed double, or the unboxing cast throws. NaN counts as zero, and
		/// the three-section format handles positive, negative and zero values in turn. With the
		/// invariant culture, 1234.5 gives "$1,234.50", -2 gives "-$2.00", and 0 gives "FREE", or
		/// "$0.00" when dontUseFree is set.
		/// </summary>
		public static string FormatPrice(object item, bool dontUseFree) {
			double price = (double)item;

			if (double.IsNaN(price))
				price = 0;

			string formattedPriceText = price.ToString("$#,##0.00;-$#,##0.00;"
							 + (dontUseFree ? "$0.00" : "FREE"), CultureInfo.InvariantCulture);
			return formattedPriceText;
		}

		public static string FormatPrice(object item) {
			return FormatPrice(item, false);
		}

		/// <summary>
		/// Splits on single spaces, so runs of spaces survive as empty words. Words of two or more
		/// letters that start and end uppercase are recased, so "NASA" becomes "Nasa". Words that
		/// start lowercase only get their first letter raised, and other words stay unchanged.
		/// </summary>
		public static string Capitalize(string text) {
			if (text == null) return null;

			string[] words = text.Split(' ');
			for (int i = 0; i < words.Length; i++) {
				string word = words[i];
				if (word.Length > 1 && Char.IsUpper(word, 0) && Char.IsUpper(word, word.Length-1)) {
					words[i] = word.Substring(0,1).ToUpper(CultureInfo.CurrentCulture)
							 + word.Substring(1).ToLower(CultureInfo.CurrentCulture);
				} else if (word.Length > 0 && !Char.IsUpper(word, 0)) {
					words[i] = word.Substring(0,1).ToUpper(CultureInfo.CurrentCulture) + word.Substring(1);
				}
			}
			return string.Join(" ", words);
		}

		/// <summary>
		/// Below a nonzero minResolution it returns the "less than" resource text; otherwise it
		/// rounds to the resolution and splits days into 365-day years, 30-day months and 7-day
		/// weeks. For example, 400 days gives 1 year, 1 month, 5 days. A zero span gives an empty
		/// string.
		/// </summary>
		public static string FormatTimeSpan(TimeSpan time, TimeSpan minResolution) {
			long ticks = time.Ticks;
			if (minResolution != TimeSpan.Zero && time < minResolution)
				return SR.GetString("M_LessThanTime", FormatTimeSpan(minResolution));
			// prepare time string
			int years = 0, months = 0, weeks = 0, days = 0, hours = 0, minutes = 0, seconds = 0;

			if (minResolution != TimeSpan.Zero) {
				long resolution = minResolution.Ticks;
				// Rounds to the nearest multiple, with an exact half rounding down: at a
				// one-minute resolution, 90 seconds becomes 1 minute and 91 seconds becomes 2.
				long remainder = ticks % resolution;
				if (remainder > resolution / 2)
					ticks += resolution - remainder;
				else
					ticks -= remainder;
			}
			// determine results
			long numDays = ticks/TimeSpan.TicksPerDay;
			years = (int)(numDays/365);
			months = (int)((numDays % 365)/30);
			weeks = (int)((numDays % 365 % 30)/7);
			days = (int)((numDays % 365 % 30 % 7));

			ticks %= TimeSpan.TicksPerDay;
			hours = (int)(ticks / TimeSpan.TicksPerHour);
			minutes = (int)((ticks % TimeSpan.TicksPerHour)/TimeSpan.TicksPerMinute);
			// Anything below a whole second is dropped.
			seconds = (int)((ticks % TimeSpan.TicksPerHour % TimeSpan.TicksPerMinute)/TimeSpan.TicksPerSecond);

			StringBuilder results = new StringBuilder();
			AppendTimeFormat(results, years, "year");
			AppendTimeFormat(results, months, "month");
			// With no months, weeks and days are merged when both are positive, so 10 days reads
			// "10 days" rather than "1 week, 3 days".
			if (weeks > 0 && days > 0 && months == 0)
				AppendTimeFormat(results, weeks*7+days, "day");
			else {
				AppendTimeFormat(results, weeks, "week");
				AppendTimeFormat(results, days, "day");
			}
			AppendTimeFormat(results, hours, "hour");
			AppendTimeFormat(results, minutes, "minute");
			AppendTimeFormat(results, seconds, "second");
			return results.ToString();
		}

		public static string FormatTimeSpan(TimeSpan time) {
			return FormatTimeSpan(time, TimeSpan.Zero);
		}

		/// <summary>
		/// Zero or negative values add nothing; the others get ", " between entries, with the
		/// singular or plural resource key, such as "M_day" or "M_days".
		/// </summary>
		private static void AppendTimeFormat(StringBuilder results, int value, string unit) {
			if (value > 0) {
				if (results.Length > 0)
					results.Append(", ");
				results.Append(value.ToString(CultureInfo.CurrentCulture));
				results.Append(' ');
				if (value > 1)
					results.Append(SR.GetString("M_" + unit + "s"));
				else
					results.Append(SR.GetString("M_" + unit));
			}
		}

		/// <summary>
		/// Keeps a tag only when its exact TagName is in the allow list. The match is
		/// case-sensitive and includes the slash, so allowing "b" keeps "&lt;b&gt;" but drops
		/// "&lt;/b&gt;" unless "/b" is also listed.
		/// </summary>
		private class TagMatchEvaluator {
			private readonly ArrayList _allowed;
			public TagMatchEvaluator(string[] allowList) {
				_allowed = new ArrayList(allowList);
			}

			public string Replace(Match match) {
				if (_allowed.Contains(match.Groups["TagName"].Value)) {
					return match.Value;
				}
				return "";
			}
		}

		/// <summary>
		/// The pattern matches '&lt;', a run of letters or slashes, then text up to the next '&gt;'
		/// with no '&lt;' inside. A '&lt;' followed by a space or a digit is therefore left as
		/// text. Entities are untouched, and with no allow list every matched tag is removed.
		/// </summary>
		public static string RemoveTags(string html, params string[] allowList) {
			if (html == null) return null;
			Regex reg = new Regex(@"(?<Tag><(?<TagName>[a-z/]+)\S*?[^<]*?>)",
				RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
			return reg.Replace(html, new TagMatchEvaluator(allowList).Replace);
		}

		/// <summary>
		/// Turns layout tags into plain-text breaks: a closing paragraph becomes two newlines, br
		/// and div one newline, and hr a line of dashes. Allowed tags are kept after the inserted
		/// text, and entities are decoded when the Class alternative matched.
		/// </summary>
		private class TagTranslateMatchEvaluator {
			private readonly ArrayList _allowed;
			public TagTranslateMatchEvaluator(string[] allowList) {
				_allowed = new ArrayList(allowList);
			}

			public string Replace(Match match) {
				string tagName = match.Groups["TagName"].Value.ToLower(CultureInfo.InvariantCulture);
				switch(tagName) {
					case "/p":
						if (_allowed.Contains(tagName))
							return Environment.NewLine + Environment.NewLine + match.Value;
						else
							return Environment.NewLine + Environment.NewLine;
					case "br":
					case "div":
						if (_allowed.Contains(tagName))
							return Environment.NewLine + match.Value;
						else
							return Environment.NewLine;
					case "hr":
						if (_allowed.Contains(tagName))
							return Environment.NewLine + "--------------------------------------------------------------------------------" + Environment.NewLine + match.Value;
						else
							return Environment.NewLine + "--------------------------------------------------------------------------------" + Environment.NewLine;
				}

				// An empty TagName means the entity alternative matched instead of a tag; other
				// tags check the allow list using their original case.
				if (tagName != null && tagName.Length > 0) {
					if (_allowed.Contains(match.Groups["TagName"].Value))
						return match.Value;
					else
						return "";
				} else {
					// The pattern allows at most five characters between '&' and ';', so numeric
					// references have at most four decimal digits, e.g. "&#65;" gives "A". Unknown
					// entities stay as written.
					string className = match.Groups["Class"].Value.ToLower(CultureInfo.InvariantCulture);
					switch (className) {
						case "&nbsp;":
							return " ";
						case "&quot;":
						case "&ldquo;":
						case "&rdquo;":
							return "\"";
						case "&amp;":
							return "&";
						case "&lt;":
							return "<";
						case "&gt;":
							return ">";
						case "&lsquo;":
						case "&rsquo;":
							return "'";
						case "&copy;":
							return "(C)";
						case "&reg;":
							return "(R)";
						case "&tm;":
							return "[TM]";
					}

					if (className.StartsWith("&#")) {
						int escapeParameter = Convert.ToInt32(className.Substring(2,className.Length-3), 10);
						return new string(Convert.ToChar(escapeParameter), 1);
					}
				}

				return match.Value;
			}
		}

		/// <summary>
		/// Null or empty input is returned as is. Carriage returns, line feeds and tabs are removed
		/// first, so only tags produce line breaks in the output. Space pairs are replaced in one
		/// pass, so a run of four spaces becomes two.
		/// </summary>
		public static string TranslateHtml(string html, params string[] safeTagList) {
			if (html == null || html.Length == 0) return html;

			StringBuilder cleanup = new StringBuilder(html);
			cleanup.Replace("\r", "");
			cleanup.Replace("\n", "");
			cleanup.Replace("  ", " ");
			cleanup.Replace("\t", "");

			Regex reg = new Regex(@"(?<Tag><(?<TagName>[a-z/]+)\S*?[^<]*?>)|(?<Class>\&.{0,5};)",
				RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
			return reg.Replace(cleanup.ToString(), new TagTranslateMatchEvaluator(safeTagList).Replace).Trim();
		}

		/// <summary>
		/// Empty input also throws ArgumentNullException. The backslash form is checked first and
		/// only the first separator counts, so "a\b@c" gives domain "a" and username "b@c". With
		/// neither separator, domain stays null.
		/// </summary>
		public static void SplitUserName(string winUsername, out string username, out string domain) {
			if (winUsername == null || winUsername.Length == 0)
				throw new ArgumentNullException("winUsername");

			domain = null;

			int pos = winUsername.IndexOf('\\');
			if (pos > -1) { // NetBIOS compatible domain\username
				domain = winUsername.Substring(0, pos);
				username = winUsername.Substring(pos+1);
			} else if ((pos = winUsername.IndexOf('@')) > -1) { // RFC822-like username@domain
				username = winUsername.Substring(0, pos);
				domain = winUsername.Substring(pos+1);
			} else
				username = winUsername;
		}

		/// <summary>
		/// Trailing whitespace is removed before measuring. With length 10, "hello world again"
		/// becomes "hello w..." under EllipsisCharacter and "hello..." under EllipsisWord, because
		/// the last space at or before index 7 is at 5. Any other trimming value throws
		/// NotSupportedException.
		/// </summary>
		public static string Trim(string text, int length, StringTrimming trimming) {
			if (text == null)
				return null;

			text = text.TrimEnd();
			if (text.Length <= length)
				return text;

			// A one- or two-character text that is still too long is cut plainly instead of
			// getting an ellipsis.
			if (text.Length < 3 && (trimming & (StringTrimming.Character | StringTrimming.Word | StringTrimming.EllipsisWord)) != 0)
				return text.Substring(0, length);

			switch (trimming) {
				case StringTrimming.None:
					return text;
				case StringTrimming.Character:
					return text.Substring(0, length);
				case StringTrimming.EllipsisCharacter:
					return text.Substring(0, length-3).TrimEnd() + "...";
				case StringTrimming.EllipsisWord:
				{
					int pos = text.LastIndexOf(' ', length-3);
					if (pos != -1)
						return text.Substring(0, pos).TrimEnd() + "...";
					else
						return text.Substring(0, length-3).TrimEnd() + "...";
				}
				case StringTrimming.Word:
				{
					// Word trimming cuts at the last space at or before length, or falls back to a
					// hard cut when there is none.
					int pos = text.LastIndexOf(' ', length);
					if (pos != -1)
						return text.Substring(0, pos).TrimEnd();
					else
						return text.Substring(0, length).TrimEnd();
				}
				case StringTrimming.EllipsisPath:
					try {
						StringBuilder builder = new StringBuilder(length+1);
						// Any exception from the platform call, such as the library being absent,
						// returns the text unshortened.
						PathCompactPathExW(builder, text, length+1, -1);
						return builder.ToString();
					} catch (Exception) {
						return text;
					}
			}
			throw new NotSupportedException();
		}

		public static string Trim(string text, int length) {
			return Trim(text, length, StringTrimming.EllipsisCharacter);
		}

		/// <summary>
		/// Each "." segment, and each ".." together with the slot before it, is nulled; a ".." at
		/// the start is kept. Nulled slots join as empty strings, which leaves adjacent slashes for
		/// the final Replace.
		/// </summary>
		public static string CollapsePath(string path) {
			if (path == null)
				return null;

			string[] pathParts = path.Split('/');
			for(int i = 0; i < pathParts.Length; i++) {
				string part = pathParts[i];
				if (part == ".") {
					pathParts[i] = null;
				} else if (part == ".." && i > 0) {
					pathParts[i] = null;
					pathParts[i-1] = null;
				}

			}

			path = String.Join("/", pathParts);
			return path.Replace("//", "/ ");
		}

		// this function is tailored for Web sites
		public static string MakeRelativeWebPath(string sourcePath, string destinationPath) {
			if (sourcePath == null) throw new ArgumentNullException("sourcePath");
			if (destinationPath == null) throw new ArgumentNullException("destinationPath");

			if (sourcePath.Length == 0)
				return destinationPath;

			if (sourcePath.IndexOf("://") > -1)
				sourcePath = (new UriBuilder(sourcePath)).ToString();
			if (destinationPath.IndexOf("://") > -1)
				destinationPath = (new UriBuilder(destinationPath)).ToString();

			string[] source = sourcePath.Split('/');
			string[] destination = destinationPath.Split('/');

			int lastShared = Math.Min(source.Length, destination.Length);
			int i;
			for (i = 0; i < lastShared; i++) {
				if (String.Compare(source[i], destination[i], true, CultureInfo.CurrentCulture) != 0)
					break;
			}
			string relativePath = string.Join(new String('/',1), destination, i, destination.Length-i);
			// A leading empty segment would start the result with '/', so it is dropped unless the
			// result is just "/".
			if (relativePath.Length > 1 && relativePath[0]=='/') {
				relativePath = relativePath.Substring(1);
			}
			return relativePath;
		}

		/// <summary>
		/// The root is treated as a file, so its directory is the base for the relative path.
		/// newPath comes back unchanged when either input is empty, when local paths are not both
		/// rooted, or when not even the first segment matches.
		/// </summary>
		public static string MakeRelativePath(string root, string newPath) {
			if (root == null || newPath == null || root.Length == 0 || newPath.Length == 0)
				return newPath;

			bool isWebPath = false;
			if (root.IndexOf("://") > -1) {
				root = new UriBuilder(root).ToString();
				isWebPath = true;
			}
			if (newPath.IndexOf("://") > -1) {
				newPath = new UriBuilder(newPath).ToString();
				isWebPath = true;
			}

			if (! isWebPath) {
				if (! Path.IsPathRooted(root) || ! Path.IsPathRooted(newPath))
					return newPath;
			}

			string rootPath;

			if (isWebPath) {
				if (root.IndexOf("://") == -1)
					return newPath;
				UriBuilder convertedRoot = new UriBuilder(root);
				convertedRoot.Query = null;
				convertedRoot.Fragment = null;
				// Query and fragment are cleared first, so only the directory of the URL path
				// counts; an empty or "\" directory means the site root.
				string rootDirectory = Path.GetDirectoryName(convertedRoot.Path);

				if (rootDirectory == null || rootDirectory.Length == 0 || rootDirectory=="\\")
					convertedRoot.Path = null;
				else
					convertedRoot.Path = rootDirectory;
				rootPath = convertedRoot.ToString();
			} else
				rootPath = Path.GetDirectoryName(root);

			string[] source = rootPath.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string[] destination = newPath.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

			int sourceLength = source.Length;
			int destinationLength = destination.Length;

			int i;
			// Each empty segment takes the next segment's value and leaves a null behind, which
			// the counting loops below subtract from the lengths.
			for (i= 0; i < source.Length; i++) {
				if (i < source.Length-1) {
					if (source[i]==null || source[i].Length==0) {
						source[i] = source[i+1];
						source[i+1] = null;
					}
				}
			}
			for (i = 0; i < destination.Length; i++) {
				if (i < destination.Length-1) {
					if (destination[i]==null || destination[i].Length==0) {
						destination[i] = destination[i+1];
						destination[i+1] = null;
					}
				}
			}

			for (i = 0; i < destination.Length; i++) {
				if (destination[i]==null || destination[i].Length==0)
					destinationLength--;
			}
			for (i = 0; i < source.Length; i++) {
				if (source[i]==null || source[i].Length==0)
					sourceLength--;
			}

			int lastShared = -1;
			int lastToCheck = Math.Min(sourceLength, destinationLength);

			// lastShared ends at the index of the last matching segment, compared
			// case-insensitively; -1 means even the drive or scheme differs.
			for (i = 0; i < lastToCheck; i++) {
				if (string.Compare(source[i], destination[i], true) != 0)
					break;
				lastShared++;
			}

            if ( lastShared == -1 )
                return newPath;
			lastShared++;

			StringBuilder relativePath = new StringBuilder();
			// Adds one ".." per root segment left over, then the remaining destination segments.
			// Root "C:\a\b\f.txt" with newPath "C:\a\c\x.txt" shares C: and a, which gives
			// "..\c\x.txt".
			for (i = lastShared; i < sourceLength; i++) {
				if (relativePath.Length > 0)
					relativePath.Append(Path.DirectorySeparatorChar);
				relativePath.Append("..");
			}

			for (i = lastShared; i < destinationLength; i++) {
				if (relativePath.Length > 0)
					relativePath.Append(Path.DirectorySeparatorChar);
				relativePath.Append(destination[i]);
			}
			return relativePath.ToString();
		}

		public static string ResolvePath(string sourcePath, string link) {
			int linkLen = link.IndexOf("://");
			if (linkLen < 7 && linkLen > -1)
				return link;

			// sourcePath must be an absolute URI, or the Uri constructor throws
			// UriFormatException; the combined path is then passed through CollapsePath.
			Uri sourceUri = new Uri(sourcePath);
			Uri combinedUri = new Uri(sourceUri, link);
			UriBuilder builder = new UriBuilder(combinedUri);
			builder.Path = StringUtility.CollapsePath(builder.Path);
			return builder.ToString();
		}

		/// <summary>
		/// Returns the value of one hex digit in either case, and throws FormatException for any
		/// other character.
		/// </summary>
		private static int ctob(char c) {
			if (c >= '0' && c <= '9')
				return (byte)(c - '0');
			else if (c >= 'A' && c <= 'F')
				return (byte)(c - 'A' + 10);
			else if (c >= 'a' && c <= 'f')
				return (byte)(c - 'a' + 10);
			else
				throw new FormatException();
		}
	} // StringUtility
}
