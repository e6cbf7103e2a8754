using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.Serialization;
using ZaltaVex.Licensing.Nlm.v5;

namespace ZaltaVex.Licensing.Nlm.Core.v5
{
    /// <summary>
    /// Represents a log message on the network.
    /// </summary>
    [DataContract]
    public class LogMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LogMessage"/> class using the specified options.
        /// </summary>
        /// <param name="code">The message code.</param>
        /// <param name="text">The formated message text.</param>
        /// <param name="severity">The message severity.</param>
        /// <param name="machine">The machine that generated the log message.</param>
        /// <param name="details">Detailed message text.</param>
        /// <param name="timestamp">The time the message was logged.</param>
        public LogMessage(string code, string text, MessageSeverity severity, Machine machine, string details, DateTime timestamp)
        {
            this.Code = code;
            this.Severity = severity;
            this.Machine = machine;
            this.Details = details;
            this.Timestamp = timestamp.ToUniversalTime();

            this.Text = text ?? FormatText(code);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="LogMessage"/> class using the specified options.
        /// </summary>
        /// <param name="code">The message code.</param>
        /// <param name="text">The formated message text.</param>
        /// <param name="severity">The message severity.</param>
        /// <param name="machine">The machine that generated the log message.</param>
        /// <param name="details">Detailed message text.</param>
        public LogMessage(string code, string text, MessageSeverity severity, Machine machine, string details) : this(code, text, severity, machine, details, DateTime.UtcNow) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="LogMessage"/> class using the specified options.
        /// </summary>
        /// <param name="code">The message code.</param>
        /// <param name="text">The formated message text.</param>
        /// <param name="severity">The message severity.</param>
        /// <param name="machine">The machine that generated the log message.</param>
        public LogMessage(string code, string text, MessageSeverity severity, Machine machine) : this(code, text, severity, machine, null, DateTime.UtcNow) { }
        /// <summary>
        /// Initializes a new <see cref="LogMessage"/>
        /// </summary>
        public LogMessage() { }

        /// <summary>
        /// Gets the code associated with the message.  This can be used to localize the message.
        /// </summary>
        /// <value>
        /// A string code that represents the type of the message.
        /// </value>
        [DataMember]
        public string Code { get; private set; }
        /// <summary>
        /// Gets additional details that may be displayed in conjunction with the <see cref="LogMessage.Text"/> property.
        /// </summary>
        /// <value>
        /// A string.
        /// </value>
        [DataMember]
        public string Details { get; private set; }
        /// <summary>
        /// Gets the <see cref="Machine"/> that reported the message, if applicable.
        /// </summary>
        /// <value>
        /// A <see cref="Machine"/>.
        /// </value>
        [DataMember]
        public Machine Machine { get; private set; }
        /// <summary>
        /// Gets the severity of the message.
        /// </summary>
        /// <value>
        /// A <see cref="MessageSeverity"/> representing the severity of the event.
        /// </value>
        [DataMember]
        public MessageSeverity Severity { get; private set; }
        /// <summary>
        /// Gets the formatted text for the message.
        /// </summary>
        /// <value>
        /// A string.
        /// </value>
        [DataMember]
        public string Text { get; private set; }
        /// <summary>
        /// Gets the time at which the message was generated.
        /// </summary>
        /// <value>
        /// A <see cref="DateTime"/> representing the time and date at which the message was generated.
        /// </value>
        [DataMember]
        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Writes the log message to an output stream in XML format.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> to use for output.</param>
        public void WriteToXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            writer.WriteStartElement("msg");

            writer.WriteStartAttribute("code");
            writer.WriteString(this.Code);
            writer.WriteEndAttribute();

            writer.WriteStartAttribute("timestamp");
            writer.WriteString(this.Timestamp.ToString("u"));
            writer.WriteEndAttribute();

            writer.WriteStartAttribute("severity");
            writer.WriteString(this.Severity.ToString());
            writer.WriteEndAttribute();

            writer.WriteStartAttribute("text");
            writer.WriteString(this.Text);
            writer.WriteEndAttribute();

            if (this.Machine != null)
                this.Machine.WriteToXml(writer);

            if (this.Details != null)
            {
                writer.WriteStartElement("details");
                writer.WriteCData(this.Details);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Reads in a log message from the <see cref="XmlReader"/> supplied.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> to read from.</param>
        public void ReadFromXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            this.Code = GetAttr(reader, "code");
            this.Text = GetAttr(reader, "text");
            string sev = GetAttr(reader, "severity");
            this.Severity = sev == null ? MessageSeverity.NotSet : (MessageSeverity)Enum.Parse(typeof(MessageSeverity), sev);

            string time = GetAttr(reader, "timestamp");
            this.Timestamp = time == null ? DateTime.MinValue : DateTime.Parse(time);

            this.Machine = null;
            this.Details = null;

            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.Read();

            while (!reader.EOF)
            {
                reader.MoveToContent();
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.LocalName)
                    {
                        case "details":
                            this.Details = reader.ReadString();
                            break;

                        case "machine":
                            this.Machine = new Machine(reader);
                            break;

                        default:
                            reader.Skip();
                            break;
                    }

                }
                else
                {
                    reader.Read();
                    return;
                }
            }
        }
        /// <summary>
        /// Writes the message to a <see cref="TextWriter"/> in basic format.
        /// </summary>
        /// <param name="writer">The <see cref="TextWriter"/> to write the message to.</param>
        public void Write(TextWriter writer)
        {
            writer.Write(this.Timestamp.ToString("d"));
            writer.Write("  ");
            writer.Write(this.Severity);
            writer.Write("  ");
            writer.Write(this.Text);
            if (this.Code != null)
            {
                writer.Write("  ");
                writer.Write(this.Code);
                writer.Write("  ");
            }
            writer.Write("  ");
            writer.Write("d", this.Machine);
            writer.Write("  ");
            writer.Write(this.Machine != null ? this.Machine.Hostname : null);
            if (this.Details == null)
                return;
            writer.Write('\t');
            writer.Write(this.Details);
        }
        /// <summary>
        /// Formats the log message in basic form.
        /// </summary>
        /// <returns>A string containing the log message.</returns>
        public override string ToString()
        {
            using (var sw = new StringWriter())
            {
                this.Write(sw);
                return sw.ToString();
            }
        }

        /// <summary>
        /// Formats the message text using localized resource information.
        /// </summary>
        /// <param name="text">The localized resource key.</param>
        /// <param name="args">Any formatting arguments.</param>
        /// <returns>A <see cref="String"/> containing the formatted text.</returns>
        public static string FormatText(string text, params object[] args)
        {
            if (text == null)
                return null;

            string str = SR.GetString(text, args);
            if (str == text)
                str = String.Format(text, args);
            return str;
        }

        private static string GetAttr(XmlReader reader, string name)
        {
            string val = reader.GetAttribute(name);
            if (val != null && val.Length == 0)
                return null;
            return val;
        }
    }
}
