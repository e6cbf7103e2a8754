/*
 * Extension helpers used across the library. They normalise DateTime values to UTC and read and
 * write JSON through JavaScriptSerializer. They also produce XML text for IXmlSerializable objects
 * and copy one into another through XML. A Win32 SendMessage call marks a button as elevated, and
 * another helper sanitises strings for use as registry key names. Each JSON call creates a fresh
 * serializer but registers the same shared converter instance, so every JSON path uses the same
 * conversions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web.Script.Serialization;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZaltaVex.Herald.v5
{
	public static class UtilityExtensions
	{
        [DllImport("user32", EntryPoint = "SendMessage", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Single instance registered on every serializer these methods create.
		/// </summary>
		public static readonly HeraldJavaScriptConverter JsonConverter = new HeraldJavaScriptConverter();

		/// <summary>
		/// Message code that MakeElevated sends to the button.
		/// </summary>
		const uint BCM_SETSHIELD = 5644;

		/// <summary>
		/// Unspecified values are relabelled as UTC without shifting: 10:00 Unspecified becomes
		/// 10:00 UTC, while 10:00 Local is converted using the machine's offset.
		/// </summary>
		public static DateTime ShimToUniversalTime(this DateTime value)
		{
            return value.Kind != DateTimeKind.Unspecified ? value.ToUniversalTime() : new DateTime(value.Ticks, DateTimeKind.Utc);
		}

		/// <summary>
		/// Same rule as above, and null stays null.
		/// </summary>
		public static DateTime? ShimToUniversalTime(this DateTime? value)
		{
			return value.HasValue ? (value.Value.Kind != DateTimeKind.Unspecified ? value.Value.ToUniversalTime() : new DateTime(value.Value.Ticks, DateTimeKind.Utc)) : (DateTime?)null;
		}

		public static string ToJson(this IJsonSerializable value)
		{
			using (var writer = new StringWriter())
			{
				value.WriteJson(writer);
				return writer.ToString();
			}
		}

		public static string ToJson(this IEnumerable<IJsonSerializable> values)
		{
			using (var writer = new StringWriter())
			{
				WriteJsonImpl(writer, values);
				return writer.ToString();
			}
		}

        public static void WriteJson(this IJsonSerializable value, TextWriter writer)
        {
            WriteJsonImpl(writer, value);
        }

        /// <summary>
        /// Reads exactly one top-level object and leaves any later text in the reader. It counts
        /// braces outside quotes and stops after the brace that brings the depth back to 0. For
        /// '{"a":"}"}{...}' the quoted brace is ignored and reading stops after the second closing
        /// brace.
        /// </summary>
        public static T ReadJson<T>(this TextReader reader) where T: IJsonSerializable
        {
            var jsonBuilder = new StringBuilder();
            int depth = 0;
            bool inQuotes = false;
            char quoteChar = '"';
            bool finished = false;

            for (int i = reader.Read(); i != -1; i = reader.Read())
            {
                char c = (char)i;
                switch (c)
                {
                    case '{':
                        if (!inQuotes)
                        {
                            depth++;
                        }
                        break;

                    case '}':
                        if (!inQuotes)
                        {
                            depth--;
                            finished = (depth == 0);
                        }
                        break;

                    // A double quote ends only a string opened with a double quote, so 'it"s'
                    // stays one string.
                    case '"':
                        if (!inQuotes)
                        {
                            inQuotes = true;
                            quoteChar = '"';
                        }
                        else if (quoteChar == '"')
                        {
                            inQuotes = false;
                        }
                        break;

                    case '\'':
                        if (!inQuotes)
                        {
                            inQuotes = true;
                            quoteChar = '\'';
                        }
                        else if (quoteChar == '\'')
                        {
                            inQuotes = false;
                        }
                        break;
                }

                // Every character read is kept, including any whitespace before the first brace.
                jsonBuilder.Append(c);
                if (finished) break;
            }

            // If the reader ends before the braces balance, the partial text is still handed to
            // the parser.
            return jsonBuilder.ToString().ParseJson<T>();
        }

		public static T ParseJson<T>(this string json) where T: IJsonSerializable
		{
			var serializer = new JavaScriptSerializer();
			serializer.RegisterConverters(new[] { JsonConverter });
			// DeserializeObject builds generic dictionaries and lists, and ConvertToType then maps
			// them onto T using the registered converter.
			var deserializedRoot = serializer.DeserializeObject(json);
			return serializer.ConvertToType<T>(deserializedRoot);
		}

		public static string ToXmlString(this IXmlSerializable obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			using (var stringWriter = new StringWriter())
			using (var writer = new XmlTextWriter(stringWriter) { Formatting = Formatting.Indented })
			{
				obj.WriteToXml(writer);

				return stringWriter.ToString();
			}
		}

		/// <summary>
		/// Copies state by writing the source as XML and reading that XML into the destination. The
		/// constraint U : T means the destination is the source type or a type derived from it.
		/// </summary>
		public static void CopyTo<T, U>(this T source, U destination) where T: IXmlSerializable where U: IXmlSerializable, T
		{
			var strBuilder = new StringBuilder();
			using (var stringWriter = new StringWriter(strBuilder))
			{
				using (var writer = new XmlTextWriter(stringWriter))
				{
					source.WriteToXml(writer);
				}
			}

			// The reader parses the text as an element fragment, so the written XML needs no
			// document declaration.
			using (var reader = new XmlTextReader(strBuilder.ToString(), XmlNodeType.Element, null))
			{
				destination.ReadFromXml(reader);
			}
		}

		public static void MakeElevated(this Button button)
		{
			// Sends the message with wParam 0 and lParam 1 to the button's window handle.
			SendMessage(button.Handle, BCM_SETSHIELD, IntPtr.Zero, new IntPtr(1));
		}

		/// <summary>
		/// For a StringWriter, output goes straight into its builder after a flush, so it follows
		/// any text already written. Other writers get a temporary builder whose text is then
		/// written to them.
		/// </summary>
		private static void WriteJsonImpl(TextWriter writer, object value)
		{
			var serializer = new JavaScriptSerializer();
			serializer.RegisterConverters(new[] { JsonConverter });
			StringBuilder strBuilder;
			var strWriter = writer as StringWriter;
			if (strWriter != null)
			{
				strWriter.Flush();
				strBuilder = strWriter.GetStringBuilder();
			}
			else
			{
				strBuilder = new StringBuilder();
			}
			serializer.Serialize(value, strBuilder);
			if (strWriter == null)
			{
				writer.Write(strBuilder.ToString());
			}
		}

		/// <summary>
		/// Replaces each character that is not a letter or digit with '_' and keeps the length. "My
		/// App-1.0" becomes "My_App_1_0". Null or empty input is returned unchanged.
		/// </summary>
		public static string GetSafeRegKeyName(this string value)
		{
			if (value == null || value.Length == 0)
			{
				return value;
			}

			StringBuilder valueBuilder = new StringBuilder(value);
			for (int i = 0; i < value.Length; i++)
			{
				if (!Char.IsLetter(valueBuilder[i]) && !Char.IsNumber(valueBuilder[i]))
				{
					valueBuilder[i] = '_';
				}
			}

			return valueBuilder.ToString();
		}
	}
}
